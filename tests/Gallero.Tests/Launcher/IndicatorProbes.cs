using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using com.welteno.gallero;

namespace Gallero.Tests
{
    /// <summary>
    /// Test-only probes of the third-party indicator sources (launcher mode "indicators"), run in
    /// the program's domain on its UI thread; a probe answers null to be asked again. Other probes
    /// go to GridProbes (chart:SYMBOL:EXCH ...) and RiskProbes (select:, click:, value: ...).
    ///   third                   - the main window's Third Party menu items once it has them
    ///   login:SOURCE:USER:PWD   - clicks the source's menu item, fills its login window and logs in;
    ///                             answers the source's menu items once it is validated, or the
    ///                             login window's message once it shows one
    ///   scanner:SOURCE          - clicks the source's Sentiment Scanner menu item; answers the scanner's
    ///                             title and its rows (symbol=News Sentiment, comma separated) once it
    ///                             lists two or more
    ///   indicator:SOURCE:IND    - clicks the open chart's Third Party item of the indicator, ticks
    ///                             News Sentiment in the Add Indicator window and presses OK; answers
    ///                             how many of the line's values are its bar's close less the one
    ///                             before, of those set, once they are set
    ///   follow:IND:ACCOUNT      - in the open Manage Indicators, makes the indicator's row current,
    ///                             presses Follow, selects the account in the Follow window and presses
    ///                             its Follow; answers "sent" once the Follow window closed, or its message
    /// </summary>
    public static class IndicatorProbes
    {
        private const BindingFlags ALL = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
        private static bool PRI_bSent, PRI_bFollowed;

        public static void Probe()
        {
            string sArg = ((string[])AppDomain.CurrentDomain.GetData("args"))[0];
            string[] sArgs = sArg.Split(':');
            MainFrame oMain = AppMain.PUB_oMainFrame;
            AppDomain.CurrentDomain.SetData("answer", (string)oMain.Invoke(new Func<string>(() => Run(oMain, sArgs) ?? "")));
            if ((string)AppDomain.CurrentDomain.GetData("answer") == "unknown probe")
                (sArgs[0] == "chart" || sArgs[0] == "errors" ? (Action)GridProbes.Probe : RiskProbes.Probe)();
            else if ((string)AppDomain.CurrentDomain.GetData("answer") == "")
                AppDomain.CurrentDomain.SetData("answer", null);
        }

        private static Form Find(string sType)
        {
            return Application.OpenForms.Cast<Form>().LastOrDefault(f => f.GetType().Name == sType);
        }

        private static object Field(object oObj, string sName)
        {
            return oObj.GetType().GetField(sName, ALL).GetValue(oObj);
        }

        private static MenuItem Source(MainFrame oMain, string sSource)
        {
            return ((MenuItem)Field(oMain, "PRI_oMnuThirdParty")).MenuItems.Cast<MenuItem>().First(m => (string)m.Tag == sSource);
        }

