/*
 * Keeps the saved-login lists, the system configuration table and the per-connection status for a
 * trading connection form. Recent logins are loaded from, and fully rewritten to, a table file
 * opened with a key derived from the machine name. On load, the file rows are merged into static
 * keyed collections. On save, the file is rebuilt from those collections. ReadConfigFile loads the
 * system table once, fills the order and market settings from the chosen system rows, then derives
 * the user, admin socket, user message and host name. ApplyConfigSettings and RemoveConfigSettings
 * push those values into, or clear them from, a named environment. ChangeStatus records each
 * connection's state on the UI thread, adjusts login flags and the login count, forwards events
 * and toggles a timer. The GlobalOptions methods swap polling options between the live options and
 * a static cache while adaptive mode is on.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using com.prideren.omne.om;

namespace com.welteno.gallero
{
    public partial class OmneConnDetails : Phoenix, com.prideren.omne.ose.WatchCb, com.prideren.omne.ose.RqCb, IUpdateSettings
    {
        /// <summary>
        /// Loads saved recent logins into the ordinary collection, or into the separate one when
        /// bIndLogin is true. Returns 1 after loading. Returns 0 when the file is absent, cannot be
        /// opened, or any step throws. Rows are merged into whatever the collection already holds
        /// rather than replacing it.
        /// </summary>
        public static int GetRecentLogins(bool bIndLogin)
        {
            try
            {
                string sRecentLoginFilePath;
                OMTbl oTbl;
                Data<string, RecentLogins> oItems;
                KeyedCollectionEx<string, Data<string, RecentLogins>> oMap;

                if (!bIndLogin)
                {
                    sRecentLoginFilePath = StringTable.SAVEDUSRPATH + "\\" + StringTable.RECENT_LOGINS;
                    oMap = PUB_oRecentLogins;
                }
                else
                {
                    sRecentLoginFilePath = StringTable.SAVEDUSRPATH + "\\" + StringTable.RECENT_LOGINS_IND;
                    oMap = PUB_oRecentLoginsInd;
                }

                // A missing file means nothing is saved yet. It returns 0, the same value as a
                // failure.
                if (!File.Exists(sRecentLoginFilePath))
                    return 0;
                oTbl = new OMTbl();
                 try 
                 {
                     // The load key is derived from the machine name, the same value
                     // SetRecentLogin writes with, so the two must stay in step. A load failure
                     // returns 0 here without logging.
                     oTbl.OMloadTbl(sRecentLoginFilePath, AppMain.EncryptDatatoMd5HashAndFormat(Environment.MachineName));
                 } catch 
                 {
                     return 0;
                 }

                // Each table row becomes one Data record. Columns are read by position, so file
                // column i maps to field i of the RecentLogins layout. Only defined cells are
                // copied; the other fields are left unset.
                for (int iRow = 0, iRows = oTbl.OMgetNumRows(); iRow < iRows; iRow++)
                {
                    oItems = new Data<string, RecentLogins>();
                    for (int iIndex = 0, iLen = oItems.Length; iIndex < iLen; iIndex++)
                    {
                        if (oTbl.OMisDefined(iRow, iIndex))
                            oItems[iIndex] = oTbl.OMgetItem(iRow, iIndex);
                    }

                    // The key is a token built from the user id passed twice. DeleteRecentLogin
                    // and SetRecentLogin build the same token, so the collection holds one entry
                    // per user id.
                    oItems.sMarker = AppMain.generateToken(oItems[(int)RecentLogins.UserId],
                                                           oItems[(int)RecentLogins.UserId]);
                    // Removing first means a later row for the same user replaces the earlier
                    // entry instead of colliding with it on Add.
                    oMap.Remove(oItems.sMarker);
                    oMap.Add(oItems);
                }

                LogIfEnabled("Saved recent login items: " + oMap.Count);
                return 1;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return 0;
            }
        }

        /// <summary>
        /// Removes the saved login for sUserId from the chosen list and rewrites the file through
        /// SetRecentLogin with remember off. Returns false only when the user cancels the
        /// confirmation. An id that is not stored, and a caught exception, both return true.
        /// </summary>
        public static bool DeleteRecentLogin(bool bIndLogin, string sUserId, bool bConfirm)
        {
            try
            {
                string marker = AppMain.generateToken(sUserId, sUserId);
                KeyedCollectionEx<string, Data<string, RecentLogins>> oMap;
                if (!bIndLogin)
                    oMap = PUB_oRecentLogins;
                else
                    oMap = PUB_oRecentLoginsInd;

                if (oMap.Contains(marker))
                {
                    if (bConfirm)
                    {
                        if (AppMain.pMessage("Delete this saved login?", MessageBoxButtons.OKCancel) != DialogResult.OK)
                            return false;
                    }
                    // Only the user id matters here. SetRecentLogin with bRemember false derives
                    // the marker from sUser, drops that entry and writes the rest, ignoring every
                    // other field.
                    LoginDetails ld = new LoginDetails();
                    ld.sUser = sUserId;
                    SetRecentLogin(bIndLogin, ld, false);
                    return true;
                }
                return true;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return true;
            }
        }

        /// <summary>
        /// Rewrites the chosen recent-login file. It first removes the entry for oLoginInfo's user.
        /// When bRemember is true, it then appends a fresh entry built from the login details and
        /// the connection's display settings. Returns 0 when PUB_bPId is set, when oLoginInfo is
        /// null, or on an exception. All other paths return 1, including the early exits that write
        /// nothing.
        /// </summary>
        public static int SetRecentLogin(bool bIndLogin, LoginDetails oLoginInfo, bool bRemember, LoginDetails oLoginInfoMkt = null, bool bOverwrite = true)
        {
            try
            {
                string sRecentLoginFilePath;
                OMTbl oTbl;
                string marker;
                Data<string, RecentLogins> oItems;
                KeyedCollectionEx<string, Data<string, RecentLogins>> oMap;
                bool bDispSysAvail;

                if (AppMain.PUB_bPId)
                    return 0;

                if (!bIndLogin)
                {
                    sRecentLoginFilePath = StringTable.SAVEDUSRPATH + "\\" + StringTable.RECENT_LOGINS;
                    oMap = PUB_oRecentLogins;
                }
                else
                {
                    sRecentLoginFilePath = StringTable.SAVEDUSRPATH + "\\" + StringTable.RECENT_LOGINS_IND;
                    oMap = PUB_oRecentLoginsInd;
                }

                if (oLoginInfo == null)
                    return 0;

                marker = AppMain.generateToken(oLoginInfo.sUser, oLoginInfo.sUser);

                // Forgetting a user who is not stored needs no write. With bOverwrite false, an
                // existing entry for the user is kept as it is. Example: bRemember true,
                // bOverwrite false and the user already saved returns 1 and leaves the file
                // untouched.
                if (!bRemember)
                {
                    if (!oMap.Contains(marker))
                        return 1;
                }
                else if(!bOverwrite && oMap.Contains(marker))
                    return 1;

                oTbl = new OMTbl();

                // With no file yet, a forget request has nothing to change. A remember request
                // makes sure the folder exists before the write at the end.
                if (!File.Exists(sRecentLoginFilePath))
                {
                    if (!bRemember)
                        return 1;
                    if (!Directory.Exists(StringTable.SAVEDUSRPATH))
                        Directory.CreateDirectory(StringTable.SAVEDUSRPATH);
                }

                oMap.Remove(marker); //force the last used item to the top

                // The table is built from the collection, not from the old file. It gets one row
                // per remaining entry, in collection order, and null fields are written as empty
                // strings.
                for (int iRow = 0, iRows = oMap.Count; iRow < iRows; iRow++)
                {
                    oItems = oMap[iRow];
                    for (int iIndex = 0, iLen = oItems.Length; iIndex < iLen; iIndex++)
                    {
                        oTbl.OMupdateItem(iRow, iIndex, oItems[iIndex] == null ? String.Empty : oItems[iIndex]);
                    }
                }

                if (bRemember)
                {
                    // The new entry gets the next free row: with n remaining entries in rows 0 to
                    // n-1, OMgetNumRows gives n.
                    oItems = new Data<string, RecentLogins>();

                    oItems[(int)RecentLogins.System] = oLoginInfo.sSystem;
                    oItems[(int)RecentLogins.Source] = oLoginInfo.sSource;
                    oItems[(int)RecentLogins.UserId] = oLoginInfo.sUser;
                    oItems[(int)RecentLogins.Password] = oLoginInfo.sPwduEnc;
                    oItems[(int)RecentLogins.Gateway] = oLoginInfo.sGateway;
                    // While orders are denied, the connection's order display values are stored
                    // beside the real system, gateway, user and password.
                    if (AppMain.PUB_oOmneConn.DenyOrder)
                    {
                        oItems[(int)RecentLogins.SystemDisp] = AppMain.PUB_oOmneConn.OrdSystemDisp;
                        oItems[(int)RecentLogins.GatewayDisp] = AppMain.PUB_oOmneConn.OrdGwyDisp;
                        oItems[(int)RecentLogins.UserIdDisp] = AppMain.PUB_oOmneConn.OrdUsrDisp;
                        oItems[(int)RecentLogins.PasswordDisp] = AppMain.PUB_oOmneConn.OrdPwdDisp;
                    }
                    // Flags are stored as bool.ToString() text, so they read back as "True" or
                    // "False".
                    oItems[(int)RecentLogins.Agg] = oLoginInfo.bAgg.ToString();
                    oItems[(int)RecentLogins.SelLoad] = oLoginInfo.bSelLoad.ToString();
                    oItems[(int)RecentLogins.Disabled] = AppMain.PUB_oOmneConn.DenyOrder.ToString();
                    // Market columns are filled only when separate market login details are
                    // passed. Otherwise they stay null and are written as empty strings.
                    if (oLoginInfoMkt != null)
                    {
                        // The market system and gateway come from the connection's display values
                        // when data is denied or the connection is a client, and a market display
                        // index other than -1 is set. In every other case they come from
                        // oLoginInfoMkt.
                        if ((AppMain.PUB_oOmneConn.DenyData || AppMain.PUB_oOmneConn.IsClient) && AppMain.PUB_oOmneConn.MktSystemIndexDisp != -1)
                        {
                            oItems[(int)RecentLogins.SystemMkt] = AppMain.PUB_oOmneConn.MktSystemDisp;
                            oItems[(int)RecentLogins.GatewayMkt] = AppMain.PUB_oOmneConn.MktGwyDisp;
                            bDispSysAvail = true;
                        }
                        else
                        {
                            oItems[(int)RecentLogins.SystemMkt] = oLoginInfoMkt.sSystem;
                            oItems[(int)RecentLogins.GatewayMkt] = oLoginInfoMkt.sGateway;
                            bDispSysAvail = false;
                        }

                        // Display user and password are used only when the display system was
                        // chosen and the connection is not a client. A client therefore stores
                        // oLoginInfoMkt's user and encrypted password. Example: IsClient true with
                        // display index 2 takes system and gateway from display values, but user
                        // and password from oLoginInfoMkt.
                        if (bDispSysAvail && !AppMain.PUB_oOmneConn.IsClient)
                        {
                            oItems[(int)RecentLogins.UserIdMkt] = AppMain.PUB_oOmneConn.MktUsrDisp;
                            oItems[(int)RecentLogins.PasswordMkt] = AppMain.PUB_oOmneConn.MktPwdDisp;
                        }
                        else
                        {
                            oItems[(int)RecentLogins.UserIdMkt] = oLoginInfoMkt.sUser;
                            oItems[(int)RecentLogins.PasswordMkt] = oLoginInfoMkt.sPwduEnc;
                        }
                        oItems[(int)RecentLogins.AggMkt] = oLoginInfoMkt.bAgg.ToString();
                        oItems[(int)RecentLogins.DisabledMkt] = AppMain.PUB_oOmneConn.DenyData.ToString();

                        oItems[(int)RecentLogins.IsHost] = AppMain.PUB_oOmneConn.IsHost.ToString();
                        oItems[(int)RecentLogins.IsClient] = AppMain.PUB_oOmneConn.IsClient.ToString();
                    }

                    oItems.sMarker = marker;
                    oMap.Add(oItems);

                    int iRow = oTbl.OMgetNumRows();
                    for (int iIndex = 0, iLen = oItems.Length; iIndex < iLen; iIndex++)
                    {
                        oTbl.OMupdateItem(iRow, iIndex, oItems[iIndex] == null ? String.Empty : oItems[iIndex]);
                    }
                }
                
                // The old file is deleted and the whole table is rewritten with the same
                // machine-derived key that GetRecentLogins loads with.
                File.Delete(sRecentLoginFilePath);
                oTbl.OMwriteTbl(sRecentLoginFilePath, AppMain.EncryptDatatoMd5HashAndFormat(Environment.MachineName));
                LogIfEnabled("Saving recent login items: " + oMap.Count);
                return 1;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return 0;
            }
        }

        /// <summary>
        /// Stores the current market and order system and gateway as registry strings. It also
        /// stores the aggregated flag, written as False when there are no login details. Returns 1,
        /// or 0 after logging an exception.
        /// </summary>
        public int SetDefault()
        {
            try
            {
                RegistryAccess.SetStringRegistryValue("System", ConfiguationSettings.MKT.SYSTEM);
                RegistryAccess.SetStringRegistryValue("Gateway", ConfiguationSettings.MKT.GATEWAY);
                RegistryAccess.SetStringRegistryValue("Aggregated", AppMain.PUB_oLoginDetails != null ? AppMain.PUB_oLoginDetails.bAgg.ToString() : false.ToString());
                RegistryAccess.SetStringRegistryValue("OrderSystem", ConfiguationSettings.ORD.SYSTEM);
                RegistryAccess.SetStringRegistryValue("OrderGateway", ConfiguationSettings.ORD.GATEWAY);

                return 1;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return 0;
            }
        }

        /// <summary>
        /// Builds the full configuration in this order: system table, order settings, display
        /// names, market settings, user, admin socket, user message, host name. Returns 1 on
        /// success. It returns 0 at the first failure; most failures also show an error message.
        /// </summary>
        private int ReadConfigFile()
        {
            try
            {
                // The system table is loaded only on the first call and kept in PRI_oSysList.
                // Later calls reuse it, along with the changes ModifyTbl made to it.
                if (PRI_oSysList == null)
                {
                    PRI_oSysList = new OMTbl();
                    try
                    {
                        PRI_oSysList.OMloadTbl(StringTable.OMNECONFIGPATH + "omneconfig.tbl");
                        ModifyTbl(PRI_oSysList);
                    }
                    catch
                    {
                        AppMain.pMessage("Invalid configuration file : omneconfig.tbl in the target location: " + StringTable.OMNECONFIGPATH,
                                         MessageBoxIcon.Error);
                        return 0;
                    }
                }

                // Order settings are read first because the single-system branch below copies them
                // to the market side.
                if (ReadConfigFile(ConfiguationSettings.ORD, AppMain.PUB_oLoginDetails) == 0)
                    return 0;

                // Display names are looked up by display system index. GetSystemDisp and
                // GetGwyDisp give an empty string for index -1.
                if (IsClient || DenyData)
                {
                    PRI_sMktSystemDisp = GetSystemDisp(PRI_iMktSystemDisp);
                    PRI_sMktGwyDisp = GetGwyDisp(PRI_iMktSystemDisp);
                }

                if (DenyOrder)
                {
                    PRI_sOrdSystemDisp = GetSystemDisp(PRI_iOrdSystemDisp);
                    PRI_sOrdGwyDisp = GetGwyDisp(PRI_iOrdSystemDisp);
                }

                // With a single system, the order settings and the login system and gateway are
                // copied to the market side, so both connections use the same values.
                if (!PRI_bDiffSystem)
                {
                    ConfiguationSettings.ORD.CopyTo(ConfiguationSettings.MKT);
                    AppMain.PUB_oLoginDetails.MKT.sSystem = AppMain.PUB_oLoginDetails.sSystem;
                    AppMain.PUB_oLoginDetails.MKT.sGateway = AppMain.PUB_oLoginDetails.sGateway;
                }
                else if (ReadConfigFile(ConfiguationSettings.MKT, AppMain.PUB_oLoginDetails.MKT) == 0)
                    return 0;

                // The assignment inside the test stores the Windows user name in USER. It fails
                // only when that name is null.
                if ((ConfiguationSettings.USER = Environment.UserName) == null)
                {
                    AppMain.pMessage("Unable to get the user name", MessageBoxIcon.Error);
                    return 0;
                }

                // The admin socket is derived from the market-data connect point, so the market
                // settings must be filled before this call.
                if (AppMain.GenerateAdminSocket(out ConfiguationSettings.ADMIN_SOCKET, ConfiguationSettings.MKT.CONNECTPOINTMARKETDATA) == 0)
                {
                    AppMain.pMessage("Unable to generate admin socket", MessageBoxIcon.Error);
                    return 0;
                }

                if (AppMain.GenerateUserMsg(out ConfiguationSettings.USER_MSG) == 0)
                {
                    AppMain.pMessage("Unable to generate user msg", MessageBoxIcon.Error);
                    return 0;
                }

                try
                {
                    // A host-name exception is only logged. The null check below then fails with a
                    // message, unless HOST_NAME already held a value.
                    ConfiguationSettings.HOST_NAME = OMMisc.OMgetHostName();
                }
                catch (Exception ex)
                {
                    AppMain.PUB_oCommonFuns.addToLog(ex);
                }
                if (ConfiguationSettings.HOST_NAME == null)
                {
                    AppMain.pMessage("Unable to get the host name", MessageBoxIcon.Error);
                    return 0;
                }

                return 1;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return 0;
            }
        }

        /// <summary>
        /// Fills one settings object from its row of the system table, given by oCfg.SYSTEM_INDEX.
        /// It copies system and gateway into oLogin when oLogin is given. Returns 0 with a message
        /// when any required field is still null.
        /// </summary>
        private int ReadConfigFile(ConfiguationSettings oCfg, LoginDetails oLogin)
        {
            try
            {
                string sSystem = null;
                string sGateway = null;

                // SetValue leaves its target unchanged when the cell is undefined, so these locals
                // stay null in that case.
                this.SetValue(ref sSystem, SYSTEM, oCfg);
                this.SetValue(ref sGateway, GATEWAY, oCfg);

                // SSL is turned off only when the gateway ends with "no-ssl", ignoring case. A
                // null or any other gateway keeps SSL on. Example: "gw1-NO-SSL" gives IS_SSL
                // false.
                if (sGateway != null && sGateway.EndsWith("no-ssl", StringComparison.CurrentCultureIgnoreCase))
                    oCfg.IS_SSL = false;
                else
                    oCfg.IS_SSL = true;

                // The SSL choice is made before this default, so the substituted "default" gateway
                // never affects it.
                if (String.IsNullOrEmpty(sGateway))
                    sGateway = "default";

                oCfg.SYSTEM = sSystem;
                oCfg.GATEWAY = sGateway;

                if (oLogin != null)
                {
                    oLogin.sSystem = sSystem;
                    oLogin.sGateway = sGateway;
                }
                SetValue(ref oCfg.MML_DOMAIN_NAME, (int)ServerFieldIndex.MML_DOMAIN_NAME, oCfg);
                SetValue(ref oCfg.MML_DMN_SRVR_ADDR, (int)ServerFieldIndex.MML_DMN_SRVR_ADDR, oCfg);
                SetValue(ref oCfg.MML_LIC_SRVR_ADDR, (int)ServerFieldIndex.MML_LIC_SRVR_ADDR, oCfg);
                SetValue(ref oCfg.MML_LOC_BROK_ADDR, (int)ServerFieldIndex.MML_LOC_BROK_ADDR, oCfg);
                SetValue(ref oCfg.MML_LOGGER_ADDR, (int)ServerFieldIndex.MML_LOGGER_ADDR, oCfg);
                SetValue(ref oCfg.MML_LOG_TYPE, (int)ServerFieldIndex.MML_LOG_TYPE, oCfg);
                // Both timeouts come first from the process environment. Only the open timeout
                // falls back to the table when the environment value is empty; the LBI timeout has
                // no table fallback.
                oCfg.MML_DV_OPEN_TIMEOUT = Environment.GetEnvironmentVariable("MML_DV_OPEN_TIMEOUT");
                oCfg.MML_LBI_TIMEOUT = Environment.GetEnvironmentVariable("MML_LBI_TIMEOUT");

                if (MainFrame.IsEmpty(oCfg.MML_DV_OPEN_TIMEOUT))
                {
                    SetValue(ref oCfg.MML_DV_OPEN_TIMEOUT, (int)ServerFieldIndex.MML_DV_OPEN_TIMEOUT, oCfg);
                }
                SetValue(ref oCfg.ADMIN_CLIENT, (int)ServerFieldIndex.ADMIN_CLIENT, oCfg);
                SetValue(ref oCfg.CONNECTPOINTORDERS, (int)ServerFieldIndex.CONNECTPOINTORDERS, oCfg);
                SetValue(ref oCfg.CONNECTPOINTMARKETDATA, (int)ServerFieldIndex.CONNECTPOINTMARKETDATA, oCfg);
                SetValue(ref oCfg.CONNECTPOINTRMS, (int)ServerFieldIndex.CONNECTPOINTRMS, oCfg);
                SetValue(ref oCfg.CONNECTPOINTHISTORY, (int)ServerFieldIndex.CONNECTPOINTHISTORY, oCfg);
                SetValue(ref oCfg.CONNECTPOINTINDICATOR, (int)ServerFieldIndex.CONNECTPOINTINDICATOR, oCfg);
                SetValue(ref oCfg.CONNECTPOINTREP, (int)ServerFieldIndex.CONNECTPOINTREP, oCfg);
                SetValue(ref oCfg.CONNECTPOINTMARKETDATA_ALT, (int)ServerFieldIndex.CONNECTPOINTMARKETDATA_ALT, oCfg);
                SetValue(ref oCfg.CERT_NAME, (int)ServerFieldIndex.CERT_NAME, oCfg);

                // A fixed default certificate name is used when the table row has none.
                if (oCfg.CERT_NAME == null)
                    oCfg.CERT_NAME = "welteno.example";


                // With aggregation on, the market-data connect point is re-read from the alternate
                // column. If that cell is undefined, the value from the normal column stays.
                if (AppMain.PUB_oLoginDetails != null && AppMain.PUB_oLoginDetails.bAgg)
                {
                    SetValue(ref oCfg.CONNECTPOINTMARKETDATA, (int)ServerFieldIndex.CONNECTPOINTMARKETDATA_ALT, oCfg);
                }

                // Required fields are the order, market-data, RMS and history connect points, the
                // MML address, domain and logging fields, and the admin client. The indicator,
                // report and alternate connect points and both timeouts are optional.
                if ((oCfg.CONNECTPOINTORDERS == null) ||
                    (oCfg.CONNECTPOINTMARKETDATA == null) ||
                    (oCfg.CONNECTPOINTRMS == null) ||
                    (oCfg.CONNECTPOINTHISTORY == null) ||
                    (oCfg.MML_DMN_SRVR_ADDR == null) ||
                    (oCfg.MML_DOMAIN_NAME == null) ||
                    (oCfg.MML_LIC_SRVR_ADDR == null) ||
                    (oCfg.MML_LOC_BROK_ADDR == null) ||
                    (oCfg.MML_LOG_TYPE == null) ||
                    (oCfg.MML_LOGGER_ADDR == null) ||
                    
                    (oCfg.ADMIN_CLIENT == null))
                {
                    AppMain.pMessage("Unable to load all the Configuation Settings", MessageBoxIcon.Error);
                    return 0;
                }

                return 1;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return 0;
            }
        }

        /// <summary>
        /// Reads only the first line of proxyserver.txt. When that line is not empty, it sets
        /// MML_REP_PROXY_ADDR to it and returns 1. A missing file, an empty line or an exception
        /// returns 0. PRI_sProxy keeps whatever was read, even an empty line.
        /// </summary>
        public int ReadProxyFile()
        {
            try
            {
                if (!File.Exists(StringTable.OMNECONFIGPATH + "proxyserver.txt"))
                    return 0;

                using (TextReader tr = new StreamReader(StringTable.OMNECONFIGPATH + "proxyserver.txt"))
                {
                    PRI_sProxy = tr.ReadLine();
                }

                if (!MainFrame.IsEmpty(PRI_sProxy))
                {
                    OMMisc.OMsetEnv("MML_REP_PROXY_ADDR", PRI_sProxy);
                    return 1;
                }

                return 0;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return 0;
            }
        }

        /// <summary>
        /// Clears the market environment entries, and the order entries only when separate systems
        /// are used, then calls ConfiguationSettings.Clean(). The static overload's result is not
        /// checked, so this returns 1 unless something throws.
        /// </summary>
        public int RemoveConfigSettings()
        {
            try
            {
                RemoveConfigSettings(ENV_MKT, ConfiguationSettings.MKT);
                if (PRI_bDiffSystem)
                    RemoveConfigSettings(ENV_ORD, ConfiguationSettings.ORD);
                ConfiguationSettings.Clean();
                return 1;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return 0;
            }
        }

        /// <summary>
        /// Removes, for one environment, the entries ApplyConfigSettings set. If MML_DMN_SRVR_ADDR
        /// is not set there, nothing is removed and 0 is returned. Timeouts are unset only when
        /// oCfg still holds non-empty values, matching the conditions under which they were set.
        /// Any exception returns 0 without logging.
        /// </summary>
        public static int RemoveConfigSettings(string sEnv, ConfiguationSettings oCfg)
        {
            try
            {
                if (OMMisc.OMgetEnv(sEnv, "MML_DMN_SRVR_ADDR") == null) return 0;

                OMMisc.OMunsetEnv(sEnv, "MML_DMN_SRVR_ADDR");
                OMMisc.OMunsetEnv(sEnv, "MML_DOMAIN_NAME");
                OMMisc.OMunsetEnv(sEnv, "MML_LIC_SRVR_ADDR");
                OMMisc.OMunsetEnv(sEnv, "MML_LOC_BROK_ADDR");
                OMMisc.OMunsetEnv(sEnv, "MML_LOG_TYPE");
                OMMisc.OMunsetEnv(sEnv, "MML_LOGGER_ADDR");
                OMMisc.OMunsetEnv(sEnv, "MML_SSL_CLNT_CERT_FILE");
                OMMisc.OMunsetEnv(sEnv, "USER");

                OMMisc.OMunsetEnv(sEnv, "MML_SSL_CERT_NAME");
                if (!MainFrame.IsEmpty(oCfg.MML_DV_OPEN_TIMEOUT))
                    OMMisc.OMunsetEnv(sEnv, "MML_DV_OPEN_TIMEOUT");
                if (!MainFrame.IsEmpty(oCfg.MML_LBI_TIMEOUT))
                    OMMisc.OMunsetEnv(sEnv, "MML_LBI_TIMEOUT");
                return 1;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Writes one settings object into the named environment as MML_* entries. Call it after
        /// ReadConfigFile has filled oCfg and ConfiguationSettings.USER. Only OMException is
        /// caught, returning 0; other exceptions reach the caller.
        /// </summary>
        public static int ApplyConfigSettings(string sEnv, ConfiguationSettings oCfg)
        {
            try
            {
                OMMisc.OMsetEnv(sEnv, "MML_DMN_SRVR_ADDR", oCfg.MML_DMN_SRVR_ADDR);
                OMMisc.OMsetEnv(sEnv, "MML_DOMAIN_NAME", oCfg.MML_DOMAIN_NAME);
                OMMisc.OMsetEnv(sEnv, "MML_LIC_SRVR_ADDR", oCfg.MML_LIC_SRVR_ADDR);
                OMMisc.OMsetEnv(sEnv, "MML_LOC_BROK_ADDR", oCfg.MML_LOC_BROK_ADDR);
                OMMisc.OMsetEnv(sEnv, "MML_LOGGER_ADDR", oCfg.MML_LOGGER_ADDR);
                OMMisc.OMsetEnv(sEnv, "MML_LOG_TYPE", oCfg.MML_LOG_TYPE);

                // The trace entries are set only while application logging is enabled.
                if (AppMain.PUB_bEnableLogging)
                {
                    OMMisc.OMsetEnv(sEnv, "MML_TRACE_RESOLVER", "yes");
                    OMMisc.OMsetEnv(sEnv, "MML_TRACE_TIMED_DEVICE_OPENING", "yes");
                    OMMisc.OMsetEnv(sEnv, "MML_TRACE_BLACK_LISTING", "yes");
                    OMMisc.OMsetEnv(sEnv, "MML_TRACE_CERT_VALIDATION", "yes");
                    OMMisc.OMsetEnv(sEnv, "MML_TRACE_LOGGER", "yes");
                }
                // Revocation checking is kept on for every apply, whether or not logging is on.
                OMMisc.OMsetEnv(sEnv, "MML_SSL_IGNORE_REVOCATION_CHECK", "no");
                // Empty timeouts are skipped, so the environment keeps any value it already had
                // for them.
                if (!MainFrame.IsEmpty(oCfg.MML_DV_OPEN_TIMEOUT))
                    OMMisc.OMsetEnv(sEnv, "MML_DV_OPEN_TIMEOUT", oCfg.MML_DV_OPEN_TIMEOUT);
                if (!MainFrame.IsEmpty(oCfg.MML_LBI_TIMEOUT))
                    OMMisc.OMsetEnv(sEnv, "MML_LBI_TIMEOUT", oCfg.MML_LBI_TIMEOUT);

                // The client certificate path is the application's startup folder plus the
                // configured certificate file name.
                OMMisc.OMsetEnv(sEnv, "MML_SSL_CLNT_CERT_FILE", Application.StartupPath + "\\" + StringTable.CERT_FILE_NAME);
                OMMisc.OMsetEnv(sEnv, "USER", ConfiguationSettings.USER);
                OMMisc.OMsetEnv(sEnv, "MML_SSL_CERT_NAME", oCfg.CERT_NAME);
                return 1;
            }
            catch (OMException ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return 0;
            }
        }

        /// <summary>
        /// Copies the table cell at row oCfg.SYSTEM_INDEX, column iIndex, into sString only when
        /// that cell is defined. When the cell is undefined, or on a logged exception, sString
        /// keeps its previous value. This is what lets callers preset defaults.
        /// </summary>
        private void SetValue(ref string sString, int iIndex, ConfiguationSettings oCfg)
        {
            try
            {
                if (PRI_oSysList.OMisDefined(oCfg.SYSTEM_INDEX, iIndex))
                {
                    sString = PRI_oSysList.OMgetItem(oCfg.SYSTEM_INDEX, iIndex);
                }
            }
            catch (Exception ex)
            {
                 AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Returns the system display name from row iSystem. It returns an empty string for index
        /// -1, an undefined cell or an exception.
        /// </summary>
        private string GetSystemDisp(int iSystem)
        {
            try
            {
                if ((iSystem != -1) && PRI_oSysList.OMisDefined(iSystem, (int)ServerFieldIndex.SYSTEM_DISPLAY_NAME))
                {
                    return PRI_oSysList.OMgetItem(iSystem, (int)ServerFieldIndex.SYSTEM_DISPLAY_NAME);
                }
                return String.Empty;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return String.Empty;
            }
        }

        /// <summary>
        /// Same lookup as GetSystemDisp, but for the gateway display name column.
        /// </summary>
        private string GetGwyDisp(int iSystem)
        {
            try
            {
                if ((iSystem != -1) && PRI_oSysList.OMisDefined(iSystem, (int)ServerFieldIndex.GATEWAY_DISPLAY_NAME))
                {
                    return PRI_oSysList.OMgetItem(iSystem, (int)ServerFieldIndex.GATEWAY_DISPLAY_NAME);
                }
                return String.Empty;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return String.Empty;
            }
        }

        /// <summary>
        /// True only when the market, RMS, interval, history and report connections are all in
        /// STATE_CONNECTED. The indicator status is not part of this test.
        /// </summary>
        public bool IsAllConnected()
        {
            try
            {
                if (PRI_iMarketStatus != (int)OSE_ConnectionState.STATE_CONNECTED ||
                    PRI_iRMSStatus != (int)OSE_ConnectionState.STATE_CONNECTED ||
                    PRI_iINTStatus != (int)OSE_ConnectionState.STATE_CONNECTED ||
                    PRI_iHisStatus != (int)OSE_ConnectionState.STATE_CONNECTED ||
                    PRI_iRepStatus != (int)OSE_ConnectionState.STATE_CONNECTED)
                    return false;
                return true;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return false;
            }
        }

        /// <summary>
        /// Exposes the market-data login flag that ChangeStatus clears on a drop. ChangeStatus
        /// compares it with == true, so a null value is handled there like false.
        /// </summary>
        public bool? LoggedInBRD
        {
            get { return PRI_bLoginBRD; }
        }

        //uses invoke
        public void ChangeStatus(int iStatus, int iType, string sMessage)
        {
            // Records a connection's new state. When a logged-in connection drops, it clears that
            // connection's login flag and decrements PRI_iCount. For market data and history it
            // also stops the matching plugin. Calls from other threads are posted with BeginInvoke
            // and return at once, so the work runs later on the UI thread.
            try
            {
                if (InvokeRequired)
                {
                    BeginInvoke(new StatusChangeHandler(ChangeStatus), iStatus, iType, sMessage);
                    return;
                }

                switch (iType)
                {
                    case OMConnectionType.OM_CONNECTION_INTERVAL:
                        PRI_iINTStatus = iStatus;
                        // The flag test makes the count drop once per disconnect. A second
                        // non-connected status for the same connection finds the flag already
                        // false and does nothing.
                        if (iStatus != (int)OSE_ConnectionState.STATE_CONNECTED)
                        {
                            if (PRI_bLoginINT == true)
                            {
                                PRI_bLoginINT = false;
                                PRI_iCount--;
                            }
                        }
                        break;
                    case OMConnectionType.OM_CONNECTION_MKTDATA:
                        PRI_iMarketStatus = iStatus;
                        if (iStatus != (int)OSE_ConnectionState.STATE_CONNECTED)
                        {
                            if (PRI_bLoginBRD == true)
                            {
                                PRI_bLoginBRD = false;
                                PRI_iCount--;
                                StopMktPlugin();
                            }
                        }
                        break;
                    case OMConnectionType.OM_CONNECTION_RMS:
                        PRI_iRMSStatus = iStatus;
                        if (iStatus != (int)OSE_ConnectionState.STATE_CONNECTED)
                        {
                            if (PRI_bLoginRMS == true)
                            {
                                PRI_bLoginRMS = false;
                                PRI_iCount--;
                            }
                        }
                        break;
                    case OMConnectionType.OM_CONNECTION_HISTORY:
                        PRI_iHisStatus = iStatus;
                        if (iStatus != (int)OSE_ConnectionState.STATE_CONNECTED)
                        {
                            if (PRI_bLoginHIS == true)
                            {
                                PRI_bLoginHIS = false;
                                PRI_iCount--;
                                StopHisPlugin();
                            }
                        }
                        break;
                    case OMConnectionType.OM_CONNECTION_INDICATOR:
                        PRI_iIndStatus = iStatus;
                        if (iStatus != (int)OSE_ConnectionState.STATE_CONNECTED)
                        {
                            if (PRI_bLoginIND == true)
                            {
                                PRI_bLoginIND = false;
                                PRI_iCount--;
                            }
                        }
                        break;
                    case OMConnectionType.OM_CONNECTION_REP:
                        PRI_iRepStatus = iStatus;
                        if (iStatus != (int)OSE_ConnectionState.STATE_CONNECTED)
                        {
                            if (PRI_bLoginREP == true)
                            {
                                PRI_bLoginREP = false;
                                PRI_iCount--;
                            }
                        }
                        break;
                }
                // Market data and history events are forwarded only when data is not denied. RMS
                // and interval events are forwarded only when orders are not denied. Indicator,
                // report and unknown types are always forwarded and return here, so they never
                // touch the timer.
                switch (iType)
                {
                    case OMConnectionType.OM_CONNECTION_MKTDATA:
                        if (!AppMain.PUB_oOmneConn.DenyData && OnStatusChange != null)
                            OnStatusChange(iStatus, iType, sMessage);
                        break;
                    case OMConnectionType.OM_CONNECTION_RMS:
                        if (!AppMain.PUB_oOmneConn.DenyOrder && OnStatusChange != null)
                            OnStatusChange(iStatus, iType, sMessage);
                        break;
                    case OMConnectionType.OM_CONNECTION_INTERVAL:
                        if (!AppMain.PUB_oOmneConn.DenyOrder && OnStatusChange != null)
                            OnStatusChange(iStatus, iType, sMessage);
                        break;
                    case OMConnectionType.OM_CONNECTION_HISTORY:
                        if (!AppMain.PUB_oOmneConn.DenyData && OnStatusChange != null)
                            OnStatusChange(iStatus, iType, sMessage);
                        break;
                    default:
                        if (OnStatusChange != null)
                            OnStatusChange(iStatus, iType, sMessage);
                        return;
                }

                // The timer runs while any of the four main connections is not connected. Once all
                // four are connected it stops, the show flags are reset and a fresh event is sent
                // for each connection, subject to the deny flags. Example: RMS reconnects last, so
                // the timer goes off and events follow for interval, RMS, market data and history.
                if (PRI_iMarketStatus != (int)OSE_ConnectionState.STATE_CONNECTED ||
                    PRI_iRMSStatus != (int)OSE_ConnectionState.STATE_CONNECTED ||
                    PRI_iINTStatus != (int)OSE_ConnectionState.STATE_CONNECTED ||
                    PRI_iHisStatus != (int)OSE_ConnectionState.STATE_CONNECTED)
                {
                    PRI_oTimer.Enabled = true;
                }
                else
                {
                    PRI_oTimer.Enabled = false;
                    PRI_bINTShow = true;
                    PRI_bRMSShow = true;
                    PRI_bBRDShow = true;
                    PRI_bHISShow = true;

                    if (OnStatusChange != null)
                    {
                        if (!AppMain.PUB_oOmneConn.DenyOrder)
                        {
                            OnStatusChange(PRI_iINTStatus, OMConnectionType.OM_CONNECTION_INTERVAL, sMessage);
                            OnStatusChange(PRI_iRMSStatus, OMConnectionType.OM_CONNECTION_RMS, sMessage);
                        }
                        if (!AppMain.PUB_oOmneConn.DenyData)
                        {
                            OnStatusChange(PRI_iMarketStatus, OMConnectionType.OM_CONNECTION_MKTDATA, sMessage);
                            OnStatusChange(PRI_iHisStatus, OMConnectionType.OM_CONNECTION_HISTORY, sMessage);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Copies the cached polling settings into oOptions. This happens when adaptive mode is on,
        /// or always when bForce is true.
        /// </summary>
        public static void GlobalOptionsToBase(GlobalOptions oOptions, bool bForce = false)
        {
            try
            {
                if (PRI_bAdaptiveOn || bForce)
                {
                    oOptions.Polled = OmneConnDetails.PRI_bPolled;
                    oOptions.PolledOB = OmneConnDetails.PRI_bPolledOB;
                    oOptions.PolledCH = OmneConnDetails.PRI_bPolledCH;
                    oOptions.PollFrequency = OmneConnDetails.PRI_iPollFreq;
                    oOptions.PollFrequencyOB = OmneConnDetails.PRI_iPollFreqOB;
                    oOptions.PollFrequencyCH = OmneConnDetails.PRI_iPollFreqCH;
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Saves oOptions' polling settings into the static cache, only in adaptive mode. This lets
        /// GlobalOptionsToBase restore them after GlobalOptionsToAdaptive has overwritten the
        /// options.
        /// </summary>
        public static void GlobalOptionsToCache(GlobalOptions oOptions)
        {
            try
            {
                if (PRI_bAdaptiveOn)
                {
                    PRI_bPolled = oOptions.Polled;
                    PRI_bPolledOB = oOptions.PolledOB;
                    PRI_bPolledCH = oOptions.PolledCH;
                    PRI_iPollFreq = oOptions.PollFrequency;
                    PRI_iPollFreqOB = oOptions.PollFrequencyOB;
                    PRI_iPollFreqCH = oOptions.PollFrequencyCH;
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// sets the grid default to polled mode
        /// also saves the adaptive grid options to cache
        /// </summary>
        /// <param name="oOptions"></param>
        public static void GlobalOptionsToAdaptive(GlobalOptions oOptions)
        {
            try
            {
                if (PRI_bAdaptiveOn)
                {
                    // The cache must be filled before the fixed values below overwrite oOptions.
                    // In the reverse order, the caller's settings would be lost and
                    // GlobalOptionsToBase would restore the fixed ones.
                    GlobalOptionsToCache(oOptions);

                    // All three grids are set to polled mode with the same frequency value of
                    // 1000.
                    oOptions.Polled = true;
                    oOptions.PolledOB = true;
                    oOptions.PolledCH = true;
                    oOptions.PollFrequency = 1000;
                    oOptions.PollFrequencyOB = 1000;
                    oOptions.PollFrequencyCH = 1000;
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
    }
}
