/*
 * Checks the game configuration loader and per-game telemetry setup against files the tests write
 * themselves. Each instance snapshots three registry keys and points the installation xml folder
 * at the test output's `xml` folder. It also points the appdata xml folder at a fresh temporary
 * folder. Tests then write custom game, car or game settings files there or under `My Games`, and
 * call `Initialize` again whenever they need the loader to re-read saved state. `Dispose` puts the
 * registry keys back, and each game-folder test removes its folder in `finally`.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using ObriRio;
using Xunit;

namespace ObriRio.Tests
{
    public class GameConfigTests : IDisposable
    {
        /// <summary>
        /// Each backup snapshots its key tree when the instance is built, and `Dispose` restores
        /// it. xUnit builds a new instance per test, so registry writes made through the code under
        /// test never carry from one test into the next.
        /// </summary>
        private readonly RegistryBackup[] m_Registry = { new RegistryBackup(REGISTRY.SUBKEY.GAMES),
            new RegistryBackup("SOFTWARE\\Welmenia\\PodiumSuite\\Settings\\Port"), new RegistryBackup("SOFTWARE\\Welmenia\\PodiumSuite\\Settings\\PortForeward") };
        /// <summary>
        /// This initializer runs before the constructor. It records whether `My Games` was already
        /// there, so that `GameFolderDelete` removes that folder only when a test created it.
        /// </summary>
        private readonly bool m_MyGamesExisted = Directory.Exists(MyGames);

        public GameConfigTests()
        {
            // The test host's base directory has no trailing separator, unlike the program's.
            DIR.INSTALLATIONXMLFOLDER = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "xml");
            // A random name per instance gives every test an empty appdata folder, so custom game
            // or car files written by one test are never read by another.
            DIR.APPDATAXMLFOLDER = Path.Combine(Path.GetTempPath(), "gameconfig" + Path.GetRandomFileName());
            Directory.CreateDirectory(DIR.APPDATAXMLFOLDER);
        }

        public void Dispose()
        {
            foreach (RegistryBackup Backup in m_Registry)
                Backup.Dispose();
        }

        // Game folders hang off Personal ($HOME under Mono, fixed at start-up): each test makes its own and removes it.
        private static readonly string MyGames = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "My Games");

        /// <summary>
        /// The assert makes the test stop before touching a folder that already exists. Without it,
        /// the recursive delete in `finally` would wipe a real game folder of the user running the
        /// tests.
        /// </summary>
        private static string GameFolder(string Relative)
        {
            string Folder = Path.Combine(MyGames, Relative);
            Assert.False(Directory.Exists(Folder), Folder + " already exists");
            Directory.CreateDirectory(Folder);
            return Folder;
        }

        private void GameFolderDelete(string Game)
        {
            // The game folder has to go first; otherwise the emptiness check below always sees it
            // and `My Games` is never removed.
            Directory.Delete(Path.Combine(MyGames, Game), true);
            if (!m_MyGamesExisted && !Directory.EnumerateFileSystemEntries(MyGames).Any())
                Directory.Delete(MyGames);
        }

        /// <summary>
        /// Overwrites the single custom game file with one game whose minor id is always 1000 and
        /// which lists two exe names. Passing a distinct major id per test keeps tests from
        /// matching each other's games.
        /// </summary>
        private static void WriteCustomGame(int MajorId)
        {
            File.WriteAllText(Path.Combine(DIR.APPDATAXMLFOLDER, FILE.CUSTOMGAMEXML),
                "<Config><Game majorId=\"" + MajorId + "\" minorId=\"1000\" isSupported=\"true\"><title>My Game</title><img>my.png</img>" +
                "<exe>mygame.exe</exe><exe>mygame64.exe</exe><steamlaunch id=\"000000\">steam://rungameid/000000</steamlaunch><exelaunch>C:\\my.exe</exelaunch></Game></Config>");
        }

        [Fact]
        public void ShippedAndCustomGamesAreListedAndFound()
        {
            WriteCustomGame(1001);
            var Config = new PCXmlFileGameConfig();
            Assert.True(Config.Initialize());

            // The index found here addresses all of the parallel lists (`IsCustomGameList`,
            // `TitleList`, `TelemetryListList`).
            int Custom = Config.GameIndexGet(1001, 1000);
            Assert.True(Custom >= 0);
            Assert.True(Config.IsCustomGameList[Custom]);
            Assert.Equal("My Game", Config.TitleList[Custom]);
            // The file lists `mygame64.exe` in lower case, so this requires exe lookup to ignore
            // case and to match any of a game's exe entries, not only the first.
            Assert.Equal(Custom, Config.GameIndexGet("exe", "MyGame64.exe"));
            // The custom game XML names no telemetry fields, so its telemetry list is expected to
            // be empty rather than null.
            Assert.Empty(Config.TelemetryListList[Custom]);

            int F1 = Config.GameIndexGet(4, 7);
            Assert.False(Config.IsCustomGameList[F1]);
            Assert.Equal(F1, Config.GameIndexGet("exe", "F1_2021_dx12.exe"));
            Assert.Contains("IsDrsAllowed", Config.TelemetryListList[F1]);
            Assert.Contains("Speed", Config.TelemetryListList[Config.GameIndexGet(0, 0)]);
            // Each per-game list is expected to have one entry per game, so `Count` and
            // `AttributeList.Count` must agree.
            Assert.Equal(Config.Count, Config.AttributeList.Count);

            Assert.Equal(-1, Config.GameIndexGet(77, 77));
            Assert.Equal(-1, Config.GameIndexGet("exe", "notepad.exe"));
        }

        [Fact]
        public void FavoriteIsKeptUntilTheCustomGameIsDeleted()
        {
            WriteCustomGame(1002);
            var Config = new PCXmlFileGameConfig();
            Config.Initialize();
            // The favorite must outlive a full reload, since the `Initialize` on the next line
            // rebuilds the lists from stored state.
            Config.IsFavoriteSaveChanges(1002, 1000, true);
            Config.Initialize();
            Assert.True(Config.IsFavoriteList[Config.GameIndexGet(1002, 1000)]);

            // Deleting the custom game must also drop its stored favorite: re-adding the same ids
            // at 96 must come back as not a favorite.
            Config.CustomGameDelete(1002, 1000);
            Config.Initialize();
            Assert.Equal(-1, Config.GameIndexGet(1002, 1000));

            WriteCustomGame(1002);
            Config.Initialize();
            Assert.False(Config.IsFavoriteList[Config.GameIndexGet(1002, 1000)]);
        }

        [Fact]
        public void SteamManifestMarksGameInstalled()
        {
            var Config = new PCXmlFileGameConfig();
            Config.Initialize();
            // Each pair is a library and a manifest path. Calling `Initialize` again is what makes
            // the loader read back the installed flag recorded by this search.
            Config.SearchSteamGames(new List<KeyValuePair<string, string>> { new KeyValuePair<string, string>("lib", "lib\\SteamApps\\appmanifest_244210.acf") });
            Config.Initialize();
            Assert.True(Config.IsSteamInstalledList[Config.GameIndexGet(0, 0)]);
            Assert.False(Config.IsSteamInstalledList[Config.GameIndexGet(0, 1)]);
        }

        [Fact]
        public void CustomCarsMergeIntoTheCarList()
        {
            // Custom cars are merged over shipped ones: `car_b` from the custom file replaces `B`
            // with `B2`, and `car_c` is added, giving three keys.
            File.WriteAllText(Path.Combine(DIR.APPDATAXMLFOLDER, FILE.CARSLIST_AC), "<CarName><car_a CarName=\"A\" /><car_b CarName=\"B\" /></CarName>");
            File.WriteAllText(Path.Combine(DIR.APPDATAXMLFOLDER, FILE.CARSLIST_AC_CUSTOM), "<CarName><car_b CarName=\"B2\" /><car_c CarName=\"C\" /></CarName>");
            File.WriteAllText(Path.Combine(DIR.APPDATAXMLFOLDER, FILE.PROFILECARSLIST_AC), "<ProfileName><car_a Profile=\"fast.pws\" CarName=\"A\" /></ProfileName>");
            var Config = new PCXmlFileGameConfig();

            // The `SortedDictionary` orders keys by ordinal string comparison, which is why the
            // expected order at 121 is `car_a`, `car_b`, `car_c`.
            var Cars = Config.AssettoCorsaCustomCarListGet(new SortedDictionary<string, string>(Config.AssettoCorsaCarListGet()));
            Assert.Equal(new[] { "car_a", "car_b", "car_c" }, Cars.Keys);
            Assert.Equal("B2", Cars["car_b"]);
            Assert.Equal("fast.pws", Config.AssettoCorsaProfileCarListGet()["car_a"]);
            // No rF2 car file is written here, and the list is expected to be empty rather than an
            // error.
            Assert.Empty(Config.rF2CarListGet());
        }

        [Fact]
        public void Wrc23TelemetryWithItsPacketInPlaceMovesItToTheDefaultPortWithoutPrompt()
        {
            string UdpFolder = GameFolder(Path.Combine("WRC", "telemetry", "udp"));
            string ConfigFile = Path.Combine(MyGames, "WRC", "telemetry", "Config.json");
            try
            {
                // Reading installation files from the temp folder makes the packet file written on
                // the next line the one that `Enable` copies into the game's udp folder (checked
                // at 144).
                DIR.INSTALLATIONXMLFOLDER = DIR.APPDATAXMLFOLDER;
                File.WriteAllText(Path.Combine(DIR.APPDATAXMLFOLDER, "wrc_fanalab.json"), "{}");
                // The second packet already exists and is enabled but listens on port 1234.
                // `Enable` is expected to move it to the default port without a prompt (null
                // argument) and to leave the first packet on 20777.
                File.WriteAllText(ConfigFile, "{\"udp\":{\"packets\":[{\"structure\":\"wrc\",\"port\":20777},{\"structure\":\"wrc_fanalab\",\"port\":1234,\"bEnabled\":true}]}}");
                string Message = "";
                Assert.True(PCGameFeatureTelemetry.Enable(16, 0, "", null, ref Message));
                Assert.Equal("EA WRC: Config file setup success", Message);

                var Packets = JsonConvert.DeserializeObject<Root>(File.ReadAllText(ConfigFile)).udp.packets;
                Assert.Equal(new[] { 20777, 20888 }, Packets.Select(Packet => Packet.port));
                Assert.True(Packets[1].bEnabled);
                Assert.True(File.Exists(Path.Combine(UdpFolder, "wrc_fanalab.json")));
                string Port = "", Foreward = "";
                // The default receive port and forward port for game (16, 0) are expected to be
                // 20888 and 20889, matching the port written into the packet.
                Assert.True(PCGameFeatureTelemetry.UdpPortDefaultLoad(16, 0, ref Port, ref Foreward));
                Assert.Equal("20888/20889", Port + "/" + Foreward);
            }
            finally
            {
                GameFolderDelete("WRC");
            }
        }

        [Fact]
        public void F1StatusReadsTelemetryAndTheNativeLedSwitch()
        {
            // Only the folder exists at first, so the telemetry `Enable` at 162 finds no settings
            // file and has to fail.
            string XmlFile = Path.Combine(GameFolder(Path.Combine("F1 24", "hardwaresettings")), "hardware_settings_config.xml");
            try
            {
                string Message = "";
                Assert.False(PCGameFeatureTelemetry.Enable(4, 10, "", null, ref Message));
                Assert.StartsWith("F1 24: Config file setup failed!", Message);

                File.WriteAllText(XmlFile, "<hardware_settings_config><motion><udp enabled=\"false\" port=\"20777\" /></motion><led_display jalnerioNativeSupport=\"false\" /></hardware_settings_config>");
                // Both flags start true, so the assert at 168 proves `StatusGet` wrote false into
                // them and did not just leave them alone.
                bool Telemetry = true, Native = true;
                Assert.True(PCGameFeatureTelemetry.StatusGet(4, 10, ref Telemetry, ref Native));
                Assert.False(Telemetry || Native);

                // Only the LED attribute is switched here; the telemetry `enabled` attribute is
                // set to `TRUE` by hand next. The upper case checks that the status read ignores
                // case.
                Assert.True(PCGameFeatureNativeLed.Enable(4, 10, "", null, ref Message));
                Assert.Equal("F1 24: Config file setup success", Message);
                File.WriteAllText(XmlFile, File.ReadAllText(XmlFile).Replace("enabled=\"false\"", "enabled=\"TRUE\""));
                Assert.True(PCGameFeatureTelemetry.StatusGet(4, 10, ref Telemetry, ref Native));
                Assert.True(Telemetry && Native);

                Telemetry = Native = false;
                // Minor id 11 is expected to have no status to read, so the call fails and both
                // flags stay false.
                Assert.False(PCGameFeatureTelemetry.StatusGet(4, 11, ref Telemetry, ref Native));
                Assert.False(Telemetry || Native);
            }
            finally
            {
                GameFolderDelete("F1 24");
            }
        }
    }
}
