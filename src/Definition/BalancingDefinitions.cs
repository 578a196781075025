/*
 * Declares the data classes that XmlSerializer fills from the balancing XML: one list type per
 * table, plus the entry and helper types nested inside it. Each *DefinitionList carries a Version
 * number and its entries, and a List property marked XmlElement maps to repeated sibling elements
 * with no wrapper element around them. An element absent from the XML leaves its property at the
 * default, such as 0, false or null. None of the types has logic; they only carry the data that
 * BalancingDefinitions groups together.
 */
using System.Xml.Serialization;
using System.Collections.Generic;

namespace Briletec.Definition
{
	/// <summary>
	/// XmlRoot takes effect only when this class is itself the document root; when it is nested in
	/// a list, the XmlElement name on the list property decides the tag.
	/// </summary>
	[XmlRoot("DailyChallengeDefinition")]
	public class DailyChallengeDefinition
	{
	    [XmlElement("FINISH_REWARD")]
	    public int FINISH_REWARD { get; set; }
		[XmlElement("REWARD_COMMON")]
	    public int REWARD_COMMON { get; set; }
		[XmlElement("REWARD_RARE")]
	    public int REWARD_RARE { get; set; }
		[XmlElement("REWARD_EPIC")]
	    public int REWARD_EPIC { get; set; }
	}
	[XmlRoot("DailyChallengeDefinitionList")]
	public class DailyChallengeDefinitionList
	{
	    [XmlElement("Version")]
	    public int Version { get; set; }
	    /// <summary>
	    /// Entries are direct, repeated DailyChallengeDefinition children of the root, with no
	    /// wrapping element; two such children yield a list of two.
	    /// </summary>
	    [XmlElement("DailyChallengeDefinition")]
	    public List<DailyChallengeDefinition> DailyChallengeDefinition { get; set; }
	}
	
