/*
 * The same four names and values as DateType, declared as a separate type.
 */
namespace Core.Enums
{
    public enum DateTypes
    {
        PublishDate = 1,
        PaymentDate = 3,
        ExpenseDate = 5,
        TransitionDate = 7
    }
}
