using System;
using System.IO;
using System.IO.Compression;
using System.Net;

namespace com.welteno.gallero
{
    /// <summary>
    /// Downloads a zip from DownloadUri and extracts it into ExtractPath, reporting its progress
    /// through CurrStatus, Percent (100 when done, -1 on failure) and OnStatusChanged.
    /// </summary>
    public class ZipDownloader
    {
        public Uri DownloadUri { get; set; }
        public string Title { get; set; }
        public string ExtractPath { get; set; }
        public ICredentials Credentials { get; set; }

        public string CurrStatus { get; private set; }
        public double Percent { get; private set; }

        public event EventHandler<StatusEventArgs> OnStatusChanged;

        private bool PRI_bRunning;

        public ZipDownloader()
        {
            CurrStatus = string.Empty;
        }

        /// <summary>
        /// Marks the download as done without fetching it, for files already in place.
        /// </summary>
        public void MarkComplete()
        {
            SetStatus(Title + " ready", 100);
        }

        /// <summary>
        /// Starts the download on a background thread; does nothing while one runs or once done.
        /// </summary>
        public void Start()
        {
            try
            {
                if (PRI_bRunning || Percent == 100)
                {
                    return;
                }
                PRI_bRunning = true;
                string sZip = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".zip");
                WebClient oClient = new WebClient();
                oClient.Credentials = Credentials;
                oClient.DownloadProgressChanged += (oSender, oArgs) =>
                {
                    // Extraction takes the last step, so the download itself stops short of 100.
                    SetStatus("Downloading " + Title, Math.Min(99, oArgs.ProgressPercentage));
                };
                oClient.DownloadFileCompleted += (oSender, oArgs) =>
                {
                    try
                    {
                        if (oArgs.Error != null || oArgs.Cancelled)
                        {
                            PRI_bRunning = false;
                            SetStatus(Title + " download failed", -1);
                            return;
                        }
                        SetStatus("Extracting " + Title, 99);
                        Directory.CreateDirectory(ExtractPath);
                        using (ZipArchive oArchive = new ZipArchive(File.OpenRead(sZip)))
                        {
                            foreach (ZipArchiveEntry oEntry in oArchive.Entries)
                            {
                                string sTarget = Path.GetFullPath(Path.Combine(ExtractPath, oEntry.FullName));
                                if (oEntry.Name.Length == 0)
                                {
                                    Directory.CreateDirectory(sTarget);
                                    continue;
                                }
                                Directory.CreateDirectory(Path.GetDirectoryName(sTarget));
                                oEntry.ExtractToFile(sTarget, true);
                            }
                        }
                        PRI_bRunning = false;
                        SetStatus(Title + " ready", 100);
                    }
                    catch (Exception oEx)
                    {
                        PRI_bRunning = false;
                        AppMain.PUB_oCommonFuns.addToLog(oEx);
                        SetStatus(Title + " extraction failed", -1);
                    }
                    finally
                    {
                        try { File.Delete(sZip); } catch { }
                        oClient.Dispose();
                    }
                };
                SetStatus("Downloading " + Title, 0);
                oClient.DownloadFileAsync(DownloadUri, sZip);
            }
            catch (Exception oEx)
            {
                PRI_bRunning = false;
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                SetStatus(Title + " download failed", -1);
            }
        }

        private void SetStatus(string sStatus, double dPercent)
        {
            CurrStatus = sStatus;
            Percent = dPercent;
            EventHandler<StatusEventArgs> oHandler = OnStatusChanged;
            if (oHandler != null)
            {
                oHandler(this, new StatusEventArgs(sStatus, dPercent));
            }
        }
    }
}
