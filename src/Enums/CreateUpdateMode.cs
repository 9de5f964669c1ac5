/*
 * Ten modes with odd values from 1 to 19; the four batch modes take 13 to 19.
 */
namespace Core.Enums
{
    public enum CreateUpdateMode
    {
        Create = 1,
        Update = 3,
        View = 5,
        Upload = 7,
        Upgrade = 9,
        Delete = 11,
        BatchCreate = 13,
        BatchUpdate = 15,
        BatchUpgrade = 17,
        BatchDelete = 19
    }
}
