/*
 * Edits the grid-line settings of a list of GridEx objects from one dialog instance that is hidden
 * on close and reused. SetGrids stores the list, then ApplyGrids fills the controls from the first
 * grid and snapshots every grid. User edits enable Apply. Apply and OK write the control values to
 * every grid through ApplySettings, and Cancel restores each grid's snapshot through
 * ResetSettings. FrmClosing drops the grid list, so all grid work has to happen before Close().
 * With Constrain checked, the horizontal and vertical draw flags, frequencies and colours are kept
 * equal, and that choice is kept in MainFrame.PUB_bContrain between showings.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using System.ComponentModel;

namespace com.welteno.gallero
{
    /// <summary>
    /// Grid-line settings dialog that edits a list of grids at once. Close only hides it: see
    /// FrmClosing.
    /// </summary>
    public class GridLines : KeyForm
    {
        private Button PRI_oBnCancel;
        private Button PRI_oBnOk;
        private CheckBox PRI_oChkHzDraw;
        private GroupBoxEx PRI_oGpHz;
        private GroupBoxEx PRI_oGpVt;
        private CheckBox PRI_oChkContrain;
        private Label PRI_oLblHzFreq;
        private Label PRI_oLblHzColor;
        private Label PRI_oLblVtColor;
        private Label PRI_oLblVtFreq;
        private CheckBox PRI_oChkVtDraw;
        private ColorButtonNew PRI_oBnHzColor;
        private ColorButtonNew PRI_oBnVtColor;
        private Numeric PRI_oNmHzFreq;
        private Numeric PRI_oNmVtFreq;
        private Button PRI_oBnApply;
        private CheckBox PRI_oChkDetachData;
        /// <summary>
        /// Colour button that last opened the palette. PalletteOnColorChanged writes to it when
        /// Constrain is off. It stays null until the first colour-button click.
        /// </summary>
        private ColorButtonNew PRI_oSelectedButton;
        /// <summary>
        /// Set by SetGrids and set to null by FrmClosing. A null list makes the foreach in
        /// ApplySettings and ResetSettings throw, and their catch only logs it.
        /// </summary>
        private List<GridEx> PRI_oGrids;

        private bool PRI_bVtLine;
        private bool PRI_bHzLine;
        private int PRI_iVtFreq;
        private int PRI_iHzFreq;
        private Color PRI_oVtColor;
        private Color PRI_oHzColor;
        /// <summary>
        /// Rebuilt on every ApplyGrids. Each array holds HzLine, VtLine, HzFreq, VtFreq, HzColor
        /// and VtColor in that order, and ResetSettings reads them back by index.
        /// </summary>
        private Dictionary<GridEx, object[]> PRI_oSnapshots;
        /// <summary>
        /// The host and the drop-down below are created once, in SetupColorDefaultsMenu, and reused
        /// on every palette show.
        /// </summary>
        private ToolStripControlHost PRI_oColorHost;
        private ToolStripDropDown PRI_oColorDp;

        /// <summary>
        /// Null until FrmLoad runs SetupColorDefaultsMenu. BnColorButtonClick calls it without a
        /// check, so it relies on Load having happened.
        /// </summary>
        private ColorPaletteNew PRI_oPallette;

        /// <summary>
        /// True from the palette show in BnColorButtonClick until ColorDp_Closed. While it is true,
        /// OnDeactivate does not close the form.
        /// </summary>
        private bool PRI_bDoNotClose;

        public GridLines()
        {
            try
            {
                InitializeComponent();

                // Lower bound of 1 for both frequency boxes.
                PRI_oNmVtFreq.Nm.Minimum = 1;
                PRI_oNmHzFreq.Nm.Minimum = 1;

                // Hooked after InitializeComponent, so the designer's initial values do not enable
                // Apply.
                PRI_oNmVtFreq.Nm.ValueChanged += new EventHandler(NmVtValueChanged);
                PRI_oNmHzFreq.Nm.ValueChanged += new EventHandler(NmHzValueChanged);

            }
            catch (Exception ex)
            {
                // Every method here catches and logs its exception instead of rethrowing. A
                // failing step therefore leaves the form in whatever state it had reached.
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// The list is kept by reference, so Apply, OK and Cancel change these grid objects
        /// directly. The controls are reloaded from the first grid.
        /// </summary>
        public void SetGrids(List<GridEx> oGrids)
        {
            try
            {
                PRI_oGrids = oGrids;
                // ApplyGrids also rebuilds the Cancel snapshots, so a second SetGrids call
                // replaces the snapshots taken by the first.
                ApplyGrids();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        protected override void Dispose(bool bDisposing)
        {
            try
            {
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        #region component

        /// <summary>
        /// Designer layout. The Detach box sits inside the horizontal group. Cancel is also the
        /// form's CancelButton, so Esc clicks it. Apply starts disabled. The Closing, Deactivate
        /// and Load handlers are wired at the end.
        /// </summary>
        private void InitializeComponent()
        {
            this.PRI_oChkHzDraw = new System.Windows.Forms.CheckBox();
            this.PRI_oGpHz = new com.welteno.gallero.GroupBoxEx();
            this.PRI_oChkDetachData = new System.Windows.Forms.CheckBox();
            this.PRI_oBnHzColor = new ColorButtonNew();
            this.PRI_oLblHzColor = new System.Windows.Forms.Label();
            this.PRI_oNmHzFreq = new Numeric();
            this.PRI_oLblHzFreq = new System.Windows.Forms.Label();
            this.PRI_oGpVt = new com.welteno.gallero.GroupBoxEx();
            this.PRI_oBnVtColor = new ColorButtonNew();
            this.PRI_oLblVtColor = new System.Windows.Forms.Label();
            this.PRI_oNmVtFreq = new Numeric();
            this.PRI_oLblVtFreq = new System.Windows.Forms.Label();
            this.PRI_oChkVtDraw = new System.Windows.Forms.CheckBox();
            this.PRI_oChkContrain = new System.Windows.Forms.CheckBox();
            this.PRI_oBnCancel = new System.Windows.Forms.Button();
            this.PRI_oBnOk = new System.Windows.Forms.Button();
            this.PRI_oBnApply = new System.Windows.Forms.Button();
            this.PRI_oGpHz.SuspendLayout();
            this.PRI_oGpVt.SuspendLayout();
            this.SuspendLayout();
            // 
            // PRI_oChkHzDraw
            // 
            this.PRI_oChkHzDraw.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.PRI_oChkHzDraw.Location = new System.Drawing.Point(26, 34);
            this.PRI_oChkHzDraw.Name = "PRI_oChkHzDraw";
            this.PRI_oChkHzDraw.Size = new System.Drawing.Size(54, 16);
            this.PRI_oChkHzDraw.TabIndex = 0;
            this.PRI_oChkHzDraw.Text = "Draw";
            this.PRI_oChkHzDraw.Click += new System.EventHandler(this.ChkDrawHzClicked);
            // 
            // PRI_oGpHz
            // 
            this.PRI_oGpHz.Controls.Add(this.PRI_oChkDetachData);
            this.PRI_oGpHz.Controls.Add(this.PRI_oBnHzColor);
            this.PRI_oGpHz.Controls.Add(this.PRI_oLblHzColor);
            this.PRI_oGpHz.Controls.Add(this.PRI_oNmHzFreq);
            this.PRI_oGpHz.Controls.Add(this.PRI_oLblHzFreq);
            this.PRI_oGpHz.Controls.Add(this.PRI_oChkHzDraw);
            this.PRI_oGpHz.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.PRI_oGpHz.Location = new System.Drawing.Point(8, 6);
            this.PRI_oGpHz.Name = "PRI_oGpHz";
            this.PRI_oGpHz.Size = new System.Drawing.Size(244, 90);
            this.PRI_oGpHz.TabIndex = 0;
            this.PRI_oGpHz.TabStop = false;
            this.PRI_oGpHz.Text = "Horizontal";
            // 
            // PRI_oChkDetachData
            // 
            this.PRI_oChkDetachData.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.PRI_oChkDetachData.Location = new System.Drawing.Point(26, 60);
            this.PRI_oChkDetachData.Name = "PRI_oChkDetachData";
            this.PRI_oChkDetachData.Size = new System.Drawing.Size(110, 16);
            this.PRI_oChkDetachData.TabIndex = 9;
            this.PRI_oChkDetachData.Text = "Detach from data";
            this.PRI_oChkDetachData.Click += new System.EventHandler(this.ChkDetachClicked);
            // 
            // PRI_oBnHzColor
            // 
            this.PRI_oBnHzColor.CenterColor = System.Drawing.Color.Black;
            this.PRI_oBnHzColor.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.PRI_oBnHzColor.Location = new System.Drawing.Point(176, 32);
            this.PRI_oBnHzColor.Name = "PRI_oBnHzColor";
            this.PRI_oBnHzColor.Size = new System.Drawing.Size(46, 20);
            this.PRI_oBnHzColor.TabIndex = 2;
            this.PRI_oBnHzColor.Click += new System.EventHandler(this.BnColorButtonClick);
            // 
            // PRI_oLblHzColor
            // 
            this.PRI_oLblHzColor.Location = new System.Drawing.Point(172, 16);
            this.PRI_oLblHzColor.Name = "PRI_oLblHzColor";
            this.PRI_oLblHzColor.Size = new System.Drawing.Size(38, 14);
            this.PRI_oLblHzColor.TabIndex = 8;
            this.PRI_oLblHzColor.Text = "Color";
            // 
            // PRI_oNmHzFreq
            // 
            this.PRI_oNmHzFreq.BackColor = System.Drawing.SystemColors.Control;
            this.PRI_oNmHzFreq.DecimalPlaces = 0;
            this.PRI_oNmHzFreq.FocusOnUpDown = false;
            this.PRI_oNmHzFreq.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oNmHzFreq.FormatString = null;
            this.PRI_oNmHzFreq.FormatText = false;
            this.PRI_oNmHzFreq.HandleMouseEnter = false;
            this.PRI_oNmHzFreq.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.PRI_oNmHzFreq.Location = new System.Drawing.Point(94, 32);
            this.PRI_oNmHzFreq.Name = "PRI_oNmHzFreq";
            this.PRI_oNmHzFreq.ReadOnly = false;
            this.PRI_oNmHzFreq.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.PRI_oNmHzFreq.SelectAllOnEnter = false;
            this.PRI_oNmHzFreq.Size = new System.Drawing.Size(54, 20);
            this.PRI_oNmHzFreq.TabIndex = 1;
            this.PRI_oNmHzFreq.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // PRI_oLblHzFreq
            // 
            this.PRI_oLblHzFreq.Location = new System.Drawing.Point(90, 16);
            this.PRI_oLblHzFreq.Name = "PRI_oLblHzFreq";
            this.PRI_oLblHzFreq.Size = new System.Drawing.Size(64, 14);
            this.PRI_oLblHzFreq.TabIndex = 1;
            this.PRI_oLblHzFreq.Text = "Frequency";
            // 
            // PRI_oGpVt
            // 
            this.PRI_oGpVt.Controls.Add(this.PRI_oBnVtColor);
            this.PRI_oGpVt.Controls.Add(this.PRI_oLblVtColor);
            this.PRI_oGpVt.Controls.Add(this.PRI_oNmVtFreq);
            this.PRI_oGpVt.Controls.Add(this.PRI_oLblVtFreq);
            this.PRI_oGpVt.Controls.Add(this.PRI_oChkVtDraw);
            this.PRI_oGpVt.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.PRI_oGpVt.Location = new System.Drawing.Point(8, 102);
            this.PRI_oGpVt.Name = "PRI_oGpVt";
            this.PRI_oGpVt.Size = new System.Drawing.Size(244, 64);
            this.PRI_oGpVt.TabIndex = 1;
            this.PRI_oGpVt.TabStop = false;
            this.PRI_oGpVt.Text = "Vertical";
            // 
            // PRI_oBnVtColor
            // 
            this.PRI_oBnVtColor.CenterColor = System.Drawing.Color.Black;
            this.PRI_oBnVtColor.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.PRI_oBnVtColor.Location = new System.Drawing.Point(176, 33);
            this.PRI_oBnVtColor.Name = "PRI_oBnVtColor";
            this.PRI_oBnVtColor.Size = new System.Drawing.Size(46, 20);
            this.PRI_oBnVtColor.TabIndex = 2;
            this.PRI_oBnVtColor.Click += new System.EventHandler(this.BnColorButtonClick);
            // 
            // PRI_oLblVtColor
            // 
            this.PRI_oLblVtColor.Location = new System.Drawing.Point(172, 17);
            this.PRI_oLblVtColor.Name = "PRI_oLblVtColor";
            this.PRI_oLblVtColor.Size = new System.Drawing.Size(38, 14);
            this.PRI_oLblVtColor.TabIndex = 59;
            this.PRI_oLblVtColor.Text = "Color";
            // 
            // PRI_oNmVtFreq
            // 
            this.PRI_oNmVtFreq.BackColor = System.Drawing.SystemColors.Control;
            this.PRI_oNmVtFreq.DecimalPlaces = 0;
            this.PRI_oNmVtFreq.FocusOnUpDown = false;
            this.PRI_oNmVtFreq.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oNmVtFreq.FormatString = null;
            this.PRI_oNmVtFreq.FormatText = false;
            this.PRI_oNmVtFreq.HandleMouseEnter = false;
            this.PRI_oNmVtFreq.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.PRI_oNmVtFreq.Location = new System.Drawing.Point(94, 33);
            this.PRI_oNmVtFreq.Name = "PRI_oNmVtFreq";
            this.PRI_oNmVtFreq.ReadOnly = false;
            this.PRI_oNmVtFreq.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.PRI_oNmVtFreq.SelectAllOnEnter = false;
            this.PRI_oNmVtFreq.Size = new System.Drawing.Size(54, 20);
            this.PRI_oNmVtFreq.TabIndex = 1;
            this.PRI_oNmVtFreq.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // PRI_oLblVtFreq
            // 
            this.PRI_oLblVtFreq.Location = new System.Drawing.Point(90, 17);
            this.PRI_oLblVtFreq.Name = "PRI_oLblVtFreq";
            this.PRI_oLblVtFreq.Size = new System.Drawing.Size(64, 14);
            this.PRI_oLblVtFreq.TabIndex = 57;
            this.PRI_oLblVtFreq.Text = "Frequency";
            // 
            // PRI_oChkVtDraw
            // 
            this.PRI_oChkVtDraw.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.PRI_oChkVtDraw.Location = new System.Drawing.Point(26, 35);
            this.PRI_oChkVtDraw.Name = "PRI_oChkVtDraw";
            this.PRI_oChkVtDraw.Size = new System.Drawing.Size(54, 16);
            this.PRI_oChkVtDraw.TabIndex = 0;
            this.PRI_oChkVtDraw.Text = "Draw";
            this.PRI_oChkVtDraw.Click += new System.EventHandler(this.ChkDrawVtClicked);
            // 
            // PRI_oChkContrain
            // 
            this.PRI_oChkContrain.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.PRI_oChkContrain.Location = new System.Drawing.Point(8, 178);
            this.PRI_oChkContrain.Name = "PRI_oChkContrain";
            this.PRI_oChkContrain.Size = new System.Drawing.Size(72, 18);
            this.PRI_oChkContrain.TabIndex = 2;
            this.PRI_oChkContrain.Text = "Constrain";
            // 
            // PRI_oBnCancel
            // 
            this.PRI_oBnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.PRI_oBnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.PRI_oBnCancel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PRI_oBnCancel.Location = new System.Drawing.Point(142, 174);
            this.PRI_oBnCancel.Name = "PRI_oBnCancel";
            this.PRI_oBnCancel.Size = new System.Drawing.Size(54, 22);
            this.PRI_oBnCancel.TabIndex = 4;
            this.PRI_oBnCancel.Text = "&Cancel";
            this.PRI_oBnCancel.Click += new System.EventHandler(this.BnCancelClick);
            // 
            // PRI_oBnOk
            // 
            this.PRI_oBnOk.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.PRI_oBnOk.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PRI_oBnOk.Location = new System.Drawing.Point(86, 174);
            this.PRI_oBnOk.Name = "PRI_oBnOk";
            this.PRI_oBnOk.Size = new System.Drawing.Size(54, 22);
            this.PRI_oBnOk.TabIndex = 3;
            this.PRI_oBnOk.Text = "&OK";
            this.PRI_oBnOk.Click += new System.EventHandler(this.BnOKClick);
            // 
            // PRI_oBnApply
            // 
            this.PRI_oBnApply.Enabled = false;
            this.PRI_oBnApply.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.PRI_oBnApply.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PRI_oBnApply.Location = new System.Drawing.Point(198, 174);
            this.PRI_oBnApply.Name = "PRI_oBnApply";
            this.PRI_oBnApply.Size = new System.Drawing.Size(54, 22);
            this.PRI_oBnApply.TabIndex = 5;
            this.PRI_oBnApply.Text = "&Apply";
            this.PRI_oBnApply.Click += new System.EventHandler(this.BnApplyClick);
            // 
            // GridLines
            // 
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.CancelButton = this.PRI_oBnCancel;
            this.ClientSize = new System.Drawing.Size(258, 200);
            this.Controls.Add(this.PRI_oBnApply);
            this.Controls.Add(this.PRI_oBnCancel);
            this.Controls.Add(this.PRI_oBnOk);
            this.Controls.Add(this.PRI_oChkContrain);
            this.Controls.Add(this.PRI_oGpVt);
            this.Controls.Add(this.PRI_oGpHz);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GridLines";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Grid Lines";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.FrmClosing);
            this.Deactivate += new System.EventHandler(this.OnDeactivate);
            this.Load += new System.EventHandler(this.FrmLoad);
            this.PRI_oGpHz.ResumeLayout(false);
            this.PRI_oGpVt.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion


        private void BnCancelClick(object oSender, EventArgs oArgs)
        {
            try
            {
                // Must run before Close(), because FrmClosing clears PRI_oGrids. Each grid gets
                // back its own snapshot taken in ApplyGrids.
                ResetSettings();
                Close();
                // Runs after Close() has hidden the form, so focus returns to the owner window.
                UnsetOwner();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        #region private void ChkDrawHzClicked(object oSender, EventArgs e)

        private void ChkDrawHzClicked(object oSender, EventArgs oArgs)
        {
            try
            {
                // Click fires only on user clicks, not when Checked is set in code. So mirroring
                // to the other box does not call its handler back.
                if (PRI_oChkContrain.Checked)
                {
                    PRI_oChkVtDraw.Checked = PRI_oChkHzDraw.Checked;
                }
                // Every user edit enables Apply. ApplyGrids and BnApplyClick are the only places
                // that disable it again.
                PRI_oBnApply.Enabled = true;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        #endregion private void ChkDrawHzClicked(object oSender, EventArgs e)

        #region private void ChkDrawVtClicked(object oSender, EventArgs e)

        private void ChkDrawVtClicked(object oSender, EventArgs oArgs)
        {
            try
            {
                // Same as ChkDrawHzClicked with the two boxes swapped.
                if (PRI_oChkContrain.Checked)
                {
                    PRI_oChkHzDraw.Checked = PRI_oChkVtDraw.Checked;
                }
                PRI_oBnApply.Enabled = true;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        #endregion private void ChkDrawVtClicked(object oSender, EventArgs e)

        #region private void SetupColorDefaultsMenu()

        /// <summary>
        /// Builds the colour palette drop-down once. Later calls return straight away.
        /// </summary>
        private void SetupColorDefaultsMenu()
        {
            try
            {
                if (PRI_oPallette != null)
                {
                    return;
                }

                // The colour given here is only a starting value. BnColorButtonClick calls
                // SetColor with the button's colour before each show.
                PRI_oPallette = new ColorPaletteNew(new Point(), Color.Black);
                PRI_oPallette.OnColorChanged += new ColorPaletteNew.ColorHandler(PalletteOnColorChanged);
                PRI_oColorHost = new ToolStripControlHostEx(PRI_oPallette);

                PRI_oColorHost.AutoSize = false;
                PRI_oColorHost.Padding = new Padding(-1, -1, -1, -1);
                PRI_oColorHost.Margin = new Padding(-1, -1, -1, -1);

                PRI_oColorDp = new ToolStripDropDown();
                PRI_oColorDp.Items.Add(PRI_oColorHost);
                // Clearing PRI_bDoNotClose here pairs with setting it in BnColorButtonClick,
                // however the drop-down closes.
                PRI_oColorDp.Closed += new ToolStripDropDownClosedEventHandler(ColorDp_Closed);
                PRI_oPallette.SetDropDown(PRI_oColorDp);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        #endregion private void SetupColorDefaultsMenu()

        #region private void ColorDp_Closed(object oSender, ToolStripDropDownClosedEventArgs oArgs)

        private void ColorDp_Closed(object oSender, ToolStripDropDownClosedEventArgs oArgs)
        {
            try
            {
                PRI_bDoNotClose = false;
                // While the palette was open, deactivation was ignored. If it closed because
                // another application took focus, the dialog is dismissed here instead.
                if (oArgs.CloseReason == ToolStripDropDownCloseReason.AppFocusChange)
                {
                    Close();
                    UnsetOwner();
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        #endregion private void ColorDp_Closed(object oSender, ToolStripDropDownClosedEventArgs oArgs)

        #region private void BnColorButtonClick(object oSender, EventArgs e)

        private void BnColorButtonClick(object oSender, EventArgs oArgs)
        {
            try
            {
                // Only the two colour buttons are wired to this handler.
                PRI_oSelectedButton = oSender as ColorButtonNew;
                // The button's Location is relative to its group box. It is converted to screen
                // and then to this form's client coordinates, because Show(this, point) expects a
                // point in this form's client area.
                Point oLocation = PRI_oSelectedButton.Parent.PointToScreen(PRI_oSelectedButton.Location);
                // Example: the horizontal button at (176, 32) inside a group at (8, 6) lands at
                // roughly (184, 38) in this form. The next line moves that to (184, 58) by adding
                // the 20-pixel button height.
                oLocation = this.PointToClient(oLocation);
                // Opens the palette just below the button.
                oLocation.Y += PRI_oSelectedButton.Height;
                // Preselects the button's current colour so the palette opens on it.
                PRI_oPallette.SetColor(PRI_oSelectedButton.CenterColor);
                // Opening the drop-down deactivates this form. The flag stops OnDeactivate from
                // hiding it, and ColorDp_Closed clears the flag again.
                PRI_bDoNotClose = true;
                PRI_oColorDp.Show(this, oLocation);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        #endregion private void BnColorButtonClick(object oSender, EventArgs e)

        #region private void PalletteOnColorChanged(Color oColor)

        private void PalletteOnColorChanged(Color oColor)
        {
            try
            {
                // Nothing is updated if the palette reports a colour before any colour button was
                // clicked.
                if (PRI_oSelectedButton == null)
                {
                    return;
                }
                // With Constrain on, the chosen colour goes to both buttons, whichever one opened
                // the palette.
                if (PRI_oChkContrain.Checked)
                {
                    PRI_oBnHzColor.CenterColor = oColor;
                    PRI_oBnHzColor.Refresh();
                    PRI_oBnVtColor.CenterColor = oColor;
                    PRI_oBnVtColor.Refresh();
                }
                else
                {
                    PRI_oSelectedButton.CenterColor = oColor;
                    PRI_oSelectedButton.Refresh();
                }
                // Colour changes reach the grids only through Apply or OK. Until then only the
                // buttons show the new colour.
                PRI_oBnApply.Enabled = true;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        #endregion private void PalletteOnColorChanged(Color oColor)

        #region private void FrmLoad(object oSender, EventArgs e)

        private void FrmLoad(object oSender, EventArgs oArgs)
        {
            try
            {
                // The palette is built on the first Load and not in the constructor. Both colour
                // buttons depend on it existing when clicked.
                SetupColorDefaultsMenu();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        #endregion private void FrmLoad(object oSender, EventArgs e)

        #region private void ApplyGrids()

        private void ApplyGrids()
        {
            try
            {
                // Restored before the empty check, so the Constrain box reflects the shared
                // setting even when there are no grids.
                PRI_oChkContrain.Checked = MainFrame.PUB_bContrain;

                if (PRI_oGrids == null || PRI_oGrids.Count == 0)
                {
                    return;
                }

                // Only the first grid fills the controls. Apply then writes the same values to
                // every grid in the list.
                GridEx oGrid = PRI_oGrids[0];
                // The Detach box is the inverse of AttachToData, and ApplySettings inverts it
                // back.
                PRI_oChkDetachData.Checked = !oGrid.AttachToData;
                PRI_oChkHzDraw.Checked = oGrid.HzLine;
                PRI_oChkVtDraw.Checked = oGrid.VtLine;
                PRI_oNmHzFreq.Value = oGrid.HzFreq;
                PRI_oNmVtFreq.Value = oGrid.VtFreq;
                PRI_oBnHzColor.CenterColor = oGrid.HzColor;
                PRI_oBnVtColor.CenterColor = oGrid.VtColor;

                // Snapshot of the first grid's values before editing.
                PRI_bHzLine = oGrid.HzLine;
                PRI_bVtLine = oGrid.VtLine;
                PRI_iHzFreq = oGrid.HzFreq;
                PRI_iVtFreq = oGrid.VtFreq;
                PRI_oHzColor = oGrid.HzColor;
                PRI_oVtColor = oGrid.VtColor;
                // Per-grid snapshot of the values before editing, which ResetSettings restores on Cancel.
                PRI_oSnapshots = new Dictionary<GridEx, object[]>();
                // Each grid gets its own entry, so Cancel restores each grid's own values and not
                // the first grid's. A grid listed twice just overwrites its entry with the same
                // values.
                foreach (GridEx oEach in PRI_oGrids)
                {
                    PRI_oSnapshots[oEach] = new object[] { oEach.HzLine, oEach.VtLine, oEach.HzFreq, oEach.VtFreq, oEach.HzColor, oEach.VtColor };
                }
                // Setting the frequency values raises the value-changed handlers, which enable
                // Apply. Disabling it last leaves the dialog with no pending changes.
                PRI_oBnApply.Enabled = false;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        #endregion private void ApplyGrids()

        #region private void NmVtValueChanged(object oSender, EventArgs e)

        private void NmVtValueChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                // With Constrain on, the copy raises the horizontal box's handler, which writes
                // the same value back.
                if (PRI_oChkContrain.Checked)
                {
                    PRI_oNmHzFreq.Value = PRI_oNmVtFreq.Value;
                }
                // Example: with Constrain on, Vt goes from 3 to 5. Hz is set to 5, and its handler
                // assigns 5 to Vt, which already holds that value.
                PRI_oBnApply.Enabled = true;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        #endregion private void NmVtValueChanged(object oSender, EventArgs e)

        #region private void NmHzValueChanged(object oSender, EventArgs e)

        private void NmHzValueChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                if (PRI_oChkContrain.Checked)
                {
                    // Mirrors NmVtValueChanged in the other direction.
                    PRI_oNmVtFreq.Value = PRI_oNmHzFreq.Value;
                }
                PRI_oBnApply.Enabled = true;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        #endregion private void NmHzValueChanged(object oSender, EventArgs e)

        #region private void BnOKClick(object oSender, EventArgs oArgs)

        private void BnOKClick(object oSender, EventArgs oArgs)
        {
            try
            {
                // Apply is enabled only while there are changes that have not been applied, so OK
                // skips a second write after Apply. As with Cancel, this must happen before
                // Close() clears the grid list.
                if (PRI_oBnApply.Enabled)
                {
                    // When Apply is disabled, OK closes without writing. Grids then keep whatever
                    // the last Apply wrote.
                    ApplySettings();
                }
                Close();
                UnsetOwner();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private void ApplySettings()
        {
            try
            {
                // Every grid in the list receives the same control values, including the Detach
                // setting, whatever each grid held before.
                foreach (GridEx oGrid in PRI_oGrids)
                {
                    oGrid.AttachToData = !PRI_oChkDetachData.Checked;
                    oGrid.HzLine = PRI_oChkHzDraw.Checked;
                    oGrid.VtLine = PRI_oChkVtDraw.Checked;
                    // The boxes have no decimal places, so the cast keeps the whole value.
                    oGrid.HzFreq = (int)PRI_oNmHzFreq.Value;
                    oGrid.VtFreq = (int)PRI_oNmVtFreq.Value;
                    oGrid.HzColor = PRI_oBnHzColor.CenterColor;
                    oGrid.VtColor = PRI_oBnVtColor.CenterColor;
                    // Brushes are rebuilt before Refresh, so the repaint uses the new colours.
                    oGrid.SetBrushes();
                    oGrid.Refresh();
                    oGrid.UpdateRectangles();
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private void ResetSettings()
        {
            try
            {
                foreach (GridEx oGrid in PRI_oGrids)
                {
                    object[] oSaved;
                    // A grid with no snapshot is left as it is, for example one that was not in
                    // the list when ApplyGrids last ran.
                    if (!PRI_oSnapshots.TryGetValue(oGrid, out oSaved))
                    {
                        continue;
                    }
                    // These indexes and casts must match the order the array is built in
                    // ApplyGrids. If the two differ, the unboxing casts throw
                    // InvalidCastException.
                    oGrid.HzLine = (bool)oSaved[0];
                    oGrid.VtLine = (bool)oSaved[1];
                    oGrid.HzFreq = (int)oSaved[2];
                    oGrid.VtFreq = (int)oSaved[3];
                    oGrid.HzColor = (Color)oSaved[4];
                    oGrid.VtColor = (Color)oSaved[5];
                    oGrid.SetBrushes();
                    oGrid.Refresh();
                    oGrid.UpdateRectangles();
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        #endregion private void BnOKClick(object oSender, EventArgs oArgs)

        #region private void BnApplyClick(object oSender, EventArgs oArgs)

        private void BnApplyClick(object oSender, EventArgs oArgs)
        {
            try
            {
                ApplySettings();
                // The snapshots are not retaken here. Cancel after Apply still restores the values
                // the grids had when SetGrids was called.
                PRI_oBnApply.Enabled = false;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        #endregion private void BnApplyClick(object oSender, EventArgs oArgs)

        #region private void FrmClosing(object oSender, CancelEventArgs oArgs)

        /// <summary>
        /// Cancels the close and only hides the form, so the same instance can be shown again. The
        /// Constrain choice is saved for the next ApplyGrids, and the grid list is dropped, so
        /// anything that touches PRI_oGrids must run before Close().
        /// </summary>
        private void FrmClosing(object oSender, CancelEventArgs oArgs)
        {
            try
            {
                oArgs.Cancel = true;
                // Read back into the Constrain box by the next ApplyGrids, before any grid values
                // are loaded.
                MainFrame.PUB_bContrain = PRI_oChkContrain.Checked;
                PRI_oGrids = null;
                // Because the close is cancelled, Close() never disposes this form. The same
                // instance, palette included, is reused for the next SetGrids.
                Visible = false;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        #endregion private void FrmClosing(object oSender, CancelEventArgs oArgs)

        #region private void UnsetOwner()

        /// <summary>
        /// Gives focus back to the owner only if its window still exists. The owner is then cleared
        /// so the next show can set a new one.
        /// </summary>
        private void UnsetOwner()
        {
            try
            {
                if (Owner != null)
                {
                    // Select and Focus run only while the owner's handle exists and it is neither
                    // disposed nor being disposed.
                    if (Owner.IsHandleCreated && !Owner.IsDisposed && !Owner.Disposing)
                    {
                        Owner.Select();
                        Owner.Focus();
                    }
                    // Cleared even when the owner window is gone, so a later show starts with no
                    // owner.
                    Owner = null;
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        #endregion private void UnsetOwner()

        #region private void ChkDetachClicked(object oSender, EventArgs oArgs)

        private void ChkDetachClicked(object oSender, EventArgs oArgs)
        {
            try
            {
                // The Detach box has no Constrain partner, so a click only marks a pending change.
                PRI_oBnApply.Enabled = true;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        #endregion private void ChkDetachClicked(object oSender, EventArgs oArgs)

        /// <summary>
        /// Clicking outside the dialog dismisses it the way OK and Cancel do, without applying or
        /// resetting. The exception is while the colour drop-down is open.
        /// </summary>
        private void OnDeactivate(object oSender, EventArgs oArgs)
        {
            try
            {
                // Grids keep whatever Apply last wrote. Unapplied edits stay only in the controls
                // until the next SetGrids reloads them.
                if (!PRI_bDoNotClose)
                {
                    Close();
                    UnsetOwner();
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
    }
}
