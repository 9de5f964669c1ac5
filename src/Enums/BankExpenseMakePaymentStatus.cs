/*
 * Four payment states, where None = 0 is the type's default value.
 */
namespace Core.Enums
{
    public enum BankExpenseMakePaymentStatus
    {
        None = 0,
        Success = 1,
        Delete = 2,
        Pending = 3
    }
}
