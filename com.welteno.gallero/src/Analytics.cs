using System;
using System.Drawing;
using System.Windows.Forms;

namespace com.welteno.gallero
{
    /// <summary>
    /// Settings panel of the order book, hosted in a drop-down: the book page (auto-centre,
    /// price levels, book type, volume display, split and levels) and the market profile page
    /// (look-back, time filter, TPO and volume profile display, value area, fixed TPO sessions and
    /// spacing). The order book wires the controls' events and reads their values; this class
    /// keeps the market profile time window (PRI_iSecondsFrom/To, seconds since midnight) and the
    /// fixed TPO day and night session starts (PRI_iSSMDay/Night) in step with the pickers.
    /// </summary>
    public class Analytics : UserControl
    {
        private const int SEC_DAY = 86400;
        private const int TPO_INVL = 1800;

        public CheckBox PRI_oChkAutoCenter;
        public RadioButton PRI_oRdAlways;
        public RadioButton PRI_oRdSometimes;
        public Numeric PRI_oNmPriceLvl;
        public ComboBox PRI_oCbImpExp;
        public ComboBox PRI_oCbTV;
        public CheckBox PRI_oChkAccumulatedVol;
        public CheckBox PRI_oChkSplit;
        public Numeric PRI_oNmTicks;
        public CheckBox PRI_oChkLevels;
        public Numeric PRI_oNmLevels;
        public Button PRI_oBnApply;

        public Numeric PRI_oNmLookback;
        public TimeFilterControl PRI_oTmFilter;
        public CheckBox PRI_oChkBars;
        public CheckBox PRI_oChkShowOpen;
        public CheckBox PRI_oChkShowVol;
        public CheckBox PRI_oChkShowTPO;
        public CheckBox PRI_oChkShowNum;
        public CheckBox PRI_oChkBidAskDom;
        public CheckBox PRI_oChkShowVPOC;
        public CheckBox PRI_oChkShowPOC;
        public CheckBox PRI_oChkShowMid;
        public CheckBox PRI_oChkShowVA;
        public Numeric PRI_oNmShowVAPc;
        public RadioButton PRI_oRdShowVATPO;
        public RadioButton PRI_oRdShowVAVol;
        public CheckBox PRI_oChkFixTPO;
        public TimeControl PRI_oTmFixTPODay;
        public TimeControl PRI_oTmFixTPONight;
        public RadioButton PRI_oRdAutoSpacing;
        public RadioButton PRI_oRdManualSpacing;
        public Numeric PRI_oNmManualSpacing;

        public int PRI_iSecondsFrom;
        public int PRI_iSecondsTo = SEC_DAY - 60;
        public int PRI_iSecondsFromAdj;
        public int PRI_iSSMDay = (int)TimeSpan.FromHours(9.5).TotalSeconds;
        public int PRI_iSSMNight = (int)TimeSpan.FromHours(16).TotalSeconds;

        private TabControl PRI_oTab;
        private TabPage PRI_oTpBook;
        private TabPage PRI_oTpProfile;
        private Label PRI_oLblTitle;
        private char[] PRI_acFixed;
        private bool PRI_bDragging;
        private bool PRI_bDragOn;
        private Point PRI_oDragStart;
        private bool PRI_bDoNotClose;

