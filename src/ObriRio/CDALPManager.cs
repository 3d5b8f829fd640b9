using System.Collections.Generic;
using System.Linq;

namespace ObriRio
{
    /// <summary>
    /// Matches the current car from the game's evaluator to a bound LED profile. It remembers the
    /// last car and the last loaded profile so a profile is offered once per change. With no
    /// evaluator (unsupported or stopped game) the properties return "" or false.
    /// </summary>
    class CDALPManager
    {
        List<CDALPItem> _CDALPItems = new List<CDALPItem>();
        private ICDALPGameTelemetryEvaluator _Evaluator;

        // last values for proof car / profile chnage
        private string _LastLoadedCarId = "";
        private string _LastLoadedProfile = "";

        public string CarId
        {
            get
            {
                if (_Evaluator == null)
                {
                    return "";
                }
                return _Evaluator.FilteredCarId();
            }
        }

        public string CarIdLong
        {
            get
            {
                if (_Evaluator == null)
                {
                    return "";
                }
                return _Evaluator.FilteredCarIdLong();
            }
        }

        public bool IsGameRunning
        {
            get 
            {
                if (_Evaluator == null)
                {
                    return false;
                }
                return _Evaluator.IsGameRunning();
            }
        }

        public bool SupportsGame 
        {
            get 
            {
                return _Evaluator != null;
            }
        }

        /// <summary>
        /// process event data from the API
        /// </summary>
        /// <param name="gTDataInfo">new GT telemetry data</param>
        /// <returns></returns>
        public bool EventDataArrived(GameTelemetry.GTDataInfo gTDataInfo)
        {
            // Data that arrives before a supported game is announced is dropped and reported as
            // false.
            if (_Evaluator == null)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "CDALPManager::EventDataArrived(): _Evaluator == null!");
                return false;
            }

            _Evaluator.EventDataArrived(gTDataInfo);

