using System;

namespace com.welteno.gallero
{
    /// <summary>
    /// Untyped base of the storage arrays in DataEngine: each derived class sizes PRI_oData from its
    /// position enum and indexes it by that enum.
    /// </summary>
    [Serializable]
    public class Data
    {
        protected object[] PRI_oData;

        protected object this[int iLocation]
        {
            get
            {
                if (iLocation < PRI_oData.Length)
                    return PRI_oData[iLocation];
                return null;
            }
            set
            {
                if (iLocation < PRI_oData.Length)
                    PRI_oData[iLocation] = value;
            }
        }
    }
}
