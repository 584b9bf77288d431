/*
 * NM callback that writes each received record's fields to the trace output through OMNM.OMdump.
 */
using System;
using OMNM = com.prideren.omne.om.OMNM;

namespace com.prideren.omne.callbacks
{
  public class dump_nm_callback : OMStdNmCB
  {
    public dump_nm_callback()
    {
    } //dump_nm_callback

    public override void OMcall (String sDeviceName, com.prideren.omne.om.OMNM oReadNm, object oContext)
    {
      oReadNm.OMdump();
    } //OMcall
  } //dump_nm_callback

} //com.prideren.omne.callbacks
