/*
 * Serializable tag that describes either an order, with its key, order type and completion flag,
 * or a position, with its key, position type, market token and account key, depending on the
 * constructor used.
 */
using System;
using AppMain = com.welteno.gallero.AppMain;

namespace com.welteno.gallero
{
    /// <summary>
    /// Binary serialization also requires every field type, including OrderType and PositionType,
    /// to be serializable.
    /// </summary>
    [Serializable]
    public class TagValue
    {
        public object PUB_oKey;
        public string PUB_sMarketToken;
        public string PUB_sAccountKey;
        public OrderType PUB_oOrderType;
        public PositionType PUB_oPosType;
        public Boolean PUB_bCompleted;
        /// <summary>
        /// Neither constructor sets this flag, so it stays false until assigned.
        /// </summary>
        public Boolean PUB_bToFront;

        /// <summary>
        /// Leaves the position type, market token and account key at their defaults.
        /// </summary>
        public TagValue(object oKey, OrderType oOrderType, Boolean bCompleted) 
        {
            try
            {
                this.PUB_oKey       = oKey;
                this.PUB_oOrderType = oOrderType;
                this.PUB_bCompleted = bCompleted;
            }
            catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }

        /// <summary>
        /// Leaves the order type at its default and PUB_bCompleted false.
        /// </summary>
        public TagValue(object oKey, PositionType oPosType, string sMarketToken, string sAccKey)
        {
            try
            {
                this.PUB_oKey = oKey;
                this.PUB_oPosType = oPosType;
                this.PUB_sMarketToken = sMarketToken;
                this.PUB_sAccountKey = sAccKey;
            }
            catch (Exception e) { AppMain.PUB_oCommonFuns.addToLog(e); }
        }
    }
}
