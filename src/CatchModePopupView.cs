/*
 * Drives the catch-fight popup: it owns a CatchFight component, turns its values into the reel,
 * tension and stamina bars, hit numbers, vignette and sounds, and passes reel hits and boosters
 * back into it. SetProperties takes the fish and equipment, subscribes to four signals and calls
 * InitFight, which shows the start screen. A tap then calls StartFight, and Update ticks the fight
 * each frame. When the fight ends, OnFightOver waits one second and fires CatchModeResultSignal;
 * the CatchFishResultSignal that follows either calls InitFight again or closes the popup.
 * DisableView unsubscribes the signals that SetProperties subscribed.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Zenject;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;

namespace Briletec {
    public class CatchModePopupView : PopupView, IPointerClickHandler {

        public FollowObjectInWorldUI StaminaBarConainer;

	    public Slider StaminaBar;

	    public GameObject SnapDanger;

        public TextMeshProUGUI HpText;
        public TextMeshProUGUI CritHpText;
        public TextMeshProUGUI FishTypeText;
	    private RectTransform hpTextTransform;
	    private RectTransform critHpTextTransform;
	    private RectTransform staminaBarContainerTransform;
	    
        public GameObject InputLayer;

        public Slider TensionBar;
        public ReelView ReelView;
        public GameObject StartTextLayer;
        public GameObject BoosterLayer;
        public BoosterElementView BoosterSuperPullView;
        public BoosterElementView BoosterSlowMoView;

        public VignetteView VignetteView;
        /// <summary>
        /// Static, so every instance of this view shares and mutates the same vignette settings
        /// object.
        /// </summary>
        private static ShowVignetteSignal.VignetteProperties vignetteProperties = new ShowVignetteSignal.VignetteProperties();

        [Inject]
        private GameplayModel gameplayModel;
        [Inject]
        private BoosterService boosterService;
		[Inject]
		private LessonService lessonService;
        [Inject]
        private ShowOverlayTextSignal showOverlayTextSignal;
        [Inject]
        private CatchFightStartedSignal catchFightStartedSignal;
        [Inject]
        private CatchModeResultSignal catchModeResultSignal;
        [Inject]
        private CatchFishResultSignal catchFishResultSignal;
        [Inject]
        private PauseCatchFightSignal pauseCatchFightSignal;
        [Inject]
        private UseBoosterSignal useBoosterSignal;
        [Inject]
        private ProductGrantedSignal productGrantedSignal;

        private const float PullCooldown = 1f;
        private const float SLOWMO_TIMESCALE = 0.25f;

        /// <summary>
        /// Pulls left before slow motion ends. Zero means slow motion is off, and
        /// AnimateValuesComplete reads this to decide whether to restore the slow time scale.
        /// </summary>
        private int slowMoCounter;

        private CatchModePopupProperties popupProperties;

        private CatchFight catchFight;
        private CatchModeView catchModeView;

        /// <summary>
        /// Looping dial-spin source. It is set only while the reel spins and is null otherwise, so
        /// OnValuesUpdated adjusts pitch and volume only during a spin.
        /// </summary>
        private AudioSource reelSound;

		private readonly Color colorGreenDark = new Color(32f / 255f, 128f / 255f, 0);
		private readonly Color colorGreenLight = new Color(113f / 255f, 234f / 255f, 107f / 255f);
		private readonly Color colorRedDark = new Color(255f / 255f, 0f / 255f, 0f / 255f);
		private readonly Color colorRedLight = new Color(255f / 255f, 146f / 255f, 146f / 255f);

        private void Awake() {
            viewName = PopupNameEnum.CatchModePopup.ToString();
            // Reuses a CatchFight already on the object, or adds one. The OnValuesUpdated and
            // OnFightOver handlers are attached only in the branch that adds the component.
            catchFight = GetComponent<CatchFight>();
            if (catchFight == null) {
                catchFight = gameObject.AddComponent<CatchFight>();
                catchFight.OnValuesUpdated += OnValuesUpdated;
                catchFight.OnFightOver += OnFightOver;
            }
            ReelView.OnHitReel += OnHitReel;
			hpTextTransform = HpText.GetComponent<RectTransform>();
			critHpTextTransform = CritHpText.GetComponent<RectTransform>();
			staminaBarContainerTransform = StaminaBarConainer.GetComponent<RectTransform>();
        }

        public override void SetProperties(IPopupProperties properties) {
            // Publishes this fight on the shared model and zeroes its lost counter before the new
            // fish is set up.
            gameplayModel.CatchFight = catchFight;
            gameplayModel.LostCounter = 0;

            popupProperties = (CatchModePopupProperties) properties;
            // Looks up the scene's CatchModeView by tag, so an object tagged "CatchModeView"
            // carrying that component must exist when the popup opens.
            catchModeView = GameObject.FindWithTag("CatchModeView").GetComponent<CatchModeView>();
	        StaminaBarConainer.TransformToFollow = catchModeView.Fish.gameObject.transform;

            catchModeView.Fish.ResetFish(0.66f, popupProperties.FishLevelItem.Rarity);

            var equipmentSetStats = popupProperties.EquipmentSet.GetFullEquipmentSetStats();

            var isImpossibleFish = popupProperties.SpotVO.IsImpossibleFish(popupProperties.FishLevelItem.FishVO.Definition.Id);

            catchFight.SetProperties(
                equipmentSetStats, 
                popupProperties.FishLevelItem.GetFFF(), 
                1f, 
                isImpossibleFish,
                popupProperties.FishLevelItem.IsAlwaysWin);

            // These four subscriptions are paired with the Unlisten calls in DisableView.
            catchFishResultSignal.Listen(OnCatchFishResult);
            pauseCatchFightSignal.Listen(OnPauseCatchFight);
            useBoosterSignal.Listen(OnUseBooster);
            productGrantedSignal.Listen(OnProductGranted);

            InitFight();
        }

        protected override void DisableView() {
            if (soundService != null) {
                soundService.StopAllSfx();
            }

            // Clears the model's fight reference, then pauses the fight and stops the reel so its
            // looping sound ends with the view.
            gameplayModel.CatchFight = null;

            if (catchFight != null) {
                catchFight.Pause();
                StopReel();
            }

            catchFishResultSignal.Unlisten(OnCatchFishResult);
            pauseCatchFightSignal.Unlisten(OnPauseCatchFight);
            useBoosterSignal.Unlisten(OnUseBooster);
            productGrantedSignal.Unlisten(OnProductGranted);
        }

        private void InitFight() {
            // Resets the fight state for a first try or a retry. It leaves the popup on the start
            // text with input enabled, so the next tap goes through OnPointerClick into
            // StartFight.
            gameplayModel.ResetFightBoosterCounter();

            catchFight.InitFight(gameplayModel.StartStaminaFactor);

            TensionBar.value = 0f;
            TensionBar.maxValue = catchFight.MaxLineTension;
            // The stamina bar starts full and tension starts empty. Both maxima come from the
            // fight after InitFight has computed them.
            StaminaBar.value = catchFight.MaxFishStamina;
            StaminaBar.maxValue = catchFight.MaxFishStamina;
            ReelView.SetMarker(0f);
            ReelView.SetRotation(0);
			ReelView.ReelTop.sprite = iconFactory.CreateGenericIcon("CatchMode_Reel_Button_Go");
			ReelView.RingBig.color = colorGreenLight;
			ReelView.RingSmall.color = colorGreenDark;

            FishTypeText.gameObject.SetActive(false);
			
			StartTextLayer.gameObject.SetActive(true);

            HideCatchUI();
            InputLayer.SetActive(true);
            catchModeView.FishingLine.ResetLine();
            catchModeView.Fish.ResetFish(0.66f, popupProperties.FishLevelItem.Rarity);

			BoosterSuperPullView.SetProperties(boosterService.GetBooster(BoosterType.SUPERPULL));
			BoosterSlowMoView.SetProperties(boosterService.GetBooster(BoosterType.SLOWMO));

			lessonService.CheckLessons();

            soundService.PlayMusic(SoundId.MU_Gameplay_CatchMode);
        }

        private void StartFight() {
            soundService.PlayMusic(SoundId.MU_Gameplay_CatchMode);
            // EndSlowMo runs before ShowCatchUI, so time scale is back to 1 and no slow-motion
            // loop is left over from an earlier fight. FightDifficulty is read only after
            // catchFight.StartFight, and ShowFishInfoText depends on that value.
            gameplayModel.CatchFight = catchFight;
            gameplayModel.CatchCounter++;
            EndSlowMo();
            DisableVignette();
            StartTextLayer.gameObject.SetActive(false);
            ShowCatchUI();
            StartReel();
            catchFight.StartFight(gameplayModel.StartStaminaFactor);
            gameplayModel.FightDifficulty = catchFight.FightDifficulty;

            catchModeView.Fish.Move = true;

            ShowFishInfoText();

            catchFightStartedSignal.Fire();
        }

        private void OnPauseCatchFight(PauseCatchFightSignal.Parameter parameter) {
            if (parameter.IsPause) {
                PauseFight();
            } else {
                ResumeFight();
            }
        }

        private void PauseFight() {
            catchFight.Pause();
            PauseReel();
        }

        /// <summary>
        /// Only resumes the fight logic. The reel is not restarted here; CheckReelRunning in Update
        /// starts it again once a pull is possible.
        /// </summary>
        private void ResumeFight() {
            catchFight.Resume();
        }

        private void ShowCatchUI() {
            InputLayer.SetActive(true);
            StaminaBar.gameObject.SetActive(true);
            ShowBooster();
        }

        private void HideCatchUI() {
            HpText.gameObject.SetActive(false);
            CritHpText.gameObject.SetActive(false);
            StaminaBar.gameObject.SetActive(false);
            HideBooster();
            StopReel();
        }

        private void ShowBooster() {
            BoosterLayer.SetActive(true);
        }

        private void HideBooster() {
            BoosterLayer.SetActive(false);
        }

        public void OnPointerClick(PointerEventData eventData) {
            // A tap starts a fight only when none is running. Taps during a fight are ignored
            // here, and reel hits arrive through ReelView.OnHitReel instead.
            if (!catchFight.IsRunning) {
                StartFight();
            }
        }

        private void ShowFishInfoText() {
            FishTypeText.gameObject.SetActive(false);
            FishTypeText.text = string.Empty;
            // A SUPREME fish gets the boss label. Otherwise a FightDifficulty below 0.1 gets the
            // hard-fish label, and any other fish gets no label. The label scales from zero to
            // full size over one second with a bounce, then hides itself.
            if (popupProperties.FishLevelItem.FishVO.Rarity == RarityEnum.SUPREME) {
                FishTypeText.text = L10N.GetTextId("CatchFight_FIshType_Boss");
                FishTypeText.color = Color.yellow;
            } else if (catchFight.FightDifficulty < 0.1f) {
                FishTypeText.text = L10N.GetTextId("CatchFight_FIshType_HardFish");
                FishTypeText.color = Color.red;
            }
            if (FishTypeText.text != string.Empty) {
                FishTypeText.gameObject.SetActive(true);
                FishTypeText.transform.localScale = Vector3.zero;
                FishTypeText.transform.DOScale(Vector3.one, 1f).SetEase(Ease.OutBounce).OnComplete(() => { FishTypeText.gameObject.SetActive(false); });
            }
        }

        private void StartSlowMo() {
            // Slows global time to a quarter and arms the counter with
            // BalancingValues.BOOSTER_SLOWMO_HIT_COUNT pulls. The booster bar is hidden until slow
            // motion ends.
            Time.timeScale = SLOWMO_TIMESCALE;
            slowMoCounter = BalancingValues.BOOSTER_SLOWMO_HIT_COUNT;
            soundService.PlaySfx(SoundId.GP_BoosterSlowMo, true, 0f);
            HideBooster();
        }

        private void EndSlowMo() {
            soundService.StopSfx(SoundId.GP_BoosterSlowMo);
            slowMoCounter = 0;
            // Restores normal time and shows the booster bar again. Besides the slow-motion paths,
            // StartFight and OnFightOver also call this.
            Time.timeScale = 1f;
            ShowBooster();
        }

        private void CheckEndSlowMo() {
            // Called once per accepted pull, and clamped so it never goes below zero. If the count
            // were 3, the third pull reaches zero and ends slow motion. When slow motion is not
            // active the counter is already zero, so every pull calls EndSlowMo and re-shows the
            // booster bar.
            slowMoCounter = Mathf.Max(0, slowMoCounter - 1);
            if (slowMoCounter == 0) {
                EndSlowMo();
            }
        }

        private void OnHitReel(ReelHitResult reelHitResult) {
            // Hits that arrive while the fight does not allow a pull are dropped without any
            // feedback.
            if (catchFight.IsPullPossible) {
                StopReel();

                CheckEndSlowMo();

                string sound = null;

                // The text key is built from the enum name; for example MISS gives
                // "CatchFight_ReelHitResult_MISS". The switch below picks only the colour, sound
                // and fish reaction.
                var text = L10N.GetTextId("CatchFight_ReelHitResult_" + reelHitResult);
                var color = Color.red;
                switch (reelHitResult) {
                    case ReelHitResult.MISS:
                        color = Color.red;
                        sound = SoundId.GP_DialClick_Miss;
                        break;
                    case ReelHitResult.MEDIUM:
                        color = Color.yellow;
                        sound = SoundId.GP_DialClick_Mediocre;
                        catchModeView.Fish.HitMedium();
                        break;
                    case ReelHitResult.FULL:
                        color = Color.green;
                        sound = SoundId.GP_DialClick_Good;
                        catchModeView.Fish.HitFull();
                        break;
                }

                // The critical check must come after Pull, because Pull updates
                // LastCriticalHitPower. A negative value replaces the hit text, colour and sound
                // with the critical variants.
                catchFight.Pull(reelHitResult);

                if (catchFight.LastCriticalHitPower < 0f) {
                    text = L10N.GetTextId("CatchFight_ReelHitResult_CRITICAL");
                    color = Color.magenta;
                    sound = SoundId.GP_DialClick_Critical;
                }

                // The overlay text is fired only while the fight is still running, so a pull that
                // ended the fight shows no hit text.
                if (catchFight.IsRunning) {
                    showOverlayTextSignal.Fire(new ShowOverlayTextSignal.Parameter(text, color));
                }

                soundService.PlaySfx(sound);

                ShowLastHit(catchFight.LastHitPower, catchFight.LastCriticalHitPower);
            }
        }

        /// <summary>
        /// Applies the booster pull directly. Unlike OnHitReel, it does not check IsPullPossible or
        /// count down slow motion.
        /// </summary>
        private void SuperPull() {
            catchFight.SuperPull();
            ShowLastHit(catchFight.LastHitPower, catchFight.LastCriticalHitPower);
        }

        /// <summary>
        /// Negative powers count as hits and are shown times ten, rounded; for example -1.27
        /// becomes "-13". The base number appears 110 units left of the stamina bar and the bonus
        /// number 110 units right. Each rises 100 units over one second, then hides, and the bonus
        /// starts 0.1 seconds later.
        /// </summary>
        private void ShowLastHit(float hitPower, float bonusHitPower) {
            if (hitPower < 0f) {
	            hpTextTransform.anchoredPosition = staminaBarContainerTransform.anchoredPosition + new Vector2(-110f, 0);
                HpText.gameObject.SetActive(true);
                HpText.text = Mathf.Round(hitPower * 10).ToString();
	            hpTextTransform.DOLocalMove(
		            new Vector3(hpTextTransform.anchoredPosition.x, hpTextTransform.anchoredPosition.y + 100f), 1f)
		            .SetEase(Ease.OutBounce)
		            .OnComplete(() => { HpText.gameObject.SetActive(false); });
            }
            if (bonusHitPower < 0f) {
	            critHpTextTransform.anchoredPosition = staminaBarContainerTransform.anchoredPosition + new Vector2(110f, 0);
                CritHpText.gameObject.SetActive(true);
                CritHpText.text = Mathf.Round(bonusHitPower * 10).ToString();
	            
				critHpTextTransform.DOLocalMove(
					new Vector3(critHpTextTransform.anchoredPosition.x, critHpTextTransform.anchoredPosition.y + 100f), 1f)
					.SetEase(Ease.OutBounce)
					.SetDelay(0.1f)
					.OnComplete(() => { CritHpText.gameObject.SetActive(false); });
            }
        }

        private void OnUseBooster(UseBoosterSignal.Parameter parameter) {
            switch (parameter.BoosterType) {
                case BoosterType.SUPERPULL:
                    soundService.PlaySfx(SoundId.GP_BoosterSuperPull);
                    showOverlayTextSignal.Fire(new ShowOverlayTextSignal.Parameter(L10N.GetTextId("ActivateBooster_" + parameter.BoosterType), Color.magenta));
                    SuperPull();
                    break;
                case BoosterType.SLOWMO:
                    soundService.PlaySfx(SoundId.GP_BoosterSlowMo);
                    showOverlayTextSignal.Fire(new ShowOverlayTextSignal.Parameter(L10N.GetTextId("ActivateBooster_" + parameter.BoosterType), Color.magenta));
                    StartSlowMo();
                    break;
            }
        }

        /// <summary>
        /// A successful purchase whose payout item is a booster resumes the fight and immediately
        /// fires UseBoosterSignal. The item id is cast straight to BoosterType, so the bought
        /// booster is applied at once through OnUseBooster.
        /// </summary>
        private void OnProductGranted(ProductGrantedSignal.Parameter parameter) {
            if (parameter.Success) {
                var productItem = parameter.ProductDefinition.Payout.Item;
                if (productItem != null && productItem.ItemType == ItemTypeEnum.BOOSTER) {
                    ResumeFight();
                    useBoosterSignal.Fire(new UseBoosterSignal.Parameter((BoosterType)productItem.ItemId));
                }
            }
        }

        private void Update() {
            // Runs every frame once a CatchFight exists, even before the fight starts. Tick
            // advances the fight, and CheckReelRunning keeps the reel in step with its state.
            if (catchFight != null) {
                catchFight.Tick();
                CheckReelRunning();
                catchModeView.FishingLine.SetLineLength(catchFight.CurrentLineLength / catchFight.MaxLineTension);
            }
        }

        private void CheckReelRunning() {
            // Keeps the reel spinning only while the fight runs and a pull is possible, and stops
            // it in every other case. Each branch acts only on a change, so the spin sound is not
            // restarted every frame.
            if (catchFight.IsRunning) {
                if (catchFight.IsPullPossible) {
                    if (!ReelView.IsRunning) {
                        StartReel();
                    }
                } else {
                    if (ReelView.IsRunning) {
                        StopReel();
                    }
                }
            } else {
                if (ReelView.IsRunning) {
                    StopReel();
                }
            }
        }

        private void StartReel() {
            // Resets the marker to 45 and starts the reel at 280 instead of 180 while time is
            // slowed. It also swaps the reel top to the in-fight sprite and keeps the looping
            // sound's source for pitch updates.
            ReelView.SetMarker(45f);
            if (Time.timeScale < 1f) {
                ReelView.StartReel(280, 0);
            } else {
                ReelView.StartReel(180, 0);
            }
			ReelView.ReelTop.sprite = iconFactory.CreateGenericIcon("CatchMode_Reel_Button");
            reelSound = soundService.PlaySfx(SoundId.GP_DialSpin, true, 0f);
        }

        private void StopReel() {
            ReelView.StopReel();
            soundService.StopSfx(SoundId.GP_DialSpin);
            reelSound = null;
        }

        /// <summary>
        /// Unlike StopReel, this pauses the reel view rather than stopping it, but it drops the
        /// sound source the same way.
        /// </summary>
        private void PauseReel() {
            ReelView.Pause();
            soundService.StopSfx(SoundId.GP_DialSpin);
            reelSound = null;
        }

        /// <summary>
        /// Callback from CatchFight. Reel sound pitch goes linearly from 1 to 2 with
        /// CurrentRotationRatio; for example, a ratio of 0.5 gives pitch 1.5. The sound is muted
        /// while time is slowed.
        /// </summary>
        private void OnValuesUpdated(bool animateValues) {
            if (reelSound != null) {
                var soundPitch = Mathf.Lerp(1f, 2f, catchFight.CurrentRotationRatio);
                reelSound.pitch = soundPitch;
                reelSound.volume = Time.timeScale < 1f ? 0f : 1f;
            }

            ReelView.DegreeBigArea = catchFight.OuterArea;
            ReelView.DegreeSmallArea = catchFight.InnerArea;
            ReelView.RoateSpeed = catchFight.CurrentRotationSpeed;

            CheckDeadlyHitIndicators();

			// The snap warning shows whenever the current line length is above 80.
			SnapDanger.SetActive(catchFight.CurrentLineLength > 80);

	        if (animateValues) {
		        // Animated updates force normal time so the one-second bar and fish tweens play at
		        // full speed. The fish-position tween's OnComplete calls AnimateValuesComplete,
		        // which brings slow motion back if pulls remain on the counter. Needle shaking is
		        // applied only on non-animated updates.
		        Time.timeScale = 1f;
		        DOTween.To(() => TensionBar.value, x => TensionBar.value = x,
			        catchFight.CurrentLineTension, 1f);
		        DOTween.To(() => StaminaBar.value, x => StaminaBar.value = x,
			        catchFight.CurrentFishStamina, 1f);
		        DOTween.To(() => catchModeView.Fish.FishPosition, x => catchModeView.Fish.FishPosition = x,
			        catchFight.CurrentLineLength / catchFight.MaxLineLength, 1f)
			        .OnComplete(AnimateValuesComplete);
	        }
	        else {
		        TensionBar.value = catchFight.CurrentLineTension;
		        StaminaBar.value = catchFight.CurrentFishStamina;
		        catchModeView.Fish.FishPosition = catchFight.CurrentLineLength / catchFight.MaxLineLength;
		        ReelView.ShakeMarker(catchFight.CurrentNeedleShakeAngle, catchFight.CurrentNeedleShakeTime);
	        }
        }

	    private void CheckDeadlyHitIndicators() {
		    var useVignette = true;
		    // The inner-deadly check runs first, so when both hits are deadly the stronger 0.9
		    // vignette with two red rings wins over the 0.75 outer case. With neither deadly, the
		    // vignette is disabled and the rings return to green. The reel-top attention marker
		    // follows the vignette state.
		    if (catchFight.IsInnerHitDeadly()) {
			    vignetteProperties.Alpha = 0.9f;
			    ReelView.RingBig.color = colorRedLight;
			    ReelView.RingSmall.color = colorRedDark;
		    } else if (catchFight.IsOuterHitDeadly()) {
			    vignetteProperties.Alpha = 0.75f;
			    ReelView.RingBig.color = colorRedLight;
			    ReelView.RingSmall.color = colorGreenDark;
		    } else {
			    useVignette = false;
			    ReelView.RingBig.color = colorGreenLight;
			    ReelView.RingSmall.color = colorGreenDark;
		    }
		    vignetteProperties.Enabled = useVignette;
		    vignetteProperties.TweenTime = 0.5f;
		    vignetteProperties.Color = new Color(242f / 255f, 101f / 255f, 34f / 255f);
		    
			VignetteView.ShowVignette(vignetteProperties);
			ReelView.ReelTopAttention.gameObject.SetActive(useVignette);
	    }

	    private void DisableVignette() {
		    // Only the Enabled flag changes. Alpha and colour stay as CheckDeadlyHitIndicators
		    // last set them on the shared static properties.
		    vignetteProperties.Enabled = false;
		    VignetteView.ShowVignette(vignetteProperties);
	    }

        private void AnimateValuesComplete() {
	        if (slowMoCounter > 0) {
		        Time.timeScale = SLOWMO_TIMESCALE;
	        }
        }

        private void OnFightOver(CatchFightResult catchFightResult) {
            // Stops all effects, ends slow motion and the vignette, and freezes the fish before
            // the result animation. Each result value selects its own sound, fish and line
            // reaction, and overlay colour, and the result text key is built from the enum name.
            soundService.StopAllSfx();
            EndSlowMo();
            DisableVignette();
            catchModeView.Fish.Move = false;
            var text = L10N.GetTextId("CatchFightResult_" + catchFightResult);
            switch (catchFightResult) {
                case CatchFightResult.LineTensionToHigh:
                    soundService.PlaySfx(SoundId.GP_CatchFail);
                    catchModeView.Fish.ResultLineTensionToHigh();
                    catchModeView.FishingLine.ResultLineTensionToHigh();
                    showOverlayTextSignal.Fire(new ShowOverlayTextSignal.Parameter(text, Color.red));
                    break;
                case CatchFightResult.ToFarAway:
                    soundService.PlaySfx(SoundId.GP_CatchFail);
                    catchModeView.Fish.ResultFishGotAway();
                    catchModeView.FishingLine.ResultFishGotAway();
                    showOverlayTextSignal.Fire(new ShowOverlayTextSignal.Parameter(text, Color.red));
                    break;
                case CatchFightResult.Success:
                    soundService.PlaySfx(SoundId.GP_CatchSuccess);
                    soundService.PlaySfx(SoundId.GetRarityLongSfx(popupProperties.FishLevelItem.Rarity));
                    catchModeView.Fish.ResultSuccess();
                    catchModeView.FishingLine.ResultSuccess();
                    showOverlayTextSignal.Fire(new ShowOverlayTextSignal.Parameter(text, Color.green));
                    break;
            }

            HideCatchUI();

            // Input is disabled so no tap can start a fight while the result is pending. It is
            // enabled again only by InitFight on a retry.
            InputLayer.SetActive(false);

            // Fires the result one second later with the fish data, presumably leaving time for
            // the result animation. Whoever handles it is expected to answer with
            // CatchFishResultSignal, handled below.
            DOTween.Sequence()
            .AppendInterval(1f)
            .OnComplete(() => {
                catchModeResultSignal.Fire(new CatchModeResultSignal.Parameter(catchFightResult, popupProperties.FishLevelItem));
            });
        }

        private void OnCatchFishResult(CatchFishResultSignal.CatchFishResultVO catchFishResultVO) {
            // A retry re-initialises the same popup and fight component without reopening it. Any
            // other answer closes the popup, which goes through DisableView and its Unlisten
            // calls.
            if (catchFishResultVO.RetryCatch) {
                InitFight();
            } else {
                Close();
            }
        }
    }
}
