/*
 * Two account kinds, Current = 1 and Saving = 3.
 */
namespace Core.Enums
{
    public enum AccountType
    {
        Current = 1,
        Saving = 3
    }

}
