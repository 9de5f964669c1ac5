/*
 * Three billing change kinds, New, Update and Delete, valued 1 to 3.
 */
namespace Core.Enums
{
    public enum KBankPushBillingStatus
    {
        New = 1,
        Update = 2,
        Delete = 3
    }
}
