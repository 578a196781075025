/*
 * Startup step that deserializes each balancing XML file from the "balancingdefinitions" asset
 * bundle into its list type and stores it on the shared BalancingDefinitions. It then reports that
 * balancing loading is complete. Parsing is synchronous, and an exception from any file skips all
 * the assignments after it as well as the tracking call.
 */
using Briletec.Definition;
using UnityEngine;
using Zenject;
using System.Xml;
using System.Xml.Serialization;
using System.IO;

namespace Briletec
{
	public class ParseBalancingStep : AStep
	{
		[Inject]
		private AssetBundleService assetBundleService;

		[Inject]
		private BalancingDefinitions balancingDefinitions;

		[Inject]
		private TrackingService trackingService;

		protected override void Execute()
		{
			// The file name is the asset name inside the bundle, so "FishDefinition" is read into
			// a FishDefinitionList.
			balancingDefinitions.EquipmentDefinitionList = ParseXml<EquipmentDefinitionList>("EquipmentDefinition");
			balancingDefinitions.FishDefinitionList = ParseXml<FishDefinitionList>("FishDefinition");
			balancingDefinitions.GachaBoxDefinitionList = ParseXml<GachaBoxDefinitionList>("GachaBoxDefinition");
			balancingDefinitions.SpotDefinitionList = ParseXml<SpotDefinitionList>("SpotDefinition");
			balancingDefinitions.SpotQuestDefinitionList = ParseXml<SpotQuestDefinitionList>("SpotQuestDefinition");
			balancingDefinitions.PlayerLevelDefinitionList = ParseXml<PlayerLevelDefinitionList>("PlayerLevelDefinition");
			balancingDefinitions.DailyChallengeDefinitionList = ParseXml<DailyChallengeDefinitionList>("DailyChallengeDefinition");
			balancingDefinitions.DailyQuestDefinitionList = ParseXml<DailyQuestDefinitionList>("DailyQuestDefinition");
			balancingDefinitions.WeeklyQuestDefinitionList = ParseXml<WeeklyQuestDefinitionList>("WeeklyQuestDefinition");
			balancingDefinitions.CardUpgradeDefinitionList = ParseXml<CardUpgradeDefinitionList>("CardUpgradeDefinition");
			balancingDefinitions.EquipmentUpgradeDefinitionList = ParseXml<EquipmentUpgradeDefinitionList>("EquipmentUpgradeDefinition");
			balancingDefinitions.FishUpgradeDefinitionList = ParseXml<FishUpgradeDefinitionList>("FishUpgradeDefinition");
			balancingDefinitions.ShipUpgradeDefinitionList = ParseXml<ShipUpgradeDefinitionList>("ShipUpgradeDefinition");

			trackingService.TrackAppLoading(AppLoadingStep.AssetLoadingBalancingComplete);
		}

		private T ParseXml<T>(string fileName)
		{
			TextAsset source = assetBundleService.LoadAsset<TextAsset>("balancingdefinitions", fileName);

			var serializer = new XmlSerializer(typeof(T));
			// DTD processing is ignored and no resolver is set, so parsing cannot pull in external
			// entities or documents.
			var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null };
			// The reader wraps the asset's full text, and the deserialized object is cast to T, so
			// the file's root element has to match what T's XmlSerializer expects.
			return (T)serializer.Deserialize(XmlReader.Create(new StringReader(source.text), settings));
		}
	}
}
