/*
 * Three upgrade groups with the odd values 1, 3 and 5.
 */
namespace Core.Enums
{
    public enum CompanyUpgradeGroup
    {
        EarlyGroup = 1,
        ProPlusUnlimited = 3,
        PremiumLimit = 5
    }
}
