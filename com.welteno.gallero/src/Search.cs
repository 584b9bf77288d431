using System;
using System.Drawing;
using System.Windows.Forms;

namespace com.welteno.gallero
{
    /// <summary>
    /// Find box of the grids and lists: its panel (text box, next and previous buttons) is hosted
    /// in a drop-down by the grid, which moves through the matching rows on OnNext and OnPrev.
    /// FindPattern is the match the grids use.
    /// </summary>
    public class Search : Form
    {
        public Panel PRI_oPnlSearch;
        public TextBox PRI_oTxtSearch;
        private Label PRI_oLblSearchIn;
        private Button PRI_oBnNext;
        private Button PRI_oBnPrev;

        public event Action OnNext;
        public event Action OnPrev;

        public Search(string sTitle)
        {
            try
            {
                InitializeComponent();
                SearchIn(sTitle);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// True when sText contains sPattern, ignoring case. A null text or an empty pattern never
        /// matches.
        /// </summary>
        public static bool FindPattern(string sText, string sPattern)
        {
            if (sText == null || string.IsNullOrEmpty(sPattern))
            {
                return false;
            }
            return sText.IndexOf(sPattern, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        /// <summary>
        /// Names the column being searched.
        /// </summary>
        public void SearchIn(string sTitle)
        {
            PRI_oLblSearchIn.Text = string.IsNullOrEmpty(sTitle) ? "Search" : "Search in " + sTitle;
        }

        private void BnNextClick(object oSender, EventArgs oArgs)
        {
            if (OnNext != null)
            {
                OnNext();
            }
        }

        private void BnPrevClick(object oSender, EventArgs oArgs)
        {
            if (OnPrev != null)
            {
                OnPrev();
            }
        }

        /// <summary>
        /// Enter finds the next match, Shift+Enter the previous one.
        /// </summary>
        private void TxtSearchKeyDown(object oSender, KeyEventArgs oArgs)
        {
            if (oArgs.KeyCode != Keys.Enter)
            {
                return;
            }
            oArgs.Handled = true;
            oArgs.SuppressKeyPress = true;
            if (oArgs.Shift)
            {
                BnPrevClick(oSender, EventArgs.Empty);
            }
            else
            {
                BnNextClick(oSender, EventArgs.Empty);
            }
        }

        private void InitializeComponent()
        {
            this.PRI_oPnlSearch = new Panel();
            this.PRI_oLblSearchIn = new Label();
            this.PRI_oTxtSearch = new TextBox();
            this.PRI_oBnPrev = new Button();
            this.PRI_oBnNext = new Button();
            this.PRI_oPnlSearch.SuspendLayout();
            this.SuspendLayout();
            // 
            // PRI_oLblSearchIn
            // 
            this.PRI_oLblSearchIn.AutoEllipsis = true;
            this.PRI_oLblSearchIn.Location = new Point(4, 4);
            this.PRI_oLblSearchIn.Name = "PRI_oLblSearchIn";
            this.PRI_oLblSearchIn.Size = new Size(212, 16);
            // 
            // PRI_oTxtSearch
            // 
            this.PRI_oTxtSearch.Location = new Point(4, 22);
            this.PRI_oTxtSearch.Name = "PRI_oTxtSearch";
            this.PRI_oTxtSearch.Size = new Size(140, 20);
            this.PRI_oTxtSearch.TabIndex = 0;
            this.PRI_oTxtSearch.KeyDown += new KeyEventHandler(this.TxtSearchKeyDown);
            // 
            // PRI_oBnPrev
            // 
            this.PRI_oBnPrev.Location = new Point(148, 21);
            this.PRI_oBnPrev.Name = "PRI_oBnPrev";
            this.PRI_oBnPrev.Size = new Size(32, 22);
            this.PRI_oBnPrev.TabIndex = 1;
            this.PRI_oBnPrev.Text = "<";
            this.PRI_oBnPrev.Click += new EventHandler(this.BnPrevClick);
            // 
            // PRI_oBnNext
            // 
            this.PRI_oBnNext.Location = new Point(184, 21);
            this.PRI_oBnNext.Name = "PRI_oBnNext";
            this.PRI_oBnNext.Size = new Size(32, 22);
            this.PRI_oBnNext.TabIndex = 2;
            this.PRI_oBnNext.Text = ">";
            this.PRI_oBnNext.Click += new EventHandler(this.BnNextClick);
            // 
            // PRI_oPnlSearch
            // 
            this.PRI_oPnlSearch.BackColor = SystemColors.Window;
            this.PRI_oPnlSearch.BorderStyle = BorderStyle.FixedSingle;
            this.PRI_oPnlSearch.Controls.Add(this.PRI_oLblSearchIn);
            this.PRI_oPnlSearch.Controls.Add(this.PRI_oTxtSearch);
            this.PRI_oPnlSearch.Controls.Add(this.PRI_oBnPrev);
            this.PRI_oPnlSearch.Controls.Add(this.PRI_oBnNext);
            this.PRI_oPnlSearch.Location = new Point(0, 0);
            this.PRI_oPnlSearch.Name = "PRI_oPnlSearch";
            this.PRI_oPnlSearch.Size = new Size(222, 48);
            // 
            // Search
            // 
            this.ClientSize = new Size(222, 48);
            this.Controls.Add(this.PRI_oPnlSearch);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "Search";
            this.ShowInTaskbar = false;
            this.Text = "Search";
            this.PRI_oPnlSearch.ResumeLayout(false);
            this.PRI_oPnlSearch.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
