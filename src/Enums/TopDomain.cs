/*
 * Two top-level domains, TH = 10 and COM = 20.
 */
namespace Core.Enums
{
    public enum TopDomain
    {
        TH = 10,
        COM = 20
    }
}
