/*
 * Turns per-tick game telemetry into commands for a three-character LED display and hands them to
 * an injected display worker. Each Tick checks that the game, the telemetry, the in-game state,
 * the wheel and the profile's enable flag all allow output. If they do, EvalThreeDigitCommando
 * asks one builder per telemetry item for a candidate and folds the candidates through
 * GetPrioCommand, which keeps the winning ordinary command and moves PRIO_0 items into a separate
 * constant command. The profile is stored as a deep copy under the inherited mutex, and handlers
 * registered through SyncRevLedProperty are told each time it is replaced. Units set by
 * UpdateUnits are held as SDK unit values and mapped back when speed and fuel are converted.
 */
using DeviceControl;
using EndorFanatecSdkDll;
using FeatureControl;
using GameTelemetry;
using ObriRio;
using System;

namespace FeatureControl
{
    public class FeatureControllerDisplayLED : FeatureControllerBase
    {
        /// <summary>
        /// Signature for handlers called after DisplayLedProfile is replaced; they receive the
        /// object the caller passed to the setter, not the stored copy.
        /// </summary>
        public delegate void PropertiesChangedHandler(DisplayLedProfile SenderProp);

        /// <summary>
        /// Set once in the constructor; every Tick sends its output here.
        /// </summary>
        private IDisplayLEDWorker _DisplayLedWorker;

        /// <summary>
        /// Working profile that Tick reads on each call. Only the setter replaces it, and it stores
        /// a deep copy, so later edits to the caller's object do not reach it.
        /// </summary>
        DisplayLedProfile _DisplayLedProfile = new DisplayLedProfile();
        /// <summary>
        /// Units default to km/h, Celsius and liters until UpdateUnits runs. They are kept as SDK
        /// unit values and turned back into the app's enums inside GetSpeedCmd and GetFuelCmd.
        /// </summary>
        EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_UNIT _UnitSpeed = EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_UNIT.SPEED_KPH;
        EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_UNIT _UnitTemperature = EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_UNIT.TEMP_C;
        EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_UNIT _UnitVolume = EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_UNIT.VOLUME_LITER;

        public FeatureControllerDisplayLED(IDisplayLEDWorker DisplayLedWorker)
        {
            _DisplayLedWorker = DisplayLedWorker;
        }

        public DisplayLedProfile DisplayLedProfile
        {
            set
            {
                // The copy is made under the same mutex that SyncRevLedProperty holds while it
                // takes a snapshot and subscribes, so the two steps cannot interleave.
                _SyncMutex.WaitOne();
                _DisplayLedProfile = value.DeepCopy();
                _SyncMutex.ReleaseMutex();
                // Handlers are invoked after the mutex is released, so they run outside the lock.
                if (PropertyChanged != null)
                {
                    PropertyChanged(value);
                }
            }
            // Each read returns a fresh copy, so callers may change the result without affecting
            // what Tick uses.
            get
            {
                return _DisplayLedProfile.DeepCopy();
            }
        }

        /// <summary>
        /// deltaTime and AbsTime are not read. Both branches call both worker setters, so each Tick
        /// replaces the constant command and the three-digit command.
        /// </summary>
        public void Tick(double deltaTime, double AbsTime)
        {
            var bSkipWork = false;
            bSkipWork |= !_IsGameRunning;
            bSkipWork |= !_IsTelemetryRunning;
            // Telemetry that is absent forces the skip path, which also keeps
            // EvalThreeDigitCommando from reading _TelemetryData.Major on null. The in-game flag
            // only counts when the telemetry reports that it carries one (HasIsInGame).
            if (_TelemetryData != null)
            {
                if (_TelemetryData.HasIsInGame)
                {
                    bSkipWork |= !_TelemetryData.IsInGame;
                }
            }
            else
            {
                bSkipWork = true;
            }
            bSkipWork |= !_IsWheelArrived;
            bSkipWork |= !_DisplayLedProfile.IsEnabled;
            // Skipping sends a default-constructed three-digit command and clears the constant
            // command with null.
            if (bSkipWork)
            {
                _DisplayLedWorker.SetThreeDigitCommand(new ThreeDigitCommando());
                _DisplayLedWorker.SetConstantCommand(null);
            }
            else
            {
                // Stays null unless some builder returns a command with PRIO_0; a null then clears
                // the worker's constant command.
                ThreeDigitCommando ConstantCmd = null;
                var ThreeDigit = EvalThreeDigitCommando(_DisplayLedProfile, _TelemetryData, ref ConstantCmd);

                _DisplayLedWorker.SetConstantCommand(ConstantCmd);
                _DisplayLedWorker.SetThreeDigitCommand(ThreeDigit);
            }
        }

