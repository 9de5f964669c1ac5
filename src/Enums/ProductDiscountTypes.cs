/*
 * Two discount kinds, Percent = 1 and Value = 3.
 */
namespace Core.Enums
{
    public enum ProductDiscountTypes
    {
        Percent = 1,
        Value = 3
    }
}
