/*
 * Shop offer packages; None, value 0, means no offer.
 */
namespace Briletec {
	public enum ShopOfferId {
		None,
		StarterPackage,
		BaitPackage,
		EquipmentPackageSmall,
		EquipmentPackageBig
	}
}
