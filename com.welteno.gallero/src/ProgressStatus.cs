/*
 * Status bar type that carries a public progress bar, created along with each instance.
 */
using System;
using System.Windows.Forms;

namespace com.welteno.gallero
{
    [Serializable]
    public class ProgressStatus : StatusBar
    {
        public System.Windows.Forms.ProgressBar PUB_oProgressBar = new System.Windows.Forms.ProgressBar();
    }
}