	/// <summary>
	/// Besides FINISH_REWARD, the fields come in eleven groups of four that share a prefix: a bare
	/// value such as FISH_COUNT, then _ITEM_TYPE, _ITEM_ID and _AMOUNT for the same prefix. Adding
	/// a goal means adding all four properties with matching element names.
	/// </summary>
	[XmlRoot("DailyQuestDefinition")]
	public class DailyQuestDefinition
	{
	    [XmlElement("FINISH_REWARD")]
	    public int FINISH_REWARD { get; set; }
		[XmlElement("FISH_COUNT")]
	    public int FISH_COUNT { get; set; }
		/// <summary>
		/// ItemTypeEnum values are parsed from the element text, so the text must match a value the
		/// serializer recognises, or deserialization fails with InvalidOperationException.
		/// </summary>
		[XmlElement("FISH_COUNT_ITEM_TYPE")]
	    public ItemTypeEnum FISH_COUNT_ITEM_TYPE { get; set; }
		[XmlElement("FISH_COUNT_ITEM_ID")]
	    public int FISH_COUNT_ITEM_ID { get; set; }
		[XmlElement("FISH_COUNT_AMOUNT")]
	    public int FISH_COUNT_AMOUNT { get; set; }
		[XmlElement("SC_COUNT")]
	    public int SC_COUNT { get; set; }
		[XmlElement("SC_COUNT_ITEM_TYPE")]
	    public ItemTypeEnum SC_COUNT_ITEM_TYPE { get; set; }
		[XmlElement("SC_COUNT_ITEM_ID")]
	    public int SC_COUNT_ITEM_ID { get; set; }
		[XmlElement("SC_COUNT_AMOUNT")]
	    public int SC_COUNT_AMOUNT { get; set; }
		[XmlElement("PERFECT_CAST")]
	    public int PERFECT_CAST { get; set; }
		[XmlElement("PERFECT_CAST_ITEM_TYPE")]
	    public ItemTypeEnum PERFECT_CAST_ITEM_TYPE { get; set; }
		[XmlElement("PERFECT_CAST_ITEM_ID")]
	    public int PERFECT_CAST_ITEM_ID { get; set; }
		[XmlElement("PERFECT_CAST_AMOUNT")]
	    public int PERFECT_CAST_AMOUNT { get; set; }
		[XmlElement("PERFECT_RUN")]
	    public int PERFECT_RUN { get; set; }
		[XmlElement("PERFECT_RUN_ITEM_TYPE")]
	    public ItemTypeEnum PERFECT_RUN_ITEM_TYPE { get; set; }
		[XmlElement("PERFECT_RUN_ITEM_ID")]
	    public int PERFECT_RUN_ITEM_ID { get; set; }
		[XmlElement("PERFECT_RUN_AMOUNT")]
	    public int PERFECT_RUN_AMOUNT { get; set; }
		[XmlElement("USE_BAIT")]
	    public int USE_BAIT { get; set; }
		[XmlElement("USE_BAIT_ITEM_TYPE")]
	    public ItemTypeEnum USE_BAIT_ITEM_TYPE { get; set; }
		[XmlElement("USE_BAIT_ITEM_ID")]
	    public int USE_BAIT_ITEM_ID { get; set; }
		[XmlElement("USE_BAIT_AMOUNT")]
	    public int USE_BAIT_AMOUNT { get; set; }
		[XmlElement("USE_BOOSTER")]
	    public int USE_BOOSTER { get; set; }
		[XmlElement("USE_BOOSTER_ITEM_TYPE")]
	    public ItemTypeEnum USE_BOOSTER_ITEM_TYPE { get; set; }
		[XmlElement("USE_BOOSTER_ITEM_ID")]
	    public int USE_BOOSTER_ITEM_ID { get; set; }
		[XmlElement("USE_BOOSTER_AMOUNT")]
	    public int USE_BOOSTER_AMOUNT { get; set; }
		[XmlElement("RESEARCH_FISH")]
	    public int RESEARCH_FISH { get; set; }
		[XmlElement("RESEARCH_FISH_ITEM_TYPE")]
	    public ItemTypeEnum RESEARCH_FISH_ITEM_TYPE { get; set; }
		[XmlElement("RESEARCH_FISH_ITEM_ID")]
	    public int RESEARCH_FISH_ITEM_ID { get; set; }
		[XmlElement("RESEARCH_FISH_AMOUNT")]
	    public int RESEARCH_FISH_AMOUNT { get; set; }
		[XmlElement("UPGRADE_EQUIPMENT")]
	    public int UPGRADE_EQUIPMENT { get; set; }
		[XmlElement("UPGRADE_EQUIPMENT_ITEM_TYPE")]
	    public ItemTypeEnum UPGRADE_EQUIPMENT_ITEM_TYPE { get; set; }
		[XmlElement("UPGRADE_EQUIPMENT_ITEM_ID")]
	    public int UPGRADE_EQUIPMENT_ITEM_ID { get; set; }
		[XmlElement("UPGRADE_EQUIPMENT_AMOUNT")]
	    public int UPGRADE_EQUIPMENT_AMOUNT { get; set; }
		[XmlElement("SEND_SHIP")]
	    public int SEND_SHIP { get; set; }
		[XmlElement("SEND_SHIP_ITEM_TYPE")]
	    public ItemTypeEnum SEND_SHIP_ITEM_TYPE { get; set; }
		[XmlElement("SEND_SHIP_ITEM_ID")]
	    public int SEND_SHIP_ITEM_ID { get; set; }
		[XmlElement("SEND_SHIP_AMOUNT")]
	    public int SEND_SHIP_AMOUNT { get; set; }
		[XmlElement("SHIP_CATCH_FISH")]
	    public int SHIP_CATCH_FISH { get; set; }
		[XmlElement("SHIP_CATCH_FISH_ITEM_TYPE")]
	    public ItemTypeEnum SHIP_CATCH_FISH_ITEM_TYPE { get; set; }
		[XmlElement("SHIP_CATCH_FISH_ITEM_ID")]
	    public int SHIP_CATCH_FISH_ITEM_ID { get; set; }
		[XmlElement("SHIP_CATCH_FISH_AMOUNT")]
	    public int SHIP_CATCH_FISH_AMOUNT { get; set; }
		[XmlElement("SHIP_CATCH_EQUIPMENT")]
	    public int SHIP_CATCH_EQUIPMENT { get; set; }
		[XmlElement("SHIP_CATCH_EQUIPMENT_ITEM_TYPE")]
	    public ItemTypeEnum SHIP_CATCH_EQUIPMENT_ITEM_TYPE { get; set; }
		[XmlElement("SHIP_CATCH_EQUIPMENT_ITEM_ID")]
	    public int SHIP_CATCH_EQUIPMENT_ITEM_ID { get; set; }
		[XmlElement("SHIP_CATCH_EQUIPMENT_AMOUNT")]
	    public int SHIP_CATCH_EQUIPMENT_AMOUNT { get; set; }
	}
	[XmlRoot("DailyQuestDefinitionList")]
	public class DailyQuestDefinitionList
	{
	    [XmlElement("Version")]
	    public int Version { get; set; }
	    [XmlElement("DailyQuestDefinition")]
	    public List<DailyQuestDefinition> DailyQuestDefinition { get; set; }
	}
	
