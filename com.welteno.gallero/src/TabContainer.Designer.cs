using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace com.welteno.gallero
{
    partial class TabContainer
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private ContextMenu PRI_oMnuTab;
        private MenuItemEx PRI_oMnuDuplicate;
        private MenuItemEx PRI_oMnuClose;
        private MenuItemEx PRI_oMnuNew;
        private MenuItemEx PRI_oMnuSep18;
        private MenuItemEx PRI_oMnuSep19;
        private MenuItemEx PRI_oMnuCloseOther;
        private Panel PRI_oPnlTabContainer;
        private PanelWithBorder PRI_oPnlWindow;
        private Button PRI_oBnAdd;
        private Button PRI_oBnRemove;
        private XPTabControl PRI_oTbContainer;
        private TabPageEx PRI_oTbPage;
        private ToolTip PRI_oTpTool;
        private ToolTip PRI_oTbTab;
        private IContainer components;
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TabContainer));
            this.PRI_oTbContainer = new XPTabControl();
            this.PRI_oTbPage = new TabPageEx();
            this.PRI_oPnlTabContainer = new System.Windows.Forms.Panel();
            this.PRI_oBnRemove = new System.Windows.Forms.Button();
            this.PRI_oBnAdd = new System.Windows.Forms.Button();
            this.PRI_oPnlWindow = new PanelWithBorder();
            this.PRI_oMnuTab = new System.Windows.Forms.ContextMenu();
            this.PRI_oMnuNew = new MenuItemEx();
            this.PRI_oMnuSep18 = new MenuItemEx();
            this.PRI_oMnuDuplicate = new MenuItemEx();
            this.PRI_oMnuSep19 = new MenuItemEx();
            this.PRI_oMnuClose = new MenuItemEx();
            this.PRI_oMnuCloseOther = new MenuItemEx();
            this.PRI_oTpTool = new System.Windows.Forms.ToolTip(this.components);
            this.PRI_oTbTab = new System.Windows.Forms.ToolTip(this.components);
            this.PRI_oPnlTop.SuspendLayout();
            this.PRI_oPnlToolbar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpINT)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpBRD)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpRMS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpDiv)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpHIS)).BeginInit();
            this.PRI_oTbContainer.SuspendLayout();
            this.PRI_oPnlTabContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // PRI_oTbSettings
            // 
            this.PRI_oTbSettings.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oTbSettings.Size = new System.Drawing.Size(430, 34);
            // 
            // PRI_oImTbButtons
            // 
            this.PRI_oImTbButtons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("PRI_oImTbButtons.ImageStream")));
            this.PRI_oImTbButtons.Images.SetKeyName(0, "");
            this.PRI_oImTbButtons.Images.SetKeyName(1, "");
            this.PRI_oImTbButtons.Images.SetKeyName(2, "");
            this.PRI_oImTbButtons.Images.SetKeyName(3, "");
            this.PRI_oImTbButtons.Images.SetKeyName(4, "");
            this.PRI_oImTbButtons.Images.SetKeyName(5, "");
            this.PRI_oImTbButtons.Images.SetKeyName(6, "");
            // 
            // PRI_oPnlTop
            // 
            this.PRI_oPnlTop.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oPnlTop.Size = new System.Drawing.Size(586, 40);
            // 
            // PRI_oPnlToolbar
            // 
            this.PRI_oPnlToolbar.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oPnlToolbar.Size = new System.Drawing.Size(260, 40);
            // 
            // PRI_oPnlHeader
            // 
            this.PRI_oPnlHeader.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            // 
            // PRI_oSbMain
            // 
            this.PRI_oSbMain.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.PRI_oSbMain.Location = new System.Drawing.Point(0, 452);
            this.PRI_oSbMain.Size = new System.Drawing.Size(586, 22);
            this.PRI_oSbMain.Visible = false;
            // 
            // PRI_oSbpText
            // 
            this.PRI_oSbpText.Width = 352;
            // 
            // PRI_oTbContainer
            // 
            this.PRI_oTbContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.PRI_oTbContainer.Controls.Add(this.PRI_oTbPage);
            this.PRI_oTbContainer.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PRI_oTbContainer.ItemSize = new System.Drawing.Size(160, 22);
            this.PRI_oTbContainer.Location = new Point(0, 0);
            this.PRI_oTbContainer.Name = "PRI_oTbContainer";
            this.PRI_oTbContainer.SelectedIndex = 0;
            this.PRI_oTbContainer.Size = new System.Drawing.Size(592, 30);
            this.PRI_oTbContainer.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.PRI_oTbContainer.TabIndex = 0;
            this.PRI_oTbContainer.SelectedIndexChanged += new System.EventHandler(this.TbSelectedIndexChanged);
            this.PRI_oTbContainer.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Tb_MouseDown);
            this.PRI_oTbContainer.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Tb_MouseUp);
            // 
            // PRI_oTbPage
            // 
            this.PRI_oTbPage.Location = new System.Drawing.Point(4, 26);
            this.PRI_oTbPage.Name = "PRI_oTbPage";
            this.PRI_oTbPage.Size = new System.Drawing.Size(584, 0);
            this.PRI_oTbPage.TabIndex = 0;
            this.PRI_oTbPage.Text = "Order Book";
            // 
            // PRI_oPnlTabContainer
            // 
            this.PRI_oPnlTabContainer.BackColor = System.Drawing.SystemColors.Control;
            this.PRI_oPnlTabContainer.Controls.Add(this.PRI_oBnRemove);
            this.PRI_oPnlTabContainer.Controls.Add(this.PRI_oBnAdd);
            this.PRI_oPnlTabContainer.Controls.Add(this.PRI_oTbContainer);
            this.PRI_oPnlTabContainer.Dock = System.Windows.Forms.DockStyle.Top;
            this.PRI_oPnlTabContainer.Location = new System.Drawing.Point(0, 40);
            this.PRI_oPnlTabContainer.Name = "PRI_oPnlTabContainer";
            this.PRI_oPnlTabContainer.Size = new System.Drawing.Size(586, 26);
            this.PRI_oPnlTabContainer.TabIndex = 4;
            this.PRI_oPnlTabContainer.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PnlTabMouseDown);
            // 
            // PRI_oBnRemove
            // 
            this.PRI_oBnRemove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.PRI_oBnRemove.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.PRI_oBnRemove.Location = new System.Drawing.Point(566, 2);
            this.PRI_oBnRemove.Name = "PRI_oBnRemove";
            this.PRI_oBnRemove.Size = new System.Drawing.Size(20, 20);
            this.PRI_oBnRemove.TabIndex = 5;
            this.PRI_oBnRemove.Text = "x";
            this.PRI_oTbTab.SetToolTip(this.PRI_oBnRemove, "Close tab");
            this.PRI_oBnRemove.Click += new System.EventHandler(this.BnRemoveClick);
            // 
            // PRI_oBnAdd
            // 
            this.PRI_oBnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.PRI_oBnAdd.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.PRI_oBnAdd.Location = new System.Drawing.Point(546, 2);
            this.PRI_oBnAdd.Name = "PRI_oBnAdd";
            this.PRI_oBnAdd.Size = new System.Drawing.Size(20, 20);
            this.PRI_oBnAdd.TabIndex = 3;
            this.PRI_oBnAdd.Text = "+";
            this.PRI_oTbTab.SetToolTip(this.PRI_oBnAdd, "New tab");
            this.PRI_oBnAdd.Click += new System.EventHandler(this.BnAddClick);
            // 
            // PRI_oPnlWindow
            // 
            this.PRI_oPnlWindow.Angle = 90;
            this.PRI_oPnlWindow.BackColor = System.Drawing.Color.Black;
            this.PRI_oPnlWindow.BellShape = false;
            this.PRI_oPnlWindow.BorderColor = System.Drawing.Color.Empty;
            this.PRI_oPnlWindow.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PRI_oPnlWindow.GradientColor1 = System.Drawing.Color.Empty;
            this.PRI_oPnlWindow.GradientColor2 = System.Drawing.Color.Empty;
            this.PRI_oPnlWindow.Location = new Point(0, 66);
            this.PRI_oPnlWindow.ManualRepaint = false;
            this.PRI_oPnlWindow.Name = "PRI_oPnlWindow";
            this.PRI_oPnlWindow.Size = new Size(586, 386);
            this.PRI_oPnlWindow.TabIndex = 82;
            this.PRI_oPnlWindow.VisibleChanged += new System.EventHandler(this.PnlWindowVisibleChanged);
            // 
            // PRI_oMnuTab
            // 
            this.PRI_oMnuTab.MenuItems.AddRange(new MenuItem[] {
            this.PRI_oMnuNew,
            this.PRI_oMnuSep18,
            this.PRI_oMnuDuplicate,
            this.PRI_oMnuSep19,
            this.PRI_oMnuClose,
            this.PRI_oMnuCloseOther});
            // 
            // PRI_oMnuNew
            // 
            this.PRI_oMnuNew.Index = 0;
            this.PRI_oMnuNew.Shortcut = Shortcut.CtrlT;
            this.PRI_oMnuNew.Text = "New tab";
            this.PRI_oMnuNew.Click += new System.EventHandler(this.BnAddClick);
            // 
            // PRI_oMnuSep18
            // 
            this.PRI_oMnuSep18.Index = 1;
            this.PRI_oMnuSep18.Text = "-";
            // 
            // PRI_oMnuDuplicate
            // 
            this.PRI_oMnuDuplicate.Index = 2;
            this.PRI_oMnuDuplicate.Shortcut = Shortcut.CtrlD;
            this.PRI_oMnuDuplicate.Text = "Clone tab";
            this.PRI_oMnuDuplicate.Click += new System.EventHandler(this.MnuDuplicateClick);
            // 
            // PRI_oMnuSep19
            // 
            this.PRI_oMnuSep19.Index = 3;
            this.PRI_oMnuSep19.Text = "-";
            // 
            // PRI_oMnuClose
            // 
            this.PRI_oMnuClose.Index = 4;
            this.PRI_oMnuClose.Shortcut = Shortcut.CtrlF4;
            this.PRI_oMnuClose.Text = "Close tab";
            this.PRI_oMnuClose.Click += new System.EventHandler(this.BnCloseTabClick);
            // 
            // PRI_oMnuCloseOther
            // 
            this.PRI_oMnuCloseOther.Index = 5;
            this.PRI_oMnuCloseOther.Shortcut = Shortcut.CtrlShiftF4;
            this.PRI_oMnuCloseOther.Text = "Close other tabs";
            this.PRI_oMnuCloseOther.Click += new System.EventHandler(this.MnuCloseOtherClick);
            // 
            // PRI_oTbTab
            // 
            this.PRI_oTbTab.ShowAlways = true;
            // 
            // TabContainer
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(586, 496);
            this.Controls.Add(this.PRI_oPnlWindow);
            this.Controls.Add(this.PRI_oPnlTabContainer);
            this.ForeColor = System.Drawing.Color.Black;
            this.Header = true;
            this.Name = "TabContainer";
            this.Activated += new System.EventHandler(this.FrmActivated);
            this.Load += new System.EventHandler(this.FrmLoad);
            this.SizeChanged += new System.EventHandler(this.FrmSizeChanged);
            this.Controls.SetChildIndex(this.PRI_oLblTPBR, 0);
            this.Controls.SetChildIndex(this.PRI_oLblPBO, 0);
            this.Controls.SetChildIndex(this.PRI_oPnlTop, 0);
            this.Controls.SetChildIndex(this.PRI_oSbMain, 0);
            this.Controls.SetChildIndex(this.PRI_oPnlTabContainer, 0);
            this.Controls.SetChildIndex(this.PRI_oPnlWindow, 0);
            this.PRI_oPnlTop.ResumeLayout(false);
            this.PRI_oPnlToolbar.ResumeLayout(false);
            this.PRI_oPnlToolbar.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpINT)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpBRD)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpRMS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpText)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpDiv)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpHIS)).EndInit();
            this.PRI_oTbContainer.ResumeLayout(false);
            this.PRI_oPnlTabContainer.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
