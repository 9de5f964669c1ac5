/*
 * Four date kinds with the values 1, 3, 5 and 7.
 */
namespace Core.Enums
{
    public enum DateType
    {
        PublishDate = 1,
        PaymentDate = 3,
        ExpenseDate = 5,
        TransitionDate = 7
    }
}