        /// <summary>
        /// Only miles_h selects MPH, only l selects liters and only c selects Celsius. Every other
        /// value falls through to KPH, gallons or Fahrenheit.
        /// </summary>
        public void UpdateUnits(SPEED_UNIT UnitSpeed, VOLUME_UNIT UnitVolume, TEMPERATURE_UNIT UnitTemperature)
        {
            _UnitSpeed = (UnitSpeed == SPEED_UNIT.miles_h) ? EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_UNIT.SPEED_MPH : EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_UNIT.SPEED_KPH;
            _UnitVolume = (UnitVolume == VOLUME_UNIT.l) ? EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_UNIT.VOLUME_LITER : EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_UNIT.VOLUME_GALLON;
            _UnitTemperature = (UnitTemperature == TEMPERATURE_UNIT.c) ? EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_UNIT.TEMP_C : EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_UNIT.TEMP_F;
        }

        /// <summary>
        /// Result starts as a default command and is folded with one candidate per item, in the
        /// fixed order below. GetPrioCommand keeps the earlier command on equal priority, so this
        /// order breaks ties: speed and gear at the same level leave the speed command. ConstantCmd
        /// ends up holding the last candidate in this order whose priority is PRIO_0.
        /// </summary>
        public ThreeDigitCommando EvalThreeDigitCommando(DisplayLedProfile Profile, GTDataInfo TelemetryObj, ref ThreeDigitCommando ConstantCmd)
        {
            var Result = (new ThreeDigitCommando());
            // The version check reads the _TelemetryData field rather than the TelemetryObj
            // argument. When it reports Major 16 and Minor 0, no builder runs, and the default
            // Result is returned with ConstantCmd left as passed in.
            if (_TelemetryData.Major == 16 && _TelemetryData.Minor == 0)
            {
                return Result;
            }
            Result = GetPrioCommand(Result, GetSpeedCmd(Profile, TelemetryObj), ref ConstantCmd);
            Result = GetPrioCommand(Result, GetGearCmd(Profile, TelemetryObj), ref ConstantCmd);
            Result = GetPrioCommand(Result, GetAbsGraphicsCmd(Profile, TelemetryObj), ref ConstantCmd);
            Result = GetPrioCommand(Result, GetTCGraphicsCmd(Profile, TelemetryObj), ref ConstantCmd);
            Result = GetPrioCommand(Result, GetEngineMapCmd(Profile, TelemetryObj), ref ConstantCmd);
            Result = GetPrioCommand(Result, GetRpmCmd(Profile, TelemetryObj), ref ConstantCmd);
            Result = GetPrioCommand(Result, GetFuelCmd(Profile, TelemetryObj), ref ConstantCmd);
            Result = GetPrioCommand(Result, GetIsAbsInActionCmd(Profile, TelemetryObj), ref ConstantCmd);
            Result = GetPrioCommand(Result, GetIsDRSAllowedCmd(Profile, TelemetryObj), ref ConstantCmd);
            Result = GetPrioCommand(Result, GetIsPitLimiterOnCmd(Profile, TelemetryObj), ref ConstantCmd);
            Result = GetPrioCommand(Result, GetIsInPitCmd(Profile, TelemetryObj), ref ConstantCmd);
            Result = GetPrioCommand(Result, GetIsTCInActionCmd(Profile, TelemetryObj), ref ConstantCmd);
            Result = GetPrioCommand(Result, GetLapNumberCmd(Profile, TelemetryObj), ref ConstantCmd);
            Result = GetPrioCommand(Result, GetPositionCmd(Profile, TelemetryObj), ref ConstantCmd);
            Result = GetPrioCommand(Result, GetSectorCmd(Profile, TelemetryObj), ref ConstantCmd);
            Result = GetPrioCommand(Result, GetErsCmd(Profile, TelemetryObj), ref ConstantCmd);
            Result = GetPrioCommand(Result, GetBrakeBiasCmd(Profile, TelemetryObj), ref ConstantCmd);
            return Result;
        }

