/*
 * Three verify states, where Pending = 0 is the type's default value.
 */
namespace Core.Enums
{
    public enum KBankPostVerifyStatus
    {
        Pending = 0,
        Success = 1,
        Fail = 3
    }
}
