/*
 * Carries telemetry frames as name-to-value maps and exposes them through typed properties on
 * GTDataInfo. A producer fills a GTData with Set, where a null value removes the name. GTDataInfo
 * pairs the current frame with the previous one and reads each property by passing its own name to
 * GTData.TryGet, which converts the stored value to the property's type. An absent value reads as
 * the type's default, so the HasX members tell absence apart from a real false or 0. The
 * HasXChanged members compare the current frame with the previous one.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace GameTelemetry
{
    /// <summary>
    /// One telemetry frame: the values the game sent, by GTDataInfo member name. A name that is
    /// missing means the game did not send that value.
    /// </summary>
    public class GTData
    {
        /// <summary>
        /// Keys are the GTDataInfo property names. Values stay as the producer stored them and are
        /// converted only on read.
        /// </summary>
        private readonly Dictionary<string, object> m_Values = new Dictionary<string, object>();

        public void Set(string Name, object Value)
        {
            // A null Value deletes the key, so "sent as null" and "not sent" look the same to
            // readers. A repeated Name overwrites the earlier value.
            if (Value == null)
                m_Values.Remove(Name);
            else
                m_Values[Name] = Value;
        }

        /// <summary>
        /// Reads a value converted to T (JSON numbers come as int or decimal).
        /// </summary>
        public bool TryGet<T>(string Name, out T Value)
        {
            // Set before the lookup, so a missing name yields default(T), such as 0 or false.
            Value = default(T);
            if (!m_Values.TryGetValue(Name, out object Raw))
                return false;
            // Conversion goes through Convert.ChangeType with the invariant culture: a stored
            // decimal 86.5 reads as float 86.5, and an int 1 reads as bool true. A value that
            // cannot be converted throws from here rather than returning false, so false only
            // means the name is absent.
            Value = (T)Convert.ChangeType(Raw, typeof(T), CultureInfo.InvariantCulture);
            return true;
        }
    }

    /// <summary>
    /// The current frame with the previous one: each value X, HasX (the frame has it) and
    /// HasXChanged (it differs from the previous frame, which may be null).
    /// </summary>
    public class GTDataInfo
    {
        /// <summary>
        /// Neither frame is copied or changed. Both may be null, which Get, Has and Changed treat
        /// as an empty frame.
        /// </summary>
        private readonly GTData m_Current;
        private readonly GTData m_Previous;

        public GTDataInfo(GTData Current, GTData Previous)
        {
            m_Current = Current;
            m_Previous = Previous;
        }

        /// <summary>
        /// Returns default(T) when there is no current frame or no value, so callers cannot tell a
        /// real 0 from a missing value without the matching Has member.
        /// </summary>
        private T Get<T>(string Name)
        {
            T Value = default(T);
            m_Current?.TryGet(Name, out Value);
            return Value;
        }

        /// <summary>
        /// Tests presence only; the converted value is discarded.
        /// </summary>
        private bool Has(string Name) => m_Current != null && m_Current.TryGet(Name, out object _);

        /// <summary>
        /// Example for RPM: current 5000 with previous 5000 gives false. Current 5000 with no
        /// previous frame, or a previous frame lacking RPM, gives true. No RPM in the current frame
        /// gives false even if the previous frame had one.
        /// </summary>
        private bool Changed<T>(string Name)
        {
            T Value = default(T), Last = default(T);
            if (m_Current == null || !m_Current.TryGet(Name, out Value))
                return false;
            if (m_Previous == null || !m_Previous.TryGet(Name, out Last))
                return true;
            // Both sides are converted to T first, so an int 5000 in one frame and a decimal 5000
            // in the other compare equal.
            return !Equals(Value, Last);
        }

        /// <summary>
        /// These identity values have no Has member; a frame without them reads 0.
        /// </summary>
        public int Major => Get<int>(nameof(Major));
        public int Minor => Get<int>(nameof(Minor));
        public long FrameID => Get<long>(nameof(FrameID));
        /// <summary>
        /// A missing id reads as an empty string. A numeric id stored by the producer is converted
        /// to its invariant text.
        /// </summary>
        public string CarId => Get<string>(nameof(CarId)) ?? "";
        public string CarIdLong => Get<string>(nameof(CarIdLong)) ?? "";
        /// <summary>
        /// Read as int, not bool, and has no Has member.
        /// </summary>
        public int UnderPlayerControl => Get<int>(nameof(UnderPlayerControl));

        /// <summary>
        /// Booleans read false when absent, so check the matching Has member before treating false
        /// as the value the game sent.
        /// </summary>
        public bool IsInGame => Get<bool>(nameof(IsInGame));
        public bool HasIsInGame => Has(nameof(IsInGame));
        public bool IsInPit => Get<bool>(nameof(IsInPit));
        public bool HasIsInPit => Has(nameof(IsInPit));
        /// <summary>
        /// IsInPitLane has no Has member, unlike most flags here.
        /// </summary>
        public bool IsInPitLane => Get<bool>(nameof(IsInPitLane));
        public bool IsPitLimiterOn => Get<bool>(nameof(IsPitLimiterOn));
        public bool HasIsPitLimiterOn => Has(nameof(IsPitLimiterOn));
        public bool IsAbsActive => Get<bool>(nameof(IsAbsActive));
        public bool HasIsAbsActive => Has(nameof(IsAbsActive));
        public bool IsTcActive => Get<bool>(nameof(IsTcActive));
        public bool HasIsTcActive => Has(nameof(IsTcActive));
        public bool IsDrsAllowed => Get<bool>(nameof(IsDrsAllowed));
        public bool HasIsDrsAllowed => Has(nameof(IsDrsAllowed));
        /// <summary>
        /// Among the booleans, only the two DRS flags have change tests; any other flag must be
        /// compared by the caller.
        /// </summary>
        public bool HasIsDrsAllowedChanged => Changed<bool>(nameof(IsDrsAllowed));
        public bool IsDrsActive => Get<bool>(nameof(IsDrsActive));
        public bool HasIsDrsActive => Has(nameof(IsDrsActive));
        public bool HasIsDrsActiveChanged => Changed<bool>(nameof(IsDrsActive));
        public bool IsP2PAvailable => Get<bool>(nameof(IsP2PAvailable));
        public bool HasIsP2PAvailable => Has(nameof(IsP2PAvailable));
        public bool IsP2PActive => Get<bool>(nameof(IsP2PActive));
        public bool HasIsP2PActive => Has(nameof(IsP2PActive));
        public bool IsLightsOn => Get<bool>(nameof(IsLightsOn));
        /// <summary>
        /// These Has members drop the Is prefix of their value's name but test the same key.
        /// </summary>
        public bool HasLightsOn => Has(nameof(IsLightsOn));
        public bool IsRainLights => Get<bool>(nameof(IsRainLights));
        public bool HasRainLights => Has(nameof(IsRainLights));
        public bool IsFlashinglights => Get<bool>(nameof(IsFlashinglights));
        public bool HasFlashinglights => Has(nameof(IsFlashinglights));
        public bool IsDirectionLightsLeft => Get<bool>(nameof(IsDirectionLightsLeft));
        public bool HasDirectionLightsLeft => Has(nameof(IsDirectionLightsLeft));
        public bool IsDirectionLightsRight => Get<bool>(nameof(IsDirectionLightsRight));
        public bool HasDirectionLightsRight => Has(nameof(IsDirectionLightsRight));
        /// <summary>
        /// Each flag colour is its own key; nothing here combines them.
        /// </summary>
        public bool IsFlagRed => Get<bool>(nameof(IsFlagRed));
        public bool HasIsFlagRed => Has(nameof(IsFlagRed));
        public bool IsFlagYellow => Get<bool>(nameof(IsFlagYellow));
        public bool HasIsFlagYellow => Has(nameof(IsFlagYellow));
        public bool IsFlagBlue => Get<bool>(nameof(IsFlagBlue));
        public bool HasIsFlagBlue => Has(nameof(IsFlagBlue));
        public bool IsFlagGreen => Get<bool>(nameof(IsFlagGreen));
        public bool HasIsFlagGreen => Has(nameof(IsFlagGreen));
        public bool IsFlagWhite => Get<bool>(nameof(IsFlagWhite));
        public bool HasIsFlagWhite => Has(nameof(IsFlagWhite));
        public bool IsFlagOrange => Get<bool>(nameof(IsFlagOrange));
        public bool HasIsFlagOrange => Has(nameof(IsFlagOrange));

        public int RPM => Get<int>(nameof(RPM));
        public bool HasRPM => Has(nameof(RPM));
        /// <summary>
        /// A change test against the previous frame; for example, RPM 6000 after 5800 gives true.
        /// </summary>
        public bool HasRPMChanged => Changed<int>(nameof(RPM));
        public int MaxRPM => Get<int>(nameof(MaxRPM));
        public bool HasMaxRPM => Has(nameof(MaxRPM));
        /// <summary>
        /// iGear is read as int. sGear is read as string, has no Has member and reads empty when
        /// absent.
        /// </summary>
        public int iGear => Get<int>(nameof(iGear));
        public bool HasiGear => Has(nameof(iGear));
        public bool HasIGearChanged => Changed<int>(nameof(iGear));
        public string sGear => Get<string>(nameof(sGear)) ?? "";
        public int LapNumber => Get<int>(nameof(LapNumber));
        public bool HasLapNumber => Has(nameof(LapNumber));
        public bool HasLapNumberChanged => Changed<int>(nameof(LapNumber));
        /// <summary>
        /// LapTotal and CountCar have no change tests, unlike LapNumber and Position.
        /// </summary>
        public int LapTotal => Get<int>(nameof(LapTotal));
        public bool HasLapTotal => Has(nameof(LapTotal));
        public int Position => Get<int>(nameof(Position));
        public bool HasPosition => Has(nameof(Position));
        public bool HasPositionChanged => Changed<int>(nameof(Position));
        public int CountCar => Get<int>(nameof(CountCar));
        public bool HasCountCar => Has(nameof(CountCar));
        public int Sector => Get<int>(nameof(Sector));
        public bool HasSector => Has(nameof(Sector));
        public bool HasSectorChanged => Changed<int>(nameof(Sector));
        public int TcValue => Get<int>(nameof(TcValue));
        public bool HasTcValue => Has(nameof(TcValue));
        /// <summary>
        /// The name's casing differs from TcValue, but the key tested is the same.
        /// </summary>
        public bool HasTCValueChanged => Changed<int>(nameof(TcValue));
        public int AbsValue => Get<int>(nameof(AbsValue));
        public bool HasAbsValue => Has(nameof(AbsValue));
        public bool HasAbsValueChanged => Changed<int>(nameof(AbsValue));
        public int EngineMap => Get<int>(nameof(EngineMap));
        public bool HasEngineMap => Has(nameof(EngineMap));
        public bool HasEngineMapChanged => Changed<int>(nameof(EngineMap));
        public int ErsPowerLevel => Get<int>(nameof(ErsPowerLevel));
        public bool HasErsPowerLevel => Has(nameof(ErsPowerLevel));
        public bool HasErsPowerLevelChanged => Changed<int>(nameof(ErsPowerLevel));
        /// <summary>
        /// Float change tests use exact equality, so 56.0 followed by 56.01 counts as changed.
        /// </summary>
        public float BrakeBias => Get<float>(nameof(BrakeBias));
        public bool HasBrakeBias => Has(nameof(BrakeBias));
        public bool HasBrakeBiasChanged => Changed<float>(nameof(BrakeBias));
        /// <summary>
        /// BrakeBiasWhole and BrakeBiasDecimal are separate keys read as int; nothing here derives
        /// them from BrakeBias.
        /// </summary>
        public int BrakeBiasWhole => Get<int>(nameof(BrakeBiasWhole));
        public int BrakeBiasDecimal => Get<int>(nameof(BrakeBiasDecimal));

        /// <summary>
        /// Stored and read in km/h; no unit conversion is applied here.
        /// </summary>
        public float SpeedInKMH => Get<float>(nameof(SpeedInKMH));
        public bool HasSpeedInKMH => Has(nameof(SpeedInKMH));
        public bool HasSpeedInKMHChanged => Changed<float>(nameof(SpeedInKMH));
        public float Brake => Get<float>(nameof(Brake));
        public bool HasBrake => Has(nameof(Brake));
        /// <summary>
        /// The _F and _I names are separate keys. FuelMaxInLiters_F and FuelMaxInLiters_I are read
        /// independently and may both be present.
        /// </summary>
        public float FuelInLiters_F => Get<float>(nameof(FuelInLiters_F));
        public bool HasFuelInLiters_F => Has(nameof(FuelInLiters_F));
        /// <summary>
        /// The suffix follows Changed in this member's name, yet the key tested is FuelInLiters_F.
        /// </summary>
        public bool HasFuelInLitersChanged_F => Changed<float>(nameof(FuelInLiters_F));
        public float FuelInPercentage_F => Get<float>(nameof(FuelInPercentage_F));
        public bool HasFuelInPercentage_F => Has(nameof(FuelInPercentage_F));
        public float FuelMaxInLiters_F => Get<float>(nameof(FuelMaxInLiters_F));
        public bool HasFuelMaxInLiters_F => Has(nameof(FuelMaxInLiters_F));
        public int FuelMaxInLiters_I => Get<int>(nameof(FuelMaxInLiters_I));
        public bool HasFuelMaxInLiters_I => Has(nameof(FuelMaxInLiters_I));
        public float OilTemperatureInCelsius => Get<float>(nameof(OilTemperatureInCelsius));
        public bool HasOilTemperatureInCelsius => Has(nameof(OilTemperatureInCelsius));
        public bool HasOilTemperatureInCelsiusChanged => Changed<float>(nameof(OilTemperatureInCelsius));
        public float TyreTemperatureFrontLeftInCelsius => Get<float>(nameof(TyreTemperatureFrontLeftInCelsius));
        public bool HasTyreTemperatureFrontLeftInCelsius => Has(nameof(TyreTemperatureFrontLeftInCelsius));
        public bool HasTyreTemperatureFrontLeftInCelsiusChanged => Changed<float>(nameof(TyreTemperatureFrontLeftInCelsius));
        public float TyreTemperatureFrontRightInCelsius => Get<float>(nameof(TyreTemperatureFrontRightInCelsius));
        public bool HasTyreTemperatureFrontRightInCelsius => Has(nameof(TyreTemperatureFrontRightInCelsius));
        public bool HasTyreTemperatureFrontRightInCelsiusChanged => Changed<float>(nameof(TyreTemperatureFrontRightInCelsius));
        public float TyreTemperatureRearLeftInCelsius => Get<float>(nameof(TyreTemperatureRearLeftInCelsius));
        public bool HasTyreTemperatureRearLeftInCelsius => Has(nameof(TyreTemperatureRearLeftInCelsius));
        public bool HasTyreTemperatureRearLeftInCelsiusChanged => Changed<float>(nameof(TyreTemperatureRearLeftInCelsius));
        public float TyreTemperatureRearRightInCelsius => Get<float>(nameof(TyreTemperatureRearRightInCelsius));
        public bool HasTyreTemperatureRearRightInCelsius => Has(nameof(TyreTemperatureRearRightInCelsius));
        public bool HasTyreTemperatureRearRightInCelsiusChanged => Changed<float>(nameof(TyreTemperatureRearRightInCelsius));

        /// <summary>
        /// Among the times, only TimeLapBest has a change test.
        /// </summary>
        public float TimeLapCurrent => Get<float>(nameof(TimeLapCurrent));
        public bool HasTimeLapCurrent => Has(nameof(TimeLapCurrent));
        public float TimeLapLast => Get<float>(nameof(TimeLapLast));
        public bool HasTimeLapLast => Has(nameof(TimeLapLast));
        public float TimeLapBest => Get<float>(nameof(TimeLapBest));
        public bool HasTimeLapBest => Has(nameof(TimeLapBest));
        public bool HasTimeLapBestChanged => Changed<float>(nameof(TimeLapBest));
        public float DeltaLapTime => Get<float>(nameof(DeltaLapTime));
        public bool HasDeltaLapTime => Has(nameof(DeltaLapTime));
        public float TimeCarAhead => Get<float>(nameof(TimeCarAhead));
        public bool HasTimeCarAhead => Has(nameof(TimeCarAhead));
        public float TimeCarBehind => Get<float>(nameof(TimeCarBehind));
        public bool HasTimeCarBehind => Has(nameof(TimeCarBehind));

        /// <summary>
        /// Only the front-left wheel has a Has member for angular speed. The other three read 0
        /// when absent, which cannot be told apart from a real 0 here.
        /// </summary>
        public float WheelAngularSpeedFrontLeft => Get<float>(nameof(WheelAngularSpeedFrontLeft));
        public bool HasWheelAngularSpeedFrontLeft => Has(nameof(WheelAngularSpeedFrontLeft));
        public float WheelAngularSpeedFrontRight => Get<float>(nameof(WheelAngularSpeedFrontRight));
        public float WheelAngularSpeedRearLeft => Get<float>(nameof(WheelAngularSpeedRearLeft));
        public float WheelAngularSpeedRearRight => Get<float>(nameof(WheelAngularSpeedRearRight));
        public float WheelSlipAngleFrontLeft => Get<float>(nameof(WheelSlipAngleFrontLeft));
        public bool HasWheelSlipAngleFrontLeft => Has(nameof(WheelSlipAngleFrontLeft));
        public float WheelSlipAngleFrontRight => Get<float>(nameof(WheelSlipAngleFrontRight));
        public bool HasWheelSlipAngleFrontRight => Has(nameof(WheelSlipAngleFrontRight));
        public float WheelSlipAngleRearLeft => Get<float>(nameof(WheelSlipAngleRearLeft));
        public bool HasWheelSlipAngleRearLeft => Has(nameof(WheelSlipAngleRearLeft));
        /// <summary>
        /// WheelSlipAngleRearRight has no Has member, unlike the other three slip angles.
        /// </summary>
        public float WheelSlipAngleRearRight => Get<float>(nameof(WheelSlipAngleRearRight));
        /// <summary>
        /// The thresholds are plain keys like the rest; nothing here compares wheel values with
        /// them.
        /// </summary>
        public float WheelSpinThreshold => Get<float>(nameof(WheelSpinThreshold));
        public bool HasWheelSpinThreshold => Has(nameof(WheelSpinThreshold));
        public float WheelLockThreshold => Get<float>(nameof(WheelLockThreshold));
        public bool HasWheelLockThreshold => Has(nameof(WheelLockThreshold));
        public float SuspensionTravelDeltaFrontLeft => Get<float>(nameof(SuspensionTravelDeltaFrontLeft));
        public bool HasSuspensionTravelDeltaFrontLeft => Has(nameof(SuspensionTravelDeltaFrontLeft));
        /// <summary>
        /// Read without a Has member, so an absent value reads 0.
        /// </summary>
        public float SuspensionTravelDeltaFrontRight => Get<float>(nameof(SuspensionTravelDeltaFrontRight));
    }
}
