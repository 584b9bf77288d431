/*
 * Holds market data for one symbol and exchange in a string slot array indexed by
 * MarketDataPositions constants, plus volume scaling values and caches. SetVolParams parses a
 * display code of the form "a.b" into a multiplier of 10^a, a precision of b and an increment of
 * 10^-b. IsFake compares REAL_EXCHANGE and REAL_SYMBOL with EXCHANGE and SYMBOL once, caches the
 * answer, and the Real* properties use it to choose which slots to read. Because the answer is
 * cached, the real and regular exchange and symbol slots must be filled before IsFake or any Real*
 * property is first used.
 */
using System;
using System.Timers;
using System.Windows.Forms;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Xceed.Grid;
using Xceed.Grid.Editors;
using Xceed.Grid.DataCards;

using com.prideren.omne;

using System.Reflection;
using Microsoft.VisualBasic.FileIO;
using System.Runtime.Serialization.Formatters.Binary;
using static System.Net.WebRequestMethods;
using Microsoft.Office.Interop.Excel;
using System.Diagnostics.Eventing.Reader;

namespace com.welteno.gallero
{
    /// <summary>
    /// Base object that stores MARKET DATA for a specific symbol & exchange combination
    /// </summary>
    [Serializable]
    public class MarketRecord : BaseRecord
    {
        #region FIELD NAMES
        /// <summary>
        /// Slots the market data watcher fills beyond the field map (see MarketDataPositions).
        /// </summary>
        public enum fld
        {
            /// <summary>
            /// Each member's value is a MarketDataPositions index, so an int cast of a member
            /// passed to Get reads that slot; names and slots differ, e.g. PRD_NAME reads
            /// MIN_LOT_SIZE and TRD_TIME reads EXPIRY_TIME.
            /// </summary>
            EXP_MONTH = MarketDataPositions.EXPIRY_DATE,
            TOKEN = MarketDataPositions.TOKEN,
            EXP_DATE = MarketDataPositions.EXPIRY_DATE_ORG,
            TRD_TIME = MarketDataPositions.EXPIRY_TIME,
            PRD_NAME = MarketDataPositions.MIN_LOT_SIZE,
            SETTLEMENT = MarketDataPositions.SETTLEMENT_DATE,
            MATL_CYCLE = MarketDataPositions.TICK_CHANGE,
            LEAN_PRICE = MarketDataPositions.LEAN_PRICE,
            EXP_DATE_VER = MarketDataPositions.EXPIRY_DATE2
        }

        /// <summary>
        /// FID.PRODUCT_SYMBOL and IConstants.SYMBOL are the same index, so either class reads the
        /// same slot.
        /// </summary>
        public static class FID
        {
            public const int EXCHANGE = MarketDataPositions.EXCHANGE;
            public const int PRODUCT_SYMBOL = MarketDataPositions.SYMBOL;
        }

        public static class IConstants
        {
            public const int EXCHANGE = MarketDataPositions.EXCHANGE;
            public const int SYMBOL = MarketDataPositions.SYMBOL;
            public const int TOKEN = MarketDataPositions.TOKEN;
        }

        /// <summary>
        /// Column indexes for expiry, description and long description, mapped onto the
        /// EXPIRY_DATE, PRODUCT_CODE and SYMBOL_NAME slots.
        /// </summary>
        public const int CI_EXPIRY = MarketDataPositions.EXPIRY_DATE;
        public const int CI_DESCRIPTION = MarketDataPositions.PRODUCT_CODE;
        public const int CI_LONGDESCRIPTION = MarketDataPositions.SYMBOL_NAME;
        #endregion

        #region PRIVATE MEMBERS
        /// <summary>
        /// Neutral defaults (multiplier 1, increment 1, precision 0) apply until SetVolParams
        /// parses a code.
        /// </summary>
        private decimal PRI_mVolMultiplier = decimal.One;
        private decimal PRI_mVolIncrement = decimal.One;
        /// <summary>
        /// Stays null until SetQDigits is called, letting callers tell "not set" from 0 digits.
        /// </summary>
        private int? PRI_iQDigits = null;
        private int PRI_iVolPrecision = 0;
        private bool PRI_bLoadedRefData = false;
        /// <summary>
        /// Null means not yet evaluated; IsFake fills it on its first successful run.
        /// </summary>
        private bool? PRI_bFake = null;
        public Dictionary<String, String> PUB_oPrices = new Dictionary<string, string>();
        public Dictionary<String, String> PUB_oNetChange = new Dictionary<string, string>();
        /// <summary>
        /// Starts null, unlike the two dictionaries above, so it must be created before use.
        /// </summary>
        public Dictionary<String, String> PUB_oQPlus1 = null;
        public bool PUB_bUpdate = false, PUB_bOptUpdate = false;
        #endregion

        #region PUBLIC MEMBERS

        /// <summary>
        /// Constructor for creating a welteno market object
        /// </summary>
        /// <returns>none</returns>
        public MarketRecord()
        {
            try
            {
                // One slot per public field of MarketDataPositions, so each constant indexes its
                // own slot; Init runs after the array exists.
                PRO_sData = new String[typeof(MarketDataPositions).GetFields().Length];
                this.Init();
            }
            catch (Exception exc) { AppMain.PUB_oCommonFuns.addToLog(exc); }
        }
        
