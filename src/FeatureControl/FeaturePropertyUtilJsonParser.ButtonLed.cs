/*
 * Adds JSON conversion for the two button LED profile forms, using the same ToJson, FromJson and
 * settings as the other profiles, so reading either form gives null on empty or unreadable text.
 */
using ObriRio;
using ProfileUpdater;

namespace FeatureControl
{
    /// <summary>
    /// Button LED profiles; both forms are stored under the ButtonLedProfile element.
    /// </summary>
    public static partial class FeaturePropertyUtilJsonParser
    {
        public static string ButtonLedProfileToJson(FPButtonLedProfile Profile) => ToJson(Profile);
        public static FPButtonLedProfile ButtonLedFromJson(string Json) => FromJson<FPButtonLedProfile>(Json);
        public static string ButtonLedProfileToJsonVariant1(FPButtonLedProfileVariant1 Profile) => ToJson(Profile);
        public static FPButtonLedProfileVariant1 ButtonLedFromJsonVariant1(string Json) => FromJson<FPButtonLedProfileVariant1>(Json);
    }
}
