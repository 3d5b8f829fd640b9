/*
 * Builds throwaway Steam layouts under the temp folder. `MakeManifest` writes app manifest files,
 * and `MakeSteam` writes `libraryfolders.vdf` listing the library paths and stores the root in the
 * HKCU Steam key. Each test backs up that key before `MakeSteam` writes to it, then checks what
 * `PCGameSteamFiles.Initialize` finds.
 */
using System.IO;
using System.Linq;
using ObriRio;
using Xunit;

namespace ObriRio.Tests
{
    public class SteamTests
    {
        private static string MakeSteam(string Root, params string[] Libraries)
        {
            Directory.CreateDirectory(Path.Combine(Root, "steam", "SteamApps"));
            // For one library `L` this produces an entry keyed `"0"` whose `"path"` is `L`. Each
            // further library gets the next index.
            string Vdf = "\"libraryfolders\"\n{\n";
            for (int i = 0; i < Libraries.Length; i++)
            {
                Vdf += "\t\"" + i + "\"\n\t{\n\t\t\"path\"\t\t\"" + Libraries[i] + "\"\n\t}\n";
            }
            File.WriteAllText(Path.Combine(Root, "steam", "SteamApps", "libraryfolders.vdf"), Vdf + "}\n");
            PCUtilRegistry.SetRegistryValueCurrentUser(REGISTRY.SUBKEY.STEAM, REGISTRY.KEYSTEAM.STEAM, Path.Combine(Root, "steam"));
            return Root;
        }

        private static void MakeManifest(string Library, string Id, string Name)
        {
            Directory.CreateDirectory(Path.Combine(Library, "SteamApps"));
            // `installdir` is set to the same text as `name`, so lookups of `installdir` return
            // the name passed in.
            File.WriteAllText(Path.Combine(Library, "SteamApps", "appmanifest_" + Id + ".acf"),
                "\"AppState\"\n{\n\t\"appid\"\t\t\"" + Id + "\"\n\t\"name\"\t\t\"" + Name + "\"\n\t\"installdir\"\t\t\"" + Name + "\"\n}\n");
        }

        [Fact]
        public void LibraryScanFindsManifestsAndSkipsMissingLibrary()
        {
            string Root = Path.Combine(Path.GetTempPath(), "steamtest" + Path.GetRandomFileName());
            string Library = Path.Combine(Root, "library");
            MakeManifest(Library, "244210", "assettocorsa");
            MakeManifest(Library, "805550", "acc");
            using var Backup = new RegistryBackup(REGISTRY.SUBKEY.STEAM);
            // The nonexistent library is listed first, so the scan has to carry on past it to
            // reach the real one.
            MakeSteam(Root, Path.Combine(Root, "missing"), Library);

            var Steam = new PCGameSteamFiles();
            Assert.True(Steam.Initialize());

            // The root's own SteamApps folder has no manifests, so both entries must come from
            // `Library`.
            Assert.Equal(2, Steam.AppManifestFileNameList.Count);
            Assert.All(Steam.AppManifestFileNameList, Entry => Assert.StartsWith(Library, Entry.Key));
            Assert.DoesNotContain(Steam.SteamAppsDirectoriesList, Dir => Dir.StartsWith(Path.Combine(Root, "missing")));
            string Value = "";
            Assert.True(Steam.AppManifestFileValueGet("805550", "installdir", ref Value));
            Assert.Equal("acc", Value);
            Assert.False(Steam.AppManifestFileValueGet("999", "installdir", ref Value));
            // A failed lookup leaves `Value` as it was.
            Assert.Equal("acc", Value);
        }

        [Fact]
        public void ManifestIsFoundByItsWholeIdNotByDigitsInAnotherId()
        {
            string Root = Path.Combine(Path.GetTempPath(), "steamtest" + Path.GetRandomFileName());
            string Library = Path.Combine(Root, "library");
            // The decoy id contains `244210` as a substring, so a lookup that matched part of a
            // file name could return `decoy` instead of `assettocorsa`.
            MakeManifest(Path.Combine(Root, "steam"), "1244210", "decoy");
            MakeManifest(Library, "244210", "assettocorsa");
            using var Backup = new RegistryBackup(REGISTRY.SUBKEY.STEAM);
            MakeSteam(Root, Library);

            var Steam = new PCGameSteamFiles();
            Assert.True(Steam.Initialize());

            string Value = "";
            Assert.True(Steam.AppManifestFileValueGet("244210", "installdir", ref Value));
            Assert.Equal("assettocorsa", Value);
            string Directory = "";
            Assert.True(Steam.AppManifestFilePathGet("244210", ref Directory));
            Assert.StartsWith(Library, Directory);
        }
    }
}
