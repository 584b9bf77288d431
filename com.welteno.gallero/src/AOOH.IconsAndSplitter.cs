/*
 * Loads embedded icons and images into the form's image lists, header panel and menu items, and
 * sizes the upper grid panel from the space left between the header and the two group panels.
 * Every resource is read by name from the application assembly under its base namespace. Any
 * exception is logged instead of thrown, so a failing step skips the steps after it.
 */
using System;
using System.Configuration.Install;
using System.Drawing;
using System.Management;
using System.Drawing.Text;
using System.Windows.Forms;
using System.Security.Permissions;
using com.prideren.omne.ose;
using Xceed.Grid;
using Xceed.Grid.Editors;
using System.IO.Compression;

namespace com.welteno.gallero
{	
    public partial class AOOH : SavableForm, com.prideren.omne.ose.RqCb, INotification, IMissToOtherStore, IMissNotification, ISavable, IUpdateSettings, ISplitterResizable, IGridColumnResizable, IFilter
	{
        protected override void LoadIcons()
        {
            try
            {
                // Clearing first keeps the four icons at indices 0 to 3 in this order on every
                // call.
                PRI_oIm.Images.Clear();
                PRI_oIm.Images.Add(new Icon(AppMain.PUB_oAssembly.GetManifestResourceStream(AppMain.PUB_sBaseNameSpaceName + ".Resources.pullbutton.ico")));
                PRI_oIm.Images.Add(new Icon(AppMain.PUB_oAssembly.GetManifestResourceStream(AppMain.PUB_sBaseNameSpaceName + ".Resources.pullbutton_grey.ico")));
                PRI_oIm.Images.Add(new Icon(AppMain.PUB_oAssembly.GetManifestResourceStream(AppMain.PUB_sBaseNameSpaceName + ".Resources.filter_off.ico")));
                PRI_oIm.Images.Add(new Icon(AppMain.PUB_oAssembly.GetManifestResourceStream(AppMain.PUB_sBaseNameSpaceName + ".Resources.filter_on.ico")));


                PRI_oPnlHeader.BackgroundImage = new Bitmap(AppMain.PUB_oAssembly.GetManifestResourceStream(AppMain.PUB_sBaseNameSpaceName + ".Images.Header.Header_Order_History.png"));

                // The base call runs before the three toolbar icons below, so they are appended
                // after whatever it adds to PRI_oImTbButtons.
                base.LoadIcons();

                this.PRI_oImTbButtons.Images.Add(new Icon(AppMain.PUB_oAssembly.GetManifestResourceStream(AppMain.PUB_sBaseNameSpaceName + ".Resources.search.ico")));
                this.PRI_oImTbButtons.Images.Add(new Icon(AppMain.PUB_oAssembly.GetManifestResourceStream(AppMain.PUB_sBaseNameSpaceName + ".Resources.tabbed.ico")));
                this.PRI_oImTbButtons.Images.Add(new Icon(AppMain.PUB_oAssembly.GetManifestResourceStream(AppMain.PUB_sBaseNameSpaceName + ".Resources.untabbed.ico")));


                try
                {
                    MainFrame.SetMenuIcon("Market Data Trade History", new ToolStripMenuItem[] { PRI_oMnuTradeHistory });
                    MainFrame.SetMenuIcon("Order History", new ToolStripMenuItem[] { PRI_oMnuOH });
                }
                catch (Exception oExp)
                {
                    AppMain.PUB_oCommonFuns.addToLog(oExp);
                }
            }
            catch(Exception oExp)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExp);
            }
        }
        
        public override void RepositionSplitter()
        {
            try
            {
                // Height left for both grids once the header and both group panels are subtracted.
                int iMainAreaHeight = this.ClientRectangle.Height - this.PRI_oPnlHeader.Height - this.PRI_oGpWO.Height - this.PRI_oGpCO.Height;
                int iWOCGridHeight = (int)(iMainAreaHeight * this.PRI_fGrid1HeightPc);
                int iCOCGridHeight = (int)(iMainAreaHeight * this.PRI_fGrid2HeightPc);

                // Reserves 100 pixels for the second grid: an area of 500 at 0.9 and 0.1 gives 450
                // and 50, so the first grid becomes 400.
                if (iCOCGridHeight < 100)
                {
                    iWOCGridHeight = iMainAreaHeight - 100;
                }
                // When the area is under 200, this minimum wins over the reservation above.
                if (iWOCGridHeight < 100)
                {
                    iWOCGridHeight = 100;
                }

                if (!this.PRI_oPnlCOControl.Visible)
                {
                    // With the lower panel hidden, the panel grows by the gap between the
                    // down-arrow label's bottom and the client bottom.
                    PRI_oPnlWOC.Height += this.ClientRectangle.Height - this.PRI_oLblDownArrow.Location.Y - this.PRI_oLblDownArrow.Height;
                }
                else
                {
                    PRI_oPnlWOC.Height = iWOCGridHeight;
                }
            }
            catch (Exception oExp)
            {
                AppMain.PUB_oCommonFuns.addToLog(oExp);
            }
        }
    }
}
