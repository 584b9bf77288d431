/*
 * Starts the program. Command-line handling or a switch to an updated version can end the run
 * early; otherwise error hooks and visual styles are set up, a splash screen is shown on some
 * paths, and control passes to AppMain.AppMainEntry. Any exception that escapes these steps is
 * swallowed, so the process ends quietly.
 */
using System;

namespace com.welteno.gallero {

    /// <summary> Home of main() main method </summary>

    [Serializable()]
    public class AppMainInit {

        /// <summary>
        /// Windows Forms needs the main thread in a single-threaded apartment for features such as
        /// the clipboard and drag-and-drop.
        /// </summary>
        [STAThread]
        public static void Main() {
            try {
                // Pick off the interesting ones...
                if (AppMain.ProcessCommandLine())
                    return;

                // Only when neither flag is set does the run check for an updated version and show
                // Splash; the else branch sets up the same error hooks and styles without either.
                if (!AppMain.PUB_bAlternatePathway && !AppMain.PUB_bARtu) {
                    if (AppMain.RunUpdatedVersion()) {
                        return;
                    }

                    AppMain.TieSomeErrors();

                    System.Windows.Forms.Application.EnableVisualStyles();
                    System.Windows.Forms.Application.DoEvents();

                    Splash.ShowSplash();

                    Splash.SetStatus("Initializing...");
                } else {
                    AppMain.TieSomeErrors();
                    
                    System.Windows.Forms.Application.EnableVisualStyles();
                    System.Windows.Forms.Application.DoEvents();
                }

                // The alternate pathway shows SplashScreen instead of Splash.
                if (AppMain.PUB_bAlternatePathway) {
                    //// Yay for static class!
                    SplashScreen.SetStatusAndBringToFront("Initializing...");
                    SplashScreen.ShowSplashScreen(null);
                }
                AppMain.AppMainEntry();

            } catch {
                // Just bail...
            }
        }
    }
}
