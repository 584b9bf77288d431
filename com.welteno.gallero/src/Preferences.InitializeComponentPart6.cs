/*
 * Lays out hotkey checkboxes and read-only key boxes, grouped by window, and attaches shared event
 * handlers.
 */
namespace com.welteno.gallero {
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using com.prideren.omne.om;
    using Xceed.Grid;
    using Xceed.UI;

    public partial class Preferences : KeyForm {

        private void InitializeComponentPart6() {
            PRI_oChkHotColSizeContent.FlatStyle = System.Windows.Forms.FlatStyle.System;
            PRI_oChkHotColSizeContent.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            PRI_oChkHotColSizeContent.Location = new System.Drawing.Point(18, 94);
            PRI_oChkHotColSizeContent.Name = "PRI_oChkHotColSizeContent";
            PRI_oChkHotColSizeContent.Size = new System.Drawing.Size(111, 21);
            PRI_oChkHotColSizeContent.TabIndex = 7;
            PRI_oChkHotColSizeContent.Text = "Size to Content";
            PRI_oChkHotColSizeContent.CheckedChanged += new System.EventHandler(ChkCheckedChanged);
            PRI_oChkHotColSizeContent.Click += new System.EventHandler(ChkKeysClicked);
            //
            // PRI_oTxtHotColSizeContent
            //
            PRI_oTxtHotColSizeContent.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            PRI_oTxtHotColSizeContent.BackColor = System.Drawing.SystemColors.ControlLightLight;
            PRI_oTxtHotColSizeContent.ContextMenu = PRI_oMnuDummy;
            PRI_oTxtHotColSizeContent.Location = new System.Drawing.Point(164, 91);
            PRI_oTxtHotColSizeContent.Name = "PRI_oTxtHotColSizeContent";
            PRI_oTxtHotColSizeContent.ReadOnly = true;
            PRI_oTxtHotColSizeContent.Size = new System.Drawing.Size(175, 20);
            PRI_oTxtHotColSizeContent.TabIndex = 8;
            PRI_oTxtHotColSizeContent.KeyDown += new KeyEventHandler(TxtKeyDown);
            PRI_oTxtHotColSizeContent.KeyUp += new KeyEventHandler(TxtKeyUp);
            PRI_oTxtHotColSizeContent.Validating += new System.ComponentModel.CancelEventHandler(TxtValidating);
            //
            // PRI_oChkHotColSizeFit
            //
            PRI_oChkHotColSizeFit.AutoSize = true;
            PRI_oChkHotColSizeFit.Checked = true;
            PRI_oChkHotColSizeFit.CheckState = System.Windows.Forms.CheckState.Checked;
            PRI_oChkHotColSizeFit.FlatStyle = System.Windows.Forms.FlatStyle.System;
            PRI_oChkHotColSizeFit.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            PRI_oChkHotColSizeFit.Location = new System.Drawing.Point(18, 70);
            PRI_oChkHotColSizeFit.Name = "PRI_oChkHotColSizeFit";
            PRI_oChkHotColSizeFit.Size = new System.Drawing.Size(84, 21);
            PRI_oChkHotColSizeFit.TabIndex = 5;
            PRI_oChkHotColSizeFit.Text = "Size to Fit";
            PRI_oChkHotColSizeFit.CheckedChanged += new System.EventHandler(ChkCheckedChanged);
            PRI_oChkHotColSizeFit.Click += new System.EventHandler(ChkKeysClicked);
            //
            // PRI_oTxtHotColSizeFit
            //
            PRI_oTxtHotColSizeFit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            PRI_oTxtHotColSizeFit.BackColor = System.Drawing.SystemColors.ControlLightLight;
            PRI_oTxtHotColSizeFit.ContextMenu = PRI_oMnuDummy;
            PRI_oTxtHotColSizeFit.Location = new System.Drawing.Point(164, 68);
            PRI_oTxtHotColSizeFit.Name = "PRI_oTxtHotColSizeFit";
            PRI_oTxtHotColSizeFit.ReadOnly = true;
            PRI_oTxtHotColSizeFit.Size = new System.Drawing.Size(175, 20);
            PRI_oTxtHotColSizeFit.TabIndex = 6;
            PRI_oTxtHotColSizeFit.KeyDown += new KeyEventHandler(TxtKeyDown);
            PRI_oTxtHotColSizeFit.KeyUp += new KeyEventHandler(TxtKeyUp);
            PRI_oTxtHotColSizeFit.Validating += new System.ComponentModel.CancelEventHandler(TxtValidating);
            //
            // PRI_oChkHotColContMenu
            //
            PRI_oChkHotColContMenu.AutoSize = true;
            PRI_oChkHotColContMenu.Checked = true;
            PRI_oChkHotColContMenu.CheckState = System.Windows.Forms.CheckState.Checked;
            PRI_oChkHotColContMenu.FlatStyle = System.Windows.Forms.FlatStyle.System;
            PRI_oChkHotColContMenu.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            PRI_oChkHotColContMenu.Location = new System.Drawing.Point(18, 25);
            PRI_oChkHotColContMenu.Name = "PRI_oChkHotColContMenu";
            PRI_oChkHotColContMenu.Size = new System.Drawing.Size(103, 21);
            PRI_oChkHotColContMenu.TabIndex = 1;
            PRI_oChkHotColContMenu.Text = "Context Menu";
            PRI_oChkHotColContMenu.CheckedChanged += new System.EventHandler(ChkCheckedChanged);
            PRI_oChkHotColContMenu.Click += new System.EventHandler(ChkKeysClicked);
            //
            // PRI_oTxtHotColContMenu
            //
            PRI_oTxtHotColContMenu.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            PRI_oTxtHotColContMenu.BackColor = System.Drawing.SystemColors.ControlLightLight;
            PRI_oTxtHotColContMenu.ContextMenu = PRI_oMnuDummy;
            PRI_oTxtHotColContMenu.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            PRI_oTxtHotColContMenu.Location = new System.Drawing.Point(164, 23);
            PRI_oTxtHotColContMenu.Name = "PRI_oTxtHotColContMenu";
            PRI_oTxtHotColContMenu.ReadOnly = true;
            PRI_oTxtHotColContMenu.Size = new System.Drawing.Size(175, 20);
            PRI_oTxtHotColContMenu.TabIndex = 2;
            PRI_oTxtHotColContMenu.KeyDown += new KeyEventHandler(TxtKeyDown);
            PRI_oTxtHotColContMenu.KeyUp += new KeyEventHandler(TxtKeyUp);
            PRI_oTxtHotColContMenu.Validating += new System.ComponentModel.CancelEventHandler(TxtValidating);
            //
            // PRI_oChkHotSHSymbolTree
            //
            PRI_oChkHotSHSymbolTree.Checked = true;
            PRI_oChkHotSHSymbolTree.CheckState = System.Windows.Forms.CheckState.Checked;
            PRI_oChkHotSHSymbolTree.FlatStyle = System.Windows.Forms.FlatStyle.System;
            PRI_oChkHotSHSymbolTree.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            PRI_oChkHotSHSymbolTree.Location = new System.Drawing.Point(28, 552);
            PRI_oChkHotSHSymbolTree.Name = "PRI_oChkHotSHSymbolTree";
            PRI_oChkHotSHSymbolTree.Size = new System.Drawing.Size(138, 16);
            PRI_oChkHotSHSymbolTree.TabIndex = 4;
            PRI_oChkHotSHSymbolTree.Text = "Show/Hide Symbol Tree";
            PRI_oChkHotSHSymbolTree.Visible = false;
            PRI_oChkHotSHSymbolTree.CheckedChanged += new System.EventHandler(ChkCheckedChanged);
            //
            // PRI_oTxtHotSHSymbolTree
            //
            PRI_oTxtHotSHSymbolTree.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            PRI_oTxtHotSHSymbolTree.BackColor = System.Drawing.SystemColors.ControlLightLight;
            PRI_oTxtHotSHSymbolTree.ContextMenu = PRI_oMnuDummy;
            PRI_oTxtHotSHSymbolTree.Location = new System.Drawing.Point(174, 552);
            PRI_oTxtHotSHSymbolTree.Name = "PRI_oTxtHotSHSymbolTree";
            PRI_oTxtHotSHSymbolTree.ReadOnly = true;
            PRI_oTxtHotSHSymbolTree.Size = new System.Drawing.Size(176, 20);
            PRI_oTxtHotSHSymbolTree.TabIndex = 5;
            PRI_oTxtHotSHSymbolTree.Visible = false;
            PRI_oTxtHotSHSymbolTree.KeyDown += new KeyEventHandler(TxtKeyDown);
            PRI_oTxtHotSHSymbolTree.KeyUp += new KeyEventHandler(TxtKeyUp);
            PRI_oTxtHotSHSymbolTree.Validating += new System.ComponentModel.CancelEventHandler(TxtValidating);
            //
            // PRI_oTbpWindows
            //
            PRI_oTbpWindows.AutoScroll = true;
            PRI_oTbpWindows.BackColor = System.Drawing.Color.White;
            PRI_oTbpWindows.Controls.Add(this.PRI_oGpHotOB);
            PRI_oTbpWindows.Controls.Add(this.PRI_oGpHotAO);
            PRI_oTbpWindows.Controls.Add(this.PRI_oGpHotPA);
            PRI_oTbpWindows.Controls.Add(this.PRI_oGpHotQB);
            PRI_oTbpWindows.Controls.Add(this.PRI_oChkModPlaceOrder);
            PRI_oTbpWindows.Controls.Add(this.PRI_oTxtModPlaceOrder);
            PRI_oTbpWindows.Location = new System.Drawing.Point(4, 22);
            PRI_oTbpWindows.Name = "PRI_oTbpWindows";
            PRI_oTbpWindows.Size = new System.Drawing.Size(366, 591);
            PRI_oTbpWindows.TabIndex = 1;
            PRI_oTbpWindows.Text = "Windows";
            //
            // PRI_oGpHotOB
            //
            PRI_oGpHotOB.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            PRI_oGpHotOB.Controls.Add(this.PRI_oTxtHotQtyOB);
            PRI_oGpHotOB.Controls.Add(this.PRI_oChkHotQtyOB);
            PRI_oGpHotOB.Controls.Add(this.PRI_oChkOB);
            PRI_oGpHotOB.Controls.Add(this.PRI_oChkHotJoinAskBidOB);
            PRI_oGpHotOB.Controls.Add(this.PRI_oTxtHotJoinAskBidOB);
            PRI_oGpHotOB.Controls.Add(this.PRI_oChkHotRevPosOB);
            PRI_oGpHotOB.Controls.Add(this.PRI_oTxtHotRevPosOB);
            PRI_oGpHotOB.Controls.Add(this.PRI_oChkHotCanFltnOB);
            PRI_oGpHotOB.Controls.Add(this.PRI_oTxtHotCanFltnOB);
            PRI_oGpHotOB.Controls.Add(this.PRI_oChkHotCancelOB);
            PRI_oGpHotOB.Controls.Add(this.PRI_oTxtHotCancelOB);
            PRI_oGpHotOB.Controls.Add(this.PRI_oChkHotJoinAskOB);
            PRI_oGpHotOB.Controls.Add(this.PRI_oTxtHotJoinAskOB);
            PRI_oGpHotOB.Controls.Add(this.PRI_oChkHotJoinBidOB);
            PRI_oGpHotOB.Controls.Add(this.PRI_oTxtHotJoinBidOB);
            PRI_oGpHotOB.Controls.Add(this.PRI_oChkHotSellMktOB);
            PRI_oGpHotOB.Controls.Add(this.PRI_oTxtHotSellMktOB);
            PRI_oGpHotOB.Controls.Add(this.PRI_oChkHotSellBidOB);
            PRI_oGpHotOB.Controls.Add(this.PRI_oTxtHotSellBidOB);
            PRI_oGpHotOB.Controls.Add(this.PRI_oChkHotBuyAskOB);
            PRI_oGpHotOB.Controls.Add(this.PRI_oTxtHotBuyAskOB);
            PRI_oGpHotOB.Controls.Add(this.PRI_oChkHotBuyMktOB);
            PRI_oGpHotOB.Controls.Add(this.PRI_oTxtHotBuyMktOB);
            PRI_oGpHotOB.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            PRI_oGpHotOB.Location = new System.Drawing.Point(8, 294);
            PRI_oGpHotOB.Name = "PRI_oGpHotOB";
            PRI_oGpHotOB.Size = new System.Drawing.Size(350, 289);
            PRI_oGpHotOB.TabIndex = 3;
            PRI_oGpHotOB.TabStop = false;
            PRI_oGpHotOB.Text = "                            ";
            //
            // PRI_oTxtHotQtyOB
            //
            PRI_oTxtHotQtyOB.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            PRI_oTxtHotQtyOB.BackColor = System.Drawing.SystemColors.ControlLightLight;
            PRI_oTxtHotQtyOB.ContextMenu = PRI_oMnuDummy;
            PRI_oTxtHotQtyOB.Location = new System.Drawing.Point(164, 258);
            PRI_oTxtHotQtyOB.Name = "PRI_oTxtHotQtyOB";
            PRI_oTxtHotQtyOB.ReadOnly = true;
            PRI_oTxtHotQtyOB.Size = new System.Drawing.Size(176, 20);
            PRI_oTxtHotQtyOB.TabIndex = 21;
            PRI_oTxtHotQtyOB.KeyDown += new KeyEventHandler(TxtKeyDown);
            PRI_oTxtHotQtyOB.KeyUp += new KeyEventHandler(TxtKeyUp);
            //
            // PRI_oChkHotQtyOB
            //
            PRI_oChkHotQtyOB.Checked = true;
            PRI_oChkHotQtyOB.CheckState = System.Windows.Forms.CheckState.Checked;
            PRI_oChkHotQtyOB.FlatStyle = System.Windows.Forms.FlatStyle.System;
            PRI_oChkHotQtyOB.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            PRI_oChkHotQtyOB.Location = new System.Drawing.Point(20, 253);
            PRI_oChkHotQtyOB.Name = "PRI_oChkHotQtyOB";
            PRI_oChkHotQtyOB.Size = new System.Drawing.Size(141, 32);
            PRI_oChkHotQtyOB.TabIndex = 20;
            PRI_oChkHotQtyOB.Text = "Set net qty as the next order qty";
            PRI_oChkHotQtyOB.CheckedChanged += new System.EventHandler(ChkCheckedChanged);
            PRI_oChkHotQtyOB.Click += new System.EventHandler(ChkKeysClicked);
            //
            // PRI_oChkOB
            //
            PRI_oChkOB.AutoSize = true;
            PRI_oChkOB.FlatStyle = System.Windows.Forms.FlatStyle.System;
            PRI_oChkOB.ForeColor = System.Drawing.Color.Black;
            PRI_oChkOB.Location = new System.Drawing.Point(11, (-2));
            PRI_oChkOB.Name = "PRI_oChkOB";
            PRI_oChkOB.Size = new System.Drawing.Size(90, 21);
            PRI_oChkOB.TabIndex = 0;
            PRI_oChkOB.Text = "Order Book";
            PRI_oChkOB.Click += new System.EventHandler(ChkEnDisClicked);
            //
            // PRI_oChkHotJoinAskBidOB
            //
            PRI_oChkHotJoinAskBidOB.AutoSize = true;
            PRI_oChkHotJoinAskBidOB.Checked = true;
            PRI_oChkHotJoinAskBidOB.CheckState = System.Windows.Forms.CheckState.Checked;
            PRI_oChkHotJoinAskBidOB.FlatStyle = System.Windows.Forms.FlatStyle.System;
            PRI_oChkHotJoinAskBidOB.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            PRI_oChkHotJoinAskBidOB.Location = new System.Drawing.Point(20, 184);
            PRI_oChkHotJoinAskBidOB.Name = "PRI_oChkHotJoinAskBidOB";
            PRI_oChkHotJoinAskBidOB.Size = new System.Drawing.Size(121, 21);
            PRI_oChkHotJoinAskBidOB.TabIndex = 14;
            PRI_oChkHotJoinAskBidOB.Text = "Join the Ask && Bid";
            PRI_oChkHotJoinAskBidOB.CheckedChanged += new System.EventHandler(ChkCheckedChanged);
            PRI_oChkHotJoinAskBidOB.Click += new System.EventHandler(ChkKeysClicked);
            //
            // PRI_oTxtHotJoinAskBidOB
            //
            PRI_oTxtHotJoinAskBidOB.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            PRI_oTxtHotJoinAskBidOB.BackColor = System.Drawing.SystemColors.ControlLightLight;
            PRI_oTxtHotJoinAskBidOB.ContextMenu = PRI_oMnuDummy;
            PRI_oTxtHotJoinAskBidOB.Location = new System.Drawing.Point(164, 180);
            PRI_oTxtHotJoinAskBidOB.Name = "PRI_oTxtHotJoinAskBidOB";
            PRI_oTxtHotJoinAskBidOB.ReadOnly = true;
            PRI_oTxtHotJoinAskBidOB.Size = new System.Drawing.Size(176, 20);
            PRI_oTxtHotJoinAskBidOB.TabIndex = 15;
            PRI_oTxtHotJoinAskBidOB.KeyDown += new KeyEventHandler(TxtKeyDown);
            PRI_oTxtHotJoinAskBidOB.KeyUp += new KeyEventHandler(TxtKeyUp);
            //
            // PRI_oChkHotRevPosOB
            //
            PRI_oChkHotRevPosOB.AutoSize = true;
            PRI_oChkHotRevPosOB.Checked = true;
            PRI_oChkHotRevPosOB.CheckState = System.Windows.Forms.CheckState.Checked;
            PRI_oChkHotRevPosOB.FlatStyle = System.Windows.Forms.FlatStyle.System;
            PRI_oChkHotRevPosOB.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            PRI_oChkHotRevPosOB.Location = new System.Drawing.Point(20, 68);
            PRI_oChkHotRevPosOB.Name = "PRI_oChkHotRevPosOB";
            PRI_oChkHotRevPosOB.Size = new System.Drawing.Size(115, 21);
            PRI_oChkHotRevPosOB.TabIndex = 4;
            PRI_oChkHotRevPosOB.Text = "Reverse Position";
            PRI_oChkHotRevPosOB.CheckedChanged += new System.EventHandler(ChkCheckedChanged);
            PRI_oChkHotRevPosOB.Click += new System.EventHandler(ChkKeysClicked);
            //
            // PRI_oTxtHotRevPosOB
            //
            PRI_oTxtHotRevPosOB.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            PRI_oTxtHotRevPosOB.BackColor = System.Drawing.SystemColors.ControlLightLight;
            PRI_oTxtHotRevPosOB.ContextMenu = PRI_oMnuDummy;
            PRI_oTxtHotRevPosOB.Location = new System.Drawing.Point(164, 64);
            PRI_oTxtHotRevPosOB.Name = "PRI_oTxtHotRevPosOB";
            PRI_oTxtHotRevPosOB.ReadOnly = true;
            PRI_oTxtHotRevPosOB.Size = new System.Drawing.Size(176, 20);
            PRI_oTxtHotRevPosOB.TabIndex = 5;
            PRI_oTxtHotRevPosOB.KeyDown += new KeyEventHandler(TxtKeyDown);
            PRI_oTxtHotRevPosOB.KeyUp += new KeyEventHandler(TxtKeyUp);
            PRI_oTxtHotRevPosOB.Validating += new System.ComponentModel.CancelEventHandler(TxtValidating);
            //
            // PRI_oChkHotCanFltnOB
            //
            PRI_oChkHotCanFltnOB.AutoSize = true;
            PRI_oChkHotCanFltnOB.Checked = true;
            PRI_oChkHotCanFltnOB.CheckState = System.Windows.Forms.CheckState.Checked;
            PRI_oChkHotCanFltnOB.FlatStyle = System.Windows.Forms.FlatStyle.System;
            PRI_oChkHotCanFltnOB.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            PRI_oChkHotCanFltnOB.Location = new System.Drawing.Point(20, 45);
            PRI_oChkHotCanFltnOB.Name = "PRI_oChkHotCanFltnOB";
            PRI_oChkHotCanFltnOB.Size = new System.Drawing.Size(128, 21);
            PRI_oChkHotCanFltnOB.TabIndex = 2;
            PRI_oChkHotCanFltnOB.Text = "Cancel All && Flatten";
            PRI_oChkHotCanFltnOB.CheckedChanged += new System.EventHandler(ChkCheckedChanged);
            PRI_oChkHotCanFltnOB.Click += new System.EventHandler(ChkKeysClicked);
            //
            // PRI_oTxtHotCanFltnOB
            //
            PRI_oTxtHotCanFltnOB.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            PRI_oTxtHotCanFltnOB.BackColor = System.Drawing.SystemColors.ControlLightLight;
            PRI_oTxtHotCanFltnOB.ContextMenu = PRI_oMnuDummy;
            PRI_oTxtHotCanFltnOB.Location = new System.Drawing.Point(164, 41);
            PRI_oTxtHotCanFltnOB.Name = "PRI_oTxtHotCanFltnOB";
            PRI_oTxtHotCanFltnOB.ReadOnly = true;
            PRI_oTxtHotCanFltnOB.Size = new System.Drawing.Size(176, 20);
            PRI_oTxtHotCanFltnOB.TabIndex = 3;
            PRI_oTxtHotCanFltnOB.KeyDown += new KeyEventHandler(TxtKeyDown);
            PRI_oTxtHotCanFltnOB.KeyUp += new KeyEventHandler(TxtKeyUp);
            PRI_oTxtHotCanFltnOB.Validating += new System.ComponentModel.CancelEventHandler(TxtValidating);
            //
            // PRI_oChkHotCancelOB
            //
            PRI_oChkHotCancelOB.AutoSize = true;
            PRI_oChkHotCancelOB.Checked = true;
            PRI_oChkHotCancelOB.CheckState = System.Windows.Forms.CheckState.Checked;
            PRI_oChkHotCancelOB.FlatStyle = System.Windows.Forms.FlatStyle.System;
            PRI_oChkHotCancelOB.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            PRI_oChkHotCancelOB.Location = new System.Drawing.Point(20, 22);
            PRI_oChkHotCancelOB.Name = "PRI_oChkHotCancelOB";
            PRI_oChkHotCancelOB.Size = new System.Drawing.Size(78, 21);
            PRI_oChkHotCancelOB.TabIndex = 0;
            PRI_oChkHotCancelOB.Text = "Cancel All";
            PRI_oChkHotCancelOB.CheckedChanged += new System.EventHandler(ChkCheckedChanged);
            PRI_oChkHotCancelOB.Click += new System.EventHandler(ChkKeysClicked);
            //
            // PRI_oTxtHotCancelOB
            //
            PRI_oTxtHotCancelOB.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            PRI_oTxtHotCancelOB.BackColor = System.Drawing.SystemColors.ControlLightLight;
            PRI_oTxtHotCancelOB.ContextMenu = PRI_oMnuDummy;
            PRI_oTxtHotCancelOB.Location = new System.Drawing.Point(164, 18);
            PRI_oTxtHotCancelOB.Name = "PRI_oTxtHotCancelOB";
            PRI_oTxtHotCancelOB.ReadOnly = true;
            PRI_oTxtHotCancelOB.Size = new System.Drawing.Size(176, 20);
            PRI_oTxtHotCancelOB.TabIndex = 1;
            PRI_oTxtHotCancelOB.KeyDown += new KeyEventHandler(TxtKeyDown);
            PRI_oTxtHotCancelOB.KeyUp += new KeyEventHandler(TxtKeyUp);
            PRI_oTxtHotCancelOB.Validating += new System.ComponentModel.CancelEventHandler(TxtValidating);
            //
            // PRI_oChkHotJoinAskOB
            //
            PRI_oChkHotJoinAskOB.AutoSize = true;
            PRI_oChkHotJoinAskOB.Checked = true;
            PRI_oChkHotJoinAskOB.CheckState = System.Windows.Forms.CheckState.Checked;
            PRI_oChkHotJoinAskOB.FlatStyle = System.Windows.Forms.FlatStyle.System;
            PRI_oChkHotJoinAskOB.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            PRI_oChkHotJoinAskOB.Location = new System.Drawing.Point(20, 160);
            PRI_oChkHotJoinAskOB.Name = "PRI_oChkHotJoinAskOB";
            PRI_oChkHotJoinAskOB.Size = new System.Drawing.Size(92, 21);
            PRI_oChkHotJoinAskOB.TabIndex = 12;
            PRI_oChkHotJoinAskOB.Text = "Join the Ask";
            PRI_oChkHotJoinAskOB.CheckedChanged += new System.EventHandler(ChkCheckedChanged);
            PRI_oChkHotJoinAskOB.Click += new System.EventHandler(ChkKeysClicked);
            //
            // PRI_oTxtHotJoinAskOB
            //
            PRI_oTxtHotJoinAskOB.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            PRI_oTxtHotJoinAskOB.BackColor = System.Drawing.SystemColors.ControlLightLight;
            PRI_oTxtHotJoinAskOB.ContextMenu = PRI_oMnuDummy;
            PRI_oTxtHotJoinAskOB.Location = new System.Drawing.Point(164, 156);
            PRI_oTxtHotJoinAskOB.Name = "PRI_oTxtHotJoinAskOB";
            PRI_oTxtHotJoinAskOB.ReadOnly = true;
            PRI_oTxtHotJoinAskOB.Size = new System.Drawing.Size(176, 20);
            PRI_oTxtHotJoinAskOB.TabIndex = 13;
            PRI_oTxtHotJoinAskOB.KeyDown += new KeyEventHandler(TxtKeyDown);
            PRI_oTxtHotJoinAskOB.KeyUp += new KeyEventHandler(TxtKeyUp);
            PRI_oTxtHotJoinAskOB.Validating += new System.ComponentModel.CancelEventHandler(TxtValidating);
            //
            // PRI_oChkHotJoinBidOB
            //
            PRI_oChkHotJoinBidOB.AutoSize = true;
            PRI_oChkHotJoinBidOB.Checked = true;
            PRI_oChkHotJoinBidOB.CheckState = System.Windows.Forms.CheckState.Checked;
            PRI_oChkHotJoinBidOB.FlatStyle = System.Windows.Forms.FlatStyle.System;
            PRI_oChkHotJoinBidOB.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            PRI_oChkHotJoinBidOB.Location = new System.Drawing.Point(20, 137);
            PRI_oChkHotJoinBidOB.Name = "PRI_oChkHotJoinBidOB";
            PRI_oChkHotJoinBidOB.Size = new System.Drawing.Size(91, 21);
            PRI_oChkHotJoinBidOB.TabIndex = 10;
            PRI_oChkHotJoinBidOB.Text = "Join the Bid";
            PRI_oChkHotJoinBidOB.CheckedChanged += new System.EventHandler(ChkCheckedChanged);
            PRI_oChkHotJoinBidOB.Click += new System.EventHandler(ChkKeysClicked);
            //
            // PRI_oTxtHotJoinBidOB
            //
            PRI_oTxtHotJoinBidOB.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            PRI_oTxtHotJoinBidOB.BackColor = System.Drawing.SystemColors.ControlLightLight;
            PRI_oTxtHotJoinBidOB.ContextMenu = PRI_oMnuDummy;
            PRI_oTxtHotJoinBidOB.Location = new System.Drawing.Point(164, 133);
            PRI_oTxtHotJoinBidOB.Name = "PRI_oTxtHotJoinBidOB";
            PRI_oTxtHotJoinBidOB.ReadOnly = true;
            PRI_oTxtHotJoinBidOB.Size = new System.Drawing.Size(176, 20);
            PRI_oTxtHotJoinBidOB.TabIndex = 11;
            PRI_oTxtHotJoinBidOB.KeyDown += new KeyEventHandler(TxtKeyDown);
            PRI_oTxtHotJoinBidOB.KeyUp += new KeyEventHandler(TxtKeyUp);
            PRI_oTxtHotJoinBidOB.Validating += new System.ComponentModel.CancelEventHandler(TxtValidating);
            //
            // PRI_oChkHotSellMktOB
            //
            PRI_oChkHotSellMktOB.AutoSize = true;
            PRI_oChkHotSellMktOB.Checked = true;
            PRI_oChkHotSellMktOB.CheckState = System.Windows.Forms.CheckState.Checked;
            PRI_oChkHotSellMktOB.FlatStyle = System.Windows.Forms.FlatStyle.System;
            PRI_oChkHotSellMktOB.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            PRI_oChkHotSellMktOB.Location = new System.Drawing.Point(20, 114);
            PRI_oChkHotSellMktOB.Name = "PRI_oChkHotSellMktOB";
            PRI_oChkHotSellMktOB.Size = new System.Drawing.Size(87, 21);
            PRI_oChkHotSellMktOB.TabIndex = 8;
            PRI_oChkHotSellMktOB.Text = "Sell Market";
            PRI_oChkHotSellMktOB.CheckedChanged += new System.EventHandler(ChkCheckedChanged);
            PRI_oChkHotSellMktOB.Click += new System.EventHandler(ChkKeysClicked);
            //
            // PRI_oTxtHotSellMktOB
            //
            PRI_oTxtHotSellMktOB.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            PRI_oTxtHotSellMktOB.BackColor = System.Drawing.SystemColors.ControlLightLight;
            PRI_oTxtHotSellMktOB.ContextMenu = PRI_oMnuDummy;
            PRI_oTxtHotSellMktOB.Location = new System.Drawing.Point(164, 110);
            PRI_oTxtHotSellMktOB.Name = "PRI_oTxtHotSellMktOB";
            PRI_oTxtHotSellMktOB.ReadOnly = true;
            PRI_oTxtHotSellMktOB.Size = new System.Drawing.Size(176, 20);
            PRI_oTxtHotSellMktOB.TabIndex = 9;
            PRI_oTxtHotSellMktOB.KeyDown += new KeyEventHandler(TxtKeyDown);
            PRI_oTxtHotSellMktOB.KeyUp += new KeyEventHandler(TxtKeyUp);
            PRI_oTxtHotSellMktOB.Validating += new System.ComponentModel.CancelEventHandler(TxtValidating);
            //
            // PRI_oChkHotSellBidOB
            //
            PRI_oChkHotSellBidOB.AutoSize = true;
            PRI_oChkHotSellBidOB.Checked = true;
            PRI_oChkHotSellBidOB.CheckState = System.Windows.Forms.CheckState.Checked;
            PRI_oChkHotSellBidOB.FlatStyle = System.Windows.Forms.FlatStyle.System;
            PRI_oChkHotSellBidOB.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            PRI_oChkHotSellBidOB.Location = new System.Drawing.Point(20, 230);
            PRI_oChkHotSellBidOB.Name = "PRI_oChkHotSellBidOB";
            PRI_oChkHotSellBidOB.Size = new System.Drawing.Size(79, 21);
            PRI_oChkHotSellBidOB.TabIndex = 18;
            PRI_oChkHotSellBidOB.Text = "Sell At Bid";
            PRI_oChkHotSellBidOB.CheckedChanged += new System.EventHandler(ChkCheckedChanged);
            PRI_oChkHotSellBidOB.Click += new System.EventHandler(ChkKeysClicked);
            //
            // PRI_oTxtHotSellBidOB
            //
            PRI_oTxtHotSellBidOB.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            PRI_oTxtHotSellBidOB.BackColor = System.Drawing.SystemColors.ControlLightLight;
            PRI_oTxtHotSellBidOB.ContextMenu = PRI_oMnuDummy;
            PRI_oTxtHotSellBidOB.Location = new System.Drawing.Point(164, 226);
            PRI_oTxtHotSellBidOB.Name = "PRI_oTxtHotSellBidOB";
            PRI_oTxtHotSellBidOB.ReadOnly = true;
            PRI_oTxtHotSellBidOB.Size = new System.Drawing.Size(176, 20);
            PRI_oTxtHotSellBidOB.TabIndex = 19;
            PRI_oTxtHotSellBidOB.KeyDown += new KeyEventHandler(TxtKeyDown);
            PRI_oTxtHotSellBidOB.KeyUp += new KeyEventHandler(TxtKeyUp);
            PRI_oTxtHotSellBidOB.Validating += new System.ComponentModel.CancelEventHandler(TxtValidating);
            //
            // PRI_oChkHotBuyAskOB
            //
            PRI_oChkHotBuyAskOB.AutoSize = true;
            PRI_oChkHotBuyAskOB.Checked = true;
            PRI_oChkHotBuyAskOB.CheckState = System.Windows.Forms.CheckState.Checked;
            PRI_oChkHotBuyAskOB.FlatStyle = System.Windows.Forms.FlatStyle.System;
            PRI_oChkHotBuyAskOB.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            PRI_oChkHotBuyAskOB.Location = new System.Drawing.Point(20, 207);
            PRI_oChkHotBuyAskOB.Name = "PRI_oChkHotBuyAskOB";
            PRI_oChkHotBuyAskOB.Size = new System.Drawing.Size(83, 21);
            PRI_oChkHotBuyAskOB.TabIndex = 16;
            PRI_oChkHotBuyAskOB.Text = "Buy At Ask";
            PRI_oChkHotBuyAskOB.CheckedChanged += new System.EventHandler(ChkCheckedChanged);
            PRI_oChkHotBuyAskOB.Click += new System.EventHandler(ChkKeysClicked);
            //
            // PRI_oTxtHotBuyAskOB
            //
            PRI_oTxtHotBuyAskOB.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            PRI_oTxtHotBuyAskOB.BackColor = System.Drawing.SystemColors.ControlLightLight;
            PRI_oTxtHotBuyAskOB.ContextMenu = PRI_oMnuDummy;
            PRI_oTxtHotBuyAskOB.Location = new System.Drawing.Point(164, 203);
            PRI_oTxtHotBuyAskOB.Name = "PRI_oTxtHotBuyAskOB";
            PRI_oTxtHotBuyAskOB.ReadOnly = true;
            PRI_oTxtHotBuyAskOB.Size = new System.Drawing.Size(176, 20);
            PRI_oTxtHotBuyAskOB.TabIndex = 17;
            PRI_oTxtHotBuyAskOB.KeyDown += new KeyEventHandler(TxtKeyDown);
            PRI_oTxtHotBuyAskOB.KeyUp += new KeyEventHandler(TxtKeyUp);
            PRI_oTxtHotBuyAskOB.Validating += new System.ComponentModel.CancelEventHandler(TxtValidating);
            //
            // PRI_oChkHotBuyMktOB
            //
            PRI_oChkHotBuyMktOB.AutoSize = true;
            PRI_oChkHotBuyMktOB.Checked = true;
            PRI_oChkHotBuyMktOB.CheckState = System.Windows.Forms.CheckState.Checked;
            PRI_oChkHotBuyMktOB.FlatStyle = System.Windows.Forms.FlatStyle.System;
            PRI_oChkHotBuyMktOB.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            PRI_oChkHotBuyMktOB.Location = new System.Drawing.Point(20, 91);
            PRI_oChkHotBuyMktOB.Name = "PRI_oChkHotBuyMktOB";
            PRI_oChkHotBuyMktOB.Size = new System.Drawing.Size(90, 21);
            PRI_oChkHotBuyMktOB.TabIndex = 6;
            PRI_oChkHotBuyMktOB.Text = "Buy Market";
            PRI_oChkHotBuyMktOB.CheckedChanged += new System.EventHandler(ChkCheckedChanged);
            PRI_oChkHotBuyMktOB.Click += new System.EventHandler(ChkKeysClicked);
            //
            // PRI_oTxtHotBuyMktOB
            //
            PRI_oTxtHotBuyMktOB.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            PRI_oTxtHotBuyMktOB.BackColor = System.Drawing.SystemColors.ControlLightLight;
            PRI_oTxtHotBuyMktOB.ContextMenu = PRI_oMnuDummy;
            PRI_oTxtHotBuyMktOB.Location = new System.Drawing.Point(164, 87);
            PRI_oTxtHotBuyMktOB.Name = "PRI_oTxtHotBuyMktOB";
            PRI_oTxtHotBuyMktOB.ReadOnly = true;
            PRI_oTxtHotBuyMktOB.Size = new System.Drawing.Size(176, 20);
            PRI_oTxtHotBuyMktOB.TabIndex = 7;
            PRI_oTxtHotBuyMktOB.KeyDown += new KeyEventHandler(TxtKeyDown);
            PRI_oTxtHotBuyMktOB.KeyUp += new KeyEventHandler(TxtKeyUp);
            PRI_oTxtHotBuyMktOB.Validating += new System.ComponentModel.CancelEventHandler(TxtValidating);
            //
            // PRI_oGpHotAO
            //
            PRI_oGpHotAO.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            PRI_oGpHotAO.Controls.Add(this.PRI_oTxtHotSHWO);
            PRI_oGpHotAO.Controls.Add(this.PRI_oChkAO);
            PRI_oGpHotAO.Controls.Add(this.PRI_oChkHotSHWO);
            PRI_oGpHotAO.Controls.Add(this.PRI_oChkHotPullOrder);
            PRI_oGpHotAO.Controls.Add(this.PRI_oTxtHotPullOrder);
            PRI_oGpHotAO.Location = new System.Drawing.Point(8, 6);
            PRI_oGpHotAO.Name = "PRI_oGpHotAO";
            PRI_oGpHotAO.Size = new System.Drawing.Size(350, 58);
            PRI_oGpHotAO.TabIndex = 0;
            PRI_oGpHotAO.TabStop = false;
            PRI_oGpHotAO.Text = "                                  ";
            //
            // PRI_oTxtHotSHWO
            //
            PRI_oTxtHotSHWO.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            PRI_oTxtHotSHWO.BackColor = System.Drawing.SystemColors.ControlLightLight;
            PRI_oTxtHotSHWO.ContextMenu = PRI_oMnuDummy;
            PRI_oTxtHotSHWO.Location = new System.Drawing.Point(164, 22);
            PRI_oTxtHotSHWO.Name = "PRI_oTxtHotSHWO";
            PRI_oTxtHotSHWO.ReadOnly = true;
            PRI_oTxtHotSHWO.Size = new System.Drawing.Size(176, 20);
            PRI_oTxtHotSHWO.TabIndex = 2;
            PRI_oTxtHotSHWO.KeyDown += new KeyEventHandler(TxtKeyDown);
            PRI_oTxtHotSHWO.KeyUp += new KeyEventHandler(TxtKeyUp);
            PRI_oTxtHotSHWO.Validating += new System.ComponentModel.CancelEventHandler(TxtValidating);
            //
            // PRI_oChkAO
            //
            PRI_oChkAO.AutoSize = true;
            PRI_oChkAO.FlatStyle = System.Windows.Forms.FlatStyle.System;
            PRI_oChkAO.ForeColor = System.Drawing.Color.Black;
            PRI_oChkAO.Location = new System.Drawing.Point(11, (-1));
            PRI_oChkAO.Name = "PRI_oChkAO";
            PRI_oChkAO.Size = new System.Drawing.Size(106, 21);
            PRI_oChkAO.TabIndex = 0;
            PRI_oChkAO.Text = "Recent Orders";
            PRI_oChkAO.Click += new System.EventHandler(ChkEnDisClicked);
            //
            // PRI_oChkHotSHWO
            //
            PRI_oChkHotSHWO.Checked = true;
            PRI_oChkHotSHWO.CheckState = System.Windows.Forms.CheckState.Checked;
            PRI_oChkHotSHWO.FlatStyle = System.Windows.Forms.FlatStyle.System;
            PRI_oChkHotSHWO.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            PRI_oChkHotSHWO.Location = new System.Drawing.Point(20, 21);
            PRI_oChkHotSHWO.Name = "PRI_oChkHotSHWO";
            PRI_oChkHotSHWO.Size = new System.Drawing.Size(136, 36);
            PRI_oChkHotSHWO.TabIndex = 1;
            PRI_oChkHotSHWO.Text = "Show/Hide Working Orders";
            PRI_oChkHotSHWO.CheckedChanged += new System.EventHandler(ChkCheckedChanged);
            PRI_oChkHotSHWO.Click += new System.EventHandler(ChkKeysClicked);
            //
            // PRI_oChkHotPullOrder
            //
            PRI_oChkHotPullOrder.Checked = true;
            PRI_oChkHotPullOrder.CheckState = System.Windows.Forms.CheckState.Checked;
            PRI_oChkHotPullOrder.FlatStyle = System.Windows.Forms.FlatStyle.System;
            PRI_oChkHotPullOrder.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            PRI_oChkHotPullOrder.Location = new System.Drawing.Point(20, (-14));
            PRI_oChkHotPullOrder.Name = "PRI_oChkHotPullOrder";
            PRI_oChkHotPullOrder.Size = new System.Drawing.Size(128, 16);
            PRI_oChkHotPullOrder.TabIndex = 0;
            PRI_oChkHotPullOrder.Text = "Pull Order";
            PRI_oChkHotPullOrder.Visible = false;
            PRI_oChkHotPullOrder.CheckedChanged += new System.EventHandler(ChkCheckedChanged);
            //
            // PRI_oTxtHotPullOrder
            //
            PRI_oTxtHotPullOrder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            PRI_oTxtHotPullOrder.ContextMenu = PRI_oMnuDummy;
            PRI_oTxtHotPullOrder.Location = new System.Drawing.Point(164, (-18));
            PRI_oTxtHotPullOrder.Name = "PRI_oTxtHotPullOrder";
            PRI_oTxtHotPullOrder.ReadOnly = true;
            PRI_oTxtHotPullOrder.Size = new System.Drawing.Size(176, 20);
            PRI_oTxtHotPullOrder.TabIndex = 1;
            PRI_oTxtHotPullOrder.Visible = false;
            PRI_oTxtHotPullOrder.KeyDown += new KeyEventHandler(TxtKeyDown);
            PRI_oTxtHotPullOrder.KeyUp += new KeyEventHandler(TxtKeyUp);
            PRI_oTxtHotPullOrder.Validating += new System.ComponentModel.CancelEventHandler(TxtValidating);
            //
            // PRI_oGpHotPA
            //
            PRI_oGpHotPA.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            PRI_oGpHotPA.Controls.Add(this.PRI_oChkHotSHFills);
            PRI_oGpHotPA.Controls.Add(this.PRI_oTxtHotSHFills);
            PRI_oGpHotPA.Controls.Add(this.PRI_oChkPA);
            PRI_oGpHotPA.Controls.Add(this.PRI_oChkHotExitPos);
            PRI_oGpHotPA.Controls.Add(this.PRI_oTxtHotExitPos);
            PRI_oGpHotPA.Location = new System.Drawing.Point(8, 68);
            PRI_oGpHotPA.Name = "PRI_oGpHotPA";
            PRI_oGpHotPA.Size = new System.Drawing.Size(350, 50);
            PRI_oGpHotPA.TabIndex = 1;
            PRI_oGpHotPA.TabStop = false;
            PRI_oGpHotPA.Text = "                        ";
            //
            // PRI_oChkHotSHFills
            //
            PRI_oChkHotSHFills.AutoSize = true;
            PRI_oChkHotSHFills.Checked = true;
            PRI_oChkHotSHFills.CheckState = System.Windows.Forms.CheckState.Checked;
            PRI_oChkHotSHFills.FlatStyle = System.Windows.Forms.FlatStyle.System;
            PRI_oChkHotSHFills.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            PRI_oChkHotSHFills.Location = new System.Drawing.Point(20, 21);
            PRI_oChkHotSHFills.Name = "PRI_oChkHotSHFills";
            PRI_oChkHotSHFills.Size = new System.Drawing.Size(107, 21);
            PRI_oChkHotSHFills.TabIndex = 1;
            PRI_oChkHotSHFills.Text = "Show/Hide Fills";
            PRI_oChkHotSHFills.CheckedChanged += new System.EventHandler(ChkCheckedChanged);
            PRI_oChkHotSHFills.Click += new System.EventHandler(ChkKeysClicked);
            //
            // PRI_oTxtHotSHFills
            //
            PRI_oTxtHotSHFills.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            PRI_oTxtHotSHFills.BackColor = System.Drawing.SystemColors.ControlLightLight;
            PRI_oTxtHotSHFills.ContextMenu = PRI_oMnuDummy;
            PRI_oTxtHotSHFills.Location = new System.Drawing.Point(164, 19);
            PRI_oTxtHotSHFills.Name = "PRI_oTxtHotSHFills";
            PRI_oTxtHotSHFills.ReadOnly = true;
            PRI_oTxtHotSHFills.Size = new System.Drawing.Size(176, 20);
            PRI_oTxtHotSHFills.TabIndex = 2;
            PRI_oTxtHotSHFills.KeyDown += new KeyEventHandler(TxtKeyDown);
            PRI_oTxtHotSHFills.KeyUp += new KeyEventHandler(TxtKeyUp);
            PRI_oTxtHotSHFills.Validating += new System.ComponentModel.CancelEventHandler(TxtValidating);
            //
            // PRI_oChkPA
            //
            PRI_oChkPA.AutoSize = true;
            PRI_oChkPA.FlatStyle = System.Windows.Forms.FlatStyle.System;
            PRI_oChkPA.ForeColor = System.Drawing.Color.Black;
            PRI_oChkPA.Location = new System.Drawing.Point(11, (-1));
            PRI_oChkPA.Name = "PRI_oChkPA";
            PRI_oChkPA.Size = new System.Drawing.Size(77, 21);
            PRI_oChkPA.TabIndex = 0;
            PRI_oChkPA.Text = "Positions";
            PRI_oChkPA.Click += new System.EventHandler(ChkEnDisClicked);
            //
            // PRI_oChkHotExitPos
            //
            PRI_oChkHotExitPos.Checked = true;
            PRI_oChkHotExitPos.CheckState = System.Windows.Forms.CheckState.Checked;
            PRI_oChkHotExitPos.FlatStyle = System.Windows.Forms.FlatStyle.System;
            PRI_oChkHotExitPos.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            PRI_oChkHotExitPos.Location = new System.Drawing.Point(20, (-20));
            PRI_oChkHotExitPos.Name = "PRI_oChkHotExitPos";
            PRI_oChkHotExitPos.Size = new System.Drawing.Size(128, 20);
            PRI_oChkHotExitPos.TabIndex = 0;
            PRI_oChkHotExitPos.Text = "Exit Position";
            PRI_oChkHotExitPos.Visible = false;
            PRI_oChkHotExitPos.CheckedChanged += new System.EventHandler(ChkCheckedChanged);
            //
            // PRI_oTxtHotExitPos
            //
            PRI_oTxtHotExitPos.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            PRI_oTxtHotExitPos.ContextMenu = PRI_oMnuDummy;
            PRI_oTxtHotExitPos.Location = new System.Drawing.Point(164, (-24));
            PRI_oTxtHotExitPos.Name = "PRI_oTxtHotExitPos";
            PRI_oTxtHotExitPos.ReadOnly = true;
            PRI_oTxtHotExitPos.Size = new System.Drawing.Size(176, 20);
            PRI_oTxtHotExitPos.TabIndex = 1;
            PRI_oTxtHotExitPos.Visible = false;
            PRI_oTxtHotExitPos.KeyDown += new KeyEventHandler(TxtKeyDown);
            PRI_oTxtHotExitPos.KeyUp += new KeyEventHandler(TxtKeyUp);
            PRI_oTxtHotExitPos.Validating += new System.ComponentModel.CancelEventHandler(TxtValidating);
            //
            // PRI_oGpHotQB
            //
            PRI_oGpHotQB.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            PRI_oGpHotQB.Controls.Add(this.PRI_oChkHotInsertLabel);
            PRI_oGpHotQB.Controls.Add(this.PRI_oChkQB);
            PRI_oGpHotQB.Controls.Add(this.PRI_oTxtHotInsertLabel);
            PRI_oGpHotQB.Controls.Add(this.PRI_oChkHotDeleteRow);
            PRI_oGpHotQB.Controls.Add(this.PRI_oTxtHotDeleteRow);
            PRI_oGpHotQB.Controls.Add(this.PRI_oChkHotInsertRow);
            PRI_oGpHotQB.Controls.Add(this.PRI_oTxtHotInsertRow);
            PRI_oGpHotQB.Controls.Add(this.PRI_oChkHotSellMkt);
            PRI_oGpHotQB.Controls.Add(this.PRI_oTxtHotSellMkt);
            PRI_oGpHotQB.Controls.Add(this.PRI_oChkHotBuyMkt);
            PRI_oGpHotQB.Controls.Add(this.PRI_oTxtHotBuyMkt);
            PRI_oGpHotQB.Controls.Add(this.PRI_oChkHotSellLim);
            PRI_oGpHotQB.Controls.Add(this.PRI_oTxtHotSellLim);
            PRI_oGpHotQB.Controls.Add(this.PRI_oChkHotCancelWOAndExit);
            PRI_oGpHotQB.Controls.Add(this.PRI_oTxtHotCancelWOAndExit);
            PRI_oGpHotQB.Controls.Add(this.PRI_oChkHotCancelWO);
            PRI_oGpHotQB.Controls.Add(this.PRI_oTxtHotCancelWO);
            PRI_oGpHotQB.Controls.Add(this.PRI_oChkHotBuyLim);
            PRI_oGpHotQB.Controls.Add(this.PRI_oTxtHotBuyLim);
            PRI_oGpHotQB.Location = new System.Drawing.Point(8, 122);
            PRI_oGpHotQB.Name = "PRI_oGpHotQB";
            PRI_oGpHotQB.Size = new System.Drawing.Size(350, 168);
            PRI_oGpHotQB.TabIndex = 2;
            PRI_oGpHotQB.TabStop = false;
            PRI_oGpHotQB.Text = "                              ";
            //
            // PRI_oChkHotInsertLabel
            //
            PRI_oChkHotInsertLabel.Checked = true;
            PRI_oChkHotInsertLabel.CheckState = System.Windows.Forms.CheckState.Checked;
            PRI_oChkHotInsertLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            PRI_oChkHotInsertLabel.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            PRI_oChkHotInsertLabel.Location = new System.Drawing.Point(20, (-42));
            PRI_oChkHotInsertLabel.Name = "PRI_oChkHotInsertLabel";
            PRI_oChkHotInsertLabel.Size = new System.Drawing.Size(128, 42);
            PRI_oChkHotInsertLabel.TabIndex = 2;
            PRI_oChkHotInsertLabel.Text = "Insert Label";
            PRI_oChkHotInsertLabel.Visible = false;
            PRI_oChkHotInsertLabel.CheckedChanged += new System.EventHandler(ChkCheckedChanged);
            //
            // PRI_oChkQB
            //
            PRI_oChkQB.AutoSize = true;
            PRI_oChkQB.FlatStyle = System.Windows.Forms.FlatStyle.System;
            PRI_oChkQB.ForeColor = System.Drawing.Color.Black;
            PRI_oChkQB.Location = new System.Drawing.Point(11, (-1));
            PRI_oChkQB.Name = "PRI_oChkQB";
            PRI_oChkQB.Size = new System.Drawing.Size(96, 21);
            PRI_oChkQB.TabIndex = 0;
            PRI_oChkQB.Text = "Quote Board";
            PRI_oChkQB.Click += new System.EventHandler(ChkEnDisClicked);
            //
            // PRI_oTxtHotInsertLabel
            //
            PRI_oTxtHotInsertLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            PRI_oTxtHotInsertLabel.ContextMenu = PRI_oMnuDummy;
            PRI_oTxtHotInsertLabel.Location = new System.Drawing.Point(164, (-44));
            PRI_oTxtHotInsertLabel.Name = "PRI_oTxtHotInsertLabel";
            PRI_oTxtHotInsertLabel.ReadOnly = true;
            PRI_oTxtHotInsertLabel.Size = new System.Drawing.Size(176, 20);
            PRI_oTxtHotInsertLabel.TabIndex = 3;
            PRI_oTxtHotInsertLabel.Visible = false;
            PRI_oTxtHotInsertLabel.KeyDown += new KeyEventHandler(TxtKeyDown);
            PRI_oTxtHotInsertLabel.KeyUp += new KeyEventHandler(TxtKeyUp);
            PRI_oTxtHotInsertLabel.Validating += new System.ComponentModel.CancelEventHandler(TxtValidating);
            //
            // PRI_oChkHotDeleteRow
            //
            PRI_oChkHotDeleteRow.Checked = true;
            PRI_oChkHotDeleteRow.CheckState = System.Windows.Forms.CheckState.Checked;
            PRI_oChkHotDeleteRow.FlatStyle = System.Windows.Forms.FlatStyle.System;
            PRI_oChkHotDeleteRow.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            PRI_oChkHotDeleteRow.Location = new System.Drawing.Point(20, (-20));
            PRI_oChkHotDeleteRow.Name = "PRI_oChkHotDeleteRow";
            PRI_oChkHotDeleteRow.Size = new System.Drawing.Size(128, 20);
            PRI_oChkHotDeleteRow.TabIndex = 4;
            PRI_oChkHotDeleteRow.Text = "Delete Row";
            PRI_oChkHotDeleteRow.Visible = false;
            PRI_oChkHotDeleteRow.CheckedChanged += new System.EventHandler(ChkCheckedChanged);
            //
            // PRI_oTxtHotDeleteRow
            //
            PRI_oTxtHotDeleteRow.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            PRI_oTxtHotDeleteRow.ContextMenu = PRI_oMnuDummy;
            PRI_oTxtHotDeleteRow.Location = new System.Drawing.Point(164, (-24));
            PRI_oTxtHotDeleteRow.Name = "PRI_oTxtHotDeleteRow";
            PRI_oTxtHotDeleteRow.ReadOnly = true;
            PRI_oTxtHotDeleteRow.Size = new System.Drawing.Size(176, 20);
            PRI_oTxtHotDeleteRow.TabIndex = 5;
            PRI_oTxtHotDeleteRow.Visible = false;
            PRI_oTxtHotDeleteRow.KeyDown += new KeyEventHandler(TxtKeyDown);
            PRI_oTxtHotDeleteRow.KeyUp += new KeyEventHandler(TxtKeyUp);
            PRI_oTxtHotDeleteRow.Validating += new System.ComponentModel.CancelEventHandler(TxtValidating);
            //
            // PRI_oChkHotInsertRow
            //
            PRI_oChkHotInsertRow.Checked = true;
            PRI_oChkHotInsertRow.CheckState = System.Windows.Forms.CheckState.Checked;
            PRI_oChkHotInsertRow.FlatStyle = System.Windows.Forms.FlatStyle.System;
            PRI_oChkHotInsertRow.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            PRI_oChkHotInsertRow.Location = new System.Drawing.Point(20, (-64));
            PRI_oChkHotInsertRow.Name = "PRI_oChkHotInsertRow";
            PRI_oChkHotInsertRow.Size = new System.Drawing.Size(128, 64);
            PRI_oChkHotInsertRow.TabIndex = 0;
            PRI_oChkHotInsertRow.Text = "Insert Row";
            PRI_oChkHotInsertRow.Visible = false;
            PRI_oChkHotInsertRow.CheckedChanged += new System.EventHandler(ChkCheckedChanged);
            //
            // PRI_oTxtHotInsertRow
            //
            PRI_oTxtHotInsertRow.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            PRI_oTxtHotInsertRow.ContextMenu = PRI_oMnuDummy;
            PRI_oTxtHotInsertRow.Location = new System.Drawing.Point(164, (-68));
            PRI_oTxtHotInsertRow.Name = "PRI_oTxtHotInsertRow";
            PRI_oTxtHotInsertRow.ReadOnly = true;
            PRI_oTxtHotInsertRow.Size = new System.Drawing.Size(176, 20);
            PRI_oTxtHotInsertRow.TabIndex = 1;
            PRI_oTxtHotInsertRow.Visible = false;
            PRI_oTxtHotInsertRow.KeyDown += new KeyEventHandler(TxtKeyDown);
            PRI_oTxtHotInsertRow.KeyUp += new KeyEventHandler(TxtKeyUp);
            PRI_oTxtHotInsertRow.Validating += new System.ComponentModel.CancelEventHandler(TxtValidating);
            //
            // PRI_oChkHotSellMkt
            //
            PRI_oChkHotSellMkt.AutoSize = true;
            PRI_oChkHotSellMkt.Checked = true;
            PRI_oChkHotSellMkt.CheckState = System.Windows.Forms.CheckState.Checked;
            PRI_oChkHotSellMkt.FlatStyle = System.Windows.Forms.FlatStyle.System;
            PRI_oChkHotSellMkt.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            PRI_oChkHotSellMkt.Location = new System.Drawing.Point(20, 94);
            PRI_oChkHotSellMkt.Name = "PRI_oChkHotSellMkt";
            PRI_oChkHotSellMkt.Size = new System.Drawing.Size(87, 21);
            PRI_oChkHotSellMkt.TabIndex = 7;
            PRI_oChkHotSellMkt.Text = "Sell Market";
            PRI_oChkHotSellMkt.CheckedChanged += new System.EventHandler(ChkCheckedChanged);
            PRI_oChkHotSellMkt.Click += new System.EventHandler(ChkKeysClicked);
            //
            // PRI_oTxtHotSellMkt
            //
            PRI_oTxtHotSellMkt.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            PRI_oTxtHotSellMkt.BackColor = System.Drawing.SystemColors.ControlLightLight;
            PRI_oTxtHotSellMkt.ContextMenu = PRI_oMnuDummy;
            PRI_oTxtHotSellMkt.Location = new System.Drawing.Point(164, 90);
            PRI_oTxtHotSellMkt.Name = "PRI_oTxtHotSellMkt";
            PRI_oTxtHotSellMkt.ReadOnly = true;
            PRI_oTxtHotSellMkt.Size = new System.Drawing.Size(176, 20);
            PRI_oTxtHotSellMkt.TabIndex = 8;
            PRI_oTxtHotSellMkt.KeyDown += new KeyEventHandler(TxtKeyDown);
            PRI_oTxtHotSellMkt.KeyUp += new KeyEventHandler(TxtKeyUp);
            PRI_oTxtHotSellMkt.Validating += new System.ComponentModel.CancelEventHandler(TxtValidating);
            //
            // PRI_oChkHotBuyMkt
            //
            PRI_oChkHotBuyMkt.AutoSize = true;
            PRI_oChkHotBuyMkt.Checked = true;
            PRI_oChkHotBuyMkt.CheckState = System.Windows.Forms.CheckState.Checked;
            PRI_oChkHotBuyMkt.FlatStyle = System.Windows.Forms.FlatStyle.System;
            PRI_oChkHotBuyMkt.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            PRI_oChkHotBuyMkt.Location = new System.Drawing.Point(20, 70);
            PRI_oChkHotBuyMkt.Name = "PRI_oChkHotBuyMkt";
            PRI_oChkHotBuyMkt.Size = new System.Drawing.Size(90, 21);
            PRI_oChkHotBuyMkt.TabIndex = 5;
            PRI_oChkHotBuyMkt.Text = "Buy Market";
            PRI_oChkHotBuyMkt.CheckedChanged += new System.EventHandler(ChkCheckedChanged);
            PRI_oChkHotBuyMkt.Click += new System.EventHandler(ChkKeysClicked);
            //
            // PRI_oTxtHotBuyMkt
            //
            PRI_oTxtHotBuyMkt.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            PRI_oTxtHotBuyMkt.BackColor = System.Drawing.SystemColors.ControlLightLight;
            PRI_oTxtHotBuyMkt.ContextMenu = PRI_oMnuDummy;
            PRI_oTxtHotBuyMkt.Location = new System.Drawing.Point(164, 66);
            PRI_oTxtHotBuyMkt.Name = "PRI_oTxtHotBuyMkt";
            PRI_oTxtHotBuyMkt.ReadOnly = true;
            PRI_oTxtHotBuyMkt.Size = new System.Drawing.Size(176, 20);
            PRI_oTxtHotBuyMkt.TabIndex = 6;
            PRI_oTxtHotBuyMkt.KeyDown += new KeyEventHandler(TxtKeyDown);
            PRI_oTxtHotBuyMkt.KeyUp += new KeyEventHandler(TxtKeyUp);
            PRI_oTxtHotBuyMkt.Validating += new System.ComponentModel.CancelEventHandler(TxtValidating);
            //
            // PRI_oChkHotSellLim
            //
            PRI_oChkHotSellLim.AutoSize = true;
            PRI_oChkHotSellLim.Checked = true;
            PRI_oChkHotSellLim.CheckState = System.Windows.Forms.CheckState.Checked;
            PRI_oChkHotSellLim.FlatStyle = System.Windows.Forms.FlatStyle.System;
            PRI_oChkHotSellLim.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            PRI_oChkHotSellLim.Location = new System.Drawing.Point(20, 142);
            PRI_oChkHotSellLim.Name = "PRI_oChkHotSellLim";
            PRI_oChkHotSellLim.Size = new System.Drawing.Size(76, 21);
            PRI_oChkHotSellLim.TabIndex = 11;
            PRI_oChkHotSellLim.Text = "Sell Limit";
            PRI_oChkHotSellLim.CheckedChanged += new System.EventHandler(ChkCheckedChanged);
            PRI_oChkHotSellLim.Click += new System.EventHandler(ChkKeysClicked);
            //
            // PRI_oTxtHotSellLim
            //
            PRI_oTxtHotSellLim.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            PRI_oTxtHotSellLim.BackColor = System.Drawing.SystemColors.ControlLightLight;
            PRI_oTxtHotSellLim.ContextMenu = PRI_oMnuDummy;
            PRI_oTxtHotSellLim.Location = new System.Drawing.Point(164, 138);
            PRI_oTxtHotSellLim.Name = "PRI_oTxtHotSellLim";
            PRI_oTxtHotSellLim.ReadOnly = true;
            PRI_oTxtHotSellLim.Size = new System.Drawing.Size(176, 20);
            PRI_oTxtHotSellLim.TabIndex = 12;
            PRI_oTxtHotSellLim.KeyDown += new KeyEventHandler(TxtKeyDown);
            PRI_oTxtHotSellLim.KeyUp += new KeyEventHandler(TxtKeyUp);
            PRI_oTxtHotSellLim.Validating += new System.ComponentModel.CancelEventHandler(TxtValidating);
            //
            // PRI_oChkHotCancelWOAndExit
            //
            PRI_oChkHotCancelWOAndExit.AutoSize = true;
            PRI_oChkHotCancelWOAndExit.Checked = true;
            PRI_oChkHotCancelWOAndExit.CheckState = System.Windows.Forms.CheckState.Checked;
            PRI_oChkHotCancelWOAndExit.FlatStyle = System.Windows.Forms.FlatStyle.System;
            PRI_oChkHotCancelWOAndExit.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            PRI_oChkHotCancelWOAndExit.Location = new System.Drawing.Point(20, 46);
            PRI_oChkHotCancelWOAndExit.Name = "PRI_oChkHotCancelWOAndExit";
            PRI_oChkHotCancelWOAndExit.Size = new System.Drawing.Size(140, 21);
            PRI_oChkHotCancelWOAndExit.TabIndex = 3;
            PRI_oChkHotCancelWOAndExit.Text = "Cancel All && Flatten All";
            PRI_oChkHotCancelWOAndExit.CheckedChanged += new System.EventHandler(ChkCheckedChanged);
            PRI_oChkHotCancelWOAndExit.Click += new System.EventHandler(ChkKeysClicked);
            //
            // PRI_oTxtHotCancelWOAndExit
            //
            PRI_oTxtHotCancelWOAndExit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            PRI_oTxtHotCancelWOAndExit.BackColor = System.Drawing.SystemColors.ControlLightLight;
            PRI_oTxtHotCancelWOAndExit.ContextMenu = PRI_oMnuDummy;
            PRI_oTxtHotCancelWOAndExit.Location = new System.Drawing.Point(164, 42);
            PRI_oTxtHotCancelWOAndExit.Name = "PRI_oTxtHotCancelWOAndExit";
            PRI_oTxtHotCancelWOAndExit.ReadOnly = true;
            PRI_oTxtHotCancelWOAndExit.Size = new System.Drawing.Size(176, 20);
            PRI_oTxtHotCancelWOAndExit.TabIndex = 4;
            PRI_oTxtHotCancelWOAndExit.KeyDown += new KeyEventHandler(TxtKeyDown);
        }
    }
}
