/*
 * Static helpers used by pages, the web service client and data access: conversions that fall back
 * to defaults, word capitalizing, JSON through Newtonsoft, URL building from the current ASP.NET
 * request and a blocking form POST. Methods that read HttpContext.Current only give useful results
 * inside a request; getUrl returns "" outside one. processASMX passes its call on to
 * WebService.processSecure.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Web;
using Newtonsoft.Json;

namespace Shareable
{
    /// <summary>
    /// Helpers shared by the pages, the web service client and the daos
    /// </summary>
    public static class Methods
    {
        /// <summary>
        /// Characters after which getCapitalizeWords uppercases the next one: space, tab, carriage
        /// return, line feed, form feed and vertical tab.
        /// </summary>
        private const String WORD_SEPARATORS = " \t\r\n\f\v";

        /// <summary>
        /// Any TryParse failure, null included, gives 0, so "0" and "abc" both return 0;
        /// surrounding whitespace is allowed, so " 7" gives 7.
        /// </summary>
        public static int convertToInteger(String value)
        {
            int result;
            return int.TryParse(value, out result) ? result : 0;
        }

        /// <summary>
        /// Uppercases the first character and each one that follows a separator and leaves all
        /// others as they are: "hELLO wORLD" gives "HELLO WORLD". A null value throws.
        /// </summary>
        public static String getCapitalizeWords(String value)
        {
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                if (i == 0 || WORD_SEPARATORS.IndexOf(chars[i - 1]) >= 0)
                {
                    chars[i] = Char.ToUpperInvariant(chars[i]);
                }
            }
            return new String(chars);
        }

        public static String getUpperFirst(String value)
        {
            // An empty string comes back unchanged; null throws.
            return value.Length == 0 ? value : Char.ToUpperInvariant(value[0]) + value.Substring(1);
        }

        public static String getUrl(params String[] parts)
        {
            HttpContext context = HttpContext.Current;
            if (context == null)
            {
                return "";
            }
            String root = context.Request.Url.GetLeftPart(UriPartial.Authority) + HttpRuntime.AppDomainAppVirtualPath.TrimEnd('/');
            return root + "/" + String.Join("/", parts);
        }

        public static String serializeObject(object value)
        {
            return JsonConvert.SerializeObject(value);
        }

        public static T getObjectByJSONString<T>(String json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }

        /// <summary>
        /// Null or empty JSON and a JsonException both give defaultValue; other exceptions
        /// propagate.
        /// </summary>
        public static T deserializeObject2<T>(String json, T defaultValue)
        {
            if (String.IsNullOrEmpty(json))
            {
                return defaultValue;
            }
            try
            {
                return getObjectByJSONString<T>(json);
            }
            catch (JsonException)
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// The data is sent as UTF-8 exactly as given, so the caller must URL-encode form values.
        /// The timeout is seconds times 1000 in an int, so it must stay below 2147484 seconds. An
        /// HTTP error status makes GetResponse throw.
        /// </summary>
        public static String getWebServiceData(String url, String data, int timeOutSeconds)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "POST";
            request.ContentType = "application/x-www-form-urlencoded";
            request.Timeout = timeOutSeconds * 1000;
            byte[] body = Encoding.UTF8.GetBytes(data);
            using (Stream stream = request.GetRequestStream())
            {
                stream.Write(body, 0, body.Length);
            }
            using (WebResponse response = request.GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream()))
            {
                return reader.ReadToEnd();
            }
        }

        public static String[] split(String text, String separator)
        {
            // Empty pieces are kept: "a;;b" split on ";" gives "a", "" and "b".
            return text.Split(new String[] { separator }, StringSplitOptions.None);
        }

        public static T processASMX<T>(T defaultValue, int timeOutSeconds, String serviceName, String methodName, object[] args)
        {
            // The error message that processSecure gives back is dropped; callers see only the
            // returned value.
            return WebService.processSecure(defaultValue, out String errorMessage, null, timeOutSeconds, serviceName, methodName, args);
        }

        /// <summary>
        /// Null and DBNull give default(T), that is 0 for int, null for String and
        /// DateTime.MinValue; any other value goes through Convert.ChangeType, so toInt("42") is 42
        /// and toInt("abc") throws FormatException.
        /// </summary>
        public static T convertToType<T>(object value)
        {
            if (value == null || value is DBNull)
            {
                return default(T);
            }
            return (T)Convert.ChangeType(value, typeof(T));
        }

        public static int toInt(object value) => convertToType<int>(value);

        public static DateTime toDateTime(object value) => convertToType<DateTime>(value);

        public static String toString(object value) => convertToType<String>(value);

        public static String[] convertToStringArray<T>(T[] values)
        {
            // Null elements become "" through Convert.ToString(object).
            return Array.ConvertAll(values, value => Convert.ToString(value));
        }

        public static DateTime datetimeNow()
        {
            return DateTime.Now;
        }

        public static String getQueryString(String name)
        {
            // Gives null for a name that is not in the query string; outside a request
            // HttpContext.Current is null and this throws.
            return HttpContext.Current.Request.QueryString[name];
        }
    }
}
