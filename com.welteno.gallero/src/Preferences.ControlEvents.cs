using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using Xceed.Grid;


namespace com.welteno.gallero
{
    public partial class Preferences : KeyForm
    {
        #region Sound related events
        // Runs code when a combo box index is chnaged The code changes the
        // sound for a particular event selected in the treeview
        private void CbSoundSelectedIndexChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                if (MainFrame.NodeLevel(PRI_oTvEvents.SelectedNode) == 0)
                    return;

                if (PRI_oCbSounds.SelectedIndex == 0)
                {
                    if (PRI_oTvEvents.SelectedNode != null)
                    {
                        PRI_oTvEvents.SelectedNode.Tag = null;
                        PRI_oTvEvents.SelectedNode.ImageIndex = 2;
                        PRI_oTvEvents.SelectedNode.SelectedImageIndex = 2;
                        PRI_sFileName = null;
                        PRI_oBnPlay.Enabled = false;
                    }
                }
                else
                {
                    if (PRI_oTvEvents.SelectedNode != null)
                    {
                        FileInfo oFi;
                        if (PRI_oTvEvents.SelectedNode.Tag == null)
                            oFi = new FileInfo(StringTable.SOUNDPATH + PRI_oCbSounds.Text);
                        else
                            oFi = new FileInfo(((FileInfo)PRI_oTvEvents.SelectedNode.Tag).DirectoryName + @"\" + PRI_oCbSounds.Text);

                        PRI_oTvEvents.SelectedNode.Tag = oFi;
                        PRI_oTvEvents.SelectedNode.ImageIndex = (byte)1;
                        PRI_oTvEvents.SelectedNode.SelectedImageIndex = (byte)1;
                        PRI_sFileName = oFi.FullName;
                        PRI_oBnPlay.Enabled = true;
                    }

                }
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

        private void TvAfterSelect(object oSender, TreeViewEventArgs oArgs)
        {
            try
            {
                StopSound();
                if (MainFrame.NodeLevel(oArgs.Node) == 0)
                {
                    PRI_oCbSounds.SelectedItem = "(None)";
                    PRI_sFileName = null;
                    PRI_oBnPlay.Enabled = false;
                    EnControls(false);
                }
                else
                {
                    EnControls(true);
                    if (oArgs.Node.Tag == null)
                        PopuateSounds(null);
                    else
                        PopuateSounds((FileInfo)oArgs.Node.Tag);
                }
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

        private void EnControls(bool bEnable)
        {
            try
            {
                PRI_oCbSounds.Enabled = bEnable;
                PRI_oBnPlay.Enabled = bEnable;
                PRI_oBnBrowse.Enabled = bEnable;
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

        // Runs code when sounds is selected from ComboBox
        private void CbSoundSelected(object oSender, EventArgs oArgs)
        {
            try
            {
                StopSound();
                PRI_oBnApply.Enabled = true;
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

        // Stops the sound
        private static void StopSound()
        {
            try
            {
                MainFrame.PlaySound(null);
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }
        #endregion Sound related events
        #region Form Events
        // Event runs code when the form is closed
        private void FrmClosing(object oSender, System.ComponentModel.CancelEventArgs oArgs)
        {
            try
            {
                StopSound();
                oArgs.Cancel = true;
                Visible = false;

                if (Owner != null && Owner != AppMain.PUB_oMainFrame)
                    Owner = null;
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

        // Runs code when the Tab control selection changes..
        // stops the sound
        private void TbSelectedIndexChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                if (ConfiguationSettings.IS_AGGREGATED)
                {
                    if (PRI_oTbPreferences.SelectedTab == PRI_oTbpPerf)
                        PRI_oBnDefault.Enabled = false;
                    else
                        PRI_oBnDefault.Enabled = true;
                }

                StopSound();
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

        private void FileOpen_FileOk(object oSender, CancelEventArgs oArgs)
        {
            try
            {
                FileInfo oFi = new FileInfo(PRI_oFileOpen.FileName);
                if (oFi.Extension == ".wav")
                {
                    if (oFi.Length > 10000000L) // 10 MB
                        oArgs.Cancel = true;
                }
                else
                    oArgs.Cancel = true;
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

        #endregion Form Events
        #region Logic to adjust numerics
        private void NmHighLossToValueChanged(object sender, EventArgs e)
        {
            try
            {
                PRI_oNmModerateFrom.Value = PRI_oNmHighLossTo.Value + 1;
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

        private void NmModerateToValueChanged(object sender, EventArgs e)
        {
            try
            {
                PRI_oNmProfitFrom.Value = PRI_oNmModerateTo.Value + 1;
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

        private void NmModerateFromValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (PRI_oNmModerateFrom.Value >= PRI_oNmModerateTo.Value)
                    PRI_oNmModerateTo.Value = PRI_oNmModerateFrom.Value + PRI_oNmModerateTo.Nm.Increment;
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

        private void HighLossToValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (PRI_oNmHighLossTo.Value != PRI_oNmModerateFrom.Value)
                {
                    PRI_oNmModerateFrom.Value = PRI_oNmHighLossTo.Value;
                    EnableDisableButtons();
                }
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

        private void ModerateFromValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (PRI_oNmModerateFrom.Value != PRI_oNmHighLossTo.Value)
                {
                    PRI_oNmHighLossTo.Value = PRI_oNmModerateFrom.Value;
                    EnableDisableButtons();
                }
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

        private void ModerateToValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (PRI_oNmModerateTo.Value != PRI_oNmProfitFrom.Value)
                {
                    PRI_oNmProfitFrom.Value = PRI_oNmModerateTo.Value;
                    EnableDisableButtons();
                }
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

        private void ProfitFromValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (PRI_oNmProfitFrom.Value != PRI_oNmModerateTo.Value)
                {
                    PRI_oNmModerateTo.Value = PRI_oNmProfitFrom.Value;
                    EnableDisableButtons();
                }
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }
        #endregion Logic to adjust numerics
        #region Logic to adjust numerics ab
        private void NmHighLossToValueABChanged(object sender, EventArgs e)
        {
            try
            {
                PRI_oNmModerateFromAB.Value = PRI_oNmHighLossToAB.Value + 1;
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

        private void NmModerateToValueABChanged(object sender, EventArgs e)
        {
            try
            {
                PRI_oNmProfitFromAB.Value = PRI_oNmModerateToAB.Value + 1;
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

        private void NmModerateFromValueABChanged(object sender, EventArgs e)
        {
            try
            {
                if (PRI_oNmModerateFromAB.Value >= PRI_oNmModerateToAB.Value)
                    PRI_oNmModerateToAB.Value = PRI_oNmModerateFromAB.Value + PRI_oNmModerateToAB.Nm.Increment;
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

        private void HighLossToValueABChanged(object sender, EventArgs e)
        {
            try
            {
                if (PRI_oNmHighLossToAB.Value != PRI_oNmModerateFromAB.Value)
                {
                    PRI_oNmModerateFromAB.Value = PRI_oNmHighLossToAB.Value;
                    EnableDisableButtons();
                }
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

        private void ModerateFromValueABChanged(object sender, EventArgs e)
        {
            try
            {
                if (PRI_oNmModerateFromAB.Value != PRI_oNmHighLossToAB.Value)
                {
                    PRI_oNmHighLossToAB.Value = PRI_oNmModerateFromAB.Value;
                    EnableDisableButtons();
                }
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

        private void ModerateToValueABChanged(object sender, EventArgs e)
        {
            try
            {
                if (PRI_oNmModerateToAB.Value != PRI_oNmProfitFromAB.Value)
                {
                    PRI_oNmProfitFromAB.Value = PRI_oNmModerateToAB.Value;
                    EnableDisableButtons();
                }
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

        private void ProfitFromValueABChanged(object sender, EventArgs e)
        {
            try
            {
                if (PRI_oNmProfitFromAB.Value != PRI_oNmModerateToAB.Value)
                {
                    PRI_oNmModerateToAB.Value = PRI_oNmProfitFromAB.Value;
                    EnableDisableButtons();
                }
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

        #endregion Logic to adjust numerics ab
        #region Logic to adjust numerics NOV
        private void NmHighLossToValueNOVChanged(object sender, EventArgs e)
        {
            try
            {
                PRI_oNmModerateFromNOV.Value = PRI_oNmHighLossToNOV.Value + 1;
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

        private void NmModerateToValueNOVChanged(object sender, EventArgs e)
        {
            try
            {
                PRI_oNmProfitFromNOV.Value = PRI_oNmModerateToNOV.Value + 1;
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

        private void NmModerateFromValueNOVChanged(object sender, EventArgs e)
        {
            try
            {
                if (PRI_oNmModerateFromNOV.Value >= PRI_oNmModerateToNOV.Value)
                    PRI_oNmModerateToNOV.Value = PRI_oNmModerateFromNOV.Value + PRI_oNmModerateToNOV.Nm.Increment;
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

        private void HighLossToValueNOVChanged(object sender, EventArgs e)
        {
            try
            {
                if (PRI_oNmHighLossToNOV.Value != PRI_oNmModerateFromNOV.Value)
                {
                    PRI_oNmModerateFromNOV.Value = PRI_oNmHighLossToNOV.Value;
                    EnableDisableButtons();
                }
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

        private void ModerateFromValueNOVChanged(object sender, EventArgs e)
        {
            try
            {
                if (PRI_oNmModerateFromNOV.Value != PRI_oNmHighLossToNOV.Value)
                {
                    PRI_oNmHighLossToNOV.Value = PRI_oNmModerateFromNOV.Value;
                    EnableDisableButtons();
                }
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

        private void ModerateToValueNOVChanged(object sender, EventArgs e)
        {
            try
            {
                if (PRI_oNmModerateToNOV.Value != PRI_oNmProfitFromNOV.Value)
                {
                    PRI_oNmProfitFromNOV.Value = PRI_oNmModerateToNOV.Value;
                    EnableDisableButtons();
                }
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

        private void ProfitFromValueNOVChanged(object sender, EventArgs e)
        {
            try
            {
                if (PRI_oNmProfitFromNOV.Value != PRI_oNmModerateToNOV.Value)
                {
                    PRI_oNmModerateToNOV.Value = PRI_oNmProfitFromNOV.Value;
                    EnableDisableButtons();
                }
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }
        #endregion Logic to adjust numerics NOV
        #region Logic to adjust numerics AM
        private void NmHighLossToValueAMChanged(object sender, EventArgs e)
        {
            try
            {
                PRI_oNmModerateFromAM.Value = PRI_oNmHighLossToAM.Value + 1;
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

        private void NmModerateToValueAMChanged(object sender, EventArgs e)
        {
            try
            {
                PRI_oNmProfitFromAM.Value = PRI_oNmModerateToAM.Value + 1;
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

        private void NmModerateFromValueAMChanged(object sender, EventArgs e)
        {
            try
            {
                if (PRI_oNmModerateFromAM.Value >= PRI_oNmModerateToAM.Value)
                    PRI_oNmModerateToAM.Value = PRI_oNmModerateFromAM.Value + PRI_oNmModerateToAM.Nm.Increment;
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

        private void HighLossToValueAMChanged(object sender, EventArgs e)
        {
            try
            {
                if (PRI_oNmHighLossToAM.Value != PRI_oNmModerateFromAM.Value)
                {
                    PRI_oNmModerateFromAM.Value = PRI_oNmHighLossToAM.Value;
                    EnableDisableButtons();
                }
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

        private void ModerateFromValueAMChanged(object sender, EventArgs e)
        {
            try
            {
                if (PRI_oNmModerateFromAM.Value != PRI_oNmHighLossToAM.Value)
                {
                    PRI_oNmHighLossToAM.Value = PRI_oNmModerateFromAM.Value;
                    EnableDisableButtons();
                }
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

        private void ModerateToValueAMChanged(object sender, EventArgs e)
        {
            try
            {
                if (PRI_oNmModerateToAM.Value != PRI_oNmProfitFromAM.Value)
                {
                    PRI_oNmProfitFromAM.Value = PRI_oNmModerateToAM.Value;
                    EnableDisableButtons();
                }
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

        private void ProfitFromValueAMChanged(object sender, EventArgs e)
        {
            try
            {
                if (PRI_oNmProfitFromAM.Value != PRI_oNmModerateToAM.Value)
                {
                    PRI_oNmModerateToAM.Value = PRI_oNmProfitFromAM.Value;
                    EnableDisableButtons();
                }
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }
        #endregion Logic to adjust numerics AM
        #region Logic to adjust numerics SM
        private void NmHighLossToValueSMChanged(object sender, EventArgs e)
        {
            try
            {
                PRI_oNmModerateFromSM.Value = PRI_oNmHighLossToSM.Value + 1;
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

        private void NmModerateToValueSMChanged(object sender, EventArgs e)
        {
            try
            {
                PRI_oNmProfitFromSM.Value = PRI_oNmModerateToSM.Value + 1;
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

        private void NmModerateFromValueSMChanged(object sender, EventArgs e)
        {
            try
            {
                if (PRI_oNmModerateFromSM.Value >= PRI_oNmModerateToSM.Value)
                    PRI_oNmModerateToSM.Value = PRI_oNmModerateFromSM.Value + PRI_oNmModerateToSM.Nm.Increment;
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

        private void HighLossToValueSMChanged(object sender, EventArgs e)
        {
            try
            {
                if (PRI_oNmHighLossToSM.Value != PRI_oNmModerateFromSM.Value)
                {
                    PRI_oNmModerateFromSM.Value = PRI_oNmHighLossToSM.Value;
                    EnableDisableButtons();
                }
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

        private void ModerateFromValueSMChanged(object sender, EventArgs e)
        {
            try
            {
                if (PRI_oNmModerateFromSM.Value != PRI_oNmHighLossToSM.Value)
                {
                    PRI_oNmHighLossToSM.Value = PRI_oNmModerateFromSM.Value;
                    EnableDisableButtons();
                }
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

        private void ModerateToValueSMChanged(object sender, EventArgs e)
        {
            try
            {
                if (PRI_oNmModerateToSM.Value != PRI_oNmProfitFromSM.Value)
                {
                    PRI_oNmProfitFromSM.Value = PRI_oNmModerateToSM.Value;
                    EnableDisableButtons();
                }
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

        private void ProfitFromValueSMChanged(object sender, EventArgs e)
        {
            try
            {
                if (PRI_oNmProfitFromSM.Value != PRI_oNmModerateToSM.Value)
                {
                    PRI_oNmModerateToSM.Value = PRI_oNmProfitFromSM.Value;
                    EnableDisableButtons();
                }
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }
        #endregion Logic to adjust numerics SM
        // Runs code when the number is changed by typing
        // enables the Apply button
        private void NmKeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                EnableDisableButtons();
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

        private void NmValueChanged(object sender, EventArgs e)
        {
            try
            {
                EnableDisableButtons();
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

        private void TxtKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                TextBox textBoxOrg = sender as TextBox;
                string s = FormatKey(e.KeyData);

                if (IsUnique(textBoxOrg, e.KeyData) == true)
                {
                    textBoxOrg.Text = FormatKey((Keys)textBoxOrg.Tag);
                    AppMain.pMessage(s + " is already assigned");
                    textBoxOrg.Focus();
                    return;
                }

                textBoxOrg.Text = FormatKey(e.KeyData);
                if (!textBoxOrg.Text.Trim().EndsWith("+"))
                {
                    textBoxOrg.Tag = e.KeyData;
                    EnableDisableButtons();
                }
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

        private bool IsUnique(TextBox oBoxOrg, Keys oKeys)
        {
            try
            {
                GroupBox oGb = oBoxOrg.Parent as GroupBox;
                if (oGb == null) return false;

                foreach (Control oControl in oGb.Controls)
                {
                    TextBox oBox = oControl as TextBox;
                    if (oBox != null && oBox != oBoxOrg && oBox.Tag != null && (Keys)oBox.Tag == oKeys)
                        return true;
                }

                return false;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return false;
            }
        }

        private void TxtModPlaceOrderKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                TextBox textBoxOrg = sender as TextBox;

                if (e.Modifiers != Keys.None)
                {
                    textBoxOrg.Text = FormatModKey(e.Modifiers);
                    textBoxOrg.Tag = e.Modifiers;
                    EnableDisableButtons();
                }
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

        string FormatModKey(Keys oKeys)
        {
            try
            {
                return oKeys.ToString().Replace(", ", " + ");
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return Keys.None.ToString();
            }
        }

        public static string FormatKey(Keys oKeys)
        {
            try
            {
                string[] oTokens = oKeys.ToString().Split(',');
                StringBuilder oSb = new StringBuilder();

                for (int i = oTokens.Length - 1; i >= 0; i--)
                {
                    string s = oTokens[i];

                    if (s.Trim() == string.Empty) continue;
                    if (s == "ControlKey") continue;
                    if (s == "ShiftKey") continue;
                    if (s == "Menu") continue;

                    if (s.Length == 2 && s.StartsWith("D"))
                    {
                        try
                        {
                            int n = int.Parse(s[1].ToString());
                            s = n.ToString();
                        }
                        catch { }
                    }
                    else if (s.ToLower().StartsWith("oem"))
                    {
                        s = s.Remove(0, 3);
                        if (s.Length > 2)
                            s = char.ToUpper(s[0]) + s.Remove(0, 1);
                    }
                    else if (s == "Add") s = "NumpadPlus";
                    else if (s == "Subtract") s = "NumpadMinus";

                    oSb.Append(s.Trim());
                    if (i != 0)
                        oSb.Append(" + ");
                }

                return oSb.ToString();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return Keys.None.ToString();
            }
        }

        private void TxtKeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                TextBox textBoxOrg = sender as TextBox;
                if (textBoxOrg.Text.Trim().EndsWith("+"))
                {
                    if (textBoxOrg.Tag != null)
                    {
                        textBoxOrg.Text = FormatKey((Keys)textBoxOrg.Tag);
                    }
                    else
                    {
                        textBoxOrg.Text = Keys.None.ToString();
                        textBoxOrg.Tag = Keys.None;
                    }
                }
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

        private void TxtValidating(object sender, CancelEventArgs e)
        {
            try
            {
                TextBox textBoxOrg = sender as TextBox;
                if (textBoxOrg.Text.Trim().EndsWith("+"))
                {
                    if (textBoxOrg.Tag != null)
                    {
                        textBoxOrg.Text = FormatKey((Keys)textBoxOrg.Tag);
                    }
                    else
                    {
                        textBoxOrg.Text = Keys.Tab.ToString();
                        textBoxOrg.Tag = Keys.None;
                    }
                }
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }


        private void TxtSepKeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                if (PRI_oTxtSymbolSeparator.Tag as string != PRI_oTxtSymbolSeparator.Text)
                    PRI_oTxtSymbolSeparator.Text = PRI_oTxtSymbolSeparator.Tag as string;
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

        private void TxtSepKeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                char c = e.KeyChar;
                if (char.IsSymbol(c) || char.IsPunctuation(c))
                {
                    PRI_oTxtSymbolSeparator.Text = c.ToString();
                    PRI_oTxtSymbolSeparator.Tag = c.ToString();
                    PRI_oBnApply.Enabled = true;
                }
                else
                    PRI_oTxtSymbolSeparator.Text = c.ToString();

                e.Handled = true;
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

        private void TbScroll(object sender, EventArgs e)
        {
            try
            {
                TrackBar oTb = sender as TrackBar;
                if (oTb.Value > 100)
                    PRI_oTip.SetToolTip(oTb, "No Max");
                else
                    PRI_oTip.SetToolTip(oTb, oTb.Value.ToString());
                PRI_oTip.Active = true;
                PRI_oBnApply.Enabled = true;
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

        private void TbMouseLeave(object sender, EventArgs e)
        {
            try
            {
                PRI_oTip.Active = false;
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

        private void TbMouseEnter(object sender, EventArgs e)
        {
            try
            {
                TrackBar oTb = sender as TrackBar;
                if (oTb.Value > 100)
                    PRI_oTip.SetToolTip(oTb, "No Max");
                else
                    PRI_oTip.SetToolTip(oTb, oTb.Value.ToString());
                PRI_oTip.Active = true;
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

        private void LblInfoIcon_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                e.Graphics.DrawImage(SystemIcons.Information.ToBitmap(), (sender as Control).ClientRectangle);
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

        private void DecideIfChecked(CheckBox oChkOrg)
        {
            try
            {
                GroupBox oGb = oChkOrg.Parent as GroupBox;
                if (oGb == null) return;

                bool b = false;
                foreach (Control oControl in oGb.Controls)
                    if (oControl != oChkOrg)
                    {
                        CheckBox oChk = oControl as CheckBox;
                        if (oChk != null && oChk.Checked)
                            b = true;
                    }
                oChkOrg.Checked = b;
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

        private void ChkKeysClicked(object sender, EventArgs e)
        {
            try
            {
                GroupBox oGb = (sender as Control).Parent as GroupBox;
                if (oGb == null) return;

                CheckBox oChkEnDis = oGb.Tag as CheckBox;
                if (oChkEnDis == null) return;

                bool b = false;
                foreach (Control oControl in oGb.Controls)
                    if (oControl != oChkEnDis)
                    {
                        CheckBox oChk = oControl as CheckBox;
                        if (oChk != null && oChk.Visible && oChk.Checked)
                            b = true;
                    }
                oChkEnDis.Checked = b;
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

        private void ChkEnDisClicked(object sender, EventArgs e)
        {
            try
            {
                CheckBox oChkEnDis = sender as CheckBox;
                if (oChkEnDis == null) return;

                GroupBox oGb = oChkEnDis.Parent as GroupBox;
                if (oGb == null) return;

                foreach (Control oControl in oGb.Controls)
                    if (oControl != oChkEnDis)
                    {
                        CheckBox oChk = oControl as CheckBox;
                        if (oChk != null && oChk.Visible)
                            oChk.Checked = oChkEnDis.Checked;
                    }
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

        protected override bool ProcessCmdKey(ref Message oMsg, Keys oKeyData)
        {
            try
            {
                if (oKeyData == Keys.F5)
                    if (TryClearSelection())
                        return true;

                return base.ProcessCmdKey(ref oMsg, oKeyData);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return true;
            }
        }

        private bool TryClearSelection()
        {
            try
            {
                switch (PRI_oTbPreferences.SelectedTab.Text)
                {
                    case "Sounds":
                        PRI_oTvEvents.SelectedNode = null;
                        return true;
                    case "Colors":
                        if (PRI_oPdOptions.SelectedGridItem.GridItems.Count == 0)
                        {
                            PRI_oPdOptions.SelectedGridItem.Parent.Select();
                            return true;
                        }
                        break;
                    default:
                        return false;
                }
                return true;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return true;
            }
        }

        private void OnPing(string sResult)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.BeginInvoke(new Pinger.PingHandler(OnPing), new object[] { sResult });
                    return;
                }

                PRI_oLblPing.Text = sResult + " µs";
            }
            catch (Exception oEx) { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }
    }
}
