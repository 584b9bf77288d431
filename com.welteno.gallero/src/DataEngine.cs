/*
 * Typed storage classes wrap the Data and DataString base arrays and size them with reflection
 * over a position type, whose values are cast to int to index the base indexer. AccData groups
 * active and inactive string maps. BaseFilter defines a filter contract whose defaults report no
 * position, no parameters and no match. IntFilter keeps a serialized list of CompareValues and a
 * parallel, non-serialized list of their CompareValuesInt conversions. It rebuilds the second list
 * whenever the two lengths differ, and uses it to test whether an integer string falls inside any
 * stored range.
 */
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;

namespace com.welteno.gallero
{
    /// <summary>
    /// Storage array to hold trading order information.
    /// </summary>
    [Serializable]
    public class StratData : Data
    {
        public StratData()
        {
            try
            {
                // When the position type is an enum, GetFields also returns the hidden value__
                // instance field, so subtracting one leaves exactly one slot per named member.
                PRI_oData = new object[typeof(StratDataPos).GetFields().Length - 1];
            }
            catch (Exception e)
            {
                // A reflection failure is logged rather than thrown, so construction still returns
                // an object.
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        /// <summary>
        /// The position's numeric value is the slot index, so reordering or renumbering the
        /// position members changes which slot each name reads.
        /// </summary>
        public object this[StratDataPos oLocation]
        {
            get { return base[(int)oLocation]; }    
            set { base[(int)oLocation] = value; }
        }
    }
    /// <summary>
    /// Storage array to hold Symbol Synchronization data.
    /// </summary>
    [Serializable]
    public class SynData : Data
    {
        public SynData()
        {
            try
            {
                PRI_oData = new object[typeof(SynDataPos).GetFields().Length - 1];
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        public object this[SynDataPos oLocation]
        {
            get { return base[(int)oLocation]; }
            set { base[(int)oLocation] = value; }
        }
    }
    /// <summary>
    /// Storage array to hold Market History data.
    /// </summary>
    [Serializable]
    public class MktHistoryData : Data
    {
        public MktHistoryData()
        {
            try
            {
                PRI_oData = new object[typeof(MktHistoryDataPos).GetFields().Length - 1];
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        public object this[MktHistoryDataPos oLocation]
        {
            get { return base[(int)oLocation]; }
            set { base[(int)oLocation] = value; }
        }
    }
    /// <summary>
    /// Storage array to hold DS to IB translation information.
    /// </summary>
    public class EtoBData : DataString
    {
        public EtoBData()
        {
            try
            {
                PRI_sData = new string[typeof(EtoBDataPos).GetFields().Length - 1];
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        public string this[EtoBDataPos oLocation]
        {
            get { return base[(int)oLocation]; }
            set { base[(int)oLocation] = value; }
        }
    }
    /// <summary>
    /// Storage array to hold Restricted words and action data.
    /// </summary>
    public class RestrictedData : DataString
    {
        public RestrictedData()
        {
            try
            {
                PRI_sData = new string[typeof(RestrictedDataPos).GetFields().Length - 1];
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        public string this[RestrictedDataPos oLocation]
        {
            get { return base[(int)oLocation]; }
            set { base[(int)oLocation] = value; }
        }
    }
    /// <summary>
    /// Storage array to hold Account data.
    /// </summary>
    public class AccData
    {
        /// <summary>
        /// Active and inactive entries live in separate maps keyed by string.
        /// </summary>
        public Dictionary<string, string> PUB_oActive = new Dictionary<string, string>();
        public Dictionary<string, string> PUB_oInActive = new Dictionary<string, string>();
    }
    [Serializable]
    public class BaseFilter
    {
        /// <summary>
        /// Base defaults: setPosition does nothing, getPosition returns -1, getCompareParams
        /// returns null and compareContents matches nothing.
        /// </summary>
        public virtual void setPosition(int iPosition)
        {
        }
        public virtual ArrayList getCompareParams()
        {
            return null;
        }
        public virtual int getPosition()
        {
            return -1;
        }
        public virtual bool compareContents(string sValue)
        {
            return false;
        }

    }
    [Serializable]
    public class IntFilter : BaseFilter
    {
        /// <summary>
        /// Source ranges; this list is serialized with the filter.
        /// </summary>
        ArrayList PRI_aCompareParams;

        /// <summary>
        /// Not serialized, so after deserialization this is null until Add or compareContents
        /// recreates it and the count check refills it.
        /// </summary>
        [NonSerialized]
        ArrayList PRI_aCompareParamsInt;
        private int PRI_iPosition;

        public IntFilter()
        {
            PRI_aCompareParams = new ArrayList();
            PRI_aCompareParamsInt = new ArrayList();
        }
        public override ArrayList getCompareParams()
        {
            return PRI_aCompareParams;
        }
        /// <summary>
        /// Any exception is swallowed silently; if Convert throws after the first Add, the lists
        /// differ in length and the next count check rebuilds the int list.
        /// </summary>
        public void Add(CompareValues oCv)
        {
            try
            {
                if (PRI_aCompareParamsInt == null)
                {
                    PRI_aCompareParamsInt = new ArrayList();
                }
                // A length mismatch means the int list is stale, for example empty after
                // deserialization, so it is rebuilt from the source list before appending.
                if (PRI_aCompareParams.Count != PRI_aCompareParamsInt.Count)
                {
                    // Something is wrong.  Fix it and just get it working.
                    SetIntFilter();
                }

                PRI_aCompareParams.Add(oCv);
                PRI_aCompareParamsInt.Add(CompareValuesInt.Convert(oCv));
            }
            catch
            {
            }
        }
        public override void setPosition(int iPosition)
        {
            PRI_iPosition = iPosition;
        }
        /// <summary>
        /// Rebuilds the int list from scratch, converting each source entry in order so index i in
        /// both lists refers to the same range. If a conversion throws, the error is logged and the
        /// list stays shorter, so the next count check triggers another rebuild.
        /// </summary>
        void SetIntFilter()
        {
            try
            {
                PRI_aCompareParamsInt.Clear();
                CompareValues oCv;
                for (int i = 0; i < PRI_aCompareParams.Count; i++)
                {
                    oCv = (CompareValues)PRI_aCompareParams[i];
                    PRI_aCompareParamsInt.Add(CompareValuesInt.Convert(oCv));
                }
                return;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        public override int getPosition()
        {
            return PRI_iPosition;
        }
        /// <summary>
        /// Empty or non-integer input never matches.
        /// </summary>
        public override bool compareContents(string sValue)
        {
            try
            {
                CompareValuesInt iCompare;
                bool ret = true;
                if (MainFrame.IsEmpty(sValue))
                {
                    return false;
                }
                if (!int.TryParse(sValue, out int value))
                {
                    return false;
                }
                if (PRI_aCompareParamsInt == null)
                {
                    PRI_aCompareParamsInt = new ArrayList();
                }
                if (PRI_aCompareParams.Count != PRI_aCompareParamsInt.Count)
                {
                    // Something is wrong.  Fix it and just get it working.
                    SetIntFilter();
                }
                // Ranges are inclusive and any single match wins. Example: with ranges 1–5 and
                // 10–20, the value 12 fails the first range, passes the second and returns true;
                // the value 7 fails both and returns false.
                for (int i = 0; i < PRI_aCompareParamsInt.Count; i++)
                {
                    iCompare = (CompareValuesInt)PRI_aCompareParamsInt[i];
                    if (value < iCompare.PUB_iValue1 || value > iCompare.PUB_iValue2)
                    {
                        ret = false;
                    }
                    else
                    {
                        ret = true;
                        break;
                    }
                }
                // With no ranges the loop never runs, so ret keeps its initial true and every
                // integer matches.
                return ret;
            }
            catch
            {
                // Any exception, such as an entry that fails the CompareValuesInt cast, counts as
                // no match.
                return false;
            }
        }
    }
}
