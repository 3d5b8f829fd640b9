/*
 * Tests write a settings XML with a Version attribute to a temp file, run PWSProfile.Update across
 * versions, and reload the file to check it. As asserted here, Update returns 0 after a
 * conversion, 1 when the file's version is newer than the target, and -1 for unreadable content, a
 * null or non-numeric version, or a malformed legacy entry. On -1 the file is left byte-for-byte
 * unchanged. Converted features are stored as JSON inside a named root child, read with
 * GetJsonElement and parsed by FeaturePropertyUtilJsonParser. The last test checks a RevLedProfile
 * JSON round trip on its own.
 */
using System.IO;
using System.Linq;
using System.Xml.Linq;
using FeatureControl;
using ObriRio;
using ProfileUpdater;
using Xunit;

public class ProfileUpdaterTests
{
    /// <summary>
    /// GetTempFileName creates an empty file, which Save then overwrites with the given root.
    /// </summary>
    static string NewFile(XElement Root)
    {
        var file = Path.GetTempFileName();
        Root.Save(file);
        return file;
    }

    /// <summary>
    /// Returns the JSON text stored under the named child of the file's root element.
    /// </summary>
    static string Json(string File, string Name) => PCBehaviorXMLUtility.GetJsonElement(XDocument.Load(File).Root, Name);

    [Fact]
    public void Update47To48RenumbersButtonLedChannels()
    {
        var profile = new FPButtonLedProfile();
        // Twelve default buttons per list make indices 0 and 11 valid for the channels set below.
        foreach (var list in new[] { profile.ButtonLedsBMW, profile.ButtonLedsBMR, profile.ButtonLedsGTSWX })
            for (int i = 0; i < 12; i++)
                list.Add(new FPButtonLed());
        // After 4.7 to 4.8, ISP2PAVAILABLE must read back as FLAGSALL and ISINDICATORLEFT as
        // FLAGWHITE, while WHEELSPIN stays as it is.
        profile.ButtonLedsBMW[0].Telemetry.HighPrio.Channel = TelmetryChannel.ISP2PAVAILABLE;
        profile.ButtonLedsBMR[11].Telemetry.LowPrio.Channel = TelmetryChannel.ISINDICATORLEFT;
        profile.ButtonLedsGTSWX[3].Telemetry.MedPrio.Channel = TelmetryChannel.WHEELSPIN;
        var file = NewFile(new XElement("Settings", new XAttribute("Version", "4.7"),
            PCBehaviorXMLUtility.GetXElement("ButtonLedProfile", FeaturePropertyUtilJsonParser.ButtonLedProfileToJson(profile))));

        Assert.Equal(0, PWSProfile.Update(file, "4.7", "4.8"));

        Assert.Equal("4.8", XDocument.Load(file).Root.Attribute("Version").Value);
        var updated = FeaturePropertyUtilJsonParser.ButtonLedFromJson(Json(file, "ButtonLedProfile"));
        Assert.Equal(TelmetryChannel.FLAGSALL, updated.ButtonLedsBMW[0].Telemetry.HighPrio.Channel);
        Assert.Equal(TelmetryChannel.FLAGWHITE, updated.ButtonLedsBMR[11].Telemetry.LowPrio.Channel);
        Assert.Equal(TelmetryChannel.WHEELSPIN, updated.ButtonLedsGTSWX[3].Telemetry.MedPrio.Channel);
    }

