using System;
using System.Drawing.Imaging;
using System.Linq;
using System.Text.RegularExpressions;

namespace ObriRio
{
    /// <summary>
    /// Base for per-game evaluators that supply filtered car ids and the running state. ForceCDALP
    /// makes CDALPManager skip its same-car check, and only the profile-name check then prevents
    /// reloads.
    /// </summary>
    public abstract class ICDALPGameTelemetryEvaluator
    {
        // this value is used to force a profile update at sim restart
        private bool _ForceCdalp;

        /// <summary>
        /// All implementations return "" for the ids and false for running until the first packet
        /// arrives.
        /// </summary>
        public abstract string FilteredCarId();
        public abstract string FilteredCarIdLong();
        public abstract bool IsGameRunning();

        public abstract void EventDataArrived(GameTelemetry.GTDataInfo GTData);

        protected ICDALPGameTelemetryEvaluator(bool ForceCDALP)
        {
            _ForceCdalp = ForceCDALP;
        }

        public bool ForceCDALP
        {
            get
            {
                return _ForceCdalp;
            }
            set
            {
                _ForceCdalp = value;
            }
        }
    }

    /// <summary>
    /// evaluator for games that provide a simple CARID value for state machine evaluation
    /// </summary>
    public class SimpleCDALPEvaluator : ICDALPGameTelemetryEvaluator
    {
        /// <summary>
        /// The running state comes straight from IsInGame of the latest packet, with no sampling.
        /// </summary>
        GameTelemetry.GTDataInfo _CurrentData;
        public SimpleCDALPEvaluator(bool ForceCDALP = false) : base(ForceCDALP) 
        {
            LOGGER.Trace(LOG_LEVEL.CDALP, "SimpleCDALPEvaluator() constructor");
        }

        public override string FilteredCarId()
        {
            if (_CurrentData == null)
            {
                return "";
            }

            LOGGER.Trace(LOG_LEVEL.CDALP, "SimpleCDALPEvaluator::FilteredCarId _CurrentData.CarId: " + _CurrentData.CarId);

            return CDALPEvaluatorHelper.RemoveSpecialCases(_CurrentData.CarId);
        }

        public override string FilteredCarIdLong()
        {
            if (_CurrentData == null)
            {
                return "";
            }
            
            return CDALPEvaluatorHelper.RemoveSpecialCases(_CurrentData.CarIdLong);
        }

        public override bool IsGameRunning()
        {
            if (_CurrentData == null)
            {
                return false;
            }

            LOGGER.Trace(LOG_LEVEL.CDALP, "SimpleCDALPEvaluator::IsGameRunning _CurrentData.IsInGame: " + _CurrentData.IsInGame);

            return _CurrentData.IsInGame;
        }

        public override void EventDataArrived(GameTelemetry.GTDataInfo Data)
        {
            _CurrentData = Data;
        }

    }

    /// <summary>
    /// For the same data this returns the same values as SimpleCDALPEvaluator, without its trace
    /// output.
    /// </summary>
    public class ComplexCarIDCDALPEvaluator : ICDALPGameTelemetryEvaluator
    {
        GameTelemetry.GTDataInfo _CurrentData;

        public ComplexCarIDCDALPEvaluator(bool ForceCDALP = false) : base(ForceCDALP)
        {
            LOGGER.Trace(LOG_LEVEL.CDALP, "ComplexCarIDCDALPEvaluator() constructor");
        }


        public override void EventDataArrived(GameTelemetry.GTDataInfo GTData)
        {
            _CurrentData = GTData;
        }

        public override string FilteredCarId()
        {
            if (_CurrentData == null)
            {
                return "";
            }
            return CDALPEvaluatorHelper.RemoveSpecialCases(_CurrentData.CarId);
        }

        public override string FilteredCarIdLong()
        {
            if (_CurrentData == null)
            {
                return "";
            }
            return CDALPEvaluatorHelper.RemoveSpecialCases(_CurrentData.CarIdLong);
        }