        /// <summary>
        /// PRIO_0 candidates never compete: they overwrite ConstantCmd, and FirstCmd is returned
        /// unchanged. Otherwise a PRIO_OFF side loses to the other side, and when both are
        /// PRIO_OFF, SecondCmd is returned. Between two real levels the lower numeric value wins
        /// and ties go to FirstCmd. For example, levels casting to 3 (first) and 1 (second) return
        /// SecondCmd.
        /// </summary>
        public ThreeDigitCommando GetPrioCommand(ThreeDigitCommando FirstCmd, ThreeDigitCommando SecondCmd, ref ThreeDigitCommando ConstantCmd)
        {
            if (SecondCmd.Prio == LED_PRIORITY_LEVEL.PRIO_0)
            {
                ConstantCmd = SecondCmd;
                return FirstCmd;
            }
            else
            {
                if (FirstCmd.Prio == LED_PRIORITY_LEVEL.PRIO_OFF)
                {
                    return SecondCmd;
                }
                if (SecondCmd.Prio == LED_PRIORITY_LEVEL.PRIO_OFF)
                {
                    return FirstCmd;
                }
                return ((int)FirstCmd.Prio <= (int)SecondCmd.Prio) ? FirstCmd : SecondCmd;
            }
        }

        /// <summary>
        /// A PRIO_0 item counts as constant: its builder produces a command on every tick instead
        /// of only when the telemetry flags a change.
        /// </summary>
        public bool IsConstant(DisplayLedItem Item)
        {
            return (Item.Prio == LED_PRIORITY_LEVEL.PRIO_0);
        }


        /// <summary>
        /// The flag builders (ABS, DRS, pit limiter, in pit, TC) return a fixed text only while the
        /// flag is true. Otherwise, and when the telemetry does not carry the flag, they return a
        /// default command.
        /// </summary>
        public ThreeDigitCommando GetIsAbsInActionCmd(DisplayLedProfile Profile, GTDataInfo Telemetry)
        {
            if (Telemetry.HasIsAbsActive)
            {
                if (Telemetry.IsAbsActive)
                {
                    return new ThreeDigitCommando("[A]", false, 500, Profile.IsAbsInAction.Prio);
                }
            }
            return new ThreeDigitCommando();
        }

        public ThreeDigitCommando GetIsDRSAllowedCmd(DisplayLedProfile Profile, GTDataInfo Telemetry)
        {
            if (Telemetry.HasIsDrsAllowed)
            {
                if (Telemetry.IsDrsAllowed)
                {
                    return new ThreeDigitCommando("DRS", false, 1000, Profile.IsDrsAllowed.Prio);
                }
            }
            return new ThreeDigitCommando();
        }

        public ThreeDigitCommando GetIsPitLimiterOnCmd(DisplayLedProfile Profile, GTDataInfo Telemetry)
        {
            if (Telemetry.HasIsPitLimiterOn)
            {
                if (Telemetry.IsPitLimiterOn)
                {
                    return new ThreeDigitCommando("[P]", false, 1000, Profile.IsPitLimiterOn.Prio);
                }
            }
            return new ThreeDigitCommando();
        }

        public ThreeDigitCommando GetIsInPitCmd(DisplayLedProfile Profile, GTDataInfo Telemetry)
        {
            if (Telemetry.HasIsInPit)
            {
                if (Telemetry.IsInPit)
                {
                    return new ThreeDigitCommando("]P[", false, 1000, Profile.IsInPitLedDisplay.Prio);
                }
            }
            return new ThreeDigitCommando();
        }

        /// <summary>
        /// This one reads IsTcActive directly, with no Has check before it.
        /// </summary>
        public ThreeDigitCommando GetIsTCInActionCmd(DisplayLedProfile Profile, GTDataInfo Telemetry)
        {
            if (Telemetry.IsTcActive)
            {
                return new ThreeDigitCommando("[T]", false, 500, Profile.IsTcInAction.Prio);
            }
            return new ThreeDigitCommando();
        }


