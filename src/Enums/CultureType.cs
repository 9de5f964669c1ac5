/*
 * EN = 10 and TH = 20; ResourceExtensions lower-cases the name into a culture code.
 */
namespace Core.Enums
{
    public enum CultureType
    {
        EN = 10,
        TH = 20
    }
}
