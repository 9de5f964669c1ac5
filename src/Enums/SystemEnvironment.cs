/*
 * Four environments with odd values; the type's default of 0 names none of them.
 */
namespace Core.Enums
{
    public enum SystemEnvironment
    {
        Development = 1,
        Production = 3,
        Staging = 5,
        PreProduction = 7
    }
}
