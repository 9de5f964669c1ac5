/*
 * Values 1 and 3 are the trial states, 5 and 7 the premium ones.
 */
namespace Core.Enums
{
    public enum CompanyPackageStatus
    {
        FreeTrial = 1,
        FreeTrialExpired = 3,
        Premium = 5,
        PremiumExpired = 7
    }
}
