/*
 * Partial class of the recent-orders form that handles language switching, icon loading and
 * splitter sizing. OnSelectLanguage localizes two context menus before the base form's own
 * localization. LoadIcons fills the image lists from embedded resources and then uses fixed list
 * indices to put images on menu items, so the order in which images are added matters.
 * RepositionSplitter sets the top grid panel's height from stored percentages, with a 100-pixel
 * floor. Every method logs exceptions instead of throwing them.
 */
namespace com.welteno.gallero {
  using System;
  using System.Drawing;
  using System.Resources;
  using System.Windows.Forms;
  using Xceed.Grid;
  using Xceed.Grid.Editors;
  // using them to reduce code
  using com.prideren.omne.ose;
  public partial class ActualOrders: SavableForm, RqCb, INotification, IMissNotification, ISavable, IUpdateSettings, ISplitterResizable, IGridColumnResizable, IFilter {
    protected override void OnSelectLanguage() {
      try {
        // Both order menus are localized here because the base localization is called only
        // afterwards.
        Phoenix.LocalizeControl(PRI_oMnuOrder);
        Phoenix.LocalizeControl(PRI_oMnuOrder2);
        base.OnSelectLanguage();
      }catch(Exception e) {
        AppMain.PUB_oCommonFuns.addToLog(e);
      }
    }
    protected override void LoadIcons() {
      try {
        // Clearing both lists first means repeated calls rebuild them rather than append duplicate
        // images.
        PRI_oIm.Images.Clear();
        PRI_oImFilter.Images.Clear();
        // The add order fixes the indices used below: 0 new pull button, 1 grey pull button, 2
        // modify, 3 modify disabled.
        PRI_oIm.Images.Add(new System.Drawing.Icon(AppMain.PUB_oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Resources.pullbutton_new.ico")));
        PRI_oIm.Images.Add(new System.Drawing.Icon(AppMain.PUB_oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Resources.pullbutton_grey.ico")));
        PRI_oIm.Images.Add(new System.Drawing.Icon(AppMain.PUB_oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Resources.samplemodifyfinal.ico")));
        PRI_oIm.Images.Add(new System.Drawing.Icon(AppMain.PUB_oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Resources.samplemodifydisabledfinal.ico")));
        // In the filter list, index 0 is the off icon and index 1 is the on icon.
        PRI_oImFilter.Images.Add(new System.Drawing.Icon(AppMain.PUB_oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Resources.filter_off.ico")));
        PRI_oImFilter.Images.Add(new System.Drawing.Icon(AppMain.PUB_oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Resources.filter_on.ico")));
        PRI_oPnlHeader.BackgroundImage = new System.Drawing.Bitmap(AppMain.PUB_oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Images.Header.Header_Recent_Orders.png"));
        base.LoadIcons();
        // These toolbar images are added after the base call, so their indices follow whatever the
        // base places in this list.
        PRI_oImTbButtons.Images.Add(new System.Drawing.Icon(AppMain.PUB_oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Resources.fetch_all.ico")));
        PRI_oImTbButtons.Images.Add(new System.Drawing.Icon(AppMain.PUB_oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Resources.tabbed.ico")));
        PRI_oImTbButtons.Images.Add(new System.Drawing.Icon(AppMain.PUB_oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Resources.untabbed.ico")));
        try {
          MainFrame.SetMenuIcon("Charts",
            new System.Windows.Forms.ToolStripMenuItem[] {
              PRI_oMnuTimeBar
            });
          MainFrame.SetMenuIcon("Filter",
            new System.Windows.Forms.ToolStripMenuItem[] {
              PRI_oMnuFilter
            });
          MainFrame.SetMenuIcon("Positions",
            new System.Windows.Forms.ToolStripMenuItem[] {
              PRI_oMnuViewPos
            });
          MainFrame.SetMenuIcon("Market Data Trade History",
           new System.Windows.Forms.ToolStripMenuItem[] {
             PRI_oMnuMktHistory
            });
          MainFrame.SetMenuIcon("Order Book",
            new System.Windows.Forms.ToolStripMenuItem[] {
              PRI_oMnuShowOrderBook
            });

          MainFrame.SetMenuIcon("Quote Board",
            new System.Windows.Forms.ToolStripMenuItem[] {
              PRI_oMnuQB,
              PRI_oMnuQuoteBoard2
            });

          MainFrame.SetMenuIcon("Order History",
            new System.Windows.Forms.ToolStripMenuItem[] {
              PRI_oMnuAOOH2,
              PRI_oMnuAOOH
            });


          MainFrame.SetMenuIcon("Recent Orders",
            new System.Windows.Forms.ToolStripMenuItem[] {
              PRI_oMnuRecentOrders,
              PRI_oMnuRecentOrders2
            });
          // A user type equal to "3" gets the "Trader Dashboard" icon on this menu item; any other
          // value gets "IB Dashboard".
          if (AppMain.PUB_oLoginDetails.sUserType == "3") {
            MainFrame.SetMenuIcon("Trader Dashboard",
              new System.Windows.Forms.ToolStripMenuItem[] {
                PRI_oMnuIBDash
              });
          }else {
            MainFrame.SetMenuIcon("IB Dashboard",
              new System.Windows.Forms.ToolStripMenuItem[] {
                PRI_oMnuIBDash
              });
          }
          // Images[0] and Images[2] rely on the add order above and fail if fewer images were
          // loaded.
          PRI_oMnuCancelOrder.Image = PRI_oIm.Images[0];
          PRI_oMnuCancelOrder2.Image = PRI_oIm.Images[0];
          PRI_oMnuModifyOrder.Image = PRI_oIm.Images[2];
        }catch(Exception e) {
          AppMain.PUB_oCommonFuns.addToLog(e);
        }
      }catch(Exception e) {
        AppMain.PUB_oCommonFuns.addToLog(e);
      }
    }
    public override void RepositionSplitter() {
      try {
        // The space left for the two grids is the client height minus the header and the two
        // control panels.
        int iTotHeight = this.ClientRectangle.Height - PRI_oPnlHeader.Height - PRI_oPnlWOControl.Height - PRI_oPnlCOControl.Height;
        int i1 = (int)(iTotHeight * PRI_fGrid1HeightPc);
        int i2 = (int)(iTotHeight * PRI_fGrid2HeightPc);
        // If the second grid would be under 100 pixels, the first grid gives up space. For
        // example, a total of 500 with 0.85/0.15 gives i1=425 and i2=75, so i1 becomes 400.
        if (i2 < 100) {
          i1 = iTotHeight - 100;
        }
        // This check runs last, so the first grid's 100-pixel minimum wins even when the second
        // grid's floor cannot also be met.
        if (i1 < 100) {
          i1 = 100;
        }
        // Only the top grid panel's height is set here; i2 is used just for the check above.
        PRI_oPnlWOC.Height = i1;
      }catch(Exception e) {
        AppMain.PUB_oCommonFuns.addToLog(e);
      }
    }
  }
}