            LOGGER.Trace(LOG_LEVEL.CDALP, "CDALPManager::gTDataInfo: " + gTDataInfo);
            LOGGER.Trace(LOG_LEVEL.CDALP, "CDALPManager::gTDataInfo.CarId: " + gTDataInfo.CarId);
            LOGGER.Trace(LOG_LEVEL.CDALP, "CDALPManager::gTDataInfo.CarIdLong: " + gTDataInfo.CarIdLong);
            return true;
        }

        /// <summary>
        /// process game start/select from the API
        /// </summary>
        /// <param name="MajorId">game ID</param>
        /// <param name="MinorId">variant ID</param>
        public void EventGameArrived(int MajorId, int MinorId)
        {
            LOGGER.Trace(LOG_LEVEL.CDALP, "CDALPManager::EventGameArrived(): " + MajorId.ToString() + "." + MinorId.ToString());
            // The factory returns null for unknown ids. Storing that null makes the manager treat
            // the game as unsupported until the next game arrives.
            ICDALPGameTelemetryEvaluator evaluator = CDALPEvaluatorFactory.GetEvaluator(MajorId, MinorId);
            _Evaluator = evaluator; 
        }

        /// <summary>
        /// set forse CDALP mode
        /// </summary>
        /// <param name="forceCDALP">forse CDALP eneanled</param>
        public void SetForceCDALPMode(bool forceCDALP)
        {
            LOGGER.Trace(LOG_LEVEL.CDALP, "CDALPManager::SetForceCDALPMode(): " + forceCDALP.ToString());
            ICDALPGameTelemetryEvaluator evaluator = _Evaluator;
            if (evaluator != null)
                evaluator.ForceCDALP = forceCDALP;
        }

        /// <summary>
        /// process stopping of game from API
        /// </summary>
        public void EventGameProcessStopped()
        {
            LOGGER.Trace(LOG_LEVEL.CDALP, "CDALPManager::EventGameProcessStopped(): ");
            // Clearing the last car and profile lets the same car and profile be offered again in
            // the next game session.
            _Evaluator = null;
            _LastLoadedCarId = "";
            _LastLoadedProfile = "";
        }

        /// <summary>
        /// check if a new profile has to be loaded. the function ProfileLoaded() must bei called after the LED profile was loaded
        /// </summary>
        /// <returns>profile name if a new profile has to be loaded</returns>
        public string ProfileChangeDetect()
        {
            
            LOGGER.Trace(LOG_LEVEL.CDALP, ">> CDALPManager::ProfileChangeDetect()");
            // The local copy keeps one evaluator for the whole check even if _Evaluator is
            // replaced meanwhile.
            ICDALPGameTelemetryEvaluator evaluator = _Evaluator;
            if (evaluator == null)
            {
                LOGGER.Trace(LOG_LEVEL.CDALP, "<< CDALPManager::ProfileChangeDetect(): _Evaluator == null!");
                return "";
            }

            if (evaluator.IsGameRunning() == false)
            {
                LOGGER.Trace(LOG_LEVEL.CDALP, "<< CDALPManager::ProfileChangeDetect(): IsGameRunning == false");
                // Only the car is reset. The same car later passes the car check but stops at the
                // profile check, unless ClearLoadedProfile was called.
                _LastLoadedCarId = ""; // reset car ID if game is not running
                return "";
            }

            string carId = evaluator.FilteredCarId();
            string carIdLong = evaluator.FilteredCarIdLong();

            // check if the car has chnaged, if not return "no profile found" because profile is can't be changed
            if (evaluator.ForceCDALP == false && ((carIdLong == _LastLoadedCarId) || (carId == _LastLoadedCarId)) && (_LastLoadedCarId != ""))
            {
                LOGGER.Trace(LOG_LEVEL.CDALP, "<< CDALPManager::ProfileChangeDetect(): car not changed: new=" + carId + " last=" + _LastLoadedCarId);
                return "";
            }

            if (!PrivateHasCarProfile(carId, carIdLong))
            {
                LOGGER.Trace(LOG_LEVEL.CDALP, "<< CDALPManager::ProfileChangeDetect(): car (" + _LastLoadedCarId + ") has no bound profile");
                return "";
            }

            // check if the profile has chnaged, if not return "no profile found" because profile is loaded in PC
            string profileName = PrivateProfilNameGet(carId, carIdLong);
            if (profileName == _LastLoadedProfile)
            {
                LOGGER.Trace(LOG_LEVEL.CDALP, "<< CDALPManager::ProfileChangeDetect(): profile not changed: new=" + profileName + " last=" + _LastLoadedProfile);
                return "";
            }

            LOGGER.Trace(LOG_LEVEL.CDALP, "<< CDALPManager::ProfileChangeDetect(): new profile to load: " + profileName);
            // ProfileLoaded must follow the load. Until then this name is returned on every call.
            return profileName;
        }

        /// <summary>
        /// the profile change was done and the new profile is loaded => update last seen carid and profile name
        /// </summary>
        /// <param name="ProfileName">name of the loaded profile</param>
        public void ProfileLoaded(string ProfileName)
        {
            ICDALPGameTelemetryEvaluator evaluator = _Evaluator;
            if (evaluator != null)
            {
                LOGGER.Trace(LOG_LEVEL.CDALP, "CDALPManager::ProfileLoaded(): profile loaded: " + ProfileName);

                string carId = evaluator.FilteredCarId();
                string carIdLong = evaluator.FilteredCarIdLong();
                // A non-empty long id replaces the short one. For example, short "GT3" and long
                // "GT3Cup" store "GT3Cup", and both detection checks compare against either id.
                _LastLoadedCarId = carId;

                if (carIdLong != _LastLoadedCarId && carIdLong != "")
                    _LastLoadedCarId = carIdLong;

                _LastLoadedProfile = ProfileName;
            }
        }

        /// <summary>
        /// clear last profile for CDALP, because the user loaded manually a profile
        /// </summary>
        public void ClearLoadedProfile()
        {
            LOGGER.Trace(LOG_LEVEL.CDALP, "CDALPManager::ClearLoadedProfile()");
            _LastLoadedProfile = "";
        }

        /// <summary>
        /// private function that fetched profile name by car ID
        /// </summary>
        /// <param name="CarID"></param>
        /// <param name="CarIdLong"></param>
        /// <returns></returns>
        private string PrivateProfilNameGet(string CarID, string CarIdLong)
        {
            LOGGER.Trace(LOG_LEVEL.CDALP, ">> CDALPManager::PrivateProfilNameGet(): cardID = " + CarID);
            // The short id is tried before the long id. With duplicate ids, the first item in list
            // order wins.
            var CDALPIt = _CDALPItems.Find(item => item.CarID == CarID);
            if (CDALPIt != null)
            {
                LOGGER.Trace(LOG_LEVEL.CDALP, "<< CDALPManager::PrivateProfilNameGet(): found profile: " + CDALPIt.ProfileName);
                return CDALPIt.ProfileName;
            }

            var CDALPIt2 = _CDALPItems.Find(item => item.CarID == CarIdLong);
            if (CDALPIt2 != null)
            {
                LOGGER.Trace(LOG_LEVEL.CDALP, "<< CDALPManager::PrivateProfilNameGet(): found profile: " + CDALPIt2.ProfileName);
                return CDALPIt2.ProfileName;
            }

            LOGGER.Trace(LOG_LEVEL.CDALP, "<< CDALPManager::PrivateProfilNameGet(): no profile found!");
            return "";
        }

        public bool PrivateHasCarProfile(string CarID, string CarIdLong)
        {
            // An item bound to an empty profile name counts as having no profile.
            bool IsEmpty = PrivateProfilNameGet(CarID, CarIdLong) == string.Empty;
            LOGGER.Trace(LOG_LEVEL.CDALP, "CDALPManager::PrivateHasCarProfile(): " + CarID + ": " + (!IsEmpty).ToString());
            return !IsEmpty;
        }

        /// <summary>
        /// set all available LED profiles for CDALP. this function must be called after all LED profiles were loaded
        /// </summary>
        /// <param name="CDALPItems">List with Car ID and LED Profiles Name</param>
        public void SetProfileList(List<CDALPItem> CDALPItems)
        {
            
            // Without an evaluator a new list is dropped entirely.
            ICDALPGameTelemetryEvaluator evaluator = _Evaluator;
            if (evaluator != null)
            {
                string carId = evaluator.FilteredCarId();
                string carIdLong = evaluator.FilteredCarIdLong();

                // take over the new profile list only if the car has changed or no car was loaded yet
                if (((carId != _LastLoadedCarId) && (carIdLong != _LastLoadedCarId)) || (_LastLoadedCarId == ""))
                {
                    LOGGER.Trace(LOG_LEVEL.CDALP, ">> CDALPManager::SetProfileList()");
                    _CDALPItems = CDALPItems;
                    foreach (CDALPItem item in CDALPItems)
                        LOGGER.Trace(LOG_LEVEL.CDALP, "   CarID: " + item.CarID + " --> Profile: " + item.ProfileName);
                    LOGGER.Trace(LOG_LEVEL.CDALP, "<< CDALPManager::SetProfileList()");

                }
            }
        }
    }
}
