/*
 * Drives the pages and parameter values shown on connected ITM accessories from game telemetry,
 * through an IITMWorker. On each Tick with the profile enabled, it re-reads which accessories are
 * connected and pushes the favourite-page settings. It then sends either a parameter command or a
 * blanking command. The parameter command is built from the worker's subscribed parameter IDs and
 * the current telemetry. The blanking command is sent when the game, the telemetry, the in-game
 * state or the wheel is missing. After a parameter command, it picks pages from telemetry change
 * flags and threshold limits: the base unit first, then at most one of the BME, Bentley or GTSWX
 * branches. Base-class game, telemetry and wheel events trigger a blanking check or a page reset.
 */
using DeviceControl;
using EndorFanatecSdkDll;
using GameTelemetry;
using System;
using System.Linq;

namespace FeatureControl
{
	public class FeatureControllerITM : FeatureControllerBase
	{
		/// <summary>
		/// Device interface used for every hardware call: connection query, subscribed IDs,
		/// parameter commands, page switches and favourite settings.
		/// </summary>
		private IITMWorker _ITMWorker;
		/// <summary>
		/// Current settings; readers outside the class only ever get deep copies, and the property
		/// setter and SyncProperty replace or read it while holding the inherited _SyncMutex.
		/// </summary>
		private ITMProfile _ITMProfile = new ITMProfile();
		/// <summary>
		/// Connection flags filled by GetConnectedItm and read by Tick and PrivateSetPageOnEvent;
		/// nothing in this class assigns false, so a flag that was set stays set.
		/// </summary>
		private bool HasBaseItm;
		private bool HasBmeItm;
		private bool HasSmallOledItm;
		private bool HasBentleyItm;
		private bool HasGtswxItm;

		/// <summary>
		/// Display units sent with values. They default to km/h, Celsius and litres, UpdateUnits
		/// changes them, and GetParameterItem maps them back to telemetry units for conversion.
		/// </summary>
		private EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_UNIT _UnitSpeed = EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_UNIT.SPEED_KPH;
		private EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_UNIT _UnitTemperature = EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_UNIT.TEMP_C;
		private EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_UNIT _UnitVolume = EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_UNIT.VOLUME_LITER;
		/// <summary>
		/// Unit attached to fuel when only a percentage is available; nothing in this class
		/// reassigns it.
		/// </summary>
		private EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_UNIT _UnitPercentage = EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_UNIT.OTHERS_PERCENT;

		/// <summary>
		/// Codes compared against the worker's ConnectedItmDevice result; only BASE and BME are
		/// used by name, and the other codes are written as literals in GetConnectedItm.
		/// </summary>
		private enum ITM_DEVICE
		{
			BASE = 1,
			BME = 2,
			SMALL_OLED = 3,
			BENTLEY = 4,
			GTSWX = 5
		}

		/// <summary>
		/// BASE, BME and GTSWX share the value 6, which C# allows; they are aliases of one value,
		/// so converting 6 back to this enum names only one of them.
		/// </summary>
		private enum LEGACY_PAGE
		{
			BASE = 6,
			SmallOLED = 11,
			BME = 6,
			BENTLEY = 255,
			GTSWX = 6
		}


		public FeatureControllerITM(IITMWorker Worker)
		{
			_ITMWorker = Worker;
		}


		/// <summary>
		/// Callback type that receives a profile whenever the ITMProfile setter runs.
		/// </summary>
		public delegate void PropertiesChangedHandler(ITMProfile SenderProp);
		/// <summary>
		/// Multicast delegate: SyncProperty adds handlers and nothing here removes them, so each
		/// handler added keeps being called on later profile changes.
		/// </summary>
		private PropertiesChangedHandler PropertyChanged;


		/// <summary>
		/// Getter returns a deep copy, so changes made by the caller never reach the controller
		/// unless the copy is assigned back through the setter.
		/// </summary>
		public ITMProfile ITMProfile
		{
			get
			{
				return _ITMProfile.DeepCopy();
			}
			set
			{
				_SyncMutex.WaitOne();
				// The incoming profile is deep-copied under the mutex, so the caller's instance
				// and the stored one are independent afterwards.
				_ITMProfile = value.DeepCopy();
				_SyncMutex.ReleaseMutex();

				// Handlers run after the mutex is released and receive the caller's instance, not
				// the stored copy.
				if (PropertyChanged != null)
				{
					PropertyChanged(value);
				}
			}
		}