        public override bool IsGameRunning()
        {
            if (_CurrentData == null)
            {
                return false;
            }
            return _CurrentData.IsInGame;
        }
    }

    /// <summary>
    /// game telemetry evaluator for games that provide the CarID only at the start of the sessions.
    /// the game status is evaluated by the frame id because the PTO2, RF2 flag does not inireset at this time
    /// </summary>
    public class FrameIDCDALPEvaluator : ICDALPGameTelemetryEvaluator
    {
        /// <summary>
        /// The running flag is re-evaluated at most once per 500 ms window, so it can lag a stopped
        /// or resumed game by about that long.
        /// </summary>
        private const int SampleTimeInMs = 500;
        private GameTelemetry.GTDataInfo _LastSampledData = null;
        private GameTelemetry.GTDataInfo _CurrentData = null;
        private DateTime _LastSampleTime = DateTime.MinValue;
        private bool _IsGameRunning = false;

        public FrameIDCDALPEvaluator(bool ForceCDALP = false) : base(ForceCDALP)
        {
            LOGGER.Trace(LOG_LEVEL.CDALP, "FrameIDCDALPEvaluator() constructor");
        }

        public override string FilteredCarId()
        {
            if (_CurrentData == null)
            {
                return "";
            }
            return CDALPEvaluatorHelper.RemoveSpecialCases(_CurrentData.CarId);
        }

        public override string FilteredCarIdLong()
        {
            if (_CurrentData == null)
            {
                return "";
            }
            return CDALPEvaluatorHelper.RemoveSpecialCases(_CurrentData.CarIdLong);
        }

        public override bool IsGameRunning()
        {
            if (_CurrentData == null)
            {
                return false;
            }
            return _IsGameRunning;
        }

        /// <summary>
        /// The first packet always triggers an evaluation, because the last sample time starts at
        /// MinValue. That packet is compared with itself, so the game reads as not running until
        /// the next window. After that, the stored sample is the packet before the evaluating one,
        /// so each comparison spans roughly one window.
        /// </summary>
        public override void EventDataArrived(GameTelemetry.GTDataInfo gTDataInfo)
        {
            // init sampling
            if (_LastSampledData == null)
            {
                // init last value
                _LastSampledData = gTDataInfo;
            }

            // check sample time
            if ((DateTime.Now - _LastSampleTime).TotalMilliseconds > SampleTimeInMs)
            {
                // time to evaluate valid telemetry data
                _LastSampleTime = DateTime.Now;
                // A frame ID that does not move over a window marks the game as stopped even when
                // IsInGame stays set.
                if (_LastSampledData.FrameID != gTDataInfo.FrameID)
                {
                    // frame id is changing => game and telemetry is running
                    _IsGameRunning = true;
                }
                else
                {
                    // frame id is static => game or telemetry is not running
                    _IsGameRunning = false;
                }
                // store last value
                _LastSampledData = this._CurrentData;
            }
            // store current data
            this._CurrentData = gTDataInfo;

        }
    }

    /// <summary>
    /// special telemetry evaluator for WRC 23 CDALP that evaluates the game status by the frame id and keeps the car id unfiltered
    /// </summary>
    public class WRC23CDALPEvaluator : ICDALPGameTelemetryEvaluator
    {
        /// <summary>
        /// Uses the same 500 ms frame ID sampling as FrameIDCDALPEvaluator.
        /// </summary>
        private const int SampleTimeInMs = 500;
        private GameTelemetry.GTDataInfo _LastSampledData = null;
        private GameTelemetry.GTDataInfo _CurrentData = null;
        private DateTime _LastSampleTime = DateTime.MinValue;
        private bool _IsGameRunning = false;

        public WRC23CDALPEvaluator(bool ForceCDALP = false) : base(ForceCDALP)
        {
            LOGGER.Trace(LOG_LEVEL.CDALP, "WRC23CDALPEvaluator() constructor");
        }

