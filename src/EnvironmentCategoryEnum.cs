/*
 * Environment categories where ALL is 0, the default, and XmlEnum fixes each member's uppercase
 * XML text.
 */
namespace Briletec
{
	using System.Xml.Serialization;

	public enum EnvironmentCategoryEnum : int
	{
		[XmlEnum(Name = "ALL")]    ALL = 0,
		[XmlEnum(Name = "TROPICAL")]    TROPICAL = 1,
		[XmlEnum(Name = "FOREST")]    FOREST = 2,
		[XmlEnum(Name = "ARCTIC")]    ARCTIC = 3,
	}
}
