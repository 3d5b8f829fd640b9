/*
 * Loads one of five hint-string XAML dictionaries, chosen by a per-user language index in the
 * registry, into the application resources on construction. LanguageSet stores a new index and
 * shows a restart prompt, because the dictionary is merged only in the constructor.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

namespace ObriRio
{
    class PCUIStrings
    {
        /// <summary>
        /// The stored language value indexes this array, and index 0 is the fallback.
        /// </summary>
        private Uri[] m_LanguageFiles = {
            new Uri("pack://siteoforigin:,,,/strings/HintsEnglish.xaml", UriKind.RelativeOrAbsolute),
            new Uri("pack://siteoforigin:,,,/strings/HintsGerman.xaml", UriKind.RelativeOrAbsolute),
            new Uri("pack://siteoforigin:,,,/strings/HintsFrench.xaml", UriKind.RelativeOrAbsolute),
            new Uri("pack://siteoforigin:,,,/strings/HintsItalian.xaml", UriKind.RelativeOrAbsolute),
            new Uri("pack://siteoforigin:,,,/strings/HintsSpanish.xaml", UriKind.RelativeOrAbsolute)
        };

        public PCUIStrings()
        {
            int Lang = 0;

            // check if exists
            if (!PCUtilRegistry.GetRegistryValueCurrentUser("SOFTWARE\\Welmenia\\PodiumSuite\\Settings", "Language", ref Lang))
            {
                // A missing value is created as 0, so later reads find it.
                PCUtilRegistry.CreateRegistryValueCurrentUser("SOFTWARE\\Welmenia\\PodiumSuite\\Settings", "Language", Lang);
            }

            // An out-of-range stored value, such as 7 with five files, falls back to 0 without
            // changing the registry.
            if (Lang < 0 || Lang >= m_LanguageFiles.Length)
            {
                Lang = 0;
            }
            Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary() { Source = m_LanguageFiles[Lang] });
        }

        public async Task<bool> LanguageSet(int Idx)
        {
            if (Idx < 0 || Idx >= m_LanguageFiles.Length)
            {
                return false;
            }

            PCUtilRegistry.SetRegistryValueCurrentUser("SOFTWARE\\Welmenia\\PodiumSuite\\Settings", "Language", Idx);
            // Returns the prompt's result; the new index is read only when the constructor next
            // runs.
            return await PCUiPrompt.Instance.Show("Restart", "FanaLab needs to restart for the language to take effect, only hover hints are affected", "Restart Now", "Later");
        }

    }
}
