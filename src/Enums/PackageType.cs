/*
 * Package kinds with explicit values out of order, such as Renew2Year = 17 after 36. Comparing and
 * sorting follow the numbers, not this listing.
 */
namespace Core.Enums
{
    public enum PackageType
    {
        EarlyPremium = 2,
        PremiumPlus = 26,
        BasicPremium = 33,
        PremiumPro = 34,        
        SeminarPremium = 36,
        Renew2Year = 17,
        PremiumLimit = 65,
        PremiumProUnlimit = 66,
        PremiumPlusUnlimit = 67,
        Premium1990 = 78,
        FlowAdvancePremium = 60,
        FlowAdvanceFreeTrial = 63,
    }
}
