using System;
using com.prideren.omne.om;

namespace com.prideren.omne.callbacks
{
  /// <summary>
  /// NM callback that ignores every message.
  /// </summary>
  public class silent_nm_callback : OMStdNmCB
  {
    public silent_nm_callback ()
    {
    } //silent_nm_callback

    public override void OMcall (String sDeviceName, OMNM oReadNm, object oContext)
    {
    } //OMcall
  } //silent_nm_callback

} //com.prideren.omne.callbacks
