/*
 * Three credit display kinds with the values 1, 3 and 5.
 */
namespace Core.Enums
{
    public enum CreditTypes
    {
        Days = 1,
        Cash = 3,
        NoDateDisplay = 5
    }
}
