using System.Xml.Serialization;
using System.Collections.Generic;

namespace Briletec.Definition
{
    /// <summary>
    /// Root of the Loca file: one LocalizationSet element per language, with no wrapper.
    /// </summary>
    [XmlRootAttribute(ElementName = "LocalizationDefinition")]
    public class LocalizationDefinition
    {
        [XmlElementAttribute(ElementName = "LocalizationSet")]
        public List<LocalizationSet> LocalizationSet { get; set; }
    }
}
