/*
 * Two push kinds, Transfer = 1 and BillPay = 2.
 */
namespace Core.Enums
{
    public enum KBankPushType
    {
        Transfer = 1,
        BillPay = 2
    }
}