        /// <summary>
        /// RealSymbol - The symbol used internally and by Welteno.
        /// </summary>
        public String RealSymbol
        {
            get
            {
                return this.IsFake() ? this.Get(MarketDataPositions.REAL_SYMBOL) : this.Get(MarketDataPositions.SYMBOL);
            }
        }
        
        /// <summary>
        /// RealExchange - The exchange used internally.
        /// </summary>
        public String RealExchange
        {
            get
            {
                return this.IsFake() ? this.Get(MarketDataPositions.REAL_EXCHANGE) : this.Get(MarketDataPositions.EXCHANGE);
            }
        }
        
        /// <summary>
        /// RealToken - The token used internally.
        /// </summary>
        public String RealToken
        {
            get
            {
                // Reading this on a fake record relies on IsFake having filled REAL_TOKEN, which
                // happens on its first evaluation, here in the same call.
                return this.IsFake() ? this.Get(MarketDataPositions.REAL_TOKEN) : this.Get(MarketDataPositions.TOKEN);
            }
        }
        
        /// <summary>
        /// SetQDigits - Quote digits
        /// </summary>
        public void SetQDigits(int iDigits)
        {
            try
            {
                this.PRI_iQDigits = iDigits;
            }
            catch (Exception exc) { AppMain.PUB_oCommonFuns.addToLog(exc); }
        }
        
        /// <summary>
        /// QDigits - quote digits, null until set
        /// </summary>
        public int? QDigits
        {
            get
            {
                return this.PRI_iQDigits;
            }
        }
        
        /// <summary>
        /// VolMultiplier - factor applied to volume fields
        /// </summary>
        public decimal VolMultiplier
        {
            get
            {
                return this.PRI_mVolMultiplier;
            }
        }
        
        /// <summary>
        /// VolIncrement - smallest volume step
        /// </summary>
        public decimal VolIncrement
        {
            get
            {
                return this.PRI_mVolIncrement;
            }
        }
        
        /// <summary>
        /// VolPrecision - decimal places of volume fields
        /// </summary>
        public int VolPrecision
        {
            get
            {
                return this.PRI_iVolPrecision;
            }
        }

        /// <summary>
        /// LoadedRefData - returns true if reference data has been loaded
        /// </summary>
        public bool LoadedRefData
        {
            get
            {
                return this.PRI_bLoadedRefData;
            }
            set
            {
                this.PRI_bLoadedRefData = value;
            }
        }
        
        /// <summary>
        /// SetVolParams - sets the global prive & vol positions to multiply volume fields as required.
        /// </summary>
        public void SetVolParams(String sVolDisplayCode)
        {
            try
            {
                // An empty code leaves both the stored code and the volume values unchanged.
                if (MainFrame.IsEmpty(sVolDisplayCode)) return;
                this.Set(MarketDataPositions.VOL_DISP_CODE, sVolDisplayCode);
                // "2.3" gives multiplier 100, precision 3 and increment 0.001; "3" sets only the
                // multiplier to 1000; ".2" sets only precision 2; with "1.2.3", "3" is taken as
                // the end part.
                String[] sSplit = sVolDisplayCode.Split(new Char[] { '.' });
                String sStart = sSplit[0];
                String sEnd = String.Empty;

                if (sSplit.Length >= 2)
                {
                    sEnd = sSplit[sSplit.Length - 1];
                }
                
                if (sStart.Length > 0)
                {
                    // Math.Pow returns a double, which is cast to decimal.
                    this.PRI_mVolMultiplier = (decimal)Math.Pow(10, Convert.ToInt32(sStart));
                }
                if (sEnd.Length > 0)
                {
                    this.PRI_iVolPrecision = Convert.ToInt32(sEnd);
                    this.PRI_mVolIncrement = (decimal)Math.Pow(10, -this.PRI_iVolPrecision);
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Returns TRUE if the record was a faked token
        /// </summary>
        /// <returns></returns>
        public bool IsFake()
        {
            try
            {
                // Cached results are returned at once, so later edits to the real or regular slots
                // have no effect.
                if (this.PRI_bFake != null) return Convert.ToBoolean(this.PRI_bFake);

                String sTrueExchange = this.Get(MarketDataPositions.REAL_EXCHANGE);
                String sTrueSymbol = this.Get(MarketDataPositions.REAL_SYMBOL);
                // If either real slot is empty, the record is treated as not fake.
                if (!sTrueExchange.Equals(String.Empty) && !sTrueSymbol.Equals(String.Empty))
                {
                    // A difference in either exchange or symbol marks the record as fake, and a
                    // token built from the real exchange and symbol is stored for RealToken.
                    if (!sTrueExchange.Equals(this.Get(MarketDataPositions.EXCHANGE)) || !sTrueSymbol.Equals(this.Get(MarketDataPositions.SYMBOL)))
                    {
                        this.Set(MarketDataPositions.REAL_TOKEN, AppMain.generateToken(sTrueExchange, sTrueSymbol));
                        this.PRI_bFake = true;
                        return true;
                    }
                }
                this.PRI_bFake = false;
                return false;
            }
            catch { return false; }
        }
        #endregion
    }
}
