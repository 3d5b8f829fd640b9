/*
 * Converts the stored profile types to and from JSON with Newtonsoft.Json and one shared settings
 * object. Each public method forwards to ToJson or FromJson, so every profile type is written and
 * read the same way. Reading never throws: empty text and failures both come back as null, and
 * failures are logged.
 */
using System;
using Newtonsoft.Json;
using ObriRio;

namespace FeatureControl
{
    /// <summary>
    /// JSON form of the profiles stored in .pws files. Public field names are the persisted keys.
    /// FromJson gives null for empty or unreadable text.
    /// </summary>
    public static partial class FeaturePropertyUtilJsonParser
    {
        // Replace: lists and strips filled by constructors are overwritten, not appended to.
        private static readonly JsonSerializerSettings m_Settings = new JsonSerializerSettings
        {
            ObjectCreationHandling = ObjectCreationHandling.Replace
        };

        private static string ToJson(object Profile)
        {
            // ObjectCreationHandling only affects reading, so writing is plain Newtonsoft
            // serialization of the public fields.
            return JsonConvert.SerializeObject(Profile, m_Settings);
        }

        private static T FromJson<T>(string Json) where T : class
        {
            // Whitespace-only text counts as empty and returns null without logging.
            if (string.IsNullOrWhiteSpace(Json))
            {
                return null;
            }
            try
            {
                // With Replace, a list in the JSON takes the place of the one the constructor
                // creates: a stored two-entry forward gear list loads as two entries, not three.
                return JsonConvert.DeserializeObject<T>(Json, m_Settings);
            }
            catch (Exception ex)
            {
                // Any exception, such as malformed text or a value of the wrong type, is logged
                // with the target type name and returned as null, so callers must check for null.
                LOGGER.Trace(LOG_LEVEL.ERROR, "FeaturePropertyUtilJsonParser::FromJson<" + typeof(T).Name + "> | Failed! " + ex.Message);
                return null;
            }
        }

        public static string FlagLedsToJson(FlagLedsProfile Profile) => ToJson(Profile);
        public static FlagLedsProfile FlagLedsFromJson(string Json) => FromJson<FlagLedsProfile>(Json);
        public static string RevLedsToJson(RevLedProfile Profile) => ToJson(Profile);
        public static RevLedProfile RevLedProfileFromJson(string Json) => FromJson<RevLedProfile>(Json);
        public static string DisplayLedProfileToJson(DisplayLedProfile Profile) => ToJson(Profile);
        public static DisplayLedProfile DisplayLedProfileFromJson(string Json) => FromJson<DisplayLedProfile>(Json);
        public static string ITMProfileToJson(ITMProfile Profile) => ToJson(Profile);
        public static ITMProfile ITMProfileFromJSON(string Json) => FromJson<ITMProfile>(Json);
        /// <summary>
        /// Same conversion as ITMProfileFromJSON under a second name.
        /// </summary>
        public static ITMProfile ItmFromJson(string Json) => FromJson<ITMProfile>(Json);
        public static string VibrationProfileToJson(VibrationProfile Profile) => ToJson(Profile);
        public static VibrationProfile VibrationProfileFromJson(string Json) => FromJson<VibrationProfile>(Json);
        public static string FFBProfileToJson(FeaturePropertyDynamicFFB Profile) => ToJson(Profile);
        public static FeaturePropertyDynamicFFB FFBProfileFromJson(string Json) => FromJson<FeaturePropertyDynamicFFB>(Json);
        public static string TuningMenuProfileToJson(FeaturePropertyTuningMenu Profile) => ToJson(Profile);
        public static FeaturePropertyTuningMenu TuningMenuProfileFromJson(string Json) => FromJson<FeaturePropertyTuningMenu>(Json);
    }
}
