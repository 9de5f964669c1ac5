/*
 * Pins down by example what the Core extension and helper methods return: VAT sums, list-to-table
 * conversion, culture lookups in resources, string tidying, URL-safe names, phone and web address
 * formats, reference codes, business days, hashes and permission flags. Each test feeds literal
 * input and compares it with a literal result.
 */
using Core.Enums;
using Core.Extensions;
using Core.Util;
using System;
using System.Data;
using System.Linq;
using System.Resources;
using Xunit;

namespace Core.Tests
{
    public class ExtensionsTests
    {
        /// <summary>
        /// Note has a setter but no getter, so ToDataTable must leave it out, and the nullable Qty
        /// checks how null values are handled.
        /// </summary>
        private class Line
        {
            public int Id { get; set; }
            public string Note { set { } }
            public int? Qty { get; set; }
            public string Name { get; set; }
        }

        [Fact]
        public void VatSumsTakeTheRateAsAPercent()
        {
            // The rate is a percent: 107 / 1.07 = 100 without VAT, 107 − 100 = 7 of VAT, and 7% of
            // 100 = 7.
            Assert.Equal(100m, 107m.ExcludeVAT(7m));
            Assert.Equal(7m, 107m.GetVAT(7m));
            Assert.Equal(7m, 100m.CalculateVAT(7m));
        }

