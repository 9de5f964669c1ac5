/*
 * Four price groups valued 0 to 3, where Default = 0 is the type's default.
 */
namespace Core.Enums
{
    public enum PriceGroup
    {
        Default = 0,
        ProOnly = 1,
        ProPlusUnlimited = 2,
        PremiumLimit = 3
    }
}
