/*
 * Five package states spaced by 20, from Pending = 10 to Delete = 90.
 */
namespace Core.Enums
{
    public enum PackageStatus
    {
        Pending = 10,
        Approve = 30,
        Suspend = 50,
        Terminated = 70,
        Delete = 90
    }
}