        /// <summary>
        /// Liter value last shown by the non-constant fuel path. It starts at 0, so a reading of
        /// exactly 0 liters is not shown until some other whole value has been shown first.
        /// </summary>
        float _fLastShowFuel = 0;
        /// <summary>
        /// A missing fuel reading gives a default command. A constant fuel item shows the truncated
        /// liters every tick, for example 12.6 shows as 12. Either path converts whole liters into
        /// the selected volume unit and prefixes the result with 'F'.
        /// </summary>
        public ThreeDigitCommando GetFuelCmd(DisplayLedProfile Profile, GTDataInfo Telemetry)
        {
            var UnitFuel = (_UnitVolume == EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_UNIT.VOLUME_LITER) ? VOLUME_UNIT.l : VOLUME_UNIT.gal;
            var bConstant = (Profile.Fuel_I.Prio == LED_PRIORITY_LEVEL.PRIO_0);
            var bNewValue = false;
            float LiterValue = Telemetry.HasFuelInLiters_F ? Telemetry.FuelInLiters_F : 0;
            int FuelToShow = 0;
            if (Telemetry.HasFuelInLiters_F == false)
            {
                return new ThreeDigitCommando();
            }
            if (bConstant == false)
            {
                // bIsTenth is true only when the reading has no fractional part. Say 13.0 is
                // shown: 12.6 is then ignored, and 12.0 is shown and remembered, because it is
                // whole and differs by at least 0.01.
                var bNewFuelValue = (Math.Abs(LiterValue - _fLastShowFuel) >= 0.01f);
                var bIsTenth = (LiterValue - ((Int32)LiterValue)) == 0;
                if (bNewFuelValue && bIsTenth)
                {
                    FuelToShow = (int)Math.Round((double)LiterValue);
                    bNewValue = true;
                    _fLastShowFuel = LiterValue;
                }
            }
            else
            {
                FuelToShow = (int)LiterValue;
            }
            if (bNewValue || bConstant)
            {
                // The conversion is applied to the whole-liter integer, not to the raw reading.
                var ActivValue = VolumeUnitConverter.ValueFromLiter(FuelToShow, UnitFuel);
                return new ThreeDigitCommando('F', ActivValue.ToString(), false, 1500, Profile.Fuel_I.Prio);
            }
            return new ThreeDigitCommando();
        }

        public ThreeDigitCommando GetGearCmd(DisplayLedProfile Profile, GTDataInfo Telemetry)
        {
            int iGear = 0;
            var sGear = "";
            if (Telemetry.HasiGear)
            {
                iGear = Telemetry.iGear;
                sGear = Telemetry.sGear;
            }
            float MaxRPM = 0;
            if (Telemetry.HasMaxRPM)
            {
                MaxRPM = Telemetry.MaxRPM;
            }
            float RPM = 0;
            if (Telemetry.HasRPM)
            {
                RPM = Telemetry.RPM;
            }
            // In per-gear mode the thresholds for the current gear come from
            // GetGearOrDefaultProperty; otherwise GearDefault applies to every gear.
            var ShiftBracketsItem = Profile.ShiftBracketsItem.GearDefault;
            if (Profile.ShiftBracketsItem.IsPerGearMode)
            {
                ShiftBracketsItem = Profile.ShiftBracketsItem.GetGearOrDefaultProperty(iGear);
            }
            // A gear command is built only when the gear item is constant or the telemetry flags a
            // gear change, and only if sGear has at least two characters. The second character is
            // shown between spaces, or between brackets once RPM passes the shift threshold.
            var IsConstantGear = (IsConstant(Profile.Gear) || Telemetry.HasIGearChanged);
            if (IsConstantGear && sGear.Length >= 2)
            {
                var GearCmd = new ThreeDigitCommando(" " + sGear[1] + " ", false, 1250, Profile.Gear.Prio);
                var BracketedGearCmd = new ThreeDigitCommando("[" + sGear[1] + "]", false, 1250, Profile.Gear.Prio);
                // Raw mode compares RPM with the absolute FlashRaw value. Otherwise the threshold
                // is FlashPercentage percent of MaxRPM: 90 and 8000 give 7200, so 7500 shows
                // brackets. Both comparisons are strict. A missing MaxRPM makes the threshold 0,
                // and a missing RPM reads as 0.
                if (Profile.ShiftBracketsItem.IsRawEnabled)
                {
                    if (RPM > ShiftBracketsItem.FlashRaw)
                    {
                        return BracketedGearCmd;
                    }
                }
                else
                {
                    if (RPM > ((ShiftBracketsItem.FlashPercentage * MaxRPM) / 100))
                    {
                        return BracketedGearCmd;
                    }
                }
                return GearCmd;
            }
            return new ThreeDigitCommando();
        }

