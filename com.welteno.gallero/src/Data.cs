using System;

namespace com.welteno.gallero
{
    /// <summary>
    /// Slot 0 always holds the key passed to the constructor.
    /// </summary>
    public class VolData<T, V> : Data<T, V> where V : struct, IConvertible, IComparable, IFormattable
    {
        public double dValue;
        public bool bRRSent;
        public bool bIsEquity;

        public VolData(T oKey)
        {
            // The base constructor runs first, so the slot array already exists here.
            this[0] = oKey;
        }
    }

    /// <summary>
    /// Base class - implement all data passing structs from this class
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class Data<T, V> where V : struct, IConvertible, IComparable, IFormattable
    {
        public string sMarker;
        protected T[] PRI_oData;

        public Data()
        {
            try
            {
                // For an enum, GetFields returns the hidden value__ field plus one field per
                // member, so subtracting one gives one slot per member. An enum with three members
                // has 4 fields and gets 3 slots.
                PRI_oData = new T[(typeof(V)).GetFields().Length - 1];
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        public T this[int iLocation]
        {
            get
            {
                // Indexes at or past Length read as default(T), and writes to them are ignored.
                if (iLocation < PRI_oData.Length)
                {
                    return PRI_oData[iLocation];
                }
                return default(T);
            }
            set
            {
                if (iLocation < PRI_oData.Length)
                {
                    PRI_oData[iLocation] = value;
                }
            }
        }

        public int Length
        {
            get
            {
                return PRI_oData.Length;
            }
        }

        public T this[V oLocation]
        {
            // No need to check whether the values - Structs
            get
            {
                // The enum is converted to its numeric value, so members must be numbered from 0
                // upward to reach distinct slots. A member valued 5 in a three-member enum reads
                // default(T).
                return this[Convert.ToInt32(oLocation)];
            }
            set
            {
                this[Convert.ToInt32(oLocation)] = value;
            }
        }
    }

    /// <summary>
    /// Another version of the same class with generic Z also added
    /// This should be used if data of type Z also needs to be stored along with data in PRI_oData for backward compatibility
    /// Else the class info should be stored inside the struct
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <typeparam name="V"></typeparam>
    /// <typeparam name="Z"></typeparam>
    public class Data<T, V, Z> where V : struct, IConvertible, IComparable, IFormattable
    {
        /// <summary>
        /// Extra payload kept beside the slots.
        /// </summary>
        public Z oZ;
        protected T[] PRI_oData;

        public Data()
        {
            try
            {
                // Same sizing rule as Data<T, V>: one slot per member of V.
                PRI_oData = new T[(typeof(V)).GetFields().Length - 1];
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        public T this[int iLocation]
        {
            get
            {
                if (iLocation < PRI_oData.Length)
                {
                    return PRI_oData[iLocation];
                }
                return default(T);
            }
            set
            {
                if (iLocation < PRI_oData.Length)
                {
                    PRI_oData[iLocation] = value;
                }
            }
        }

        public int Length
        {
            get
            {
                return PRI_oData.Length;
            }
        }

        public T this[V oLocation]
        {
            // No need to check whether the values - Structs
            get
            {
                return this[Convert.ToInt32(oLocation)];
            }
            set
            {
                this[Convert.ToInt32(oLocation)] = value;
            }
        }
    }

    /// <summary>
    /// Class to store equity vol data/greek data.
    /// </summary>
    [Serializable]
    public class EquityOptData
    {
        private object[] PRI_oData;

        public EquityOptData()
        {
            try
            {
                // One slot per member of EquityOptPos.
                PRI_oData = new object[(typeof(EquityOptPos)).GetFields().Length - 1];
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        public object this[EquityOptPos oPos]
        {
            get
            {
                // The position is used directly as an array index, so it must be a member numbered
                // below the member count.
                return PRI_oData[(int)oPos];
            }
            set
            {
                PRI_oData[(int)oPos] = value;
            }
        }
    }
    /// <summary>
    /// Base of the object rows indexed by a ...Pos enum (StratData, SynData ...): the subclass
    /// sizes PRI_oData to its enum and indexes it by enum.
    /// </summary>
    [Serializable]
    public class Data
    {
        protected object[] PRI_oData;

        public object this[int iLocation]
        {
            get { return PRI_oData[iLocation]; }
            set { PRI_oData[iLocation] = value; }
        }
    }
}
