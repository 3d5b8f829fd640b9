/*
 * Merges one of five hint-string dictionaries into the application resources, picked by a per-user
 * language index kept in the registry, and lets a new index be stored for the next start.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
namespace ObriRio
{
    class PCUiStrings
    {
        System.Uri[] m_LanguageFiles = new Uri[]
        {
            new Uri("pack://siteoforigin:,,,/strings/HintsEnglish.xaml", UriKind.RelativeOrAbsolute),
            new Uri("pack://siteoforigin:,,,/strings/HintsGerman.xaml", UriKind.RelativeOrAbsolute),
            new Uri("pack://siteoforigin:,,,/strings/HintsFrench.xaml", UriKind.RelativeOrAbsolute),
            new Uri("pack://siteoforigin:,,,/strings/HintsItalian.xaml", UriKind.RelativeOrAbsolute),
            new Uri("pack://siteoforigin:,,,/strings/HintsSpanish.xaml", UriKind.RelativeOrAbsolute),
        };
        public PCUiStrings()
        {
            int idx = 0;
            // When the read reports failure, the value is created from idx so later reads find it.
            if (!PCUtilRegistry.GetRegistryValueCurrentUser(
                @"SOFTWARE\Welmenia\PodiumSuite\Settings", "Language", ref idx))
            {
                PCUtilRegistry.CreateRegistryValueCurrentUser(
                    @"SOFTWARE\Welmenia\PodiumSuite\Settings", "Language", idx);
            }

            // A stored value outside the table, such as 7, falls back to entry 0 without being
            // rewritten.
            if (idx < 0 || idx >= m_LanguageFiles.Length)
            {
                idx = 0;
            }
            Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary() { Source = m_LanguageFiles[idx] });
        }

        public async Task<bool> LanguageSet(int Idx)
        {
            if (Idx < 0 || Idx >= m_LanguageFiles.Length)
            {
                return false;
            }
            // The dictionary already merged is not replaced, so the new index applies only when
            // this class is constructed again.
            PCUtilRegistry.SetRegistryValueCurrentUser(@"SOFTWARE\Welmenia\PodiumSuite\Settings", "Language", Idx);
            // Returns the prompt's answer; no restart happens here.
            return await PCUiPrompt.Instance.Show("Restart", "VelvaLio needs to restart for the language to take effect, only hover hints are affected", "Restart Now", "Later");
        }
    }
}
