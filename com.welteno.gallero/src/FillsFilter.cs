/*
 * Lets the user edit the buy/sell side and fill-size range entries of a fills filter list, then
 * pushes the result to a PerformanceAnalysis. Instance hands out one shared form, binds it to the
 * caller's list and fills the controls from the entries at positions 31 and 12 through
 * InitiateFilter. ApplyChanges snapshots the list once, replaces those two kinds of entry in place
 * and calls ApplyFilter, while Cancel re-applies that snapshot. The Apply button tracks unapplied
 * edits: control changes enable it, load and Apply disable it, and OK applies only while it is
 * enabled.
 */
using System;
using System.Windows.Forms;
using System.Collections;

namespace com.welteno.gallero
{
    [Serializable]
    public class FillsFilter : Popup
    {
        private ComboBoxEx PRI_oCbBuyOrSell;
        private Button PRI_oBnOk;
        private Button PRI_oBnCancel;
        private Button PRI_oBnApply;
        private GroupBoxEx PRI_oGpOrderFilter;
        private Label PRI_oLblFillSizeTo;
        private Label PRI_oLblFillSize;
        private TextBoxEx PRI_oTxtFillSizeMax;
        private TextBoxEx PRI_oTxtFillSizeMin;
        private Label PRI_oLblBuyOrSell;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// The caller's list, edited in place by ApplyChanges, so the caller's reference sees the
        /// replaced entries too.
        /// </summary>
        private ArrayList PRI_oFilter;
        /// <summary>
        /// Shallow copy of the list taken on the first apply after Instance; null means nothing has
        /// been applied yet, so Cancel has nothing to restore.
        /// </summary>
        private ArrayList PRI_oFilterOrg;
        private PerformanceAnalysis PRI_oPerfAnalysis;
        /// <summary>
        /// Single shared form; cleared in Dispose so the next Instance call builds a new one.
        /// </summary>
        private static FillsFilter PRI_oInstance;

