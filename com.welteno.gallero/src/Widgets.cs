using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace com.welteno.gallero
{
    /// <summary>
    /// 3rd Party Widgets: one window listing the web widgets of other providers; a click opens the
    /// widget in the browser.
    /// </summary>
    public class Widgets : Phoenix
    {
        private static Widgets PRI_oInstance;
        private ListView PRI_oLv;

        /// <summary>
        /// Widget names and their addresses.
        /// </summary>
        private static readonly string[,] PRI_sWidgets = new string[,] {
            { "TickerTocker", "https://cqg.widgets-app.tickertocker.com" } };

        public static Widgets Instance()
        {
            if (PRI_oInstance == null || PRI_oInstance.IsDisposed)
            {
                PRI_oInstance = new Widgets();
            }
            return PRI_oInstance;
        }

        /// <summary>
        /// Brings the open window to the front.
        /// </summary>
        public static void FindLast()
        {
            try
            {
                if (PRI_oInstance == null || !PRI_oInstance.Visible)
                    return;
                if (PRI_oInstance.WindowState == FormWindowState.Minimized)
                    PRI_oInstance.WindowState = FormWindowState.Normal;
                PRI_oInstance.Select();
                PRI_oInstance.Focus();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        public static bool IsOn()
        {
            return PRI_oInstance != null && !PRI_oInstance.IsDisposed && PRI_oInstance.Visible;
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

        private Widgets()
        {
            try
            {
                InitializeComponent();
                IconForm.SetIcon(this);

                for (int i = 0; i < PRI_sWidgets.GetLength(0); i++)
                {
                    ListViewItem oItem = new ListViewItem(new string[] { PRI_sWidgets[i, 0], PRI_sWidgets[i, 1] });
                    oItem.Tag = PRI_sWidgets[i, 1];
                    PRI_oLv.Items.Add(oItem);
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        private void LvItemActivate(object oSender, EventArgs oArgs)
        {
            try
            {
                foreach (ListViewItem oItem in PRI_oLv.SelectedItems)
                {
                    Process.Start((string)oItem.Tag);
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        protected override void Dispose(bool bDisposing)
        {
            try
            {
                if (PRI_oInstance == this)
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
            SuspendLayout();

            PRI_oLv.Activation = ItemActivation.OneClick;
            PRI_oLv.Columns.Add("Widget", 140);
            PRI_oLv.Columns.Add("Address", 260);
            PRI_oLv.Dock = DockStyle.Fill;
            PRI_oLv.FullRowSelect = true;
            PRI_oLv.HotTracking = true;
            PRI_oLv.View = View.Details;
            PRI_oLv.ItemActivate += LvItemActivate;

            ClientSize = new Size(420, 200);
            Controls.Add(PRI_oLv);
            Name = "Widgets";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "3rd Party Widgets";
            ResumeLayout(false);
        }
    }
}
