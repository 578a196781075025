/*
 * Carries what a payment-success popup shows: either a product definition or a bare product item.
 */
namespace Briletec {
	public class PaymentSuccessPopupProperties : IPopupProperties {

		/// <summary>
		/// Each constructor sets only one of these two fields and leaves the other null.
		/// </summary>
		public readonly ProductDefinition ProductDefinition;

		public readonly ProductItem ProductItem;

		public PaymentSuccessPopupProperties(ProductDefinition productDefinition) {
			ProductDefinition = productDefinition;
		}

		public PaymentSuccessPopupProperties(ProductItem productItem) {
			ProductItem = productItem;
		}
		
	}
}