	/// <summary>
	/// One equipment item, with identity and category fields first, then three flags, then float
	/// stats. Ids are not checked for uniqueness here, so two entries with the same Id both load.
	/// </summary>
	[XmlRoot("EquipmentDefinition")]
	public class EquipmentDefinition
	{
	    [XmlElement("Id")]
	    public int Id { get; set; }
		[XmlElement("EquipmentType")]
	    public EquipmentTypeEnum EquipmentType { get; set; }
		[XmlElement("Rarity")]
	    public RarityEnum Rarity { get; set; }
		[XmlElement("EnvironmentCategory")]
	    public EnvironmentCategoryEnum EnvironmentCategory { get; set; }
		/// <summary>
		/// bool elements are read as XML Schema booleans, which accept true, false, 1 or 0; other
		/// text such as True fails to parse.
		/// </summary>
		[XmlElement("IsUnlimited")]
	    public bool IsUnlimited { get; set; }
		[XmlElement("IsUpgradeable")]
	    public bool IsUpgradeable { get; set; }
		[XmlElement("CanDrop")]
	    public bool CanDrop { get; set; }
		/// <summary>
		/// The float stats are parsed culture-invariantly, so a decimal point is required whatever
		/// the machine's locale: 1.5 reads correctly and 1,5 fails.
		/// </summary>
		[XmlElement("Attack")]
	    public float Attack { get; set; }
		[XmlElement("Strength")]
	    public float Strength { get; set; }
		[XmlElement("CritPower")]
	    public float CritPower { get; set; }
		[XmlElement("FishRarityDistributionBonus")]
	    public float FishRarityDistributionBonus { get; set; }
		[XmlElement("Speed")]
	    public float Speed { get; set; }
		[XmlElement("CritChance")]
	    public float CritChance { get; set; }
		[XmlElement("FishSizeDistributionBonus")]
	    public float FishSizeDistributionBonus { get; set; }
		[XmlElement("FishTileDistributionBonus")]
	    public float FishTileDistributionBonus { get; set; }
		[XmlElement("MinRarityGuaranty")]
	    public float MinRarityGuaranty { get; set; }
		[XmlElement("CatchOfTheDayGuaranty")]
	    public float CatchOfTheDayGuaranty { get; set; }
		[XmlElement("BossFishGuaranty")]
	    public float BossFishGuaranty { get; set; }
	}
	[XmlRoot("EquipmentDefinitionList")]
	public class EquipmentDefinitionList
	{
	    [XmlElement("Version")]
	    public int Version { get; set; }
	    [XmlElement("EquipmentDefinition")]
	    public List<EquipmentDefinition> EquipmentDefinition { get; set; }
	}
	
	[XmlRoot("FishDefinition")]
	public class FishDefinition
	{
	    [XmlElement("Id")]
	    public int Id { get; set; }
		[XmlElement("EnvironmentCategory")]
	    public EnvironmentCategoryEnum EnvironmentCategory { get; set; }
		[XmlElement("Rarity")]
	    public RarityEnum Rarity { get; set; }
		/// <summary>
		/// MinSize and MaxSize are ints with no ordering check here, so a row with MinSize above
		/// MaxSize loads without error.
		/// </summary>
		[XmlElement("MinSize")]
	    public int MinSize { get; set; }
		[XmlElement("MaxSize")]
	    public int MaxSize { get; set; }
		[XmlElement("BaseStrength")]
	    public float BaseStrength { get; set; }
		[XmlElement("BaseScGain")]
	    public float BaseScGain { get; set; }
		[XmlElement("BaseXpGain")]
	    public float BaseXpGain { get; set; }
	}
	[XmlRoot("FishDefinitionList")]
	public class FishDefinitionList
	{
	    [XmlElement("Version")]
	    public int Version { get; set; }
	    [XmlElement("FishDefinition")]
	    public List<FishDefinition> FishDefinition { get; set; }
	}
	
