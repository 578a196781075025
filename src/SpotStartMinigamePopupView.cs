/*
 * Runs the casting minigame before a fishing run. SetProperties listens for the level result and
 * starts a looping power bar. A press on the cast button stops the bar, grades its value into a
 * cast result, tracks the run start and, after 0.7 s, fires level generation with that result and
 * the equipment set. When the level arrives, its teaser items are previewed, and the popup closes
 * and starts the level after a delay that grows with the item count.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Briletec;
using Zenject;
using TMPro;

namespace Briletec
{
	public class SpotStartMinigamePopupProperties : IPopupProperties
	{
		public readonly EquipmentSetVO EquipmentSetVO;
        
		public SpotStartMinigamePopupProperties(EquipmentSetVO equipmentSetVO)
		{
			EquipmentSetVO = equipmentSetVO;
		}
	}

	public class SpotStartMinigamePopupView : PopupView, IPointerDownHandler
	{
		public GameObject LayerResult;
		public TextMeshProUGUI ResultText;
		public GameObject LayerCast;
		public Slider PowerBar;
		public GameObject CastButton;
		public GameObject LayerCastResult;
		public GameObject PreviewList;
		public GameObject BonusContainer;
		public TextMeshProUGUI BonusText;

		[Inject]
		private GenerateLevelSignal generateLevelSignal;
		[Inject]
		private GenerateLevelResultSignal generateLevelResultSignal;
		[Inject]
		private StartLevelSignal startLevelSignal;
		[Inject]
		private TimedQuestObserverService timedQuestObserverService;
		[Inject]
		private GameplayModel gameplayModel;
		[Inject]
		private TrackingService trackingService;

		private SpotStartMinigamePopupProperties popupProperties;
		/// <summary>
		/// The looping tween that drives PowerBar; it is null whenever the bar is stopped.
		/// </summary>
		private Sequence powerBarSequence;
		/// <summary>
		/// Reset to OK by StartBar and overwritten when the player casts. It is sent with the level
		/// request and decides the bonus that is shown.
		/// </summary>
		private CastResult castResult;

		void Awake()
		{
			viewName = PopupNameEnum.SpotStartMinigamePopup.ToString();
		}
		
		public override void SetProperties (IPopupProperties properties)
		{
            popupProperties = (SpotStartMinigamePopupProperties)properties;
			generateLevelResultSignal.Listen (OnGenerateLevelResult);
			StartBar();
		}
		
		protected override void DisableView ()
		{
			generateLevelResultSignal.Unlisten (OnGenerateLevelResult);
            StopBar();
		}

		private void StartBar()
		{
            soundService.PlaySfx(SoundId.GP_LineCastLoop, true);
			LayerCastResult.SetActive (false);
			LayerResult.SetActive (false);
			LayerCast.SetActive (true);
			CastButton.gameObject.SetActive (true);
			castResult = CastResult.OK;
			PowerBar.value = 0;
			
			powerBarSequence = DOTween.Sequence();
			// One cycle fills the bar from 0 to 1 easing in, then empties it easing out, each leg
			// taking THROW_TIME. SetLoops(-1) repeats the cycle until StopBar kills it.
			powerBarSequence.Append (DOTween.To (() => PowerBar.value, x => PowerBar.value = x, 1.0f, BalancingValues.THROW_TIME).SetEase (Ease.InCubic));
			powerBarSequence.Append (DOTween.To (() => PowerBar.value, x => PowerBar.value = x, 0.0f, BalancingValues.THROW_TIME).SetEase (Ease.OutCubic));
			powerBarSequence.SetLoops (-1);
		}
		
		private void StopBar()
		{
            // Stops the looping cast sound started in StartBar, along with every other effect.
            if (soundService != null) {
                soundService.StopAllSfx();
            }
			if (powerBarSequence != null) {
				powerBarSequence.Kill ();
				powerBarSequence = null;
			}
			CastButton.gameObject.SetActive (false);
		}

		private void GenerateLevel ()
		{
			LayerCast.SetActive (false);
			generateLevelSignal.Fire(new GenerateLevelSignal.Parameter (castResult, popupProperties.EquipmentSetVO));
		}
		
		private void OnGenerateLevelResult (GeneratedLevel level)
		{
			LayerCastResult.SetActive (true);
			GameObjectHelper.RemoveAllChildren (PreviewList);

			BonusContainer.SetActive (false);
			float statBonus = BalancingValues.GetCastStatBonus (castResult);
			// The bonus line appears only when the cast's stat bonus exceeds 1; otherwise the
			// container stays hidden from the reset above.
			if (statBonus > 1) {
				BonusContainer.SetActive (true);
				BonusText.text = L10N.GetTextId ("SpotStart_EquipmentBonus", stringFactory.GetPercentStringPlain(statBonus));
			}
			
			List<ILevelItem> teaserItems = level.GetTeaserItems ();
			for (int i = 0; i < teaserItems.Count; i++) {
				ILevelItem levelItem = teaserItems [i];
				GameObject go = prefabFactory.Create ("ui", "SpotStartItemPreviewElement");
				go.transform.SetParent (PreviewList.transform, false);
				SpotStartItemPreviewElementView previewItemView = go.GetComponent<SpotStartItemPreviewElementView>();
				previewItemView.SetProperties (levelItem, i);
			}

			// The wait before starting grows with the teaser count: three items give 1.0 + 3 × 0.2
			// = 1.6 s.
			DOTween.Sequence()
                .AppendInterval (1.0f + teaserItems.Count * 0.2f)
                .OnComplete (() => StartLevel (level));
		}

		private void StartLevel (GeneratedLevel generatedLevel)
		{
			Close ();
			startLevelSignal.Fire (generatedLevel);
		}

		public void OnPointerDown (PointerEventData eventData)
		{
			// Only presses whose raycast hits the cast button itself count; presses elsewhere on
			// the popup are ignored.
			if (eventData.pointerCurrentRaycast.gameObject == CastButton) {
				if (powerBarSequence != null) {
					StopBar ();
				}
				LayerResult.SetActive (true);
				// Thresholds are checked highest first, so a value reaching CAST_RESULT_PERFECT is
				// perfect, one reaching only CAST_RESULT_GOOD is good, and anything lower is OK.
				// Only a perfect cast notifies the timed-quest observer.
				if (PowerBar.value >= BalancingValues.CAST_RESULT_PERFECT ) {
                    soundService.PlaySfx(SoundId.GP_LineCast_Good);
					castResult = CastResult.PERFECT;
					ResultText.text = L10N.GetTextId ("CastResult_PERFECT");
					ResultText.color = Color.green;
					timedQuestObserverService.OnPerfectCast ();
				} else if (PowerBar.value >= BalancingValues.CAST_RESULT_GOOD ) {
                    soundService.PlaySfx(SoundId.GP_LineCast_Mediocre);
					castResult = CastResult.GOOD;
					ResultText.text = L10N.GetTextId ("CastResult_GOOD");
					ResultText.color = Color.yellow;
				} else {
                    soundService.PlaySfx(SoundId.GP_LineCast_Poor);
					castResult = CastResult.OK;
					ResultText.text = L10N.GetTextId ("CastResult_OK");
					ResultText.color = Color.red;
				}
				// The run start is tracked with the active spot id, the cast result's name and the
				// bait id taken from the equipment set.
				trackingService.TrackRunStart (gameplayModel.ActiveSpotVO.Definition.Id, castResult.ToString(), popupProperties.EquipmentSetVO.GetConsumableVO(EquipmentTypeEnum.BAIT).Definition.Id);
				DOTween.Sequence()
					.PrependInterval (0.7f)
					.OnComplete (GenerateLevel);
			}
		}
	}
}
