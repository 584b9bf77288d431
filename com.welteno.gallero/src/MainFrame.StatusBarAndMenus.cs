/*
 * Holds the status-bar drawing, housekeeping timers and menu handlers of the main MDI window. Menu
 * handlers mostly build and show a form; several first check Console.Authored and open a PEntry
 * form for the matching AuthoredObject when it is false. Shared fields tie the paint handlers
 * together: status strings, the LED width computed by CalcStatusBarLEDWidth, the info label's
 * bounds and the strip's divider colour. One-shot timers (resize, update, RMS warning, status
 * reset) disable themselves when they fire, so each arming leads to a single action. Most handlers
 * catch every exception and log it through AppMain.PUB_oCommonFuns.addToLog rather than letting it
 * reach the WinForms message loop.
 */
using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.Windows.Forms;
using System.Windows;
using System.Drawing;
using System.ComponentModel;
using System.IO;
using System.Diagnostics;
using System.Management;
using Microsoft.Win32;
using System.Runtime.Serialization.Formatters.Binary;
using System.Collections.Concurrent;
using Microsoft.VisualBasic;

using com.prideren.omne;
using com.prideren.omne.om;
using com.prideren.omne.ose;


namespace com.welteno.gallero
{
	public partial class MainFrame: KeyForm, com.prideren.omne.ose.RqCb
	{
		/// <summary>
		/// Opens a TimeBars window for an optional token and account key, shown normally or through
		/// ShowInDebugMode. Returns true once the window is shown and false if construction or
		/// showing throws, with the exception logged.
		/// </summary>
		public bool ShowTimeBar( string sToken = null, string sAccKey = null, Nullable<bool> bIsMdiChild = null, bool bIsDebugMode = false)
		{
			try
			{
				bool bResult = false;
                TimeBars oTimeBars = new TimeBars(sToken, sAccKey, bIsMdiChild);
                if (!bIsDebugMode)
                    oTimeBars.Show();
                else
                    oTimeBars.ShowInDebugMode();
                // With no token the chart opens empty, so focus goes to its text entry where the
                // user can type one.
                if (sToken == null)
                {
                    oTimeBars.GiveTxtFocus();
                }
                bResult = true;
				return bResult;
			}
			catch (Exception e)
			{ 
				AppMain.PUB_oCommonFuns.addToLog(e); 
				return false;
			}
		}
		/// <summary>
		/// Expects a 4-byte Int32 holding the uncompressed length, in the machine's byte order,
		/// followed by the gzip data. Returns an array of exactly that length, with any bytes the
		/// stream did not supply left as zero. Returns null after logging if anything throws, for
		/// example when the buffer is shorter than 4 bytes or the stored length is negative.
		/// </summary>
		public static byte[] Decompress(byte[] gzBuffer)
		{
			try
			{
                MemoryStream ms = new MemoryStream();
                int msgLength = BitConverter.ToInt32(gzBuffer, 0);
                ms.Write(gzBuffer, 4, gzBuffer.Length - 4);

                byte[] buffer = new byte[msgLength];

                // Write leaves the position at the end, so without this rewind the GZipStream
                // would read nothing.
                ms.Position = 0;
                GZipStream zip = new GZipStream(ms, CompressionMode.Decompress);
                int iTotal = 0, iRead;
                // Read may return fewer bytes than requested, so the loop keeps filling from
                // iTotal. With msgLength 1000, reads of 600 and then 400 end at iTotal 1000. A
                // read of 0 stops the loop early.
                while (iTotal < buffer.Length && (iRead = zip.Read(buffer, iTotal, buffer.Length - iTotal)) > 0)
                    iTotal += iRead;

                return buffer;
            }
			catch (Exception e)
			{ 
				AppMain.PUB_oCommonFuns.addToLog(e); 
				return null;
			}
		}
		private void OnOrderStatusChanged( string sOrderId, string sMessage)
		{
			try
			{
				// Order status text reaches the main status bar only when the ShowOrderStatusMain
				// option is on.
				if(!AppMain.PUB_oGlobalOptions.ShowOrderStatusMain) 
					return;
				UpdateStatus(sMessage);
			}
			catch(Exception e) 
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}
		/// <summary>
		/// Ticks are counted only after login completes. On the fifth counted tick the timer
		/// disables itself and clears the counter, both status strings, the old panel text and
		/// PRI_bStatus. Invalidating PRI_oTsInfo then repaints the info label with no pending
		/// status.
		/// </summary>
		private void TmTick( object oSender,  EventArgs oArgs)
		{
			try
			{
				if(!AppMain.PUB_bLoginComplete)
					return;
				PRI_iResetStatus ++;
				if(PRI_iResetStatus >= 5)
				{
					PRI_oTm.Enabled = false;
					PRI_iResetStatus = 0;
					PRI_sStatus = string.Empty;
					PRI_sStatusNew = string.Empty;
					PRI_oSbpText.Text = string.Empty;
					PRI_bStatus = false;
					PRI_oTsInfo.Invalidate();
				}
			}
			catch(Exception e) 
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}
		private void MnuCommStClick( object oSender,  EventArgs oArgs)
		{
			try
			{
				Commissions.ShowForm(null, this);
			}
			catch(Exception e) 
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}
		private void MnuChartClick( object oSender,  EventArgs oArgs)
		{
			try
			{
                ShowTimeBar();

            }
			catch(Exception e) 
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}
		private void MnuTradeHistoryClick( object oSender,  EventArgs oArgs)
		{
			try
			{
				TradeHistory oTradeHistory = new TradeHistory();
				oTradeHistory.Show();
			}
			catch(Exception e) 
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}
        private void menuItem1_Click(object sender, System.EventArgs e)
        {
            // Clicking this item flips menuItem2's check mark, and the new state is copied to
            // PRI_MdiClientController.enable.
            menuItem2.Checked = !menuItem2.Checked;
            PRI_MdiClientController.enable = menuItem2.Checked;
        }
        /// <summary>
        /// Replaces the old StatusBar with the ToolStrip and creates the shared tooltip: 10 s
        /// display and 100 ms delays.
        /// </summary>
        private void InitTs()
		{
			try
			{
				PRI_oTs.Visible = true;
				PRI_oSbMain.Visible = false;

                PRI_oToolTip = new ToolTip();

                PRI_oToolTip.AutoPopDelay = 10000;
                PRI_oToolTip.InitialDelay = 100;
                PRI_oToolTip.ReshowDelay = 100;
                PRI_oToolTip.ShowAlways = true;

                // The strip is registered with the tooltip while it is active, and then the
                // tooltip is deactivated so nothing pops up by itself. LblRateEnter and
                // LblRateLeave later drive it through AppMain.ShowToolTip.
                PRI_oToolTip.Active = true;
                PRI_oToolTip.SetToolTip(PRI_oTs, " ");
                PRI_oToolTip.Active = false;
			}
			catch(Exception e) 
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}
		private void CalcStatusBarLEDWidth()
		{
			try
			{
				// Sums the fixed left panels plus half the order panel. BRD 20, Order 20, RMS 20
				// and Div1 4 give 64 + 10 = 74. SbMain_DrawPanel uses the result as the smallest x
				// for its labels.
				PRI_iLEDWidth = PRI_oSbpBRD.Width + PRI_oSbpOrder.Width + PRI_oSbpRMS.Width + PRI_oSbpDiv1.Width + (int)(PRI_oSbpOrder.Width/2);
                if(PRI_oSbpHIS != null)
					PRI_iLEDWidth += PRI_oSbpHIS.Width;
			}
			catch(Exception e) 
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}
		/// <summary>
		/// Owner-draw for the old StatusBar, handling only the text panel. A non-empty panel text
		/// is drawn and both labels are hidden. Otherwise the two labels are shown when they fit
		/// and are centred across the whole bar.
		/// </summary>
		private void SbMain_DrawPanel( object oSender,  StatusBarDrawItemEventArgs oArgs)
		{
			try
			{
                if (oArgs.Panel == PRI_oSbpText)
                {
                    int x;
                    int iSpacerWidth = 0;
                    int iLED2Width = 0;

                    if (PRI_oSbpText.Text.Length > 0)
                    {
                        oArgs.Graphics.DrawString(PRI_oSbpText.Text, PRI_oSbMain.Font, 
                            Brushes.Black, new System.Drawing.Point(oArgs.Bounds.X + 2, oArgs.Bounds.Y + 1));
                        PRI_oLblPBO.Visible = false;
                        PRI_oLblTPBR.Visible = false;

                        return;
                    }

                    // The labels are hidden when the panel is narrower than both labels plus 20
                    // px. They are re-shown only if they are currently hidden, which avoids
                    // redundant visibility changes on every paint.
                    if (oArgs.Bounds.Width < PRI_oLblPBO.Width + PRI_oLblTPBR.Width + 20)
                    {
                        PRI_oLblPBO.Visible = false;
                        PRI_oLblTPBR.Visible = false;
                    }
                    else if (!PRI_oLblPBO.Visible)
                    {
                        PRI_oLblPBO.Visible = true;
                        PRI_oLblTPBR.Visible = true;
                    }

                    if (PRI_oLblPBO.Visible)
                        iSpacerWidth = PRI_oLblPBO.Width;

                    if (PRI_oLblTPBR.Visible)
                        iLED2Width = PRI_oLblTPBR.Width;
                    
                    // Centres TPBR and then PBO, with an 8 px gap, in the bar. With a bar width of
                    // 800 and labels of 100 and 60, x = 400 − 168/2 = 316. Any result below
                    // PRI_iLEDWidth is raised to it so the labels never cover the LED panels.
                    x = (int)((PRI_oSbMain.Width / 2.0) - ((iSpacerWidth + iLED2Width + 8) / 2.0));

                    if (x < PRI_iLEDWidth)
                        x = PRI_iLEDWidth;

                    PRI_oLblTPBR.Location = new System.Drawing.Point(x, PRI_oSbMain.Top + 3);

                    PRI_oLblPBO.Location = new System.Drawing.Point(PRI_oLblTPBR.Right + 8, PRI_oSbMain.Top + 4);
                }
			}
			catch(Exception e) 
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}
		private void FrmSizeChanged( object oSender,  EventArgs oArgs)
		{
			try
			{
                // Arms the deferred child reposition only when ResizeChildren is on, Ctrl alone is
                // not held, the window is not minimized and login is complete. The check that the
                // timer is not already running keeps repeated size events from touching a running
                // countdown.
                if (AppMain.PUB_oGlobalOptions.ResizeChildren && !Control.ModifierKeys.Equals(Keys.Control) && this.WindowState != FormWindowState.Minimized
					&& AppMain.PUB_bLoginComplete && !PRI_oTmResize.Enabled)
					PRI_oTmResize.Enabled = true;
			}
			catch(Exception e) 
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}
		/// <summary>
		/// Builds an ID from the current tick count followed by a static counter padded to four
		/// digits, so ticks T and count 7 give T followed by "0007". Counts above 9999 add digits,
		/// so the ID length can vary. The counter wraps back to 1 on reaching Int32.MaxValue.
		/// </summary>
		public static string GetUniqueID()
		{
			try
			{
				PRI_iUniqueCount ++;
				if(PRI_iUniqueCount == Int32.MaxValue) 
					PRI_iUniqueCount = 1;

				return DateTime.Now.Ticks.ToString() + PRI_iUniqueCount.ToString("D4");
			}
			catch(Exception e) 
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
				// If anything throws, the counter part becomes "0000".
				return DateTime.Now.Ticks.ToString() + 0.ToString("D4");
			}
		}
		/// <summary>
		/// Returns SYMBOL + SymbolSeparator + EXCHANGE for a token found in the market store, for
		/// example "ABC" + "." + "XYZ" gives "ABC.XYZ". Returns null for a null or unknown token,
		/// or on error.
		/// </summary>
		public static string GetTokenText( string sToken)
		{
			try
			{
				if(sToken == null) return null;
				MarketRecord oRec;
				if (AppMain.PUB_oMarketStore.Contains(sToken, out oRec))
				{
					return oRec.Get(MarketDataPositions.SYMBOL) + AppMain.PUB_oGlobalOptions.SymbolSeparator + oRec.Get(MarketDataPositions.EXCHANGE);
				}

				return null;
			}
			catch(Exception e) 
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
				return null;
			}
		}
		private void MnuMarginRatesClick( object oSender,  EventArgs oArgs)
		{
			try
			{
				MarginRates oMargin = new MarginRates();
				oMargin.Show();
			}
			catch(Exception e) 
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}
		private void MnuDripOrdersClick( object oSender,  EventArgs oArgs)
		{
			try
			{
				DripOrders oDrip = new DripOrders();
				oDrip.Show();
			}
			catch(Exception e) 
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}
		protected void StatusBar_DividerPaint( object oSender,  PaintEventArgs oArgs)
		{
		}
		/// <summary>
		/// Draws a 1 px vertical line on the label's right edge in the strip's DividerColor. A
		/// 120×22 label gets the rectangle (119, 0, 1, 22). Nothing is drawn when the colour is
		/// Color.Empty or the label has no area.
		/// </summary>
		protected void DividerPaint( ToolStripStatusLabel oLabel,  Graphics oG)
		{
			try
			{
				if(PRI_oTs.DividerColor == Color.Empty) return;
				if(oLabel.Width == 0 || oLabel.Height == 0) return;
				Rectangle oRect = new Rectangle(oLabel.Width - 1, 0, 1, oLabel.Height);
				oG.FillRectangle(new SolidBrush(PRI_oTs.DividerColor), oRect);
			}
			catch(Exception e) 
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}
        
        /// <summary>
        /// Paints in priority order. A pending PRI_sStatusNew is drawn at (4,0) alone. A label text
        /// of its own suppresses custom drawing, and so does a width below the two bitmaps plus 20.
        /// Otherwise the two bitmaps are drawn side by side, centred.
        /// </summary>
        private void StatusBar_InfoPaint( object oSender,  PaintEventArgs oArgs)
		{
			try
			{
				ToolStripStatusLabel oLabel = oSender as ToolStripStatusLabel;
				int iLeft, iSpacerWidth = 0, iLED2Width = 0;
				if(PRI_sStatusNew.Length > 0)
				{
					oArgs.Graphics.DrawString(PRI_sStatusNew, PRI_oTs.Font, new SolidBrush(PRI_oTs.ForeColor), new System.Drawing.Point(4, 0));
					return;
				}
				if(PRI_oTsInfo.Text.Length > 0)
					return;
				if(oLabel.Width < PRI_oBmOmne.Width + PRI_oBmWelteno.Width + 20)
					return;
				// The divider is drawn only when at least 50 px of strip remain to the right of
				// the info label.
				if(PRI_oTs.Width - PRI_oTsInfo.Bounds.Right >= 50)
					DividerPaint(oLabel, oArgs.Graphics);
				iSpacerWidth = PRI_oBmOmne.Width;
				iLED2Width = PRI_oBmWelteno.Width;
				// With a label width of 400 and bitmap widths of 80 and 60, iLeft = 200 − 148/2 =
				// 126. The first bitmap sits at 126 and the second at 126 + 80 + 8 = 214.
				iLeft = (int)((oLabel.Width / 2.0) - ((iLED2Width + iSpacerWidth + 8) / 2.0));
				oArgs.Graphics.DrawImage(PRI_oBmWelteno, iLeft, 1, iLED2Width, PRI_oBmWelteno.Height);
				oArgs.Graphics.DrawImage(PRI_oBmOmne, iLeft + iLED2Width + 8, 1, iSpacerWidth, PRI_oBmOmne.Height);
			}
			catch(Exception e) 
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}
		/// <summary>
		/// Draws the label's Tag string right-aligned, vertically centred and unwrapped. It is
		/// drawn only in the part of the label that extends past the info label's right edge.
		/// </summary>
		private void StatusBar_TimePaint( object oSender,  PaintEventArgs oArgs)
		{
			try
			{
				ToolStripStatusLabel oLabel = oSender as ToolStripStatusLabel;
				StringFormat oFormat = new StringFormat();
				oFormat.FormatFlags = StringFormatFlags.NoWrap;
				oFormat.Trimming = StringTrimming.Character;
				oFormat.LineAlignment = StringAlignment.Center; 
				oFormat.Alignment = StringAlignment.Far;
				int iIndex = PRI_oTs.Items.IndexOf(oLabel);
				if(iIndex < 0) return;
				ToolStripStatusLabel oLabelInfo;
				// Drawing proceeds only when the item just before this label is a
				// ToolStripStatusLabel, or, if that item is hidden, when the item two places
				// before is.
				if((oLabelInfo = PRI_oTs.Items[iIndex - 1] as ToolStripStatusLabel) == null) return;
				if(!oLabelInfo.Visible)
				{
					if((oLabelInfo = PRI_oTs.Items[iIndex - 2] as ToolStripStatusLabel) == null) return;
				}
				// If this label spans 500–600 and the info label ends at 520, iRight is 80 and
				// iLeft is 20, so text is drawn in x 20–100. When the info label reaches this
				// label's right edge, iLeft equals the width and nothing is drawn.
				int iRight = oLabel.Bounds.Right - PRI_oTsInfo.Bounds.Right;
				int iLeft = oLabel.Width - iRight;
				if(iLeft == 0)
					iLeft = 0;
				if(iLeft == oLabel.Width)
					return;
				Rectangle oRect = new Rectangle(iLeft, -2, iRight, oLabel.Height + 2);
				oArgs.Graphics.DrawString(oLabel.Tag as string, oLabel.Font, new SolidBrush(oLabel.ForeColor), oRect, oFormat);

			}
			catch(Exception e) 
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}
		private void LblRateEnter( object oSender,  EventArgs oArgs)
		{
			try
			{
				// Shows the hovered label's own ToolTipText over the strip. LblRateLeave passes
				// null in place of text.
				AppMain.ShowToolTip(PRI_oToolTip, PRI_oTs, (oSender as ToolStripStatusLabel).ToolTipText);
			}
			catch(Exception e) 
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}
		private void LblRateLeave( object oSender,  EventArgs oArgs)
		{
			try
			{
				AppMain.ShowToolTip(PRI_oToolTip, PRI_oTs, null);
			}
			catch(Exception e) 
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}
		private void TmOmneTick( object oSender,  EventArgs oArgs)
		{
			try
			{
				// One-shot: the timer is disabled before StartOmneTimers, so it fires once per
				// enabling.
				PRI_oTmOmne.Enabled = false;
				StartOmneTimers();
			}
			catch(Exception e) 
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}
		private void LblStatusPaint( object oSender,  PaintEventArgs oArgs)
		{
			try
			{
				ToolStripStatusLabel oLabel = oSender as ToolStripStatusLabel;
				if(oLabel == PRI_oTsHistory)
					DividerPaint(oLabel, oArgs.Graphics);
				// A non-null Tag must be a boxed int, used as an index into AppMain.PUB_oLEDs. The
				// LED image is drawn 16×16 at the label's origin.
				if(oLabel.Tag != null)
					oArgs.Graphics.DrawImage(AppMain.PUB_oLEDs[(int)oLabel.Tag], 0, 0, 16, 16);
			}
			catch(Exception e) 
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}
		private void TmResizeTick( object oSender,  EventArgs oArgs)
		{
			try
			{
				// Disables itself first so one armed countdown produces one RespositionChildren
				// call.
				PRI_oTmResize.Enabled = false;
				RespositionChildren();
			}
			catch(Exception e) 
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}
		private void FrmResizeBegin( object oSender,  EventArgs oArgs)
		{
			try
			{
                if (AppMain.PUB_oGlobalOptions.ResizeChildren && !Control.ModifierKeys.Equals(Keys.Control) && WindowState != FormWindowState.Minimized
					&& AppMain.PUB_bLoginComplete && !PRI_oTmResize.Enabled)
					PRI_oTmResize.Enabled = true;
			}
			catch(Exception e) 
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}
		private void FrmResizeEnd( object oSender,  EventArgs oArgs)
		{
			try
			{
				// Cancels any pending deferred reposition and repositions at once. Unlike the
				// other two resize handlers, this gate uses PUB_bLoggedIn rather than
				// PUB_bLoginComplete.
				if(PRI_oTmResize.Enabled)
					PRI_oTmResize.Enabled = false;
                if (AppMain.PUB_oGlobalOptions.ResizeChildren && !Control.ModifierKeys.Equals(Keys.Control) && WindowState != FormWindowState.Minimized
					&& AppMain.PUB_bLoggedIn)
					RespositionChildren();
			}
			catch(Exception e) 
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}
		private void MnuCxtOpening( object oSender,  CancelEventArgs oArgs)
		{
			try
			{
				// With no MDI children the menu's items are disabled, since tiling and cascading
				// need child windows.
				if(MdiChildren.Length < 1)
					PRI_oMnuCxt.Enabled = false;
				else
					PRI_oMnuCxt.Enabled = true;
			}
			catch(Exception e) 
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}
		private void InitContextMenu()
		{
			try
			{
				// Builds the window-arrangement menu (tile horizontal, tile vertical, cascade) in
				// the form's font family at 9 pt and attaches it to the status strip.
				PRI_oMnuCxt = new ContextMenuStripEx();
				PRI_oMnuCxt.Font = new Font(Font.FontFamily.Name, 9f);
				PRI_oMnuCxt.Opening += new CancelEventHandler(MnuCxtOpening);
				PRI_oMnuCxt.Items.Add("Tile Horizontal", null, new EventHandler(MnuTileHorizontalClick));
				PRI_oMnuCxt.Items.Add("Tile Vertical", null, new EventHandler(mnuTileVerticalClick));
				PRI_oMnuCxt.Items.Add("Cascade", null, new EventHandler(MnuCascadeClick));
				PRI_oTs.ContextMenuStrip = PRI_oMnuCxt;
			}
			catch(Exception e) 
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}
		public ContextMenuStripEx GetContextMenuStrip()
		{
			return PRI_oMnuCxt;
		}
		private void MnuTASOrderClick( object oSender,  EventArgs oArgs)
		{
			try
			{
                EZPlaceOrder oForm = new EZPlaceOrder(true, true);
				oForm.Show();
			}
			catch(Exception e) 
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}
		private void MnuRestrictedClick( object oSender,  EventArgs oArgs)
		{
			try
			{
				RestrictedList oRestricted = new RestrictedList();
				oRestricted.Show();
			}
			catch(Exception e) 
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}
		private void MnuIndexesClick( object oSender,  EventArgs oArgs)
		{
			try
			{
				Indexes oIndexes = new Indexes();
				oIndexes.Show();
			}
			catch(Exception e) 
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}
		/// <summary>
		/// Gives the control a background copied from the part of the container's top bitmap that
		/// lies under it, tiled, so the control blends with what is behind it.
		/// </summary>
		public static void SetTransparent( Control oControl,  PanelWithBorder oContainer)
		{
			try
			{
				// Zero-size controls return early because an empty rectangle cannot be cloned. Any
				// other exception, such as a rectangle outside the bitmap, is swallowed without
				// logging.
				if(oControl.Size.Width == 0 || oControl.Size.Height == 0) return;
				Bitmap oBmTop = Bracket.GetTopBitmap(oContainer);
				if(oBmTop == null) return;
				Bitmap oBmControl = oBmTop.Clone(new Rectangle(oControl.Location, oControl.Size), oBmTop.PixelFormat);
				oControl.BackgroundImage = oBmControl;
				oControl.BackgroundImageLayout = ImageLayout.Tile;
			}
			catch
			{
			}
		}
		private void MnuBinaryContractsClick( object oSender,  EventArgs oArgs)
		{
			try
			{
                BinaryContracts oBinaryContracts = new BinaryContracts();
                oBinaryContracts.Show();
			}
			catch(Exception e) 
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}
		private void MnuMktMakerClick( object oSender,  EventArgs oArgs)
		{
			try
			{
				MarketMaker oMM;
				// When Console.Authored is false, a PEntry for the MktMaker object opens instead
				// of the market maker window.
				if(!Console.Authored)
				{
					PEntry oPEntry = new PEntry(AuthoredObject.MktMaker);
					oPEntry.Show();
				}
				else
				{
					oMM = new MarketMaker();
					oMM.Show();
				}
			}
			catch(Exception e) 
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}
		private void MnuAgreementsClick( object oSender,  EventArgs oArgs)
		{
			try
			{
                Agreement oAgreement = new Agreement(true, false);
				oAgreement.Show();
			}
			catch(Exception e) 
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}
        private void MnuTradePopup(object oSender, EventArgs oArgs)
        {
            try
            {
                EnDisWeltenoConsole();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }        
        }
        private void TmUpdateClick( object oSender,  EventArgs oArgs)
		{
			try
			{
				// One-shot startup timer. It asks the updater for the version only if
				// AppMain.CanSelfUpdate(false) allows it.
				PRI_oTmUpdate.Enabled = false;
                if (AppMain.CanSelfUpdate(false))
                    Updater.RqGetVersion(false);
			}
			catch(Exception e) 
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}
		private void MnuUpdateClick( object oSender,  EventArgs oArgs)
		{
			try
			{
                // The manual check shows a message and stops when self-update is unsupported or a
                // check is already running (Updater.PUB_bChecking).
                if (!AppMain.CanSelfUpdate(true))
                {
                    AppMain.pMessage("Not supported.");
                    return;
                }
				if(Updater.PUB_bChecking)
				{
					AppMain.pMessage("Update in progress.");
					return;
				}
                Updater.RqGetVersion(false, true);
            }
			catch(Exception e) 
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}
		private void MnuSetAutoLiqClick( object oSender,  EventArgs oArgs)
		{
			try
			{
                CommonRRStub.SetAutoLiquidateUser();
            }
			catch(Exception e) 
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}
		private void MnuCustomStrategiesClick( object oSender,  EventArgs oArgs)
		{
			try
			{
				Strategies oStrategies = new Strategies();
				oStrategies.Show();
			}
			catch(Exception e) 
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}
		private void MnuChartDebugClick( object oSender,  EventArgs oArgs)
		{
			try
			{
				if(!Console.Authored)
				{
					PEntry oPEntry = new PEntry(AuthoredObject.Chart);
					oPEntry.Show();
				}
				else
				{
					ShowTimeBarInDebugMode();
				}
			}
			catch(Exception e) 
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}
		private void TmRMSWarningTick( object oSender,  EventArgs oArgs)
		{
			try
			{
				// The sound plays on every tick, even when warnings are suppressed. With
				// suppression on, queued warnings are dropped unseen.
				doPlaySound("RMS Warning");
				if(AppMain.PUB_oGlobalOptions.SuppressRMSWarning)
				{
					PRI_oRMSWList.Clear();
					PRI_oTmRMSWarning.Enabled = false;
					return;
				}
				// Shows only the newest RMSWarningStack entries, oldest first. With 7 queued and a
				// stack of 3, iStackTop is 4 and entries 4–6 are shown. With a stack of 10, all 7
				// are shown, and a stack of 0 shows none.
				int iCount = AppMain.PUB_oGlobalOptions.RMSWarningStack;
				int iStackTop = PRI_oRMSWList.Count - iCount;
				if(iStackTop < 0) iStackTop = 0;
				int iEnd;
                if (iStackTop + iCount >= PRI_oRMSWList.Count)
                    iEnd = PRI_oRMSWList.Count;
                else
                    iEnd = iStackTop + iCount;
                for (int i = iStackTop; i < iEnd && i < PRI_oRMSWList.Count; i++)
				{
                    ShowRMSWarning2("", PRI_oRMSWList[i].V);
				}
				// The whole queue is cleared afterwards, so entries older than the stack window
				// are discarded.
				PRI_oRMSWList.Clear();
				PRI_oTmRMSWarning.Enabled = false;
			}
			catch(Exception e) 
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}

        private void menuItem3_Click(object sender, EventArgs e)
        {
            OnDisconnectionWithWait();
        }
        private void TmDisconnTick(object oSender, EventArgs oArgs)
		{
			try
			{
                OmneConnDetails.LogIfEnabled("Disconnect Timer Tick...");
                // The flag is cleared before OnDisconnection runs.
                DisconnectTimer = false;
                OnDisconnection();
			}
			catch(Exception e) 
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}
		private void MnuChannelInfoClick( object oSender,  EventArgs oArgs)
		{
			try
			{
				if(!Console.Authored)
				{
					PEntry oPEntry = new PEntry(AuthoredObject.ChannelInfo);
					oPEntry.Show();
				}
				else
					ChannelInfo.ShowInfo();
			}
			catch(Exception e) 
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}
		private void MnuConnStatsClick( object oSender,  EventArgs oArgs)
		{
			try
			{
				if(!Console.Authored)
				{
					PEntry oPEntry = new PEntry(AuthoredObject.ConnStats);
					oPEntry.Show();
				}
				else
					ConnectionStats.ShowInfo();
			}
			catch(Exception e) 
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}
		private void MnuBlogClick( object oSender,  EventArgs oArgs)
		{
		}
		private void MnuLogFolderClick( object oSender,  EventArgs oArgs)
		{
			try
			{
				if(!Directory.Exists(StringTable.LOGPATH))
				{
					AppMain.pMessage("Auto log directory does not exist");
					return;
				}
                // Without auto-log the folder still opens, after the message. MnuLogFileClick
                // stops in the same case.
                if (!ConfiguationSettings.IS_AUTO_LOG_SET)
                {
                    AppMain.pMessage("Auto log not set");
                }
                Process.Start(StringTable.LOGPATH);
			}
			catch(Exception e) 
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}
		private void MnuLogFileClick( object oSender,  EventArgs oArgs)
		{
			try
			{
                // When auto-log is off, the session's own log file is opened directly if its
                // ".cur.txt" copy exists. Otherwise the auto-log folder must exist and auto-log
                // must be set.
                if (!ConfiguationSettings.IS_AUTO_LOG_SET && AppMain.PUB_sLogFile != null && File.Exists(AppMain.PUB_sLogFile + ".cur.txt"))
				{
                    Process.Start(AppMain.PUB_sLogFile + ".cur.txt");
                    return;
                }
				if(!Directory.Exists(StringTable.LOGPATH))
				{
					AppMain.pMessage("Auto log directory does not exist");
					return;
				}
				if (!ConfiguationSettings.IS_AUTO_LOG_SET)
				{
					AppMain.pMessage("Auto log not set");
					return;
				}
                // Plain concatenation, so LOGPATH must already end with a path separator.
                Process.Start(StringTable.LOGPATH + ConfiguationSettings.AUTO_LOG_FILE + ".cur.txt");
			}
			catch(Exception e) 
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}
		private void MnuProfileClick( object oSender,  EventArgs oArgs)
		{
			try
			{
                Profile.ShowProfile();

			}
			catch(Exception e) 
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}
		private void MnuEntitlementsClick( object oSender,  EventArgs oArgs)
		{
			try
			{
				Entitlements.ShowProfile();
			}
			catch(Exception e) 
			{
				AppMain.PUB_oCommonFuns.addToLog(e);
			}
		}
        private void MnuTickerTockerClick(object oSender, System.EventArgs oArgs)
        {
            try
            {
                // Process.Start hands the address to the shell, which opens it in the default
                // browser.
                Process.Start("https://cqg.widgets-app.tickertocker.com");
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        private void MnuWidgetsClick(object oSender, System.EventArgs oArgs)
        {
            try
            {
                // The window is obtained through Widgets.Instance() rather than constructed here.
                Widgets oWidgets = Widgets.Instance();
                oWidgets.Show();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        private void menuItem5_Click(object sender, System.EventArgs e)
        {
            AppMain.PUB_oOmneConn.CloseOrderChannel();
        }

        private void MnuTimeConvertorClick(object oSender, System.EventArgs oArgs)
        {
            try
            {
                com.welteno.gallero.TimeConvertor TimeConvertorWindow = new com.welteno.gallero.TimeConvertor();
                // Setting Owner keeps the converter above the main frame and minimizes and closes
                // it along with the frame.
                TimeConvertorWindow.Owner = this;
                TimeConvertorWindow.Show();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        private void menuItem6_Click(object sender, System.EventArgs e)
        {

        }

        private void menuItem7_Click(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// Loads the embedded image named after sWindowName, so "Indexes" maps to the resource
        /// ending "Menu.Indexes.png". One Bitmap instance is shared by every item passed in. A
        /// missing resource leaves the items unchanged.
        /// </summary>
        public static void SetMenuIcon(string sWindowName, params ToolStripMenuItem[] oItems)
        {
            try
            {
                System.IO.Stream oStream = AppMain.PUB_oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Images.Menu." + sWindowName + ".png");
                if (oStream != null)
                {
                    Bitmap oBM = new Bitmap(oStream);
                    foreach (ToolStripMenuItem oItem in oItems)
                    {
                        oItem.Image = oBM;
                    }
                }
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        public void StartPlugin()
        {
            try
            {
                // The plugin is started before the menu changes, so if it throws, the item keeps
                // its old text and stays enabled. Once on, the item is disabled and cannot be
                // turned off from the menu.
                AppMain.PUB_oOmneConn.StartPlugin();
                PRI_oMnuAllowPlugins.Text = "Allow Plugins [On]";
                PRI_oMnuAllowPlugins.Enabled = false;
                ResetAppText();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        private void MnuAllowPluginsClick(object oSender, EventArgs oArgs)
        {
            try
            {
                // Same steps as StartPlugin, run from the menu item.
                AppMain.PUB_oOmneConn.StartPlugin();
                PRI_oMnuAllowPlugins.Text = "Allow Plugins [On]";
                PRI_oMnuAllowPlugins.Enabled = false;
                ResetAppText();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        public void ResetAppText()
        {
           try
            {
                // Rebuilds the window title from GenerateAppText, for example after plugins are
                // turned on.
                this.Text = GenerateAppText();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        private void MnuHowToClick(object oSender, EventArgs oArgs)
        {
            try
            {
                Process.Start("https://videos.example/how-to");
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        private void MnuRestoreAllWindowsClick(object oSender, EventArgs oArgs)
        {
            try
            {
                // Iterates over a snapshot of AppMain.Windows, so restoring windows does not
                // depend on that collection staying unchanged during the loop.
                List<Form> windows = new List<Form>();

                for (int i = 0; i < AppMain.Windows.Count; i++)
                {
                    windows.Add( AppMain.Windows[i] as Form );
                }

                foreach (Form window in windows)
                {
                    if (window.WindowState == FormWindowState.Minimized)
                    {
                        window.WindowState = FormWindowState.Normal;
                    }

                    window.BringToFront();
                }

                // The main frame is brought forward last so it ends up on top of the restored
                // windows.
                this.BringToFront();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        private void MnuChartDevClick(object oSender, EventArgs oArgs)
        {
        }

        private void MnuSwitchTransport_Click(object sender, System.EventArgs e)
        {
            AppMain.PUB_oOmneConn.ToggleTransport();
        }

        /// <summary>
        /// Converts the time to local time, sets the system date only when it differs and then sets
        /// the time of day. If 23:59:30 UTC on day D is given with a +2 offset, the local value is
        /// 01:59:30 on D+1, so the date is changed first. Any failure, such as a missing privilege
        /// to set the clock, is logged silently and returns false.
        /// </summary>
        public static bool SetSystemTime(DateTime oDt)
        {
            try
            {
                DateTime oLclDt = oDt.ToLocalTime();

                if (DateAndTime.Today.Date != oLclDt.Date)
                    DateAndTime.Today = oLclDt;

                DateAndTime.TimeOfDay = oLclDt;
              
                return true;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLogSilent(e, true);
            }
            return false;
        }
        private void MnuSyncTime_Click(object oSender, EventArgs oArgs)
        {
            try
            {
                SyncTime(true);
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        private void MnuSyncTimeAuto_Click(object oSender, EventArgs oArgs)
        {
            try
            {
                // Reaching the toggle below with Tag still set means sync was off, so the toggle
                // turns it on and SyncTime runs.
                if (PRI_oMnuSyncTimeAuto.Tag != null && AppMain.PUB_bSyncTime) //hack to know if it has been indirectly clicked. Dirty
                {
                    SyncTime(); //without toggling the setting
                    return;
                }
				//handle checkmark and toggle
				AppMain.PUB_bSyncTime = !AppMain.PUB_bSyncTime;
				PRI_oMnuSyncTimeAuto.Checked = AppMain.PUB_bSyncTime;

                if (PRI_oMnuSyncTimeAuto.Tag != null)
                {
                    // The first real toggle restores the plain item text and clears Tag, so every
                    // later click toggles.
                    PRI_oMnuSyncTimeAuto.Text = "Automatically every 2 minutes";
                    PRI_oMnuSyncTimeAuto.Tag = null;
                }

                if (AppMain.PUB_bSyncTime)
                    SyncTime();

            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
	}
}
