/*
 * Turns a server stream accepted on a connector device into a registered, running server in the
 * verse. The connector is looked up by name and must be open. Its broadcast flag decides whether
 * the server joins the broadcast set or is added as a plain server; both use this callback's
 * stream encoding and stream callback at admin priority. The server is then opened and its output
 * and input enabled.
 */
using System;
using OMConnectorInfo = com.prideren.omne.om.OMConnectorInfo;
using OMDeviceInfo = com.prideren.omne.om.OMDeviceInfo;
using OMErrors = com.prideren.omne.om.OMErrors;
using OMException = com.prideren.omne.om.OMException;
using OMMisc = com.prideren.omne.om.OMMisc;
using OMServerStream = com.prideren.omne.om.OMServerStream;
using OMStatus = com.prideren.omne.om.OMStatus;
using OMTags = com.prideren.omne.om.OMTags;

namespace com.prideren.omne.callbacks
{
  public class connector_callback : OMStdCnnctrCB
  {
    public connector_callback ()
    {
    } //connector_callback

    public override void OMcall (String sDeviceName, OMServerStream oServer, object oContext)
    {
      OMDeviceInfo oDevice = PRO_oVerse.OMgetDeviceInState(sDeviceName, OMStatus.DEVICE_STATE_ANY, OMDeviceInfo.CONNECTOR_DEVICE, false);
      if (oDevice == null)
      {
        throw OMErrors.OMcreate(OMTags.BAD_PARAMETER, this, "OMcall");
      }
      // The connector must be open.
      if (oDevice.OMgetState() != OMStatus.DEVICE_OPEN)
      {
        throw OMErrors.OMcreate(OMErrors.OM_WRONG_STATE, this, "OMcall");
      }
      if (((OMConnectorInfo)oDevice).OMgetBroadcastFlag())
      {
        PRO_oVerse.OMaddBroadcastServer(
          oServer.OMgetName(),
          sDeviceName,
          PRO_sStreamEnc,
          "callbacks_encyclopaedia",
          PRO_sStreamCB,
          oContext,
          OMTags.ADMIN_PRIORITY);
      }	// if (((OMConnectorInfo)oDevice).OMgetBroadcastFlag())
      else
      {
		PRO_oVerse.OMaddServer(oServer.OMgetName(), sDeviceName, PRO_sStreamEnc, "callbacks_encyclopaedia", PRO_sStreamCB, oContext, OMTags.ADMIN_PRIORITY);
      }	// else part of -  if (((OMConnectorInfo)oDevice).OMgetBroadcastFlag())
      try
      {
        // The order is open, then output, then input; an exception at any step skips the steps
        // after it.
        PRO_oVerse.OMopenServer(oServer.OMgetName(), oServer);
        PRO_oVerse.OMenableOutput(oServer.OMgetName());
        PRO_oVerse.OMenableInput(oServer.OMgetName());
      }
      catch (OMException oException)
      {
        // An open failure is only logged, and the callback returns normally. The server added
        // above is not removed here.
        OMMisc.OMlog(sDeviceName + " failed to open server " + oServer.OMgetName() + ".\n" + oException);
      }
    } //OMcall
  } //connector_callback

} //com.prideren.omne.callbacks
