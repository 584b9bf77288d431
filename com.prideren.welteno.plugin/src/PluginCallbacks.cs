/*
 * Interfaces the plug-in calls to judge a device's login, where a return of 0 permits it, and
 * after a device disconnects.
 */
using System;
using com.prideren.omne.om;

namespace com.prideren.welteno.plugin
{
    public interface PluginDisconnectCb
    {
        int handleDisconnect(String sDv, Object oCtx);
    }

    public interface PluginLoginCb
    {
        int handleLogin(String sDv, OMNM oNm, Object oCtx);
    }
}
