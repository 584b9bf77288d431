using System;

namespace com.welteno.gallero
{
    /// <summary>
    /// A download or start-up step's status text and percentage (100 done, -1 failed).
    /// </summary>
    public class StatusEventArgs : EventArgs
    {
        public string Status { get; private set; }
        public double Percent { get; private set; }

        public StatusEventArgs(string sStatus, double dPercent)
        {
            Status = sStatus;
            Percent = dPercent;
        }
    }
}