    [Fact]
    public void Update21RunsWholeChain()
    {
        // Every legacy flag node packs the LED colours 5,4,3,2,1,0 (4 bits each from bit 12).
        var names = new[] { "WheelSpin", "WheelLock", "IsInPit", "IsPitLimiterOn", "IsAbsInAction", "IsTcInAction", "IsDrsAllowed", "IsDrsActive", "IsFlagRed", "IsFlagYellow", "IsFlagBlue", "IsFlagGreen", "IsFlagWhite" };
        // Only IsFlagBlue is marked disabled, which is checked later as IsActive false. The legacy
        // brightness 3 is expected to come out as 100.
        var flags = new XElement("LedFlags", new XElement("Enabled", "True"), new XElement("Brightness", "3"),
            names.Select(n => new XElement(n, new XAttribute("Disabled", n == "IsFlagBlue" ? "true" : "false"), 0x543210000L)));
        // BME="True" on Device is expected to become ButtonModuleType "1". The ITM display
        // duration 5 must become 5000 in DisplayDurationInMs.
        var file = NewFile(new XElement("Settings", new XAttribute("Version", "2.1"),
            new XElement("Device", new XAttribute("BME", "True")), new XElement("Game", new XAttribute("MajorId", "5"), new XAttribute("MinorId", "1")), flags,
            new XElement("ITM", new XElement("Enabled", "true"), new XElement("PAGEIDX_FAV", "4"), new XElement("ITM_DISPLAY_DURATION", "5"), new XElement("ITM_PARAM_VAL_CHANGED_LAP", "true"))));

        // A single call from 2.1 to 4.8 must apply every intermediate step and leave no legacy
        // LedFlags or ITM node behind.
        Assert.Equal(0, PWSProfile.Update(file, "2.1", "4.8"));

        var root = XDocument.Load(file).Root;
        Assert.Equal("4.8", root.Attribute("Version").Value);
        Assert.Null(root.Element("LedFlags"));
        Assert.Null(root.Element("ITM"));
        Assert.Equal("1", root.Element("Device").Attribute("ButtonModuleType").Value);
        var flagLeds = FeaturePropertyUtilJsonParser.FlagLedsFromJson(Json(file, "FlagLed"));
        Assert.True(flagLeds.IsEnabled);
        Assert.Equal(100, flagLeds.Brightness);
        Assert.Equal(new[] { 5, 4, 3, 2, 1, 0 }, flagLeds.WheelSpin.ColorStrip.Colors.Select(c => c.ColorIndex));
        Assert.False(flagLeds.IsFlagBlue.IsActive);
        // "ITMPRofile" is the element name the converted ITM JSON is read from.
        var itm = FeaturePropertyUtilJsonParser.ITMProfileFromJSON(Json(file, "ITMPRofile"));
        Assert.Equal(4, itm.BaseProfile.PageFavIDX);
        Assert.Equal(5000, itm.BaseProfile.DisplayDurationInMs);
        Assert.True(itm.BaseProfile.ShowLapChange);
    }

    /// <summary>
    /// Builds a legacy rev-LED node with minimum 1000, the given maximum, and nine thresholds 4100
    /// to 4900 (4000 + 100·i for i = 1..9). It also adds flash 5500, interval 200 and an Rpm node.
    /// </summary>
    static XElement RevLedRaw(string Name, int Max) => new XElement(Name,
        new XElement("RpmSliderRawRpmMin", 1000), new XElement("RpmSliderRawRpmMax", Max),
        Enumerable.Range(1, 9).Select(i => new XElement("RpmSliderRaw" + i, 4000 + 100 * i)),
        new XElement("RpmSliderRawFlash", 5500), new XElement("RpmSliderRawFlashIntervall", 200), new XElement("Rpm", new XAttribute("Disabled", "false"), 0));

    [Fact]
    public void Update21KeepsWheelAndBaseRevLedsApartWithoutDisplayLed()
    {
        // Without a DisplayLed node, the wheel and base entries are given different maxima (9000
        // and 12000), so the test can tell their outputs apart.
        var file = NewFile(new XElement("Settings", new XAttribute("Version", "2.1"), new XElement("Device"),
            new XElement("Game", new XAttribute("MajorId", "5"), new XAttribute("MinorId", "1")), RevLedRaw("RevLedRaw", 9000), RevLedRaw("RevLedRawBase", 12000)));

        Assert.Equal(0, PWSProfile.Update(file, "2.1", "4.8"));

        var wheel = FeaturePropertyUtilJsonParser.RevLedProfileFromJson(Json(file, "RevLedProfileWheel"));
        Assert.Equal(9000u, wheel.MaxRPMUI);
        Assert.Equal(12000u, FeaturePropertyUtilJsonParser.RevLedProfileFromJson(Json(file, "RevLedProfileBase")).MaxRPMUI);
        // The pit lane shows the blue in-pit pattern, not the red limiter one.
        Assert.Equal(new[] { 1, 1, 0, 0, 0, 0, 0, 1, 1 }, wheel.PitLaneColorStrip.Colors.Select(c => c.ColorIndex));
    }

