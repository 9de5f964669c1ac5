/*
 * Two upload modes, Confirm = 1 and New = 3.
 */
namespace Core.Enums
{
    public enum UploadMode
    {
        Confirm = 1,
        New = 3
    }
}
