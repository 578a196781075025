/*
 * Maps a card upgrade table from XML. The CardUpgradeDefinitionList root holds a Version number
 * and repeated CardUpgradeDefinition entries. Each entry pairs an integer Id with a CardCost list
 * and a ScCost list, both lists of integers.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace Briletec.Definition
{
    [XmlRootAttribute(ElementName = "CardUpgradeDefinition")]
    public class CardUpgradeDefinition
    {
        [XmlElementAttribute(ElementName = "Id")]
        public int Id { get; set; }
        [XmlElementAttribute(ElementName = "CardCost")]
        public CardCost CardCost { get; set; }
        [XmlElementAttribute(ElementName = "ScCost")]
        public ScCost ScCost { get; set; }
    }

    [XmlRootAttribute(ElementName = "CardUpgradeDefinitionList")]
    public class CardUpgradeDefinitionList
    {
        [XmlElementAttribute(ElementName = "Version")]
        public int Version { get; set; }

        /// <summary>
        /// Items appear as sibling CardUpgradeDefinition elements directly under the root with no
        /// wrapper element, and are added in document order.
        /// </summary>
        [XmlElementAttribute(ElementName = "CardUpgradeDefinition")]
        public List<CardUpgradeDefinition> CardUpgradeDefinition { get; set; }
    }
}