		/// <summary>
		/// Takes the snapshot and subscribes the handler inside one mutex hold, so a setter call
		/// cannot land between the two and go unseen by the subscriber.
		/// </summary>
		public void SyncProperty(ref ITMProfile CurrentProperty, PropertiesChangedHandler PropertyHandler)
		{
			_SyncMutex.WaitOne();
			CurrentProperty = _ITMProfile.DeepCopy();
			PropertyChanged += PropertyHandler;
			_SyncMutex.ReleaseMutex();
		}
		/// <summary>
		/// Maps the connection code to flags, treating it as a sum of device codes: 1 base, 2 BME,
		/// 8 Bentley, 16 GTSWX. For example, 9 sets HasBaseItm and HasBentleyItm, and 3 sets base
		/// and BME. Codes not listed, such as 24, set nothing. The worker is queried once per
		/// check, so each comparison reads a fresh value.
		/// </summary>
		private void GetConnectedItm()
		{
			if (_ITMWorker.ConnectedItmDevice() == ((byte)ITM_DEVICE.BASE))
			{
				HasBaseItm = true;
			}
			if (_ITMWorker.ConnectedItmDevice() == ((byte)ITM_DEVICE.BME))
			{
				HasBmeItm = true;
			}
			if (_ITMWorker.ConnectedItmDevice() == ((byte)ITM_DEVICE.BASE) + (byte)ITM_DEVICE.BME)
			{
				HasBaseItm = true;
				HasBmeItm = true;
			}
			if (_ITMWorker.ConnectedItmDevice() == 8)
			{
				HasBentleyItm = true;
			}
			if (_ITMWorker.ConnectedItmDevice() == 9)
			{
				HasBaseItm = true;
				HasBentleyItm = true;
			}
			if (_ITMWorker.ConnectedItmDevice() == 16)
			{
				HasGtswxItm = true;
			}
			if (_ITMWorker.ConnectedItmDevice() == 17)
			{
				HasBaseItm = true;
				HasGtswxItm = true;
			}
		}



		/// <summary>
		/// Per-frame entry point. Profile enablement is checked first, so a disabled profile sends
		/// nothing at all here, not even a blanking command. The deltaTime and AbsTime arguments
		/// are passed to the per-device tick methods, which do not read them.
		/// </summary>
		public void Tick(double deltaTime, double AbsTime)
		{
			if (!_ITMProfile.IsEnabled)
			{
				return;
			}
			// Connection flags and favourite settings are refreshed every frame before any page
			// logic, so the branch choice below reflects the latest connection code.
			GetConnectedItm();
			SetFavouriteParams();
			if (!NeedClearScreen())
			{
				// The parameter command goes out before any page switch in the same frame.
				ITMParameterCommando oCommando;
				oCommando = this.EvaluateCommand(this._TelemetryData);
				_ITMWorker.SetParameterCommand(oCommando);
				// The base unit ticks first. After it, only one accessory branch runs, with BME
				// taking priority over Bentley and Bentley over GTSWX when several flags are set.
				if (HasBaseItm)
				{
					TickBaseItm(deltaTime, AbsTime);
					if (HasBmeItm)
					{
						TickBmeItm(deltaTime, AbsTime);
					}
					else if (HasBentleyItm)
					{
						TickBentleyItm(deltaTime, AbsTime);
					}
					else if (HasGtswxItm)
					{
						TickGtswxItm(deltaTime, AbsTime);
					}
				}
				else//BME or CSAV1/CSAV2 or GTSW-X
				{
					if (HasBmeItm)
					{
						TickBmeItm(deltaTime, AbsTime);
					}
					else if (HasBentleyItm)
					{
						TickBentleyItm(deltaTime, AbsTime);
					}
					else if (HasGtswxItm)
					{
						TickGtswxItm(deltaTime, AbsTime);
					}
				}
			}
			else
			{
				// Blanking path: each subscribed slot in range gets a zero item, and no page
				// switching happens in this frame.
				ITMParameterCommando oCommando;
				oCommando = this.GetClearScreenCommando();
				_ITMWorker.SetParameterCommand(oCommando);
			}

		}


		/// <summary>
		/// Sends the event page and then the threshold page for the base unit. When both are found
		/// in one frame, the threshold page is sent last. If both detectors return the same page,
		/// only one SetPage call is made.
		/// </summary>
		public void TickBaseItm(double deltaTime, double AbsTime)
		{
			int PageIndex = DetectPageChangeValue(_ITMProfile.BaseProfile, _TelemetryData);
			// The event page is sent only while the base profile's PageAnalysisIDX is below 1.
			// With an analysis page configured, only threshold pages switch the base unit.
			if (PageIndex > 0 && _ITMProfile.BaseProfile.PageAnalysisIDX < 1)
			{
				_ITMWorker.SetPage(1, PageIndex, 1);
			}
			int PageAnalysisIndex = DetectPageChangeThreshold(_ITMProfile.BaseProfile, _TelemetryData);
			if (PageAnalysisIndex > 0 && PageAnalysisIndex != PageIndex)
			{
				_ITMWorker.SetPage(1, PageAnalysisIndex, 1);
			}
		}

		/// <summary>
		/// Same two-step page logic as the base unit, without the analysis-page gate, using
		/// arguments 3 and 3.
		/// </summary>
		public void TickBmeItm(double deltaTime, double AbsTime)
		{
			int PageIndex = DetectPageChangeValue(_ITMProfile.BmeProfile, _TelemetryData);
			if (PageIndex > 0)
			{
				_ITMWorker.SetPage(3, PageIndex, 3);
			}
			int PageAnalysisIndex = DetectPageChangeThreshold(_ITMProfile.BmeProfile, _TelemetryData);
			if (PageAnalysisIndex > 0 && PageAnalysisIndex != PageIndex)
			{
				_ITMWorker.SetPage(3, PageAnalysisIndex, 3);
			}
		}

		/// <summary>
		/// Uses the Bentley detectors, whose page numbering differs from the generic detectors,
		/// with SetPage arguments 4 and 4.
		/// </summary>
		public void TickBentleyItm(double deltaTime, double AbsTime)
		{
			int PageIndex = DetectPageChangeValueBentley(_ITMProfile.BentleyProfile, _TelemetryData);
			if (PageIndex > 0)
			{
				_ITMWorker.SetPage(4, PageIndex, 4);
			}
			int PageAnalysisIndex = DetectPageChangeThresholdBentley(_ITMProfile.BentleyProfile, _TelemetryData);
			if (PageAnalysisIndex > 0 && PageAnalysisIndex != PageIndex)
			{
				_ITMWorker.SetPage(4, PageAnalysisIndex, 4);
			}
		}

