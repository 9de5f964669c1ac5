/*
 * Media kinds with odd values from 1 to 13, plus Unknown = 99 set apart.
 */
namespace Core.Enums
{
    public enum MediaTypes
    {
        Image = 1,
        Video = 3,
        Other = 5,
        Excel = 7,
        Pdf = 9,
        PowerPoint = 11,
        Doc = 13,
        Unknown = 99,
    }
}
