/*
 * Backs the main window as a single shared view model. Initialize must run first: it stores the
 * window and its background brush, and the other members write through those references. The
 * background comes from a path in the user's registry. When the key or the file is missing, a
 * packed default image is shown, copied to a temp file, and that file's path is saved for later
 * runs. LanguageSet closes the window with a restart flag after a successful change. Each bindable
 * property raises OnPropertyChanged with its own name as a literal string.
 */
using System;
using System.IO;
using System.Threading.Tasks;

using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Resources;


namespace ObriRio
{
	/// <summary>
	/// Created once as the static Instance field. Renaming a property means changing the string
	/// passed to OnPropertyChanged as well.
	/// </summary>
	public class UiWindowMain : PCUiModelBase
	{
        //=====================================================================
        //  Singleton Static
        //
        public static UiWindowMain Instance = new UiWindowMain();

        /// <summary>
        /// Window pages; a page's tab Index is one lower (ItmSettings - 1 is MAIN_TAB.ITM).
        /// </summary>
        public enum PageIndex { MainPage = MAIN_TAB.HOME, ItmSettings = MAIN_TAB.ITM + 1 }


        //=====================================================================
        //  Private Members
        //
        private ImageBrush		    m_ImageBackground;
        /// <summary>
        /// Held so LanguageSet can set the restart flag and close the window.
        /// </summary>
        private WindowMain	        m_FanalabWindow;
        private PCUIStrings         m_StringHints           = new PCUIStrings();
        private int                 m_Index                 = 0;
        private Visibility          m_ItmVisibility         = Visibility.Collapsed;
        private short               m_UpdateStatus          = 0;
        private string              m_UpdateZipLinkFanaLab  = null;
        private string              m_UpdateZipLinkDriver   = null;

        //=====================================================================
        //  Public Members
        //
        public void Initialize(Window MainWindow)
        {
            // The cast throws if the window passed in is not a WindowMain.
            m_FanalabWindow = (WindowMain)MainWindow;
            m_ImageBackground = ((WindowMain)MainWindow).ImageMainBackground;
            // Runs after the brush field is assigned, because ImageMainBackgroundSet writes to it.
            ImageMainBackgroundSourceLoad();
        }
        public void ImageMainBackgroundSet(string ImageFilePath)
        {
            // Dynamic Image Load
            var bitmap = new BitmapImage();
            bitmap.BeginInit();
            bitmap.UriSource    = new Uri(ImageFilePath, UriKind.RelativeOrAbsolute);
            // OnLoad decodes the whole image during EndInit, so the file is not kept open
            // afterwards.
            bitmap.CacheOption  = BitmapCacheOption.OnLoad;
            bitmap.EndInit();

            m_ImageBackground.ImageSource = bitmap;
        }
        public async Task<bool> LanguageSet(int Idx)
        {
            bool languageSet = await m_StringHints.LanguageSet(Idx);

            if (languageSet)
            {
                // The flag is set before Close so that code running during the close can see it.
                m_FanalabWindow.RestartFanalab = true;
                m_FanalabWindow.Close();
            }

            // True means the window has already been asked to close.
            return languageSet;
        }
        public int Index
        {
            get
            {
                // Starts at 0, matching PageIndex.MainPage.
                return m_Index;
            }
            set
            {
                m_Index = value;
                OnPropertyChanged("Index");
            }
        }
        public void ImageMainBackgroundSourceLoad()
        {
            string ImageFilePath = "";
            bool isKeyFound = PCUtilRegistry.GetRegistryValueCurrentUser("SOFTWARE\\Welmenia\\PodiumSuite\\Settings", "Background", ref ImageFilePath);

            bool isFileFound = PCUtilDirectoriesAndFiles.FileExists(ImageFilePath);

            // Either a missing key or a stored path whose file no longer exists falls back to the
            // default image.
            if ((isKeyFound == false) || (isFileFound == false))
            {
                // Dynamic Image Load
                ImageMainBackgroundSet("pack://application:,,,/image/main_bg.png");

                // GetTempPath ends with a separator, so plain concatenation yields a valid path.
                // Each fallback writes a newly named file.
                string tempFile = Path.GetTempPath() + Path.GetRandomFileName();

                Uri resourceUri = new Uri("image/main_bg.png", UriKind.Relative);
                StreamResourceInfo resourceStream = System.Windows.Application.GetResourceStream(resourceUri);
                using (Stream stream = resourceStream.Stream)
                {
                    if (stream == null)
                    {
                        LOGGER.Trace(LOG_LEVEL.ERROR, "UiWindowMain::ImageMainBackgroundSourceLoad | GetType().Assembly.GetManifestResourceStream(IMAGE.BGRESOURCEJPG) Failed!");
                        return;
                    }
                    using (Stream file = File.OpenWrite(tempFile))
                    {
                        stream.CopyTo(file);
                        // Saving the temp path means the next call finds the key and, while that
                        // file still exists, takes the else branch.
                        PCUtilRegistry.SetRegistryValueCurrentUser("SOFTWARE\\Welmenia\\PodiumSuite\\Settings", "Background", tempFile);
                    }
                }
            }
            else
            {
                ImageMainBackgroundSet(ImageFilePath);
            }
        }
        public Visibility ItmVisibility
        {
            get
            {
                return m_ItmVisibility;
            }
            set
            {
                m_ItmVisibility = value;
                OnPropertyChanged("ItmVisibility");
            }
        }
        public short UpdateStatus
        {
            get
            {
                return m_UpdateStatus;
            }
            set
            {
                // Starts at 0; each assignment notifies bindings.
                m_UpdateStatus = value;
                OnPropertyChanged("UpdateStatus");
            }
        }
        public string UpdateZipLinkFanaLab
        {
            get
            {
                return m_UpdateZipLinkFanaLab;
            }
            set
            {
                // Both links stay null until assigned.
                m_UpdateZipLinkFanaLab = value;
                OnPropertyChanged("UpdateZipLinkFanaLab");
            }
        }
        public string UpdateZipLinkDriver
        {
            get
            {
                return m_UpdateZipLinkDriver;
            }
            set
            {
                m_UpdateZipLinkDriver = value;
                OnPropertyChanged("UpdateZipLinkDriver");
            }
        }
    }
}