        /// <summary>
        /// Ids are returned unfiltered, so bound car ids must match the raw id, including spaces
        /// and special characters.
        /// </summary>
        public override string FilteredCarId()
        {
            if (_CurrentData == null)
            {
                return "";
            }
            return _CurrentData.CarId;
        }

        public override string FilteredCarIdLong()
        {
            if (_CurrentData == null)
            {
                return "";
            }
            return _CurrentData.CarIdLong;
        }

        public override bool IsGameRunning()
        {
            if (_CurrentData == null)
            {
                return false;
            }
            return _IsGameRunning;
        }

        public override void EventDataArrived(GameTelemetry.GTDataInfo gTDataInfo)
        {
            // init sampling
            if (_LastSampledData == null)
            {
                // init last value
                _LastSampledData = gTDataInfo;
            }

            // check sample time
            if ((DateTime.Now - _LastSampleTime).TotalMilliseconds > SampleTimeInMs)
            {
                // time to evaluate valid telemetry data
                _LastSampleTime = DateTime.Now;
                if (_LastSampledData.FrameID != gTDataInfo.FrameID)
                {
                    // frame id is changing => game and telemetry is running
                    _IsGameRunning = true;
                }
                else
                {
                    // frame id is static => game or telemetry is not running
                    _IsGameRunning = false;
                }
                // store last value
                _LastSampledData = this._CurrentData;
            }

            // store current data
            this._CurrentData = gTDataInfo;

        }
    }

    public class ForzaMotorsportCDALPEvaluator : ICDALPGameTelemetryEvaluator
    {
        /// <summary>
        /// Same frame ID sampling with a 17 ms window. The running state follows the frame ID with
        /// little delay and drops to false whenever a window passes with an unchanged frame ID.
        /// </summary>
        private const int SampleTimeInMs = 17;

        private GameTelemetry.GTDataInfo _LastSampledData = null;
        private GameTelemetry.GTDataInfo _CurrentData = null;
        private DateTime _LastSampleTime = DateTime.MinValue;
        private bool _IsGameRunning = false;

        public ForzaMotorsportCDALPEvaluator(bool ForceCDALP = false) : base(ForceCDALP)
        {
            LOGGER.Trace(LOG_LEVEL.CDALP, "FrameIDCDALPEvaluator() constructor");
        }

        public override string FilteredCarId()
        {
            if (_CurrentData == null)
            {
                return "";
            }
            return CDALPEvaluatorHelper.RemoveSpecialCases(_CurrentData.CarId);
        }

        public override string FilteredCarIdLong()
        {
            if (_CurrentData == null)
            {
                return "";
            }
            return CDALPEvaluatorHelper.RemoveSpecialCases(_CurrentData.CarIdLong);
        }

        public override bool IsGameRunning()
        {
            if (_CurrentData == null)
            {
                return false;
            }
            return _IsGameRunning;
        }

        public override void EventDataArrived(GameTelemetry.GTDataInfo gTDataInfo)
        {
            // init sampling
            if (_LastSampledData == null)
            {
                // init last value
                _LastSampledData = gTDataInfo;
            }

            // check sample time
            if ((DateTime.Now - _LastSampleTime).TotalMilliseconds > SampleTimeInMs)
            {
                // time to evaluate valid telemetry data
                _LastSampleTime = DateTime.Now;
                if (_LastSampledData.FrameID != gTDataInfo.FrameID)
                {
                    // frame id is changing => game and telemetry is running
                    _IsGameRunning = true;
                }
                else
                {
                    // frame id is static => game or telemetry is not running
                    _IsGameRunning = false;
                }
                // store last value
                _LastSampledData = this._CurrentData;
            }

            // store current data
            this._CurrentData = gTDataInfo;

        }
    }

    public class rFactor2CDALPEvaluator : ICDALPGameTelemetryEvaluator
    {
        GameTelemetry.GTDataInfo _CurrentData;
        public rFactor2CDALPEvaluator(bool ShouldForceCDALP = false) : base(ShouldForceCDALP)
        {
            LOGGER.Trace(LOG_LEVEL.CDALP, "rFactor2CDALPEvaluator() constructor");
        }

