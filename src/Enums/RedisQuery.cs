/*
 * Two lookup outcomes, DataNotFound = 1 and Error = 3.
 */
namespace Core.Enums
{
    public enum RedisQuery
    {
        DataNotFound = 1,
        Error = 3
    }
}
