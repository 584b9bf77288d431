using System;
using System.Collections.Generic;
using System.Reflection;
using com.prideren.omne.om;

namespace com.welteno.gallero
{
    /// <summary>
    /// The name of each message field id ("MNM_..."), as the field id tables MnmIds and OMFieldIds
    /// declare it. Where two names share one id the last one declared is kept (MNM_REQUEST, not the
    /// bound MNM_MIN_FIELD_ID, names field 0).
    /// </summary>
    public static class FieldHash
    {
        public static readonly Dictionary<int, string> PUB_oFieldHash = Build();

        private static Dictionary<int, string> Build()
        {
            Dictionary<int, string> oHash = new Dictionary<int, string>();
            foreach (Type oType in new Type[] { typeof(MnmIds), typeof(OMFieldIds) })
            {
                foreach (FieldInfo oField in oType.GetFields(BindingFlags.Public | BindingFlags.Static))
                {
                    if (oField.IsLiteral && oField.FieldType == typeof(int))
                    {
                        oHash[(int)oField.GetRawConstantValue()] = oField.Name;
                    }
                }
            }
            return oHash;
        }
    }
}
