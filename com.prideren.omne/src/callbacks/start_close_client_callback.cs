using System;
using com.prideren.omne.om;

namespace com.prideren.omne.callbacks
{
  /// <summary>
  /// On start of close, asks the peer to destroy its end of the connection.
  /// </summary>
  public class start_close_client_callback : OMStdOpenCloseCB
  {
    public start_close_client_callback ()
    {
    } //start_close_client_callback

    public override void OMcall (String sDeviceName, object oContext)
    {
      PRO_oVerse.OMsendMessage(sDeviceName, OMMisc.OMcreateDestroyRequest());
    } //OMcall
  } //start_close_client_callback

} //com.prideren.omne.callbacks
