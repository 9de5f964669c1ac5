/*
 * Three document kinds numbered 1 to 3: PO, RI and EXP.
 */
namespace Core.Enums
{
    public enum PushBillingDocTypes
    {
        PO = 1,
        RI = 2,
        EXP = 3,
    }
}
