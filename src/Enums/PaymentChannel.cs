/*
 * Six payment channels with the odd values 1 through 11.
 */
namespace Core.Enums
{
    public enum PaymentChannel
    {
        Omise = 1,
        InAppIOS = 3,
        InAppAndriod = 5,
        UssdAis = 7, 
        BankTranfer = 9,
        PrePaidSerial = 11
    }
}
