/*
 * Reads JSON text with a small hand-written scanner and returns one object level as a dictionary
 * of string keys to string values. Parse moves a single index, passed by ref, through
 * SkipWhitespace, ParseString and ParseValue. Nested objects and arrays stay as raw JSON text,
 * which ParseInner can parse later by key. ParseArray collects only the quoted string elements of
 * an array. Failures are logged and come back as null or empty results rather than exceptions.
 */
using System.Collections.Generic;
using System.Text;
using static com.welteno.gallero.AppMain;

namespace com.welteno.gallero
{
    public static class SimpleJsonParser
    {
        /// <summary>
        /// Returns the quoted strings of an array in order and skips other elements; for example
        /// ["a", 1, "b"] gives a and b. Escape sequences are not interpreted, and a string ends at
        /// the next double quote. Input that is null or not wrapped in brackets is logged and
        /// yields null.
        /// </summary>
        public static List<string> ParseArray(string arrayJson)
        {
            try
            {
                List<string> result = new List<string>();
                arrayJson = arrayJson.Trim();

                if (!arrayJson.StartsWith("[") || !arrayJson.EndsWith("]"))
                    throw new System.Exception("Invalid array format");

                int i = 1; // Start after '['
                while (i < arrayJson.Length - 1)
                {
                    while (i < arrayJson.Length && char.IsWhiteSpace(arrayJson[i]))
                        i++;

                    if (arrayJson[i] == '"')
                    {
                        i++; // skip opening quote
                        int start = i;
                        while (i < arrayJson.Length && arrayJson[i] != '"')
                            i++;
                        string value = arrayJson.Substring(start, i - start);
                        result.Add(value);
                        i++; // skip closing quote
                    }
                    else
                    {
                        int before = i;
                        // Non-string elements are read only to move past them; their text is
                        // discarded.
                        ParseValue(arrayJson, ref i);
                        // ParseValue returns without moving when it starts on a '}', so this step
                        // forward keeps the loop from repeating on the same character.
                        if (i == before) i++;
                    }

                    // Skip commas and whitespace
                    while (i < arrayJson.Length && (arrayJson[i] == ',' || char.IsWhiteSpace(arrayJson[i])))
                        i++;
                }

                return result;
            }
            catch (System.Exception exc)
            {
                PUB_oCommonFuns.addToLog(exc);
                return null;
            }
        }

        /// <summary>
        /// Looks up sInnerTag and parses its value as an object. A missing key, or a value that
        /// does not start with '{', gives null.
        /// </summary>
        public static Dictionary<string, string> ParseInner(Dictionary<string, string> oDictIn, string sInnerTag)
        {
            try
            {
                if (oDictIn.TryGetValue(sInnerTag, out string innerJson))
                {
                    return Parse(innerJson);
                }
                return null;
            }
            catch (System.Exception exc)
            {
                PUB_oCommonFuns.addToLog(exc);
                return null;
            }
        }

        /// <summary>
        /// The input must begin with '{' with no leading whitespace, because the check runs before
        /// Trim.
        /// </summary>
        public static Dictionary<string, string> Parse(string sJson)
        {
            try
            {
                if (sJson == null || !sJson.StartsWith("{"))
                    return null;

                var result = new Dictionary<string, string>();
                sJson = sJson.Trim().TrimStart('{');
                sJson = sJson.TrimEnd('}');

                int i = 0;
                while (i < sJson.Length)
                {
                    SkipWhitespace(sJson, ref i);
                    string key = ParseString(sJson, ref i);
                    SkipWhitespace(sJson, ref i);
                    // A key without a following colon makes the whole result null.
                    if (i >= sJson.Length || sJson[i] != ':') return null; i++;
                    SkipWhitespace(sJson, ref i);
                    string value = ParseValue(sJson, ref i);
                    // The surrounding quotes are trimmed, so "\"x\"" is stored as x. Numbers,
                    // booleans and null are kept as their text, such as "12" or "null". Escapes
                    // stay as written: \n remains a backslash and an n.
                    result[key] = value.Trim('"'); // Store as string

                    SkipWhitespace(sJson, ref i);
                    if (i < sJson.Length && sJson[i] == ',') i++;
                }

                return result;
            }
            catch (System.Exception exc)
            {
                OmneConnDetails.LogIfEnabled($"OF: Parsing failed: {sJson}");
                PUB_oCommonFuns.addToLog(exc);
                return null;
            }
        }

        /// <summary>
        /// Reads a quoted string and leaves i just past the closing quote. A backslash is copied
        /// together with the character after it, so an escaped quote does not end the string. An
        /// unterminated string runs to the end of the input.
        /// </summary>
        private static string ParseString(string json, ref int i)
        {
            try
            {
                if (json[i] != '"') return json;

                i++; // skip quote
                var sb = new StringBuilder();
                while (i < json.Length)
                {
                    if (json[i] == '\\' && i + 1 < json.Length)
                    {
                        sb.Append(json[i]);
                        sb.Append(json[i + 1]);
                        i += 2;
                    }
                    else if (json[i] == '"')
                    {
                        i++; // skip closing quote
                        break;
                    }
                    else
                    {
                        sb.Append(json[i]);
                        i++;
                    }
                }
                
                return sb.ToString();
            }
            catch (System.Exception exc)
            {
                PUB_oCommonFuns.addToLog(exc);
                return string.Empty;
            }
        }

        /// <summary>
        /// Dispatches on the first non-blank character. Strings come back still quoted, and objects
        /// or arrays come back as their raw block. Any other value is read until the next ',' or
        /// '}' and trimmed.
        /// </summary>
        private static string ParseValue(string json, ref int i)
        {
            try
            {
                SkipWhitespace(json, ref i);
                if (json[i] == '"')
                {
                    return "\"" + ParseString(json, ref i) + "\""; // Keep string fully intact
                }
                else if (json[i] == '{')
                {
                    return ExtractBlock(json, ref i, '{', '}');
                }
                else if (json[i] == '[')
                {
                    return ExtractBlock(json, ref i, '[', ']');
                }
                else
                {
                    var sb = new StringBuilder();
                    while (i < json.Length && json[i] != ',' && json[i] != '}')
                    {
                        sb.Append(json[i]);
                        i++;
                    }
                    return sb.ToString().Trim();
                }
            }
            catch (System.Exception exc)
            {
                PUB_oCommonFuns.addToLog(exc);
                return string.Empty;
            }
        }

        /// <summary>
        /// Counts only the given opening and closing characters and stops just after depth returns
        /// to zero. For example, "[1,[2]],x" reaches depth 1, 2, 1, 0 and returns "[1,[2]]", with i
        /// on the comma.
        /// </summary>
        private static string ExtractBlock(string json, ref int i, char open, char close)
        {
            try
            {
                int start = i;
                int depth = 0;
                while (i < json.Length)
                {
                    if (json[i] == open) depth++;
                    else if (json[i] == close) depth--;

                    i++;
                    if (depth == 0) break;
                }
                return json.Substring(start, i - start).Trim();
            }
            catch (System.Exception exc)
            {
                PUB_oCommonFuns.addToLog(exc);
                return string.Empty;
            }
        }

        private static void SkipWhitespace(string json, ref int i)
        {
            try
            {
                while (i < json.Length && char.IsWhiteSpace(json[i])) i++;
            }
            catch (System.Exception exc)
            {
                PUB_oCommonFuns.addToLog(exc);
                return;
            }
        }
    }
}