        public override void EventDataArrived(GameTelemetry.GTDataInfo GTData)
        {
            _CurrentData = GTData;
        }

        public override string FilteredCarId()
        {
            if (_CurrentData == null)
            {
                return "";
            }
            string StringID = CDALPEvaluatorHelper.RemoveSpecialCases(_CurrentData.CarId);
            // After filtering, "rF" is treated as no car. A raw id such as "r F" or "r-F" also
            // ends up as "".
            if (StringID == "rF")
            {
                StringID = "";
            }
            return StringID;
        }

        public override string FilteredCarIdLong()
        {
            if (_CurrentData == null)
            {
                return "";
            }
            string StringID = CDALPEvaluatorHelper.RemoveSpecialCases(_CurrentData.CarIdLong);
            if (StringID == "rF")
            {
                StringID = "";
            }
            return StringID;
        }

        public override bool IsGameRunning()
        {
            if (_CurrentData == null)
            {
                return false;
            }
            return _CurrentData.IsInGame;
        }
    }


    public class LMUCDALPEvaluator : ICDALPGameTelemetryEvaluator
    {
        GameTelemetry.GTDataInfo _CurrentData;
        public LMUCDALPEvaluator(bool ShouldForceCDALP = false) : base(ShouldForceCDALP)
        {
            LOGGER.Trace(LOG_LEVEL.CDALP, "LMUCDALPEvaluator() constructor");
        }

        public override void EventDataArrived(GameTelemetry.GTDataInfo GTData)
        {
            _CurrentData = GTData;
        }

        public override string FilteredCarId()
        {
            if (_CurrentData == null)
            {
                return "";
            }
            string StringID = CDALPEvaluatorHelper.RemoveSpecialCases(_CurrentData.CarId);
            // After filtering, "LMU" is treated as no car. A raw id such as "L-M U" also ends up
            // as "".
            if (StringID == "LMU")
            {
                StringID = "";
            }
            return StringID;
        }

        public override string FilteredCarIdLong()
        {
            if (_CurrentData == null)
            {
                return "";
            }
            string StringID = CDALPEvaluatorHelper.RemoveSpecialCases(_CurrentData.CarIdLong);
            if (StringID == "LMU")
            {
                StringID = "";
            }
            return StringID;
        }

        public override bool IsGameRunning()
        {
            if (_CurrentData == null)
            {
                return false;
            }
            return _CurrentData.IsInGame;
        }
    }

