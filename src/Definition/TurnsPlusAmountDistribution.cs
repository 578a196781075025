using System.Xml.Serialization;
using System.Collections.Generic;

namespace Briletec.Definition
{
	/// <summary>
	/// Element name is bound to the XML tag; a mismatch leaves the SpotDefinition property null.
	/// </summary>
	[XmlRootAttribute(ElementName = "TurnsPlusAmountDistribution")]
	public class TurnsPlusAmountDistribution
	{
        /// <summary>
        /// Repeated IdList elements keep file order; an absent list reads back as null.
        /// </summary>
        [XmlElementAttribute(ElementName = "IdList")]
        public List<int> IdList { get; set; }
	}
}
