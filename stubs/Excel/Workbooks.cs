// Stand-in for the Workbooks collection and the workbook and sheet event interfaces of the Excel
// interop assembly. A stand-in workbook keeps its sheets in memory only: Open gives an empty
// workbook named after the file (nothing is read from disk), and no event is ever raised, since
// no user edits the stand-in's cells.
using System.Collections.Generic;
using System.IO;

namespace Microsoft.Office.Interop.Excel
{
    public class Workbooks
    {
        private readonly Application PRI_oApp;
        internal readonly List<Workbook> PRI_oBooks = new List<Workbook>();

        internal Workbooks(Application oApp)
        {
            PRI_oApp = oApp;
        }

        public int Count { get { return PRI_oBooks.Count; } }

        public Workbook Add(object oTemplate)
        {
            Workbook oBook = new Workbook(PRI_oApp);
            PRI_oBooks.Add(oBook);
            return oBook;
        }

        public Workbook Open(string sFileName)
        {
            Workbook oBook = Add(null);
            oBook.Name = Path.GetFileName(sFileName);
            return oBook;
        }

        internal void Remove(Workbook oBook)
        {
            PRI_oBooks.Remove(oBook);
        }
    }

    public delegate void DocEvents_ChangeEventHandler(Range Target);
    public delegate void DocEvents_CalculateEventHandler();
    public delegate void WorkbookEvents_BeforeCloseEventHandler(ref bool Cancel);

    public interface DocEvents_Event
    {
        event DocEvents_ChangeEventHandler Change;
        event DocEvents_CalculateEventHandler Calculate;
    }

    public interface WorkbookEvents_Event
    {
        event WorkbookEvents_BeforeCloseEventHandler BeforeClose;
    }
}
