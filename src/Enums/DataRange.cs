/*
 * Seven range kinds with the odd values 1 through 13.
 */
namespace Core.Enums
{
    public enum DataRange
    {
        CurrentMonth = 1,
        PreviousMonth = 3,
        Manual = 5,
        CurrentYear = 7,
        PreviousYear = 9,
        AsAt = 11,
        Grid = 13 
    }
}
