/*
 * Serializable pair of untyped values plus partial-match and ignore flags, converted by
 * CompareValuesFloat and CompareValuesInt.
 */
using System;

namespace com.welteno.gallero
{
    [Serializable]
    public class CompareValues
    {
        public object PUB_oValue1;
        public object PUB_oValue2;
        public bool PUB_bPartialMatch;
        public bool PUB_bIgnore;
    }
}
