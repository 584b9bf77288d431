/*
 * Keeps UI phrase tables for several languages, filled from server replies and broadcast updates,
 * and offers lookups that fall back to the key itself when no translation exists. A request goes
 * out through RqGetAllData, and each reply reaches the request notify, which stores one phrase per
 * message through HandleData. When doInitialCheck returns -1 the main frame's CompleteLocInfo is
 * posted, and Initiate then builds code/display-name maps and picks a language through a chain of
 * fallbacks. Later updates arrive through the watch notify and HandleDataBrd on the UI thread;
 * they also register new codes and fire OnSelectLanguage when the current language changes. All
 * state is static except the per-instance sequence number.
 */
namespace com.welteno.gallero
{
    using com.prideren.omne.om;
    using com.prideren.omne.ose;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using Xceed.Grid;

    /// <summary>
    /// One instance serves as both the request callback and the watch callback, so reply and
    /// broadcast messages share the same phrase tables.
    /// </summary>
    public class Localized : RqCb, WatchCb
    {
        /// <summary>
        /// Backed by m_OnSelectLanguage; Clear sets that field to null, so subscribers must
        /// subscribe again after a Clear.
        /// </summary>
        public static event Action OnSelectLanguage
        {
            add
            {
                m_OnSelectLanguage = (Action)Delegate.Combine(m_OnSelectLanguage, value);
            }

            remove
            {
                m_OnSelectLanguage = (Action)Delegate.Remove(m_OnSelectLanguage, value);
            }
        }

        /// <summary>
        /// Every table starts empty, so lookups work before any data arrives, and GetValue returns
        /// keys unchanged until a language is selected.
        /// </summary>
        static Localized()
        {
            PUB_oLocalizedDev = new Dictionary<string, string>();
            PUB_oLocalizedAll = new Dictionary<string, Dictionary<string, string>>();
            PRI_oFailedCodes = new Hashtable();
            PUB_oDisplayToCode = new Dictionary<string, string>();
            PUB_oCodeToDisplay = new Dictionary<string, string>();
            // The single callback instance that RqGetAllData passes with its request.
            PUB_oRqCB = new Localized();
        }

