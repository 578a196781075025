/*
 * Item categories; each XmlEnum attribute fixes the serialized text, so renaming a member keeps
 * existing XML readable.
 */
using System.Xml.Serialization;

namespace Briletec {
	public enum ItemTypeEnum {
		[XmlEnum("CURRENCY")]
		CURRENCY,
		[XmlEnum("FISH")]
		FISH,
		[XmlEnum("EQUIPMENT")]
		EQUIPMENT,
		[XmlEnum("BOOSTER")]
		BOOSTER,
		[XmlEnum("EQUIPMENT_SET")]
		EQUIPMENT_SET,
		[XmlEnum("GACHA_BOX")]
		GACHA_BOX
	}
}
