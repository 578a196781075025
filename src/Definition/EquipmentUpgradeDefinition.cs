/*
 * Maps an equipment upgrade table from XML. EquipmentUpgradeDefinitionList carries a Version and a
 * sequence of EquipmentUpgradeDefinition entries, each a flat set of eight float factors. Entries
 * have no Id element, so within this class their position in document order is what tells them
 * apart.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace Briletec.Definition
{
    [XmlRootAttribute(ElementName = "EquipmentUpgradeDefinition")]
    public class EquipmentUpgradeDefinition
	{
        /// <summary>
        /// Floats are read with XML number rules, so the decimal separator is a period whatever the
        /// machine culture; an absent element leaves the factor at 0.
        /// </summary>
        [XmlElementAttribute(ElementName = "AttackLevelFactor")]
        public float AttackLevelFactor { get; set; }

        [XmlElementAttribute(ElementName = "StrengthLevelFactor")]
        public float StrengthLevelFactor { get; set; }

        [XmlElementAttribute(ElementName = "SpeedLevelFactor")]
        public float SpeedLevelFactor { get; set; }

        [XmlElementAttribute(ElementName = "CritChanceLevelFactor")]
        public float CritChanceLevelFactor { get; set; }

        [XmlElementAttribute(ElementName = "CritPowerLevelFactor")]
        public float CritPowerLevelFactor { get; set; }

        [XmlElementAttribute(ElementName = "FishRarityDistributionBonusLevelFactor")]
        public float FishRarityDistributionBonusLevelFactor { get; set; }

        [XmlElementAttribute(ElementName = "FishSizeDistributionBonusLevelFactor")]
        public float FishSizeDistributionBonusLevelFactor { get; set; }

        [XmlElementAttribute(ElementName = "FishTileDistributionBonusLevelFactor")]
        public float FishTileDistributionBonusLevelFactor { get; set; }
	}

    [XmlRootAttribute(ElementName = "EquipmentUpgradeDefinitionList")]
    public class EquipmentUpgradeDefinitionList
    {
        [XmlElementAttribute(ElementName = "Version")]
        public int Version { get; set; }

        /// <summary>
        /// Repeated EquipmentUpgradeDefinition elements sit directly under the root with no
        /// wrapping element.
        /// </summary>
        [XmlElementAttribute(ElementName = "EquipmentUpgradeDefinition")]
        public List<EquipmentUpgradeDefinition> EquipmentUpgradeDefinition { get; set; }
    }
}