        /// <summary>
        /// A missing TC value falls back to 0, and the command is still built when the item is
        /// constant or flags a change, so "0" can be shown.
        /// </summary>
        public ThreeDigitCommando GetTCGraphicsCmd(DisplayLedProfile Profile, GTDataInfo Telemetry)
        {
            var TC_Level = Telemetry.HasTcValue ? Telemetry.TcValue : 0;
            var IsConstantTC = IsConstant(Profile.TCGraphics);
            if (IsConstantTC || Telemetry.HasTCValueChanged)
            {
                return new ThreeDigitCommando('T', TC_Level.ToString(), false, 3000, Profile.TCGraphics.Prio);
            }
            return new ThreeDigitCommando();
        }

        /// <summary>
        /// ABS, engine map, lap, position, sector, ERS and brake bias share one pattern. An absent
        /// value returns a default command; otherwise a command is built when the item is constant
        /// or the value changed. The letter prefix marks the item, and engine map and ERS both use
        /// 'E'.
        /// </summary>
        public ThreeDigitCommando GetAbsGraphicsCmd(DisplayLedProfile Profile, GTDataInfo Telemetry)
        {
            var ABS_Level = Telemetry.HasAbsValue ? Telemetry.AbsValue : 0;
            if (Telemetry.HasAbsValue == false)
            {
                return new ThreeDigitCommando();
            }
            var IsConstantAbs = IsConstant(Profile.ABSGraphics);
            if (IsConstantAbs || Telemetry.HasAbsValueChanged)
            {
                return new ThreeDigitCommando('A', ABS_Level.ToString(), false, 3000, Profile.ABSGraphics.Prio);
            }
            return new ThreeDigitCommando();
        }

        public ThreeDigitCommando GetEngineMapCmd(DisplayLedProfile Profile, GTDataInfo Telemetry)
        {
            var EngineMap = Telemetry.HasEngineMap ? Telemetry.EngineMap : 0;
            if (Telemetry.HasEngineMap == false)
            {
                return new ThreeDigitCommando();
            }
            var IsConstantEngineMap = IsConstant(Profile.EngineMap);
            if (IsConstantEngineMap || Telemetry.HasEngineMapChanged)
            {
                return new ThreeDigitCommando('E', EngineMap.ToString(), false, 3000, Profile.EngineMap.Prio);
            }
            return new ThreeDigitCommando();
        }

        public ThreeDigitCommando GetLapNumberCmd(DisplayLedProfile Profile, GTDataInfo Telemetry)
        {
            var LapNumber = Telemetry.HasLapNumber ? Telemetry.LapNumber : 0;
            if (Telemetry.HasLapNumber == false)
            {
                return new ThreeDigitCommando();
            }
            var IsConstantLapNumber = IsConstant(Profile.LapNumber);
            if (IsConstantLapNumber || Telemetry.HasLapNumberChanged)
            {
                return new ThreeDigitCommando('L', LapNumber.ToString(), false, 3000, Profile.LapNumber.Prio);
            }
            return new ThreeDigitCommando();
        }

        public ThreeDigitCommando GetPositionCmd(DisplayLedProfile Profile, GTDataInfo Telemetry)
        {
            var Position = Telemetry.HasPosition ? Telemetry.Position : 0;
            if (Telemetry.HasPosition == false)
            {
                return new ThreeDigitCommando();
            }
            var IsConstantPosition = IsConstant(Profile.Position);
            if (IsConstantPosition || Telemetry.HasPositionChanged)
            {
                return new ThreeDigitCommando('P', Position.ToString(), false, 1400, Profile.Position.Prio);
            }
            return new ThreeDigitCommando();
        }

        /// <summary>
        /// RPM and speed have no early return: an absent value becomes 0 and is still shown when
        /// the item is constant or flags a change.
        /// </summary>
        public ThreeDigitCommando GetRpmCmd(DisplayLedProfile Profile, GTDataInfo Telemetry)
        {
            var RPM = Telemetry.HasRPM ? Telemetry.RPM : 0;
            if (IsConstant(Profile.iRPM) || Telemetry.HasRPMChanged)
            {
                return new ThreeDigitCommando(RPM.ToString(), false, 25, Profile.iRPM.Prio);
            }
            return new ThreeDigitCommando();
        }

