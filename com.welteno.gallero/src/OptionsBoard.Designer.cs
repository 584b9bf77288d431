using System;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Linq;
using com.prideren.omne;
namespace com.welteno.gallero
{
    public partial class OptionsBoard : TradableForm, com.prideren.omne.ose.RqCb, INotification, ISavable, IUpdateSettings, IGridColumnResizable, IQBNotify
    {
        #region *** Static Methods
        public static void UpdateLink(ComboBoxEx oControl)
        {
            try
            {
                LinkLabelEx oLabel = oControl.Tag2 as LinkLabelEx;
                if (oLabel != null)
                {
                    if (!string.IsNullOrEmpty(oControl.Text))
                    {
                        oLabel.Text = oControl.Text;
                        if (oLabel.LinkColor != Color.NavajoWhite)
                            oLabel.LinkColor = Color.NavajoWhite;
                    }
                    else
                    {
                        oLabel.Text = "Select";
                        oLabel.LinkColor = Color.LightSkyBlue;
                    }
                }
            }
            catch (Exception ex) { AppMain.PUB_oCommonFuns.addToLog(ex); }
        }

        public static void AddLink(ComboBoxEx oControl)
        {
            try
            {
                LinkLabelEx oLabel = new LinkLabelEx();

                oLabel.BackColor = System.Drawing.Color.Transparent;
                oLabel.Cursor = System.Windows.Forms.Cursors.Hand;
                oLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
                oLabel.LinkColor = System.Drawing.Color.White;
                oLabel.ShowFocusRect = true;
                oLabel.TabStop = true;
                oLabel.UseCompatibleTextRendering = true;
                oLabel.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
                oLabel.AutoSize = false;
                oLabel.Size = new System.Drawing.Size(oControl.Width, oControl.Height);
                oLabel.Location = oControl.Location;
                oLabel.Text = oControl.Text;
                oLabel.Font = new Font(oControl.Font, FontStyle.Bold);

                oLabel.Text = "Select";
                oLabel.LinkColor = System.Drawing.Color.LightSkyBlue;

                oLabel.Tag2 = oControl;
                oLabel.TabIndex = oControl.TabIndex;
                oLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                oControl.Parent.Controls.Add(oLabel);
                oControl.Tag2 = oLabel;
                oLabel.Visible = true;
                oControl.Visible = false;
                oControl.SelectedIndexChanged += (o, e) =>
                {
                    ComboBoxEx cmb = o as ComboBoxEx;
                    LinkLabelEx lbl = cmb.Tag2 as LinkLabelEx;
                    if (lbl != null)
                    {
                        if (!string.IsNullOrEmpty(cmb.Text))
                        {
                            lbl.Text = cmb.Text;
                            if (lbl.LinkColor != Color.NavajoWhite)
                                lbl.LinkColor = Color.NavajoWhite;
                        }
                        else
                        {
                            lbl.Text = "Select";
                            lbl.LinkColor = Color.LightSkyBlue;
                        }
                    }
                };
                oControl.TextChanged += (o, e) =>
                {
                    ComboBoxEx cmb = o as ComboBoxEx;
                    LinkLabelEx lbl = cmb.Tag2 as LinkLabelEx;
                    if (lbl != null)
                    {
                        if (!string.IsNullOrEmpty(cmb.Text))
                        {
                            lbl.Text = cmb.Text;
                            if (lbl.LinkColor != Color.NavajoWhite)
                                lbl.LinkColor = Color.NavajoWhite;
                        }
                        else
                        {
                            lbl.Text = "Select";
                            lbl.LinkColor = Color.LightSkyBlue;
                        }
                    }
                };
                oControl.Leave += (o, e) =>
                {
                    ComboBoxEx cmb = o as ComboBoxEx;
                    LinkLabelEx lbl = cmb.Tag2 as LinkLabelEx;
                    if (lbl != null)
                    {
                        if (string.IsNullOrEmpty(cmb.Text))
                        {
                            lbl.Text = "Select";
                            lbl.LinkColor = Color.LightSkyBlue;
                        }
                        else
                        {
                            lbl.Text = cmb.Text;
                            if (lbl.LinkColor != Color.NavajoWhite)
                                lbl.LinkColor = Color.NavajoWhite;
                        }
                        lbl.Visible = true;
                        cmb.Visible = false;
                    }
                };
                oLabel.Click += (o, e) =>
                {
                    LinkLabelEx lnk = o as LinkLabelEx;
                    ComboBoxEx cmb = lnk.Tag2 as ComboBoxEx;
                    if (cmb != null)
                    {
                        lnk.Visible = false;
                        cmb.Visible = true;
                        cmb.Select(); cmb.Focus();
                        cmb.DroppedDown = true;
                    }
                };
            }
            catch (Exception ex) { AppMain.PUB_oCommonFuns.addToLog(ex); }
        }
        #endregion