		/// <summary>
		/// Uses the generic detectors with the GTSWX profile; its SetPage calls pass 3 and 5,
		/// unlike the BME's 3 and 3.
		/// </summary>
		public void TickGtswxItm(double deltaTime, double AbsTime)
		{
			int PageIndex = DetectPageChangeValue(_ITMProfile.GtswxProfile, _TelemetryData);
			if (PageIndex > 0)
			{
				_ITMWorker.SetPage(3, PageIndex, 5);
			}
			int PageAnalysisIndex = DetectPageChangeThreshold(_ITMProfile.GtswxProfile, _TelemetryData);
			if (PageAnalysisIndex > 0 && PageAnalysisIndex != PageIndex)
			{
				_ITMWorker.SetPage(3, PageAnalysisIndex, 5);
			}
		}
		/// <summary>
		/// Sends the enabled flag with the favourite page and display duration of each sub-profile;
		/// only the base and BME sub-profiles also pass PageAnalysisIDX.
		/// </summary>
		public void SetFavouriteParams()
		{
			_ITMWorker.SetFavPageParameter(
				_ITMProfile.IsEnabled,
				_ITMProfile.BaseProfile.PageFavIDX,
				_ITMProfile.BaseProfile.PageAnalysisIDX,
				_ITMProfile.BaseProfile.DisplayDurationInMs,
				_ITMProfile.BmeProfile.PageFavIDX,
				_ITMProfile.BmeProfile.PageAnalysisIDX,
				_ITMProfile.BmeProfile.DisplayDurationInMs,
				_ITMProfile.SmallOledProfile.PageFavIDX,
				_ITMProfile.SmallOledProfile.DisplayDurationInMs,
				_ITMProfile.BentleyProfile.PageFavIDX,
				_ITMProfile.BentleyProfile.DisplayDurationInMs,
				_ITMProfile.GtswxProfile.PageFavIDX,
				_ITMProfile.GtswxProfile.DisplayDurationInMs
				);
		}

		/// <summary>
		/// Builds one item per ID the worker reports as subscribed, in the worker's order. A null
		/// subscription result gives an empty command. GetParameterItem as shown always returns an
		/// item, so the null check never drops an entry.
		/// </summary>
		public ITMParameterCommando EvaluateCommand(GTDataInfo Data)
		{
			ITMParameterCommando oCommand = new ITMParameterCommando(true);
			EndorFanatecSdkLibAdaptor.ITM_SUBSCRIBED_DATA oItmParam;
			oItmParam = _ITMWorker.GetSubscribtionData();
			if (oItmParam == null)
			{
				return oCommand;
			}
			for (int iIDX = 0; iIDX < oItmParam.ParamInfo.Length; iIDX++)
			{
				ITMParameterItem oParamItem = GetParameterItem(oItmParam.ParamInfo[iIDX].IdParam, Data);
				if (oParamItem != null)
				{
					oCommand.AddParamter(oParamItem);
				}
			}
			return oCommand;
		}

		/// <summary>
		/// True when any one of these holds: the game is not running, telemetry is stopped, no
		/// telemetry object exists, the telemetry reports it is not in game, no wheel has arrived,
		/// or the profile is disabled. IsInGame is only consulted when HasIsInGame is set.
		/// </summary>
		private bool NeedClearScreen()
		{
			bool bNeedClearScreen = false;
			bNeedClearScreen |= !_IsGameRunning;
			bNeedClearScreen |= !_IsTelemetryRunning;

			if (this._TelemetryData != null)
			{
				if (this._TelemetryData.HasIsInGame)
				{
					bNeedClearScreen |= !_TelemetryData.IsInGame;
				}
			}
			else
			{
				bNeedClearScreen = true;
			}
			bNeedClearScreen |= !_IsWheelArrived;
			bNeedClearScreen |= !_ITMProfile.IsEnabled;

			return bNeedClearScreen;
		}
		/// <summary>
		/// Event-driven blanking; it sends nothing when the profile is disabled, even though
		/// NeedClearScreen is then true.
		/// </summary>
		public void CheckForClearScreen()
		{
			if (NeedClearScreen())
			{
				if (_ITMProfile.IsEnabled)
				{
					ITMParameterCommando oCommando;
					oCommando = this.GetClearScreenCommando();
					_ITMWorker.SetParameterCommand(oCommando);
				}
			}
		}


		/// <summary>
		/// Same walk over the subscribed IDs as EvaluateCommand, but each slot is filled with a
		/// zero item.
		/// </summary>
		private ITMParameterCommando GetClearScreenCommando()
		{
			ITMParameterCommando oCommand = new ITMParameterCommando(true);
			EndorFanatecSdkLibAdaptor.ITM_SUBSCRIBED_DATA oItmParam;
			oItmParam = _ITMWorker.GetSubscribtionData();
			if (oItmParam == null)
			{
				return oCommand;
			}
			for (int iIDX = 0; iIDX < oItmParam.ParamInfo.Length; iIDX++)
			{
				// IDs equal to 0x00 or above 0x3f0 get no blank item, so they are absent from the
				// blanking command.
				if (((int)oItmParam.ParamInfo[iIDX].IdParam == 0x00) || ((int)oItmParam.ParamInfo[iIDX].IdParam > 0x3f0))
				{
					continue;
				}
				ITMParameterItem oParamItem = GetEmptyParameter(oItmParam.ParamInfo[iIDX].IdParam);
				if (oParamItem != null)
				{
					oCommand.AddParamter(oParamItem);
				}
			}
			return oCommand;
		}

