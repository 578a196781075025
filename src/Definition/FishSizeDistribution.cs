/*
 * Binds a FishSizeDistribution element to IdList, collecting each repeated IdList integer child in
 * document order.
 */
using System.Xml.Serialization;
using System.Collections.Generic;

namespace Briletec.Definition
{
    [XmlRootAttribute(ElementName = "FishSizeDistribution")]
    public class FishSizeDistribution
    {
        [XmlElementAttribute(ElementName = "IdList")]
        public List<int> IdList { get; set; }
    }

}
