/*
 * Two application kinds, Javascript = 0, the type's default, and NativeConfidential = 1.
 */
namespace Core.Enums
{
    public enum ApplicationTypes
    {
        Javascript = 0,
        NativeConfidential = 1,
    }
}