    /// <summary>
    /// Factory that creates the correct game telemetry evaluator based on the game ID
    /// </summary>
    public static class CDALPEvaluatorFactory
    {
        /// <summary>
        /// GetEvaluator by MajorID and MinorID of API
        /// </summary>
        /// <param name="MajorId">game ID</param>
        /// <param name="MinorId">variant ID</param>
        /// <returns></returns>
        public static ICDALPGameTelemetryEvaluator GetEvaluator(int MajorId, int MinorId)
        {
            // F1_2015
            if (MajorId == 0 && MinorId == 0)
            {
                // F1 20/21 API version returns the name of the car. the internal of the game can
                // be used the get the full legth name of the car from a telemetry packet
                return new SimpleCDALPEvaluator(false);
            }

            //F1_2020
            if (MajorId == 0 && MinorId == 1)
            {
                // F1 2020/22 API version returns the name of the car. the internal of the game can
                // be used the get the full legth name of the car from a telemetry packet
                return new SimpleCDALPEvaluator(false);
            }

            // GRID Autosport, GRID 2019
            if (MajorId == 1 && MinorId == 1)
            {
                // GRID Autosport, GRID 2019 provides only at the sime step the name of the car and the
                // name does not reset if another game than GRID is started or closed.
                // a special evaluator evaluates the 'isRunning' flag by checking if the frame ID is changing
                return new FrameIDCDALPEvaluator(false);
            }

            // PCARS2
            if (MajorId == 4 && MinorId == 7)
            {
                // SMS PCARS1 does not reset the 'IsInGame' flag if no game is running.
                // The frame ID will not change in this case
                return new FrameIDCDALPEvaluator(true);
            }

            // ACE
            if (MajorId == 4 && MinorId == 8)
            {
                // SMS PCARS1 does not reset the 'IsInGame' flag if no game is running.
                // The frame ID will not change in this case
                return new FrameIDCDALPEvaluator(true);
            }

            //PCARS2AVDEC
            if (MajorId == 4 && MinorId == 9)
            {
                // SMS PCARS1 does not reset the 'IsInGame' flag if no game is running.
                // The frame ID will not change in this case
                return new FrameIDCDALPEvaluator(true);
            }

            // PCARSPCARS3
            if (MajorId == 4 && MinorId == 10)
            {
                // SMS PCARS1 does not reset the 'IsInGame' flag if no game is running.
                // The frame ID will not change in this case
                return new FrameIDCDALPEvaluator(true);
            }

            // PCARS32018
            if (MajorId == 4 && MinorId == 11)
            {
                // SMS PCARS1 does not reset the 'IsInGame' flag if no game is running.
                // The frame ID will not change in this case
                return new FrameIDCDALPEvaluator(true);
            }

            // RF1
            if (MajorId == 5 && MinorId == 0)
            {
                // Game is not touching IsInGame, but nFrameCount is static if the game is not running. 
                // NO 'if (EventArgs.Major == 5 && EventArgs.Minor == 0)' is a special case in the Control API
                return new SimpleCDALPEvaluator(false);
            }

            // DC
            if (MajorId == 10 && MinorId == 0)
            {
                // The DC Telemetry API is sending all car informations, but not the 
                // IstInGame = false/0 as soon as DC is shutdown. The frame count is also not
                // reset. DC is currently supportet as this must be invilid by the id = 000000
                // and no profile can be bound to

                return new SimpleCDALPEvaluator(false);
            }

            // RF2
            if (MajorId == 11 && MinorId == 1)
            {
                // On sim restart, the _currentData.IsInGame flag is reset we we cann
                // identify if the game is running or not
                return new rFactor2CDALPEvaluator(false);
            }

            // LMU
            if (MajorId == 11 && MinorId == 2)
            {
                return new LMUCDALPEvaluator(false);
            }

            // WRC 2023
            if (MajorId == 16 && MinorId == 0)
            {
                // Major 16 and 17 with minor 0 are also the ids for which FeatureControllerRevLED
                // blanks the rev LEDs.
                return new WRC23CDALPEvaluator(false);
            }

            if (MajorId == 17 && MinorId == 0)
            {
                // ForceCDALP starts true here, so CDALPManager re-checks the profile on every
                // call, even for the same car.
                return new ForzaMotorsportCDALPEvaluator(true);
            }

            // Any other id yields null. CDALPManager then reports SupportsGame false and drops
            // telemetry.
            return null;
        }
    }

    public static class CDALPEvaluatorHelper
    {
        /// <summary>
        /// RemoveSpecialCases replaces all slecial chars in a string  
        /// </summary>
        /// <param name="CarID"></param>
        /// <returns></returns>
        public static string RemoveSpecialCases(string CarID)
        {
            // Each listed character becomes a space and then all whitespace is removed, so
            // "Porsche 911 (992)" becomes "Porsche911992". Characters not listed, such as "." and
            // "_", are kept. A null id makes Regex.Replace throw ArgumentNullException.
            string pattern = @"[\~#%&*{}()/:<>?|\""-]";
            string replacement = " ";
            Regex regEx = new Regex(pattern);
            string resultNoSpecialChars = regEx.Replace(CarID, replacement);
            return Regex.Replace(resultNoSpecialChars, @"\s+", "");

        }
    }
}
