/*
 * Two view kinds, Accounting = 1 and Business = 3.
 */
namespace Core.Enums
{
    public enum ExpenseCategoryViewTypes
    {
        Accounting = 1,
        Business = 3
    }
}
