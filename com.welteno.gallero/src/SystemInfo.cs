/*
 * Asks WMI for the NumberOfCores property of Win32_Processor and returns it as a string. On a
 * machine with several processors, only the first result's value is returned.
 */
using System;
using System.Management;
using AppMain = com.welteno.gallero.AppMain;

namespace com.welteno.gallero
{
    static class SystemInfo
    {
        public static String GetNumberOfCPUs() 
        {
            try
            {
                 ManagementObjectSearcher mos = new ManagementObjectSearcher("Select NumberOfCores from Win32_Processor");
                 foreach (ManagementObject oResult in mos.Get())
                 {
                     return oResult["NumberOfCores"].ToString();
                 }
                
                 // Null when the query yields no rows.
                 return (null);
            }
            catch (Exception e) 
            {
                // Errors are logged silently and also give null, so callers must handle null in
                // both cases.
                AppMain.PUB_oCommonFuns.addToLogSilent(e, true);
                return (null);
            }
        }
    }
}
