using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Xceed.Grid;

namespace com.welteno.gallero
{
    /// <summary>
    /// Restricted List: the stock restrictions loaded at login (RestrictionInfo), one row per
    /// symbol with its restriction, kept current as updates arrive. Refresh asks for the list again.
    /// </summary>
    [Serializable]
    public class RestrictedList : SavableForm, ISavable
    {
        private System.ComponentModel.IContainer components;
        private Panel PRI_oPnlGrid;
        private Panel PRI_oPnlBottom;
        private Button PRI_oBnRefresh;
        private Label PRI_oLblCount;
        private GridEx PRI_oGrid = new GridEx();
        private Dictionary<string, Xceed.Grid.DataRow> PRI_oRows = new Dictionary<string, Xceed.Grid.DataRow>();

        public RestrictedList()
        {
            try
            {
                InitializeComponent();
                CommonConstructorItems();
                SvWindowData oData = AppMain.GetWindowModel(GetType());
                if (oData != null)
                {
                    ApplyWindowData(oData, false);
                }
                else
                {
                    InitGrid();
                    SetDefaultParent();
                }
                SetWindowText();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        public RestrictedList(SvWindowData oSvData)
        {
            try
            {
                InitializeComponent();
                CommonConstructorItems();
                ApplyWindowData(oSvData, true);
                SetWindowText();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        public RestrictedList(SvWindowData oSvData, bool? bAttached, string sSaveKey = null)
        {
            try
            {
                InitializeComponent();
                CommonConstructorItems(bAttached);
                ApplyWindowData(oSvData, true);
                SetAsASavedWindow(sSaveKey, true);
                SetWindowText();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        public override string GetWindowName()
        {
            return "Restricted List";
        }

        protected override void ApplyWindowData(SvWindowData oSvData, bool bIsUnclosedWindow)
        {
            try
            {
                SvCommonWindowData oCommonData = (SvCommonWindowData)oSvData[SvWindowDataPos.ExtendedData];
                base.ApplyWindowData(oSvData, bIsUnclosedWindow);
                PRI_oGrid.InitGrid((SvGridData)oCommonData[SvCommonWindowPos.Grid], oSvData);
                SetWindowParams(oSvData);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        public SvData GetExtendedData()
        {
            try
            {
                SvCommonWindowData oCommonData = new SvCommonWindowData();
                oCommonData[SvCommonWindowPos.Grid] = MainFrame.GetSvGridData(PRI_oGrid);
                return oCommonData;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return null;
            }
        }

        private void InitGrid()
        {
            try
            {
                PRI_oGrid.Columns.Clear();
                PRI_oGrid.FixedHeaderRows.Clear();
                PRI_oGrid.FixedHeaderRows.Add(new MgrRow());

                ColumnEx oCol = new ColumnEx("Symbol");
                oCol.VerticalAlignment = VerticalAlignment.Center;
                oCol.Width = 150;
                PRI_oGrid.Columns.Add(oCol);

                oCol = new ColumnEx("Restriction");
                oCol.VerticalAlignment = VerticalAlignment.Center;
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                oCol.Width = 120;
                PRI_oGrid.Columns.Add(oCol);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void InitEvents()
        {
            try
            {
                if (PRI_oGrid.Columns.IndexOf("Restriction") == -1) InitGrid();
                PRI_oGrid.ReadOnly = true;
                PRI_oGrid.Dock = DockStyle.Fill;
                PRI_oGrid.SortedColumns.Clear();
                PRI_oGrid.SortedColumns.Add(PRI_oGrid.Columns["Symbol"]);
                PRI_oGrid.Init();
                PRI_oPnlGrid.Controls.Add(PRI_oGrid);
                AddToGrids(PRI_oGrid);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void Populate()
        {
            try
            {
                PRI_oRows.Clear();
                PRI_oGrid.DataRows.Clear();
                foreach (KeyValuePair<string, RestrictedData> oPair in RestrictionInfo.PUB_oRestrictions)
                {
                    UpdateRow(oPair.Key, oPair.Value);
                }
                PRI_oGrid.CurrentRow = null;
                UpdateCount();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void UpdateRow(string sSymbol, RestrictedData oData)
        {
            Xceed.Grid.DataRow oRow;
            if (!PRI_oRows.TryGetValue(sSymbol, out oRow))
            {
                oRow = PRI_oGrid.DataRows.AddNew();
                oRow.Cells["Symbol"].Value = sSymbol;
                oRow.Cells["Restriction"].Value = oData[RestrictedDataPos.Restriction];
                oRow.EndEdit();
                oRow.Tag = sSymbol;
                PRI_oRows[sSymbol] = oRow;
            }
            else
            {
                oRow.Cells["Restriction"].Value = oData[RestrictedDataPos.Restriction];
            }
        }

        private void UpdateCount()
        {
            PRI_oLblCount.Text = PRI_oRows.Count + " symbol(s)";
        }

        /// <summary>
        /// Raised on the connection thread for each entry received.
        /// </summary>
        private void OnRestrictionUpdated(string sSymbol)
        {
            try
            {
                if (InvokeRequired)
                {
                    BeginInvoke(new Action<string>(OnRestrictionUpdated), sSymbol);
                    return;
                }
                RestrictedData oData;
                if (RestrictionInfo.PUB_oRestrictions.TryGetValue(sSymbol, out oData))
                {
                    UpdateRow(sSymbol, oData);
                    UpdateCount();
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void BnRefreshClick(object oSender, EventArgs oArgs)
        {
            try
            {
                PRI_oRows.Clear();
                PRI_oGrid.DataRows.Clear();
                UpdateCount();
                AppMain.PUB_oRestrictionInfo.RqGetRestrictions();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void FrmLoad(object oSender, EventArgs oArgs)
        {
            try
            {
                InitEvents();
                CommonInit();
                RestrictionInfo.OnRestrictionUpdated += OnRestrictionUpdated;
                Populate();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        protected override void UnSubscribeOnClose()
        {
            try
            {
                RestrictionInfo.OnRestrictionUpdated -= OnRestrictionUpdated;
                base.UnSubscribeOnClose();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        protected override void Dispose(bool bDisposing)
        {
            try
            {
                if (bDisposing && components != null)
                {
                    components.Dispose();
                }
                base.Dispose(bDisposing);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                base.Dispose(bDisposing);
            }
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            PRI_oPnlGrid = new Panel();
            PRI_oPnlBottom = new Panel();
            PRI_oBnRefresh = new Button();
            PRI_oLblCount = new Label();
            PRI_oPnlBottom.SuspendLayout();
            SuspendLayout();

            PRI_oPnlGrid.Dock = DockStyle.Fill;

            PRI_oLblCount.AutoSize = true;
            PRI_oLblCount.Location = new Point(6, 8);

            PRI_oBnRefresh.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            PRI_oBnRefresh.Location = new Point(222, 3);
            PRI_oBnRefresh.Size = new Size(70, 22);
            PRI_oBnRefresh.Text = "Refresh";
            PRI_oBnRefresh.Click += BnRefreshClick;

            PRI_oPnlBottom.Controls.Add(PRI_oLblCount);
            PRI_oPnlBottom.Controls.Add(PRI_oBnRefresh);
            PRI_oPnlBottom.Dock = DockStyle.Bottom;
            PRI_oPnlBottom.Height = 28;

            ClientSize = new Size(300, 400);
            Controls.Add(PRI_oPnlGrid);
            Controls.Add(PRI_oPnlBottom);
            Controls.SetChildIndex(PRI_oPnlBottom, 0);
            Controls.SetChildIndex(PRI_oPnlGrid, 0);
            Name = "RestrictedList";
            Text = "Restricted List";
            Load += FrmLoad;
            PRI_oPnlBottom.ResumeLayout(false);
            PRI_oPnlBottom.PerformLayout();
            ResumeLayout(false);
        }
    }
}
