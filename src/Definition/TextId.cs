using System.Xml.Serialization;

namespace Briletec.Definition
{
    /// <summary>
    /// One text: Key is the id the code asks for, Value the text shown.
    /// </summary>
    [XmlRootAttribute(ElementName = "TextId")]
    public class TextId
    {
        [XmlElementAttribute(ElementName = "Key")]
        public string Key { get; set; }
        [XmlElementAttribute(ElementName = "Value")]
        public string Value { get; set; }
    }
}
