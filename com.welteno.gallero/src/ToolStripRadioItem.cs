using System;
using System.Windows.Forms;

namespace com.welteno.gallero
{
    /// <summary>
    /// Menu item that behaves as a radio button: checking it unchecks the other radio items of
    /// the same menu.
    /// </summary>
    public class ToolStripRadioItem : ToolStripMenuItem
    {
        protected override void OnCheckedChanged(EventArgs oArgs)
        {
            try
            {
                base.OnCheckedChanged(oArgs);
                if (!Checked || Parent == null)
                    return;
                foreach (ToolStripItem oItem in Parent.Items)
                {
                    ToolStripRadioItem oRadio = oItem as ToolStripRadioItem;
                    if (oRadio != null && oRadio != this && oRadio.Checked)
                        oRadio.Checked = false;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        protected override void OnClick(EventArgs oArgs)
        {
            // A checked radio item stays checked when clicked again.
            if (CheckOnClick && Checked)
            {
                CheckOnClick = false;
                base.OnClick(oArgs);
                CheckOnClick = true;
                return;
            }
            base.OnClick(oArgs);
        }
    }
}