        private static string Run(MainFrame oMain, string[] sArgs)
        {
            switch (sArgs[0])
            {
                case "third":
                    {
                        MenuItem oThird = (MenuItem)Field(oMain, "PRI_oMnuThirdParty");
                        return oThird.MenuItems.Count == 0 ? null : oThird.Visible + " " + string.Join(",", oThird.MenuItems.Cast<MenuItem>().Select(m => m.Text));
                    }
                case "login":
                    {
                        MenuItem oSource = Source(oMain, sArgs[1]);
                        if (SourceHandler.IsValidated(sArgs[1]) && oSource.MenuItems.Count > 0)
                        {
                            PRI_bSent = false;
                            return string.Join(",", oSource.MenuItems.Cast<MenuItem>().Select(m => m.Text));
                        }
                        Login oLogin = Application.OpenForms.OfType<Login>().LastOrDefault(f => f.Source == sArgs[1] && f.Visible);
                        Label oFailed = oLogin == null ? null : (Label)Field(oLogin, "PRI_oLblFailed");
                        if (PRI_bSent && oFailed != null && oFailed.Visible && oFailed.Text.Length > 0)
                        {
                            PRI_bSent = false;
                            return oFailed.Text.Replace("\n", " ").Trim();
                        }
                        Form oBox = Find("MessageBoxForm");
                        if (oBox != null)
                            return "message " + ((string)oBox.GetType().GetField("msgbox_text", ALL).GetValue(oBox)).Replace("\n", " / ");
                        // later, so that a window or message it opens does not hold this probe
                        if (oLogin == null && !PRI_bSent)
                            oMain.BeginInvoke(new Action(oSource.PerformClick));
                        else if (oLogin != null && !PRI_bSent)
                        {
                            ((TextBox)Field(oLogin, "PRI_oTxtUserId")).Text = sArgs[2];
                            ((TextBox)Field(oLogin, "PRI_oTxtPassword")).Text = sArgs[3];
                            oFailed.Text = string.Empty;
                            oMain.BeginInvoke(new Action(() => typeof(Login).GetMethod("doLogin", ALL).Invoke(oLogin, null)));
                            PRI_bSent = true;
                        }
                        return null;
                    }
                case "scanner":
                    {
                        Form oScanner = Find("NewsScanner");
                        if (oScanner == null && !PRI_bSent)
                        {
                            // later, so that the window it opens does not hold this probe
                            oMain.BeginInvoke(new Action(Source(oMain, sArgs[1]).MenuItems.Cast<MenuItem>().First(m => m.Text == "Sentiment Scanner").PerformClick));
                            PRI_bSent = true;
                        }
                        ListView oRows = oScanner == null ? null : (ListView)Field(oScanner, "PRI_oLvSymbols");
                        if (oRows == null || oRows.Items.Count < 2)
                            return null;
                        PRI_bSent = false;
                        return oScanner.Text + ": " + string.Join(",", oRows.Items.Cast<ListViewItem>().Select(r => r.Text + "=" + r.SubItems[1].Text));
                    }
                case "indicator":
                    {
                        TimeBars oChart = (TimeBars)Find("TimeBars");
                        AxSTOCKCHARTXLib.AxStockChartX oAx = (AxSTOCKCHARTXLib.AxStockChartX)Field(oChart, "PRI_oChart");
                        Form oEntry = Find("IndicatorEntry");
                        string sLine = "News Sentiment (" + Field(oChart, "PRI_sSymbol") + ")";
                        if (oEntry != null)
                        {
                            ((CheckedListBox)Field(oEntry, "PRI_oLstLines")).SetItemChecked((int)IndDataPos.Sentiment, true);
                            ((Button)Field(oEntry, "PRI_oBnOK")).PerformClick();
                            return null;
                        }
                        if (oAx.GetPanelBySeriesName(sLine) < 0)
                        {
                            if (!PRI_bSent)
                            {
                                ToolStripMenuItem oSource = ((ToolStripMenuItem)Field(oChart, "PRI_oMnuThirdParty")).DropDownItems.OfType<ToolStripMenuItem>().First(m => (string)m.Tag == sArgs[1]);
                                oSource.DropDownItems.OfType<ToolStripMenuItem>().First(m => (string)m.Tag == sArgs[2]).PerformClick();
                                PRI_bSent = true;
                            }
                            return null;
                        }
                        int[] oSet = Enumerable.Range(2, oAx.RecordCount - 1).Where(i => oAx.GetValue(sLine, i) != 0).ToArray();
                        if (oSet.Length == 0)
                            return null;
                        return oSet.Count(i => Math.Abs(oAx.GetValue(sLine, i) - (oAx.GetValue(TimeBars.CLOSE, i) - oAx.GetValue(TimeBars.CLOSE, i - 1))) < 1e-6) + " of " + oSet.Length;
                    }
                case "follow":
                    {
                        if (PRI_bFollowed)
                        {
                            Form oShown = Find("FollowIndicator");
                            string sMsg = oShown != null && oShown.Visible ? ((Label)Field(oShown, "PRI_oLblMsg")).Text : "sent";
                            return sMsg.Length == 0 ? null : sMsg;
                        }
                        Form oManage = Find("ManageIndicators");
                        Xceed.Grid.GridControl oInds = oManage == null ? null : (Xceed.Grid.GridControl)Field(oManage, "PRI_oGridInd");
                        Xceed.Grid.DataRow oRow = oInds == null ? null : oInds.DataRows.Cast<Xceed.Grid.DataRow>().FirstOrDefault(r => (string)r.Tag == sArgs[1]);
                        if (oRow == null)
                            return null;
                        oInds.CurrentRow = oRow;
                        oManage.GetType().GetMethod("BnFollowClick", ALL).Invoke(oManage, new object[] { null, EventArgs.Empty });
                        Form oFollow = Find("FollowIndicator");
                        ListBox oList = (ListBox)Field(oFollow, "PRI_oLbAccount");
                        object oItem = oList.Items.Cast<object>().FirstOrDefault(o => o.ToString().Contains(sArgs[2]));
                        if (oItem == null)
                            return null;
                        oList.SelectedItems.Add(oItem);
                        // later, so that a message it shows does not hold this probe
                        oFollow.BeginInvoke(new Action(() => oFollow.GetType().GetMethod("BnFollowClick", ALL).Invoke(oFollow, new object[] { null, EventArgs.Empty })));
                        PRI_bFollowed = true;
                        return null;
                    }
            }
            return "unknown probe";
        }
    }
}