	/// <summary>
	/// This wrapper and the other single-IdList types below share one shape: each int is its own
	/// IdList element inside the wrapper, so three IdList children holding 1, 2 and 3 give IdList =
	/// [1, 2, 3].
	/// </summary>
	[XmlRoot("AmountDistribution")]
	public class AmountDistribution
	{
	    [XmlElement("IdList")]
	    public List<int> IdList { get; set; }
	}
	[XmlRoot("BoosterTypeDistribution")]
	public class BoosterTypeDistribution
	{
	    [XmlElement("IdList")]
	    public List<int> IdList { get; set; }
	}
	[XmlRoot("BoxItem")]
	public class BoxItem
	{
	    /// <summary>
	    /// SpawnChance is a plain int; nothing here requires the entries of one box to sum to any
	    /// total.
	    /// </summary>
	    [XmlElement("SpawnChance")]
	    public int SpawnChance { get; set; }
		[XmlElement("ItemType")]
	    public ItemTypeEnum ItemType { get; set; }
		[XmlElement("AmountDistribution")]
	    public AmountDistribution AmountDistribution { get; set; }
		[XmlElement("BoosterTypeDistribution")]
	    public BoosterTypeDistribution BoosterTypeDistribution { get; set; }
		/// <summary>
		/// AmountMin and AmountMax are stored as given; no check here keeps AmountMin at or below
		/// AmountMax.
		/// </summary>
		[XmlElement("AmountMin")]
	    public int AmountMin { get; set; }
		[XmlElement("AmountMax")]
	    public int AmountMax { get; set; }
		[XmlElement("Refill")]
	    public bool Refill { get; set; }
		[XmlElement("RarityDistribution")]
	    public RarityDistribution RarityDistribution { get; set; }
		/// <summary>
		/// A distribution wrapper left out of a BoxItem's XML stays null rather than becoming an
		/// empty wrapper.
		/// </summary>
		[XmlElement("EquipmentTypeDistribution")]
	    public EquipmentTypeDistribution EquipmentTypeDistribution { get; set; }
		[XmlElement("EnvironmentTypeDistribution")]
	    public EnvironmentTypeDistribution EnvironmentTypeDistribution { get; set; }
		[XmlElement("ItemId")]
	    public int ItemId { get; set; }
	}
	/// <summary>
	/// IconId is the only string among the definition fields, so when its element is absent it
	/// comes back null rather than empty.
	/// </summary>
	[XmlRoot("GachaBoxDefinition")]
	public class GachaBoxDefinition
	{
	    [XmlElement("Id")]
	    public int Id { get; set; }
		[XmlElement("IconId")]
	    public string IconId { get; set; }
		[XmlElement("LimitEnvironmentType")]
	    public bool LimitEnvironmentType { get; set; }
		/// <summary>
		/// BoxItem entries repeat directly inside each GachaBoxDefinition, in the same way the list
		/// types repeat their definitions.
		/// </summary>
		[XmlElement("BoxItem")]
	    public List<BoxItem> BoxItem { get; set; }
	}
	[XmlRoot("RarityDistribution")]
	public class RarityDistribution
	{
	    [XmlElement("IdList")]
	    public List<int> IdList { get; set; }
	}
	[XmlRoot("EquipmentTypeDistribution")]
	public class EquipmentTypeDistribution
	{
	    [XmlElement("IdList")]
	    public List<int> IdList { get; set; }
	}
	[XmlRoot("EnvironmentTypeDistribution")]
	public class EnvironmentTypeDistribution
	{
	    [XmlElement("IdList")]
	    public List<int> IdList { get; set; }
	}
	[XmlRoot("GachaBoxDefinitionList")]
	public class GachaBoxDefinitionList
	{
	    [XmlElement("Version")]
	    public int Version { get; set; }
	    [XmlElement("GachaBoxDefinition")]
	    public List<GachaBoxDefinition> GachaBoxDefinition { get; set; }
	}
	
	/// <summary>
	/// Carries no level number of its own, so a level can be told apart only by its place in
	/// PlayerLevelDefinitionList.
	/// </summary>
	[XmlRoot("PlayerLevelDefinition")]
	public class PlayerLevelDefinition
	{
	    [XmlElement("XpForLevel")]
	    public int XpForLevel { get; set; }
		[XmlElement("RewardGachaBox")]
	    public int RewardGachaBox { get; set; }
	}
	[XmlRoot("PlayerLevelDefinitionList")]
	public class PlayerLevelDefinitionList
	{
	    [XmlElement("Version")]
	    public int Version { get; set; }
	    /// <summary>
	    /// List order follows document order, so reordering the XML elements changes which entry
	    /// sits at each index.
	    /// </summary>
	    [XmlElement("PlayerLevelDefinition")]
	    public List<PlayerLevelDefinition> PlayerLevelDefinition { get; set; }
	}
	
	/// <summary>
	/// FishInSpot, ImpossibleFish and Fishgrounds repeat the IdList wrapper shape; each int in the
	/// list comes from its own IdList element.
	/// </summary>
	[XmlRoot("FishInSpot")]
	public class FishInSpot
	{
	    [XmlElement("IdList")]
	    public List<int> IdList { get; set; }
	}
	[XmlRoot("ImpossibleFish")]
	public class ImpossibleFish
	{
	    [XmlElement("IdList")]
	    public List<int> IdList { get; set; }
	}
	[XmlRoot("Fishgrounds")]
	public class Fishgrounds
	{
	    [XmlElement("IdList")]
	    public List<int> IdList { get; set; }
	}
}