		/// <summary>
		/// Zero-valued placeholder for an ID. LAP, POSITION and FUEL carry their own unit pairs,
		/// and every other ID uses DEFAULT for both. FUEL always uses the litre unit here, whatever
		/// _UnitVolume holds.
		/// </summary>
		private ITMParameterItem GetEmptyParameter(EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID ID)
		{
			ITMParameterItem oParamItem = null;
			if (EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.LAP == ID)
			{
				oParamItem = new ITMParameterItem(ID, 0, EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_UNIT.DEFAULT, 0, EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_UNIT.TOTAL_LAP);
			}
			else if (EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.POSITION == ID)
			{
				oParamItem = new ITMParameterItem(ID, 0, EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_UNIT.TOTAL_POSITION, 0, EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_UNIT.TOTAL_POSITION);
			}
			else if (EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.FUEL == ID)
			{
				oParamItem = new ITMParameterItem(ID, 0, EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_UNIT.VOLUME_LITER, 0, EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_UNIT.TOTAL_CLASS);
			}
			else
			{
				oParamItem = new ITMParameterItem(ID, 0, EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_UNIT.DEFAULT, 0, EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_UNIT.DEFAULT);
			}
			return oParamItem;
		}


		/// <summary>
		/// Each handler calls the base first, so NeedClearScreen sees the state the base handler
		/// leaves behind.
		/// </summary>
		public override void GameDetected()
		{
			base.GameDetected();
			CheckForClearScreen();
		}
		public override void GameRemoved()
		{
			base.GameRemoved();
			CheckForClearScreen();
		}
		/// <summary>
		/// Only forwards; values are pushed on the next Tick, not here.
		/// </summary>
		public override void TelemetryDataReady(GTDataInfo pCGameTelemetry)
		{
			base.TelemetryDataReady(pCGameTelemetry);
		}
		public override void TelemetryDataStopped()
		{
			base.TelemetryDataStopped();
			CheckForClearScreen();
		}
		/// <summary>
		/// A new wheel gets its pages set straight away rather than waiting for the next Tick.
		/// </summary>
		public override void WheelArrived()
		{
			base.WheelArrived();
			PrivateSetPageOnEvent();
		}
		/// <summary>
		/// No blanking on removal; NeedClearScreen reports true afterwards only if the base handler
		/// clears _IsWheelArrived.
		/// </summary>
		public override void WheelRemoved()
		{
			base.WheelRemoved();
		}

		/// <summary>
		/// Reapplies connection flags, favourite settings and start pages after a profile is
		/// loaded.
		/// </summary>
		public void PocessProfileLoaded()
		{
			PrivateSetPageOnEvent();
		}

		/// <summary>
		/// Sets start pages outside the per-frame logic. With the profile enabled, it sends the
		/// favourite pages from the profile. With it disabled, it sends the analysis page from the
		/// profile and then fixed pages: 6 for BME, 5 for Bentley and 6 for GTSWX.
		/// </summary>
		private void PrivateSetPageOnEvent()
		{

			GetConnectedItm();
			SetFavouriteParams();
			if (_ITMProfile.IsEnabled)
			{
				if (_ITMProfile.BaseProfile.PageFavIDX > 0)
				{
					// Passes false as a fourth argument, which no other SetPage call here does;
					// the base favourite page is skipped when PageFavIDX is 0 or less.
					_ITMWorker.SetPage(1, _ITMProfile.BaseProfile.PageFavIDX, 1, false);
				}
				if (_ITMProfile.BaseProfile.PageAnalysisIDX > 0)
				{
					// The enclosing check already requires a positive index, so the fallback of 1
					// is never chosen here.
					int PageAnalysisIDX = _ITMProfile.BaseProfile.PageAnalysisIDX > 0 ? _ITMProfile.BaseProfile.PageAnalysisIDX : 1;
					_ITMWorker.SetAnalysisPage(PageAnalysisIDX);
					// Blocks the calling thread for 200 ms between the analysis-page call and the
					// accessory page call.
					System.Threading.Thread.Sleep(200);
				}
				if (HasBmeItm)
				{
					// The accessory favourite page is sent even when its PageFavIDX is 0, unlike
					// the base page above.
					_ITMWorker.SetPage(3, _ITMProfile.BmeProfile.PageFavIDX, 3);
				}
				else if (HasBentleyItm)
				{
					_ITMWorker.SetPage(4, _ITMProfile.BentleyProfile.PageFavIDX, 4);
				}
				else if (HasGtswxItm)
				{
					_ITMWorker.SetPage(3, _ITMProfile.GtswxProfile.PageFavIDX, 5);
				}
			}
			else
			{
				// In the disabled case, the analysis index is sent as stored, including 0 or
				// negative values.
				_ITMWorker.SetAnalysisPage(_ITMProfile.BaseProfile.PageAnalysisIDX);
				System.Threading.Thread.Sleep(200);
				if (HasBmeItm)
				{
					_ITMWorker.SetPage(3, 6, 3);
				}
				else if (HasBentleyItm)
				{
					_ITMWorker.SetPage(4, 5, 4);
				}
				else if (HasGtswxItm)
				{
					_ITMWorker.SetPage(3, 6, 5);
				}
			}
		}

