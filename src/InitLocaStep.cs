/*
 * Loads the localisation XML from the asset bundle, records every language it offers, and picks
 * one of them. The choice is the saved language if still offered, else the device language, else
 * English. The chosen set's text ids become the active L10N table and the choice is saved. If even
 * English has no set, an empty table under Unknown is used and the saved choice is deleted.
 */
using System;
using Briletec.Definition;
using System.Xml.Serialization;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using Zenject;

namespace Briletec
{
	public class InitLocaStep : AStep
	{ 

		static string defaultLanguage = SystemLanguage.English.ToString ();
		[Inject]
		private AssetBundleService assetBundleService;
		[Inject]
		private TrackingService trackingService;


		public InitLocaStep()
		{
		}

		protected override void Execute()
		{
			// Errors from loading or deserializing are not caught here, so a missing or malformed
			// file fails the step.
			LocalizationDefinition localisation = this.ParseXml<LocalizationDefinition> ("Loca");

			L10N.AvailableLanguages = new List<string> ();
			foreach (var set in localisation.LocalizationSet) {
				L10N.AvailableLanguages.Add (set.Language);
			}

			string selectedLanguage = null;

			//check if saved language
			string savedLanguage = PlayerPrefs.GetString ("SavedLanguage", null);
			if (savedLanguage != null) {
				Debug.Log ("savedLanguage " + savedLanguage);
				if (L10N.AvailableLanguages.Contains (savedLanguage)) {
					selectedLanguage = savedLanguage;
				}
			}

			//check device language
			if (selectedLanguage == null ) {
				string deviceLanguage = Application.systemLanguage.ToString ();
				if (L10N.AvailableLanguages.Contains (deviceLanguage)) {
					selectedLanguage = deviceLanguage;
				}
			}

			//default
			if (selectedLanguage == null ) {
				selectedLanguage = defaultLanguage;
			}

			// Find returns null only when the selected language, which at this point may be the
			// English default, has no set in the file.
			LocalizationSet languageSet = localisation.LocalizationSet.Find(l => l.Language == selectedLanguage);
			Dictionary<string, string> textIds = new Dictionary<string, string>();
			if (languageSet != null) {
				foreach (var textId in languageSet.TextIds.TextId) {
					// Indexer assignment means a duplicate key keeps its last value rather than
					// throwing.
					textIds [textId.Key] = textId.Value;
				}
				L10N.SetLanguage (languageSet.Language, textIds);
				PlayerPrefs.SetString ("SavedLanguage", selectedLanguage);
			} else {
				L10N.SetLanguage (SystemLanguage.Unknown.ToString(), textIds);
				PlayerPrefs.DeleteKey ("SavedLanguage");
			}

			this.trackingService.TrackAppLoading (AppLoadingStep.AssetLoadingLocaComplete);
		}

		private T ParseXml<T>(string fileName)
		{
			TextAsset contentXml = this.assetBundleService.LoadAsset<TextAsset> ("localisation", fileName);

			XmlSerializer serializer = new XmlSerializer (typeof(T));

			return (T)serializer.Deserialize (new StringReader (contentXml.text));
		}


	}



}
