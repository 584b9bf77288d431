// Stand-in for the Excel interop enumerations Spreadsheet.cs names. Only the names used; the
// numbers are this stand-in's own.
namespace Microsoft.Office.Interop.Excel
{
    public enum XlHAlign
    {
        xlHAlignCenter = 1,
    }

    public enum XlMousePointer
    {
        xlNorthwestArrow = 1,
    }

    public enum XlWindowState
    {
        xlNormal = 1,
    }
}