		/// <summary>
		/// Any speed unit other than miles_h becomes km/h, any volume other than Liter becomes
		/// gallons, and any temperature other than Celcius becomes Fahrenheit.
		/// </summary>
		public void UpdateUnits(GameTelemetry.SPEED_UNIT SpeedUnit, GameTelemetry.VOLUME_UNIT VolumeUnit, GameTelemetry.TEMPERATURE_UNIT TemperatureUnit)
		{
			_UnitSpeed = SpeedUnit == GameTelemetry.SPEED_UNIT.miles_h ? EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_UNIT.SPEED_MPH : EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_UNIT.SPEED_KPH;
			_UnitVolume = VolumeUnit == GameTelemetry.VOLUME_UNIT.Liter ? EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_UNIT.VOLUME_LITER : EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_UNIT.VOLUME_GALLON;
			_UnitTemperature = TemperatureUnit == GameTelemetry.TEMPERATURE_UNIT.Celcius ? EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_UNIT.TEMP_C : EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_UNIT.TEMP_F;
		}

		/// <summary>
		/// Converts one subscribed ID into a display item from telemetry. Values that are missing,
		/// or fail their range check, fall through to GetEmptyParameter at the end, so a subscribed
		/// slot is always blanked rather than left out.
		/// </summary>
		public ITMParameterItem GetParameterItem(EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID ID, GTDataInfo Data)
		{
			// Maps the stored display units back to telemetry unit enums so the converters can
			// produce values in the selected units.
			GameTelemetry.SPEED_UNIT SpeedUnit = _UnitSpeed == EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_UNIT.SPEED_KPH ? GameTelemetry.SPEED_UNIT.kilometers_h : GameTelemetry.SPEED_UNIT.miles_h;
			GameTelemetry.VOLUME_UNIT VolumeUnit = _UnitVolume == EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_UNIT.VOLUME_LITER ? GameTelemetry.VOLUME_UNIT.Liter : GameTelemetry.VOLUME_UNIT.Gallon;
			GameTelemetry.TEMPERATURE_UNIT TemperatureUnit = _UnitTemperature == EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_UNIT.TEMP_C ? GameTelemetry.TEMPERATURE_UNIT.Celcius : GameTelemetry.TEMPERATURE_UNIT.Fahrenheit;

			int ItmUnit = (int)EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_UNIT.DEFAULT;
			int ItmCount = 0;

			if (ID == EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.GEAR)
			{
				// A gear of -1 is accepted, and anything lower is blanked.
				if (Data.HasiGear && (Data.iGear >= -1))
				{
					return new ITMParameterItem(ID, Data.iGear);
				}
			}
			else if (ID == EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.SPEED)
			{
				if (Data.HasSpeedInKMH && (Data.SpeedInKMH >= 0))
				{
					// Speed is converted and then truncated, for example 99.9 becomes 99.
					int oValue = (int)GameTelemetry.SpeedUnitConverter.ValueFromKmh(Data.SpeedInKMH, SpeedUnit);
					return new ITMParameterItem(ID, oValue, _UnitSpeed);
				}
			}
			else if (ID == EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.RPM)
			{
				if (Data.HasRPM && (Data.RPM >= 0))
				{
					return new ITMParameterItem(ID, Data.RPM);
				}
			}
			else if (ID == EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.RPM_MAX)
			{
				if (Data.HasMaxRPM && (Data.MaxRPM >= 0))
				{
					return new ITMParameterItem(ID, Data.MaxRPM);
				}
			}
			else if (ID == EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.LAP)
			{
				if (Data.HasLapNumber && Data.LapNumber >= 0)
				{
					// When the total lap count is unknown or negative, it is sent as 0 with the
					// TOTAL_LAP unit.
					if (Data.HasLapTotal && (Data.LapTotal >= 0))
					{
						ItmCount = Data.LapTotal;
					}
					return new ITMParameterItem(ID, Data.LapNumber, (EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_UNIT)ItmUnit, ItmCount, EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_UNIT.TOTAL_LAP);
				}
			}
			else if (ID == EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.POSITION)
			{
				if (Data.HasPosition && Data.Position >= 0)
				{
					// Without a car count, the position goes out with the DEFAULT unit and a count
					// of 0; with one, the unit becomes TOTAL_POSITION.
					if (Data.HasCountCar && (Data.CountCar >= 0))
					{
						ItmUnit = (int)EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_UNIT.TOTAL_POSITION;
						ItmCount = Data.CountCar;
					}
					return new ITMParameterItem(ID, Data.Position, (EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_UNIT)ItmUnit, ItmCount, EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_UNIT.DEFAULT);
				}
			}
			else if (ID == EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.LAP_TIME)
			{
				if (Data.HasTimeLapCurrent)
				{
					// Negative lap times are clamped to 0.
					float oValue = Math.Max(Data.TimeLapCurrent, 0f);
					return new ITMParameterItem(ID, oValue);
				}
			}
			else if (ID == EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.LAST_LAP_TIME)
			{
				if (Data.HasTimeLapLast)
				{
					float oValue = Math.Max(Data.TimeLapLast, 0f);
					return new ITMParameterItem(ID, oValue);
				}
			}
			else if (ID == EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.FUEL)
			{
				// Litre readings take precedence over percentage readings. The capacity comes from
				// the float maximum and, if that truncates to 0, from the integer maximum. The
				// (int) cast drops fractions, so a capacity below one display unit counts as 0.
				if (Data.HasFuelInLiters_F) //fuel
				{
					if (Data.HasFuelMaxInLiters_F)
					{
						ItmCount = (int)GameTelemetry.VolumeUnitConverter.ValueFromLiter(Data.FuelMaxInLiters_F, VolumeUnit);
					}
					if (ItmCount == 0)
					{
						if (Data.HasFuelMaxInLiters_I)
						{
							ItmCount = (int)GameTelemetry.VolumeUnitConverter.ValueFromLiter(Data.FuelMaxInLiters_I, VolumeUnit);
						}
					}
					float oValue = GameTelemetry.VolumeUnitConverter.ValueFromLiter(Data.FuelInLiters_F, VolumeUnit);
					// With a known capacity, the item carries it as a TOTAL_CLASS count; without
					// one, only the value and volume unit are sent.
					if (ItmCount != 0)
					{
						return new ITMParameterItem(ID, oValue, _UnitVolume, ItmCount, EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_UNIT.TOTAL_CLASS);
					}
					else
					{
						return new ITMParameterItem(ID, oValue, _UnitVolume);
					}
				}
				else if (Data.HasFuelInPercentage_F)
				{
					// Percentage fuel is sent against a fixed total of 100.
					ItmCount = 100;
					float oValue = Data.FuelInPercentage_F;
					return new ITMParameterItem(ID, oValue, _UnitPercentage, ItmCount, EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_UNIT.TOTAL_CLASS);
				}
			}
			else if (ID == EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.ERS_LEVEL)
			{
				if (Data.HasErsPowerLevel)//ERS_LEVEL
				{
					return new ITMParameterItem(ID, Data.ErsPowerLevel);
				}
			}
			else if (ID == EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.DRS_ZONE)
			{
				if (Data.HasIsDrsAllowed)//DRS ZONE
				{
					// Booleans are sent as 1 or 0.
					return new ITMParameterItem(ID, Data.IsDrsAllowed == true ? 1 : 0);
				}
			}
			else if (ID == EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.DRS_ACTIVE)
			{
				if (Data.HasIsDrsActive)//DRS Activated
				{
					return new ITMParameterItem(ID, Data.IsDrsActive == true ? 1 : 0);
				}
			}
			else if (ID == EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.DELTA_OWN_BEST)
			{
				if (Data.HasDeltaLapTime)
				{
					return new ITMParameterItem(ID, Data.DeltaLapTime);
				}
			}
			else if (ID == EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.OIL_TEMP)
			{
				if (Data.HasOilTemperatureInCelsius && (Data.OilTemperatureInCelsius >= 0))
				{
					int oValue = (int)GameTelemetry.TemperatureUnitConverter.ValueFromClecius(Data.OilTemperatureInCelsius, TemperatureUnit);
					return new ITMParameterItem(ID, oValue, _UnitTemperature);
				}
			}
			else if (ID == EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.TC_SETTING)
			{
				if (Data.HasTcValue)
				{
					// Negative TC and ABS values are sent as 0.
					int TC = Data.TcValue > 0 ? Data.TcValue : 0;
					return new ITMParameterItem(ID, TC);
				}
			}
			else if (ID == EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.ABS_SETTING)
			{
				if (Data.HasAbsValue)
				{
					int ABS = Data.AbsValue > 0 ? Data.AbsValue : 0;
					return new ITMParameterItem(ID, ABS);
				}
			}
			else if (ID == EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.ENGINE_MAPPING)
			{
				if (Data.HasEngineMap)
				{
					return new ITMParameterItem(ID, Data.EngineMap);
				}
			}
			else if (ID == EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.BRAKE_BIAS)
			{
				if (Data.HasBrakeBias && (Data.BrakeBias >= 0))
				{
					int IBias = Data.BrakeBiasWhole;
					int DBias = Data.BrakeBiasDecimal;
					// Builds whole plus tenths from separate parts; for example, 56 and 5 give
					// 56.5. Any float residue left past the tenths digit adds 0.01; 56.5 has none,
					// so it is sent unchanged.
					float oValue = (float)IBias + (float)(DBias / 10.0f);
					float remain = (oValue - (int)oValue) * 10 - (int)((oValue - (int)oValue) * 10);
					if (remain > 0)
					{
						oValue += 0.01f;
					}
					return new ITMParameterItem(ID, oValue);
				}
			}
			else if (ID == EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.LAST_LAP_TIME)
			{
				if (Data.HasTimeLapLast)
				{
					float oValue = Math.Max(Data.TimeLapLast, 0f);
					return new ITMParameterItem(ID, oValue);
				}
			}
			else if (ID == EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.BEST_LAP_TIME)
			{
				if (Data.HasTimeLapBest)
				{
					float oValue = Math.Max(Data.TimeLapBest, 0f);
					return new ITMParameterItem(ID, oValue);
				}
			}
			else if (ID == EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.CAR_AHEAD)
			{
				if (Data.HasTimeCarAhead)
				{
					// Gaps to the cars ahead and behind are sent as given, without clamping, so
					// negative values pass through.
					float oValue = Data.TimeCarAhead;
					return new ITMParameterItem(ID, oValue);
				}
			}
			else if (ID == EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.CAR_BEHIND)
			{
				if (Data.HasTimeCarBehind)
				{
					float oValue = Data.TimeCarBehind;
					return new ITMParameterItem(ID, oValue);
				}
			}
			else if (ID == EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.TYRE_FL_C_TEMP)
			{
				// Tyre temperatures are converted and truncated with no range check, unlike oil
				// temperature, which must be 0 or more.
				if (Data.HasTyreTemperatureFrontLeftInCelsius)
				{
					int oValue = (int)GameTelemetry.TemperatureUnitConverter.ValueFromClecius(Data.TyreTemperatureFrontLeftInCelsius, TemperatureUnit);
					return new ITMParameterItem(ID, oValue, _UnitTemperature);
				}
			}
			else if (ID == EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.TYRE_FR_C_TEMP)
			{
				if (Data.HasTyreTemperatureFrontRightInCelsius)
				{
					int oValue = (int)GameTelemetry.TemperatureUnitConverter.ValueFromClecius(Data.TyreTemperatureFrontRightInCelsius, TemperatureUnit);
					return new ITMParameterItem(ID, oValue, _UnitTemperature);
				}
			}
			else if (ID == EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.TYRE_RL_C_TEMP)
			{
				if (Data.HasTyreTemperatureRearLeftInCelsius)
				{
					int oValue = (int)GameTelemetry.TemperatureUnitConverter.ValueFromClecius(Data.TyreTemperatureRearLeftInCelsius, TemperatureUnit);
					return new ITMParameterItem(ID, oValue, _UnitTemperature);
				}
			}
			else if (ID == EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.TYRE_RR_C_TEMP)
			{
				if (Data.HasTyreTemperatureRearRightInCelsius)
				{
					int oValue = (int)GameTelemetry.TemperatureUnitConverter.ValueFromClecius(Data.TyreTemperatureRearRightInCelsius, TemperatureUnit);
					return new ITMParameterItem(ID, oValue, _UnitTemperature);
				}
			}

			return GetEmptyParameter(ID);
		}

