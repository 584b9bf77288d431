using System;
using System.Windows.Forms;

namespace com.welteno.gallero
{
    /// <summary>
    /// TimeControlDate's picker set up for a time of day (HH:mm:ss, spin buttons); callers may set
    /// another format through Dtp.
    /// </summary>
    public class TimeControl : TimeControlDate
    {
        public const string TIME_FORMAT = "HH:mm:ss";

        public TimeControl() : base()
        {
            try
            {
                Dtp.Format = DateTimePickerFormat.Custom;
                Dtp.CustomFormat = TIME_FORMAT;
                Dtp.ShowUpDown = true;
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }
    }
}
