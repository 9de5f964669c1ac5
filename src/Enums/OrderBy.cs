/*
 * Sort directions, Asc = 1 and Desc = 3.
 */
namespace Core.Enums
{
    public enum OrderBy
    {
        Asc = 1,
        Desc = 3
    }
}