		/// <summary>
		/// Later checks overwrite earlier ones, so the highest matching page wins. The order is
		/// best-lap change 4, then setting changes 3, then DRS 2, then lap or position 1. For
		/// example, a lap change and a TC change in the same frame give 3. Returns 0 when nothing
		/// matches.
		/// </summary>
		private int DetectPageChangeValue(ITMBaseProfile profile, GTDataInfo gtData)
		{
			int PageIndex = 0;
			if ((profile.ShowLapChange && gtData.HasLapNumberChanged) || (profile.ShowPositionChange && gtData.HasPositionChanged))
			{
				PageIndex = 1;
			}
			if ((profile.ShowDRSZoneChange && gtData.HasIsDrsAllowedChanged) || (profile.ShowDRSActive && gtData.HasIsDrsActiveChanged))
			{
				PageIndex = 2;
			}
			if ((profile.ShowTCSettingChange && gtData.HasTCValueChanged) ||
				(profile.ShowABSSettingChange && gtData.HasAbsValueChanged) ||
				(profile.ShowEngineMappingChange && gtData.HasEngineMapChanged) ||
				(profile.ShowBrakeBiasChange && gtData.HasBrakeBiasChanged)
				)
			{
				PageIndex = 3;
			}
			if (profile.ShowBestLapTimeChange && gtData.HasTimeLapBestChanged)
			{
				PageIndex = 4;
			}
			return PageIndex;
		}

