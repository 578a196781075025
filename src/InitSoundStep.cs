/*
 * Loading step that takes each listed audio clip from the "sound" asset bundle and registers it
 * with the sound service under its sound id. It then loads the mixer settings and reports that
 * sound loading is complete. Execute runs synchronously, one clip after another. It relies on the
 * asset bundle service being able to serve the "sound" bundle, which RessourcesStep loads outside
 * the editor.
 */
using Briletec.Definition;
using Zenject;
using UnityEngine;

namespace Briletec
{
	public class InitSoundStep : AStep
	{
		[Inject]
		private AssetBundleService assetBundleService;

		[Inject]
		private SoundService soundService;

		[Inject]
		private TrackingService trackingService;

		protected override void Execute ()
		{
			// This list mirrors the SoundId fields by hand; an id left out here is not registered
			// by this step.
			LoadAudioClip(SoundId.UI_Generic);
			LoadAudioClip(SoundId.UI_Locked);
			LoadAudioClip(SoundId.UI_Purchase);
			LoadAudioClip(SoundId.GP_ItemUpgrade);
			LoadAudioClip(SoundId.GP_ItemResearch);
			LoadAudioClip(SoundId.GP_DialSpin);
			LoadAudioClip(SoundId.GP_DialClick_Miss);
			LoadAudioClip(SoundId.GP_DialClick_Mediocre);
			LoadAudioClip(SoundId.GP_DialClick_Good);
			LoadAudioClip(SoundId.GP_DialClick_Critical);
			LoadAudioClip(SoundId.GP_CatchSuccess);
			LoadAudioClip(SoundId.GP_CatchFail);
			LoadAudioClip(SoundId.GP_LineCastLoop);
			LoadAudioClip(SoundId.GP_LineCast_Poor);
			LoadAudioClip(SoundId.GP_LineCast_Mediocre);
			LoadAudioClip(SoundId.GP_LineCast_Good);
			LoadAudioClip(SoundId.GP_Move_01);
			LoadAudioClip(SoundId.GP_Move_02);
			LoadAudioClip(SoundId.GP_Move_03);
			LoadAudioClip(SoundId.GP_SoftCurrency);
			LoadAudioClip(SoundId.GP_HardCurrency);
			LoadAudioClip(SoundId.GP_FindFish_COMMON);
			LoadAudioClip(SoundId.GP_FindFish_RARE);
			LoadAudioClip(SoundId.GP_FindFish_EPIC);
			LoadAudioClip(SoundId.GP_FindFish_LEGENDARY);
			LoadAudioClip(SoundId.GP_FindFish_SUPREME);
			LoadAudioClip(SoundId.GP_RarityShort_COMMON);
			LoadAudioClip(SoundId.GP_RarityShort_RARE);
			LoadAudioClip(SoundId.GP_RarityShort_EPIC);
			LoadAudioClip(SoundId.GP_RarityShort_LEGENDARY);
			LoadAudioClip(SoundId.GP_RarityShort_SUPREME);
			LoadAudioClip(SoundId.GP_RarityLong_COMMON);
			LoadAudioClip(SoundId.GP_RarityLong_RARE);
			LoadAudioClip(SoundId.GP_RarityLong_EPIC);
			LoadAudioClip(SoundId.GP_RarityLong_LEGENDARY);
			LoadAudioClip(SoundId.GP_RarityLong_SUPREME);
			LoadAudioClip(SoundId.GP_FindBadElement);
			LoadAudioClip(SoundId.GP_BoosterDynamite);
			LoadAudioClip(SoundId.GP_BoosterSonar);
			LoadAudioClip(SoundId.GP_BoosterSlowMo);
			LoadAudioClip(SoundId.GP_BoosterSuperPull);
			LoadAudioClip(SoundId.GP_ShipSound);
			LoadAudioClip(SoundId.GP_FishgroundClick);
			LoadAudioClip(SoundId.GP_Win);
			LoadAudioClip(SoundId.GP_Lose);
			LoadAudioClip(SoundId.AM_WorldMap);
			LoadAudioClip(SoundId.AM_Gameplay);
			LoadAudioClip(SoundId.MU_WorldMap);
			LoadAudioClip(SoundId.MU_Gameplay_CatchMode);
			LoadAudioClip(SoundId.MU_Gameplay_TROPICAL);
			LoadAudioClip(SoundId.MU_Gameplay_FOREST);
			LoadAudioClip(SoundId.MU_Gameplay_ARCTIC);
			soundService.LoadMixerSettings();
			// Reported last, so the tracking event comes only after both the clips and the mixer
			// settings are loaded.
			trackingService.TrackAppLoading(AppLoadingStep.AssetLoadingSoundComplete);
		}

		/// <summary>
		/// The sound id doubles as the asset name inside the "sound" bundle, so GP_Win is loaded as
		/// asset GP_Win. Whatever LoadAsset returns is passed to AddAudioClip without a check.
		/// </summary>
		private void LoadAudioClip(string soundId)
		{
			soundService.AddAudioClip(soundId, assetBundleService.LoadAsset<AudioClip>("sound", soundId));
		}
	}
}
