using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

namespace LorreVia.Utils
{
    /// <summary>
    /// Static helpers for file access, epoch-millisecond time conversion, number and string
    /// formatting, URL building and XML.
    /// </summary>
    public static class BDUtils
    {
        /// <summary>  
        /// Max connection name size  
        /// </summary>  
        public const int MAX_NAME_SIZE = 7;

        public static string ReadFileFromPersistant(string filePath)
        {
            // Null or empty paths return null. A missing file makes File.ReadAllText throw.
            if (filePath == null || filePath.Length == 0)
                return null;
            return File.ReadAllText(filePath);
        }

        public static bool IsFileExist(string filePath)
        {
            return File.Exists(filePath);
        }

        public static bool Write(string file, string log, bool overWrite = false)
        {
            // Null or empty text writes nothing and returns false.
            if (!(file != null && file.Length > 0 && log != null && log.Length > 0))
                return false;

            // Appending is the default; File.AppendAllText creates the file if it does not exist.
            if (overWrite)
                File.WriteAllText(file, log);
            else
                File.AppendAllText(file, log);
            return true;
        }

        /// <summary>
        /// To wrap text to fit in a display name
        /// </summary>
        /// <param name="dispName"></param>
        /// <returns></returns>
        public static string WrapText(string dispName, int stringLength)
        {
            // Limits of 0 or less fall back to MAX_NAME_SIZE. With the limit 7, "Jonathan" becomes
            // "Jonat..", which is 7 characters. Limits of 1 or 2 give "..", which can exceed the
            // limit.
            int iMaxLen = MAX_NAME_SIZE;
            if (stringLength > 0)
            {
                iMaxLen = stringLength;
            }
            // if string is null ""otherwise string itself 
            string contStr = dispName != null ? dispName : "";
            // to wrap text with in given text MAX size 
            contStr = contStr.Length > iMaxLen ? contStr.Substring(0, Math.Max(iMaxLen - 2, 0)) + ".." : contStr;
            return contStr;
        }

