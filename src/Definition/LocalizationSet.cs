using System.Xml.Serialization;

namespace Briletec.Definition
{
    /// <summary>
    /// The texts of one language. Language is a SystemLanguage name such as English, because the
    /// device language is matched against it.
    /// </summary>
    [XmlRootAttribute(ElementName = "LocalizationSet")]
    public class LocalizationSet
    {
        [XmlElementAttribute(ElementName = "Language")]
        public string Language { get; set; }
        [XmlElementAttribute(ElementName = "TextIds")]
        public TextIds TextIds { get; set; }
    }
}
