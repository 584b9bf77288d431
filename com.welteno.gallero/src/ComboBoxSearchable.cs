using System;
using System.Windows.Forms;

namespace com.welteno.gallero
{
    /// <summary>
    /// Combo box whose list can be searched by typing: the typed text is completed from the items.
    /// </summary>
    public class ComboBoxSearchable : ComboBoxEx
    {
        public ComboBoxSearchable()
        {
            try
            {
                DropDownStyle = ComboBoxStyle.DropDown;
                AutoCompleteMode = AutoCompleteMode.SuggestAppend;
                AutoCompleteSource = AutoCompleteSource.ListItems;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
    }
}
