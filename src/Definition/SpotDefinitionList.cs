/*
 * Maps the spot table's XML root: a Version integer plus SpotDefinition entries written as
 * repeated sibling elements with no wrapper, added in document order.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace Briletec.Definition
{
	[XmlRootAttribute(ElementName = "SpotDefinitionList")]
	public class SpotDefinitionList
	{
        [XmlElementAttribute(ElementName = "Version")]
        public int Version { get; set; }
        [XmlElementAttribute(ElementName = "SpotDefinition")]
        public List<SpotDefinition> SpotDefinition { get; set; }
	}
}
