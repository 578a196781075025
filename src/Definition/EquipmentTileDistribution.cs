/*
 * Binds an EquipmentTileDistribution element to IdList, gathering every repeated IdList child as
 * an integer, in order.
 */
using System.Xml.Serialization;
using System.Collections.Generic;

namespace Briletec.Definition
{
	[XmlRootAttribute(ElementName = "EquipmentTileDistribution")]
	public class EquipmentTileDistribution
	{
        [XmlElementAttribute(ElementName = "IdList")]
        public List<int> IdList { get; set; }
	}
}
