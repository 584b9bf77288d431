using System;

namespace com.welteno.gallero
{
    /// <summary>
    /// String twin of Data: each derived class sizes PRI_sData from its position enum.
    /// </summary>
    [Serializable]
    public class DataString
    {
        protected string[] PRI_sData;

        protected string this[int iLocation]
        {
            get
            {
                if (iLocation < PRI_sData.Length)
                    return PRI_sData[iLocation];
                return null;
            }
            set
            {
                if (iLocation < PRI_sData.Length)
                    PRI_sData[iLocation] = value;
            }
        }
    }
}