    [Fact]
    public void Update21LeavesAFileWithABrokenRevLedEntryAsItWas()
    {
        var raw = RevLedRaw("RevLedRaw", 9000);
        // Removing threshold 5 leaves a gap in the nine slots. Update must reject the file with
        // -1, and the text saved beforehand must still match.
        raw.Element("RpmSliderRaw5").Remove();
        var file = NewFile(new XElement("Settings", new XAttribute("Version", "2.1"), new XElement("Device"), raw));
        var before = File.ReadAllText(file);

        Assert.Equal(-1, PWSProfile.Update(file, "2.1", "4.8"));

        Assert.Equal(before, File.ReadAllText(file));
    }

    [Fact]
    public void Update39ConvertsButtonLedsThatLackSomeColours()
    {
        // Button1 carries only one colour value. The conversion must still succeed and remove the
        // legacy node.
        var file = NewFile(new XElement("Settings", new XAttribute("Version", "3.9"),
            new XElement("LedBacklightButtons", new XElement("Enabled", "True"), new XElement("Button1_RedNormal", "5"))));

        Assert.Equal(0, PWSProfile.Update(file, "3.9", "4.0"));

        Assert.Null(XDocument.Load(file).Root.Element("LedBacklightButtons"));
    }

    [Fact]
    public void UpdateReportsNewerAndUnreadableFiles()
    {
        var file = Path.GetTempFileName();
        File.WriteAllText(file, "no xml");
        // The file's content is not XML, yet 4.9 against a 4.8 target still returns 1. An older
        // version with the same content gives -1, as do null and "abc".
        Assert.Equal(1, PWSProfile.Update(file, "4.9", "4.8"));
        Assert.Equal(-1, PWSProfile.Update(file, "4.7", "4.8"));
        Assert.Equal(-1, PWSProfile.Update(file, null, "4.8"));
        Assert.Equal(-1, PWSProfile.Update(file, "abc", "4.8"));
        Assert.Equal("no xml", File.ReadAllText(file));
    }

    [Fact]
    public void RevLedProfileJsonRoundTrip()
    {
        // Pit-lane LED 2 gets colour 3. The appended gear profile sets its last threshold slot
        // (index 8 of nine) to 7900, which must come back as its maximum.
        var profile = new RevLedProfile { IsEnabled = true, MaxRPMUI = 9000, PitLaneInterval = 500, GameMajorId = 7 };
        profile.PitLaneColorStrip.LedColorSet(2, new LedColor(3));
        var gear = new RevLedGearProfile { PeriodFlashRaw = 120 };
        gear.RPMRawThreshold[8] = 7900;
        profile.RPMGearProfileSetOrAppend(gear, -1, false);

        var copy = FeaturePropertyUtilJsonParser.RevLedProfileFromJson(FeaturePropertyUtilJsonParser.RevLedsToJson(profile));

        // Serializing the original and the copy must give identical strings. An empty or malformed
        // JSON input must parse to null.
        Assert.Equal(FeaturePropertyUtilJsonParser.RevLedsToJson(profile), FeaturePropertyUtilJsonParser.RevLedsToJson(copy));
        Assert.Equal(9, copy.PitLaneColorStrip.Colors.Count);
        Assert.Equal(9, copy.RevLedGearDefault.RPMRawThreshold.Count);
        Assert.Equal(7900, copy.RPMGearProfileGet(-1, false).MaxRPMRawThreshold());
        Assert.Null(FeaturePropertyUtilJsonParser.RevLedProfileFromJson(""));
        Assert.Null(FeaturePropertyUtilJsonParser.RevLedProfileFromJson("{broken"));
    }
}