		/// <summary>
		/// Bentley numbering: lap or position 1, brake bias 2, best lap 3, with later checks
		/// overwriting earlier ones. DRS and the other setting changes are not checked.
		/// </summary>
		private int DetectPageChangeValueBentley(ITMBaseProfile profile, GTDataInfo gtData)
		{
			int PageIndex = 0;
			if ((profile.ShowLapChange && gtData.HasLapNumberChanged) || (profile.ShowPositionChange && gtData.HasPositionChanged))
			{
				PageIndex = 1;
			}
			if (profile.ShowBrakeBiasChange && gtData.HasBrakeBiasChanged)
			{
				PageIndex = 2;
			}
			if (profile.ShowBestLapTimeChange && gtData.HasTimeLapBestChanged)
			{
				PageIndex = 3;
			}
			return PageIndex;
		}

		/// <summary>
		/// Fuel or ERS below its limit gives 2, oil above its limit gives 3, and any tyre outside
		/// its limits gives 5, with later checks overwriting earlier ones. Each clause needs its
		/// change flag, so a value that stays over a limit without changing does not retrigger. The
		/// &amp;&amp; operators bind tighter than ||, so each sensor's three conditions form one
		/// group.
		/// </summary>
		private int DetectPageChangeThreshold(ITMBaseProfile profile, GTDataInfo gtData)
		{
			GameTelemetry.TEMPERATURE_UNIT Unit = GameTelemetry.TEMPERATURE_UNIT.Celcius;
			int iPageIndex = 0;
			// Fuel is compared in litres against ShowFuelThresholdInL, whatever display volume
			// unit is selected.
			if (profile.ShowLimitFuel && gtData.HasFuelInLitersChanged_F && (gtData.FuelInLiters_F < profile.ShowFuelThresholdInL) ||
				profile.ShowLimitERS && gtData.HasErsPowerLevelChanged && gtData.ErsPowerLevel < profile.ShowLimitERSPercentage)
			{
				iPageIndex = 2;
			}
			if (profile.ShowLimitUpperOilTemp && gtData.HasOilTemperatureInCelsiusChanged &&
				(gtData.OilTemperatureInCelsius > GameTelemetry.TemperatureUnitConverter.ValueFromClecius(profile.ShowLimitUpperOilThreshold, Unit)))
			{
				iPageIndex = 3;
			}
			if (profile.ShowLimitUpperFLTireTemp && gtData.HasTyreTemperatureFrontLeftInCelsiusChanged && (gtData.TyreTemperatureFrontLeftInCelsius > profile.ShowLimitUpperFLTireTempThreshold) ||
				profile.ShowLimitUpperFRTireTemp && gtData.HasTyreTemperatureFrontRightInCelsiusChanged && (gtData.TyreTemperatureFrontRightInCelsius > profile.ShowLimitUpperFRTireTempThreshold) ||
				profile.ShowLimitUpperRLTireTemp && gtData.HasTyreTemperatureRearLeftInCelsiusChanged && (gtData.TyreTemperatureRearLeftInCelsius > profile.ShowLimitUpperRLTireTempThreshold) ||
				profile.ShowLimitUpperRRTireTemp && gtData.HasTyreTemperatureRearRightInCelsiusChanged && (gtData.TyreTemperatureRearRightInCelsius > profile.ShowLimitUpperRRTireTempThreshold) ||
				profile.ShowLimitLowerFLTireTemp && gtData.HasTyreTemperatureFrontLeftInCelsiusChanged && (gtData.TyreTemperatureFrontLeftInCelsius < profile.ShowLimitLowerFLTireTempThreshold) ||
				profile.ShowLimitLowerFRTireTemp && gtData.HasTyreTemperatureFrontRightInCelsiusChanged && (gtData.TyreTemperatureFrontRightInCelsius < profile.ShowLimitLowerFRTireTempThreshold) ||
				profile.ShowLimitLowerRLTireTemp && gtData.HasTyreTemperatureRearLeftInCelsiusChanged && (gtData.TyreTemperatureRearLeftInCelsius < profile.ShowLimitLowerRLTireTempThreshold) ||
				profile.ShowLimitLowerRRTireTemp && gtData.HasTyreTemperatureRearRightInCelsiusChanged && (gtData.TyreTemperatureRearRightInCelsius < profile.ShowLimitLowerRRTireTempThreshold)
				)
			{
				iPageIndex = 5;
			}
			return iPageIndex;
		}

