/*
 * Five subscription states with the odd values 1 through 9.
 */
namespace Core.Enums
{
    public enum SubscriptionStatus
    {
        Suspend = 1,
        Unpaid = 3,
        Paid = 5,
        Terminate = 7,
        AwaitRenew = 9
    }
}
