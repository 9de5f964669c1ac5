/*
 * Looks up strings in a ResourceManager for the culture named by the lower-cased CultureType name,
 * so TH gives "th". TranslateResource maps a key to its trimmed text, and GetKey maps a text back
 * to the first key holding it.
 */
namespace Core.Extensions
{
    using System.Collections;
    using System.Globalization;
    using System.Linq;
    using System.Resources;

    using Core.Enums;

    public static class ResourceExtensions
    {
        public static string TranslateResource(this ResourceManager ResourceManager, string Key, CultureType Language)
        {
            var ResourceSet = ResourceManager.GetResourceSet(new CultureInfo(Language.ToString().ToLower()), true, true);
            return ResourceSet.GetString(Key).Trim();
        }

        public static string GetKey(this ResourceManager ResourceManager, string Value, CultureType Language)
        {
            var ResourceSet = ResourceManager.GetResourceSet(new CultureInfo(Language.ToString().ToLower()), true, true);
            // If no entry matches, FirstOrDefault gives a DictionaryEntry whose Key is null, and
            // calling ToString on it throws.
            return ResourceSet.Cast<DictionaryEntry>().Where(a => a.Value.ToString() == Value).FirstOrDefault().Key.ToString().Trim();
        }
    }
}
