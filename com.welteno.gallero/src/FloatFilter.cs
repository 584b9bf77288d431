using System;
using System.Collections;

namespace com.welteno.gallero
{
    /// <summary>
    /// IntFilter's twin for decimal values: a value passes when it lies inside any of the ranges,
    /// bounds inclusive. The ranges are kept as given (serializable) and as parsed floats.
    /// </summary>
    [Serializable]
    public class FloatFilter : BaseFilter
    {
        ArrayList PRI_aCompareParams;

        /// <summary>
        /// Not serialized; rebuilt from PRI_aCompareParams on first use after deserialization.
        /// </summary>
        [NonSerialized]
        ArrayList PRI_aCompareParamsFloat;
        private int PRI_iPosition;

        public FloatFilter()
        {
            PRI_aCompareParams = new ArrayList();
            PRI_aCompareParamsFloat = new ArrayList();
        }

        public override ArrayList getCompareParams()
        {
            return PRI_aCompareParams;
        }

        public void Add(CompareValues oCv)
        {
            try
            {
                if (PRI_aCompareParamsFloat == null || PRI_aCompareParams.Count != PRI_aCompareParamsFloat.Count)
                {
                    SetFloatFilter();
                }
                PRI_aCompareParams.Add(oCv);
                PRI_aCompareParamsFloat.Add(CompareValuesFloat.Convert(oCv));
            }
            catch
            {
            }
        }

        public override void setPosition(int iPosition)
        {
            PRI_iPosition = iPosition;
        }

        public override int getPosition()
        {
            return PRI_iPosition;
        }

        void SetFloatFilter()
        {
            try
            {
                PRI_aCompareParamsFloat = new ArrayList();
                for (int i = 0; i < PRI_aCompareParams.Count; i++)
                {
                    PRI_aCompareParamsFloat.Add(CompareValuesFloat.Convert((CompareValues)PRI_aCompareParams[i]));
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Empty or non-numeric text never matches; a filter with no ranges lets every number
        /// through.
        /// </summary>
        public override bool compareContents(string sValue)
        {
            try
            {
                float fValue;
                if (MainFrame.IsEmpty(sValue) || !float.TryParse(sValue, out fValue))
                {
                    return false;
                }
                if (PRI_aCompareParamsFloat == null || PRI_aCompareParams.Count != PRI_aCompareParamsFloat.Count)
                {
                    SetFloatFilter();
                }
                bool bRet = true;
                for (int i = 0; i < PRI_aCompareParamsFloat.Count; i++)
                {
                    CompareValuesFloat oCompare = (CompareValuesFloat)PRI_aCompareParamsFloat[i];
                    if (fValue < oCompare.PUB_fValue1 || fValue > oCompare.PUB_fValue2)
                    {
                        bRet = false;
                    }
                    else
                    {
                        return true;
                    }
                }
                return bRet;
            }
            catch
            {
                return false;
            }
        }
    }
}
