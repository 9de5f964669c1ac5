/*
 * Five contact kinds, where OwnCompany = 0 is the type's default.
 */
namespace Core.Enums
{
    public enum ContactTypes
    {
        OwnCompany = 0,
        Client = 3,
        Vendor = 5,
        VendorAndClient = 7,
        ExpenseVendor = 9
    }
}
