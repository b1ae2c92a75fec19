using System;
using System.ComponentModel;
using System.Net;
using System.Threading;

namespace Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL.FirmwareUpdate
{
    /// <summary>
    /// Web downloader for Software Package.
    /// </summary>
    internal class WebFileDownloader : IDisposable
    {
        #region Fields
        private readonly string fileUrl;
        private readonly string targetFolderFullPath;
        private bool result;
        /// <summary>
        /// Starts at zero, so the Wait in Download blocks until the completion handler releases it
        /// or the timeout passes.
        /// </summary>
        private readonly SemaphoreSlim semaphore = new SemaphoreSlim(0);
        #endregion

        #region Methods

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="WebFileDownloader"/> class.
        /// </summary>
        /// <param name="fileUrl">URL of file.</param>
        /// <param name="targetFolderFullPath">Full path of the target folder.</param>
        public WebFileDownloader(string fileUrl, string targetFolderFullPath)
        {
            if (string.IsNullOrEmpty(fileUrl))
            {
                // An empty string is rejected the same way as null.
                throw new ArgumentNullException("fileUrl");
            }

            if (string.IsNullOrEmpty(targetFolderFullPath))
            {
                throw new ArgumentNullException("targetFolderFullPath");
            }

            this.fileUrl = fileUrl;
            this.targetFolderFullPath = targetFolderFullPath;
        }
        #endregion

        #region Instance impl.

        /// <summary>
        /// Downloads the file, waiting at most the specified timeout.
        /// </summary>
        /// <param name="timeout">Time to wait for the download in milliseconds.</param>
        /// <returns>True if the file was downloaded.</returns>
        public bool Download(int timeout)
        {
            // True once the completion handler has released the semaphore; until then a download
            // still running after the timeout will release it later.
            bool bCompleted = false;
            try
            {   // Create Dir if not available
                // Creates the parent folder first; the target folder itself is created below if it
                // is still missing.
                System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(targetFolderFullPath));
                if (!System.IO.Directory.Exists(targetFolderFullPath))
                {
                    System.IO.Directory.CreateDirectory(targetFolderFullPath);
                }
                // A leftover tempSP.zip is deleted so that the existence check at the end cannot
                // pass on an old file alone.
                if (System.IO.File.Exists(targetFolderFullPath + "\\tempSP.zip"))
                {
                    System.IO.File.Delete(targetFolderFullPath + "\\tempSP.zip");
                }
                using (WebClient webClient = new WebClient())
                {
                    Uri fileUri = new Uri(fileUrl);
                    webClient.DownloadProgressChanged += WebClientDownloadProgressChanged;
                    webClient.DownloadFileCompleted += WebClientDownloadCompleted;

                    webClient.DownloadFileAsync(fileUri, targetFolderFullPath + "\\tempSP.zip");


                    // On timeout, result stays false unless the completion handler has already
                    // run.
                    bCompleted = semaphore.Wait(timeout);

                    // Success needs a completion that was not cancelled and the downloaded file
                    // present on disk.
                    return result && System.IO.File.Exists(targetFolderFullPath + "\\tempSP.zip");
                }
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                // The semaphore is disposed after one call, so each instance supports a single
                // Download. After a timeout it is left undisposed, since the completion handler
                // still releases it when the download ends.
                if (bCompleted)
                {
                    semaphore.Dispose();
                }
            }
        }

        /// <summary>
        /// Triggered on WebClient Download Progress Changed event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event data.</param>
        private void WebClientDownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
        }

        /// <summary>
        /// Triggered on WebClient Download File Completed event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The event data.</param>
        private void WebClientDownloadCompleted(object sender, AsyncCompletedEventArgs args)
        {
            // result is true when the download was neither cancelled nor ended in an error.
            result = !args.Cancelled && args.Error == null;

            if (!result)
            {
                Console.Write(args.Error.ToString());
            }

            // Wakes the Wait in Download.
            semaphore.Release();
        }

        #endregion

        #region Static impl.

        /// <summary>
        /// The default timeout is 30000 ms, which is 30 seconds. The new instance's semaphore is
        /// disposed by the finally block in Download when the download ends within the timeout.
        /// </summary>
        public static bool Download(string fileUrl, string targetFolderFullPath, int timeoutInMilliSec = 30000)
        {
            return new WebFileDownloader(fileUrl, targetFolderFullPath).Download(timeoutInMilliSec);
        }

        public void Dispose()
        {
            semaphore.Dispose();
        }

        #endregion
        #endregion
    }
}
