/*
 * Runs update checks for the application and its driver on a worker thread whose Run loop sleeps
 * on auto-reset events that RequestExit, CheckOnStart and CheckOnClick set. A check pings a fixed
 * host, then downloads the same JSON document twice, once for the app entry and once for the
 * driver entry. Each latest version is compared part by part with the installed one. The outcome
 * becomes a status code, a tray balloon and the VersionCheckFinished event. A click while the main
 * window holds status 1, 2 or 3 opens the stored download links instead of checking again.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Diagnostics.Eventing.Reader;

namespace ObriRio
{
    /// <summary>
    /// Callers only set events. All network and UI work happens inside Run, so the public request
    /// methods return at once.
    /// </summary>
    public class PCThreadVersionChecker : PCThreadBase
    {
        /// <summary>
        /// Installed driver version given at construction and never changed afterwards. The driver
        /// check compares the server's version against it. If it is null, CompareVersions throws,
        /// and the driver check logs the error and reports no update.
        /// </summary>
        private string m_DriverVersion;

        public PCThreadVersionChecker(string DriverVersion)
        {
            m_DriverVersion = DriverVersion;
        }

        /// <summary>
        /// Handlers get the status code and, for both the app and the driver, the download link and
        /// the latest version. A link is empty when no newer version was found. A version is empty
        /// when the document could not be read.
        /// </summary>
        public delegate void DelegateEventVersionCheckFinished(short UpdateStatus, string UpdateZipLinkFanaLab, string LatestVersionFanaLab, string UpdateZipLinkDriver, string LatestVersionDriver);
        public event DelegateEventVersionCheckFinished VersionCheckFinished = null;

        /// <summary>
        /// The order must match the WAIT_OBJECT values used to index this array. WaitAny returns
        /// the lowest signaled index, so exit wins over pending checks. Being auto-reset, several
        /// Sets made before the thread waits collapse into one wake-up.
        /// </summary>
        private readonly WaitHandle[] m_EventsAll = new WaitHandle[]
        {
            new AutoResetEvent(false), /* EVENT_THREAD_MUST_RESET */
            new AutoResetEvent(false), /* EVENT_CHECK_FOR_UPDATES_ON_START */
            new AutoResetEvent(false), /* EVENT_CHECK_FOR_UPDATES_ON_CLICK */
            new AutoResetEvent(false),
        };

        /// <summary>
        /// The loop breaks at its next wait, so a check already running finishes first.
        /// </summary>
        public void RequestExit()
        {
            ((AutoResetEvent)m_EventsAll[(int)WAIT_OBJECT.EVENT_THREAD_MUST_RESET]).Set();
        }

        public void CheckOnStart()
        {
            ((AutoResetEvent)m_EventsAll[(int)WAIT_OBJECT.EVENT_CHECK_FOR_UPDATES_ON_START]).Set();
        }

        public void CheckOnClick()
        {
            ((AutoResetEvent)m_EventsAll[(int)WAIT_OBJECT.EVENT_CHECK_FOR_UPDATES_ON_CLICK]).Set();
        }

        /// <summary>
        /// Runs synchronously on the caller's thread, not the worker. It writes the latest driver
        /// version into Version and returns the driver zip link. For example, a driver entry with
        /// latestVersion 2.1 gives Version "2.1". A failed download is logged and yields Version
        /// "0" and an empty link. Unlike the private checks, decode or missing-key exceptions here
        /// are not caught and reach the caller.
        /// </summary>
        public string GetLatestDriverLink(ref string Version)
        {
            string JsonContent = string.Empty;

            using (WebClient client = new WebClient())
            {
                try
                {
                    // SecurityProtocol is a static, process-wide setting, so it applies to every
                    // later connection made through ServicePointManager, not just this client.
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                    client.Encoding = Encoding.UTF8;

                    JsonContent = client.DownloadString("https://updates.example/links.json?raw=1");
                }
                catch (Exception e)
                {
                    LOGGER.Trace(LOG_LEVEL.ERROR, "PCThreadVersionChecker::PrivateCheckLatestFanalabVersion | Message: " + e.Message.ToString() + " From: " + e.TargetSite?.ToString() + " HResult " + e.HResult.ToString());
                }
            }

            // Empty content here means the download threw. HTML returned by the server is not
            // filtered out at this point.
            if(JsonContent == string.Empty)
            {
                Version = "0";
                return string.Empty;
            }

            dynamic json = System.Web.Helpers.Json.Decode(JsonContent);

            Version = Convert.ToString(json["driver"]["latestVersion"]);
            return json["driver"]["zip"];
        }

        protected override void Run()
        {
            while (true)
            {
                // Blocks with no timeout, and the returned index selects the branch below.
                int i = WaitHandle.WaitAny(m_EventsAll);

                if (i == (int)WAIT_OBJECT.EVENT_THREAD_MUST_RESET)
                {
                    break;
                }

                else if (i == (int)WAIT_OBJECT.EVENT_CHECK_FOR_UPDATES_ON_START)
                {
                    PrivateCheckForUpdates();
                }

                else if (i == (int)WAIT_OBJECT.EVENT_CHECK_FOR_UPDATES_ON_CLICK)
                {
                    int retval;

                    // The status and links are read from the main window instance. Values 1, 2 and
                    // 3 select which stored link or links to open.
                    if (UiWindowMain.Instance.UpdateStatus == 1)
                    {
                        Process browser = new Process();
                        // Shell execution lets the operating system open the link with its default
                        // handler rather than treating it as an executable path. Start failures,
                        // such as an empty link, are logged and the loop continues.
                        browser.StartInfo.UseShellExecute = true;
                        browser.StartInfo.FileName = UiWindowMain.Instance.UpdateZipLinkFanaLab;
                        try
                        {
                            browser.Start();
                        }
                        catch (Exception e)
                        {
                            LOGGER.Trace(LOG_LEVEL.ERROR, "WindowMain::UpdateBrowserLaunch | Browser.Start() Failed! " + e.Message.ToString());
                        }
                        browser = null;
                    }
                    else if (UiWindowMain.Instance.UpdateStatus == 2)
                    {
                        Process browser = new Process();
                        browser.StartInfo.UseShellExecute = true;
                        browser.StartInfo.FileName = UiWindowMain.Instance.UpdateZipLinkDriver;
                        try
                        {
                            browser.Start();
                        }
                        catch (Exception e)
                        {
                            LOGGER.Trace(LOG_LEVEL.ERROR, "WindowMain::UpdateBrowserLaunch | Browser.Start() Failed! " + e.Message.ToString());
                        }
                        browser = null;
                    }
                    else if (UiWindowMain.Instance.UpdateStatus == 3)
                    {
                        Process browser = new Process();
                        browser.StartInfo.UseShellExecute = true;
                        browser.StartInfo.FileName = UiWindowMain.Instance.UpdateZipLinkFanaLab;
                        try
                        {
                            browser.Start();
                        }
                        catch (Exception e)
                        {
                            LOGGER.Trace(LOG_LEVEL.ERROR, "WindowMain::UpdateBrowserLaunch | Browser.Start() Failed! " + e.Message.ToString());
                        }
                        browser = null;

                        // Status 3 opens both links in turn, and a failure on the first does not
                        // stop the second.
                        Process browser2 = new Process();
                        browser2.StartInfo.UseShellExecute = true;
                        browser2.StartInfo.FileName = UiWindowMain.Instance.UpdateZipLinkDriver;
                        try
                        {
                            browser2.Start();
                        }
                        catch (Exception e)
                        {
                            LOGGER.Trace(LOG_LEVEL.ERROR, "WindowMain::UpdateBrowserLaunch | Browser2.Start() Failed! " + e.Message.ToString());
                        }
                        browser2 = null;
                    }
                    else if (0 == (retval = PrivateCheckForUpdates()))
                    {
                        PCUiPrompt.Instance.Show("No updates yet", "You have the latest FanaLab and Driver version", false, 2000);
                    }
                    else if (retval < 0)
                    {
                        PCUiPrompt.Instance.Show("Update check failed", "The latest FanaLab and Driver version could not be checked", false, 2000);
                    }
                }
            }
        }

        /// <summary>
        /// Treats empty content, or a page containing an HTML doctype, as the server being
        /// unavailable. Contains runs first, so a null string throws instead of returning false.
        /// </summary>
        private bool IsJsonAvailable(string JsonContent)
        {
            if (JsonContent.Contains("<!DOCTYPE html>") || JsonContent == string.Empty)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// LatestVersion is written before the comparison, so it carries the server version even
        /// when no update is reported. It stays untouched when content is rejected or cannot be
        /// decoded, and the caller relies on that to detect a failed check.
        /// </summary>
        private bool PrivateIsFanalabUpdateAvailable(ref string LatestVersion, ref string UpdateZipLink)
        {
            string JsonContent = string.Empty;

            using (WebClient client = new WebClient())
            {
                try
                {
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                    client.Encoding = Encoding.UTF8;

                    JsonContent = client.DownloadString("https://updates.example/links.json?raw=1");
                    
                    // Only a successful download reaches this test. A thrown download leaves the
                    // content empty and skips the prompt; the later decode or key lookup then
                    // fails into the catch below.
                    if(!IsJsonAvailable(JsonContent))
                    {
                        UpdateZipLink = "";
                        string message = "The update server is currently not available." + Environment.NewLine + Environment.NewLine + "Please visit" + Environment.NewLine + "www.wheel-vendor.example" + Environment.NewLine + "to check if a new version is available";
                        PCUiPrompt.Instance.Show("Update Server not available", message, false, 2000);
                        return false;
                    }
                }
                catch (Exception e)
                {
                    LOGGER.Trace(LOG_LEVEL.ERROR, "PCThreadVersionChecker::PrivateCheckLatestFanalabVersion | Message: " + e.Message.ToString() + " From: " + e.TargetSite?.ToString() + " HResult " + e.HResult.ToString());
                }
            }

            try
            {
                dynamic json = System.Web.Helpers.Json.Decode(JsonContent);
                // Prefixing V makes LatestVersion read like "V1.4". CompareVersions trims a
                // leading V or v from both sides, so the prefix does not change the result.
                string CurrentVersion = "V" + json["fanalab"]["latestVersion"];
                string InstalledVersion = APP.APP_VERSION;

                LatestVersion = CurrentVersion;

                // CompareVersions compares each dot-separated part as a number. An
                // equal or lower result means no update and clears the link.
                if (CompareVersions(CurrentVersion, InstalledVersion) <= 0)
                {
                    UpdateZipLink = "";
                    return false;
                }


                UpdateZipLink = json["fanalab"]["zip"];

                return true;
            }
            catch (Exception e)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCThreadVersionChecker::PrivateCheckLatestFanalabVersion | Message: " + e.Message.ToString() + " From: " + e.TargetSite?.ToString() + " HResult " + e.HResult.ToString());
                return false;
            }
        }

        /// <summary>
        /// Follows the app check but compares against m_DriverVersion and shows no prompt. Empty
        /// content returns early with LatestVersion unchanged. HTML or malformed content fails in
        /// the decode or key lookup and is logged. Convert.ToString lets a numeric JSON version
        /// work as well as a string.
        /// </summary>
        private bool PrivateIsDriverUpdateAvailable(ref string LatestVersion, ref string UpdateZipLink)
        {
            string JsonContent = string.Empty;

            using (WebClient client = new WebClient())
            {
                try
                {
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                    client.Encoding = Encoding.UTF8;

                    JsonContent = client.DownloadString("https://updates.example/links.json?raw=1");
                }
                catch (Exception e)
                {
                    LOGGER.Trace(LOG_LEVEL.ERROR, "PCThreadVersionChecker::PrivateCheckLatestFanalabVersion | Message: " + e.Message.ToString() + " From: " + e.TargetSite?.ToString() + " HResult " + e.HResult.ToString());
                }
            }

            if (JsonContent == string.Empty)
            {
                UpdateZipLink = "";
                return false;
            }

            try
            {
                dynamic json = System.Web.Helpers.Json.Decode(JsonContent);
                string CurrentVersion = Convert.ToString(json["driver"]["latestVersion"]);
                string InstalledVersion = m_DriverVersion;

                LatestVersion = CurrentVersion;

                if (CompareVersions(CurrentVersion, InstalledVersion) <= 0)
                {
                    UpdateZipLink = "";
                    return false;
                }


                UpdateZipLink = json["driver"]["zip"];

                return true;
            }
            catch (Exception e)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCThreadVersionChecker::PrivateCheckLatestFanalabVersion | Message: " + e.Message.ToString() + " From: " + e.TargetSite?.ToString() + " HResult " + e.HResult.ToString());
                return false;
            }
        }

        /// <summary>
        /// The result is negative, zero or positive as a is older than, equal to or newer than b,
        /// and the first differing part decides. Missing trailing parts count as "0", so "1.2"
        /// equals "V1.2.0". When both parts parse as long they compare numerically, so "1.10" beats
        /// "1.9" because 10 &gt; 9. Otherwise the parts compare as culture-sensitive text.
        /// </summary>
        private static int CompareVersions(string a, string b)
        {
            string[] pa = a.TrimStart('V', 'v').Split('.');
            string[] pb = b.TrimStart('V', 'v').Split('.');
            for (int k = 0; k < Math.Max(pa.Length, pb.Length); k++)
            {
                string sa = k < pa.Length ? pa[k] : "0";
                string sb = k < pb.Length ? pb[k] : "0";
                int c;
                if (long.TryParse(sa, out long na) && long.TryParse(sb, out long nb))
                    c = na.CompareTo(nb);
                else
                    c = sa.CompareTo(sb);
                if (c != 0)
                    return c;
            }
            return 0;
        }

        /// <summary>
        /// Sends one ICMP echo with a 32-byte buffer and a one-second timeout. Any non-success
        /// status or exception counts as offline, including a network that drops ping while HTTP
        /// would still work.
        /// </summary>
        private bool PrivateIsInternetConnectionActive()
        {
            try
            {
                Ping myPing = new Ping();
                String host = "google.com";
                byte[] buffer = new byte[32];
                int timeout = 1000;
                PingOptions pingOptions = new PingOptions();
                PingReply reply = myPing.Send(host, timeout, buffer, pingOptions);
                return (reply.Status == IPStatus.Success);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the same status code as VersionCheckFinished: 0 none, 1 app, 2 driver, 3 both.
        /// Offline returns -1 before any download and without raising the event. When no update
        /// was found but a version could not be read, -1 is returned as well.
        /// </summary>
        private int PrivateCheckForUpdates()
        {
            // Empty versions stay empty when a check cannot read the document, and the final test
            // relies on that.
            short UpdateStatus = 0;
            string UpdateZipLinkFanaLab = "";
            string UpdateZipLinkDriver = "";
            string LatestVersionFanaLab = "";
            string LatestVersionDriver = "";

            if (!(PrivateIsInternetConnectionActive()))
            {
                return -1;
            }
            
            try
            {
                // The two checks run one after another, each downloading again. The app check may
                // show its own server-unavailable prompt before the driver check starts.
                bool IsFanaUpdateAvailable = PrivateIsFanalabUpdateAvailable(ref LatestVersionFanaLab, ref UpdateZipLinkFanaLab);
                bool IsDriverUpdateAvailable = PrivateIsDriverUpdateAvailable(ref LatestVersionDriver, ref UpdateZipLinkDriver);

                if (IsFanaUpdateAvailable == true && IsDriverUpdateAvailable == true)
                {
                    UpdateStatus = 3;
                    // The balloon tag puts @ before each link, for example "@appLink@driverLink"
                    // when both are newer, or "@appLink" for one.
                    PCTrayManager.Instance.ShowBalloonMessage("New FanaLab " + LatestVersionFanaLab + " and driver " + LatestVersionDriver + " is " +
                        "available", "Click here to download", true, ToolTipIcon.Info, "@" + UpdateZipLinkFanaLab + "@" + UpdateZipLinkDriver);
                }
                else if (IsFanaUpdateAvailable == true && IsDriverUpdateAvailable == false)
                {
                    UpdateStatus = 1;
                    PCTrayManager.Instance.ShowBalloonMessage("New FanaLab " + LatestVersionFanaLab + " is available", "Click here to download",
                        true, ToolTipIcon.Info, "@" + UpdateZipLinkFanaLab);
                }
                else if (IsDriverUpdateAvailable == true && IsFanaUpdateAvailable == false)
                {
                    UpdateStatus = 2;
                    PCTrayManager.Instance.ShowBalloonMessage("New Driver " + LatestVersionDriver + " is available", "Click here to download",
                        true, ToolTipIcon.Info, "@" + UpdateZipLinkDriver);
                }

                // The event also fires for status 0, so subscribers learn the latest versions even
                // when nothing is newer. An exception from the balloon or a handler is swallowed
                // below, and the status already set is still returned.
                VersionCheckFinished?.Invoke(UpdateStatus, UpdateZipLinkFanaLab, LatestVersionFanaLab, UpdateZipLinkDriver, LatestVersionDriver);
            }
            catch (Exception)
            {
            }

            // Statuses 1 to 3 are returned even when the other version was unreadable. For
            // example, a current app and an unreadable driver entry gives 0 with an empty driver
            // version, and so returns -1.
            if (UpdateStatus == 0 && (LatestVersionFanaLab == "" || LatestVersionDriver == ""))
            {
                return -1;
            }

            return UpdateStatus;
        }

        
    };
}
