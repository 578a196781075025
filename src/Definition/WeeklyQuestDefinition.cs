/*
 * Maps weekly quest settings from XML into WeeklyQuestDefinition, read as repeated entries of
 * WeeklyQuestDefinitionList alongside a Version. Apart from the lone FINISH_REWARD integer, the
 * properties come in ten groups that share a prefix. Each group has a base integer named by the
 * prefix alone, plus _TYPE, _ID and _AMOUNT members; _TYPE is an ItemTypeEnum and the other two
 * are integers. Element names repeat the property names letter for letter in upper snake case, so
 * the XML tags must match them exactly, case included.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace Briletec.Definition
{
    [XmlRootAttribute(ElementName = "WeeklyQuestDefinition")]
    public class WeeklyQuestDefinition
    {
        /// <summary>
        /// FINISH_REWARD has no _TYPE, _ID or _AMOUNT companions, unlike every group below it.
        /// </summary>
        [XmlElementAttribute(ElementName = "FINISH_REWARD")]
        public int FINISH_REWARD { get; set; }

        /// <summary>
        /// A group such as COMPLETE_DAILY_CHALLENGE maps four sibling elements. For example,
        /// &lt;COMPLETE_DAILY_CHALLENGE&gt;3&lt;/COMPLETE_DAILY_CHALLENGE&gt; sets the base integer
        /// to 3, while its _TYPE element must name an ItemTypeEnum member.
        /// </summary>
        [XmlElementAttribute(ElementName = "COMPLETE_DAILY_CHALLENGE")]
        public int COMPLETE_DAILY_CHALLENGE { get; set; }

        /// <summary>
        /// Unknown ItemTypeEnum text makes deserialization throw. A missing _TYPE element leaves
        /// the enum's zero value, and missing integers leave 0.
        /// </summary>
        [XmlElementAttribute(ElementName = "COMPLETE_DAILY_CHALLENGE_TYPE")]
        public ItemTypeEnum COMPLETE_DAILY_CHALLENGE_TYPE { get; set; }

        [XmlElementAttribute(ElementName = "COMPLETE_DAILY_CHALLENGE_ID")]
        public int COMPLETE_DAILY_CHALLENGE_ID { get; set; }

        [XmlElementAttribute(ElementName = "COMPLETE_DAILY_CHALLENGE_AMOUNT")]
        public int COMPLETE_DAILY_CHALLENGE_AMOUNT { get; set; }

        [XmlElementAttribute(ElementName = "COMPLETE_DAILY_QUEST")]
        public int COMPLETE_DAILY_QUEST { get; set; }

        [XmlElementAttribute(ElementName = "COMPLETE_DAILY_QUEST_TYPE")]
        public ItemTypeEnum COMPLETE_DAILY_QUEST_TYPE { get; set; }

        [XmlElementAttribute(ElementName = "COMPLETE_DAILY_QUEST_ID")]
        public int COMPLETE_DAILY_QUEST_ID { get; set; }

        [XmlElementAttribute(ElementName = "COMPLETE_DAILY_QUEST_AMOUNT")]
        public int COMPLETE_DAILY_QUEST_AMOUNT { get; set; }

        /// <summary>
        /// FISH_COUNT and the groups after it repeat the same four-member layout; adding a group
        /// means adding all four properties with matching ElementName values.
        /// </summary>
        [XmlElementAttribute(ElementName = "FISH_COUNT")]
        public int FISH_COUNT { get; set; }

        [XmlElementAttribute(ElementName = "FISH_COUNT_TYPE")]
        public ItemTypeEnum FISH_COUNT_TYPE { get; set; }

        [XmlElementAttribute(ElementName = "FISH_COUNT_ID")]
        public int FISH_COUNT_ID { get; set; }

        [XmlElementAttribute(ElementName = "FISH_COUNT_AMOUNT")]
        public int FISH_COUNT_AMOUNT { get; set; }

        [XmlElementAttribute(ElementName = "COLLECT_XP")]
        public int COLLECT_XP { get; set; }

        [XmlElementAttribute(ElementName = "COLLECT_XP_TYPE")]
        public ItemTypeEnum COLLECT_XP_TYPE { get; set; }

        [XmlElementAttribute(ElementName = "COLLECT_XP_ID")]
        public int COLLECT_XP_ID { get; set; }

        [XmlElementAttribute(ElementName = "COLLECT_XP_AMOUNT")]
        public int COLLECT_XP_AMOUNT { get; set; }

        [XmlElementAttribute(ElementName = "CATCH_RECORD")]
        public int CATCH_RECORD { get; set; }

        [XmlElementAttribute(ElementName = "CATCH_RECORD_TYPE")]
        public ItemTypeEnum CATCH_RECORD_TYPE { get; set; }

        [XmlElementAttribute(ElementName = "CATCH_RECORD_ID")]
        public int CATCH_RECORD_ID { get; set; }

        [XmlElementAttribute(ElementName = "CATCH_RECORD_AMOUNT")]
        public int CATCH_RECORD_AMOUNT { get; set; }

        [XmlElementAttribute(ElementName = "CATCH_BOSSFISH")]
        public int CATCH_BOSSFISH { get; set; }

        [XmlElementAttribute(ElementName = "CATCH_BOSSFISH_TYPE")]
        public ItemTypeEnum CATCH_BOSSFISH_TYPE { get; set; }

        [XmlElementAttribute(ElementName = "CATCH_BOSSFISH_ID")]
        public int CATCH_BOSSFISH_ID { get; set; }

        [XmlElementAttribute(ElementName = "CATCH_BOSSFISH_AMOUNT")]
        public int CATCH_BOSSFISH_AMOUNT { get; set; }

        [XmlElementAttribute(ElementName = "COMPLETE_SPOT_QUEST")]
        public int COMPLETE_SPOT_QUEST { get; set; }

        [XmlElementAttribute(ElementName = "COMPLETE_SPOT_QUEST_TYPE")]
        public ItemTypeEnum COMPLETE_SPOT_QUEST_TYPE { get; set; }

        [XmlElementAttribute(ElementName = "COMPLETE_SPOT_QUEST_ID")]
        public int COMPLETE_SPOT_QUEST_ID { get; set; }

        [XmlElementAttribute(ElementName = "COMPLETE_SPOT_QUEST_AMOUNT")]
        public int COMPLETE_SPOT_QUEST_AMOUNT { get; set; }

        [XmlElementAttribute(ElementName = "RESEARCH_FISH")]
        public int RESEARCH_FISH { get; set; }

        [XmlElementAttribute(ElementName = "RESEARCH_FISH_TYPE")]
        public ItemTypeEnum RESEARCH_FISH_TYPE { get; set; }

        [XmlElementAttribute(ElementName = "RESEARCH_FISH_ID")]
        public int RESEARCH_FISH_ID { get; set; }

        [XmlElementAttribute(ElementName = "RESEARCH_FISH_AMOUNT")]
        public int RESEARCH_FISH_AMOUNT { get; set; }

        [XmlElementAttribute(ElementName = "UPGRADE_EQUIPMENT")]
        public int UPGRADE_EQUIPMENT { get; set; }

        [XmlElementAttribute(ElementName = "UPGRADE_EQUIPMENT_TYPE")]
        public ItemTypeEnum UPGRADE_EQUIPMENT_TYPE { get; set; }

        [XmlElementAttribute(ElementName = "UPGRADE_EQUIPMENT_ID")]
        public int UPGRADE_EQUIPMENT_ID { get; set; }

        [XmlElementAttribute(ElementName = "UPGRADE_EQUIPMENT_AMOUNT")]
        public int UPGRADE_EQUIPMENT_AMOUNT { get; set; }

        [XmlElementAttribute(ElementName = "SEND_SHIP")]
        public int SEND_SHIP { get; set; }

        [XmlElementAttribute(ElementName = "SEND_SHIP_TYPE")]
        public ItemTypeEnum SEND_SHIP_TYPE { get; set; }

        [XmlElementAttribute(ElementName = "SEND_SHIP_ID")]
        public int SEND_SHIP_ID { get; set; }

        /// <summary>
        /// Each member is read on its own, so a group with only some of its four elements present
        /// gets defaults for the rest.
        /// </summary>
        [XmlElementAttribute(ElementName = "SEND_SHIP_AMOUNT")]
        public int SEND_SHIP_AMOUNT { get; set; }
    }

    [XmlRootAttribute(ElementName = "WeeklyQuestDefinitionList")]
    public class WeeklyQuestDefinitionList
    {
        /// <summary>
        /// Version is a plain integer read from the root's Version element; this class does nothing
        /// else with it.
        /// </summary>
        [XmlElementAttribute(ElementName = "Version")]
        public int Version { get; set; }

        /// <summary>
        /// Entries appear as repeated WeeklyQuestDefinition elements directly under the root, added
        /// in document order.
        /// </summary>
        [XmlElementAttribute(ElementName = "WeeklyQuestDefinition")]
        public List<WeeklyQuestDefinition> WeeklyQuestDefinition { get; set; }
    }

}
