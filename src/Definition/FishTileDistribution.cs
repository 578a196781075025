/*
 * Binds a FishTileDistribution element to IdList, gathering every repeated IdList child as an
 * integer, in order.
 */
using System.Xml.Serialization;
using System.Collections.Generic;

namespace Briletec.Definition
{
	[XmlRootAttribute(ElementName = "FishTileDistribution")]
	public class FishTileDistribution
	{
        [XmlElementAttribute(ElementName = "IdList")]
        public List<int> IdList { get; set; }
	}
}
