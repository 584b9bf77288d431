/*
 * Loads OMTbl text files of "|"-separated cells and writes and reloads a table locked to a key
 * string.
 */
using System.IO;
using com.prideren.omne.om;
using Xunit;

namespace OmneVerse.Tests
{
    public class OMTblTests
    {
        [Fact]
        public void A_table_file_loads_rows_of_cells()
        {
            string sFile = Path.GetTempFileName();
            try
            {
                // Comment and blank lines give no row, so two rows load; an empty cell is
                // undefined, a quoted cell keeps its "|" and trailing space, and a column past the
                // last is undefined.
                File.WriteAllText(sFile,
                    "# system | default | gateway\n" +
                    "\n" +
                    "Live | true | 127.0.0.1:3100\n" +
                    "Demo |  | \"a | b \"\n");

                OMTbl oTbl = new OMTbl();
                oTbl.OMloadTbl(sFile);

                Assert.Equal(2, oTbl.OMgetNumRows());
                Assert.Equal("Live", oTbl.OMgetItem(0, 0));
                Assert.Equal("127.0.0.1:3100", oTbl.OMgetItem(0, 2));
                Assert.False(oTbl.OMisDefined(1, 1));
                Assert.Equal("a | b ", oTbl.OMgetItem(1, 2));
                Assert.False(oTbl.OMisDefined(0, 3));

                // Reading an undefined cell throws with error 7 instead of returning null.
                OMException oE = Assert.Throws<OMException>(() => oTbl.OMgetItem(1, 1));
                Assert.Equal(7, oE.OMgetLastError());
            }
            finally
            {
                File.Delete(sFile);
            }
        }

        [Fact]
        public void A_table_written_with_a_key_loads_only_with_that_key()
        {
            string sFile = Path.GetTempFileName();
            try
            {
                OMTbl oTbl = new OMTbl();
                oTbl.OMupdateItem(0, 0, "trader");
                // An empty string stays defined and reads back as "", while the unset column 1
                // between stays undefined.
                oTbl.OMupdateItem(0, 2, "");
                oTbl.OMwriteTbl(sFile, "machine-a");

                OMTbl oBack = new OMTbl();
                oBack.OMloadTbl(sFile, "machine-a");
                Assert.Equal("trader", oBack.OMgetItem(0, 0));
                Assert.False(oBack.OMisDefined(0, 1));
                Assert.Equal("", oBack.OMgetItem(0, 2));

                // Loading with any key other than the one written with throws.
                Assert.Throws<OMException>(() => new OMTbl().OMloadTbl(sFile, "machine-b"));
            }
            finally
            {
                File.Delete(sFile);
            }
        }
    }
}