        [Fact]
        public void ToDataTableFillsEachReadablePropertyIntoItsOwnColumn()
        {
            var table = new[] { new Line { Id = 1, Name = "Tea" }, new Line { Id = 2, Qty = 5, Name = "Rice" } }.ToDataTable();

            Assert.Equal(new[] { "Id", "Qty", "Name" }, table.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            // An int? property gives an int column, as a DataColumn cannot take a Nullable type,
            // and a null value is stored as DBNull.Value.
            Assert.Equal(typeof(int), table.Columns["Qty"].DataType);
            Assert.Equal(new object[] { 1, DBNull.Value, "Tea" }, table.Rows[0].ItemArray);
            Assert.Equal(new object[] { 2, 5, "Rice" }, table.Rows[1].ItemArray);
        }

        [Fact]
        public void TranslationsLookUpTheCultureOfTheCultureType()
        {
            var resources = new ResourceManager("Core.Tests.Strings", typeof(ExtensionsTests).Assembly);

            Assert.Equal("Hello", resources.TranslateResource("Greeting", CultureType.EN));
            Assert.Equal("สวัสดี", resources.TranslateResource("Greeting", CultureType.TH));
            // GetKey looks up in reverse: it finds the resource name whose TH value equals the
            // given text.
            Assert.Equal("Farewell", resources.GetKey("ลาก่อน", CultureType.TH));
        }

        [Fact]
        public void TextTidyUp()
        {
            Assert.Equal("Hello VAT World", "hello VAT world".ToTitleCase());
            Assert.Equal("Bangkok", "bangkok".UppercaseFirst());
            Assert.Equal("abc...", "abcdef".ShortenTo(3));
            Assert.Equal("abc", "abc".ShortenTo(3));
            Assert.Equal("abc.", "abcdef".ShortenToForced(3, false));
            Assert.Equal("abc...", "abcdef".ShortenToForced(3, true));
            Assert.Equal("ef", "abcdef".GetLast(2));
            Assert.Equal("Shop, Branch 2", "Shop".AddExtendedName(" Branch 2 "));
            Assert.Equal("Shop", "Shop".AddExtendedName(" "));
            Assert.Equal("a\tbc", "a\t b  c".RemoveWhitespace());
            Assert.Equal("ab", "a1b2".RemoveDigits());
            // The result is a long: the digits of +66 (0)81-234, taken in order, make 66081234.
            Assert.Equal(66081234L, "+66 (0)81-234".RemoveNonDigits());
            Assert.Equal(new[] { 1, 2, 3 }, "1, 2,3".ToIntArray());
            Assert.Equal("Hi there &amp;", "<p class=\"x\">Hi <b>there</b> &amp;</p>".RemoveHtmlTags());
            Assert.True("Hello".Contains("hELLO", StringComparison.OrdinalIgnoreCase));
        }

        [Fact]
        public void ShortenToForcedRefusesFewerThanThreeChars()
        {
            // xUnit's Assert.Throws matches the exact type, so this requires a plain Exception,
            // not a subclass.
            Assert.Throws<Exception>(() => "abcdef".ShortenToForced(2, true));
        }

        [Fact]
        public void UniqueNamesAreUrlSafe()
        {
            // The result is lowercased, runs of spaces and the ampersand collapse into one hyphen
            // and the exclamation mark is dropped; non-ASCII letters stay, while the Oldschool
            // variant folds them to ASCII, ø to o and é to e.
            Assert.Equal("hello-world-co", "Hello  World & Co".ToUniqueName());
            Assert.Equal("smørrebrød", "Smørrebrød!".ToUniqueName());
            Assert.Equal("smorrebrod-cafe", "Smørrebrød Café".ToUniqueNameOldschool());
        }

        [Fact]
        public void PhoneNumbers()
        {
            // The functional form drops the spaces and the leading 0 and puts the code in front;
            // the display form groups ten digits 4-3-3, or, given a code, shows the 0 in brackets
            // and groups the other nine 3-3-3.
            Assert.Equal("+66812345678", "081 234 5678".FormatPhoneNumberFunctional("+66"));
            Assert.Equal("0812 345 678", "0812345678".FormatPhoneNumberDisplay());
            Assert.Equal("+66 (0) 812 345 678", "081 234 5678".FormatPhoneNumberDisplay("+66"));
        }

        [Fact]
        public void WebAddresses()
        {
            Assert.Equal("http://shop.example.com/path", "shop.example.com/path".GetUriIncludingProtocol());
            Assert.Equal("shop.example.com/path", "https://shop.example.com/path/".GetDomainAndPath());
        }

        [Fact]
        public void BankReferenceCodes()
        {
            // The request id is a fixed prefix, today's local date and six digits, whatever the
            // input.
            Assert.Matches("^CORE" + DateTime.Now.ToString("yyyyMMdd") + "[0-9]{6}$", "".KBankRQUID());
            Assert.Matches("^[0-9A-F]{4}$", ((string)null).KBankREFID());
            Assert.Equal("AB12", "ab12".KBankREFID());
            Assert.Matches("^[0-9]{6}$", "".KBankREFCODE());
            Assert.Equal("ab12", "ab12".KBankREFCODE());
        }

        [Fact]
        public void BusinessDaysAreMondayToFridayWithTheEndLeftOut()
        {
            var monday = new DateTime(2026, 12, 14);

            // The end date is left out: Monday to the next Monday gives seven dates, five of them
            // Monday to Friday; over eight days the Tuesday end is dropped, so 5 + 1 = 6.
            Assert.Equal(7, BusinessDays.GetAllDates(monday, monday.AddDays(7)).Count());
            Assert.Equal(Enumerable.Range(0, 5).Select(d => monday.AddDays(d)), BusinessDays.GetWorkingDates(monday, monday.AddDays(7)));
            Assert.Equal(6, BusinessDays.CountWorkingDays(monday, monday.AddDays(8)));
            Assert.False(monday.AddDays(5).WorkingDay());
        }

        [Fact]
        public void Hashes()
        {
            Assert.Equal("ungWv48Bz+pBQUDeXa4iI7ADYaOWF3qctBD/YfIAFa0=", HashHelper.GetHash("abc"));
            Assert.Equal("YWJj", HashHelper.Base64Encode("abc"));
        }

        [Fact]
        public void EachRightIsItsOwnBit()
        {
            // HasFlag is true only when every bit of the flag is set, so these hold only if each
            // right is a distinct bit.
            var rights = ModulePermission.ViewUser | ModulePermission.ViewCreditNote;

            Assert.False(rights.HasFlag(ModulePermission.ViewBanking));
            Assert.False(rights.HasFlag(ModulePermission.CreateDebitNote));
        }

        [Fact]
        public void IntercomUserHashIsTheHmacSha256OfTheUserAsHex()
        {
            Assert.Equal("86707f075aa22919adf8efcb620328c60b0e7b8a75bb8a38c3e233159ce2b18d", IntercomHelper.GetUserHash("user@example.com"));
        }
    }
}
