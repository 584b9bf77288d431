using System;
using System.Windows.Forms;

using com.prideren.omne.om;
using com.prideren.omne.ose;

namespace com.welteno.gallero
{
    /// <summary>
    /// Defines a new synthetic symbol for the synthetic board: its symbol, exchange and
    /// description, and one row per leg (leg symbol, leg exchange, weight, price multiplier). The
    /// definition is sent as MRV_SYNTHETIC with the fields the board reads back from it (54300,
    /// 12000, 3; per leg 54326, 54546, 10027, 54100). A reply with an error is shown; any other
    /// reply closes the window.
    /// </summary>
    public class CreateSymbol : Phoenix, RqCb
    {
        private Label PRI_oLblSymbol;
        private TextBox PRI_oTxtSymbol;
        private Label PRI_oLblExchange;
        private TextBox PRI_oTxtExchange;
        private Label PRI_oLblDesc;
        private TextBox PRI_oTxtDesc;
        private DataGridView PRI_oGdLegs;
        private Button PRI_oBnCreate;
        private Button PRI_oBnCancel;
        private OMRequest PRI_oRequest;

        public CreateSymbol()
        {
            try
            {
                InitializeComponent();
                Text = "Create Synthetic Symbol";
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void BnCreateClick(object oSender, EventArgs oArgs)
        {
            try
            {
                string sSymbol = PRI_oTxtSymbol.Text.Trim();
                if (sSymbol.Length == 0)
                {
                    AppMain.pMessage("Enter the synthetic symbol");
                    PRI_oTxtSymbol.Focus();
                    return;
                }
                OmneRequestInfo oQuery = new OmneRequestInfo();
                oQuery.PUB_sRequestName = ClientRequests.MRV_SYNTHETIC;
                AddParam(oQuery, 54300, sSymbol);
                AddParam(oQuery, 12000, PRI_oTxtExchange.Text.Trim());
                AddParam(oQuery, 3, PRI_oTxtDesc.Text.Trim());
                int iLegs = 0;
                foreach (DataGridViewRow oRow in PRI_oGdLegs.Rows)
                {
                    if (oRow.IsNewRow) continue;
                    string sLeg = Convert.ToString(oRow.Cells[0].Value).Trim();
                    if (sLeg.Length == 0) continue;
                    decimal mWeight;
                    if (!decimal.TryParse(Convert.ToString(oRow.Cells[2].Value), out mWeight))
                    {
                        AppMain.pMessage("Enter a weight for " + sLeg);
                        return;
                    }
                    AddParam(oQuery, 54326, sLeg);
                    AddParam(oQuery, 54546, Convert.ToString(oRow.Cells[1].Value).Trim());
                    AddParam(oQuery, 10027, mWeight.ToString());
                    AddParam(oQuery, 54100, Convert.ToString(oRow.Cells[3].Value).Trim());
                    iLegs++;
                }
                if (iLegs == 0)
                {
                    AppMain.pMessage("No legs configured");
                    return;
                }
                PRI_oBnCreate.Enabled = false;
                AppMain.PUB_oOmneConn.putBRDRequest(oQuery, this, null, out PRI_oRequest);
                if (PRI_oRequest == null)
                {
                    PRI_oBnCreate.Enabled = true;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private static void AddParam(OmneRequestInfo oQuery, int iId, string sValue)
        {
            OmneRequestParams oPkg = new OmneRequestParams();
            oPkg.PUB_iMnmIdKey = iId;
            oPkg.PUB_sValue = sValue;
            oQuery.PUB_oRequestParams.Add(oPkg);
        }

        public void notify(OMRequest oOMReq, OMNM oMnm, object oContext)
        {
            try
            {
                string sErrStr;
                int iResult = AppMain.PUB_oCommonFuns.doInitialCheckMRV(oMnm, oOMReq, out sErrStr);
                AppMain.PUB_oOmneConn.removeBrdRequest(oOMReq);
                if (IsDisposed || !IsHandleCreated) return;
                BeginInvoke(new Action(delegate ()
                {
                    PRI_oRequest = null;
                    if (iResult == 0)
                    {
                        PRI_oBnCreate.Enabled = true;
                        if (!string.IsNullOrEmpty(sErrStr)) AppMain.pMessage(sErrStr);
                        return;
                    }
                    Close();
                }));
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void BnCancelClick(object oSender, EventArgs oArgs)
        {
            Close();
        }

        protected override void OnFormClosed(FormClosedEventArgs oArgs)
        {
            try
            {
                if (PRI_oRequest != null)
                {
                    AppMain.PUB_oOmneConn.removeBrdRequest(PRI_oRequest);
                    PRI_oRequest = null;
                }
                base.OnFormClosed(oArgs);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void InitializeComponent()
        {
            this.PRI_oLblSymbol = new Label();
            this.PRI_oTxtSymbol = new TextBox();
            this.PRI_oLblExchange = new Label();
            this.PRI_oTxtExchange = new TextBox();
            this.PRI_oLblDesc = new Label();
            this.PRI_oTxtDesc = new TextBox();
            this.PRI_oGdLegs = new DataGridView();
            this.PRI_oBnCreate = new Button();
            this.PRI_oBnCancel = new Button();
            this.SuspendLayout();
            this.PRI_oLblSymbol.Text = "Symbol";
            this.PRI_oLblSymbol.Location = new System.Drawing.Point(8, 11);
            this.PRI_oLblSymbol.Size = new System.Drawing.Size(72, 16);
            this.PRI_oTxtSymbol.Location = new System.Drawing.Point(84, 8);
            this.PRI_oTxtSymbol.Size = new System.Drawing.Size(150, 20);
            this.PRI_oLblExchange.Text = "Exchange";
            this.PRI_oLblExchange.Location = new System.Drawing.Point(244, 11);
            this.PRI_oLblExchange.Size = new System.Drawing.Size(60, 16);
            this.PRI_oTxtExchange.Location = new System.Drawing.Point(308, 8);
            this.PRI_oTxtExchange.Size = new System.Drawing.Size(100, 20);
            this.PRI_oLblDesc.Text = "Description";
            this.PRI_oLblDesc.Location = new System.Drawing.Point(8, 37);
            this.PRI_oLblDesc.Size = new System.Drawing.Size(72, 16);
            this.PRI_oTxtDesc.Location = new System.Drawing.Point(84, 34);
            this.PRI_oTxtDesc.Size = new System.Drawing.Size(324, 20);
            this.PRI_oGdLegs.Location = new System.Drawing.Point(8, 62);
            this.PRI_oGdLegs.Size = new System.Drawing.Size(400, 140);
            this.PRI_oGdLegs.ColumnCount = 4;
            this.PRI_oGdLegs.Columns[0].HeaderText = "Leg Symbol";
            this.PRI_oGdLegs.Columns[1].HeaderText = "Leg Exchange";
            this.PRI_oGdLegs.Columns[2].HeaderText = "Weight";
            this.PRI_oGdLegs.Columns[3].HeaderText = "Price Multiplier";
            this.PRI_oGdLegs.RowHeadersVisible = false;
            this.PRI_oGdLegs.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.PRI_oBnCreate.Text = "C&reate";
            this.PRI_oBnCreate.Location = new System.Drawing.Point(254, 210);
            this.PRI_oBnCreate.Size = new System.Drawing.Size(74, 22);
            this.PRI_oBnCreate.Click += new EventHandler(this.BnCreateClick);
            this.PRI_oBnCancel.Text = "&Cancel";
            this.PRI_oBnCancel.Location = new System.Drawing.Point(334, 210);
            this.PRI_oBnCancel.Size = new System.Drawing.Size(74, 22);
            this.PRI_oBnCancel.Click += new EventHandler(this.BnCancelClick);
            this.CancelButton = this.PRI_oBnCancel;
            this.ClientSize = new System.Drawing.Size(416, 240);
            this.Controls.AddRange(new Control[] { this.PRI_oLblSymbol, this.PRI_oTxtSymbol, this.PRI_oLblExchange,
                this.PRI_oTxtExchange, this.PRI_oLblDesc, this.PRI_oTxtDesc, this.PRI_oGdLegs, this.PRI_oBnCreate, this.PRI_oBnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.Name = "CreateSymbol";
            this.ResumeLayout(false);
        }
    }
}
