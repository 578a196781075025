/*
 * Loads another player's PlayFab profile and shows avatar, name, level and fish collection
 * details. SetProperties starts the request with the loading layer shown; the one-shot result
 * handler either fills the loaded layer or shows the failure state. Retrying from that state
 * reloads the profile, or the whole application when not logged in. The result handler is removed
 * both when a result arrives and in DisableView.
 */
using Newtonsoft.Json;
using PlayFab.ClientModels;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Briletec
{
	public class OtherPlayerPopupView : PopupView
	{
	    private OtherPlayerPopupProperties popupProperties;
	    public Button CloseButton;
	    public LayerLoadingWidget LayerLoadingWidget;
	    public GameObject LayerLoaded;
	    public AvatarImage AvatarImage;
	    public TextMeshProUGUI NameText;
	    public TextMeshProUGUI LevelText;
	    public ProfileDetailsWidget ProfileDetailsWidget;

	    [Inject]
	    private PlayFabService playFabService;

	    [Inject]
	    private PlayFabLeaderboardService playFabLeaderboardService;

	    [Inject]
	    private PlayerService playerService;

	    [Inject]
	    private FishService fishService;

	    [Inject]
	    private ApplicationService applicationService;

	    private void Awake()
	    {
	        viewName = PopupNameEnum.OtherPlayerPopup.ToString();
	        CloseButton.onClick.AddListener(Close);
	        LayerLoadingWidget.OnRetry += OnRetry;
	    }

	    public override void SetProperties(IPopupProperties properties)
	    {
	        popupProperties = (OtherPlayerPopupProperties) properties;
	        LoadDataFromBackend();
	    }

	    protected override void DisableView()
	    {
	        playFabService.PlayerProfileResult -= OnPlayerProfileResult;
	    }

	    private void LoadDataFromBackend()
	    {
	        LayerLoadingWidget.ShowLoading();
	        LayerLoaded.SetActive(false);

	        // Subscribed before the request starts and removed by the handler itself, so each
	        // request is handled once.
	        playFabService.PlayerProfileResult += OnPlayerProfileResult;
	        playFabService.GetOtherPlayerProfile(popupProperties.PlayFabId);
	    }

	    private void OnPlayerProfileResult(bool success, GetPlayerCombinedInfoResultPayload combinedInfoResultPayload)
	    {
	        playFabService.PlayerProfileResult -= OnPlayerProfileResult;

	        if (success)
	        {
	            LayerLoadingWidget.Hide();
	            LayerLoaded.SetActive(true);
	            FillUserData(combinedInfoResultPayload);
	        }
	        else
	        {
	            LayerLoadingWidget.ShowLoadingFailed();
	        }
	    }

	    private void FillUserData(GetPlayerCombinedInfoResultPayload combinedInfoResultPayload)
	    {
	        var userInfo = combinedInfoResultPayload.AccountInfo;

	        AvatarImage.AvatarUrl = userInfo.TitleInfo.AvatarUrl;
	        // Players without a display name are shown under a guest name that GetGuestName builds
	        // from their PlayFab id.
	        NameText.text = string.IsNullOrEmpty(userInfo.TitleInfo.DisplayName) ? playFabService.GetGuestName(userInfo.PlayFabId) : userInfo.TitleInfo.DisplayName;

	        // Level comes from the platform's global ranking statistic, read as XP and converted;
	        // without that statistic the level shows as 1.
	        var levelStatistics = combinedInfoResultPayload.PlayerStatistics.Find(s => s.StatisticName == playFabLeaderboardService.GetPlatformLeaderbordId(LeaderboardId.GlobalRanking));
	        LevelText.text = L10N.GetTextId("Common_Level", levelStatistics != null ? playerService.GetLevelForXp(levelStatistics.Value) : 1);

	        // Without a FishServicePO entry the out value stays null and the details widget is
	        // hidden.
	        combinedInfoResultPayload.UserData.TryGetValue("FishServicePO", out var fishServicePO);

	        if (fishServicePO != null)
	        {
	            ProfileDetailsWidget.gameObject.SetActive(true);
	            // The stored JSON is deserialized into the fish persistence object and parsed into
	            // the fish list for the widget.
	            var fishServicePersistenceObject = JsonConvert.DeserializeObject<Persistence.FishServicePO>(fishServicePO.Value);
	            var fishList = fishService.ParseFishListFromPO(fishServicePersistenceObject);
	            ProfileDetailsWidget.SetProperties(fishList, combinedInfoResultPayload.PlayerStatistics);
	        }
	        else
	            ProfileDetailsWidget.gameObject.SetActive(false);
	    }

	    private void OnRetry()
	    {
	        // Retry reloads only the profile while still logged in; otherwise the whole
	        // application reloads.
	        if (playFabService.IsLoggedIn)
	            LoadDataFromBackend();
	        else
	            applicationService.ReloadApplication();
	    }
	}
}
