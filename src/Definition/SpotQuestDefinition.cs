/*
 * Maps spot quests from XML in three levels. SpotQuestDefinitionList holds a Version and repeated
 * SpotQuestDefinition entries, each pairing an integer Id with repeated QuestItem elements.
 * QuestItem carries integers plus three enums read by member name. Unknown names make
 * deserialization throw, and absent ones leave each enum's zero value.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace Briletec.Definition
{
	/// <summary>
	/// The XmlRoot name applies only when a QuestItem is serialized on its own; nested inside
	/// SpotQuestDefinition, the element name comes from that class's XmlElement attribute.
	/// </summary>
	[XmlRootAttribute(ElementName = "QuestItem")]
	public class QuestItem
	{
		[XmlElementAttribute(ElementName = "QuestId")]
        public int QuestId { get; set; }
        [XmlElementAttribute(ElementName = "QuestType")]
        public QuestTypeEnum QuestType { get; set; }
        [XmlElementAttribute(ElementName = "ConditionId")]
        public int ConditionId { get; set; }
        [XmlElementAttribute(ElementName = "Counter")]
        public int Counter { get; set; }
        [XmlElementAttribute(ElementName = "RewardUnlockFishGround")]
        public int RewardUnlockFishGround { get; set; }
        [XmlElementAttribute(ElementName = "RewardGachaBox")]
        public int RewardGachaBox { get; set; }
        [XmlElementAttribute(ElementName = "ConditionSize")]
        public FishSizeCategoryEnum ConditionSize { get; set; }
        [XmlElementAttribute(ElementName = "ConditionRarity")]
        public RarityEnum ConditionRarity { get; set; }
	}

    [XmlRootAttribute(ElementName = "SpotQuestDefinition")]
    public class SpotQuestDefinition
    {
        [XmlElementAttribute(ElementName = "Id")]
        public int Id { get; set; }
        [XmlElementAttribute(ElementName = "QuestItem")]
        public List<QuestItem> QuestItem { get; set; }
    }

    [XmlRootAttribute(ElementName = "SpotQuestDefinitionList")]
    public class SpotQuestDefinitionList
    {
        [XmlElementAttribute(ElementName = "Version")]
        public int Version { get; set; }
        [XmlElementAttribute(ElementName = "SpotQuestDefinition")]
        public List<SpotQuestDefinition> SpotQuestDefinition { get; set; }
    }
}
