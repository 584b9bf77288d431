using System;

namespace com.welteno.gallero
{
    /// <summary>
    /// A named window layout kept on the network (AppMain.PUB_oSvWindows, by save key): its saved
    /// data, the name the user gave it, who owns it and when it was saved (seconds since epoch).
    /// </summary>
    [Serializable]
    public class SavedWindow
    {
        private SvWindowData PRI_oData;
        private string PRI_sSaveName;
        private SettingsType PRI_oSettingsType;
        private int PRI_iSSBOE;

        public SavedWindow(SvWindowData oData, string sSaveName, SettingsType oSettingsType, int iSSBOE)
        {
            PRI_oData = SvWindowData.GetNew(oData);
            PRI_sSaveName = sSaveName;
            PRI_oSettingsType = oSettingsType;
            PRI_iSSBOE = iSSBOE;
        }

        public SvWindowData Data
        {
            get { return PRI_oData; }
        }

        public string SaveName
        {
            get { return PRI_sSaveName; }
        }

        public SettingsType SettingsType
        {
            get { return PRI_oSettingsType; }
        }

        public int SSBOE
        {
            get { return PRI_iSSBOE; }
        }

        /// <summary>
        /// The default name of the window kind (e.g. "Recent Orders"), which picks the launch bar
        /// icon.
        /// </summary>
        public string WindowType
        {
            get { return PRI_oData[SvWindowDataPos.DefaultWindowName] as string; }
        }
    }
}
