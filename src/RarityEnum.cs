/*
 * Rarity tiers, COMMON 0 to SUPREME 4, serialized to XML by name.
 */
using System.Xml.Serialization;

namespace Briletec {
	public enum RarityEnum {
		[XmlEnum("COMMON")]
		COMMON,
		[XmlEnum("RARE")]
		RARE,
		[XmlEnum("EPIC")]
		EPIC,
		[XmlEnum("LEGENDARY")]
		LEGENDARY,
		[XmlEnum("SUPREME")]
		SUPREME,
	}
}
