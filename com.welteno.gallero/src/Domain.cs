using System;
using System.Drawing;
using System.Windows.Forms;

namespace com.welteno.gallero
{
    /// <summary>
    /// Price box built like Numeric: a DomainUpDownEx (Dm) whose own arrows are covered by a
    /// narrow scroll bar that steps the list, over a background box that carries the enabled look.
    /// ShowUpDown shows or hides the arrows; OnTextChangedbyUser is raised when the user types.
    /// </summary>
    public class Domain : UserControl
    {
        public DomainUpDownEx Dm;
        private TextBox PRI_oTxtBG;
        private VScrollBar PRI_oScUpDown;
        private bool PRI_bShowUpDown = true;
        private bool PRI_bUserTyping;

        public event MethodInvoker OnTextChangedbyUser;

        public Domain()
        {
            try
            {
                InitializeComponent();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        public bool ShowUpDown
        {
            get { return PRI_bShowUpDown; }
            set
            {
                PRI_bShowUpDown = value;
                PRI_oScUpDown.Visible = value;
                LayoutParts();
            }
        }

        public bool ReadOnly
        {
            get { return Dm.ReadOnly; }
            set
            {
                Dm.ReadOnly = value;
                PRI_oTxtBG.ReadOnly = value;
            }
        }

        public new bool Enabled
        {
            get { return PRI_oTxtBG.Enabled; }
            set
            {
                PRI_oTxtBG.Enabled = value;
                Dm.Enabled = value;
                PRI_oScUpDown.Enabled = value;
                TabStop = value;
            }
        }

        private void InitializeComponent()
        {
            this.Dm = new DomainUpDownEx();
            this.PRI_oTxtBG = new TextBox();
            this.PRI_oScUpDown = new VScrollBar();
            this.SuspendLayout();
            // 
            // Dm
            // 
            this.Dm.BorderStyle = BorderStyle.None;
            this.Dm.Name = "Dm";
            this.Dm.Location = new Point(2, 2);
            this.Dm.TabIndex = 0;
            this.Dm.KeyDown += new KeyEventHandler(this.DmKeyDown);
            this.Dm.TextChanged += new EventHandler(this.DmTextChanged);
            // 
            // PRI_oScUpDown
            // 
            this.PRI_oScUpDown.Name = "PRI_oScUpDown";
            this.PRI_oScUpDown.Minimum = 0;
            this.PRI_oScUpDown.Maximum = 2;
            this.PRI_oScUpDown.LargeChange = 1;
            this.PRI_oScUpDown.Value = 1;
            this.PRI_oScUpDown.TabStop = false;
            this.PRI_oScUpDown.Scroll += new ScrollEventHandler(this.UpDownScroll);
            // 
            // PRI_oTxtBG
            // 
            this.PRI_oTxtBG.Name = "PRI_oTxtBG";
            this.PRI_oTxtBG.TabStop = false;
            this.PRI_oTxtBG.Enter += new EventHandler(this.TxtBGEnter);
            // 
            // Domain
            // 
            this.BackColor = SystemColors.Window;
            this.Controls.Add(this.Dm);
            this.Controls.Add(this.PRI_oScUpDown);
            this.Controls.Add(this.PRI_oTxtBG);
            this.Name = "Domain";
            this.Size = new Size(100, 20);
            this.Resize += new EventHandler(this.DomainResize);
            this.ResumeLayout(false);
            LayoutParts();
        }

        private void LayoutParts()
        {
            try
            {
                int iArrows = PRI_bShowUpDown ? 16 : 0;
                PRI_oTxtBG.Bounds = new Rectangle(0, 0, Width, Height);
                PRI_oScUpDown.Bounds = new Rectangle(Width - iArrows - 1, 1, iArrows, Math.Max(Height - 2, 0));
                // The list's own arrows sit under the scroll bar; with the arrows hidden they are
                // pushed past the right edge.
                Dm.Bounds = new Rectangle(2, 2, Math.Max(Width - 4 + (PRI_bShowUpDown ? 0 : 18), 0), Math.Max(Height - 4, 0));
                PRI_oTxtBG.SendToBack();
                PRI_oScUpDown.BringToFront();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void DomainResize(object oSender, EventArgs oArgs)
        {
            LayoutParts();
        }

        private void TxtBGEnter(object oSender, EventArgs oArgs)
        {
            try
            {
                Dm.Focus();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void DmKeyDown(object oSender, KeyEventArgs oArgs)
        {
            // Arrow keys step the list like the arrows do; only other keys count as typing.
            PRI_bUserTyping = oArgs.KeyCode != Keys.Up && oArgs.KeyCode != Keys.Down;
        }

        private void DmTextChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                if (PRI_bUserTyping && Dm.Focused)
                {
                    PRI_bUserTyping = false;
                    if (OnTextChangedbyUser != null)
                    {
                        OnTextChangedbyUser();
                    }
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void UpDownScroll(object oSender, ScrollEventArgs oArgs)
        {
            try
            {
                if (!PRI_oTxtBG.Enabled || Dm.ReadOnly)
                {
                    return;
                }
                // A vertical scroll bar reports its top arrow as SmallDecrement.
                if (oArgs.Type == ScrollEventType.SmallDecrement)
                {
                    Dm.Up();
                }
                else if (oArgs.Type == ScrollEventType.SmallIncrement)
                {
                    Dm.Down();
                }
                oArgs.NewValue = 1;
                if (!Dm.Focused)
                {
                    Dm.Select();
                    Dm.Focus();
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
    }
}
