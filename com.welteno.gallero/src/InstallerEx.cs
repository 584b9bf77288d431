/*
 * Runs as the installer's custom actions around install and uninstall. Before either one, it
 * clears the read-only flag on the shared public desktop's Desktop.ini, and after uninstall it
 * deletes the folder named by StringTable.UPDATEPATH. Every step swallows its own exceptions, so
 * nothing here can make setup fail.
 */
using System;
using System.IO;
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;

namespace com.welteno.gallero
{
    /// <summary>
    /// RunInstaller(true) lets installer tools such as InstallUtil, or a setup project's custom
    /// actions, find and run this class.
    /// </summary>
    [RunInstaller(true)]
    public class InstallerEx : Installer
    {
        public InstallerEx()
        {

        }

        /// <summary>
        /// The base handler runs first and the update folder is deleted after it; an exception from
        /// either is discarded so the uninstall carries on.
        /// </summary>
        protected override void OnAfterUninstall(IDictionary oSavedState)
        {
            try
            {
                base.OnAfterUninstall(oSavedState);

                RemoveUpdates();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns at once when the folder does not exist. The two marker files are deleted one at
        /// a time, each failure ignored, and then the recursive delete removes the folder with
        /// whatever is left in it.
        /// </summary>
        public static void RemoveUpdates()
        {
            try
            {
                if (!Directory.Exists(StringTable.UPDATEPATH))
                {
                    return;
                }

                try
                {
                    File.Delete(StringTable.UPDATEPATH + "\\run_this_update.txt");
                }
                catch
                {
                }

                try
                {
                    File.Delete(StringTable.UPDATEPATH + "\\run_this_version.txt");
                }
                catch
                {
                }

                Directory.Delete(StringTable.UPDATEPATH, true);
            }
            catch
            {
            }
        }

        protected override void OnBeforeUninstall(IDictionary oSavedState)
        {
            try
            {
                base.OnBeforeUninstall(oSavedState);

                UnsetReadOnly();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Each of the three steps has its own catch, so a failure leaves sFile or oFI null and the
        /// later steps skip themselves.
        /// </summary>
        public static void UnsetReadOnly()
        {
            FileInfo oFI = null;
            string sFile = null;

            // On an OS whose major version is 5 or lower the file is left untouched.
            if (Environment.OSVersion.Version.Major <= 5)
            {
                return;
            }

            try
            {
                // Example: windir C:\Windows gives root C:\ and the path
                // C:\Users\Public\Desktop\Desktop.ini.
                sFile = Path.GetPathRoot(Environment.GetEnvironmentVariable("windir")) + "Users\\Public\\Desktop\\Desktop.ini";
            }
            catch
            {
            }

            try
            {
                if ((sFile != null) && (File.Exists(sFile)))
                {
                    oFI = new FileInfo(sFile);
                }
            }
            catch
            {
            }

            try
            {
                if ((oFI != null) && ((oFI.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly))
                {
                    // Only the ReadOnly bit is cleared; Hidden, System and the other attributes
                    // keep their values.
                    oFI.Attributes &= ~FileAttributes.ReadOnly;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Clears the same read-only flag before install as OnBeforeUninstall does before
        /// uninstall.
        /// </summary>
        protected override void OnBeforeInstall(IDictionary oSavedState)
        {
            try
            {
                base.OnBeforeInstall(oSavedState);

                UnsetReadOnly();
            }
            catch
            {
            }
        }
    }
}
