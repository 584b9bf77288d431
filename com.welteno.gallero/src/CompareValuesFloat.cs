/*
 * Turns a CompareValues pair into two floats and fills unreadable sides with the float extremes.
 */
using System;

namespace com.welteno.gallero
{
    [Serializable]
    public class CompareValuesFloat
    {
        public float PUB_fValue1;
        public float PUB_fValue2;

        public static CompareValuesFloat Convert(CompareValues oCv)
        {
            CompareValuesFloat cvf = new CompareValuesFloat();
            try
            {
                float tryValue;

                // A null or unparsable first value becomes float.MinValue and a bad second value
                // becomes float.MaxValue. For example, (null, "2.5") gives MinValue and 2.5, which
                // leaves that side open.
                if (oCv.PUB_oValue1 == null || !float.TryParse(oCv.PUB_oValue1.ToString(), out tryValue))
                    cvf.PUB_fValue1 = float.MinValue;
                else
                    cvf.PUB_fValue1 = tryValue;

                if (oCv.PUB_oValue2 == null || !float.TryParse(oCv.PUB_oValue2.ToString(), out tryValue))
                    cvf.PUB_fValue2 = float.MaxValue;
                else
                    cvf.PUB_fValue2 = tryValue;

                return cvf;
            }
            catch
            {
                // Reached when something throws, for example when oCv is null; fields not yet set
                // keep their default of 0.
                return cvf;
            }
        }
    }
}