        protected FillsFilter()
        {
            try
            {
                InitializeComponent();
                IconForm.SetIcon(this);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Returns the shared form bound to the given list and analysis, or null if setup throws.
        /// An existing form is hidden and rebound, and its snapshot is reset so Cancel restores
        /// this new list rather than an earlier one.
        /// </summary>
        public static FillsFilter Instance(ArrayList oFilter, PerformanceAnalysis oPerfAnalysis)
        {
            try
            {
                if (PRI_oInstance == null)
                {
                    PRI_oInstance = new FillsFilter();
                }
                else
                {
                    PRI_oInstance.Visible = false;
                }

                PRI_oInstance.PRI_oPerfAnalysis = oPerfAnalysis;
                PRI_oInstance.PRI_oFilter = oFilter;
                PRI_oInstance.PRI_oFilterOrg = null;

                PRI_oInstance.InitiateFilter();
                return PRI_oInstance;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return null;
            }
        }

        protected override void Dispose(bool bDisposing)
        {
            try
            {
                if (bDisposing)
                {
                    if (components != null)
                    {
                        components.Dispose();
                    }
                }

                // Clears the shared reference so Instance never hands out a disposed form.
                PRI_oInstance = null;
                base.Dispose(bDisposing);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                base.Dispose(bDisposing);
            }
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.PRI_oGpOrderFilter = new GroupBoxEx();
            this.PRI_oLblFillSizeTo = new Label();
            this.PRI_oTxtFillSizeMax = new TextBoxEx();
            this.PRI_oTxtFillSizeMin = new TextBoxEx();
            this.PRI_oLblFillSize = new Label();
            this.PRI_oLblBuyOrSell = new Label();
            this.PRI_oCbBuyOrSell = new ComboBoxEx();
            this.PRI_oBnOk = new Button();
            this.PRI_oBnCancel = new Button();
            this.PRI_oBnApply = new Button();
            this.PRI_oGpOrderFilter.SuspendLayout();
            this.SuspendLayout();
            // 
            // PRI_oGpOrderFilter
            // 
            this.PRI_oGpOrderFilter.Controls.Add(this.PRI_oLblFillSizeTo);
            this.PRI_oGpOrderFilter.Controls.Add(this.PRI_oTxtFillSizeMax);
            this.PRI_oGpOrderFilter.Controls.Add(this.PRI_oTxtFillSizeMin);
            this.PRI_oGpOrderFilter.Controls.Add(this.PRI_oLblFillSize);
            this.PRI_oGpOrderFilter.Controls.Add(this.PRI_oLblBuyOrSell);
            this.PRI_oGpOrderFilter.Controls.Add(this.PRI_oCbBuyOrSell);
            this.PRI_oGpOrderFilter.FlatStyle = FlatStyle.System;
            this.PRI_oGpOrderFilter.Font = new System.Drawing.Font("Arial", 8.25F);
            this.PRI_oGpOrderFilter.Location = new System.Drawing.Point(2, -4);
            this.PRI_oGpOrderFilter.Name = "PRI_oGpOrderFilter";
            this.PRI_oGpOrderFilter.Size = new System.Drawing.Size(214, 66);
            this.PRI_oGpOrderFilter.TabIndex = 0;
            this.PRI_oGpOrderFilter.TabStop = false;
            // 
            // PRI_oLblFillSizeTo
            // 
            this.PRI_oLblFillSizeTo.Font = new System.Drawing.Font("Arial", 8.25F);
            this.PRI_oLblFillSizeTo.Location = new System.Drawing.Point(136, 40);
            this.PRI_oLblFillSizeTo.Name = "PRI_oLblFillSizeTo";
            this.PRI_oLblFillSizeTo.Size = new System.Drawing.Size(6, 14);
            this.PRI_oLblFillSizeTo.TabIndex = 25;
            this.PRI_oLblFillSizeTo.Text = "-";
            // 
            // PRI_oTxtFillSizeMax
            // 
            this.PRI_oTxtFillSizeMax.AntiAlias = false;
            this.PRI_oTxtFillSizeMax.DoubleFormat = null;
            this.PRI_oTxtFillSizeMax.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oTxtFillSizeMax.IsNegative = false;
            this.PRI_oTxtFillSizeMax.IsNumber = true;
            this.PRI_oTxtFillSizeMax.IsReal = false;
            this.PRI_oTxtFillSizeMax.Location = new System.Drawing.Point(146, 38);
            this.PRI_oTxtFillSizeMax.MaxLength = 10;
            this.PRI_oTxtFillSizeMax.Name = "PRI_oTxtFillSizeMax";
            this.PRI_oTxtFillSizeMax.SelectAllOnEnter = true;
            this.PRI_oTxtFillSizeMax.Size = new System.Drawing.Size(54, 20);
            this.PRI_oTxtFillSizeMax.TabIndex = 2;
            this.PRI_oTxtFillSizeMax.TextAlign = HorizontalAlignment.Right;
            this.PRI_oTxtFillSizeMax.TextChanged += new System.EventHandler(this.TxtChanged);
            // 
            // PRI_oTxtFillSizeMin
            // 
            this.PRI_oTxtFillSizeMin.AntiAlias = false;
            this.PRI_oTxtFillSizeMin.DoubleFormat = null;
            this.PRI_oTxtFillSizeMin.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oTxtFillSizeMin.IsNegative = false;
            this.PRI_oTxtFillSizeMin.IsNumber = true;
            this.PRI_oTxtFillSizeMin.IsReal = false;
            this.PRI_oTxtFillSizeMin.Location = new System.Drawing.Point(80, 38);
            this.PRI_oTxtFillSizeMin.MaxLength = 10;
            this.PRI_oTxtFillSizeMin.Name = "PRI_oTxtFillSizeMin";
            this.PRI_oTxtFillSizeMin.SelectAllOnEnter = true;
            this.PRI_oTxtFillSizeMin.Size = new System.Drawing.Size(54, 20);
            this.PRI_oTxtFillSizeMin.TabIndex = 1;
            this.PRI_oTxtFillSizeMin.TextAlign = HorizontalAlignment.Right;
            this.PRI_oTxtFillSizeMin.TextChanged += new System.EventHandler(this.TxtChanged);
            // 
            // PRI_oLblFillSize
            // 
            this.PRI_oLblFillSize.AutoSize = true;
            this.PRI_oLblFillSize.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oLblFillSize.Location = new System.Drawing.Point(26, 40);
            this.PRI_oLblFillSize.Name = "PRI_oLblFillSize";
            this.PRI_oLblFillSize.Size = new System.Drawing.Size(44, 16);
            this.PRI_oLblFillSize.TabIndex = 4;
            this.PRI_oLblFillSize.Text = "Fill Size";
            // 
            // PRI_oLblBuyOrSell
            // 
            this.PRI_oLblBuyOrSell.AutoSize = true;
            this.PRI_oLblBuyOrSell.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oLblBuyOrSell.Location = new System.Drawing.Point(10, 18);
            this.PRI_oLblBuyOrSell.Name = "PRI_oLblBuyOrSell";
            this.PRI_oLblBuyOrSell.Size = new System.Drawing.Size(60, 16);
            this.PRI_oLblBuyOrSell.TabIndex = 0;
            this.PRI_oLblBuyOrSell.Text = "Buy Or Sell";
            // 
            // PRI_oCbBuyOrSell
            // 
            this.PRI_oCbBuyOrSell.AutoDropDown = true;
            this.PRI_oCbBuyOrSell.DropDownStyle = ComboBoxStyle.DropDownList;
            this.PRI_oCbBuyOrSell.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oCbBuyOrSell.IsNullable = false;
            this.PRI_oCbBuyOrSell.Items.AddRange(new object[] { "ALL", "BUY", "SELL" });
            this.PRI_oCbBuyOrSell.Location = new System.Drawing.Point(80, 12);
            this.PRI_oCbBuyOrSell.MaxDropDownItems = 16;
            this.PRI_oCbBuyOrSell.Name = "PRI_oCbBuyOrSell";
            this.PRI_oCbBuyOrSell.Size = new System.Drawing.Size(54, 24);
            this.PRI_oCbBuyOrSell.Sorted = true;
            this.PRI_oCbBuyOrSell.TabIndex = 0;
            this.PRI_oCbBuyOrSell.SelectedIndexChanged += new System.EventHandler(this.CbBuyOrSellIndexChanged);
            // 
            // PRI_oBnOk
            // 
            this.PRI_oBnOk.FlatStyle = FlatStyle.System;
            this.PRI_oBnOk.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oBnOk.Location = new System.Drawing.Point(56, 64);
            this.PRI_oBnOk.Name = "PRI_oBnOk";
            this.PRI_oBnOk.Size = new System.Drawing.Size(52, 20);
            this.PRI_oBnOk.TabIndex = 1;
            this.PRI_oBnOk.Text = "&OK";
            this.PRI_oBnOk.Click += new System.EventHandler(this.BnOkClick);
            // 
            // PRI_oBnCancel
            // 
            this.PRI_oBnCancel.DialogResult = DialogResult.Cancel;
            this.PRI_oBnCancel.FlatStyle = FlatStyle.System;
            this.PRI_oBnCancel.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oBnCancel.Location = new System.Drawing.Point(110, 64);
            this.PRI_oBnCancel.Name = "PRI_oBnCancel";
            this.PRI_oBnCancel.Size = new System.Drawing.Size(52, 20);
            this.PRI_oBnCancel.TabIndex = 2;
            this.PRI_oBnCancel.Text = "&Cancel";
            this.PRI_oBnCancel.Click += new System.EventHandler(this.BnCancelClick);
            // 
            // PRI_oBnApply
            // 
            this.PRI_oBnApply.FlatStyle = FlatStyle.System;
            this.PRI_oBnApply.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oBnApply.Location = new System.Drawing.Point(164, 64);
            this.PRI_oBnApply.Name = "PRI_oBnApply";
            this.PRI_oBnApply.Size = new System.Drawing.Size(52, 20);
            this.PRI_oBnApply.TabIndex = 3;
            this.PRI_oBnApply.Text = "&Apply";
            this.PRI_oBnApply.Click += new System.EventHandler(this.BnApplyClick);
            // 
            // FillsFilter
            // 
            this.AcceptButton = this.PRI_oBnOk;
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.CancelButton = this.PRI_oBnCancel;
            this.ClientSize = new System.Drawing.Size(218, 86);
            this.Controls.Add(this.PRI_oBnOk);
            this.Controls.Add(this.PRI_oBnCancel);
            this.Controls.Add(this.PRI_oBnApply);
            this.Controls.Add(this.PRI_oGpOrderFilter);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.Name = "FillsFilter";
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "Fills Filter";
            this.Load += new System.EventHandler(this.FrmLoad);
            this.PRI_oGpOrderFilter.ResumeLayout(false);
            this.PRI_oGpOrderFilter.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

        private void InitiateFilter()
        {
            try
            {
                // Resets the controls to no filter (ALL, empty range) before reading entries, so
                // absent entries leave these defaults. The combo box is sorted, but ALL, BUY, SELL
                // are already alphabetical, so indices 0, 1 and 2 map to them.
                if (PRI_oCbBuyOrSell.Items.Count > 0)
                {
                    PRI_oInstance.PRI_oCbBuyOrSell.SelectedIndex = 0;
                }

                PRI_oTxtFillSizeMin.Text = string.Empty;
                PRI_oTxtFillSizeMax.Text = string.Empty;

                ArrayList oValues;
                int nPosition;
                string sValue;
                int nDummy;

                for (int nCount = 0; nCount < PRI_oFilter.Count; nCount++)
                {
                    oValues = ((BaseFilter)PRI_oFilter[nCount]).getCompareParams();
                    nPosition = ((BaseFilter)PRI_oFilter[nCount]).getPosition();
                    // Position 31 holds the side: B selects index 1 and S index 2, and any other
                    // value keeps ALL.
                    if (nPosition == 31)
                    {
                        sValue = ((CompareValues)oValues[0]).PUB_oValue1.ToString();
                        if (sValue == "B")
                        {
                            if (PRI_oCbBuyOrSell.Items.Count > 1)
                            {
                                PRI_oCbBuyOrSell.SelectedIndex = 1;
                            }
                        }
                        else if (sValue == "S")
                        {
                            if (PRI_oCbBuyOrSell.Items.Count > 2)
                            {
                                PRI_oCbBuyOrSell.SelectedIndex = 2;
                            }
                        }
                    }
                    else if (nPosition == 12)
                    {
                        PRI_oTxtFillSizeMin.Text = ((CompareValues)oValues[0]).PUB_oValue1.ToString();
                        PRI_oTxtFillSizeMax.Text = ((CompareValues)oValues[0]).PUB_oValue2.ToString();
                        // Keeps the maximum only when it parses as an integer; the infinity text
                        // that ApplyChanges writes for an open maximum, or any non-integer, shows
                        // as an empty box. A stored range of 100 to infinity therefore displays as
                        // 100 and blank.
                        if (PRI_oTxtFillSizeMax.Text.ToLower() != "infinity" &&
                            PRI_oTxtFillSizeMax.Text != float.PositiveInfinity.ToString() &&
                            int.TryParse(PRI_oTxtFillSizeMax.Text, out nDummy))
                        {
                            continue;
                        }
                        PRI_oTxtFillSizeMax.Text = string.Empty;
                    }
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void ApplyChanges()
        {
            try
            {
                string sValue = string.Empty;

                // Snapshots only on the first apply, so repeated Apply presses still let Cancel
                // return to the list as it was when the form was bound. Clone copies the list, not
                // the filter objects, which is enough because the later steps only remove and add
                // entries.
                if (PRI_oFilterOrg == null)
                {
                    PRI_oFilterOrg = (ArrayList)PRI_oFilter.Clone();
                }

                int nPosition;
                // Removes every existing side and fill-size entry; stepping nCount back after
                // RemoveAt keeps the following entry from being skipped. For positions [31, 12, 5]
                // this leaves [5].
                for (int nCount = 0; nCount < PRI_oFilter.Count; nCount++)
                {
                    nPosition = ((BaseFilter)PRI_oFilter[nCount]).getPosition();
                    if (nPosition == 31 || nPosition == 12)
                    {
                        PRI_oFilter.RemoveAt(nCount);
                        nCount--;
                    }
                }

                // ALL (index 0) adds no side entry, so the side is unfiltered. BUY or SELL adds a
                // StringFilter at position 31 with the code as both bounds.
                if (PRI_oCbBuyOrSell.SelectedIndex != 0)
                {
                    CompareValues oValue = new CompareValues();
                    if (PRI_oCbBuyOrSell.SelectedIndex == 1)
                    {
                        sValue = "B";
                    }
                    else if (PRI_oCbBuyOrSell.SelectedIndex == 2)
                    {
                        sValue = "S";
                    }

                    if (PRI_oCbBuyOrSell.SelectedIndex == 1 || PRI_oCbBuyOrSell.SelectedIndex == 2)
                    {
                        oValue.PUB_oValue1 = sValue;
                        oValue.PUB_oValue2 = sValue;
                        StringFilter oFilter = new StringFilter();
                        oFilter.Add(oValue);
                        oFilter.setPosition(31);
                        PRI_oFilter.Add(oFilter);
                    }
                }

                // A range entry is added when either box has text. A blank minimum becomes 0 and a
                // blank maximum becomes the infinity text, so a minimum of 100 with a blank
                // maximum yields 100 to infinity.
                if (PRI_oTxtFillSizeMin.Text.Trim().Length != 0 || PRI_oTxtFillSizeMax.Text.Trim().Length != 0)
                {
                    CompareValues oValue = new CompareValues();
                    if (PRI_oTxtFillSizeMin.Text.Trim().Length != 0)
                    {
                        oValue.PUB_oValue1 = PRI_oTxtFillSizeMin.Text.Trim();
                    }
                    else
                    {
                        oValue.PUB_oValue1 = 0.ToString();
                    }

                    if (PRI_oTxtFillSizeMax.Text.Trim().Length != 0)
                    {
                        oValue.PUB_oValue2 = PRI_oTxtFillSizeMax.Text.Trim();
                    }
                    else
                    {
                        oValue.PUB_oValue2 = float.PositiveInfinity.ToString();
                    }

                    FloatFilter oFilter = new FloatFilter();
                    oFilter.Add(oValue);
                    oFilter.setPosition(12);
                    PRI_oFilter.Add(oFilter);
                }

                PRI_oPerfAnalysis.ApplyFilter(PRI_oFilter, FilterTypes.Fills, false, false);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Applies only when there are unapplied edits, because pressing Apply already pushed the
        /// earlier ones.
        /// </summary>
        private void BnOkClick(object oSender, EventArgs oArgs)
        {
            try
            {
                if (PRI_oBnApply.Enabled)
                {
                    ApplyChanges();
                }
                this.Close();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void BnCancelClick(object oSender, EventArgs oArgs)
        {
            try
            {

                // Restores the snapshot only if something was applied since the form was bound;
                // otherwise the analysis still holds the original filter.
                if (PRI_oFilterOrg != null)
                {
                    PRI_oPerfAnalysis.ApplyFilter(PRI_oFilterOrg, FilterTypes.Fills, false, true);
                }
                this.Close();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Disabling Apply marks the current control values as applied, so a following OK closes
        /// without applying them again.
        /// </summary>
        private void BnApplyClick(object oSender, EventArgs oArgs)
        {
            try
            {
                ApplyChanges();
                PRI_oBnApply.Enabled = false;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Setting the controls in InitiateFilter fires the change handlers and enables Apply, so
        /// Apply is switched off here and the form starts with no pending edits.
        /// </summary>
        private void FrmLoad(object oSender, EventArgs oArgs)
        {
            try
            {
                if (PRI_oBnApply.Enabled)
                {
                    PRI_oBnApply.Enabled = false;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Shared by both size boxes; any edit marks the form as having unapplied changes.
        /// </summary>
        private void TxtChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                if (!PRI_oBnApply.Enabled)
                {
                    PRI_oBnApply.Enabled = true;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Any change of side likewise marks the form as having unapplied changes.
        /// </summary>
        private void CbBuyOrSellIndexChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                if (!PRI_oBnApply.Enabled)
                {
                    PRI_oBnApply.Enabled = true;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
    }
}
