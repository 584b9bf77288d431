using System;

namespace com.welteno.gallero
{
    /// <summary>
    /// A window of the application that the main frame keeps in AppMain.Windows.
    /// </summary>
    public interface IAppWindow
    {
        /// <summary>
        /// False while the window must stay in the window list, e.g. while it is being closed.
        /// </summary>
        bool Removable { get; set; }

        void RemoveBeforeCloseHandler();
    }
}
