/*
 * Verify states 1 to 4, with DallaNixUserResendCode set apart at 100.
 */
namespace Core.Enums
{
    public enum MobileVerifyStatus
    {
        Verify              = 1,
        Update              = 2,
        Cancel              = 3,
        Terminate           = 4,
        DallaNixUserResendCode = 100
    }
}
