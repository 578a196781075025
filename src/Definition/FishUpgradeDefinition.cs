/*
 * Maps a fish upgrade table from XML. FishUpgradeDefinitionList holds a Version and repeated
 * FishUpgradeDefinition entries. Each entry holds a nested FishSizeDistribution integer list and
 * two float gain factors.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace Briletec.Definition
{
    [XmlRootAttribute(ElementName = "FishUpgradeDefinition")]
    public class FishUpgradeDefinition{
        [XmlElementAttribute(ElementName = "FishSizeDistribution")]
        public FishSizeDistribution FishSizeDistribution { get; set; }

        /// <summary>
        /// ScGainFactor and XpGainFactor are read as culture-independent floats and stay at 0 when
        /// their elements are absent.
        /// </summary>
        [XmlElementAttribute(ElementName = "ScGainFactor")]
        public float ScGainFactor { get; set; }

        [XmlElementAttribute(ElementName = "XpGainFactor")]
        public float XpGainFactor { get; set; }
    }

    [XmlRootAttribute(ElementName = "FishUpgradeDefinitionList")]
    public class FishUpgradeDefinitionList
    {
        [XmlElementAttribute(ElementName = "Version")]
        public int Version { get; set; }

        [XmlElementAttribute(ElementName = "FishUpgradeDefinition")]
        public List<FishUpgradeDefinition> FishUpgradeDefinition { get; set; }
    }

}
