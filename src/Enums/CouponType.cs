/*
 * Six coupon kinds with the odd values 1 through 11.
 */
namespace Core.Enums
{
    public enum CouponType
    {
        Coupon = 1,
        Serial = 3,
        PackageId = 5,
        ActivePackageCode = 7,
        GiftCoupon = 9,
        Dynamic = 11
    }
}
