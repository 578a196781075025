/*
 * Zenject signal that ProductService fires with a product's definition and a flag: true after its
 * payout is granted, false when its rewarded ad failed.
 */
using Zenject;

namespace Briletec
{
    public class ProductGrantedSignal : Signal<ProductGrantedSignal.Parameter, ProductGrantedSignal>
    {
        #region parameters

        public new class Parameter
        {
            public readonly ProductDefinition ProductDefinition;
            public readonly bool Success;

            public Parameter(ProductDefinition productDefinition, bool success)
            {
                ProductDefinition = productDefinition;
                Success = success;
            }
        }

        #endregion
    }
}
