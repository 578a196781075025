/*
 * Booster kinds, whose XmlEnum names fix the uppercase text used in XML.
 */
namespace Briletec
{
	using System.Xml.Serialization;
	public enum BoosterType
	{
		[XmlEnum(Name = "SONAR")] SONAR,
		[XmlEnum(Name = "DYNAMITE")] DYNAMITE,
		[XmlEnum(Name = "SUPERPULL")] SUPERPULL,
		[XmlEnum(Name = "SLOWMO")] SLOWMO,
	}
}