        /// <summary>
        /// Check whether duration is expired wrt given datetime
        /// </summary>
        /// <param name="dateTime"></param>
        /// <param name="utcTime"></param>
        /// <returns></returns>
        public static bool IsExpired(this DateTime dateTime, long utcTime)
        {
            // utcTime is milliseconds since the Unix epoch. Returns true when that instant, in
            // local time, is at or before dateTime. dateTime should therefore be a local time,
            // because CompareTo compares ticks and ignores Kind.
            DateTime utcDateTime = ConvertUTCToLocalTime(utcTime);
            int result = utcDateTime.CompareTo(dateTime);
            if (result < 0 || result == 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Difference of datetimes in milliseconds
        /// </summary>
        /// <param name="time1"></param>
        /// <param name="time2"></param>
        /// <returns></returns>
        public static double getDateTimeDiff(DateTime time1, DateTime time2)
        {
            // Absolute difference, never negative. For 10:00:00 and 10:00:01.5 the result is 1500.
            // The switch relies on DateTime.CompareTo returning exactly -1, 0 or 1.
            int result = time1.CompareTo(time2);
            double dateDiff = 0;
            switch (result)
            {
                case DateComparisonResult.Earlier:
                    dateDiff = time2.Subtract(time1).TotalMilliseconds;
                    break;
                case DateComparisonResult.Same:
                    break;
                case DateComparisonResult.Later:
                    dateDiff = time1.Subtract(time2).TotalMilliseconds;
                    break;
            }
            return dateDiff;
        }

        /// <summary>
        /// Convert milli seconds to local System datetime
        /// </summary>
        /// <param name="milliseconds"></param>
        /// <returns></returns>
        public static DateTime ConvertUTCToLocalTime(long milliseconds)
        {
            //origin time
            DateTime utcTime = new DateTime(1970, 1, 1);
            //origin with utc milliseconds
            DateTime utcDateTime = utcTime.AddMilliseconds(milliseconds);
            //get local datetime
            DateTime localDateTime = utcDateTime.ToLocalTime();
            return localDateTime;
        }

        /// <summary>
        /// Convert DateTime type to unix timeformat
        /// </summary>
        /// <param name="dateTime"></param>
        /// <returns></returns>
        public static long ConvertLocalTimeToUTC(DateTime dateTime)
        {
            // ToUniversalTime treats an Unspecified input as local. Integer division drops
            // anything below a millisecond, so 1.0005 s after the epoch gives 1000.
            TimeSpan timeSpan = dateTime.ToUniversalTime().Subtract(new DateTime(1970, 1, 1));
            long utcTime = timeSpan.Ticks / TimeSpan.TicksPerMillisecond;
            return utcTime;
        }

        /// <summary>
        /// Get Current time in milliseconds UTC.
        /// </summary>
        /// <returns></returns>
        public static long GetCurrentTimeInMilliseconds()
        {
            // Same scale as ConvertLocalTimeToUTC: whole milliseconds since the Unix epoch, in
            // UTC.
            return (DateTime.UtcNow.Ticks - new DateTime(1970, 1, 1).Ticks) / TimeSpan.TicksPerMillisecond;
        }

        /// <summary>
        /// Converts Color32 to Hexcode
        /// </summary>
        /// <param name="color">Color32 to convert</param>
        /// <returns>Equivalent Hex code</returns>
        public static string ColorToHex(Color32 color)
        {
            // Uppercase RRGGBB with alpha dropped. For example, (255, 128, 0) becomes "FF8000".
            string hex = color.r.ToString("X2") + color.g.ToString("X2") + color.b.ToString("X2");
            return hex;
        }

        /// <summary>
        /// Converts HexCode to Color32
        /// </summary>
        /// <param name="hex"></param>
        /// <returns></returns>
        public static Color HexToColor(string hex)
        {
            if (hex != null && hex.Length > 0)
            {
                // Expects at least six hex digits with no '#'. "#FF8000" fails on "#F", and
                // shorter strings throw. Characters after the sixth are ignored and alpha is
                // always opaque.
                byte r = byte.Parse(hex.Substring(0, 2), NumberStyles.HexNumber);
                byte g = byte.Parse(hex.Substring(2, 2), NumberStyles.HexNumber);
                byte b = byte.Parse(hex.Substring(4, 2), NumberStyles.HexNumber);
                return new Color32(r, g, b, 255);
            }
            else
                return new Color32(0, 0, 0, 255);
        }

        /// <summary>
        /// To return GameObject with Tag
        /// </summary>
        /// <param name="tag"></param>
        /// <returns></returns>
        public static GameObject GoWithTag(string tag)
        {
            if (tag == null || !(tag.Length > 0))
                return null;

            try
            {
                // Throws UnityException when the tag is not defined; the catch turns that into
                // null.
                GameObject go = GameObject.FindWithTag(tag);
                if (go == null)
                {
                    return null;
                }
                else
                {
                    return go;
                }
            }
            catch (UnityException)
            { }

            return null;
        }

        /// <summary>
        /// Convert bytes to File
        /// </summary>
        /// <param name="bytes"></param>
        /// <param name="path"></param>
        /// <returns></returns>
        public static bool WriteAllBytes(byte[] bytes, string path)
        {
            string directoryName = Path.GetDirectoryName(path);
            if (!Directory.Exists(directoryName))
            {
                // The directory is created even when there are no bytes to write.
                Directory.CreateDirectory(directoryName);
            }
            // An existing file is deleted only when there is data to replace it with. Null or
            // empty bytes leave it in place and return false.
            if (bytes != null && bytes.Length != 0 && File.Exists(path))
            {
                File.Delete(path);
            }
            if (bytes != null && bytes.Length != 0 && !string.IsNullOrEmpty(path) && !File.Exists(path))
            {
                using (BinaryWriter binaryWriter = new BinaryWriter(File.Open(path, FileMode.Create)))
                {
                    binaryWriter.Write(bytes);
                    binaryWriter.Close();
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// To read file from resources
        /// </summary>
        /// <param name="filePathWithName"></param>
        /// <returns></returns>
        public static string ReadFile(string filePathWithName)
        {
            string result = "";

            // The path is relative to a Resources folder and has no extension. A missing asset
            // returns "". An asset of another type at that path makes the cast throw.
            TextAsset ta = (TextAsset)Resources.Load(filePathWithName);
            if (ta != null) result = ta.text;
            return result;
        }

        /// <summary>
        /// To write Object to a XML
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="data"></param>
        /// <param name="path"></param>
        public static void WriteXML<T>(T data, string path)
        {
            string directoryName = Path.GetDirectoryName(path);
            if (!Directory.Exists(directoryName))
            {
                Directory.CreateDirectory(directoryName);
            }
            // The old file is removed first, so the output replaces it instead of being mixed with
            // leftover content.
            if (File.Exists(path))
            {
                File.Delete(path);
            }
            var xmlSerializer = new XmlSerializer(typeof(T));
            using (TextWriter writer = new StreamWriter(path))
            {
                xmlSerializer.Serialize(writer, data);
            }
        }

        /// <summary>
        /// To read Object from xml
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="path"></param>
        /// <returns></returns>
        public static T ReadXML<T>(string path)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            // A missing file throws.
            using (TextReader reader = new StreamReader(path))
            {
                T data = (T)serializer.Deserialize(reader);
                reader.Close();
                return data;
            }
        }

        /// <summary>
        /// To parse XMl to Object
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="xml"></param>
        /// <returns></returns>
        public static T ParseXML<T>(string xml)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(T));

            byte[] byteArray = Encoding.UTF8.GetBytes(xml);
            MemoryStream stream = new MemoryStream(byteArray);

            // With no resolver, external DTDs and entities are not fetched while parsing.
            XmlReader reader = new XmlTextReader(stream) { XmlResolver = null };
            Exception exception = null;
            try
            {
                T data = (T)serializer.Deserialize(reader);
                return data;
            }
            catch (Exception ex)
            {
                exception = ex;
            }
            finally
            {
                reader.Close();
                // The exception is rethrown only after the reader has been closed.
                if (exception != null) throw exception;
            }
            return default(T);
        }

        /// <summary>
        /// To Serialize XML to string
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="data"></param>
        /// <returns></returns>
        public static string SerializeXMLToString<T>(T data)
        {
            if (data == null)
            {
                return null;
            }
            var xmlSerializer = new XmlSerializer(typeof(T));
            // A plain StringWriter reports UTF-16, so the XML declaration would say utf-16. This
            // writer makes it say utf-8.
            using (var sw = new Utf8StringWriter())
            {
                xmlSerializer.Serialize(sw, data);
                return sw.ToString();
            }
        }

        /// <summary>
        /// To print Logs based on standard 
        /// setting priortity defualt 0,
        /// </summary>
        /// <param name="log"></param>
        public static void Log(string log, int priority = 0)
        {
            // Prints only when DEBUG_LOG is on and priority is no greater than LOG_LEVEL. With the
            // default priority 0, a message prints whenever LOG_LEVEL is 0 or higher.
            if (LorreVia.Platform.UI.Constants.DEBUG_LOG && priority <= (int)LorreVia.Platform.UI.Constants.LOG_LEVEL)
            {
                Debug.Log(log);
            }
        }

        /// <summary>
        /// Log critical errors
        /// </summary>
        /// <param name="log"></param>
        [Obsolete("Use Only for Blocker or critical logs")]
        public static void LogCriticalError(string log)
        {
            // Ignores priority. The Obsolete attribute makes every call raise a build warning.
            if (LorreVia.Platform.UI.Constants.DEBUG_LOG)
            {
                Debug.Log("[Critical Error] : ------------ " + log);
            }
        }

        /// <summary>
        /// To truncate string to legth
        /// </summary>
        /// <param name="s"></param>
        /// <param name="maxLength"></param>
        /// <returns></returns>
        public static string Truncate(this string s, int maxLength)
        {
            // Null is returned unchanged. A negative maxLength makes Substring throw.
            return ((s == null) || (s.Length <= maxLength)) ? s : s.Substring(0, maxLength);
        }

        /// <summary>
        /// To test string matches the given pattern
        /// </summary>
        /// <param name="source"></param>
        /// <param name="pattern"></param>
        /// <returns></returns>
        public static bool IsContainsString(string source, string pattern)
        {
            // pattern is a regular expression, so characters such as '.' or '+' must be escaped
            // for a literal match.
            bool matchFound = Regex.IsMatch(source, pattern);
            return matchFound;
        }

        /// <summary>
        /// Converts Large Number to Western Format 1,000,000.00
        /// </summary>
        /// <param name="chips"> Chips input</param>
        /// <returns> formated string</returns>
        public static string ConvertWesternFormat(double chips)
        {
            // Rounds to a whole number using the current culture's grouping. In en-US, 1234567.89
            // gives "1,234,568".
            string value = string.Format("{0:n0}", chips);
            return value;
        }

        /// <summary>
        /// To conver into num with two decimal always
        /// </summary>
        /// <returns></returns>
        public static string ConvertWesternWithTwodigitDecimal(double amount)
        {
            // In en-US, 1234.5 gives "1,234.50".
            string value = string.Format("{0:n2}", amount);
            return value;
        }

        /// <summary>
        /// To conver into num with two decimal without group separators
        /// </summary>
        /// <returns></returns>
        public static string ConvertWesternWithTwodigitDecimalOptional(double amount)
        {
            // No grouping: 1234.5 gives "1234.50". The decimal separator follows the current
            // culture.
            string value = string.Format("{0:0.00}", amount);
            return value;
        }

        /// <summary>
        /// Convert To Metric Format
        /// </summary>
        /// <param name="ln"></param>
        /// <returns></returns>
        public static string ConvertLargeNumberToMetrics(double ln)
        {
            // Zero and negative values are not to be calculated
            if (ln <= 0)
                return 0.ToString();

            // Factors definition
            double kilo = 1000;
            // Examples: 1500 gives "1.50K" and 2000 gives "2K". 999999 rounds to "1000K" rather
            // than "1M". Values below 1000 are returned as is, so 0.5 gives "0.5".
            double million = 1000000;
            double billion = 1000000000;

            string fln = null;

            // Conversion !!! :)
            if ((ln >= kilo) && (ln < million))
            {
                // To decide on having decimal or not
                if ((ln / kilo).ToString("0.00").Contains(".00"))
                    fln = ((int)Math.Round(ln / kilo)).ToString() + "K";
                else
                    fln = (ln / kilo).ToString("0.00") + "K";
            }
            else if ((ln >= million) && (ln < billion))
            {
                // To decide on having decimal or not
                if ((ln / million).ToString("0.00").Contains(".00"))
                    fln = ((int)Math.Round(ln / million)).ToString() + "M";
                else
                    fln = (ln / million).ToString("0.00") + "M";
            }
            else if (ln >= billion)
            {
                // To decide on having decimal or not
                if ((ln / billion).ToString("0.00").Contains(".00"))
                    fln = ((int)Math.Round(ln / billion)).ToString() + "B";
                else
                    fln = (ln / billion).ToString("0.00") + "B";
            }
            else
            {
                fln = ln.ToString();
            }
            return fln;
        }

        /// <summary>
        /// Base64 Encoding
        /// </summary>
        /// <param name="plainText"></param>
        /// <returns></returns>
        public static string Base64Encode(string plainText)
        {
            var plainTextBytes = Encoding.UTF8.GetBytes(plainText);
            return Convert.ToBase64String(plainTextBytes);
        }

        /// <summary>
        /// Base64 Decoding
        /// </summary>
        /// <param name="base64EncodedData"></param>
        /// <returns></returns>
        public static string Base64Decode(string base64EncodedData)
        {
            // Input that is not valid Base64 throws FormatException.
            var base64EncodedBytes = Convert.FromBase64String(base64EncodedData);
            return Encoding.UTF8.GetString(base64EncodedBytes);
        }

        /// <summary>
        /// To form Email Template
        /// </summary>
        /// <param name="to"></param>
        /// <param name="subject"></param>
        /// <param name="body"></param>
        /// <returns></returns>
        public static string FormEmailTemplate(string to, string subject, string body)
        {
            string url = "mailto:";

            string subjectString = null;
            string bodyString = null;
            if (to != null && to.Length > 0)
                url += Uri.EscapeUriString(to);

            if (subject != null && subject.Length > 0)
                subjectString = "subject=" + Uri.EscapeDataString(subject);

            if (body != null && body.Length > 0)
                bodyString = "body=" + Uri.EscapeDataString(body);


            if (subjectString != null && bodyString != null)
            {
                url += "?" + subjectString + "&" + bodyString;
            }
            else if (subjectString != null)
            {
                url += "?" + subjectString;
            }
            else if (bodyString != null)
            {
                url += "?" + bodyString;
            }

            return url;
        }

        /// <summary>
        /// To form sms template
        /// </summary>
        /// <param name="to"></param>
        /// <param name="body"></param>
        /// <returns></returns>
        public static string FormSMSTemplate(string to, string body)
        {
            // Escaped like FormEmailTemplate. An empty body gives just "sms:" plus the recipient.
            string url = "sms:";
            string bodyString = null;
            if (to != null && to.Length > 0)
                url += Uri.EscapeUriString(to);

            if (body != null && body.Length > 0)
                bodyString = "body=" + Uri.EscapeDataString(body);

            if (bodyString != null)
            {
                url += "?" + bodyString;
            }

            return url;
        }

        /// <summary>
        /// To Get JSESSIONID
        /// </summary>
        /// <param name="instance"></param>
        /// <returns></returns>
        public static string GetJSESSIONID(this WWW instance)
        {
            // Reads the raw header text through reflection, because WWW exposes headers only as a
            // dictionary.
            var headerStringProp = typeof(WWW).GetProperty("responseHeadersString", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            if (headerStringProp != null)
            {
                var responseHeadersString = headerStringProp.GetValue(instance, null) as string;

                Log("$$$$$$$$$$$$$$$$$$$  Full Header received");

                string[] splitArray = responseHeadersString.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);

                foreach (var line in splitArray)
                {
                    if (line.Contains("JSESSIONID"))
                    {
                        // Splitting on ':' and ';' keeps the cookie pair with its leading space.
                        // "Set-Cookie: JSESSIONID=abc; Path=/" yields " JSESSIONID=abc".
                        string[] headersplitInfo = line.Split(new char[] { ';', ':' });
                        foreach (var input in headersplitInfo)
                        {
                            if (input.Contains("JSESSIONID"))
                                return input;
                        }
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// To Set the Username
        /// </summary>
        /// <param name="LocalText"></param>
        /// <param name="UserName"></param>
        /// <returns></returns>
        public static string SetUserName(string LocalText, string UserName)
        {
            // Replaces every occurrence of the token.
            return LocalText.Replace("#USER_NAME#", UserName);
        }


        /// <summary>
        /// To Add 'st' 'rd' 'nd' 'th' 
        /// </summary>
        /// <param name="number"></param>
        /// <returns></returns>
        public static string AddOrdinal(int number)
        {
            String str = number.ToString();
            if (number <= 0)
                return str;

            // 11, 12 and 13 are checked first, so 111 gives "111th" while 21 gives "21st". Zero
            // and negative numbers get no suffix.
            switch (number % 100)
            {
                case 11:
                case 12:
                case 13:
                    return str + "th";
            }

            switch (number % 10)
            {
                case 1:
                    return str + "st";
                case 2:
                    return str + "nd";
                case 3:
                    return str + "rd";
                default:
                    return str + "th";
            }
        }

        /// <summary>
        /// To Remove All Empty Spaces from String 
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string RemoveEmptySpacesFromString(string str)
        {
            string strEmptySpacesRemoved = null;
            if (str != null)
            {
                // \s also matches tabs and line breaks. Null input returns null.
                strEmptySpacesRemoved = Regex.Replace(str, @"\s+", "");
            }
            return strEmptySpacesRemoved;
        }

        /// <summary>
        /// Parse Query string into dictionary
        /// </summary>
        /// <param name="uri"></param>
        /// <returns></returns>
        public static Dictionary<string, string> ParseQueryString(string uri)
        {
            if (string.IsNullOrEmpty(uri))
                return null;
            else
                return ParseQueryString(new Uri(uri));
        }

        /// <summary>
        /// Parse Query string and convert to dictionary
        /// </summary>
        /// <param name="uri"></param>
        /// <returns></returns>
        public static Dictionary<string, string> ParseQueryString(Uri uri)
        {
            if (uri == null)
                return null;
            // Every '?' is removed, not only the leading one. No query returns null rather than an
            // empty dictionary.
            string sQuery = uri.Query.Replace("?", "");
            if (string.IsNullOrEmpty(sQuery))
                return null;
            char[] delimiterChars = { '&' };
            string[] keyValuepairStr = sQuery.Split(delimiterChars);
            Dictionary<string, string> dict = new Dictionary<string, string>();
            foreach (string keyValuePair in keyValuepairStr)
            {
                if (string.IsNullOrEmpty(keyValuePair))
                {
                    continue;
                }
                int equalToPos = keyValuePair.IndexOf('=');
                // Pairs without '=' or with an empty key are skipped. Values stay percent-encoded
                // as Uri.Query returns them.
                if (equalToPos <= 0)
                {
                    continue;
                }
                string key = keyValuePair.Substring(0, equalToPos);
                string value = keyValuePair.Substring(equalToPos + 1, keyValuePair.Length - equalToPos - 1);

                if (!string.IsNullOrEmpty(key))
                {
                    // For a duplicate key the last value wins. "?a=1&b&a=2&=x" gives {a: "2"}.
                    dict[key] = value;

                }
            }
            return dict;
        }

        /// <summary>
        /// To append a single key value pair to query string
        /// </summary>
        /// <param name="reqUrl"></param>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static Uri AppendQueryString(this Uri reqUrl, string key, string value)
        {
            if (reqUrl == null)
            {
                return null;
            }
            // An empty key or value returns the URI unchanged. Key and value are appended without
            // escaping.
            if (string.IsNullOrEmpty(key) || string.IsNullOrEmpty(value))
            {
                return reqUrl;
            }

            string uri = reqUrl.AbsoluteUri;
            if (string.IsNullOrEmpty(reqUrl.Query))
            {
                uri += "?";
            }
            if (uri.IndexOf('?') != uri.Length - 1 && uri.IndexOf('&') != uri.Length - 1)
            {
                uri += "&";
            }
            uri = uri + key + "=" + value;
            return new Uri(uri);
        }

        /// <summary>
        /// To append Dictionary object with set of key value pair to query string
        /// </summary>
        /// <param name="reqUrl"></param>
        /// <param name="queryStringDict"></param>
        /// <returns></returns>
        public static Uri AppendQueryStrings(this Uri reqUrl, Dictionary<string, string> queryStringDict)
        {
            if (reqUrl == null)
            {
                return null;
            }
            if (queryStringDict == null || queryStringDict.Count <= 0)
            {
                return reqUrl;
            }

            string uri = reqUrl.AbsoluteUri;
            if (string.IsNullOrEmpty(reqUrl.Query))
            {
                uri += "?";
            }
            // Pairs are appended in the dictionary's enumeration order, each unescaped.
            foreach (KeyValuePair<string, string> keyValue in queryStringDict)
            {
                if (uri.IndexOf('?') != uri.Length - 1 && uri.IndexOf('&') != uri.Length - 1)
                {
                    uri += "&";
                }
                uri = uri + keyValue.Key + "=" + keyValue.Value;
            }
            return new Uri(uri);
        }

        /// <summary>
        /// To Get dicitonary value by given key
        /// </summary>
        /// <param name="dict"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string GetDictionaryValueByKey(Dictionary<string, string> dict, string key)
        {
            if (dict == null || dict.Count <= 0 || string.IsNullOrEmpty(key))
                return "";

            try
            {
                // A missing key also returns "", which cannot be told apart from a stored empty
                // string.
                return dict[key];
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// To Format Secodns to Minutes
        /// </summary>
        /// <param name="seconds"></param>
        /// <returns></returns>
        public static string FormatSecondsToMinutes(int seconds)
        {
            // Minutes are not capped at 59: 125 gives "02:05" and 3725 gives "62:05". Negative
            // input gives a signed seconds part, so -5 gives "00:-05".
            int mins = seconds / 60;
            int sec = seconds % 60;

            return mins.ToString("00") + ":" + sec.ToString("00");
        }

        /// <summary>
        /// To convert sting to title case with each word's first character is uppercase
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static string ToTitleCase(string data)
        {
            if (string.IsNullOrEmpty(data))
                return data;
            try
            {
                // Splits only on spaces and drops empty words, so runs of spaces collapse into
                // one. "hELLO   wORLD" becomes "Hello World". Case mapping follows the current
                // culture.
                var titleCaseStr = string.Join(" ", data.Split(' ')
                                                        .Where(x => x.Length > 0)
                                                        .Select(y => y.Substring(0, 1).ToUpper() + y.Substring(1).ToLower()).ToArray());
                return titleCaseStr;
            }
            catch (Exception ex)
            {
                Log(ex.ToString());
                return data;
            }
        }


        /// <summary>
        /// Reads Image From File
        /// </summary>
        /// <param name="path">File Path</param>
        /// <returns>Sprite</returns>
        public static Sprite ReadImageFromFile(string path)
        {
            if (File.Exists(path))
            {
                byte[] bytes = File.ReadAllBytes(path);
                // The 2x2 size is a placeholder; LoadImage resizes the texture to the decoded
                // image.
                Texture2D tex = new Texture2D(2, 2);
                tex.LoadImage(bytes);
                tex.Compress(true);

                // The pivot is the bottom-left corner. A missing file returns null.
                return (Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0, 0)));
            }
            return null;
        }

        #region Utility Classes

        /// <summary>
        /// Matches the -1, 0 and 1 that DateTime.CompareTo returns, for use in the switch in
        /// getDateTimeDiff.
        /// </summary>
        private class DateComparisonResult
        {
            public const int Earlier = -1;
            public const int Later = 1;
            public const int Same = 0;
        }

        public sealed class Utf8StringWriter : StringWriter
        {
            public override Encoding Encoding
            {
                get
                {
                    return Encoding.UTF8;
                }
            }
        }

        #endregion

        public enum Validation
        {
            NONE,
            EMAIL,
            PASSWORD
        }
    }
}
