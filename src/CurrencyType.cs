/*
 * Currency kinds with explicit values 100 to 102, so the default value 0 matches no member.
 */
namespace Briletec
{
    public enum CurrencyType
    {
        SC = 100,
        HC = 101,
        ENERGY = 102
    }
}