        public Analytics()
        {
            try
            {
                InitializeComponent();
                UpdateTimeFilter();
                SetDNValue(PRI_iSSMDay, PRI_iSSMNight, true);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// True while one of the panel's own pop-ups (a time picker's calendar) is open, so the
        /// hosting drop-down must not close.
        /// </summary>
        public bool DoNotClose
        {
            get { return PRI_bDoNotClose; }
        }

        /// <summary>
        /// Lets the title strip move the hosting drop-down when enabled.
        /// </summary>
        public void EnDisDragging(bool bEnable)
        {
            PRI_bDragOn = bEnable;
            PRI_bDragging = false;
        }

        /// <summary>
        /// Opens the market profile page (true) or the book page (false).
        /// </summary>
        public void EnDisTPO(bool bTPO)
        {
            PRI_oTab.SelectedTab = bTPO ? PRI_oTpProfile : PRI_oTpBook;
        }

        /// <summary>
        /// Reads the time filter's from and to times; true when either changed.
        /// </summary>
        public bool SetFilterTimes()
        {
            try
            {
                int iFrom = (int)PRI_oTmFilter.PRI_oDtpFrom.Dtp.Value.TimeOfDay.TotalSeconds;
                int iTo = (int)PRI_oTmFilter.PRI_oDtpTo.Dtp.Value.TimeOfDay.TotalSeconds;
                if (iFrom == PRI_iSecondsFrom && iTo == PRI_iSecondsTo)
                {
                    return false;
                }
                PRI_iSecondsFrom = iFrom;
                PRI_iSecondsTo = iTo;
                return true;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return false;
            }
        }

        /// <summary>
        /// Shows PRI_iSecondsFrom and PRI_iSecondsTo in the time filter.
        /// </summary>
        public void UpdateTimeFilter()
        {
            try
            {
                DateTime oToday = DateTime.Today;
                PRI_oTmFilter.PRI_oDtpFrom.Dtp.Value = oToday.AddSeconds(PRI_iSecondsFrom);
                PRI_oTmFilter.PRI_oDtpTo.Dtp.Value = oToday.AddSeconds(PRI_iSecondsTo);
                PRI_oTmFilter.UpdateText();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Reads the fixed TPO day and night session starts; true when either changed, in which
        /// case the TPO letters are worked out again.
        /// </summary>
        public bool SetDayNightTimes()
        {
            try
            {
                int iDay = (int)PRI_oTmFixTPODay.Dtp.Value.TimeOfDay.TotalSeconds;
                int iNight = (int)PRI_oTmFixTPONight.Dtp.Value.TimeOfDay.TotalSeconds;
                if (iDay == PRI_iSSMDay && iNight == PRI_iSSMNight)
                {
                    return false;
                }
                PRI_iSSMDay = iDay;
                PRI_iSSMNight = iNight;
                GenerateFixedTPOs(iDay, iNight);
                return true;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return false;
            }
        }

        /// <summary>
        /// Sets the session starts and their pickers; with bGenerate the TPO letters are worked out
        /// again.
        /// </summary>
        public void SetDNValue(int iDay, int iNight, bool bGenerate)
        {
            try
            {
                PRI_iSSMDay = iDay;
                PRI_iSSMNight = iNight;
                DateTime oToday = DateTime.Today;
                PRI_oTmFixTPODay.Dtp.Value = oToday.AddSeconds(iDay);
                PRI_oTmFixTPONight.Dtp.Value = oToday.AddSeconds(iNight);
                if (bGenerate)
                {
                    GenerateFixedTPOs(iDay, iNight);
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Works out the letter of each half-hour period of the profile window when TPOs are fixed
        /// to the sessions: day periods are lettered 'A', 'B' ... from the day start and night
        /// periods 'a', 'b' ... from the night start, whatever the window's own start.
        /// </summary>
        public void GenerateFixedTPOs(int iDay, int iNight)
        {
            try
            {
                char[] acFixed = new char[SEC_DAY / TPO_INVL];
                for (int iPeriod = 0; iPeriod < acFixed.Length; iPeriod++)
                {
                    int iSSM = (PRI_iSecondsFromAdj + iPeriod * TPO_INVL) % SEC_DAY;
                    bool bDay = iDay <= iNight ? (iSSM >= iDay && iSSM <= iNight) : !(iSSM >= iNight && iSSM < iDay);
                    if (bDay)
                    {
                        acFixed[iPeriod] = NewNewOrderBook.MPData.GetCharD(((iSSM - iDay + SEC_DAY) % SEC_DAY) / TPO_INVL);
                    }
                    else
                    {
                        acFixed[iPeriod] = NewNewOrderBook.MPData.GetCharN(((iSSM - iNight + SEC_DAY) % SEC_DAY) / TPO_INVL);
                    }
                }
                PRI_acFixed = acFixed;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Letter of a period of the profile window under fixed TPOs.
        /// </summary>
        public char GetFixedChar(int iPeriod)
        {
            try
            {
                if (PRI_acFixed == null)
                {
                    GenerateFixedTPOs(PRI_iSSMDay, PRI_iSSMNight);
                }
                return PRI_acFixed[((iPeriod % PRI_acFixed.Length) + PRI_acFixed.Length) % PRI_acFixed.Length];
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return '?';
            }
        }

        private void DtpDropDown(object oSender, EventArgs oArgs)
        {
            PRI_bDoNotClose = true;
        }

        private void DtpCloseUp(object oSender, EventArgs oArgs)
        {
            PRI_bDoNotClose = false;
        }

        private void TitleMouseDown(object oSender, MouseEventArgs oArgs)
        {
            if (PRI_bDragOn && oArgs.Button == MouseButtons.Left)
            {
                PRI_bDragging = true;
                PRI_oDragStart = Control.MousePosition;
            }
        }

        private void TitleMouseMove(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                if (!PRI_bDragging)
                {
                    return;
                }
                Control oHost = TopLevelControl;
                if (oHost == null)
                {
                    return;
                }
                Point oNow = Control.MousePosition;
                oHost.Location = new Point(oHost.Left + oNow.X - PRI_oDragStart.X, oHost.Top + oNow.Y - PRI_oDragStart.Y);
                PRI_oDragStart = oNow;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void TitleMouseUp(object oSender, MouseEventArgs oArgs)
        {
            PRI_bDragging = false;
        }

        private void RdSpacingCheckedChanged(object oSender, EventArgs oArgs)
        {
            PRI_oNmManualSpacing.Enabled = PRI_oRdManualSpacing.Checked;
        }

        private static CheckBox NewCheck(Control oParent, string sText, int iX, int iY)
        {
            CheckBox oChk = new CheckBox();
            oChk.Text = sText;
            oChk.Location = new Point(iX, iY);
            oChk.AutoSize = true;
            oParent.Controls.Add(oChk);
            return oChk;
        }

        private static RadioButton NewRadio(Control oParent, string sText, int iX, int iY)
        {
            RadioButton oRd = new RadioButton();
            oRd.Text = sText;
            oRd.Location = new Point(iX, iY);
            oRd.AutoSize = true;
            oParent.Controls.Add(oRd);
            return oRd;
        }

        private static Numeric NewNumeric(Control oParent, int iX, int iY, decimal mMin, decimal mMax, decimal mValue)
        {
            Numeric oNm = new Numeric();
            oNm.Location = new Point(iX, iY);
            oNm.Size = new Size(60, 20);
            oNm.Nm.Minimum = mMin;
            oNm.Nm.Maximum = mMax;
            oNm.Value = mValue;
            oParent.Controls.Add(oNm);
            return oNm;
        }

        private static Label NewLabel(Control oParent, string sText, int iX, int iY)
        {
            Label oLbl = new Label();
            oLbl.Text = sText;
            oLbl.Location = new Point(iX, iY + 3);
            oLbl.AutoSize = true;
            oParent.Controls.Add(oLbl);
            return oLbl;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.PRI_oLblTitle = new Label();
            this.PRI_oLblTitle.Dock = DockStyle.Top;
            this.PRI_oLblTitle.Height = 18;
            this.PRI_oLblTitle.Text = "Analytics";
            this.PRI_oLblTitle.BackColor = SystemColors.ActiveCaption;
            this.PRI_oLblTitle.ForeColor = SystemColors.ActiveCaptionText;
            this.PRI_oLblTitle.MouseDown += new MouseEventHandler(this.TitleMouseDown);
            this.PRI_oLblTitle.MouseMove += new MouseEventHandler(this.TitleMouseMove);
            this.PRI_oLblTitle.MouseUp += new MouseEventHandler(this.TitleMouseUp);

            this.PRI_oTab = new TabControl();
            this.PRI_oTab.Dock = DockStyle.Fill;
            this.PRI_oTpBook = new TabPage("Book");
            this.PRI_oTpProfile = new TabPage("Market Profile");
            this.PRI_oTab.TabPages.Add(this.PRI_oTpBook);
            this.PRI_oTab.TabPages.Add(this.PRI_oTpProfile);

            // Book page
            Control oBook = this.PRI_oTpBook;
            this.PRI_oChkAutoCenter = NewCheck(oBook, "Auto Center", 8, 8);
            this.PRI_oRdAlways = NewRadio(oBook, "Always", 24, 30);
            this.PRI_oRdSometimes = NewRadio(oBook, "When price leaves the view", 100, 30);
            this.PRI_oRdAlways.Checked = true;
            NewLabel(oBook, "Price Levels", 8, 56);
            this.PRI_oNmPriceLvl = NewNumeric(oBook, 130, 56, 1, 1500, 20);
            NewLabel(oBook, "Book", 8, 84);
            this.PRI_oCbImpExp = new ComboBox();
            this.PRI_oCbImpExp.DropDownStyle = ComboBoxStyle.DropDownList;
            this.PRI_oCbImpExp.Location = new Point(130, 84);
            this.PRI_oCbImpExp.Width = 150;
            // Items follow NewNewOrderBook.BookType's order, which SelectedIndex stands for.
            this.PRI_oCbImpExp.Items.AddRange(new object[] { "Combined", "Explicit and Implied", "Explicit Only", "Implied Only" });
            oBook.Controls.Add(this.PRI_oCbImpExp);
            NewLabel(oBook, "Volume", 8, 112);
            this.PRI_oCbTV = new ComboBox();
            this.PRI_oCbTV.DropDownStyle = ComboBoxStyle.DropDownList;
            this.PRI_oCbTV.Location = new Point(130, 112);
            this.PRI_oCbTV.Width = 150;
            // Items follow VolType's order, which SelectedIndex stands for.
            this.PRI_oCbTV.Items.AddRange(new object[] { "Histogram", "Numbers", "Histogram and Numbers", "Numbers (Best)", "Histogram and Numbers (Best)" });
            oBook.Controls.Add(this.PRI_oCbTV);
            this.PRI_oChkAccumulatedVol = NewCheck(oBook, "Accumulated Volume", 8, 140);
            this.PRI_oChkSplit = NewCheck(oBook, "Split Volume, Ticks", 8, 166);
            this.PRI_oNmTicks = NewNumeric(oBook, 170, 166, 1, 1000, 1);
            this.PRI_oChkLevels = NewCheck(oBook, "Max Levels", 8, 192);
            this.PRI_oNmLevels = NewNumeric(oBook, 170, 192, 1, 1000, 10);
            this.PRI_oBnApply = new Button();
            this.PRI_oBnApply.Text = "Apply";
            this.PRI_oBnApply.Location = new Point(205, 222);
            this.PRI_oBnApply.Size = new Size(75, 23);
            oBook.Controls.Add(this.PRI_oBnApply);

            // Market profile page
            Control oMP = this.PRI_oTpProfile;
            NewLabel(oMP, "Look Back (Days)", 8, 8);
            this.PRI_oNmLookback = NewNumeric(oMP, 130, 8, 0, 365, 0);
            this.PRI_oTmFilter = new TimeFilterControl();
            this.PRI_oTmFilter.Location = new Point(8, 34);
            oMP.Controls.Add(this.PRI_oTmFilter);
            this.PRI_oTmFilter.PRI_oDtpFrom.Dtp.DropDown += new EventHandler(this.DtpDropDown);
            this.PRI_oTmFilter.PRI_oDtpFrom.Dtp.CloseUp += new EventHandler(this.DtpCloseUp);
            this.PRI_oTmFilter.PRI_oDtpTo.Dtp.DropDown += new EventHandler(this.DtpDropDown);
            this.PRI_oTmFilter.PRI_oDtpTo.Dtp.CloseUp += new EventHandler(this.DtpCloseUp);
            this.PRI_oChkBars = NewCheck(oMP, "Bars", 8, 64);
            this.PRI_oChkShowOpen = NewCheck(oMP, "Open", 100, 64);
            this.PRI_oChkShowTPO = NewCheck(oMP, "TPO", 8, 88);
            this.PRI_oChkShowVol = NewCheck(oMP, "Volume", 100, 88);
            this.PRI_oChkShowNum = NewCheck(oMP, "Volume Numbers", 190, 88);
            this.PRI_oChkBidAskDom = NewCheck(oMP, "Bid/Ask Dominance", 8, 112);
            this.PRI_oChkShowVPOC = NewCheck(oMP, "VPOC", 8, 136);
            this.PRI_oChkShowPOC = NewCheck(oMP, "POC", 100, 136);
            this.PRI_oChkShowMid = NewCheck(oMP, "Mid Point", 190, 136);
            this.PRI_oChkShowVA = NewCheck(oMP, "Value Area %", 8, 160);
            this.PRI_oNmShowVAPc = NewNumeric(oMP, 130, 160, 1, 100, 70);
            this.PRI_oRdShowVATPO = NewRadio(oMP, "TPO based", 24, 184);
            this.PRI_oRdShowVAVol = NewRadio(oMP, "Volume based", 130, 184);
            this.PRI_oRdShowVAVol.Checked = true;
            // The value area radios get their own panel so they do not share a group with the
            // spacing radios.
            Panel oPnlVA = new Panel();
            oPnlVA.Location = new Point(0, 182);
            oPnlVA.Size = new Size(300, 24);
            oMP.Controls.Remove(this.PRI_oRdShowVATPO);
            oMP.Controls.Remove(this.PRI_oRdShowVAVol);
            this.PRI_oRdShowVATPO.Location = new Point(24, 2);
            this.PRI_oRdShowVAVol.Location = new Point(130, 2);
            oPnlVA.Controls.Add(this.PRI_oRdShowVATPO);
            oPnlVA.Controls.Add(this.PRI_oRdShowVAVol);
            oMP.Controls.Add(oPnlVA);
            this.PRI_oChkFixTPO = NewCheck(oMP, "Fix TPO to Sessions", 8, 212);
            NewLabel(oMP, "Day", 24, 236);
            this.PRI_oTmFixTPODay = new TimeControl();
            this.PRI_oTmFixTPODay.Location = new Point(60, 236);
            this.PRI_oTmFixTPODay.Size = new Size(80, 22);
            oMP.Controls.Add(this.PRI_oTmFixTPODay);
            NewLabel(oMP, "Night", 150, 236);
            this.PRI_oTmFixTPONight = new TimeControl();
            this.PRI_oTmFixTPONight.Location = new Point(190, 236);
            this.PRI_oTmFixTPONight.Size = new Size(80, 22);
            oMP.Controls.Add(this.PRI_oTmFixTPONight);
            Panel oPnlSpacing = new Panel();
            oPnlSpacing.Location = new Point(0, 264);
            oPnlSpacing.Size = new Size(300, 24);
            this.PRI_oRdAutoSpacing = NewRadio(oPnlSpacing, "Auto Spacing", 8, 2);
            this.PRI_oRdManualSpacing = NewRadio(oPnlSpacing, "Spacing", 120, 2);
            this.PRI_oRdAutoSpacing.Checked = true;
            this.PRI_oNmManualSpacing = NewNumeric(oPnlSpacing, 200, 2, 1, 100, 1);
            this.PRI_oNmManualSpacing.Enabled = false;
            this.PRI_oRdManualSpacing.CheckedChanged += new EventHandler(this.RdSpacingCheckedChanged);
            oMP.Controls.Add(oPnlSpacing);

            this.Controls.Add(this.PRI_oTab);
            this.Controls.Add(this.PRI_oLblTitle);
            this.BorderStyle = BorderStyle.FixedSingle;
            this.Name = "Analytics";
            this.Size = new Size(310, 340);
            this.ResumeLayout(false);
        }
    }
}
