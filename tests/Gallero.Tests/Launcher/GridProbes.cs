using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using com.welteno.gallero;
using Xceed.Grid;

namespace Gallero.Tests
{
    /// <summary>
    /// Test-only probes of the grid, chart and spreadsheet stand-ins as the program's windows use
    /// them (launcher mode "grid USER PROBE..."), run in the program's domain on its UI thread; a
    /// probe answers null to be asked again.
    ///   complete             - answers once the login is complete
    ///   chart:SYMBOL:EXCH    - opens a chart from the main menu, enters the symbol as typed with
    ///                          Return; answers its records, the last close and the up/down bar pixels drawn
    ///   errors               - the exceptions the program logged (its exception window's text)
    /// </summary>
    public static class GridProbes
    {
        private const BindingFlags ALL = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        public static void Probe()
        {
            string[] sArgs = ((string[])AppDomain.CurrentDomain.GetData("args"))[0].Split(':');
            MainFrame oMain = AppMain.PUB_oMainFrame;
            AppDomain.CurrentDomain.SetData("answer", (string)oMain.Invoke(new Func<string>(() => Run(oMain, sArgs))));
        }

        private static Form Find(string sType)
        {
            return Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == sType);
        }

        private static object Field(object oObj, string sName)
        {
            return oObj.GetType().GetField(sName, ALL).GetValue(oObj);
        }

        private static object Call(object oObj, string sName, params object[] oArgs)
        {
            return oObj.GetType().GetMethod(sName, ALL).Invoke(oObj, oArgs);
        }

        private static string Run(MainFrame oMain, string[] sArgs)
        {
            switch (sArgs[0])
            {
                case "complete":
                    return AppMain.PUB_bLoginComplete ? "yes" : null;
                case "errors":
                    return AppMain.PUB_oExceptionWatch == null ? "" : ((RichTextBox)Field(AppMain.PUB_oExceptionWatch, "PRI_oTxtStackTrace")).Text;
                case "sleep":
                    { DateTime t = DateTime.Now.AddSeconds(int.Parse(sArgs[1])); while (DateTime.Now < t) { Application.DoEvents(); System.Threading.Thread.Sleep(50); } }
                    return "slept";
                case "ctl":
                    { Control c = (Control)Field(Find(sArgs[1]), sArgs[2]); string r = ""; for (; c != null; c = c.Parent) r += c.GetType().Name + "/" + c.Name + " " + c.Visible + " " + c.Bounds + "; "; return r; }
                case "dump":
                    return string.Join(" ", sArgs[2].Split(',').Select(f => { object o = Field(Find(sArgs[1]), f); return f + "=" + (o is System.Collections.ICollection ? "#" + ((System.Collections.ICollection)o).Count : o); }));
                case "chart":
                    TimeBars oBars = (TimeBars)Find("TimeBars");
                    if (oBars == null)
                    {
                        Call(oMain, "MnuChartClick", null, EventArgs.Empty);
                        oBars = (TimeBars)Find("TimeBars");
                        TextBox oSymbol = (TextBox)Field(oBars, "PRI_oTxtSymbol");
                        oSymbol.Text = sArgs[1] + AppMain.PUB_oGlobalOptions.SymbolSeparator + sArgs[2];
                        Call(oBars, "TxtSymbolKeyDown", oSymbol, new KeyEventArgs(Keys.Return));
                        return null;
                    }
                    AxSTOCKCHARTXLib.AxStockChartX oChart = (AxSTOCKCHARTXLib.AxStockChartX)Field(oBars, "PRI_oChart");
                    if (oChart.RecordCount < 2)
                        return null;
                    int iUp = 0, iDown = 0;
                    using (Bitmap oImage = new Bitmap(oChart.Width, oChart.Height))
                    {
                        oChart.DrawToBitmap(oImage, new Rectangle(0, 0, oChart.Width, oChart.Height));
                        for (int x = 0; x < oImage.Width; x++)
                            for (int y = 0; y < oImage.Height; y++)
                            {
                                int iArgb = oImage.GetPixel(x, y).ToArgb();
                                iUp += iArgb == oChart.UpColor.ToArgb() ? 1 : 0;
                                iDown += iArgb == oChart.DownColor.ToArgb() ? 1 : 0;
                            }
                    }
                    return oChart.RecordCount + " " + oChart.GetValue(TimeBars.CLOSE, oChart.RecordCount) + " " + (iUp > 0) + " " + (iDown > 0);
            }
            return "unknown probe";
        }
    }
}