        /// <summary>
        /// Fills the table that LoadFromFile builds. Writing the same key again with an equal value
        /// changes nothing, and a different value overwrites the old one.
        /// </summary>
        public static void AddValueDev(string sKey, string sValue)
        {
            try
            {
                if (PUB_oLocalizedDev.ContainsKey(sKey) && (PUB_oLocalizedDev[sKey] == sValue))
                {
                    return;
                }
                PUB_oLocalizedDev[sKey] = sValue;
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Clears the selection so that GetValue returns keys unchanged. The event fires only when
        /// something was actually selected before.
        /// </summary>
        public static bool ApplyDefault()
        {
            try
            {
                // Nothing is selected, so the call returns true without raising the event.
                if ((PUB_sCurr == null) && (PUB_oLocalized == null))
                {
                    return true;
                }
                PUB_oLocalized = null;
                PUB_sCurr = null;
                if (m_OnSelectLanguage != null)
                {
                    m_OnSelectLanguage();
                }
                return true;
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
                return false;
            }
        }

        /// <summary>
        /// A code counts as usable only after it has both phrases and a display name.
        /// GetDisplayOrDefault relies on this before it indexes PUB_oCodeToDisplay directly.
        /// </summary>
        public static bool AttemptLanguage(string sLang)
        {
            try
            {
                if (sLang == null)
                {
                    return false;
                }
                if (!PUB_oLocalizedAll.ContainsKey(sLang))
                {
                    return false;
                }
                // A code stored by HandleData but not yet processed by Initiate has phrases and no
                // display name, so it fails here.
                return PUB_oCodeToDisplay.ContainsKey(sLang);
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
                return false;
            }
        }

        /// <summary>
        /// Empties the shared tables but leaves PUB_oLocalizedDev and PUB_bDefGot as they are.
        /// PUB_oLocalized is not set to null; the dictionary it points to is emptied.
        /// </summary>
        public static void Clear()
        {
            try
            {
                if (PUB_oLocalized != null)
                {
                    PUB_oLocalized.Clear();
                }
                if (PUB_oLocalizedAll != null)
                {
                    PUB_oLocalizedAll.Clear();
                }
                if (PUB_oDisplayToCode != null)
                {
                    PUB_oDisplayToCode.Clear();
                }
                if (PUB_oCodeToDisplay != null)
                {
                    PUB_oCodeToDisplay.Clear();
                }
                PRI_oFailedCodes.Clear();
                PUB_sCurr = null;
                // Every subscriber is dropped along with the data.
                m_OnSelectLanguage = null;
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Callback for the request sent by RqGetAllData; it is called once per reply message.
        /// </summary>
        public void notify(OMRequest oOMReq, OMNM oMnm, object oContext)
        {
            try
            {
                string sMsg;
                int retVal = AppMain.PUB_oCommonFuns.doInitialCheck(oMnm, oOMReq, out sMsg);
                string request = oOMReq.OMgetRequest();
                if (retVal == 0)
                {
                    AppMain.PUB_oOmneConn.removeREPRequest(oOMReq);
                    return;
                }
                // In this class, the -1 result is the only path that starts CompleteLocInfo, and
                // it is posted to the UI thread.
                if (retVal == -1)
                {
                    AppMain.PUB_oOmneConn.removeREPRequest(oOMReq);
                    AppMain.PUB_oMainFrame.BeginInvoke(new System.Action(AppMain.PUB_oMainFrame.CompleteLocInfo));
                    return;
                }
                // Any other result carries one phrase. Only the phrase is stored here; display
                // names for new codes are registered later by Initiate.
                this.HandleData(oMnm);
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        public void HandleDataBrd(OMNM oMnm)
        {
            try
            {
                // Runs on the UI thread, where the phrase tables are also read.
                if (AppMain.PUB_oMainFrame.InvokeRequired)
                {
                    AppMain.PUB_oMainFrame.BeginInvoke(new Action<OMNM>(this.HandleDataBrd), new object[] { oMnm });
                    return;
                }
                // All three fields must be present, otherwise reading index 0 below would have
                // nothing to read.
                if ((oMnm.OMgetFieldCount(0xd023) == 0) || ((oMnm.OMgetFieldCount(0xd024) == 0) || (oMnm.OMgetFieldCount(0xd025) == 0)))
                {
                    return;
                }
                string sDisplay = null;
                string sEnglish = null;
                bool bNewCode = false;
                string key = oMnm.OMgetDataString(0xd023, 0);
                string str4 = oMnm.OMgetDataString(0xd024, 0);
                string str5 = oMnm.OMgetDataString(0xd025, 0);
                // The third field may be empty, because an empty value is how a phrase is deleted.
                if (string.IsNullOrEmpty(key) || string.IsNullOrEmpty(str4))
                {
                    return;
                }
                // The sentinel stands for "no language" and is never stored as a code.
                if (key == "(Default)")
                {
                    return;
                }
                Dictionary<string, string> dictionary2 = null;
                if (!PUB_oLocalizedAll.ContainsKey(key))
                {
                    dictionary2 = new Dictionary<string, string>();
                    bNewCode = true;
                    // The code is new, so its display name is computed now, unlike in HandleData.
                    // Add throws if another code already has this display name; the catch then
                    // logs it and this update is not stored.
                    sDisplay = ProcessCode(key, ref sEnglish);
                    PUB_oCodeToDisplay.Add(key, sDisplay);
                    PUB_oDisplayToCode.Add(sDisplay, key);
                    PUB_oLocalizedAll.Add(key, dictionary2);
                }
                else
                {
                    dictionary2 = PUB_oLocalizedAll[key];
                }
                // An empty translation removes the phrase. GetValue then falls back to returning
                // the key.
                if (string.IsNullOrEmpty(str5))
                {
                    dictionary2.Remove(str4);
                }
                else
                {
                    dictionary2[str4] = str5;
                }
                // sDisplay stays null for a code that was already known, so HandleDataBrd2 reports
                // only new codes to Preferences.
                this.HandleDataBrd2(key, sDisplay, bNewCode);
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Marshals itself to the UI thread, so it can be called from any thread.
        /// </summary>
        public void HandleDataBrd2(string sCode, string sDisplay, bool bNewCode)
        {
            try
            {
                if (AppMain.PUB_oMainFrame.InvokeRequired)
                {
                    AppMain.PUB_oMainFrame.BeginInvoke(new Action<string, string, bool>(this.HandleDataBrd2), new object[] { sCode, sDisplay, bNewCode });
                    return;
                }
                // PUB_oLocalized points at the same inner dictionary that was just edited, so
                // subscribers only need to be told to re-read.
                if ((PUB_sCurr == sCode) && (m_OnSelectLanguage != null))
                {
                    m_OnSelectLanguage();
                }
                // Tells the preferences UI about a newly arrived language.
                if (bNewCode && (sDisplay != null))
                {
                    Preferences.OnLanguageAdded(sDisplay);
                }
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Returns true when the code is now selected, false when no phrases exist for it. In that
        /// case the previous selection stays.
        /// </summary>
        public static bool SelectLanguage(string sLang, bool bApplyDefault = false)
        {
            try
            {
                if (sLang == null)
                {
                    // A null code clears the selection only when asked to; otherwise the call
                    // fails and the fallbacks in SelectSomeLanguage run.
                    if (bApplyDefault)
                    {
                        return ApplyDefault();
                    }
                    return false;
                }
                // Selecting the current code again does not fire the event.
                if (sLang == PUB_sCurr)
                {
                    return true;
                }
                if (!PUB_oLocalizedAll.ContainsKey(sLang))
                {
                    return false;
                }
                // The reference is shared, not copied, so later broadcast edits to this language
                // show up in GetValue at once.
                PUB_oLocalized = PUB_oLocalizedAll[sLang];
                PUB_sCurr = sLang;
                if (m_OnSelectLanguage != null)
                {
                    m_OnSelectLanguage();
                }
                return true;
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
                return false;
            }
        }

        /// <summary>
        /// Picks a language and then refreshes the preferences language list, passing null for the
        /// display name.
        /// </summary>
        public static void SelectLanguage()
        {
            try
            {
                SelectSomeLanguage();
                Preferences.OnLanguageAdded(null);
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Tries, in order, the saved code, its two-letter language, StringTable.SYSTEM_CULTURE,
        /// and that culture's two-letter language. Example: saved "fr-CA" has no phrases but "fr"
        /// does, so the second step selects "fr". If every step fails, the earlier selection
        /// remains.
        /// </summary>
        private static void SelectSomeLanguage()
        {
            try
            {
                // With DefaultLanguageSelected set and a null saved code, ApplyDefault succeeds
                // here and no fallback runs.
                if (!SelectLanguage(AppMain.PUB_oGlobalOptions.LanguageCode, AppMain.PUB_oGlobalOptions.DefaultLanguageSelected))
                {
                    CultureInfo culture = GetCulture(AppMain.PUB_oGlobalOptions.LanguageCode);
                    object obj2 = culture;
                    if ((obj2 != null) && SelectLanguage(((CultureInfo)obj2).TwoLetterISOLanguageName, false))
                    {
                        return;
                    }
                    // The system culture code is tried as given before it is reduced to its
                    // language.
                    if (SelectLanguage(StringTable.SYSTEM_CULTURE, false))
                    {
                        return;
                    }
                    CultureInfo systemCulture = GetCulture(StringTable.SYSTEM_CULTURE);
                    if (systemCulture != null)
                    {
                        SelectLanguage(systemCulture.TwoLetterISOLanguageName, false);
                    }
                }
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Reduces a culture to the code used for lookups. "de-AT" gives "de" when a "de" culture
        /// exists. For zh, bn and ml the full name is kept, because those codes are mapped to
        /// specific regional cultures in ProcessCode.
        /// </summary>
        private static string GetParentCulture(CultureInfo oCi)
        {
            string twoLetterISOLanguageName;
            try
            {
                twoLetterISOLanguageName = oCi.TwoLetterISOLanguageName;
                switch (twoLetterISOLanguageName)
                {
                    case "zh":
                    case "bn":
                    case "ml":
                        twoLetterISOLanguageName = oCi.Name;
                        break;

                    default:
                        // If the two-letter code does not resolve, the full culture name is the
                        // only usable code.
                        if (GetCulture(oCi.TwoLetterISOLanguageName) == null)
                        {
                            twoLetterISOLanguageName = oCi.Name;
                        }
                        else
                        {
                            twoLetterISOLanguageName = oCi.TwoLetterISOLanguageName;
                        }
                        break;
                }
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
                twoLetterISOLanguageName = oCi.TwoLetterISOLanguageName;
            }
            return twoLetterISOLanguageName;
        }

        /// <summary>
        /// Returns null for empty codes, for codes that contain a space, and for names the runtime
        /// rejects. Rejected names are remembered in PRI_oFailedCodes, so a bad code costs at most
        /// one exception.
        /// </summary>
        private static CultureInfo GetCulture(string sCode)
        {
            try
            {
                if (string.IsNullOrEmpty(sCode))
                {
                    return null;
                }
                if (PRI_oFailedCodes.ContainsKey(sCode))
                {
                    return null;
                }
                // A value that contains a space, such as a display name, is never a culture name,
                // so it is rejected without asking the runtime.
                if (sCode.Contains<char>(' '))
                {
                    if (!PRI_oFailedCodes.ContainsKey(sCode))
                    {
                        PRI_oFailedCodes.Add(sCode, null);
                    }
                    return null;
                }
                // GetCultureInfo throws for names it does not know; the catch below turns that
                // into null.
                return CultureInfo.GetCultureInfo(sCode);
            }
            catch
            {
                // The hashtable is used as a set; its values are always null.
                if (!PRI_oFailedCodes.ContainsKey(sCode))
                {
                    PRI_oFailedCodes.Add(sCode, null);
                }
                return null;
            }
        }

        /// <summary>
        /// Reverse of GetDisplay. Both return null for unknown input rather than throwing.
        /// </summary>
        public static string GetCode(string sDisplay)
        {
            try
            {
                if ((sDisplay == null) || (PUB_oDisplayToCode == null))
                {
                    return null;
                }
                if (PUB_oDisplayToCode.ContainsKey(sDisplay))
                {
                    return PUB_oDisplayToCode[sDisplay];
                }
                return null;
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
                return null;
            }
        }

        public static string GetDisplay(string sCode)
        {
            try
            {
                if ((sCode == null) || (PUB_oCodeToDisplay == null))
                {
                    return null;
                }
                if (PUB_oCodeToDisplay.TryGetValue(sCode, out string st))
                {
                    return st;
                }
                return null;
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
                return null;
            }
        }

        /// <summary>
        /// Applies the same fallback chain as SelectSomeLanguage but returns a display name. When
        /// nothing matches it returns the "(Default)" sentinel, which equals DEF_LNG.
        /// </summary>
        public static string GetDisplayOrDefault(string sCode)
        {
            try
            {
                string str;
                // Indexing directly is safe after AttemptLanguage, because that check already
                // confirmed the display-name entry exists.
                if (AttemptLanguage(sCode))
                {
                    return PUB_oCodeToDisplay[sCode];
                }
                CultureInfo culture = GetCulture(sCode);
                CultureInfo ci = culture;
                if ((culture != null) && AttemptLanguage(ci.TwoLetterISOLanguageName))
                {
                    return PUB_oCodeToDisplay[ci.TwoLetterISOLanguageName];
                }
                if (AttemptLanguage(StringTable.SYSTEM_CULTURE))
                {
                    return PUB_oCodeToDisplay[StringTable.SYSTEM_CULTURE];
                }
                CultureInfo info2 = GetCulture(StringTable.SYSTEM_CULTURE);
                ci = info2;
                if ((info2 != null) && AttemptLanguage(ci.TwoLetterISOLanguageName))
                {
                    str = PUB_oCodeToDisplay[ci.TwoLetterISOLanguageName];
                }
                else
                {
                    str = "(Default)";
                }
                return str;
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
                return "(Default)";
            }
        }

        /// <summary>
        /// The key itself serves as the fallback text. Without a selected language, or with a
        /// missing phrase, the caller gets the key back unchanged.
        /// </summary>
        public static string GetValue(string sKey)
        {
            string str;
            try
            {
                if ((PUB_oLocalized == null) || (sKey == null))
                {
                    return sKey;
                }
                if (PUB_oLocalized.TryGetValue(sKey, out str))
                {
                    return str;
                }
                return sKey;
            }
            catch
            {
                return sKey;
            }
        }

        /// <summary>
        /// Looks up the text that Phoenix.GetKeyText returns for the key, and returns the original
        /// key whenever no distinct translation exists.
        /// </summary>
        public static string GetValueMnemonic(string sKey)
        {
            try
            {
                return GetValueMnemonic(Phoenix.GetKeyText(sKey), sKey);
            }
            catch
            {
                return sKey;
            }
        }

        /// <summary>
        /// Returns the second argument unless a translation exists that differs from the lookup
        /// key. Example: "File" mapped to "Fichier" returns "Fichier", while "File" mapped to
        /// "File" returns sMnemonicKey.
        /// </summary>
        public static string GetValueMnemonic(string sKey, string sMnemonicKey)
        {
            string str;
            try
            {
                if ((PUB_oLocalized == null) || (sKey == null))
                {
                    return sMnemonicKey;
                }
                if (PUB_oLocalized.TryGetValue(sKey, out str))
                {
                    if (sKey == str)
                    {
                        return sMnemonicKey;
                    }
                    return str;
                }
                return sMnemonicKey;
            }
            catch
            {
                return sMnemonicKey;
            }
        }

        /// <summary>
        /// Stores one phrase from a reply message without marshalling to the UI thread and without
        /// firing the event.
        /// </summary>
        private void HandleData(OMNM oMnm)
        {
            try
            {
                string key = oMnm.OMgetDataString(0xd023, 0);
                string sValue = oMnm.OMgetDataString(0xd024, 0);
                string str3 = oMnm.OMgetDataString(0xd025, 0);
                if (string.IsNullOrEmpty(key) || string.IsNullOrEmpty(sValue))
                {
                    return;
                }
                if (key == "(Default)")
                {
                    return;
                }
                // Creates the code's table on its first phrase. No display-name entry is made
                // here, so AttemptLanguage stays false for this code until Initiate runs.
                Dictionary<string, string> dictionary = null;
                if (!PUB_oLocalizedAll.ContainsKey(key))
                {
                    dictionary = new Dictionary<string, string>();
                    PUB_oLocalizedAll.Add(key, dictionary);
                }
                else
                {
                    dictionary = PUB_oLocalizedAll[key];
                }
                if (string.IsNullOrEmpty(str3))
                {
                    dictionary.Remove(sValue);
                }
                else
                {
                    dictionary[sValue] = str3;
                }
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Watch callback. Type 1 takes the first message of the watched request's first reply;
        /// type 2 uses the pushed message directly. Every other type is ignored.
        /// </summary>
        public void notify(OMNM oMnmMain, int iType, WatchInfo oWatch, object oContext)
        {
            try
            {
                OMNM oMnm = null;
                OMResponse response = null;
                switch (iType)
                {
                    case 1:
                        response = oWatch.getRqObj().OMgetRp(0);
                        IList oMRpMsgs = response.OMgetRpMsgs();
                        oMnm = (OMNM)oMRpMsgs[0];
                        break;

                    case 2:
                        oMnm = oMnmMain;
                        break;

                    default:
                        return;
                }
                // A pushed message whose stream sequence number equals the last one handled is
                // skipped, so a repeated delivery is applied once. PRI_iSeqNo starts at -1, so the
                // first message passes.
                if (iType == 2)
                {
                    long repStreamSequenceNo = AppMain.PUB_oOmneConn.GetRepStreamSequenceNo();
                    if (this.PRI_iSeqNo == repStreamSequenceNo)
                    {
                        return;
                    }
                    this.PRI_iSeqNo = repStreamSequenceNo;
                }
                this.HandleDataBrd(oMnm);
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Builds the display name for a code. "fr" gives the English name followed by the native
        /// name, for example "French français". "en" and "en-us" give the English name alone, and a
        /// code with no culture gives the code unchanged. English codes are also written to
        /// sEnglishCode and set PUB_bDefGot.
        /// </summary>
        public static string ProcessCode(string sCode, ref string sEnglishCode)
        {
            string str;
            try
            {
                CultureInfo culture = null;
                bool flag = false;
                try
                {
                    // The inner catch keeps culture null on any failure, so the code falls back to
                    // being its own display name.
                    switch (sCode.ToLower())
                    {
                        case "en":
                        case "en-us":
                            sEnglishCode = sCode;
                            culture = GetCulture(sCode);
                            flag = true;
                            break;

                        // "english" is not a culture name, so culture stays null and the display
                        // name is the code itself.
                        case "english":
                            sEnglishCode = sCode;
                            flag = true;
                            break;

                        // These bare codes are resolved through the specific regional cultures
                        // named here.
                        case "zh":
                            culture = GetCulture("zh-hans");
                            break;

                        case "ml":
                            culture = GetCulture("ml-in");
                            break;

                        case "bn":
                            culture = GetCulture("bn-in");
                            break;

                        default:
                            culture = GetCulture(sCode);
                            break;
                    }
                }
                catch
                {
                }

                // An English culture shows only its English name; any other culture shows its
                // English and native names together.
                if (culture != null)
                {
                    if (flag)
                    {
                        str = culture.EnglishName;
                    }
                    else if (culture.EnglishName.StartsWith("English"))
                    {
                        str = culture.EnglishName;
                    }
                    else
                    {
                        str = culture.EnglishName + " " + culture.NativeName;
                    }
                }
                else
                {
                    str = sCode;
                }

                if (flag)
                {
                    PUB_bDefGot = true;
                }
                return str;
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
                return sCode;
            }
        }

        public static void AddGd(GridEx oGd)
        {
            try
            {
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Registers display names for every code received so far, in sorted code order, then picks
        /// a language. A code that is already registered (for example by an earlier broadcast or a
        /// second call) is skipped.
        /// </summary>
        public static void Initiate()
        {
            try
            {
                string str;
                string sEnglishCode = null;
                // With no codes received, the preferences list is still refreshed, but no language
                // is selected.
                if (PUB_oLocalizedAll.Count == 0)
                {
                    Preferences.OnLanguageAdded(null);
                    return;
                }
                string[] destination = new string[PUB_oLocalizedAll.Count];
                PUB_oLocalizedAll.Keys.CopyTo(destination, 0);
                // Sorting gives a fixed registration order regardless of dictionary order; the
                // default string comparer is used.
                Array.Sort<string>(destination);
                foreach (string key in destination)
                {
                    if (PUB_oCodeToDisplay.ContainsKey(key))
                    {
                        continue;
                    }
                    str = ProcessCode(key, ref sEnglishCode);
                    // Add throws on a display name that is already taken. The catch then ends the
                    // loop, and SelectLanguage below is not reached.
                    PUB_oDisplayToCode.Add(str, key);
                    PUB_oCodeToDisplay.Add(key, str);
                }
                // Selection runs only after every code has a display name, because
                // AttemptLanguage-style checks need both maps.
                SelectLanguage();
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Reads en.txt from the working directory into the development table, mapping each line to
        /// itself.
        /// </summary>
        public static void LoadFromFile()
        {
            try
            {
                string str;
                using (TextReader reader = File.OpenText("en.txt"))
                {
                    while ((str = reader.ReadLine()) != null)
                    {
                        AddValueDev(str, str);
                    }
                    reader.Close();
                }
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Asks for all phrase data, with PUB_oRqCB as the callback; the replies arrive in the
        /// request notify.
        /// </summary>
        public static void RqGetAllData()
        {
            try
            {
                OmneRequestInfo oInfo = new OmneRequestInfo();
                oInfo.PUB_sRequestName = "mrv_phrase_show_tree_koi";
                OmneRequestParams params1 = new OmneRequestParams();
                params1.PUB_iMnmIdKey = 30002;
                params1.PUB_sValue = "Welteno Trader Pro";
                oInfo.PUB_oRequestParams.Add(params1);
                OmneRequestParams params2 = new OmneRequestParams();
                params2.PUB_iMnmIdKey = 20103;
                params2.PUB_sValue = 53284.ToString();
                oInfo.PUB_oRequestParams.Add(params2);
                AppMain.PUB_oOmneConn.putREPRequest(oInfo, PUB_oRqCB, null);
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Builds one message stream from every "&lt;code&gt;.txt" in the localized folder and
        /// writes it to localized.mnm. en.txt is included too, so English maps to itself.
        /// </summary>
        public static void WriteFile()
        {
            try
            {
                OMMessage oStreamMsg = new OMMessage();
                string[] files = Directory.GetFiles("localized\\");
                foreach (string str in files)
                {
                    FileInfo info = new FileInfo(str);
                    // The second dot-separated part must be "txt". "fr.txt" gives code "fr", while
                    // "fr.old.txt" is skipped. A name with no dot has no second part; the index
                    // then throws and the catch abandons the whole export.
                    string[] strArray = info.Name.Split(new char[] { '.' });
                    if (strArray[1] == "txt")
                    {
                        WriteFileOMNM(ref oStreamMsg, strArray[0]);
                    }
                }
                // The stream is written only after every file has been appended.
                OMFileStream stream = new OMFileStream(2, "localized\\localized.mnm", "outfile");
                stream.OMputMessage(oStreamMsg);
                stream.OMcloseStream();
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Pairs lines of en.txt and the language file by position, so line n of each becomes the
        /// key and value of one record. An empty translation line yields an empty value, which
        /// HandleDataBrd treats as a deletion.
        /// </summary>
        public static void WriteFileOMNM(ref OMMessage oMsg, string sLang)
        {
            try
            {
                string str;
                string str2;
                TextReader reader = File.OpenText("localized\\en.txt");
                TextReader reader2 = File.OpenText("localized\\" + sLang + ".txt");
                // Reading stops at the end of the shorter file, so extra lines in either file are
                // dropped.
                while (((str = reader.ReadLine()) != null) && ((str2 = reader2.ReadLine()) != null))
                {
                    OMNM omnm = new OMNM();
                    omnm.OMaddData(0x7532, "Welteno Trader Pro");
                    omnm.OMaddData(0xd023, sLang);
                    omnm.OMaddData(0xd024, str);
                    omnm.OMaddData(0xd025, str2);
                    oMsg.OMappendBuf(omnm.OMwriteBuf());
                }
                reader.Close();
                reader2.Close();
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Development table from LoadFromFile, separate from the per-language tables.
        /// </summary>
        public static Dictionary<string, string> PUB_oLocalizedDev;
        /// <summary>
        /// Table of the selected language, or null when none is selected. It is the same object as
        /// one of the inner tables in PUB_oLocalizedAll.
        /// </summary>
        public static Dictionary<string, string> PUB_oLocalized;
        /// <summary>
        /// Language code mapped to a table of key text and translation.
        /// </summary>
        public static Dictionary<string, Dictionary<string, string>> PUB_oLocalizedAll;
        /// <summary>
        /// Codes already known to fail culture lookup.
        /// </summary>
        private static Hashtable PRI_oFailedCodes;
        public static string PUB_sCurr;
        /// <summary>
        /// Shared callback instance created in the static constructor.
        /// </summary>
        public static Localized PUB_oRqCB;
        /// <summary>
        /// Kept in step with PUB_oCodeToDisplay; both are filled together by HandleDataBrd and
        /// Initiate.
        /// </summary>
        public static Dictionary<string, string> PUB_oDisplayToCode;
        public static Dictionary<string, string> PUB_oCodeToDisplay;
        public const string DEF_LNG = "(Default)";
        /// <summary>
        /// Set by ProcessCode once any English code has been processed.
        /// </summary>
        public static bool PUB_bDefGot;
        public static string PUB_sDefGot;
        private static Action m_OnSelectLanguage;
        /// <summary>
        /// Last stream sequence number handled by this instance's watch callback.
        /// </summary>
        private long PRI_iSeqNo = -1L;
    }
}
