/*
 * Maps a ship upgrade table from XML: a ShipUpgradeDefinitionList with a Version and repeated
 * ShipUpgradeDefinition entries of four integers each, kept in document order.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace Briletec.Definition
{
    [XmlRootAttribute(ElementName = "ShipUpgradeDefinition")]
    public class ShipUpgradeDefinition
	{
        /// <summary>
        /// Here the ScCost element holds one plain integer, unlike CardUpgradeDefinition, where an
        /// element of the same name wraps an IdList of integers.
        /// </summary>
        [XmlElementAttribute(ElementName = "ScCost")]
        public int ScCost { get; set; }
        [XmlElementAttribute(ElementName = "MinPlayerLevel")]
        public int MinPlayerLevel { get; set; }
        [XmlElementAttribute(ElementName = "FishPerHour")]
        public int FishPerHour { get; set; }
        [XmlElementAttribute(ElementName = "EquipmentPerHour")]
        public int EquipmentPerHour { get; set; }
	}

    [XmlRootAttribute(ElementName = "ShipUpgradeDefinitionList")]
    public class ShipUpgradeDefinitionList
    {
        [XmlElementAttribute(ElementName = "Version")]
        public int Version { get; set; }

        [XmlElementAttribute(ElementName = "ShipUpgradeDefinition")]
        public List<ShipUpgradeDefinition> ShipUpgradeDefinition { get; set; }
    }
}
