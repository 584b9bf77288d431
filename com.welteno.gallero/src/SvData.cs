using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace com.welteno.gallero
{
    #region Symbol Trade Station
    /// <summary>
    /// A reference class which holds the information relating to the symbols PUB_sExchange and PUB_sSymbol
    /// Used when a window opens to link the tick by tick display with the correct chart data based
    /// on these fields
    /// </summary>
    public class SymbolHashData
    {
        public string PUB_sExchange;
        public string PUB_sSymbol;

        /// <summary>
        /// Both fields start as null; nothing is set here.
        /// </summary>
        public  SymbolHashData()
        {
        }//End of Constructor
    }//End of Class SymbolHashData

    #endregion
    #region Application window
    /// <summary>
    /// Main worker class for the saveing of application information. This is the base class for
    /// all save data that will be stored.
    /// </summary>
    [Serializable]
    public abstract class SvData
    {
        #region Properties
        /// <summary>
        /// One slot per value in the save set, with the slot number taken from the matching
        /// position enum. Every derived constructor must assign this array before the indexer is
        /// used, or every access throws a null reference.
        /// </summary>
        protected object[] PRI_oData;
        #endregion
        #region Meta Itialization

        protected object this[int iLocation]
        {
            get
            {
                // Indexes at or past the array length read as null instead of throwing. A negative
                // index still throws, because only the upper bound is checked.
                if (iLocation < PRI_oData.Length)
                    return PRI_oData[iLocation];
                else
                    return null;
            }
            set
            {
                // A write to an index at or past the array length is dropped without any error, so
                // a value set on a slot the array does not hold is lost with no sign.
                if (iLocation < PRI_oData.Length)
                    PRI_oData[iLocation] = value;
            }
        }
        #endregion
    }//End of Class SvData

    /// <summary>
    /// A class deriving from SvData which will store all application information. Extra pair to
    /// SvWindowData
    /// </summary>
    [Serializable]
    public class SvAppData : SvData
    {
        #region Meta Initialization
        /// <summary>
        /// Setting the default values for all of the application data positions.
        /// </summary>
        public SvAppData()
        {
            // If anything here throws, the exception is only logged and the object is still handed
            // back, possibly with a null array or with some defaults unset.
            try
            {
                // The slot count is the number of public fields of the position enum minus one. An
                // enum's GetFields also returns the instance value__ field, so for an enum with 12
                // members GetFields gives 13 and the array gets 12 slots. This holds only while
                // the members run 0, 1, 2 and so on with no gaps; an explicit value at or above
                // the count lands outside the array and is dropped by the base indexer.
                PRI_oData = new object[typeof(SvAppDataPos).GetFields().Length - 1];

                this[SvAppDataPos.WindowModels] = null;
                this[SvAppDataPos.Preferences] = null;
                this[SvAppDataPos.Contracts] = null;
                this[SvAppDataPos.UnclosedWindows] = null;
                this[SvAppDataPos.Size] = System.Drawing.Size.Empty;
                this[SvAppDataPos.Location] = System.Drawing.Point.Empty;
                // The frame defaults to maximized, so an empty Size and Location are the normal
                // values for a first start.
                this[SvAppDataPos.WindowState] = FormWindowState.Maximized;
                this[SvAppDataPos.LaunchBarVisible] = true;
                this[SvAppDataPos.ClientRectangle] = System.Drawing.Size.Empty;
                this[SvAppDataPos.MaxWinTrackSize] = System.Drawing.Size.Empty;
                this[SvAppDataPos.RMSTemplates] = null;
                this[SvAppDataPos.Contrain] = true;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }//End of Constructor
        #endregion
        #region Meta Saving mechanism
        /// <summary>
        /// Used to set or retrieve the data in the save information for the application
        /// </summary>
        public object this[SvAppDataPos oLocation]
        {
            get
            {
                return base[(int)oLocation];
            }
            set
            {
                base[(int)oLocation] = value;
            }
        }
        #endregion
    }//End of Class SvAppData
    #endregion
    #region Windows window
    /// <summary>
    /// This class stores the main information for all extended data saves.
    /// </summary>
    [Serializable]
    public class SvWindowData : SvData
    {
        #region Meta Initialization

        /// <summary>
        /// Instantialting the class and setting all save information sets to their defaults.
        /// </summary>
        public SvWindowData()
        {
            try
            {
                // The slot count comes from the enum length when the object is built, so an
                // instance restored from an older save keeps its shorter array. GetNew brings such
                // an instance up to the current length.
                PRI_oData = new object[typeof(SvWindowDataPos).GetFields().Length - 1];

                this[SvWindowDataPos.Size] = Size.Empty;
                this[SvWindowDataPos.Position] = Point.Empty;
                this[SvWindowDataPos.WindowState] = FormWindowState.Normal;
                this[SvWindowDataPos.Text] = string.Empty;
                this[SvWindowDataPos.HScroll] = false;
                this[SvWindowDataPos.VScroll] = false;
                this[SvWindowDataPos.WindowType] = string.Empty;
                this[SvWindowDataPos.WndP] = null;
                this[SvWindowDataPos.ExtendedData] = null;
                this[SvWindowDataPos.Ownership] = null;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }//End of Constructor

        /// <summary>
        /// Function returns a new instance of SvWindowData containing the old SvWindowsData
        /// Uses the array we defined with the new values for new data
        /// </summary>
        /// <param name="oData"></param>
        /// <returns></returns>
        public static SvWindowData GetNew(SvWindowData oData)
        {
            // Widens a saved instance whose array is shorter than the current SvWindowDataPos
            // layout. Old slots keep their index, and new slots get the constructor defaults. For
            // example, a save holding 8 slots under a 10-member enum copies slots 0 to 7, and
            // slots 8 and 9 keep their defaults.
            try
            {
                // An array that is already the current length or longer is returned as it is, with
                // the same instance and no copy.
                if (oData.PRI_oData.Length < (typeof(SvWindowDataPos).GetFields().Length - 1))
                {
                    SvWindowData oNew = new SvWindowData();
                    // The copy relies on existing enum members never being reordered or removed,
                    // only added at the end. Otherwise old values land in the wrong slots.
                    for (int x = 0, y = oData.PRI_oData.Length; x < y; x++)
                        oNew.PRI_oData[x] = oData.PRI_oData[x];
                    return oNew;
                }
                // A null oData throws on the length check and is caught below, so the result is
                // null.
                return oData;

            }
            catch (Exception e)
            {
                // On failure the original instance is returned unchanged, so callers always get a
                // non-null result when oData is non-null.
                AppMain.PUB_oCommonFuns.addToLog(e);
                return oData;
            }
        }//End of function
        #endregion
        #region Meta Saving Mechanism
        /// <summary>
        /// Used to set or retrieve the data in the save information
        /// </summary>
        public object this[SvWindowDataPos oLocation]
        {
            get
            {
                return base[(int)oLocation];
            }
            set
            {
                base[(int)oLocation] = value;
            }
        }
        #endregion
    }//End of Class SvWindowData
    #endregion
    #region Orders & Algos window
    /// <summary>
    /// Saves the information related to the WindowOrders class. Used to store the internal data of
    /// the window when constructing a new WindowsOrders or closing one.
    /// </summary>
    [Serializable]
    public class SvAOData : SvData
    {
        #region Meta Initialization
        /// <summary>
        /// Sets the values and generates the internal storage object for the save set.
        /// </summary>
        public SvAOData()
        {
            try
            {
                PRI_oData = new object[typeof(SvAODataPos).GetFields().Length - 1];

                this[SvAODataPos.InstanceCount] = 0;
                this[SvAODataPos.WOGrid] = null;
                this[SvAODataPos.COGrid] = null;
                // Each instance gets its own filter lists, so windows do not share filter state.
                this[SvAODataPos.WOFilter] = new System.Collections.ArrayList();
                this[SvAODataPos.COFilter] = new System.Collections.ArrayList();
                this[SvAODataPos.TvWidth] = 100;
                this[SvAODataPos.TvVisible] = false;
                this[SvAODataPos.TreeText] = string.Empty;
                this[SvAODataPos.TreeTag] = null;
                this[SvAODataPos.WOHeight] = 200;
                this[SvAODataPos.WOVisible] = false;
                // The account filter default is " ALL" with a leading space. Code that compares
                // against it must match the string exactly.
                this[SvAODataPos.Account] = " ALL";
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }//End of Constructor
        #endregion
        #region Meta Saving mechanism
        /// <summary>
        /// Used to set or retrieve the save set information.
        /// </summary>
        public object this[SvAODataPos oLocation]
        {
            get
            {
                return base[(int)oLocation];
            }
            set
            {
                base[(int)oLocation] = value;
            }
        }
        #endregion
    }//End of Class SvAOData
    #endregion
    #region Positions & Fills window
    /// <summary>
    /// Saves the information related to the WindowPositions class. Used to store the internal data of
    /// the window when constructing a new WindowsPositions or closing one.
    /// </summary>
    [Serializable]
    public class SvPAData : SvData
    {
        #region Meta Initialization
        /// <summary>
        /// Sets the values and generates the internal storage object for the save set.
        /// </summary>
        public SvPAData()
        {
            try
            {
                PRI_oData = new object[typeof(SvPADataPos).GetFields().Length - 1];

                this[SvPADataPos.InstanceCount] = 0;
                this[SvPADataPos.PosGrid] = null;
                this[SvPADataPos.FillGrid] = null;
                this[SvPADataPos.PosFilter] = new System.Collections.ArrayList();
                this[SvPADataPos.FillFilter] = new System.Collections.ArrayList();
                this[SvPADataPos.TvWidth] = 100;
                this[SvPADataPos.TvVisible] = false;
                this[SvPADataPos.TreeText] = string.Empty;
                this[SvPADataPos.TreeTag] = null;
                this[SvPADataPos.PosHeight] = 200;
                this[SvPADataPos.FillVisible] = false;
                // This uses the same " ALL" account default as the orders window. Keep the leading
                // space the same in both places.
                this[SvPADataPos.Account] = " ALL";
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }//End of Constructor
        #endregion
        #region Meta Saving mechanism
        /// <summary>
        /// Used to set or retrieve the save set information.
        /// </summary>
        public object this[SvPADataPos oLocation]
        {
            get
            {
                return base[(int)oLocation];
            }
            set
            {
                base[(int)oLocation] = value;
            }
        }
        #endregion
    }//End of Class SvPAData
    #endregion
    #region Quotes & Books
    /// <summary>
    /// Saves the information related to the WindowQuotesBooks class.Used to store the internal data of
    /// the window when constructing a new WindowsQuotesBooks or closing one.
    /// </summary>
    [Serializable]
    public class SvQBData : SvData
    {        /// <summary>
         /// Sets the values and generates the internal storage object for the save set.
         /// </summary>
        #region Meta Initialization
        public SvQBData()
        {
            try
            {
                PRI_oData = new object[typeof(SvQBDataPos).GetFields().Length - 1];

                this[SvQBDataPos.InstanceCount] = 0;
                this[SvQBDataPos.QBGrid] = null;
                this[SvQBDataPos.TvWidth] = 100;
                this[SvQBDataPos.TvVisible] = false;
                this[SvQBDataPos.TreeText] = string.Empty;
                this[SvQBDataPos.TreeTag] = null;
                this[SvQBDataPos.Spinner] = 0;
                // This uses the same " ALL" account default with a leading space.
                this[SvQBDataPos.Account] = " ALL";
                this[SvQBDataPos.Contracts] = null;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }//End of Constructor
        #endregion
        #region Meta Saving mechanism
        /// <summary>
        /// Used to set or retrieve the save set information.
        /// </summary>
        public object this[SvQBDataPos oLocation]
        {
            get
            {
                return base[(int)oLocation];
            }
            set
            {
                base[(int)oLocation] = value;
            }
        }
        #endregion
    }//End of Class SvQBData
    #endregion
    #region Risk Management System window
    /// <summary>
    /// Saves the information related to the WindowRMS class.Used to store the internal data of
    /// the window when constructing a new WindowsRMS or closing one.
    /// </summary>
    [Serializable]
    public class SvRMSData : SvData
    {
        #region Meta Initialization
        /// <summary>
        /// Sets the values and generates the internal storage object for the save set.
        /// </summary>
        public SvRMSData()
        {
            try
            {
                PRI_oData = new object[typeof(SvRMSDataPos).GetFields().Length - 1];

                this[SvRMSDataPos.InstanceCount] = 0;
                this[SvRMSDataPos.RMSGrid] = null;
                this[SvRMSDataPos.DetailGridCols] = null;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }//End of Constructor
        #endregion
        #region Meta Saving mechanism
        /// <summary>
        /// Used to set or retrieve the save set information.
        /// </summary>
        public object this[SvRMSDataPos oLocation]
        {
            get
            {
                return base[(int)oLocation];
            }
            set
            {
                base[(int)oLocation] = value;
            }
        }
        #endregion
    }//End of Class SvRMSData
    #endregion
    #region Order Book window
    /// <summary>
    /// Saves the information related to the WindowOrderBook class.Used to store the internal data of
    /// the window when constructing a new WindowOrderBook or closing one.
    /// </summary>
    [Serializable]
    public class SvOBData : SvData
    {
        #region Meta Initialization
        /// <summary>
        /// Sets the values and generates the internal storage object for the save set.
        /// </summary>
        public SvOBData()
        {
            try
            {
                PRI_oData = new object[typeof(SvOBDataPos).GetFields().Length - 1];

                this[SvOBDataPos.InstanceCount] = 0;
                this[SvOBDataPos.OBGrid] = null;
                this[SvOBDataPos.Symbol] = string.Empty;
                this[SvOBDataPos.Token] = string.Empty;
                this[SvOBDataPos.Exchange] = string.Empty;
                this[SvOBDataPos.Expiry] = string.Empty;
                // Unlike the other windows, the order book defaults its account to an empty
                // string, not " ALL".
                this[SvOBDataPos.Account] = string.Empty;
                this[SvOBDataPos.ToolTipText] = string.Empty;
                this[SvOBDataPos.LimitRadio] = false;
                this[SvOBDataPos.MarketRadio] = false;
                this[SvOBDataPos.OrderSize] = 0;
                this[SvOBDataPos.Session] = false;
                this[SvOBDataPos.Time] = false;
                this[SvOBDataPos.ButtonValues] = null;
                this[SvOBDataPos.QBarGrid] = null;
                this[SvOBDataPos.QBarHeight] = 0;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }//End of Constructor
        #endregion
        #region Meta Saving mechanism
        /// <summary>
        /// Used to set or retrieve the data set in the save information
        /// </summary>
        public object this[SvOBDataPos oLocation]
        {
            get
            {
                return base[(int)oLocation];
            }
            set
            {
                base[(int)oLocation] = value;
            }
        }
        #endregion
    }//End of Class SvOBData
    #endregion
    #region FCM Dash Window
    [Serializable]
    public class SvFCMDashData : SvData
    {
        #region Meta Initialization
        /// <summary>
        /// Sets the values and generates the internal storage object for the save set.
        /// </summary>
        public SvFCMDashData()
        {
            try
            {
                PRI_oData = new object[typeof(SvFCMDashDataPos).GetFields().Length - 1];

                this[SvFCMDashDataPos.InstanceCount] = 0;
                this[SvFCMDashDataPos.Grid] = null;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }//End of Constructor
        #endregion
        #region Meta Saving mechanism
        /// <summary>
        /// Used to set or retrieve the data set in the save information
        /// </summary>
        public object this[SvFCMDashDataPos oLocation]
        {
            get
            {
                return base[(int)oLocation];
            }
            set
            {
                base[(int)oLocation] = value;
            }
        }
        #endregion
    }//End of Class SvFCMDashData
    #endregion
    #region Symbol Dash Window
    /// <summary>
    /// Saves the information related to the WindowSymbolDash class.Used to store the internal data of
    /// the window when constructing a new WindowSymbolDash or closing one.
    /// </summary>
    [Serializable]
    public class SvIBDashData : SvData
    {
        #region Meta Initialization
        public SvIBDashData()
        {
            try
            {
                PRI_oData = new object[typeof(SvIBDashDataPos).GetFields().Length - 1];

                this[SvIBDashDataPos.InstanceCount] = 0;
                this[SvIBDashDataPos.Grid] = null;
                this[SvIBDashDataPos.IB] = null;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }//End of Constructor
        #endregion
        #region Meta Saving mechanism
        /// <summary>
        /// Used to set or retrieve the data set in the save information
        /// </summary>
        public object this[SvIBDashDataPos oLocation]
        {
            get
            {
                return base[(int)oLocation];
            }
            set
            {
                base[(int)oLocation] = value;
            }
        }
        #endregion
    }//End of Class SvIBDashData
    #endregion
    #region Account Dash window
    [Serializable]
    public class SvSymbolDashData : SvData
    {
        #region Meta Initialization
        /// <summary>
        /// Sets the values and generates the internal storage object for the save set.
        /// </summary>
        public SvSymbolDashData()
        {
            try
            {
                PRI_oData = new object[typeof(SvSymbolDashDataPos).GetFields().Length - 1];

                this[SvSymbolDashDataPos.InstanceCount] = 0;
                this[SvSymbolDashDataPos.Grid] = null;
                this[SvSymbolDashDataPos.IB] = null;
                this[SvSymbolDashDataPos.AccountKey] = null;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }//End of Constructor
        #endregion
        #region Meta Saving mechanism
        /// <summary>
        /// Used to set or retrieve the data set in the save information
        /// </summary>
        public object this[SvSymbolDashDataPos oLocation]
        {
            get
            {
                return base[(int)oLocation];
            }
            set
            {
                base[(int)oLocation] = value;
            }
        }

        #endregion
    }//end of SvSymbolDashData
    #endregion
    #region Edit Risk Param Window
    [Serializable]
    public class SvEditRiskParamData : SvData
    {
        #region Meta Initialization
        /// <summary>
        /// Sets the values and generates the internal storage object for the save set.
        /// </summary>
        public SvEditRiskParamData()
        {
            try
            {
                // The sizing follows the same enum-field-count-minus-one rule as the other save
                // sets.
                PRI_oData = new object[typeof(SvEditRiskParamDataPos).GetFields().Length - 1];

                this[SvEditRiskParamDataPos.InstanceCount] = 0;
                this[SvEditRiskParamDataPos.AccountGrid] = null;
                this[SvEditRiskParamDataPos.IB] = null;
                this[SvEditRiskParamDataPos.AccountKey] = null;

            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }//End of Constructor
        #endregion
        #region Meta Saving mechanism
        /// <summary>
        /// Used to set or retrieve the data set in the save information
        /// </summary>
        public object this[SvEditRiskParamDataPos oLocation]
        {
            get
            {
                return base[(int)oLocation];
            }
            set
            {
                base[(int)oLocation] = value;
            }
        }
        #endregion
    }//end of SvEditRiskParamData
    #endregion
    #region Order Book Settings window
    /// <summary>
    /// Saves the information related to the WindowOrderBookPref class.Used to store the internal data of
    /// the window when constructing a new WindowOrderBookPref or closing one.
    /// </summary>
    [Serializable]
    public class SvOpBData : SvData
    {
        #region Meta Initialization
        /// <summary>
        /// Sets the values and generates the internal storage object for the save set.
        /// </summary>
        public SvOpBData()
        {
            try
            {
                // No defaults are set, so every slot starts as null. Readers must cope with null
                // for any position.
                PRI_oData = new object[typeof(SvOpBDataPos).GetFields().Length - 1];
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }//End of Constructor
        #endregion
        #region Meta Saving mechanism
        /// <summary>
        /// Used to set or retrieve the data in the save information 
        /// </summary>
        public object this[SvOpBDataPos oLocation]
        {
            get
            {
                return base[(int)oLocation];
            }
            set
            {
                base[(int)oLocation] = value;
            }
        }
        #endregion
    }//End of Class SvOpBData
    #endregion
    #region Symbol Bar window
    /// <summary>
    /// Saves the information related to the WindowSymbolBar class.Used to store the internal data of
    /// the window when constructing a new WindowSymbolBar or closing one.
    /// </summary>
    [Serializable]
    public class SvSBData : SvData
    {
        #region Meta Initialization
        /// <summary>
        /// Sets the values and generates the internal storage object for the save set.
        /// </summary>
        public SvSBData()
        {
            try
            {
                // No defaults are set, so every slot reads as null until it is assigned.
                PRI_oData = new object[typeof(SvSBDataPos).GetFields().Length - 1];
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }//End of Constructor
        #endregion
        #region Meta Saving mechanism
        /// <summary>
        /// Used to set or retrieve the values in the save information set.
        /// </summary>
        public object this[SvSBDataPos oLocation]
        {
            get
            {
                return base[(int)oLocation];
            }
            set
            {
                base[(int)oLocation] = value;
            }
        }
        #endregion
    }//End of Class SvSBData
    #endregion
    #region Synthetic Order
    /// <summary>
    /// Saves the information related to the WindowsSynthetic class.Used to store the internal data of
    /// the window when constructing a new WindowsSynthetic or closing one.
    /// </summary>
    [Serializable]
    public class SvSynData : SvData
    {
        #region Meta Initialization
        /// <summary>
        /// Sets the values and generates the internal storage object for the save set.
        /// </summary>
        public SvSynData()
        {
            try
            {
                // No defaults are set, so every slot reads as null until it is assigned.
                PRI_oData = new object[typeof(SvSynDataPos).GetFields().Length - 1];
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }//End of Constructor
        #endregion
        #region Meta Saving mechanism
        /// <summary>
        /// Used to set or retrieve the values in the save information set.
        /// </summary>
        public object this[SvSynDataPos oLocation]
        {
            get
            {
                return base[(int)oLocation];
            }
            set
            {
                base[(int)oLocation] = value;
            }
        }
        #endregion
    }//End of Class SvSynData
    #endregion
    #region RMS Template
    /// <summary>
    /// Saves all of the application information for each template used in the RMS window. Each instance of this
    /// is a template in the RMS system.
    /// </summary>
    [Serializable]
    public class SvRMSTemplateData : SvData
    {
        #region Meta Initialization
        /// <summary>
        /// Sets all of the save set information default settings.
        /// </summary>
        public SvRMSTemplateData()
        {
            try
            {
                PRI_oData = new object[typeof(SvRMSTemplateDataPos).GetFields().Length - 1];

                this[SvRMSTemplateDataPos.Matrix] = null;
                this[SvRMSTemplateDataPos.Name] = string.Empty;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }//End of Constructor
        #endregion
        #region Meta Saving mechanism
        /// <summary>
        /// Used to set or retrieve the save set information
        /// </summary>
        public object this[SvRMSTemplateDataPos oLocation]
        {
            get
            {
                return base[(int)oLocation];
            }
            set
            {
                base[(int)oLocation] = value;
            }
        }
        #endregion
    }//End of Class SvRMSTemplateData
    #endregion
    #region Trade History
    /// <summary>
    /// Saves the information related to the WindowTradeHist class. Used to store the internal data of
    /// the window when constructing a new WindowTradeHist or closing one.
    /// </summary>
    [Serializable]
    public class SvTradeHistoryData : SvData
    {
        #region Meta Initialization
        /// <summary>
        /// Sets the values and generates the internal storage object for the save set.
        /// </summary>
        public SvTradeHistoryData()
        {
            try
            {
                // No defaults are set, so every slot reads as null until it is assigned.
                PRI_oData = new object[typeof(SvTradeHistoryDataPos).GetFields().Length - 1];
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }//End of Constructor
        #endregion
        #region Meta Saving mechanism
        /// <summary>
        /// Used to set or retrieve the data in the save information.
        /// </summary>
        public object this[SvTradeHistoryDataPos oLocation]
        {
            get
            {
                return base[(int)oLocation];
            }
            set
            {
                base[(int)oLocation] = value;
            }
        }
        #endregion
    }//End of SvTradeHistoryData
    #endregion
    #region Common Window
    [Serializable]
    public class SvCommonWindowData : SvData
    {
        #region Meta Initilizaation
        /// <summary>
        /// Sets the values and generates the internal storage object for the save set.
        /// </summary>
        public SvCommonWindowData()
        {
            try
            {
                // The sizing follows the same enum-field-count-minus-one rule as the other save
                // sets.
                PRI_oData = new object[typeof(SvCommonWindowPos).GetFields().Length - 1];

                this[SvCommonWindowPos.InstanceCount] = 0;
                this[SvCommonWindowPos.Grid] = null;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        #endregion
        #region Meta Saving mechanism
        /// <summary>
        /// Used to set or retrieve the data in the save information.
        /// </summary>
        public object this[SvCommonWindowPos oLocation]
        {
            get
            {
                return base[(int)oLocation];
            }
            set
            {
                base[(int)oLocation] = value;
            }
        }
        #endregion
    }
    #endregion
    [Serializable]
    public class SvSymbolData : SvData
    {
        #region Meta Initialization
        public SvSymbolData()
        {
            try
            {
                PRI_oData = new object[typeof(SvSymbolDataPos).GetFields().Length - 1];

                this[SvSymbolDataPos.TextRow] = false;
                this[SvSymbolDataPos.Contract] = null;
                this[SvSymbolDataPos.Product] = null;
                this[SvSymbolDataPos.Exchange] = null;
                this[SvSymbolDataPos.Token] = null;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        #endregion
        #region Meta Recording mechanism
        /// <summary>
        /// This indexer maps the enum positions onto the shared array, with the same silent
        /// handling of out-of-range positions as the base.
        /// </summary>
        public object this[SvSymbolDataPos oLocation]
        {
            get
            {
                return base[(int)oLocation];
            }
            set
            {
                base[(int)oLocation] = value;
            }
        }
        #endregion
    }
    #region Common Grid data saving mechanism
    /// <summary>
    /// Saves the information related to the RMSStyleGrid driven Grid class.Used to store the internal data of
    /// the window when constructing a new RMSStyleGrid driven Grid or closing one.
    /// Base class providing profile persistance for all RMSStyleGrid windoe subclasses.
    /// </summary>
    [Serializable]
    public class SvGridData : SvData
    {
        #region Meta Initialization
        /// <summary>
        /// Sets all of the save set information default settings.
        /// </summary>
        public SvGridData()
        {
            try
            {
                PRI_oData = new object[typeof(SvGridDataPos).GetFields().Length - 1];

                this[SvGridDataPos.Columns] = null;
                // The default font is read from the main frame when the object is built. If the
                // frame does not exist yet, this throws, the exception is only logged, and the
                // remaining defaults below are skipped.
                this[SvGridDataPos.Font] = AppMain.PUB_oMainFrame.Font;
                this[SvGridDataPos.ForeColor] = Color.Black;
                this[SvGridDataPos.BackColor] = Color.White;
                this[SvGridDataPos.HeaderHeight] = 18;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }//End of Constructor
        #endregion
        #region Meta Saving mechanism
        /// <summary>
        /// Used to set or retrieve the save set information
        /// </summary>
        public object this[SvGridDataPos oLocation]
        {
            get
            {
                return base[(int)oLocation];
            }
            set
            {
                base[(int)oLocation] = value;
            }
        }
        #endregion
    }//End of Class SvGridData
    #endregion
    #region Column data saving mechanism
    /// <summary>
    /// Saves the information related to the ExtendedGridColumn driven Column class.Used to store the internal data of
    /// the window when constructing a new ExtendedGridColumn driven Column or closing one.
    /// Base class providing profile persistance for all gridwindow windoe subclasses columns
    /// </summary>
    [Serializable]
    public class SvColumnData : SvData
    {
        #region Meta Initialization
        /// <summary>
        /// Sets all of the save set information default settings.
        /// </summary>
        public SvColumnData()
        {
            try
            {
                PRI_oData = new object[typeof(SvColumnDataPos).GetFields().Length - 1];

                this[SvColumnDataPos.FieldName] = string.Empty;
                this[SvColumnDataPos.Width] = 0;
                this[SvColumnDataPos.VisibleIndex] = 0;
                this[SvColumnDataPos.Visible] = false;
                // The column alignment is stored as a plain integer rather than an enum value.
                this[SvColumnDataPos.HorAlignment] = 2;
                this[SvColumnDataPos.Tag] = null;
                // The comparer is stored as a full type name rather than an instance, so the saved
                // set holds only a string.
                this[SvColumnDataPos.DataComparer] = new CompareString().GetType().FullName;
                this[SvColumnDataPos.SortDirection] = 0;
                this[SvColumnDataPos.Title] = null;
                this[SvColumnDataPos.Sortable] = true;
                this[SvColumnDataPos.DefaultVisibility] = true;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }//End of Constructor
        #endregion
        #region Meta Saving mechanism
        /// <summary>
        /// Used to set or retrieve the data in the save information.
        /// </summary>
        public object this[SvColumnDataPos oLocation]
        {
            get
            {
                return base[(int)oLocation];
            }
            set
            {
                base[(int)oLocation] = value;
            }
        }
        #endregion
    }//End of Class SvColumnData
    #endregion
    #region Time Bar Window
    /// <summary>
    /// Saves the information related to the WindowTimeBar class.Used to store the internal data of
    /// the window when constructing a new WindowTimeBar or closing one.
    /// </summary>
    [Serializable]
    public class SvTimeBarData : SvData
    {
        #region Meta Initialization
        /// <summary>
        /// Sets the values and generates the internal storage object for the save set.
        /// </summary>
        public SvTimeBarData()
        {
            try
            {
                PRI_oData = new object[typeof(SvTimeBarDataPos).GetFields().Length - 1];

                this[SvTimeBarDataPos.InstanceCount] = 0;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }//End of Constructor
        #endregion
        #region Meta saving mechanism
        /// <summary>
        /// Used to set or retrieve the values in the save information set.
        /// </summary>
        public object this[SvTimeBarDataPos oLocation]
        {
            get
            {
                return base[(int)oLocation];
            }
            set
            {
                base[(int)oLocation] = value;
            }
        }
        #endregion
    }//End of Class SvTimeBarData
    #endregion
    #region Drip Window
    /// <summary>
    /// Saves the information related to the WindowDripReport class.Used to store the internal data of
    /// the window when constructing a new WindowDripReport or closing one.
    /// </summary>
    [Serializable]
    public class SvDripData : SvData
    {
        #region Meta Initialization
        /// <summary>
        /// Sets the values and generates the internal storage object for the save set.
        /// </summary>
        public SvDripData()
        {
            try
            {
                PRI_oData = new object[typeof(SvDripDataPos).GetFields().Length - 1];

                this[SvDripDataPos.InstanceCount] = 0;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }//End of Constructor
        #endregion
        #region Meta Saving mechanism
        /// <summary>
        /// Used to set or retrieve the values in the save information set
        /// </summary>
        public object this[SvDripDataPos oLocation]
        {
            get
            {
                return base[(int)oLocation];
            }
            set
            {
                base[(int)oLocation] = value;
            }
        }
        #endregion
    }//End of Class SvDripData
    #endregion
    #region Public Order Save Data
    /// <summary>
    /// This Data Class maintains transactional data.
    /// </summary>
    [Serializable]
    public class SvPOData : SvData
    {
        #region Meta Initialization
        public SvPOData()
        {
            try
            {
                // Building the storage is split out so the array constructor can fall back to it
                // when given null.
                InitData();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        private void InitData()
        {
            try
            {
                PRI_oData = new object[typeof(SvPODataPos).GetFields().Length - 1];
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Wraps an existing array without copying it, so changes through this object are seen by
        /// the caller's array. The array length is not checked, so values whose positions fall
        /// beyond a short array read as null and are lost on write.
        /// </summary>
        public SvPOData(object[] oData)
        {
            try
            {
                // A null array gets fresh empty storage sized from SvPODataPos.
                if (oData == null)
                {
                    InitData();
                    return;
                }
                PRI_oData = oData;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Returns the live internal array, not a copy. Changing it changes this object.
        /// </summary>
        public object[] GetData()
        {
            try
            {
                return PRI_oData;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return null;
            }
        }
        #endregion
        #region Meta Recording mechanism
        /// <summary>
        /// This indexer maps the enum positions onto the shared array, with the same silent
        /// handling of out-of-range positions as the base.
        /// </summary>
        public object this[SvPODataPos oLocation]
        {
            get
            {
                return base[(int)oLocation];
            }
            set
            {
                base[(int)oLocation] = value;
            }
        }
        #endregion
    }//End of Class SvPOData
    #endregion


}//End of namespace
