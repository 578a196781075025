/*
 * Maps one spot's configuration from XML into SpotDefinition, read as an entry of
 * SpotDefinitionList. Eighteen members are distribution wrappers from this folder, each holding
 * only an IdList of integers; ten are plain integers and one is an enum. Every property is bound
 * to an element of the same name. Renaming a property leaves the XML format untouched as long as
 * its ElementName stays, while changing an ElementName stops existing files from filling that
 * property.
 */
using System.Xml.Serialization;

namespace Briletec.Definition
{
	[XmlRootAttribute(ElementName = "SpotDefinition")]
	public class SpotDefinition
	{
        /// <summary>
        /// A missing integer element leaves 0, so a spot without an Id element gets Id 0.
        /// </summary>
        [XmlElementAttribute(ElementName = "Id")]
        public int Id { get; set; }
        /// <summary>
        /// The text must match an EnvironmentCategoryEnum member name; unknown text makes
        /// deserialization throw, and an absent element leaves the enum's zero value.
        /// </summary>
        [XmlElementAttribute(ElementName = "EnvironmentCategory")]
        public EnvironmentCategoryEnum EnvironmentCategory { get; set; }
        [XmlElementAttribute(ElementName = "FishInSpot")]
        public FishInSpot FishInSpot { get; set; }
        [XmlElementAttribute(ElementName = "ImpossibleFish")]
        public ImpossibleFish ImpossibleFish { get; set; }
        [XmlElementAttribute(ElementName = "Fishgrounds")]
        public Fishgrounds Fishgrounds { get; set; }
        [XmlElementAttribute(ElementName = "BossFishId")]
        public int BossFishId { get; set; }
        [XmlElementAttribute(ElementName = "QuestProgressForBossFish")]
        public int QuestProgressForBossFish { get; set; }
        [XmlElementAttribute(ElementName = "BossFishSpawnUncaught")]
        public int BossFishSpawnUncaught { get; set; }
        /// <summary>
        /// Min and Max arrive as two separate integers; this class sets no ordering between them,
        /// so any such relation is left to the data.
        /// </summary>
        [XmlElementAttribute(ElementName = "BossFishIntervalMin")]
        public int BossFishIntervalMin { get; set; }
        [XmlElementAttribute(ElementName = "BossFishIntervalMax")]
        public int BossFishIntervalMax { get; set; }
        /// <summary>
        /// Each distribution is its own wrapper type with the same shape, so the XML nests repeated
        /// IdList children under the property's element, e.g.
        /// &lt;FishTileDistribution&gt;&lt;IdList&gt;3&lt;/IdList&gt;&lt;IdList&gt;5&lt;/IdList&gt;&lt;/FishTileDistribution&gt;.
        /// </summary>
        [XmlElementAttribute(ElementName = "FishTileDistribution")]
        public FishTileDistribution FishTileDistribution { get; set; }
        [XmlElementAttribute(ElementName = "FishRarityDistribution")]
        public FishRarityDistribution FishRarityDistribution { get; set; }
        [XmlElementAttribute(ElementName = "EquipmentTileDistribution")]
        public EquipmentTileDistribution EquipmentTileDistribution { get; set; }
        [XmlElementAttribute(ElementName = "EquipmentAmountDistribution")]
        public EquipmentAmountDistribution EquipmentAmountDistribution { get; set; }
        [XmlElementAttribute(ElementName = "EquipmentRarityDistribution")]
        public EquipmentRarityDistribution EquipmentRarityDistribution { get; set; }
        [XmlElementAttribute(ElementName = "MaxItems")]
        public int MaxItems { get; set; }
        [XmlElementAttribute(ElementName = "SCTileDistribution")]
        public SCTileDistribution SCTileDistribution { get; set; }
        /// <summary>
        /// SCValueMin and SCValueMax are plain integers, not a distribution list like
        /// SCTileDistribution.
        /// </summary>
        [XmlElementAttribute(ElementName = "SCValueMin")]
        public int SCValueMin { get; set; }
        [XmlElementAttribute(ElementName = "SCValueMax")]
        public int SCValueMax { get; set; }
        [XmlElementAttribute(ElementName = "HCTileDistribution")]
        public HCTileDistribution HCTileDistribution { get; set; }
        [XmlElementAttribute(ElementName = "HCAmountDistribution")]
        public HCAmountDistribution HCAmountDistribution { get; set; }
        /// <summary>
        /// The blocker, oil, turns and energy distributions from here on follow the same
        /// wrapper-with-IdList shape as the fish and equipment ones above.
        /// </summary>
        [XmlElementAttribute(ElementName = "FixedBlockerTileDistribution")]
        public FixedBlockerTileDistribution FixedBlockerTileDistribution { get; set; }
        [XmlElementAttribute(ElementName = "MovableBlockerTileDistribution")]
        public MovableBlockerTileDistribution MovableBlockerTileDistribution { get; set; }
        [XmlElementAttribute(ElementName = "OilTileDistribution")]
        public OilTileDistribution OilTileDistribution { get; set; }
        [XmlElementAttribute(ElementName = "TurnsMinusTileDistribution")]
        public TurnsMinusTileDistribution TurnsMinusTileDistribution { get; set; }
        [XmlElementAttribute(ElementName = "TurnsMinusAmountDistribution")]
        public TurnsMinusAmountDistribution TurnsMinusAmountDistribution { get; set; }
        [XmlElementAttribute(ElementName = "TurnsPlusTileDistribution")]
        public TurnsPlusTileDistribution TurnsPlusTileDistribution { get; set; }
        [XmlElementAttribute(ElementName = "TurnsPlusAmountDistribution")]
        public TurnsPlusAmountDistribution TurnsPlusAmountDistribution { get; set; }
        [XmlElementAttribute(ElementName = "EnergyTileDistribution")]
        public EnergyTileDistribution EnergyTileDistribution { get; set; }
        [XmlElementAttribute(ElementName = "EnergyAmountDistribution")]
        public EnergyAmountDistribution EnergyAmountDistribution { get; set; }
        [XmlElementAttribute(ElementName = "EnergyRefillTileDistribution")]
        public EnergyRefillTileDistribution EnergyRefillTileDistribution { get; set; }
        /// <summary>
        /// Like the other integers, it reads as 0 when its element is absent.
        /// </summary>
        [XmlElementAttribute(ElementName = "BoxBeforeUnlock")]
        public int BoxBeforeUnlock { get; set; }
	}
}
