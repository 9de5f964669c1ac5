/*
 * Six user states, where Deleted = 0 is the type's default value.
 */
namespace Core.Enums
{
    public enum CompanyUserStatus
    {
        Deleted = 0,
        Accepted = 1,
        Holding = 2,
        Rejected = 3,
        Timeout = 4,
        Pending = 5
    }
}
