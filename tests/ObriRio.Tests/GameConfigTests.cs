using System.Collections.Generic;
using System.IO;
using ObriRio;
using Xunit;

namespace ObriRio.Tests
{
    public class GameConfigTests
    {
        public GameConfigTests()
        {
            // The test host's base directory has no trailing separator, unlike the program's.
            DIR.INSTALLATIONXMLFOLDER = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "xml");
            DIR.APPDATAXMLFOLDER = Path.Combine(Path.GetTempPath(), "gameconfig" + Path.GetRandomFileName());
            Directory.CreateDirectory(DIR.APPDATAXMLFOLDER);
        }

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

            int Custom = Config.GameIndexGet(1001, 1000);
            Assert.True(Custom >= 0);
            Assert.True(Config.IsCustomGameList[Custom]);
            Assert.Equal("My Game", Config.TitleList[Custom]);
            Assert.Equal(Custom, Config.GameIndexGet("exe", "MyGame64.exe"));
            Assert.Empty(Config.TelemetryListList[Custom]);

            int F1 = Config.GameIndexGet(4, 7);
            Assert.False(Config.IsCustomGameList[F1]);
            Assert.Equal(F1, Config.GameIndexGet("exe", "F1_2021_dx12.exe"));
            Assert.Contains("IsDrsAllowed", Config.TelemetryListList[F1]);
            Assert.Contains("Speed", Config.TelemetryListList[Config.GameIndexGet(0, 0)]);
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
            Config.IsFavoriteSaveChanges(1002, 1000, true);
            Config.Initialize();
            Assert.True(Config.IsFavoriteList[Config.GameIndexGet(1002, 1000)]);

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
            Config.SearchSteamGames(new List<KeyValuePair<string, string>> { new KeyValuePair<string, string>("lib", "lib\\SteamApps\\appmanifest_244210.acf") });
            Config.Initialize();
            Assert.True(Config.IsSteamInstalledList[Config.GameIndexGet(0, 0)]);
            Assert.False(Config.IsSteamInstalledList[Config.GameIndexGet(0, 1)]);
        }

        [Fact]
        public void CustomCarsMergeIntoTheCarList()
        {
            File.WriteAllText(Path.Combine(DIR.APPDATAXMLFOLDER, FILE.CARSLIST_AC), "<CarName><car_a CarName=\"A\" /><car_b CarName=\"B\" /></CarName>");
            File.WriteAllText(Path.Combine(DIR.APPDATAXMLFOLDER, FILE.CARSLIST_AC_CUSTOM), "<CarName><car_b CarName=\"B2\" /><car_c CarName=\"C\" /></CarName>");
            File.WriteAllText(Path.Combine(DIR.APPDATAXMLFOLDER, FILE.PROFILECARSLIST_AC), "<ProfileName><car_a Profile=\"fast.pws\" CarName=\"A\" /></ProfileName>");
            var Config = new PCXmlFileGameConfig();

            var Cars = Config.AssettoCorsaCustomCarListGet(new SortedDictionary<string, string>(Config.AssettoCorsaCarListGet()));
            Assert.Equal(new[] { "car_a", "car_b", "car_c" }, Cars.Keys);
            Assert.Equal("B2", Cars["car_b"]);
            Assert.Equal("fast.pws", Config.AssettoCorsaProfileCarListGet()["car_a"]);
            Assert.Empty(Config.rF2CarListGet());
        }
    }
}
