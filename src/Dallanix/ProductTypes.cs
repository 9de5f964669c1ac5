/*
 * Three product kinds with the odd values 1, 3 and 5.
 */
namespace Dallanix
{
    public enum ProductTypes
    {
        Service = 1,
        ProductWithNoStock = 3,
        ProductWithStock = 5,
    }
}
