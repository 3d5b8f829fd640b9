using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Dynamic;
using System.Globalization;
using System.Linq;

namespace ObriRio
{
    /// <summary>
    /// Latest telemetry frame shared by all workers: the JSON from the extractor and its
    /// Json.Decode result. The previous decoded frame is kept for IsDataChanged.
    /// </summary>
    public class PCGameTelemetryDataJsonShared
    {
        /// <summary>
        /// One row of the telemetry feed flyout.
        /// </summary>
        public class TelemetryItem
        {
            public string Key { get; set; }
            public string Value { get; set; }
        }

        /// <summary>
        /// GTData member name, JSON key, index into the JSON array (-1: plain value).
        /// </summary>
        private static readonly (string Name, string Key, int Index)[] m_GTDataKeys =
        {
            ("Major", "Major", -1), ("Minor", "Minor", -1), ("FrameID", "FrameId", -1), ("CarId", "CarId", -1), ("CarIdLong", "CarIdLong", -1),
            ("UnderPlayerControl", "UnderPlayerControl", -1), ("IsInGame", "IsInGame", -1), ("IsInPit", "IsInPit", -1), ("IsInPitLane", "IsInPitLane", -1),
            ("IsPitLimiterOn", "IsPitLimiterOn", -1), ("IsAbsActive", "IsAbsInAction", -1), ("IsTcActive", "IsTcInAction", -1),
            ("IsDrsAllowed", "IsDrsAllowed", -1), ("IsDrsActive", "IsDrsInAction", -1), ("IsP2PAvailable", "IsP2PAvailable", -1),
            ("IsP2PActive", "IsP2PActive", -1), ("IsLightsOn", "IsLightsOn", -1), ("IsRainLights", "IsRainLights", -1),
            ("IsFlashinglights", "IsFlashinglights", -1), ("IsDirectionLightsLeft", "IsDirectionLightsLeft", -1),
            ("IsDirectionLightsRight", "IsDirectionLightsRight", -1), ("IsFlagRed", "IsFlagRed", -1), ("IsFlagYellow", "IsFlagYellow", -1),
            ("IsFlagBlue", "IsFlagBlue", -1), ("IsFlagGreen", "IsFlagGreen", -1), ("IsFlagWhite", "IsFlagWhite", -1), ("IsFlagOrange", "IsFlagOrange", -1),
            ("RPM", "RPM", -1), ("MaxRPM", "MaxRPM", -1), ("iGear", "iGear", -1), ("sGear", "Gear", -1), ("LapNumber", "LapNumber", -1),
            ("LapTotal", "LapTotal", -1), ("Position", "Position", -1), ("CountCar", "CountCar", -1), ("Sector", "Sector", -1),
            ("TcValue", "TCGraphics", -1), ("AbsValue", "ABSGraphics", -1), ("EngineMap", "EngineMap", -1), ("ErsPowerLevel", "ErsPowerLevel", -1),
            ("BrakeBias", "BrakeBias", -1), ("BrakeBiasWhole", "BrakeBiasWhole", -1), ("BrakeBiasDecimal", "BrakeBiasDecimal", -1),
            ("SpeedInKMH", "Speed", -1), ("Brake", "Brake", -1), ("FuelInLiters_F", "Fuel_F", -1), ("FuelMaxInLiters_I", "FuelMax_I", -1),
            ("FuelInPercentage_F", "FuelInPercentage_F", -1), ("FuelMaxInLiters_F", "FuelMaxInLiters_F", -1), ("OilTemperatureInCelsius", "OilTemp", -1),
            ("TyreTemperatureFrontLeftInCelsius", "Tyre_FL_Temp", -1), ("TyreTemperatureFrontRightInCelsius", "Tyre_FR_Temp", -1),
            ("TyreTemperatureRearLeftInCelsius", "Tyre_RL_Temp", -1), ("TyreTemperatureRearRightInCelsius", "Tyre_RR_Temp", -1),
            ("TimeLapCurrent", "TimeLapCurrent", -1), ("TimeLapLast", "TimeLapLast", -1), ("TimeLapBest", "TimeLapBest", -1),
            ("DeltaLapTime", "Delta", -1), ("TimeCarAhead", "TimeCarAhead", -1), ("TimeCarBehind", "TimeCarBehind", -1),
            ("WheelSpinThreshold", "WheelSpinThreshold", -1), ("WheelLockThreshold", "WheelLockThreshold", -1),
            ("WheelAngularSpeedFrontLeft", "WheelAngularSpeed", 0), ("WheelAngularSpeedFrontRight", "WheelAngularSpeed", 1),
            ("WheelAngularSpeedRearLeft", "WheelAngularSpeed", 2), ("WheelAngularSpeedRearRight", "WheelAngularSpeed", 3),
            ("WheelSlipAngleFrontLeft", "SlipAngle", 0), ("WheelSlipAngleFrontRight", "SlipAngle", 1),
            ("WheelSlipAngleRearLeft", "SlipAngle", 2), ("WheelSlipAngleRearRight", "SlipAngle", 3),
            ("SuspensionTravelDeltaFrontLeft", "SuspensionTravelDelta", 0), ("SuspensionTravelDeltaFrontRight", "SuspensionTravelDelta", 1),
        };

