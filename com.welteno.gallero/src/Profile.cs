using System;
using System.Drawing;
using System.Windows.Forms;

namespace com.welteno.gallero
{
    /// <summary>
    /// Account > User Profile: the logged-in user's details and sessions for the order login and,
    /// when it differs, the market data login. One instance; the user watcher refreshes it with
    /// UpdateData whenever the user's record or sessions change.
    /// </summary>
    [Serializable]
    public class Profile : Phoenix
    {
        private static Profile PRI_oInstance;
        private ListView PRI_oLv;
        private Button PRI_oBnClose;

        public static void ShowProfile()
        {
            try
            {
                if (PRI_oInstance == null)
                {
                    PRI_oInstance = new Profile();
                }
                PRI_oInstance.Show();
                PRI_oInstance.Select();
                PRI_oInstance.Focus();
                // Asks for the current user record; the reply comes back through UpdateData.
                AppMain.PUB_oUserWatcher.RqGetLoginInfo();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        public static void CloseForm()
        {
            try
            {
                if (PRI_oInstance != null)
                {
                    PRI_oInstance.Close();
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        public static bool IsOn()
        {
            try
            {
                if (PRI_oInstance != null)
                {
                    return PRI_oInstance.Visible;
                }
                return false;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return false;
            }
        }

        public static void UpdateData()
        {
            try
            {
                Profile oInstance = PRI_oInstance;
                if (oInstance == null || oInstance.IsDisposed || !oInstance.IsHandleCreated)
                {
                    return;
                }
                oInstance.BeginInvoke(new MethodInvoker(oInstance.Populate));
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        protected Profile()
        {
            try
            {
                InitializeComponent();
                IconForm.SetIcon(this);
                Populate();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        private void Populate()
        {
            try
            {
                PRI_oLv.BeginUpdate();
                PRI_oLv.Items.Clear();
                PRI_oLv.Groups.Clear();

                LoginDetails oDet = AppMain.PUB_oLoginDetails;
                if (oDet != null)
                {
                    AddDetails(oDet, "Orders");
                    // The market data login is shown only when it is another user.
                    if (oDet.MKT != null && !string.IsNullOrEmpty(oDet.MKT.sUser) && oDet.MKT.sUser != oDet.sUser)
                    {
                        AddDetails(oDet.MKT, "Market Data");
                    }
                }
                PRI_oLv.EndUpdate();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        private void AddDetails(LoginDetails oDet, string sGroup)
        {
            ListViewGroup oGroup = new ListViewGroup(sGroup);
            PRI_oLv.Groups.Add(oGroup);

            AddItem(oGroup, "User", oDet.sUser);
            AddItem(oGroup, "Name", (oDet.sFirstName + " " + oDet.sLastName).Trim());
            AddItem(oGroup, "Email", oDet.sEmail);
            AddItem(oGroup, "Address", oDet.sAddr1);
            AddItem(oGroup, string.Empty, oDet.sAddr2);
            AddItem(oGroup, "City", oDet.sAddrCity);
            AddItem(oGroup, "State", oDet.sState);
            AddItem(oGroup, "Zip", oDet.sAddrZip);
            AddItem(oGroup, "Country", oDet.sCountry);
            AddItem(oGroup, "Phone (Work)", oDet.sPhone_W);
            AddItem(oGroup, "Phone (Home)", oDet.sPhone_R);
            AddItem(oGroup, "Phone (Mobile)", oDet.sPhone_M);
            AddItem(oGroup, "FCM", string.IsNullOrEmpty(oDet.sFCMName) ? oDet.sFCMID : oDet.sFCMName);
            AddItem(oGroup, "IB", string.IsNullOrEmpty(oDet.sIbName) ? oDet.sIBID : oDet.sIbName);
            AddItem(oGroup, "System", oDet.sSystem);
            AddItem(oGroup, "Gateway", oDet.sGateway);
            AddItem(oGroup, "Sessions (Current)", oDet.sSessionsCur);
            AddItem(oGroup, "Sessions (Maximum)", oDet.sSessionsMax);
            AddItem(oGroup, "Sessions (Peak)", oDet.sSessionsPk);
            AddItem(oGroup, "Login Expiration", oDet.sLoginExpiration);
        }

        private void AddItem(ListViewGroup oGroup, string sName, string sValue)
        {
            // Empty values are left out.
            if (string.IsNullOrEmpty(sValue))
                return;
            ListViewItem oItem = new ListViewItem(new string[] { Localized.GetValue(sName), sValue }, oGroup);
            PRI_oLv.Items.Add(oItem);
        }

        protected override void Dispose(bool bDisposing)
        {
            try
            {
                PRI_oInstance = null;
                base.Dispose(bDisposing);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        private void InitializeComponent()
        {
            PRI_oLv = new ListView();
            PRI_oBnClose = new Button();
            SuspendLayout();

            PRI_oLv.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom;
            PRI_oLv.Columns.Add("Field", 140);
            PRI_oLv.Columns.Add("Value", 240);
            PRI_oLv.FullRowSelect = true;
            PRI_oLv.HeaderStyle = ColumnHeaderStyle.None;
            PRI_oLv.Location = new Point(8, 8);
            PRI_oLv.Size = new Size(400, 360);
            PRI_oLv.View = View.Details;

            PRI_oBnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            PRI_oBnClose.DialogResult = DialogResult.Cancel;
            PRI_oBnClose.Location = new Point(333, 376);
            PRI_oBnClose.Size = new Size(75, 23);
            PRI_oBnClose.Text = "Close";
            PRI_oBnClose.Click += (oSender, oArgs) => Close();

            CancelButton = PRI_oBnClose;
            ClientSize = new Size(416, 408);
            Controls.Add(PRI_oLv);
            Controls.Add(PRI_oBnClose);
            Name = "Profile";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "User Profile";
            ResumeLayout(false);
        }
    }
}
