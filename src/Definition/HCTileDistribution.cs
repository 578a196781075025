/*
 * Binds an HCTileDistribution element to IdList, gathering every repeated IdList child as an
 * integer.
 */
using System.Xml.Serialization;
using System.Collections.Generic;

namespace Briletec.Definition
{
	[XmlRootAttribute(ElementName = "HCTileDistribution")]
	public class HCTileDistribution
	{
        [XmlElementAttribute(ElementName = "IdList")]
        public List<int> IdList { get; set; }
	}
}
