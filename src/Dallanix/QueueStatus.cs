/*
 * Four queue states numbered 1, 3, 5 and 7 in the order declared.
 */
namespace Dallanix
{
    public enum QueueStatus
    {
        Pending = 1,
        Execute = 3,
        Succeed = 5,
        Fail = 7
    }
}