		/// <summary>
		/// Same fuel, ERS and tyre tests as DetectPageChangeThreshold, but with no oil check, and
		/// tyres map to page 4 instead of 5.
		/// </summary>
		private int DetectPageChangeThresholdBentley(ITMBaseProfile profile, GTDataInfo gtData)
		{
			int iPageIndex = 0;
			if (profile.ShowLimitFuel && gtData.HasFuelInLitersChanged_F && (gtData.FuelInLiters_F < profile.ShowFuelThresholdInL) ||
				profile.ShowLimitERS && gtData.HasErsPowerLevelChanged && gtData.ErsPowerLevel < profile.ShowLimitERSPercentage)
			{
				iPageIndex = 2;
			}
			if (profile.ShowLimitUpperFLTireTemp && gtData.HasTyreTemperatureFrontLeftInCelsiusChanged && (gtData.TyreTemperatureFrontLeftInCelsius > profile.ShowLimitUpperFLTireTempThreshold) ||
				profile.ShowLimitUpperFRTireTemp && gtData.HasTyreTemperatureFrontRightInCelsiusChanged && (gtData.TyreTemperatureFrontRightInCelsius > profile.ShowLimitUpperFRTireTempThreshold) ||
				profile.ShowLimitUpperRLTireTemp && gtData.HasTyreTemperatureRearLeftInCelsiusChanged && (gtData.TyreTemperatureRearLeftInCelsius > profile.ShowLimitUpperRLTireTempThreshold) ||
				profile.ShowLimitUpperRRTireTemp && gtData.HasTyreTemperatureRearRightInCelsiusChanged && (gtData.TyreTemperatureRearRightInCelsius > profile.ShowLimitUpperRRTireTempThreshold) ||
				profile.ShowLimitLowerFLTireTemp && gtData.HasTyreTemperatureFrontLeftInCelsiusChanged && (gtData.TyreTemperatureFrontLeftInCelsius < profile.ShowLimitLowerFLTireTempThreshold) ||
				profile.ShowLimitLowerFRTireTemp && gtData.HasTyreTemperatureFrontRightInCelsiusChanged && (gtData.TyreTemperatureFrontRightInCelsius < profile.ShowLimitLowerFRTireTempThreshold) ||
				profile.ShowLimitLowerRLTireTemp && gtData.HasTyreTemperatureRearLeftInCelsiusChanged && (gtData.TyreTemperatureRearLeftInCelsius < profile.ShowLimitLowerRLTireTempThreshold) ||
				profile.ShowLimitLowerRRTireTemp && gtData.HasTyreTemperatureRearRightInCelsiusChanged && (gtData.TyreTemperatureRearRightInCelsius < profile.ShowLimitLowerRRTireTempThreshold)
				)
			{
				iPageIndex = 4;
			}
			return iPageIndex;
		}
	}
}
