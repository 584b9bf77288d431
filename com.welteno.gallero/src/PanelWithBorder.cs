/*
 * A panel that paints a cached linear gradient background and an optional one-pixel border. Static
 * helpers cut matching pieces of that gradient for other controls and build rounded-rectangle
 * paths. The gradient is rendered once into a bitmap assigned as BackgroundImage, and later paints
 * reuse it until a gradient property setter clears BackgroundImage. With ManualRepaint on, those
 * setters leave the cached image in place, so the owner must clear BackgroundImage itself for the
 * change to show. GetPiece and SetGridBitmap read the same colours, angle and bell setting, so a
 * grid can appear to sit on the panel's gradient.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

using Xceed.Grid;

namespace com.welteno.gallero
{
    public class PanelWithBorder : Panel
    {

        public PanelWithBorder()
        {
            this.DoubleBuffered = true;
        }

        /// <summary>
        /// Color.Empty means no border here; for GradientColor1 it means no gradient is rendered.
        /// </summary>
        private Color PRI_oBorderColor = Color.Empty;
        private Color PRI_oGradientColor1 = Color.Empty;
        private Color PRI_oGradientColor2 = Color.Empty;
        /// <summary>
        /// The gradient angle in degrees; 90 runs from GradientColor1 at the top to GradientColor2
        /// at the bottom.
        /// </summary>
        private int PRI_iAngle = 90;

        protected override void OnPaint(PaintEventArgs oArgs)
        {
            try
            {

                // Renders only when no image exists yet, so after a resize the old bitmap is
                // stretched to the new size until a setter clears it.
                if (PRI_oGradientColor1 != Color.Empty && this.BackgroundImage == null && this.Width > 0 && this.Height > 0)
                {
                    Bitmap oBmp = new Bitmap(this.Width, this.Height);
                    Rectangle oR = new Rectangle(new Point(0, 0), Size);

                    using (Graphics g = Graphics.FromImage(oBmp))
                    {

                        LinearGradientBrush oB = new LinearGradientBrush(oR, PRI_oGradientColor1, PRI_oGradientColor2, PRI_iAngle);
                        if (PRI_bBellShape) oB.SetSigmaBellShape(0.5f);

                        g.FillRectangle(oB, oR);

                    }

                    this.BackgroundImage = oBmp;
                    this.BackgroundImageLayout = ImageLayout.Stretch;
                }

                if (PRI_oBorderColor != Color.Empty)
                {
                    // The border is drawn on every paint rather than cached, which is why
                    // BorderColor only invalidates.
                    ControlPaint.DrawBorder(oArgs.Graphics, this.ClientRectangle, PRI_oBorderColor, ButtonBorderStyle.Solid);
                }

                base.OnPaint(oArgs);

            }
            catch
            {
                // Whatever failed, normal panel painting still runs.
                base.OnPaint(oArgs);
            }
        }

        private bool PRI_bManualRepaint = false;
        private bool PRI_bBellShape = false;

        /// <summary>
        /// Returns a bitmap of oSize showing the panel background at oLocation. Returns null for an
        /// empty size, or on any error, which is logged.
        /// </summary>
        public static Bitmap GetPiece(Size oSize, Point oLocation, PanelWithBorder oPnlImage)
        {
            try
            {
                if (oSize.Width == 0 || oSize.Height == 0)
                {
                    return null;
                }

                if (oPnlImage.BackgroundImage != null)
                {
                    Bitmap oB = oPnlImage.BackgroundImage as Bitmap;
                    // Clones in bitmap pixels, which match panel pixels only while the cached
                    // bitmap has the panel's current size. A region outside the bitmap fails, and
                    // the method then returns null.
                    return oB.Clone(new Rectangle(oLocation, oSize), oB.PixelFormat);
                }
                else
                {

                    Bitmap oBP = new Bitmap(oSize.Width, oSize.Height);

                    // Shifts the full-panel gradient rectangle by the piece's location so the
                    // piece continues the gradient: location (10, 20) with size 100x50 shows panel
                    // pixels 10 to 110 across and 20 to 70 down.
                    Rectangle oR = new Rectangle(oPnlImage.ClientRectangle.X - oLocation.X, oPnlImage.ClientRectangle.Y - oLocation.Y, oPnlImage.ClientRectangle.Width, oPnlImage.ClientRectangle.Height);

                    using (Graphics g = Graphics.FromImage(oBP))
                    {

                        LinearGradientBrush oB = new LinearGradientBrush(oR, oPnlImage.GradientColor1, oPnlImage.GradientColor2, oPnlImage.Angle);
                        if (oPnlImage.BellShape) oB.SetSigmaBellShape(0.5f);

                        g.FillRectangle(oB, oR);

                    }

                    return oBP;

                }

            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return null;
            }

        }

        /// <summary>
        /// Location is in the grid panel's parent coordinates, so the piece lines up when oPnlGrid
        /// sits directly on oPnlImage. Failures are swallowed and the grid keeps its previous
        /// background.
        /// </summary>
        public static void SetGridBitmap(GridEx oGd, Panel oPnlGrid, PanelWithBorder oPnlImage)
        {
            try
            {
                if (oPnlGrid.Width == 0 || oPnlGrid.Height == 0)
                {
                    return;
                }

                oGd.BackgroundImage = GetPiece(oPnlGrid.Size, oPnlGrid.Location, oPnlImage);
                oGd.BackgroundImageStyle = ImageStyle.Stretch;
            }
            catch { }
        }

        /// <summary>
        /// Traces the corners clockwise from the top right, each a quarter arc of a square twice
        /// the radius wide, and CloseFigure joins them with straight edges. For (0, 0, 100, 40) and
        /// radius 5, the first arc box is (90, 0, 10, 10).
        /// </summary>
        public static System.Drawing.Drawing2D.GraphicsPath GetRoundRect(float X, float Y, float width, float height, float radius)
        {
            System.Drawing.Drawing2D.GraphicsPath gp = new System.Drawing.Drawing2D.GraphicsPath();
            gp.AddArc(X + width - (radius * 2), Y, radius * 2, radius * 2, 270, 90);
            gp.AddArc(X + width - (radius * 2), Y + height - (radius * 2), radius * 2, radius * 2, 0, 90);
            gp.AddArc(X, Y + height - (radius * 2), radius * 2, radius * 2, 90, 90);
            gp.AddArc(X, Y, radius * 2, radius * 2, 180, 90);
            gp.CloseFigure();
            return gp;
        }

        /// <summary>
        /// Builds the same path as the float overload, taking position and size from a Rectangle.
        /// </summary>
        public static System.Drawing.Drawing2D.GraphicsPath GetRoundRect(Rectangle oR, float fRadius)
        {
            System.Drawing.Drawing2D.GraphicsPath gp = new System.Drawing.Drawing2D.GraphicsPath();
            gp.AddArc(oR.X + oR.Width - (fRadius * 2), oR.Y, fRadius * 2, fRadius * 2, 270, 90);
            gp.AddArc(oR.X + oR.Width - (fRadius * 2), oR.Y + oR.Height - (fRadius * 2), fRadius * 2, fRadius * 2, 0, 90);
            gp.AddArc(oR.X, oR.Y + oR.Height - (fRadius * 2), fRadius * 2, fRadius * 2, 90, 90);
            gp.AddArc(oR.X, oR.Y, fRadius * 2, fRadius * 2, 180, 90);
            gp.CloseFigure();
            return gp;
        }

        /// <summary>
        /// Starts at the top left and moves one diameter-sized box around the corners; a radius of
        /// 0 gives a plain rectangle path. For bounds (0, 0, 100, 40) and radius 8, the boxes sit
        /// at (0, 0), (84, 0), (84, 24) and (0, 24).
        /// </summary>
        public static GraphicsPath RoundedRect(Rectangle bounds, int radius)
        {
            int diameter = radius * 2;
            Size size = new Size(diameter, diameter);
            Rectangle arc = new Rectangle(bounds.Location, size);
            GraphicsPath path = new GraphicsPath();

            if (radius == 0)
            {
                path.AddRectangle(bounds);
                return path;
            }

            // top left arc  
            path.AddArc(arc, 180, 90);

            // top right arc  
            arc.X = bounds.Right - diameter;
            path.AddArc(arc, 270, 90);

            // bottom right arc  
            arc.Y = bounds.Bottom - diameter;
            path.AddArc(arc, 0, 90);

            // bottom left arc 
            arc.X = bounds.Left;
            path.AddArc(arc, 90, 90);

            path.CloseFigure();
            return path;
        }

        public int Angle
        {
            get { return PRI_iAngle; }
            set
            {
                PRI_iAngle = value;

                if (!PRI_bManualRepaint)
                {
                    BackgroundImage = null;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Only stops the Angle, BellShape and gradient colour setters from clearing the cached
        /// image; it does not block painting.
        /// </summary>
        public bool ManualRepaint
        {
            get { return PRI_bManualRepaint; }
            set { PRI_bManualRepaint = value; }
        }

        public bool BellShape
        {
            get { return PRI_bBellShape; }
            set
            {
                PRI_bBellShape = value;

                if (!PRI_bManualRepaint)
                {
                    BackgroundImage = null;
                    Invalidate();
                }
            }
        }

        public Color BorderColor
        {
            get { return PRI_oBorderColor; }
            set
            {
                PRI_oBorderColor = value;
                Invalidate();
            }
        }

        public Color GradientColor1
        {
            get { return PRI_oGradientColor1; }
            set
            {
                PRI_oGradientColor1 = value;

                if (!PRI_bManualRepaint)
                {
                    BackgroundImage = null;
                    Invalidate();
                }
            }
        }

        public Color GradientColor2
        {
            get { return PRI_oGradientColor2; }
            set
            {
                PRI_oGradientColor2 = value;

                if (!PRI_bManualRepaint)
                {
                    BackgroundImage = null;
                    Invalidate();
                }
            }
        }

    }
}
