using System;
using Microsoft.VisualBasic.Devices;

namespace com.welteno.gallero
{
    /// <summary>
    /// Operating system name, version and word size, as sent at login and shown in the logs.
    /// </summary>
    public static class OSInfo
    {
        public enum Bits
        {
            Unknown = 0,
            Bit32 = 32,
            Bit64 = 64
        }

        private static string PRI_sReleaseId;

        public static Bits ProgramBits
        {
            get { return IntPtr.Size == 8 ? Bits.Bit64 : Bits.Bit32; }
        }

        public static Bits OSBits
        {
            get { return Environment.Is64BitOperatingSystem ? Bits.Bit64 : Bits.Bit32; }
        }

        public static int GetValue(Bits oBits)
        {
            return (int)oBits;
        }

        public static string VersionString
        {
            get { return Environment.OSVersion.Version.ToString(); }
        }

        public static string GetVersionString()
        {
            return Environment.OSVersion.VersionString;
        }

        public static string GetServicePack()
        {
            string sSp = Environment.OSVersion.ServicePack;
            return string.IsNullOrEmpty(sSp) ? "None" : sSp;
        }

        public static void SetReleaseID(string sReleaseId)
        {
            PRI_sReleaseId = sReleaseId;
        }

        public static string GetOSFullName(ComputerInfo oInfo)
        {
            try
            {
                string sName = (oInfo ?? new ComputerInfo()).OSFullName;
                if (!string.IsNullOrEmpty(sName))
                    return sName.Trim();
            }
            catch
            {
            }
            return Environment.OSVersion.Platform.ToString();
        }

        /// <summary>
        /// The full name followed by the release id (e.g. "20H2") when one was read.
        /// </summary>
        public static string GetOSFullNameWithReleaseId(ComputerInfo oInfo)
        {
            string sName = GetOSFullName(oInfo);
            return string.IsNullOrEmpty(PRI_sReleaseId) ? sName : sName + " " + PRI_sReleaseId;
        }
    }
}
