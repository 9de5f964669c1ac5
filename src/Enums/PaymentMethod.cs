/*
 * Five payment methods with the odd values 1 through 9.
 */
namespace Core.Enums
{
    public enum PaymentMethod
    {
        Cash = 1,
        Cheque = 3,
        Transfer = 5,
        CreditCard = 7,
        PushPay = 9,
    }
}
