/*
 * Equipment slot kinds with implicit values 0 to 3, whose XmlEnum attributes fix their XML text.
 */
namespace Briletec
{
	using System.Xml.Serialization;

	public enum EquipmentTypeEnum : int
	{
		[XmlEnum(Name = "ROD")]    ROD,
		[XmlEnum(Name = "REEL")]    REEL,
		[XmlEnum(Name = "LINE")]    LINE,
		[XmlEnum(Name = "BAIT")]    BAIT,
	}
}
