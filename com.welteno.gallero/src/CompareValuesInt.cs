/*
 * Converts a CompareValues pair into two ints with Int32.Parse.
 */
using System;

namespace com.welteno.gallero
{
    [Serializable]
    public class CompareValuesInt
    {
        public int PUB_iValue1;
        public int PUB_iValue2;

        public static CompareValuesInt Convert(CompareValues oCv)
        {
            CompareValuesInt cvf = new CompareValuesInt();
            try
            {
                // A failure here, including a null value, jumps to the catch with the fields set
                // so far, so ("7", "x") yields 7 and 0.
                cvf.PUB_iValue1 = Int32.Parse(oCv.PUB_oValue1.ToString());
                cvf.PUB_iValue2 = Int32.Parse(oCv.PUB_oValue2.ToString());

                return cvf;
            }
            catch
            {
                return cvf;
            }
        }
    }
}
