/*
 * Unit tests for the utility layer: a short-pair encoder, a multi-category dictionary, two
 * priority queues, a handler stack, and the string, number, date, XML, file, URL, colour and
 * logging helpers. Each test method builds its own data, and file tests write under fresh temp
 * folders named by a new GUID, so they do not collide. The tests that change process-wide state
 * (the time zone variable and the debug log flag) put it back in a finally block, so later tests
 * see the normal values.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using LorreVia.Platform.UI;
using LorreVia.Utils;
using LorreVia.Utils.Dictionary;
using LorreVia.Utils.ParingFuncion;
using LorreVia.Utils.Queue;
using UnityEngine;
using Xunit;

namespace LorreVia.Tests
{
    public class UtilsTests : EngineTest
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so the invariant culture is set before each
        /// one runs. Expected strings such as "1,234,567" and "1.50K" then hold on machines whose
        /// locale uses other separators.
        /// </summary>
        public UtilsTests()
        {
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        }

        [Fact]
        public void J1_PairingEncodesTwoShortsAndDecodesThem()
        {
            // The exact value 32 fixes the encoding itself, so any change to the formula fails
            // here even if round trips still work.
            Assert.Equal(32, ParingFuncion.Encode(3, 4));
            Assert.Equal(new KeyValuePair<short, short>(3, 4), ParingFuncion.Decode(32));
            Assert.Equal(new KeyValuePair<short, short>(0, 0), ParingFuncion.Decode(ParingFuncion.Encode(0, 0)));
            Assert.Equal(new KeyValuePair<short, short>(180, 7), ParingFuncion.Decode(ParingFuncion.Encode(180, 7)));
            Assert.Equal(new KeyValuePair<short, short>(20000, 5000), ParingFuncion.Decode(ParingFuncion.Encode(20000, 5000)));
            // The round trips cover zero, mixed values and short.MaxValue in both slots, so the
            // largest inputs must decode without overflow.
            Assert.Equal(new KeyValuePair<short, short>(32767, 32767), ParingFuncion.Decode(ParingFuncion.Encode(32767, 32767)));
        }

        [Fact]
        public void J2_MultiCategoryDictionaryKeepsDataUnderCategories()
        {
            var dict = new MultiCategoryDictionary<string>();
            Assert.True(dict.Add("apple", "fruit"));
            // Adding the same value under the same category again returns false.
            Assert.False(dict.Add("apple", "fruit"));
            Assert.True(dict.Add("tomato", "fruit", "vegetable"));
            // Values come back in insertion order. A value filed under two categories appears in
            // each one.
            Assert.Equal(new[] { "apple", "tomato" }, dict.GetData("fruit"));
            // A category that was never used returns null, not an empty list. "veg" does not match
            // "vegetable".
            Assert.Null(dict.GetData("veg"));
            Assert.Equal(new[] { "tomato" }, dict.GetData("vegetable"));
            Assert.Null(dict.GetData("meat"));
            // Count counts distinct values, so tomato counts once even though it sits under two
            // categories.
            Assert.Equal(2, dict.Count);
            Assert.True(dict.ContainsValue("tomato"));
            Assert.True(dict.Remove("tomato"));
            Assert.False(dict.ContainsValue("tomato"));
            Assert.False(dict.Remove("tomato"));
            // Apple is now filed under "fruit" and "red", and the single Remove below must clear
            // it from both.
            dict.Add("apple", "red");
            Assert.True(dict.Remove("apple"));
            Assert.False(dict.ContainsValue("apple"));
            dict.Clear();
            Assert.Equal(0, dict.Count);
            // Categories are joined with '|'. No arguments give an empty string.
            Assert.Equal("a|b|c", MultiCategoryDictionary.GenerateCategoryString("a", "b", "c"));
            Assert.Equal("a", MultiCategoryDictionary.GenerateCategoryString("a"));
            Assert.Equal("", MultiCategoryDictionary.GenerateCategoryString());
        }

        [Fact]
        public void J3_PriorityQueueOrdersItemsByPriority()
        {
            // The 5 passed to the constructor is the priority that Add uses when none is given, as
            // GetAllItemsOf(5) returning "gamma" shows.
            var queue = new Utils.Queue.PriorityQueue<string, string>(5);
            Assert.True(queue.Add("a", "alpha", 1));
            Assert.True(queue.Add("b", "beta", 9));
            Assert.True(queue.Add("c", "gamma"));
            Assert.True(queue.Add("d", "delta", 9));
            // A key that is already present is rejected even with a new value and priority.
            Assert.False(queue.Add("a", "again", 3));
            Assert.Equal("gamma", queue["c"]);
            // A lower number means a higher priority: "alpha" at 1 beats "gamma" at 5 and the two
            // items at 9.
            Assert.Equal("alpha", queue.GetHighPriorityItem());
            // "beta" and "delta" tie at 9, and this queue returns the one added first.
            Assert.Equal("beta", queue.GetLowPriorityItem());
            Assert.Equal(new[] { "beta", "delta" }, queue.GetLowPriorityItems());
            Assert.Equal(new[] { "alpha" }, queue.GetHighPriorityItems());
            Assert.Equal(new[] { "gamma" }, queue.GetAllItemsOf(5));
            // The priority comes first and the key second. Moving "c" to 0 puts it ahead of
            // "alpha" at 1.
            Assert.True(queue.UpdatePriority(0, "c"));
            Assert.Equal("gamma", queue.GetHighPriorityItem());
            Assert.True(queue.Remove("c"));
            Assert.False(queue.Remove("c"));
            Assert.False(queue.ContainsKey("c"));
            // This removes "b" and "d" together. The second call returns false because priority 9
            // is now empty.
            Assert.True(queue.RemoveAllItemsOf(9));
            Assert.False(queue.RemoveAllItemsOf(9));
            Assert.Equal(new[] { "a" }, queue.Keys);
            Assert.Equal(1, queue.Count);
            queue.Clear();
            Assert.Equal(0, queue.Count);
            // Once the queue is cleared, both the single-item and list getters return null rather
            // than empty collections.
            Assert.All(new object[] { queue.GetHighPriorityItem(), queue.GetLowPriorityItem(), queue.GetHighPriorityItems(), queue.GetLowPriorityItems() }, Assert.Null);
        }

        [Fact]
        public void J4_IntKeyPriorityQueueOrdersItemsByPriority()
        {
            // This is the int-keyed, object-valued queue. Its constructor argument again sets the
            // default priority, used by "gamma" below.
            var queue = new PriorityQueue(5);
            Assert.True(queue.Add(1, "alpha", 1));
            Assert.True(queue.Add(2, "beta", 9));
            Assert.True(queue.Add(3, "gamma"));
            Assert.True(queue.Add(4, "delta", 9));
            Assert.False(queue.Add(1, "again", 3));
            Assert.Equal("gamma", queue[3]);
            Assert.Equal("alpha", queue.GetHighPriorityItem());
            // Unlike the generic queue, the tie at priority 9 returns "delta", the item added
            // last.
            Assert.Equal("delta", queue.GetLowPriorityItem());
            Assert.Equal(new object[] { "beta", "delta" }, queue.GetLowPriorityItems());
            Assert.Equal(new object[] { "alpha" }, queue.GetHighPriorityItems());
            Assert.True(queue.UpdatePriority(0, 3));
            Assert.Equal("gamma", queue.GetHighPriorityItem());
            Assert.True(queue.Remove(3));
            Assert.False(queue.ContainsKey(3));
            Assert.True(queue.RemoveAllItemsOf(9));
            Assert.False(queue.RemoveAllItemsOf(9));
            Assert.Equal(1, queue.Count);
            // A queue built with no arguments and nothing added also returns null.
            Assert.Null(new PriorityQueue().GetLowPriorityItem());
            // Zero and negative keys are accepted. Priorities 0 and 20 become the new high and low
            // ends, ahead of "alpha" at 1.
            Assert.True(queue.Add(0, "zero", 0) && queue.Add(-1, "minus", 20));
            Assert.Equal(("zero", "minus"), (queue.GetHighPriorityItem(), queue.GetLowPriorityItem()));
            // The queue now holds "zero" at 0, "alpha" at 1 and "minus" at 20, so these three
            // removals empty it. The && stops at the first false.
            Assert.True(queue.RemoveAllItemsOf(0) && queue.RemoveAllItemsOf(1) && queue.RemoveAllItemsOf(20));
            Assert.All(new object[] { queue.GetHighPriorityItem(), queue.GetLowPriorityItem(), queue.GetHighPriorityItems(), queue.GetLowPriorityItems() }, Assert.Null);
        }

        [Fact]
        public void J5_CustomStackShowsTheActiveHandlers()
        {
            var stack = new CustomStack<string>();
            var states = new List<string>();
            // The callback receives (visible, active) each time the handler's visibility changes.
            // Only visible is recorded here.
            stack.EnableHandler(1, "first", 0, (visible, active) => states.Add("first " + visible));
            stack.EnableHandler(2, "second", 1, (visible, active) => states.Add("second " + visible));
            Assert.Equal(2, stack.Count);
            Assert.Equal("second", stack.Peek());
            // Enabling "second" at priority 1 hides "first" at 0, so "first" is reported hidden
            // before "second" is reported shown.
            Assert.Equal(new[] { "first True", "first False", "second True" }, states);
            stack.DisableHandler(2);
            Assert.Equal(1, stack.Count);
            Assert.Equal("first", stack.Peek());
            // A null callback is allowed when a handler is re-enabled.
            stack.EnableHandler(2, "second", 1, null);
            // Pop returns the top handler's value and removes it, leaving only "first".
            Assert.Equal("second", stack.Pop());
            Assert.Equal(1, stack.Count);
            Assert.True(stack.RemoveHandler(1));
            Assert.False(stack.RemoveHandler(1));
            // On an empty stack, Pop and Peek return null.
            Assert.Null(stack.Pop());
            Assert.Null(stack.Peek());
            stack.EnableHandler(5, "top", 9, null);
            stack.EnableHandler(6, "under", 0, null);
            // The order follows priority, not insertion: "top" at 9 stays above "under" at 0,
            // which was enabled later.
            Assert.Equal("top", stack.Peek());
            stack.RemoveHandler(5);
            stack.EnableHandler(7, "new", 0, null);
            // "new" ties with "under" at priority 0 and is shown on top, so a later handler wins a
            // tie.
            Assert.Equal("new", stack.Peek());
        }

        [Fact]
        public void J6_TextAndNumbersAreFormatted()
        {
            // Ten characters cut to a limit of 5 give three characters plus "..", five in total.
            Assert.Equal("abc..", BDUtils.WrapText("abcdefghij", 5));
            // A limit of 0 does not empty the text. It keeps five characters before the dots.
            Assert.Equal("abcde..", BDUtils.WrapText("abcdefghij", 0));
            Assert.Equal("", BDUtils.WrapText(null, 3));
            // Truncate cuts with no suffix, and a shorter string comes back unchanged.
            Assert.Equal("hel", "hello".Truncate(3));
            Assert.Equal("hi", "hi".Truncate(3));
            Assert.Equal("1,234,567", BDUtils.ConvertWesternFormat(1234567));
            Assert.Equal("1,234.50", BDUtils.ConvertWesternWithTwodigitDecimal(1234.5));
            // The "Optional" variant keeps two decimals but drops the thousands separator.
            Assert.Equal("1234.50", BDUtils.ConvertWesternWithTwodigitDecimalOptional(1234.5));
            Assert.Equal("1.50K", BDUtils.ConvertLargeNumberToMetrics(1500));
            // 1,999,999 rounds up to "2M" with no decimals, while 1500 keeps "1.50K".
            Assert.Equal("2M", BDUtils.ConvertLargeNumberToMetrics(1999999));
            Assert.Equal("3.25B", BDUtils.ConvertLargeNumberToMetrics(3250000000));
            Assert.Equal("999", BDUtils.ConvertLargeNumberToMetrics(999));
            // Values under 1000 are returned as they are, and a negative value gives "0".
            Assert.Equal("0", BDUtils.ConvertLargeNumberToMetrics(-5));
            // 11, 12 and 13 take "th", 22 and 101 follow their last digit, and 0 gets no suffix.
            Assert.Equal(new[] { "0", "1st", "2nd", "3rd", "4th", "11th", "12th", "13th", "22nd", "101st" },
                new[] { 0, 1, 2, 3, 4, 11, 12, 13, 22, 101 }.Select(BDUtils.AddOrdinal));
            // The double space collapses to one and the rest of each word is lowercased.
            Assert.Equal("Hello World", BDUtils.ToTitleCase("hELLO  world"));
            // Tabs and newlines are removed as well as spaces. A null input gives back null.
            Assert.Equal("abc", BDUtils.RemoveEmptySpacesFromString(" a b\tc\n"));
            Assert.Null(BDUtils.RemoveEmptySpacesFromString(null));
            // 125 seconds is 2 minutes and 5 seconds, padded to two digits each.
            Assert.Equal("02:05", BDUtils.FormatSecondsToMinutes(125));
            Assert.Equal("Hello Ann!", BDUtils.SetUserName("Hello #USER_NAME#!", "Ann"));
            Assert.True(BDUtils.IsContainsString("order 66", @"\d+"));
            Assert.False(BDUtils.IsContainsString("order", @"\d+"));
            // The input has a non-ASCII character, so this expected value fixes the byte encoding
            // used before Base64. The next line must reverse it.
            Assert.Equal("aMOpdG8=", BDUtils.Base64Encode("h\u00e9to"));
            Assert.Equal("h\u00e9to", BDUtils.Base64Decode("aMOpdG8="));
        }

        [Fact]
        public void J7_DatesAndTimesAreCompared()
        {
            // The Kind is Unspecified, and ToLocalTime treats that as UTC, so the epoch plus 1.5 s
            // converts back to 1500 ms.
            DateTime epoch = new DateTime(1970, 1, 1);
            Assert.Equal(1500, BDUtils.ConvertLocalTimeToUTC(epoch.AddSeconds(1.5).ToLocalTime()));
            string zone = Environment.GetEnvironmentVariable("TZ");
            try
            {
                // On Unix, .NET reads TZ for the local zone. ClearCachedData makes
                // TimeZoneInfo.Local pick up the change. Kolkata's half-hour offset checks that
                // the round trip keeps non-whole-hour offsets.
                Environment.SetEnvironmentVariable("TZ", "Asia/Kolkata");
                TimeZoneInfo.ClearCachedData();
                Assert.Equal(90000, BDUtils.ConvertLocalTimeToUTC(BDUtils.ConvertUTCToLocalTime(90000)));
            }
            finally
            {
                // The original zone is restored and the cache cleared again, so later asserts use
                // the machine's own zone.
                Environment.SetEnvironmentVariable("TZ", zone);
                TimeZoneInfo.ClearCachedData();
            }
            // The input is in milliseconds: 90000 ms is 90 s after the epoch, shown in local time.
            Assert.Equal(epoch.AddSeconds(90).ToLocalTime(), BDUtils.ConvertUTCToLocalTime(90000));
            long now = BDUtils.GetCurrentTimeInMilliseconds();
            // The helper is read before UtcNow, so the difference is at most 0 and allows up to
            // one second of delay.
            Assert.InRange(now - DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(), -1000, 0);
            // IsExpired takes a millisecond timestamp. One a minute in the past is expired, and
            // one a minute ahead is not.
            Assert.True(DateTime.Now.IsExpired(now - 60000));
            Assert.False(DateTime.Now.IsExpired(now + 60000));
            Assert.Equal(2500, BDUtils.getDateTimeDiff(epoch, epoch.AddSeconds(2.5)));
            // The difference is absolute, so swapping the arguments still gives 2500 ms.
            Assert.Equal(2500, BDUtils.getDateTimeDiff(epoch.AddSeconds(2.5), epoch));
            Assert.Equal(0, BDUtils.getDateTimeDiff(epoch, epoch));
            // 3723 s is 1 h, 2 min and 3 s.
            Assert.Equal("01:02:03", TimeUtils.GetTimeDifference(epoch, epoch.AddSeconds(3723)));
            // The one-argument form measures up to the current time. The extra 100 ms is under a
            // second, so the seconds still show 00.
            Assert.Equal("00:10:00", TimeUtils.GetTimeDifference(DateTime.Now.AddMinutes(-10).AddMilliseconds(-100)));
            // A zero-second timeout counts as exceeded at once, and a 60-second one does not.
            Assert.True(new TimeOut(0).mIsTimeExceeded);
            Assert.False(new TimeOut(60).mIsTimeExceeded);
        }

        /// <summary>
        /// XmlSerializer needs a public type with a parameterless constructor and writes its public
        /// fields, which is why Note is shaped this way.
        /// </summary>
        public class Note
        {
            public string Title;
            public int Pages;
        }

        [Fact]
        public void J8_XmlWritesAndReadsObjects()
        {
            // The two folders under the temp path do not exist yet, so WriteXML must create them.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString(), "notes", "note.xml");
            BDUtils.WriteXML(new Note() { Title = "caf\u00e9", Pages = 3 }, path);
            BDUtils.WriteXML(new Note() { Title = "again", Pages = 4 }, path);
            // The second write replaces the first file rather than appending to it.
            Assert.Equal("again", BDUtils.ReadXML<Note>(path).Title);
            string xml = BDUtils.SerializeXMLToString(new Note() { Title = "caf\u00e9", Pages = 3 });
            Assert.Contains("encoding=\"utf-8\"", xml);
            Note parsed = BDUtils.ParseXML<Note>(xml);
            Assert.Equal(("caf\u00e9", 3), (parsed.Title, parsed.Pages));
            Assert.Null(BDUtils.SerializeXMLToString<Note>(null));
            // A truncated document fails as InvalidOperationException, which is how XmlSerializer
            // reports parse errors.
            Assert.Throws<InvalidOperationException>(() => BDUtils.ParseXML<Note>("<Note><Title>open"));
        }

        [Fact]
        public void J9_FilesAreWrittenAndRead()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            string log = Path.Combine(dir, "app.log");
            // The directory is new, so WriteAllBytes creates it.
            Assert.True(BDUtils.WriteAllBytes(Encoding.UTF8.GetBytes("first"), log));
            // An empty byte array returns false and leaves "first" in the file.
            Assert.False(BDUtils.WriteAllBytes(new byte[0], log));
            Assert.Equal("first", BDUtils.ReadFileFromPersistant(log));
            // A true third argument overwrites, replacing "first". The default call on the next
            // line appends.
            Assert.True(BDUtils.Write(log, "one;", true));
            Assert.True(BDUtils.Write(log, "two;"));
            Assert.Equal("one;two;", BDUtils.ReadFileFromPersistant(log));
            Assert.True(BDUtils.Write(log, "three", true));
            Assert.True(BDUtils.IsFileExist(log));
            Assert.Equal("three", BDUtils.ReadFileFromPersistant(log));
            // Empty text returns false, and an empty path reads back as null.
            Assert.False(BDUtils.Write(log, ""));
            Assert.Null(BDUtils.ReadFileFromPersistant(""));

            // ReadFile loads a registered text resource by its path. An unknown path gives an
            // empty string rather than null.
            EngineHost.RegisterResource("Texts/terms", new TextAsset("Be kind."));
            Assert.Equal("Be kind.", BDUtils.ReadFile("Texts/terms"));
            Assert.Equal("", BDUtils.ReadFile("Texts/none"));

            string image = Path.Combine(dir, "logo.png");
            File.WriteAllBytes(image, Png(48, 16));
            Sprite sprite = BDUtils.ReadImageFromFile(image);
            // The sprite's rect matches the pixel size of the saved image. A missing file gives
            // null.
            Assert.Equal((48f, 16f), (sprite.rect.width, sprite.rect.height));
            Assert.Null(BDUtils.ReadImageFromFile(Path.Combine(dir, "none.png")));
        }

        [Fact]
        public void J10_UrlsAndTemplatesAreBuilt()
        {
            // "=x" has an empty key and "flag" has no '=', so both are dropped and only page and
            // sort remain.
            var query = BDUtils.ParseQueryString("http://shop.test/list?page=2&sort=name&=x&flag");
            Assert.Equal(new Dictionary<string, string>() { { "page", "2" }, { "sort", "name" } }, query);
            // A URL with no query string, or an empty string, gives null rather than an empty
            // dictionary.
            Assert.Null(BDUtils.ParseQueryString("http://shop.test/list"));
            Assert.Null(BDUtils.ParseQueryString(""));
            Assert.Equal("2", BDUtils.GetDictionaryValueByKey(query, "page"));
            // A missing key and a null dictionary both give "".
            Assert.Equal("", BDUtils.GetDictionaryValueByKey(query, "size"));
            Assert.Equal("", BDUtils.GetDictionaryValueByKey(null, "page"));
            var uri = new Uri("http://shop.test/list");
            Assert.Equal("http://shop.test/list?page=2", uri.AppendQueryString("page", "2").AbsoluteUri);
            // The first parameter adds "?" and later ones add "&", so calls can be chained.
            Assert.Equal("http://shop.test/list?page=2&size=9", uri.AppendQueryString("page", "2").AppendQueryString("size", "9").AbsoluteUri);
            // An empty key returns the same Uri instance unchanged. A null Uri gives null.
            Assert.Same(uri, uri.AppendQueryString("", "2"));
            Assert.Null(((Uri)null).AppendQueryString("page", "2"));
            // The pairs are added in the dictionary's order. An empty dictionary returns the same
            // instance.
            Assert.Equal("http://shop.test/list?page=2&sort=name", uri.AppendQueryStrings(query).AbsoluteUri);
            Assert.Same(uri, uri.AppendQueryStrings(new Dictionary<string, string>()));
            // Spaces are encoded as %20, not '+'.
            Assert.Equal("mailto:a@b.test?subject=Hi%20there&body=See%20you", BDUtils.FormEmailTemplate("a@b.test", "Hi there", "See you"));
            // A null address leaves "mailto:" bare, a null subject is left out, and an empty body
            // is dropped together with its parameter.
            Assert.Equal("mailto:?body=Hey", BDUtils.FormEmailTemplate(null, null, "Hey"));
            Assert.Equal("mailto:a@b.test?subject=Hi", BDUtils.FormEmailTemplate("a@b.test", "Hi", ""));
            Assert.Equal("sms:555?body=On%20my%20way", BDUtils.FormSMSTemplate("555", "On my way"));
            Assert.Equal("sms:555", BDUtils.FormSMSTemplate("555", null));
            // '&' and '#' are percent-encoded, so they cannot split the query or start a fragment.
            Assert.Equal("mailto:a@b.test?subject=Q%26A&body=%231%20pick", BDUtils.FormEmailTemplate("a@b.test", "Q&A", "#1 pick"));
            Assert.Equal("sms:?body=Tom%20%26%20Jo", BDUtils.FormSMSTemplate(null, "Tom & Jo"));
            // With a repeated key, the last value wins.
            Assert.Equal("2", BDUtils.ParseQueryString("http://shop.test/?tag=1&tag=2")["tag"]);
        }

        [Fact]
        public void J11_ColoursAndTaggedObjects()
        {
            // Alpha is dropped and the hex digits are uppercase.
            Assert.Equal("FF0A80", BDUtils.ColorToHex(new Color32(255, 10, 128, 255)));
            Color32 color = BDUtils.HexToColor("FF0A80");
            Assert.Equal((255, 10, 128, 255), (color.r, color.g, color.b, color.a));
            // An empty string gives opaque black.
            color = BDUtils.HexToColor("");
            Assert.Equal((0, 0, 0, 255), (color.r, color.g, color.b, color.a));
            // GoWithTag finds the object through its tag. An unused tag or an empty one gives
            // null.
            var player = new GameObject("Player") { tag = "Player" };
            Assert.Same(player, BDUtils.GoWithTag("Player"));
            Assert.Null(BDUtils.GoWithTag("Enemy"));
            Assert.Null(BDUtils.GoWithTag(""));
        }

        [Fact]
        public void J12_LogsFollowDebugFlagAndLevel()
        {
            try
            {
                // The writes are captured from the console. The level-1 message is filtered out
                // while DEBUG_LOG is still true.
                string output = Console(() =>
                {
                    BDUtils.Log("app data");
                    BDUtils.Log("too detailed", 1);
                    BDUtils.LogCriticalError("broken");
                    Constants.DEBUG_LOG = false;
                    BDUtils.Log("silenced");
                    BDUtils.LogCriticalError("silenced");
                });
                // Only the two messages from before the flag was turned off appear. Critical
                // errors get their prefix. Carriage returns are stripped so the check does not
                // depend on the platform's line ending.
                Assert.Equal("app data\n[Critical Error] : ------------ broken\n", output.Replace("\r", ""));
            }
            finally
            {
                // DEBUG_LOG is static, so it is put back even if the assert fails. Otherwise later
                // tests would lose their logging.
                Constants.DEBUG_LOG = true;
            }
        }
    }
}