        /// <summary>
        /// Speed is truncated to whole km/h before conversion, and the converted value is truncated
        /// again, so 99.9 km/h enters the converter as 99.
        /// </summary>
        public ThreeDigitCommando GetSpeedCmd(DisplayLedProfile Profile, GTDataInfo Telemetry)
        {
            var UnitSpeed = (_UnitSpeed == EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_UNIT.SPEED_KPH) ? SPEED_UNIT.km_h : SPEED_UNIT.miles_h;
            int Speed = Telemetry.HasSpeedInKMH ? (int)Telemetry.SpeedInKMH : 0;
            if (IsConstant(Profile.Speed) || Telemetry.HasSpeedInKMHChanged)
            {
                var ActiveValue = SpeedUnitConverter.ValueFromKmh(Speed, UnitSpeed);
                return new ThreeDigitCommando(((int)ActiveValue).ToString(), false, 25, Profile.Speed.Prio);
            }
            return new ThreeDigitCommando();
        }

        public ThreeDigitCommando GetSectorCmd(DisplayLedProfile Profile, GTDataInfo Telemetry)
        {
            var Sector = Telemetry.HasSector ? Telemetry.Sector : 0;
            if (Telemetry.HasSector == false)
            {
                return new ThreeDigitCommando();
            }
            var IsConstantSector = IsConstant(Profile.Sector);
            if (IsConstantSector || Telemetry.HasSectorChanged)
            {
                return new ThreeDigitCommando('S', Sector.ToString(), false, 1400, Profile.Sector.Prio);
            }
            return new ThreeDigitCommando();
        }

        public ThreeDigitCommando GetErsCmd(DisplayLedProfile Profile, GTDataInfo Telemetry)
        {
            var Ers = Telemetry.HasErsPowerLevel ? Telemetry.ErsPowerLevel : 0;
            if (Telemetry.HasErsPowerLevel == false)
            {
                return new ThreeDigitCommando();
            }
            var IsConstantErs = IsConstant(Profile.iERS);
            if (IsConstantErs || Telemetry.HasErsPowerLevelChanged)
            {
                return new ThreeDigitCommando('E', Ers.ToString(), false, 1500, Profile.iERS.Prio);
            }
            return new ThreeDigitCommando();
        }

        /// <summary>
        /// Brake bias is truncated to an int, so 56.8 shows as 56.
        /// </summary>
        public ThreeDigitCommando GetBrakeBiasCmd(DisplayLedProfile Profile, GTDataInfo Telemetry)
        {
            var BrakeBias = Telemetry.HasBrakeBias ? (int)Telemetry.BrakeBias : 0;
            if (Telemetry.HasBrakeBias == false)
            {
                return new ThreeDigitCommando();
            }
            var IsConstantBrakeBias = IsConstant(Profile.iBrakeBias);
            if (IsConstantBrakeBias || Telemetry.HasBrakeBiasChanged)
            {
                return new ThreeDigitCommando('B', BrakeBias.ToString(), false, 1500, Profile.iBrakeBias.Prio);
            }
            return new ThreeDigitCommando();
        }

        /// <summary>
        /// Copies the current profile into the caller's variable and subscribes the handler, both
        /// under the mutex. Any profile stored after this snapshot is delivered to the handler. One
        /// stored just before it may also be delivered, so a handler can receive a value equal to
        /// its snapshot. Adding the same handler twice makes it run twice.
        /// </summary>
        public void SyncRevLedProperty(ref DisplayLedProfile CurrentProperty, PropertiesChangedHandler PropertyHandler)
        {
            _SyncMutex.WaitOne();
            CurrentProperty = _DisplayLedProfile.DeepCopy();
            PropertyChanged += PropertyHandler;
            _SyncMutex.ReleaseMutex();
        }

        /// <summary>
        /// Multicast delegate built from the handlers added by SyncRevLedProperty; it is null until
        /// the first subscription, which the setter checks before invoking.
        /// </summary>
        private PropertiesChangedHandler PropertyChanged;


    }

}
