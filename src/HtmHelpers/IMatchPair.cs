/*
 * Contract for an item that renders itself to text, exposes a name, a key and a sort key, and
 * gives a JSON string or object.
 */
namespace Core.HtmHelpers
{
    public interface IMatchPair
    {
        string Render();
        string GetNameValue();
        string GetKeyValue();
        object GetOrderByKeyValue();
        string ToJSONString();
        object ToJSON();
    }
}
