using System;

namespace com.welteno.gallero
{
    /// <summary>
    /// What a launch bar icon opens: a default window by its name, or a saved window by its key.
    /// WindowOrder places the window kind in the launch bar's own order, so sorting by window type
    /// keeps the saved windows beside the default icon of their kind.
    /// </summary>
    [Serializable]
    public class LaunchInfo
    {
        /// <summary>
        /// Launch bar order of the window kinds; the names are those of GetLauchbarBitmap.
        /// </summary>
        private static readonly string[] PRI_sOrder = new string[] {
            "Recent Orders", "Positions", "Performance", "Quote Board", "Order Book",
            "FCM Dashboard", "IB Dashboard", "Trader Dashboard", "Order History", "Options Board",
            "Future Options", "Binary Contracts", "User Defined Option Strategies", "Fill History",
            "Strategies", "Equity Option Strategies", "Synthetic Board", "Market Data Trade History",
            "Indexes", "Charts", "Drip Orders", "Trade Copier", "3rd Party Widgets",
            "Performance History", "Easy to Borrow List", "Restricted List", "SMAC Products",
            "Margin Rates", "Symbol Dashboard" };

        private string PRI_sKey;
        private Type PRI_oType;
        private string PRI_sDefaultName;
        private string PRI_sSaveName;
        private int PRI_iSSBOE;
        private SettingsType PRI_oSettingsType;
        private int PRI_iWindowOrder;

        /// <summary>
        /// A default icon: the key and the names are the icon text.
        /// </summary>
        public LaunchInfo(Type oType, string sText)
        {
            PRI_sKey = sText;
            PRI_oType = oType;
            PRI_sDefaultName = sText;
            PRI_sSaveName = sText;
            PRI_oSettingsType = SettingsType.Default;
            PRI_iWindowOrder = GetWindowOrder(sText);
        }

        /// <summary>
        /// A saved window: sWindowType is the default name of its window kind.
        /// </summary>
        public LaunchInfo(string sKey, Type oType, string sWindowType, string sSaveName, int iSSBOE, SettingsType oSettingsType)
        {
            PRI_sKey = sKey;
            PRI_oType = oType;
            PRI_sDefaultName = sWindowType;
            PRI_sSaveName = sSaveName;
            PRI_iSSBOE = iSSBOE;
            PRI_oSettingsType = oSettingsType;
            PRI_iWindowOrder = GetWindowOrder(sWindowType);
        }

        private static int GetWindowOrder(string sWindowName)
        {
            int iIndex = Array.IndexOf(PRI_sOrder, sWindowName);
            return iIndex < 0 ? PRI_sOrder.Length : iIndex;
        }

        public string Key
        {
            get { return PRI_sKey; }
        }

        public Type Type
        {
            get { return PRI_oType; }
        }

        public string DefaultName
        {
            get { return PRI_sDefaultName; }
        }

        public string SaveName
        {
            get { return PRI_sSaveName; }
        }

        public int SSBOE
        {
            get { return PRI_iSSBOE; }
        }

        public SettingsType SettingsType
        {
            get { return PRI_oSettingsType; }
        }

        public int WindowOrder
        {
            get { return PRI_iWindowOrder; }
        }
    }
}
