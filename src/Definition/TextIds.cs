using System.Xml.Serialization;
using System.Collections.Generic;

namespace Briletec.Definition
{
    /// <summary>
    /// Wraps the repeated TextId elements of one language, kept in file order.
    /// </summary>
    [XmlRootAttribute(ElementName = "TextIds")]
    public class TextIds
    {
        [XmlElementAttribute(ElementName = "TextId")]
        public List<TextId> TextId { get; set; }
    }
}
