using System;

namespace com.prideren.omne.om
{
    /// <summary>
    /// SSL device property vessel
    /// </summary>
    public class OMSslDeviceInfo: OMIODeviceInfo
	{
        protected string PRO_sCertFile;
        protected string PRO_sCertName;

        /// <param name="sDeviceName">name of this localized device</param>
        /// <param name="sPhysicalName">the physical name of the device</param>
        /// <param name="sProxyAddr">proxy host name including port number</param>
        /// <param name="sRelatedDevice">name of related device; cannot be empty when bBroadcast is true</param>
        /// <param name="bBroadcast">flag specifying whether broadcast device</param>
        /// <param name="oCallback">callback handler used to notify user</param>
        /// <param name="oFinishOpen">FinishOpen routine</param>
        /// <param name="oStartClose">StartClose routine</param>
        /// <param name="oEndNotifier">EndNofier routine</param>
        /// <param name="sSalvager">salvager routine</param>
        /// <param name="oContext">unspecialized context</param>
        /// <param name="iType">a value denoting which type of device to create</param>
        /// <param name="lRecoverFrequency">physical recovery device detection frequency</param>
        /// <param name="sRecoverDevice">name of recovery device</param>
        /// <param name="oController">target of callback which is the application</param>
        /// <param name="iPriority">thread priority of the I/O dispatcher</param>
        /// <param name="iProtocol">device protocol type</param>
        /// <param name="iEncoding">message encoding</param>
        /// <param name="sCertFile">the client certificate file</param>
        /// <param name="sCertName">authenticated peer name, as specified in the certificate stored in its certificate file (not SubjectName CN)</param>
        /// <param name="sEnvKey">the name of the environment key</param>
        protected internal OMSslDeviceInfo(System.String sDeviceName, System.String sPhysicalName, System.String sProxyAddr, System.String sRelatedDevice, bool bBroadcast, OMStreamCallback oCallback, OMOpenCloseCallback oFinishOpen, OMOpenCloseCallback oStartClose, OMOpenCloseCallback oEndNotifier, System.String sSalvager, System.Object oContext, int iType, long lRecoverFrequency, System.String sRecoverDevice, OMNEVerse oController, System.Threading.ThreadPriority iPriority, int iProtocol, int iEncoding, System.String sCertFile, System.String sCertName, System.String sEnvKey) : base(sDeviceName, sPhysicalName, sProxyAddr, sRelatedDevice, bBroadcast, oCallback, oFinishOpen, oStartClose, oEndNotifier, sSalvager, sEnvKey, oContext, iType, lRecoverFrequency, sRecoverDevice, oController, iPriority, iProtocol, iEncoding)
        {
            OMsetCertFile(sCertFile);
            OMsetCertName(sCertName);
        }

        /// <summary>
        /// Set certificate file path.
        /// </summary>
        /// <since>2.0</since>
        public void OMsetCertFile(System.String sCertFile)
        {
            this.PRO_sCertFile = sCertFile;
        }


        /// <summary>
        /// Get the certificate file path
        /// </summary>
        /// <since>2.0</since>
        public System.String OMgetCertFile()
        {
            return PRO_sCertFile;
        }


        /// <summary>
        /// Set certificate name.
        /// </summary>
        /// <since>2.0</since>
        public void OMsetCertName(System.String sCertName)
        {
            this.PRO_sCertName = sCertName;
        }

        /// <summary>
        /// Get the certificate name
        /// </summary>
        /// <since>2.0</since>
        public System.String OMgetCertName()
        {
            return PRO_sCertName;
        }
	}
}
