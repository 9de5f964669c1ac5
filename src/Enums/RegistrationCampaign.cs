/*
 * One campaign value, Gift2018 = 1; the type's default of 0 has no name.
 */
namespace Core.Enums
{
    public enum RegistrationCampaign
    {
        Gift2018 = 1
    }
}