        #region *** InitGrid Method *** (10242007)
        private void InitGridU()
        {
            try
            {
                PRI_oGdU.Columns.Clear();
                PRI_oGdU.FixedHeaderRows.Clear();
                PRI_oGdU.FixedHeaderRows.Add(new MgrRow());

                ColumnEx oCol;

                oCol = new ColumnEx("Underlying Symbol");
                oCol.Width = 106; oCol.Tag = 1; oCol.Visible = true; oCol.DefaultVisibility = true;
                PRI_oGdU.Columns.Add(oCol);

                oCol = new ColumnEx("Exchange");
                oCol.Width = 58; oCol.Tag = 0; oCol.Visible = false; oCol.DefaultVisibility = false;
                PRI_oGdU.Columns.Add(oCol);

                oCol = new ColumnEx("Product");
                oCol.Width = 58; oCol.Tag = 27; oCol.Visible = false; oCol.DefaultVisibility = false;
                oCol.DataComparer = new CompareString();
                PRI_oGdU.Columns.Add(oCol);

                oCol = new ColumnEx("Underlying Description");
                oCol.Width = 180; oCol.Visible = false; oCol.DefaultVisibility = false; oCol.Tag = 32;
                PRI_oGdU.Columns.Add(oCol);

                oCol = new ColumnEx("Expiry");
                oCol.Width = 70; oCol.Visible = true; oCol.DefaultVisibility = true; oCol.Tag = 2;
                PRI_oGdU.Columns.Add(oCol);

                oCol = new ColumnEx("Expiration Date");
                oCol.Width = 70; oCol.Visible = false; oCol.DefaultVisibility = false; oCol.Tag = 116;
                PRI_oGdU.Columns.Add(oCol);

                oCol = new ColumnEx("Expiration Time");
                oCol.Width = 70; oCol.Visible = false; oCol.DefaultVisibility = false; oCol.Tag = 76;
                PRI_oGdU.Columns.Add(oCol);

                oCol = new ColumnEx("Net Change");
                oCol.Width = 74; oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.Tag = 15;
                oCol.DataComparer = new CompareDecimal();
                oCol.Visible = false; oCol.DefaultVisibility = false;
                PRI_oGdU.Columns.Add(oCol);

                oCol = new ColumnEx("Percent Change");
                oCol.Width = 70; oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.Tag = 61;
                oCol.DataComparer = new CompareDecimal();
                oCol.Visible = false; oCol.DefaultVisibility = false;
                PRI_oGdU.Columns.Add(oCol);

                oCol = new ColumnEx("Net Tick Change");
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.Width = 54; oCol.Visible = false; oCol.DefaultVisibility = false; oCol.Tag = 100;
                oCol.DataComparer = new CompareDecimal();
                PRI_oGdU.Columns.Add(oCol);

                oCol = new ColumnEx("Bid Volume");
                oCol.Width = 70; oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.Tag = 5;
                oCol.DataComparer = new CompareDecimal();
                PRI_oGdU.Columns.Add(oCol);

                oCol = new ColumnEx("Bid Price");
                oCol.Width = 70; oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.Tag = 4;
                oCol.DataComparer = new CompareDecimal();
                PRI_oGdU.Columns.Add(oCol);

                oCol = new ColumnEx("Last Price");
                oCol.Width = 70; oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.Tag = 8;
                oCol.DataComparer = new CompareDecimal();
                oCol.Visible = false; oCol.DefaultVisibility = false;
                PRI_oGdU.Columns.Add(oCol);

                oCol = new ColumnEx("Last Volume");
                oCol.Width = 70; oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.Tag = 9;
                oCol.DataComparer = new CompareDecimal();
                oCol.Visible = false; oCol.DefaultVisibility = false;
                PRI_oGdU.Columns.Add(oCol);

                oCol = new ColumnEx("Offer Volume");
                oCol.Width = 70; oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.Tag = 7;
                oCol.DataComparer = new CompareDecimal();
                PRI_oGdU.Columns.Add(oCol);

                oCol = new ColumnEx("Offer Price");
                oCol.Width = 70; oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.Tag = 6;
                oCol.DataComparer = new CompareDecimal();
                PRI_oGdU.Columns.Add(oCol);

                oCol = new ColumnEx("Low Price");
                oCol.Width = 70; oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.Tag = 12;
                oCol.DataComparer = new CompareDecimal();
                oCol.Visible = false; oCol.DefaultVisibility = false;
                PRI_oGdU.Columns.Add(oCol);

                oCol = new ColumnEx("High Price");
                oCol.Width = 70; oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.Tag = 11;
                oCol.Visible = false; oCol.DefaultVisibility = false;
                oCol.DataComparer = new CompareDecimal();
                PRI_oGdU.Columns.Add(oCol);

                oCol = new ColumnEx("Open Price");
                oCol.Width = 70; oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.Tag = 10;
                oCol.Visible = false; oCol.DefaultVisibility = false;
                oCol.DataComparer = new CompareDecimal();
                PRI_oGdU.Columns.Add(oCol);

                oCol = new ColumnEx("Close Price");
                oCol.Width = 70; oCol.Visible = false; oCol.DefaultVisibility = false;
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.Tag = 13;
                oCol.DataComparer = new CompareDecimal();
                PRI_oGdU.Columns.Add(oCol);

                oCol = new ColumnEx("Volume");
                oCol.Width = 70; oCol.Visible = false; oCol.DefaultVisibility = false;
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.Tag = 14;
                oCol.DataComparer = new CompareDecimal();
                PRI_oGdU.Columns.Add(oCol);

                oCol = new ColumnEx("Update Time");
                oCol.Width = 125; oCol.Visible = false; oCol.DefaultVisibility = false;
                oCol.Tag = 18;
                oCol.DataComparer = new CompareDate();
                PRI_oGdU.Columns.Add(oCol);
                
                oCol = new ColumnEx("Market Mode");
                oCol.Width = 85; oCol.Tag = 62;
                oCol.DataComparer = new CompareString();
                PRI_oGdU.Columns.Add(oCol);
                
                oCol = new ColumnEx("Prev Day Volume");

                oCol.Width = 80; oCol.Visible = false; oCol.DefaultVisibility = false;
                oCol.Tag = 86;
                oCol.DataComparer = new CompareDecimal();
                PRI_oGdU.Columns.Add(oCol);

                oCol = new ColumnEx("Volume Bought");
                oCol.Width = 80; oCol.Visible = false; oCol.DefaultVisibility = false;
                oCol.Tag = 87;
                oCol.DataComparer = new CompareDecimal();
                PRI_oGdU.Columns.Add(oCol);

                oCol = new ColumnEx("Volume Sold");
                oCol.Width = 80; oCol.Visible = false; oCol.DefaultVisibility = false;
                oCol.Tag = 88;
                oCol.DataComparer = new CompareDecimal();
                PRI_oGdU.Columns.Add(oCol);

                oCol = new ColumnEx("Settlement Price");
                oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.Tag = 50; 
                oCol.Visible = false; oCol.DefaultVisibility = false;
                oCol.Width = 100;
                PRI_oGdU.Columns.Add(oCol);

                oCol = new ColumnEx("VWAP");
                oCol.Width = 62; oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.Visible = false; oCol.DefaultVisibility = false;
                oCol.Tag = 64;
                oCol.DataComparer = new CompareDecimal();
                PRI_oGdU.Columns.Add(oCol);

                oCol = new ColumnEx("VWAP Long");
                oCol.Width = 110; oCol.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                oCol.Visible = false; oCol.DefaultVisibility = false;
                oCol.Tag = 115;
                oCol.DataComparer = new CompareDecimal();
                PRI_oGdU.Columns.Add(oCol);

            }
            catch (Exception ex) { AppMain.PUB_oCommonFuns.addToLog(ex); }
        }//InitGridU
        #endregion
    }
}
