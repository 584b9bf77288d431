/*
 * Shows a 40-swatch color palette inside a panel that sits in a ToolStripDropDown, plus a button
 * that opens a shared ColorDialog for any other color. BuildPalette lays out the swatch panels
 * from two parallel arrays and wires each one to mouse and paint handlers. Those handlers draw
 * raised, sunken or flat borders directly, and a dotted frame on the selected swatch. Releasing
 * the mouse on a swatch, or accepting the dialog, stores the color, raises OnColorChanged and
 * closes the drop-down, so SetDropDown has to be called before the user can pick. Every method
 * logs exceptions through addToLog and swallows them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Windows.Forms.Design;

namespace com.welteno.gallero
{
    public class ColorPaletteNew : Panel
    {
        /// <summary>
        /// Signature of OnColorChanged, which receives the newly picked color; it is raised only
        /// when the user releases on a swatch or accepts the dialog, never by SetColor.
        /// </summary>
        public delegate void ColorHandler(Color oColor);
        public event ColorHandler OnColorChanged;
        /// <summary>
        /// One dialog shared by every palette instance and created in the static constructor, so
        /// its state, such as the last color and custom colors, carries over between palettes.
        /// </summary>
        public static ColorDialog PUB_oColDialog;
        /// <summary>
        /// Swatch drawn with the dotted selection frame; the hover and press handlers skip it so
        /// the frame is not overdrawn. It stays null when the starting color matches no swatch.
        /// </summary>
        private Panel PRI_oSelectedPanel;
        /// <summary>
        /// Swatch count; BuildPalette indexes both PRI_oColors and PRI_sColorNames from 0 up to
        /// this value, so both arrays need at least this many entries.
        /// </summary>
        private const byte PRI_iMax = 40;
        private Panel[] PRI_oPanels = new Panel[PRI_iMax];
        /// <summary>
        /// Swatch colors in row order, eight per row; the color at index i pairs with the tooltip
        /// name at the same index in PRI_sColorNames.
        /// </summary>
        private Color[] PRI_oColors = new Color[] {
        Color.FromArgb(0, 0, 0), Color.FromArgb(153, 51, 0), Color.FromArgb(51, 51, 0), Color.FromArgb(0, 51, 0),
        Color.FromArgb(0, 51, 102), Color.FromArgb(0, 0, 128), Color.FromArgb(51, 51, 153), Color.FromArgb(51, 51, 51),
        Color.FromArgb(128, 0, 0), Color.FromArgb(255, 102, 0), Color.FromArgb(128, 128, 0), Color.FromArgb(0, 128, 0),
        Color.FromArgb(0, 128, 128), Color.FromArgb(0, 0, 255), Color.FromArgb(102, 102, 153), Color.FromArgb(128, 128, 128),
        Color.FromArgb(255, 0, 0), Color.FromArgb(255, 153, 0), Color.FromArgb(153, 204, 0), Color.FromArgb(51, 153, 102),
        Color.FromArgb(51, 204, 204), Color.FromArgb(51, 102, 255), Color.FromArgb(128, 0, 128), Color.FromArgb(153, 153, 153),
        Color.FromArgb(255, 0, 255), Color.FromArgb(255, 204, 0), Color.FromArgb(255, 255, 0), Color.FromArgb(0, 255, 0),
        Color.FromArgb(0, 255, 255), Color.FromArgb(0, 204, 255), Color.FromArgb(153, 51, 102), Color.Gainsboro,
        Color.FromArgb(255, 153, 204), Color.FromArgb(255, 204, 153), Color.FromArgb(255, 255, 153), Color.FromArgb(204, 255, 204),
        Color.FromArgb(204, 255, 255), Color.FromArgb(153, 204, 255), Color.FromArgb(204, 153, 255), Color.WhiteSmoke
        };
        private String[] PRI_sColorNames = new String[] {
        "Black", "Brown", "Olive Green", "Dark Green", "Dark Teal", "Dark Blue", "Indigo", "Gray-80%",
        "Dark Red", "Orange", "Dark Yellow", "Green", "Teal", "Blue", "Blue-Gray", "Gray-50%",
        "Red", "Light Orange", "Lime", "Sea Green", "Aqua", "Light Blue", "Violet", "Gray-40%",
        "Pink", "Gold", "Yellow", "Bright Green", "Turquoise", "Sky Blue", "Plum", "Gainsboro",
        "Rose", "Tan", "Light Yellow", "Light Green", "Light Turquoise", "Pale Blue", "Lavender", "WhiteSmoke"
        };
        private Button PRI_oBnMoreColors = new Button();
        private Button PRI_oBnCancel = new Button();
        /// <summary>
        /// Value returned by the Color property; it is set from the constructor argument and
        /// afterwards changed only by a swatch release or an accepted dialog.
        /// </summary>
        private Color PRI_oSelectedColor = Color.Transparent;
        /// <summary>
        /// Supplied through SetDropDown and closed after each pick.
        /// </summary>
        private ToolStripDropDown PRI_oDropDown;
        /// <summary>
        /// Drawing objects shared by all instances and built once in the static constructor;
        /// PRI_oPenDot draws the dotted selection frame.
        /// </summary>
        private static Brush PRI_oBrush;
        private static Pen PRI_oPen;
        private static Pen PRI_oPenDot;
        /// <summary>
        /// Stores the starting color before BuildPalette runs, because BuildPalette compares each
        /// swatch with it to choose the initially selected one. For example, passing
        /// Color.FromArgb(255, 0, 0) selects the swatch at index 16, the first one on the third
        /// row.
        /// </summary>
        public ColorPaletteNew(Point oLocation, Color oColor)
        {
            try
            {
                // 158 x 132 holds five rows of 16-pixel swatches ending at y 93, then the button
                // spanning y 99 to 121.
                Size = new Size(158, 132);
                PRI_oSelectedColor = oColor;
                Location = oLocation;
                BuildPalette();
                PRI_oBnMoreColors.Text = "More colors ...";
                PRI_oBnMoreColors.Size = new Size(142, 22);
                PRI_oBnMoreColors.Location = new Point(5, 99);
                PRI_oBnMoreColors.Click += new EventHandler(BnMoreColorsClick);
                PRI_oBnMoreColors.FlatStyle = FlatStyle.Popup;
                Controls.Add(PRI_oBnMoreColors);
                // A 5 x 5 button placed at -10,-10, outside the panel's client area, and first in
                // tab order; its click handler does nothing.
                PRI_oBnCancel.Size = new Size(5, 5);
                PRI_oBnCancel.Location = new Point(-10, -10);
                PRI_oBnCancel.Click += new EventHandler(BnCancelClick);
                Controls.Add(PRI_oBnCancel);
                PRI_oBnCancel.TabIndex = 0;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Must be called before any pick, because both the swatch release handler and the dialog
        /// handler close this drop-down.
        /// </summary>
        public void SetDropDown(ToolStripDropDown oDropDown)
        {
            PRI_oDropDown = oDropDown;
        }

        /// <summary>
        /// Read-only; it changes through user picks only, not through SetColor.
        /// </summary>
        public Color Color
        {
            get { return PRI_oSelectedColor; }
        }

        /// <summary>
        /// Moves the selection frame to the first swatch whose ARGB value equals oColor, so a named
        /// color such as Gainsboro also matches an equal FromArgb value. Only the highlight
        /// changes: the Color property keeps its value and no event is raised. A color that matches
        /// no swatch leaves the selection as it was. The More colors button is skipped because it
        /// is not a Panel.
        /// </summary>
        public void SetColor(Color oColor)
        {
            try
            {
                foreach (Control oControl in Controls)
                {
                    Panel oPanel = oControl as Panel;
                    if (oPanel != null)
                        if (oColor.ToArgb() == oPanel.BackColor.ToArgb())
                        {
                            PRI_oSelectedPanel = oPanel;
                            oPanel.Invalidate();
                            break;
                        }
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Creates the 40 swatches in rows of eight, each 16 x 16 with a 2-pixel gap inside a
        /// 5-pixel margin. It gives each swatch a tooltip with its name and marks the swatch
        /// matching PRI_oSelectedColor as selected.
        /// </summary>
        void BuildPalette()
        {
            try
            {
                const byte iPanelDimension = 16;
                const byte iPanelSpace = 2;
                const byte iPaletteMargin = 5;
                int iPanelColProgress = iPaletteMargin;
                int iPanelRowProgress = iPaletteMargin;
                const byte iColsInRow = 8;
                ToolTip oToolTip = new ToolTip();
                for (int i = 0; i < PRI_iMax; i++)
                {
                    PRI_oPanels[i] = new Panel();
                    PRI_oPanels[i].Height = iPanelDimension;
                    PRI_oPanels[i].Width = iPanelDimension;
                    // The location uses the position from before the step below, which only
                    // prepares the next swatch's position.
                    PRI_oPanels[i].Location = new Point(iPanelColProgress, iPanelRowProgress);
                    oToolTip.SetToolTip(PRI_oPanels[i], PRI_sColorNames[i]);
                    Controls.Add(PRI_oPanels[i]);
                    // Advances 18 pixels per swatch while x is below 126, then wraps. Trace: x
                    // runs 5, 23, 41, 59, 77, 95, 113, 131; at 131 the test 131 < 126 fails, so
                    // the ninth swatch starts at x 5 on the next row, 18 pixels lower.
                    if (iPanelColProgress < 7 * (iPanelDimension + iPanelSpace))
                        iPanelColProgress += (iPanelDimension + iPanelSpace);
                    else
                    {
                        iPanelColProgress = iPaletteMargin;
                        iPanelRowProgress += (iPanelDimension + iPanelSpace);
                    }
                    PRI_oPanels[i].BackColor = PRI_oColors[i];
                    // Compares ARGB values so that a starting color built with FromArgb still
                    // matches a named color in the table.
                    if (PRI_oColors[i].ToArgb() == PRI_oSelectedColor.ToArgb())
                        PRI_oSelectedPanel = PRI_oPanels[i];
                    PRI_oPanels[i].MouseEnter += new EventHandler(OnMouseEnterPanel);
                    PRI_oPanels[i].MouseLeave += new EventHandler(OnMouseLeavePanel);
                    PRI_oPanels[i].MouseDown += new MouseEventHandler(OnMouseDownPanel);
                    PRI_oPanels[i].MouseUp += new MouseEventHandler(OnMouseUpPanel);
                    PRI_oPanels[i].Paint += new PaintEventHandler(OnPanelPaint);
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        #region GUI events

        /// <summary>
        /// Runs once, before the type is first used, creating the shared dialog and the pens.
        /// </summary>
        static ColorPaletteNew()
        {
            try
            {
                PUB_oColDialog = new ColorDialog();
                PRI_oBrush =
                    new HatchBrush(HatchStyle.DottedGrid, SystemColors.Control);
                PRI_oPen = new Pen(PRI_oBrush, 2);
                PRI_oBrush = new HatchBrush(HatchStyle.LightHorizontal, SystemColors.ControlLight);
                PRI_oPenDot = new Pen(Brushes.Black, 1);
                PRI_oPenDot.DashStyle = DashStyle.Dot;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Opens the shared dialog fully expanded and seeded with the current color; on OK it
        /// stores the new color and raises OnColorChanged. The drop-down is closed whatever the
        /// dialog returned.
        /// </summary>
        private void BnMoreColorsClick(object oSender, EventArgs oArgs)
        {
            try
            {
                PUB_oColDialog.FullOpen = true;
                PUB_oColDialog.Color = PRI_oSelectedColor;
                if (PUB_oColDialog.ShowDialog() == DialogResult.OK)
                {
                    PRI_oSelectedColor = PUB_oColDialog.Color;
                    if (OnColorChanged != null)
                        OnColorChanged(PRI_oSelectedColor);
                }
                PRI_oDropDown.Close();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void BnCancelClick(object oSender, EventArgs oArgs)
        {

        }

        /// <summary>
        /// Raised border on hover; the selected swatch is left alone so its dotted frame survives.
        /// </summary>
        private void OnMouseEnterPanel(object oSender, EventArgs oArgs)
        {
            try
            {
                if (oSender != PRI_oSelectedPanel)
                    DrawPanel(oSender, 1);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Back to the flat border when the pointer leaves.
        /// </summary>
        private void OnMouseLeavePanel(object oSender, EventArgs oArgs)
        {
            try
            {
                if (oSender != PRI_oSelectedPanel)
                    DrawPanel(oSender, 0);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Sunken border while the button is held.
        /// </summary>
        private void OnMouseDownPanel(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                if (oSender != PRI_oSelectedPanel)
                    DrawPanel(oSender, 2);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// The pick happens on release rather than on press: the swatch's BackColor becomes the
        /// selected color, listeners are notified, and the drop-down closes.
        /// </summary>
        private void OnMouseUpPanel(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                Panel oSenderPanel = (Panel)oSender;
                PRI_oSelectedColor = oSenderPanel.BackColor;
                if (OnColorChanged != null)
                    OnColorChanged(PRI_oSelectedColor);
                PRI_oDropDown.Close();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Draws a one-pixel bevel straight onto the panel through CreateGraphics, so it is not
        /// retained; the next Paint goes through OnPanelPaint and redraws the border flat. State 1
        /// is raised, with light top and left edges and dark bottom and right edges. State 2 is
        /// sunken, with those colors swapped. Any other value gives a flat ControlDark border.
        /// </summary>
        private static void DrawPanel(object oSender, byte iState)
        {
            try
            {
                Panel oPanel = (Panel)oSender;
                Graphics oGraphics = oPanel.CreateGraphics();
                Pen oPenTopLeft, oPenBottomRight;
                if (iState == 1)
                {
                    oPenTopLeft = new Pen(SystemColors.ControlLightLight);
                    oPenBottomRight = new Pen(SystemColors.ControlDarkDark);
                }
                else if (iState == 2)
                {
                    oPenTopLeft = new Pen(SystemColors.ControlDarkDark);
                    oPenBottomRight = new Pen(SystemColors.ControlLightLight);
                }
                else
                {
                    oPenTopLeft = new Pen(SystemColors.ControlDark);
                    oPenBottomRight = new Pen(SystemColors.ControlDark);
                }
                Rectangle oRect = oPanel.ClientRectangle;
                Point oPointTopLeft = new Point(oRect.Left, oRect.Top);
                // Right and Bottom lie one past the last pixel, so a 16 x 16 swatch gets corners
                // at 0,0 and 15,15.
                Point oPointTopRight = new Point(oRect.Right - 1, oRect.Top);
                Point oPointBottomLeft = new Point(oRect.Left, oRect.Bottom - 1);
                Point oPointBottomRight = new Point(oRect.Right - 1, oRect.Bottom - 1);
                oGraphics.DrawLine(oPenTopLeft, oPointTopLeft, oPointTopRight);
                oGraphics.DrawLine(oPenTopLeft, oPointTopLeft, oPointBottomLeft);
                oGraphics.DrawLine(oPenBottomRight, oPointTopRight, oPointBottomRight);
                oGraphics.DrawLine(oPenBottomRight, oPointBottomLeft, oPointBottomRight);
                oPenTopLeft.Dispose();
                oPenBottomRight.Dispose();
                oGraphics.Dispose();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// The selected swatch gets a white frame with a black dotted frame over it, so the gaps
        /// between the dots show white on any swatch color. All other swatches are repainted with
        /// the flat border.
        /// </summary>
        private void OnPanelPaint(object oSender, PaintEventArgs oArgs)
        {
            try
            {
                if (oSender == PRI_oSelectedPanel)
                {
                    Rectangle oRect = ((Control)(oSender)).ClientRectangle;
                    // Width and height shrink by one because DrawRectangle covers one extra pixel
                    // on the right and bottom; a 16 x 16 client area gives a frame from 0,0 to
                    // 15,15.
                    Rectangle oNewRect = new Rectangle(oRect.X, oRect.Y, oRect.Width - 1, oRect.Height - 1);
                    oArgs.Graphics.DrawRectangle(Pens.White, oNewRect);
                    oArgs.Graphics.DrawRectangle(PRI_oPenDot, oNewRect);
                }
                else
                    DrawPanel(oSender, 0);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        #endregion

    }
}
