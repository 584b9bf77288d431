using System;
using Microsoft.Win32;

namespace com.welteno.gallero
{
    /// <summary>
    /// The application's registry values: the user's last system, gateway and mode under
    /// HKEY_CURRENT_USER, and the installed base version and folder that the installer records
    /// under HKEY_LOCAL_MACHINE.
    /// </summary>
    public static class RegistryAccess
    {
        private const string KEY = @"Software\Welteno\" + StringTable.APPNAME;
        private const string VERSION = "Version";
        private const string INSTALL_DIR = "InstallDir";

        /// <summary>
        /// The value, or sDefault when it is missing or cannot be read.
        /// </summary>
        public static string GetStringRegistryValue(string sName, string sDefault)
        {
            try
            {
                using (RegistryKey oKey = Registry.CurrentUser.OpenSubKey(KEY))
                {
                    if (oKey == null)
                        return sDefault;
                    string sValue = oKey.GetValue(sName) as string;
                    return sValue ?? sDefault;
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLogSilent(e, true);
                return sDefault;
            }
        }

        /// <summary>
        /// A null value removes the name.
        /// </summary>
        public static void SetStringRegistryValue(string sName, string sValue)
        {
            try
            {
                using (RegistryKey oKey = Registry.CurrentUser.CreateSubKey(KEY))
                {
                    if (sValue == null)
                        oKey.DeleteValue(sName, false);
                    else
                        oKey.SetValue(sName, sValue);
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLogSilent(e, true);
            }
        }

        /// <summary>
        /// The installed base version and its folder; false when nothing is installed.
        /// </summary>
        public static bool GetInstalledVersion(out string sVersion, out string sDir)
        {
            sVersion = null;
            sDir = null;
            try
            {
                using (RegistryKey oKey = Registry.LocalMachine.OpenSubKey(KEY))
                {
                    if (oKey == null)
                        return false;
                    sVersion = oKey.GetValue(VERSION) as string;
                    sDir = oKey.GetValue(INSTALL_DIR) as string;
                    return !string.IsNullOrEmpty(sVersion) && !string.IsNullOrEmpty(sDir);
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLogSilent(e, true);
                return false;
            }
        }
    }
}
