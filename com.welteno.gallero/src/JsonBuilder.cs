/*
 * Builds a JSON object string from a flat argument list of alternating keys and values, where
 * dotted keys become nested objects. BuildJson walks the pairs, AddToNestedDictionary places each
 * value into a tree of dictionaries, and BuildJsonString serialises that tree recursively, quoting
 * text through Escape. ParseByteArrayString reads the bracketed, comma-separated byte list that
 * byte arrays are written as. Every method catches its own exceptions, logs them and returns a
 * fallback (null, empty string or nothing) instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Text;
using static com.welteno.gallero.AppMain;

namespace com.welteno.gallero
{
    public static class JsonBuilder
    {
        /// <summary>
        /// Parses text such as "[1, 2, 255]" into bytes. Null, empty or whitespace input gives an
        /// empty array. Any element that is not a whole number from 0 to 255 throws, and the catch
        /// turns that into a logged null. This includes the empty element left after trimming "[]".
        /// </summary>
        public static byte[] ParseByteArrayString(string sInput)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(sInput))
                    return Array.Empty<byte>();

                // Remove brackets and extra whitespace
                string cleaned = sInput.Trim('[', ']', ' ');

                // Split on commas
                string[] parts = cleaned.Split(',');

                // Convert to byte[]
                List<byte> result = new List<byte>(parts.Length);
                for (int i = 0; i < parts.Length; i++)
                {
                    // The split leaves the space that follows each comma, for example " 2", so
                    // each piece is trimmed before parsing.
                    string part = parts[i].Trim();
                    if (byte.TryParse(part, out byte b))
                        result.Add(b);
                    else
                        throw new FormatException($"Invalid byte value: '{part}'");
                }
                return result.ToArray();
            }
            catch (Exception exc)
            {
                PUB_oCommonFuns.addToLog(exc);
                return null;
            }
        }

        /// <summary>
        /// Arguments must alternate key, value, key, value. For example, ("a.b", 1, "c", "x") gives
        /// {"a":{"b":1},"c":"x"}. A null array or an odd count is logged and yields an empty
        /// string.
        /// </summary>
        public static string BuildJson(params object[] items)
        {
            try
            {
                OmneConnDetails.LogIfEnabled($"OF: Building json...");
                if (items == null || items.Length % 2 != 0)
                    throw new ArgumentException("List must contain an even number of elements.");

                Dictionary<string, object> root = new Dictionary<string, object>();

                for (int i = 0; i < items.Length; i += 2)
                {
                    // Keys go through ToString, so a null key throws and the whole call returns an
                    // empty string.
                    string key = items[i].ToString();
                    object rawValue = items[i + 1];

                    // A later pair with the same path replaces the earlier value.
                    AddToNestedDictionary(root, key, rawValue);
                }
                OmneConnDetails.LogIfEnabled($"OF: *Built json*");
                return BuildJsonString(root);
            }
            catch (Exception exc)
            {
                PUB_oCommonFuns.addToLog(exc);
                return string.Empty;
            }
        }

        /// <summary>
        /// Splits keyPath on '.' and reassigns the local dict at each level, creating a dictionary
        /// for every segment but the last. An existing non-dictionary value at an inner segment is
        /// replaced. So "a"=1 followed by "a.b"=2 leaves {"a":{"b":2}}.
        /// </summary>
        private static void AddToNestedDictionary(Dictionary<string, object> dict, string keyPath, object value)
        {
            try
            {
                string[] keys = keyPath.Split('.');
                for (int i = 0; i < keys.Length - 1; i++)
                {
                    string k = keys[i];
                    if (!dict.ContainsKey(k) || !(dict[k] is Dictionary<string, object>))
                        dict[k] = new Dictionary<string, object>();
                    dict = (Dictionary<string, object>)dict[k];
                }
                // The last segment receives the raw value unchanged; conversion to text happens
                // only in BuildJsonString.
                dict[keys[keys.Length - 1]] = value;
            }
            catch (Exception exc)
            {
                PUB_oCommonFuns.addToLog(exc);
                return;
            }
        }

        /// <summary>
        /// Converts text to a bool (case-insensitive "true"/"false"), then to a double using the
        /// current culture's number format, and otherwise returns the text as is.
        /// </summary>
        private static object ParseValue(string value)
        {
            try
            {
                if (value == null) return null;

                string lower = value.ToLowerInvariant();
                if (lower == "true") return true;
                if (lower == "false") return false;

                if (double.TryParse(value, out double result))
                    return result;

                return value; // fallback to string
            }
            catch (Exception exc)
            {
                PUB_oCommonFuns.addToLog(exc);
                return string.Empty;
            }
        }

        private static string BuildJsonString(object obj)
        {
            try
            {
                if (obj == null) return "null";
                if (obj is string s) return "\"" + Escape(s) + "\"";
                if (obj is bool b) return b ? "true" : "false";
                // Only double, int and long are written bare, through ToString, which follows the
                // current culture. Other numeric types such as float or decimal fall through to
                // the quoted branch at the end.
                if (obj is double || obj is int || obj is long) return obj.ToString();
                // Byte arrays come out as "[1, 2, 3]", a JSON array of numbers.
                if (obj is byte[] byArray) return Utilities.PrintByteArray(byArray);

                if (obj is Dictionary<string, object> dict)
                {
                    StringBuilder sb = new StringBuilder();
                    sb.Append("{");
                    bool first = true;
                    foreach (var pair in dict)
                    {
                        if (!first) sb.Append(",");
                        sb.Append("\"" + Escape(pair.Key) + "\":");
                        sb.Append(BuildJsonString(pair.Value));
                        first = false;
                    }
                    sb.Append("}");
                    return sb.ToString();
                }

                // Any other type is written as its quoted ToString text.
                return "\"" + Escape(obj.ToString()) + "\"";
            }
            catch (Exception exc)
            {
                PUB_oCommonFuns.addToLog(exc);
                return string.Empty; 
            }
        }

        /// <summary>
        /// Only backslashes and double quotes are escaped. Backslashes go first so that the
        /// backslashes added before quotes are not doubled again. Other characters, including
        /// newlines, pass through unchanged.
        /// </summary>
        private static string Escape(string input)
        {
            try
            {
                return input.Replace("\\", "\\\\").Replace("\"", "\\\"");
            }
            catch (Exception exc)
            {
                PUB_oCommonFuns.addToLog(exc);
                return string.Empty;
            }
        }
    }
}
