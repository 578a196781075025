/*
 * Fish size grades from D at 0 through S at 4, written to XML under single-letter names.
 */
namespace Briletec
{
	using System.Xml.Serialization;

	public enum FishSizeCategoryEnum : int
	{
		[XmlEnum(Name = "D")]    D,
		[XmlEnum(Name = "C")]    C,
		[XmlEnum(Name = "B")]    B,
		[XmlEnum(Name = "A")]    A,
		[XmlEnum(Name = "S")]    S,
	}
}
