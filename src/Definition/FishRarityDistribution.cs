/*
 * Binds a FishRarityDistribution element to IdList, one integer for each repeated IdList child
 * element.
 */
using System.Xml.Serialization;
using System.Collections.Generic;

namespace Briletec.Definition
{
	[XmlRootAttribute(ElementName = "FishRarityDistribution")]
	public class FishRarityDistribution
	{
        [XmlElementAttribute(ElementName = "IdList")]
        public List<int> IdList { get; set; }
	}
}
