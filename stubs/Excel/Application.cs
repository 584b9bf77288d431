// Stand-in for Excel's Application object (Microsoft.Office.Interop.Excel.Application and the
// creatable ApplicationClass). Excel is a host program that is not here: this keeps the settings
// Spreadsheet.cs gives it in memory. It is reached through "new ApplicationClass()", the path
// Spreadsheet.cs takes when Marshal.GetActiveObject("Excel.Application") finds no running Excel
// (always, under Mono). Made visible, it writes its workbooks to files, where Excel would show them.
namespace Microsoft.Office.Interop.Excel
{
    public class Application
    {
        internal Worksheet PRI_oActiveSheet;
        internal Window PRI_oActiveWindow;

        public object StatusBar { get; set; }
        public bool DisplayStatusBar { get; set; } = true;
        public string Caption { get; set; } = "Microsoft Excel";
        public bool DisplayAlerts { get; set; } = true;
        public bool Interactive { get; set; } = true;
        public XlMousePointer Cursor { get; set; }
        public bool EnableEvents { get; set; } = true;
        public string Version { get { return "12.0"; } }
        public XlWindowState WindowState { get; set; }
        private bool PRI_bVisible;

        /// <summary>
        /// Excel shows its workbooks when made visible; the stand-in, which has no window, writes
        /// each one to a file instead (see Workbook.Show).
        /// </summary>
        public bool Visible
        {
            get { return PRI_bVisible; }
            set
            {
                PRI_bVisible = value;
                if (value)
                    foreach (Workbook oBook in Workbooks.PRI_oBooks)
                        oBook.Show();
            }
        }
        public ErrorCheckingOptions ErrorCheckingOptions { get; } = new ErrorCheckingOptions();
        public object CommandBars { get; } = new Microsoft.Office.Core.CommandBars();
        public object ActiveSheet { get { return PRI_oActiveSheet; } }
        public Window ActiveWindow { get { return PRI_oActiveWindow; } }

        private Workbooks PRI_oWorkbooks;
        public Workbooks Workbooks { get { return PRI_oWorkbooks ?? (PRI_oWorkbooks = new Workbooks(this)); } }
        /// <summary>The stand-in has no window of its own.</summary>
        public int Hwnd { get { return 0; } }

        public void Quit()
        {
            Visible = false;
        }
    }

    public class ApplicationClass : Application
    {
    }

    public class ErrorCheckingOptions
    {
        public bool BackgroundChecking { get; set; } = true;
    }
}
