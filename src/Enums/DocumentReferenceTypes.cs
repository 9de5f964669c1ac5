/*
 * Four reference kinds with the odd values 1, 3, 5 and 7.
 */
namespace Core.Enums
{
    public enum DocumentReferenceTypes
    {
        ImportDocument = 1,
        PartialPayments = 3,
        Batch = 5,
        Etax = 7
    }
}
