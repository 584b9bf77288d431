using System;

namespace com.prideren.omne.om
{
    /// <summary>
    /// An input file (type 1: its messages are read and handed to the stream callback) or an
    /// output file (type 2: the messages sent to the device are written to it).
    /// </summary>
    public class OMIOFileDevice : OMIODevice
    {
        protected internal OMFileStream PRO_oFileStream;

        protected internal OMIOFileDevice(int iType, string sName, string sPhysicalName,
                                          OMStreamCallback oCallback, OMOpenCloseCallback oFinishOpen,
                                          OMOpenCloseCallback oStartClose, object oContext,
                                          OMNotifier oController, OMIODeviceInfo oDeviceInfo)
            : base(iType, sName, sPhysicalName, oCallback, oController, oContext)
        {
            if (iType != OMStream.OMSTREAM_INFILE && iType != OMStream.OMSTREAM_OUTFILE)
            {
                throw OMErrors.OMcreate(6, this, "OMIOFileDevice");
            }
            if (sPhysicalName == null)
            {
                throw OMErrors.OMcreate(11, this, "OMIOFileDevice");
            }

            try
            {
                OMRendezvous oRvd = new OMRendezvous();

                if (oDeviceInfo != null)
                {
                    oDeviceInfo.OMsetState(OMStatus.DEVICE_OPEN_IN_PROGRESS);
                }
                PRO_oFileStream = new OMFileStream(iType, sPhysicalName, sName);

                if (iType == OMStream.OMSTREAM_INFILE)
                {
                    PRO_oInputDevice = new OMInputDevice(sName, oCallback, oContext, PRO_oInputStatus, PRO_oFileStream,
                                                         this, oDeviceInfo, oRvd, true, true);
                }
                else
                {
                    PRO_oOutputDevice = new OMOutputDevice(sName, PRO_oOutputStatus, PRO_oFileStream,
                                                           this, oDeviceInfo, oRvd, true);
                }
                OMopenIO(oDeviceInfo, oFinishOpen, oRvd, oContext);
            }
            catch (OMException oE)
            {
                if (oDeviceInfo != null)
                {
                    oDeviceInfo.OMsetState(OMStatus.DEVICE_CLOSED);
                }
                closeDevices(true);
                throw OMErrors.OMappend(oE, 1004, this, "OMIOFileDevice");
            }
        }
    }
}