        private dynamic m_DataDecoded;
        private dynamic m_DataDecodedPrevious;

        public string DataEncoded { get; set; } = "";

        /// <summary>
        /// Setting a new frame keeps the one before for IsDataChanged. Null means no data.
        /// </summary>
        public dynamic DataDecoded
        {
            get { return m_DataDecoded; }
            set
            {
                m_DataDecodedPrevious = m_DataDecoded;
                m_DataDecoded = value;
            }
        }

        /// <summary>
        /// Reads a key converted to T (object: the raw value, e.g. a DynamicJsonArray). A missing
        /// key returns false and leaves Value as it is.
        /// </summary>
        public bool DataGet<T>(string Key, ref T Value)
        {
            object Raw = PrivateValueGet(m_DataDecoded, Key);
            if (Raw == null)
                return false;
            try
            {
                Value = typeof(T) == typeof(object) ? (T)Raw : (T)Convert.ChangeType(Raw, typeof(T), CultureInfo.InvariantCulture);
                return true;
            }
            catch (Exception e)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameTelemetryDataJsonShared::DataGet failed! " + Key + ": " + e.Message);
                return false;
            }
        }

        /// <summary>
        /// True when the key is in the current frame and its value differs from the previous frame.
        /// </summary>
        public bool IsDataChanged(string Key)
        {
            object Value = PrivateValueGet(m_DataDecoded, Key);
            if (Value == null)
                return false;
            object Last = PrivateValueGet(m_DataDecodedPrevious, Key);
            if (Last == null)
                return true;
            if (Value is IEnumerable && !(Value is string))
                return !(Last is IEnumerable) || !((IEnumerable)Value).Cast<object>().SequenceEqual(((IEnumerable)Last).Cast<object>());
            return !Equals(Value, Last);
        }

        /// <summary>
        /// Builds the typed frame from the current JSON; keys the game did not send stay absent.
        /// </summary>
        public GameTelemetry.GTData GetGameTelemetryData()
        {
            GameTelemetry.GTData Data = new GameTelemetry.GTData();
            foreach (var Item in m_GTDataKeys)
            {
                object Value = PrivateValueGet(m_DataDecoded, Item.Key);
                if (Item.Index >= 0)
                {
                    object[] Items = (Value as IEnumerable)?.Cast<object>().ToArray();
                    Value = (Items != null && Item.Index < Items.Length) ? Items[Item.Index] : null;
                }
                Data.Set(Item.Name, Value);
            }
            return Data;
        }

        /// <summary>
        /// One row per JSON key of the current frame; arrays are listed comma-separated.
        /// </summary>
        public ObservableCollection<TelemetryItem> DataKeyValuePairListGet()
        {
            ObservableCollection<TelemetryItem> List = new ObservableCollection<TelemetryItem>();
            DynamicObject Decoded = m_DataDecoded as DynamicObject;
            if (Decoded == null)
                return List;
            foreach (string Key in Decoded.GetDynamicMemberNames())
            {
                object Value = PrivateValueGet(Decoded, Key);
                string Text = (Value is IEnumerable && !(Value is string))
                    ? string.Join(", ", ((IEnumerable)Value).Cast<object>().Select(v => Convert.ToString(v, CultureInfo.InvariantCulture)))
                    : Convert.ToString(Value, CultureInfo.InvariantCulture);
                List.Add(new TelemetryItem { Key = Key, Value = Text });
            }
            return List;
        }

        private static object PrivateValueGet(dynamic Decoded, string Key)
        {
            if (Decoded == null)
                return null;
            return (object)Decoded[Key];
        }
    }

    /// <summary>
    /// The out forms of DataGet (out cannot overload ref on the instance method).
    /// </summary>
    public static class PCGameTelemetryDataJsonSharedExtension
    {
        public static bool DataGet<T>(this PCGameTelemetryDataJsonShared Shared, string Key, out T Value)
        {
            Value = default(T);
            return Shared.DataGet(Key, ref Value);
        }
    }
}
