/*
 * String helpers for display text, slugs, phone numbers, URLs and bank reference codes; most
 * return null or empty input unchanged. ToUniqueName and ToUniqueNameOldschool run private steps
 * in a fixed order: hyphenate spaces, strip disallowed characters, collapse repeated hyphens, then
 * Validate. KBankRQUID and KBankREFCODE draw their numbers from one shared Random, reached only
 * through the lock in NextRandom.
 */
namespace Core.Extensions
{
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Globalization;
    using System.Linq;
    using System.Text;    
    using System.Text.RegularExpressions;

    public static class StringExtensions
    {
        // One generator for every reference code: new ones made within the same clock tick would
        // start from the same seed and repeat each other's numbers.
        private static readonly Random random = new Random();

        /// <summary>
        /// Follows the current UI culture's rules, and TextInfo leaves words that are already all
        /// capitals unchanged.
        /// </summary>
        public static string ToTitleCase(this string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return str;
            }

            return CultureInfo.CurrentUICulture.TextInfo.ToTitleCase(str);
        }

        /// <summary>
        /// Changes only the first character, so "hELLO" gives "HELLO".
        /// </summary>
        public static string UppercaseFirst(this string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return str;
            }

            return char.ToUpper(str[0]) + str.Substring(1);
        }

        /// <summary>
        /// The result is three characters longer than chars: "abcdef" with 4 gives "abcd...". A
        /// negative chars makes Substring throw.
        /// </summary>
        public static string ShortenTo(this string str, int chars)
        {
            if (string.IsNullOrEmpty(str))
            {
                return str;
            }

            if (str.Length <= chars)
            {
                return str;
            }

            return str.Substring(0, chars) + "...";
        }

        /// <summary>
        /// The chars check comes after the null test, so null or empty input is returned whatever
        /// chars is.
        /// </summary>
        public static string ShortenToForced(this string str, int chars, bool endWithThreePoints)
        {
            if (string.IsNullOrEmpty(str))
            {
                return str;
            }

            if (chars < 3)
            {
                throw new Exception("Invalid value for paramter chars. Minmum is 3");
            }

            if (str.Length <= chars)
            {
                return str;
            }

            if (endWithThreePoints)
            {
                return str.Substring(0, chars) + "...";
            }

            return str.Substring(0, chars) + ".";
        }

        /// <summary>
        /// Example: " Hello  World!" becomes "hello  world!", then "hello world!", then
        /// "hello-world!", then "hello-world". Characters outside a-z, 0-9, '-' and the listed
        /// Nordic letters are dropped, not mapped, so "café" gives "caf". Null input throws on
        /// ToLower, and input made only of symbols gives an empty string.
        /// </summary>
        public static string ToUniqueName(this string input)
        {
            // Convert to lower and trim
            string name = input.ToLower().Trim();

            // Remove space pair
            name = name.Replace("  ", " ");

            // Change spaces with hyphens
            name = ChangeSpaces(name);

            // Remove symbols (themes)
            name = RemoveSymbols(name);

            // Remove double hyphens
            name = ReplaceDoubleHyphens(name);

            // Validate name
            if (!Validate(name))
            {
                throw new Exception(string.Format("{0} didn't pass validation", name));
            }

            return name;
        }

        /// <summary>
        /// Unlike ToUniqueName, it maps Nordic letters and strips accents before RemoveSymbols, so
        /// "café" gives "cafe" and "Ærø" gives "aero".
        /// </summary>
        public static string ToUniqueNameOldschool(this string input)
        {
            // Convert to lower and trim
            string name = input.ToLower().Trim();

            // Remove space pair
            name = name.Replace("  ", " ");

            // Change spaces with hyphens
            name = ChangeSpaces(name);

            // Change special chars
            name = ChangeSpecialChars(name);

            // Remove accents
            name = RemoveAccents(name);

            // Remove symbols
            name = RemoveSymbols(name);

            // Remove double hyphens
            name = ReplaceDoubleHyphens(name);

            // Validate name
            if (!Validate(name))
            {
                throw new Exception(string.Format("{0} didn't pass validation", name));
            }

            return name;
        }  
    
        /// <summary>
        /// ø and æ have no Unicode decomposition, so without this step RemoveAccents would drop
        /// them instead of turning them into o and ae.
        /// </summary>
        private static string ChangeSpecialChars(string name)
        {
            name = name.Replace("å", "a");
            name = name.Replace("ä", "a");
            name = name.Replace("ö", "o");

            name = name.Replace("Å", "a");
            name = name.Replace("Ä", "a");
            name = name.Replace("Ö", "o");
            
            name = name.Replace("æ", "ae");
            name = name.Replace("ø", "o");

            name = name.Replace("Æ", "ae");
            name = name.Replace("Ø", "o");
            return name;
        }

        /// <summary>
        /// One Replace pass is not enough: "----" becomes "--" and only a second pass gives "-".
        /// </summary>
        private static string ReplaceDoubleHyphens(string name)
        {
            while (name.IndexOf("--") >= 0)
            {
                name = name.Replace("--", "-");
            }

            return name;
        }

        private static string ChangeSpaces(string name)
        {
            return name.Replace(" ", "-");
        }

        /// <summary>
        /// FormKD splits a letter such as é into e plus a combining mark. The ASCII encoder, with
        /// an empty replacement, then drops every non-ASCII character, marks and letters with no
        /// ASCII form alike.
        /// </summary>
        private static string RemoveAccents(string input)
        {
            string normalized = input.Normalize(NormalizationForm.FormKD);
            byte[] normalizedAsByteArray = Encoding.GetEncoding(Encoding.ASCII.CodePage, new EncoderReplacementFallback(""), new DecoderReplacementFallback("")).GetBytes(normalized);
            return Encoding.ASCII.GetString(normalizedAsByteArray); 
        }

        /// <summary>
        /// ASCII capitals count as disallowed and are removed rather than lowered, which is why
        /// both callers lower-case first. A character that occurs several times is collected
        /// several times, with the same result.
        /// </summary>
        private static string RemoveSymbols(string input)
        {
            List<char> toRemove = new List<char>();

            // Identify chars to keep
            foreach (char c in input.ToCharArray())
            {
                // Is lowercase alphabet or a number or a dash char or a nordic char
                if (!((c >= 'a' && c <= 'z') || (c >= '0' && c <= '9') || c == '-' || c == 'å' || c == 'ä' || c == 'ö' || c == 'Å' || c == 'Ä' || c == 'Ö' || c == 'æ' || c == 'Æ' || c == 'ø' || c == 'Ø'))
                {
                    toRemove.Add(c);
                }
            }

            // Remove unwanted chars
            foreach(char c in toRemove)
            {
                input = input.Replace(c.ToString(), string.Empty);
            }

            return input;
        }

        /// <summary>
        /// Accepts the same character set RemoveSymbols keeps, and an empty name passes.
        /// </summary>
        private static bool Validate(string name)
        {
            // Valid if all chars are one of the following: Lowercase alphabet, number, dash or nordic char
            foreach (char c in name.ToCharArray())
            {
                if (!((c >= 'a' && c <= 'z') || (c >= '0' && c <= '9') || c == '-' || c == 'å' || c == 'ä' || c == 'ö' || c == 'Å' || c == 'Ä' || c == 'Ö' || c == 'æ' || c == 'Æ' || c == 'ø' || c == 'Ø'))
                {
                    return false;
                }
            }

            // Not valid if there are double hyphens
            if (name.IndexOf("--") >= 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// In .NET, \d matches any Unicode decimal digit, not only 0-9.
        /// </summary>
        public static string RemoveDigits(this string key)
        {
            return Regex.Replace(key, @"\d", "");
        }

        /// <summary>
        /// Keeps ASCII 0-9 and parses the rest as a long, so "+66 0812" gives 660812 and leading
        /// zeros are lost. Input with no digits leaves "", on which Convert.ToInt64 throws
        /// FormatException; a value above long.MaxValue throws OverflowException.
        /// </summary>
        public static long RemoveNonDigits(this string str)
        {
            return Convert.ToInt64(Regex.Replace(str, @"[^0-9]", ""));
        }

        /// <summary>
        /// Only the space character is removed; tabs and line breaks stay.
        /// </summary>
        public static string RemoveWhitespace(this string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return (str);
            }

            while (str.IndexOf(" ") >= 0)
            {
                str = str.Replace(" ", string.Empty);
            }

            return str;
        }

        /// <summary>
        /// With prefix "+66", "012 345 678" becomes "012345678" and then "+6612345678". Only one
        /// leading zero is dropped.
        /// </summary>
        public static string FormatPhoneNumberFunctional(this string str, string prefix = "")
        {
            if (string.IsNullOrEmpty(str))
            {
                return str;
            }

            // Input made only of spaces is empty after this, and stays empty.
            str = str.RemoveWhitespace();

            if (!string.IsNullOrEmpty(prefix) && str.Length > 0)
            {
                // Remove prevous
                if (str[0] == '0')
                {
                    str = str.Substring(1);
                }

                str = prefix + str;
            }

            return str;
        }

        public static string FormatPhoneNumberDisplay(this string str, string prefix = "")
        {
            if (string.IsNullOrEmpty(str))
            {
                return str;
            }

            str = str.RemoveWhitespace();

            if (str.Length >= 9)
            {
                // The second index counts the space already inserted, so "0123456789" becomes
                // "0123 456789" and then "0123 456 789". Strings shorter than 9 characters get no
                // spaces.
                str = str.Insert(4, " "); 
                str = str.Insert(8, " "); 
            }

            // Input made only of spaces is empty here, and stays empty.
            if (!string.IsNullOrEmpty(prefix) && str.Length > 0)
            {
                // Remove prevous
                if (str[0] == '0')
                {
                    str = str.Substring(1);
                }

                // With prefix "+66", "0123 456 789" becomes "+66 (0) 123 456 789".
                str = prefix + " (0) " + str;
            }

            return str;
        }

        /// <summary>
        /// "Shop" with " Branch 2 " gives "Shop, Branch 2". str itself is neither trimmed nor
        /// checked, so a null str gives ", Branch 2".
        /// </summary>
        public static string AddExtendedName(this string str, string extendedName)
        {
            if (string.IsNullOrEmpty(extendedName))
            {
                return str;
            }

            extendedName = extendedName.Trim();

            if (string.IsNullOrEmpty(extendedName))
            {
                return str;
            }

            return string.Format("{0}, {1}", str, extendedName);
        }

        /// <summary>
        /// Null or empty input gives null, not an empty array. Convert.ToInt32 accepts surrounding
        /// spaces, so "1, 2" works, but it throws FormatException on an empty piece such as one
        /// left by a trailing comma.
        /// </summary>
        public static int[] ToIntArray(this string str, char delimiter = ',')
        {
            if (string.IsNullOrEmpty(str))
            {
                return null;
            }

            var split = str.Split(delimiter);
            List<int> result = new List<int>();

            foreach (string s in split)
            {
                result.Add(Convert.ToInt32(s));
            }

            return result.ToArray();
        }

        /// <summary>
        /// Add protocol + ensure no trailing slash
        /// </summary>
        /// <param name="s">Domain name</param>
        /// <remarks>RULE: sub.domain/path, RESULT: http://sub.domain/path</remarks>
        public static string GetUriIncludingProtocol(this string s)
        {
            if (string.IsNullOrEmpty(s))
            {
                return null;
            }

            string res = new UriBuilder(s).Uri.ToString();

            // Remove trailing slash
            if (res.Substring(res.Length - 1) == "/")
            {
                return res.Substring(0, res.Length - 1);
            }

            return res;
        }

        /// <summary>
        /// Remove protocol + ensure no trailing slash
        /// </summary>
        /// <remarks>RULE: http://sub.domain/path, RESULT: sub.domain/path</remarks>
        public static string GetDomainAndPath(this string s)
        {
            if (string.IsNullOrEmpty(s))
            {
                return null;
            }

            UriBuilder uri = new UriBuilder(s);
            string res = uri.Uri.Authority + uri.Uri.PathAndQuery;

            // Remove trailing slash
            if (res.Substring(res.Length - 1) == "/")
            {
                return res.Substring(0, res.Length - 1);
            }

            return res;
        }

        public static string RemoveHtmlTags(this string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return str;
            }

            // Only tags whose name of word characters follows < or </ directly are matched;
            // comments, doctype and entities such as &amp; stay. Singleline lets quoted attribute
            // values span lines.
            Regex rx = new Regex(@"</?\w+((\s+\w+(\s*=\s*(?:"".*?""|'.*?'|[^'"">\s]+))?)+\s*|\s*)/?>", RegexOptions.Singleline);
            return rx.Replace(str, "");
        }

        /// <summary>
        /// An empty value is found at index 0, so the result is true.
        /// </summary>
        public static bool Contains(this string target, string value, StringComparison comparison)
        {
            return target.IndexOf(value, comparison) >= 0;
        }

        /// <summary>
        /// "ABCDEF" with 3 gives "DEF", and 0 gives "". A negative tail_length makes Substring
        /// throw.
        /// </summary>
        public static string GetLast(this string source, int tail_length)
        {
            if (tail_length >= source.Length)
            {
                return source;
            }

            return source.Substring(source.Length - tail_length);
        }

        /// <summary>
        /// str is ignored. The code joins the AppID setting, the eight-digit local date and a
        /// number from 0 to 999999 padded to six digits, so 42 prints as 000042. A missing setting
        /// formats as empty text.
        /// </summary>
        public static string KBankRQUID(this string str)
        {
            return string.Format("{0}{1}{2}" 
                                    , ConfigurationManager.AppSettings["AppID"]
                                    , DateTime.Now.ToString("yyyyMMdd")
                                    , NextRandom(1000000).ToString("000000"));
        }

        /// <summary>
        /// Non-empty input is only upper-cased. Otherwise the code takes the first four of a new
        /// Guid's 32 hex characters, giving 16^4 = 65536 possible codes.
        /// </summary>
        public static string KBankREFID(this string str)
        {
            if (!string.IsNullOrEmpty(str))
            {
                return str.ToUpper();
            }

            return string.Format("{0}", Guid.NewGuid().ToString("N").Substring(0, 4)).ToUpper();
        }

        /// <summary>
        /// Non-empty input is returned unchanged. Otherwise the code returns six zero-padded digits
        /// from the shared generator.
        /// </summary>
        public static string KBankREFCODE(this string str)
        {
            if (!string.IsNullOrEmpty(str))
            {
                return str;
            }

            return NextRandom(1000000).ToString("000000");
        }

        // Random is not thread-safe, so requests take turns with it.
        private static int NextRandom(int maxValue)
        {
            lock (random)
            {
                return random.Next(0, maxValue);
            }
        }
    }
}
