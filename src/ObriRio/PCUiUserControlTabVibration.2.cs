/*
 * Defines the vibration settings for a steering wheel, a brake pedal and a throttle pedal as keyed
 * entries in one shared static container, and exposes bindable flags that say which vibration
 * effects the selected game can feed. The constructor fills the container with each entry's
 * default, type, element name, label, display type, a path and value name, and a running order
 * index. VibrationSettingsBuild takes the given or active game ids, looks the game up in a freshly
 * loaded game config, and sets the support flags from that game's telemetry list. Three lazily
 * created commands reset one device's group to defaults by passing its key prefix. Every property
 * setter raises a change notification, so bound views refresh whenever a value is assigned.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;

namespace ObriRio
{
	/// <summary>
	/// UiModel for the vibration section
	/// </summary>
	public class PCUiUserControlTabVibration : PCUiModelBase
	{
		#region Member ----------------------------------------------------------
		/// <summary>
		/// Static and shared by all instances, while the constructor adds entries to it, so
		/// creating another instance calls TryAdd again with the same keys on the same container.
		/// "Vibration" is also the parent name used by each XmlAddElement call in the constructor.
		/// </summary>
		public static PCControlBindingValueContainer ItemSettings = new PCControlBindingValueContainer("Vibration");

		/// <summary>
		/// Shown until a device name is assigned through the property.
		/// </summary>
		private string m_DeviceSteeringWheelName = "Not Available";
		private bool m_DeviceSteeringWheelSupported;
		private short m_DeviceSteeringWheelType;

		private bool m_DevicePedalThrottleSupported;
		private bool m_DevicePedalBrakeSupported;
		private short m_DevicePedalType;
		private string m_DevicePedalName = "Not Available";

		/// <summary>
		/// Starts at -1 until a value is assigned. No code in this class reads it besides its own
		/// property.
		/// </summary>
		private short m_GameSupportType = -1;
		private bool m_IsCustomGameProfile;

		private string m_TextblockWarning   = "";
		/// <summary>
		/// The support flags start true, the same values VibrationSettingsBuild restores when no
		/// game id is passed and no profile game is active. Every effect therefore stays available
		/// until a game is known.
		/// </summary>
		private bool m_IsWheelSpinSupported = true;
		private bool m_IsSuspensionTravelSupported = true;
		private bool m_IsABSSupported = true;
		private bool m_IsTractionControlSupported = true;
		private bool m_IsUnderOverSteerSupported = true;
		/// <summary>
		/// Starts false, unlike the other support flags, and the no-game branch of
		/// VibrationSettingsBuild also resets it to false.
		/// </summary>
		private bool m_IsWheelSpinAndLockSupportedInGame = false;

		// Singleton
		public static PCUiUserControlTabVibration Instance = new PCUiUserControlTabVibration();

		// Actions
		private ICommand m_ButtonVibrationWheelDefaultClicked = null;
		/// <summary>
		/// Each command field stays null until its property is first read, then holds the relay for
		/// all later reads.
		/// </summary>
		private ICommand m_ButtonVibrationPedalBrakeDefaultClicked = null;
		private ICommand m_ButtonVibrationPedalThrottleDefaultClicked = null;
		#endregion ================================================== Member ==

		#region Constructor -----------------------------------------------------
		/// <summary>
		/// Registers every vibration setting in ItemSettings. Each group's XmlAddElement call runs
		/// before its TryAdd calls, and each entry's fourth argument repeats that group's element
		/// name.
		/// </summary>
		public PCUiUserControlTabVibration()
		{
			// Running order index passed as the last argument and post-incremented for each entry,
			// whether or not TryAdd accepts the key. The wheel entries take 0 to 24, the brake
			// entries 25 to 33, and the throttle entries 34 to 42.
			int i = 0;

			// ------------------------------------------
			// initialize PCControlBindingValueContainer
			// ------------------------------------------

			// Steering Wheel ----------------------------
			ItemSettings.XmlAddElement("Vibration", "SteeringWheel");

			// Wheel keys start with "SW_", the prefix that PrivateVibrationWheelDefaultSet passes
			// to DefaultValuesApply, so a new wheel key should keep it. For each effect, a bool
			// toggle comes first, followed by its strength and then a duration, threshold or
			// friction limit.
			ItemSettings.TryAdd("SW_ABS_ENABLED", new ControlBindingValue(true, typeof(bool), "AbsEnabled", "SteeringWheel", "ABS Vibration", CBVDisplayType.TOGGLE, "SOFTWARE\\Welmenia\\PodiumSuite\\Vibration", "VibrationAbsWheelEnabled", null, i++));
			ItemSettings.TryAdd("SW_ABS_STRENGTH", new ControlBindingValue(0, typeof(int), "AbsStrength", "SteeringWheel", "Vibration Strength", CBVDisplayType.REGULAR, "SOFTWARE\\Welmenia\\PodiumSuite\\Vibration", "VibrationAbsWheel", null, i++));
			// The first argument is the default value. Here it is 500, shown with display type MS.
			ItemSettings.TryAdd("SW_ABS_DURATION", new ControlBindingValue(500, typeof(int), "AbsDuration", "SteeringWheel", "Vibration Duration", CBVDisplayType.MS, "SOFTWARE\\Welmenia\\PodiumSuite\\Vibration", "VibrationAbsWheelDelay", null, i++));

			ItemSettings.TryAdd("SW_ENGINE_ENABLED", new ControlBindingValue(true, typeof(bool), "EngineEnabled", "SteeringWheel", "Engine Vibration", CBVDisplayType.TOGGLE, "SOFTWARE\\Welmenia\\PodiumSuite\\Vibration", "VibrationEngineMaxEnabled", null, i++));
			ItemSettings.TryAdd("SW_ENGINE_STRENGTH", new ControlBindingValue(0, typeof(int), "Engine", "SteeringWheel", "Vibration Strength", CBVDisplayType.REGULAR, "SOFTWARE\\Welmenia\\PodiumSuite\\Vibration", "VibrationEngineMax", null, i++));
			ItemSettings.TryAdd("SW_ENGINE_INITIAL_VIBRATION", new ControlBindingValue(0, typeof(int), "InitialVibration", "SteeringWheel", "Initial Vibration", CBVDisplayType.PERCENTAGE, "SOFTWARE\\Welmenia\\PodiumSuite\\Vibration", "VibrationEngineStart", null, i++));

			ItemSettings.TryAdd("SW_REV_LIMITER_ENABLED", new ControlBindingValue(true, typeof(bool), "RevEnabled", "SteeringWheel", "Rev Limiter Vibration", CBVDisplayType.TOGGLE, "SOFTWARE\\Welmenia\\PodiumSuite\\Vibration", "VibrationGearShiftWheelEnabled", null, i++));
			ItemSettings.TryAdd("SW_REV_LIMITER_STRENGTH", new ControlBindingValue(10, typeof(int), "RevLimiter", "SteeringWheel", "Vibration Strength", CBVDisplayType.REGULAR, "SOFTWARE\\Welmenia\\PodiumSuite\\Vibration", "VibrationGearShiftWheel", null, i++));
			// The rev limiter threshold defaults to 98.0 and is shown as a percentage.
			ItemSettings.TryAdd("SW_REV_LIMITER_THRESHOLD", new ControlBindingValue(98.0, typeof(double), "RevLimiterThreshold", "SteeringWheel", "Threshold", CBVDisplayType.PERCENTAGE, "SOFTWARE\\Welmenia\\PodiumSuite\\Vibration", "VibrationGearShiftWheelThreshold", null, i++));

			ItemSettings.TryAdd("SW_ST_ENABLED", new ControlBindingValue(true, typeof(bool), "SuspensionTravelEnabled", "SteeringWheel", "Suspension Travel Vibration", CBVDisplayType.TOGGLE, "SOFTWARE\\Welmenia\\PodiumSuite\\Vibration", "VibrationSuspensionTravelWheelEnabled", null, i++));
			ItemSettings.TryAdd("SW_ST_STRENGTH", new ControlBindingValue(0, typeof(int), "SuspensionTravel", "SteeringWheel", "Vibration Strength", CBVDisplayType.REGULAR, "SOFTWARE\\Welmenia\\PodiumSuite\\Vibration", "VibrationSuspensionTravelWheel", null, i++));
			// This threshold of 0.01 uses display type REGULAR, unlike the rev limiter threshold,
			// which is shown as a percentage.
			ItemSettings.TryAdd("SW_ST_THRESHOLD", new ControlBindingValue(0.01, typeof(double), "SuspensionTravelThreshold", "SteeringWheel", "Threshold", CBVDisplayType.REGULAR, "SOFTWARE\\Welmenia\\PodiumSuite\\Vibration", "VibrationSuspensionTravelWheelThreshold", null, i++));

			ItemSettings.TryAdd("SW_TC_ENABLED", new ControlBindingValue(true, typeof(bool), "TractionControlEnabled", "SteeringWheel", "Traction Control Vibration", CBVDisplayType.TOGGLE, "SOFTWARE\\Welmenia\\PodiumSuite\\Vibration", "VibrationTcEnabled", null, i++));
			ItemSettings.TryAdd("SW_TC_STRENGTH", new ControlBindingValue(0, typeof(int), "TractionControl", "SteeringWheel", "Vibration Strength", CBVDisplayType.REGULAR, "SOFTWARE\\Welmenia\\PodiumSuite\\Vibration", "VibrationTc", null, i++));
			ItemSettings.TryAdd("SW_TC_DURATION", new ControlBindingValue(500, typeof(int), "TractionControlThreshold", "SteeringWheel", "Vibration Duration", CBVDisplayType.MS, "SOFTWARE\\Welmenia\\PodiumSuite\\Vibration", "VibrationTcDelay", null, i++));

			ItemSettings.TryAdd("SW_WHEELLOCK_ENABLED", new ControlBindingValue(true, typeof(bool), "WheelLockEnabled", "SteeringWheel", "Wheel Lock Vibration", CBVDisplayType.TOGGLE, "SOFTWARE\\Welmenia\\PodiumSuite\\Vibration", "VibrationWheelLockEnabled", null, i++));
			ItemSettings.TryAdd("SW_WHEELLOCK_STRENGTH", new ControlBindingValue(0, typeof(int), "WheelLock", "SteeringWheel", "Vibration Strength", CBVDisplayType.REGULAR, "SOFTWARE\\Welmenia\\PodiumSuite\\Vibration", "VibrationWheelLock", null, i++));

			ItemSettings.TryAdd("SW_WHEELSPIN_ENABLED", new ControlBindingValue(true, typeof(bool), "WheelSpinEnabled", "SteeringWheel", "Wheel Spin Vibration", CBVDisplayType.TOGGLE, "SOFTWARE\\Welmenia\\PodiumSuite\\Vibration", "VibrationWheelSpinEnabled", null, i++));
			ItemSettings.TryAdd("SW_WHEELSPIN_STRENGTH", new ControlBindingValue(0, typeof(int), "WheelSpin", "SteeringWheel", "Vibration Strength", CBVDisplayType.REGULAR, "SOFTWARE\\Welmenia\\PodiumSuite\\Vibration", "VibrationWheelSpin", null, i++));

			ItemSettings.TryAdd("SW_UNDERSTEER_ENABLED", new ControlBindingValue(true, typeof(bool), "UnderSteerEnabled", "SteeringWheel", "Understeer Vibration", CBVDisplayType.TOGGLE, "SOFTWARE\\Welmenia\\PodiumSuite\\Vibration", "VibrationUndersteerEnabled", null, i++));
			ItemSettings.TryAdd("SW_UNDERSTEER_STRENGTH", new ControlBindingValue(0, typeof(int), "UnderSteer", "SteeringWheel", "Vibration Strength", CBVDisplayType.REGULAR, "SOFTWARE\\Welmenia\\PodiumSuite\\Vibration", "VibrationUndersteer", null, i++));
			// The friction limit is shown as an angle and defaults to 6, the same as the oversteer
			// and pedal friction limits.
			ItemSettings.TryAdd("SW_UNDERSTEER_FL", new ControlBindingValue(6, typeof(double), "UnderSteerFL", "SteeringWheel", "Friction Limit", CBVDisplayType.ANGLE, "SOFTWARE\\Welmenia\\PodiumSuite\\Vibration", "VibrationUndersteerFrictionLimitAngle", null, i++));

			ItemSettings.TryAdd("SW_OVERSTEER_ENABLED", new ControlBindingValue(true, typeof(bool), "OverSteerEnabled", "SteeringWheel", "Oversteer Vibration", CBVDisplayType.TOGGLE, "SOFTWARE\\Welmenia\\PodiumSuite\\Vibration", "VibrationOversteerEnabled", null, i++));
			ItemSettings.TryAdd("SW_OVERSTEER_STRENGTH", new ControlBindingValue(0, typeof(int), "OverSteer", "SteeringWheel", "Vibration Strength", CBVDisplayType.REGULAR, "SOFTWARE\\Welmenia\\PodiumSuite\\Vibration", "VibrationOversteer", null, i++));
			ItemSettings.TryAdd("SW_OVERSTEER_FL", new ControlBindingValue(6, typeof(double), "OverSteerFL", "SteeringWheel", "Friction Limit", CBVDisplayType.ANGLE, "SOFTWARE\\Welmenia\\PodiumSuite\\Vibration", "VibrationOversteerFrictionLimitAngle", null, i++));

			// Pedals: Brake -----------------------------

			ItemSettings.XmlAddElement("Vibration", "Brake");

			// Brake keys start with "BRAKE_", the prefix that the brake default command passes.
			// The brake and throttle groups have toggles and thresholds but no strength entries,
			// unlike the wheel group.
			ItemSettings.TryAdd("BRAKE_ABS", new ControlBindingValue(true, typeof(bool), "Abs", "Brake", "ABS Vibration", CBVDisplayType.TOGGLE, "SOFTWARE\\Welmenia\\PodiumSuite\\Vibration", "VibrationAbsBrake", null, i++));
			ItemSettings.TryAdd("BRAKE_ABS_DURATION", new ControlBindingValue(500, typeof(int), "AbsVibration", "Brake", "Vibration Duration", CBVDisplayType.MS, "SOFTWARE\\Welmenia\\PodiumSuite\\Vibration", "VibrationAbsBrakeDelay", null, i++));

			// The pedal toggles for suspension travel, understeer and oversteer default to false,
			// while the matching wheel toggles default to true.
			ItemSettings.TryAdd("BRAKE_ST", new ControlBindingValue(false, typeof(bool), "SuspensionTravel", "Brake", "Suspension Travel Vibration", CBVDisplayType.TOGGLE, "SOFTWARE\\Welmenia\\PodiumSuite\\Vibration", "VibrationSuspensionTravelBrake", null, i++));
			ItemSettings.TryAdd("BRAKE_ST_THRESHOLD", new ControlBindingValue(0.1, typeof(double), "SuspensionTravelThreshold", "Brake", "Threshold", CBVDisplayType.REGULAR, "SOFTWARE\\Welmenia\\PodiumSuite\\Vibration", "VibrationSuspensionTravelBrakeThreshold", null, i++));

			ItemSettings.TryAdd("BRAKE_WHEELLOCK", new ControlBindingValue(true, typeof(bool), "WheelLock", "Brake", "Wheel Lock Vibration", CBVDisplayType.TOGGLE, "SOFTWARE\\Welmenia\\PodiumSuite\\Vibration", "VibrationWheelLockBrake", null, i++));

			ItemSettings.TryAdd("BRAKE_UNDERSTEER", new ControlBindingValue(false, typeof(bool), "VibrationUndersteer", "Brake", "Understeer Vibration", CBVDisplayType.TOGGLE, "SOFTWARE\\Welmenia\\PodiumSuite\\Vibration", "VibrationBrakeUndersteer", null, i++));
			// Uses the same third argument as the matching throttle entry and differs only in the
			// element argument "Brake".
			ItemSettings.TryAdd("BRAKE_UNDERSTEER_FL", new ControlBindingValue(6.0, typeof(double), "VibrationUndersteerFrictionLimitAngle", "Brake", "Friction Limit", CBVDisplayType.ANGLE, "SOFTWARE\\Welmenia\\PodiumSuite\\Vibration", "VibrationBrakeUndersteerFla", null, i++));

			ItemSettings.TryAdd("BRAKE_OVERSTEER", new ControlBindingValue(false, typeof(bool), "VibrationOversteer", "Brake", "Oversteer Vibration", CBVDisplayType.TOGGLE, "SOFTWARE\\Welmenia\\PodiumSuite\\Vibration", "VibrationBrakeOversteer", null, i++));
			ItemSettings.TryAdd("BRAKE_OVERSTEER_FL", new ControlBindingValue(6.0, typeof(double), "VibrationOversteerFrictionLimitAngle", "Brake", "Friction Limit", CBVDisplayType.ANGLE, "SOFTWARE\\Welmenia\\PodiumSuite\\Vibration", "VibrationBrakeOversteerFla", null, i++));

			// Pedals: Throttle --------------------------

			ItemSettings.XmlAddElement("Vibration", "Throttle");

			// Throttle keys start with "THROTTLE_", the prefix that the throttle default command
			// passes.
			ItemSettings.TryAdd("THROTTLE_REV", new ControlBindingValue(true, typeof(bool), "RevLimiter", "Throttle", "Rev Limiter Vibration", CBVDisplayType.TOGGLE, "SOFTWARE\\Welmenia\\PodiumSuite\\Vibration", "VibrationGearShiftThrottle", null, i++));
			// Defaults to 98.0, the same as the wheel rev limiter threshold.
			ItemSettings.TryAdd("THROTTLE_REV_THRESHOLD", new ControlBindingValue(98.0, typeof(double), "RevLimiterThreshold", "Throttle", "Threshold", CBVDisplayType.PERCENTAGE, "SOFTWARE\\Welmenia\\PodiumSuite\\Vibration", "VibrationGearShiftThrottleThreshold", null, i++));

			ItemSettings.TryAdd("THROTTLE_ST", new ControlBindingValue(false, typeof(bool), "SuspensionTravel", "Throttle", "Suspension Travel Vibration", CBVDisplayType.TOGGLE, "SOFTWARE\\Welmenia\\PodiumSuite\\Vibration", "VibrationSuspensionTravelThrottle", null, i++));
			ItemSettings.TryAdd("THROTTLE_ST_THRESHOLD", new ControlBindingValue(0.1, typeof(double), "SuspensionTravelThreshold", "Throttle", "Threshold", CBVDisplayType.REGULAR, "SOFTWARE\\Welmenia\\PodiumSuite\\Vibration", "VibrationSuspensionTravelThrottleThreshold", null, i++));

			// The throttle group has a wheel spin toggle where the brake group has a wheel lock
			// toggle.
			ItemSettings.TryAdd("THROTTLE_WHEELSPIN", new ControlBindingValue(true, typeof(bool), "WheelSpin", "Throttle", "Wheel Spin Vibration", CBVDisplayType.TOGGLE, "SOFTWARE\\Welmenia\\PodiumSuite\\Vibration", "VibrationWheelSpinThrottle", null, i++));

			ItemSettings.TryAdd("THROTTLE_UNDERSTEER", new ControlBindingValue(false, typeof(bool), "VibrationUndersteer", "Throttle", "Understeer Vibration", CBVDisplayType.TOGGLE, "SOFTWARE\\Welmenia\\PodiumSuite\\Vibration", "VibrationThrottleUndersteer", null, i++));
			ItemSettings.TryAdd("THROTTLE_UNDERSTEER_FL", new ControlBindingValue(6.0, typeof(double), "VibrationUndersteerFrictionLimitAngle", "Throttle", "Friction Limit", CBVDisplayType.ANGLE, "SOFTWARE\\Welmenia\\PodiumSuite\\Vibration", "VibrationThrottleUndersteerFla", null, i++));

			ItemSettings.TryAdd("THROTTLE_OVERSTEER", new ControlBindingValue(false, typeof(bool), "VibrationOversteer", "Throttle", "Oversteer Vibration", CBVDisplayType.TOGGLE, "SOFTWARE\\Welmenia\\PodiumSuite\\Vibration", "VibrationThrottleOversteer", null, i++));
			ItemSettings.TryAdd("THROTTLE_OVERSTEER_FL", new ControlBindingValue(6.0, typeof(double), "VibrationOversteerFrictionLimitAngle", "Throttle", "Friction Limit", CBVDisplayType.ANGLE, "SOFTWARE\\Welmenia\\PodiumSuite\\Vibration", "VibrationThrottleOversteerFla", null, i++));
		}
		#endregion ============================================== Constructor ==

		#region Combobox Build --------------------------------------------------
		/// <summary>
		/// Sets the six support flags for the game identified by a major and a minor id. With no id
		/// passed, it uses the active profile's game, and if no profile game is active it restores
		/// the default flags. For example, a call with no arguments while the profile game is 3/1
		/// looks up game 3/1.
		/// </summary>
		public void VibrationSettingsBuild(int MajorId = -1, int MinorId = -1)
		{
			// Read from the save/load singleton on each call, so the result follows whichever
			// profile is active at that moment.
			int iTmpAProfileGameMajorId = PCUiUserControlTabSaveLoad.Instance.ActiveProfileGameMajorId;
			int iTmpAProfileGameMinorId = PCUiUserControlTabSaveLoad.Instance.ActiveProfileGameMinorId;

			// Only MajorId decides the branch. A passed MajorId with MinorId left at -1 is looked
			// up exactly as given. A MinorId passed without a MajorId is replaced here by the
			// profile's minor id.
			if (-1 == MajorId && -1 != iTmpAProfileGameMajorId)
			{
				MajorId = iTmpAProfileGameMajorId;
				MinorId = iTmpAProfileGameMinorId;
			}
			else if (-1 == MajorId && -1 == iTmpAProfileGameMajorId)
			{
				// With no game to check, every effect is marked as supported again and the in-game
				// flag is cleared, without reading the config file.
				IsWheelSpinSupported = true;
				IsSuspensionTravelSupported = true;
				IsABSSupported = true;
				IsTractionControlSupported = true;
				IsUnderOverSteerSupported = true;
				IsWheelSpinAndLockSupportedInGame = false;
				return;
			}

			// A new config object is loaded on each call. Initialize runs before GameIndexGet,
			// which finds the index used below for TelemetryListList.
			PCXmlFileGameConfig xmlFileGameConfig = new PCXmlFileGameConfig();
			xmlFileGameConfig.Initialize();
			int index = xmlFileGameConfig.GameIndexGet(MajorId, MinorId);
			// For an unknown game the method logs and returns, leaving all six flags at their
			// previous values rather than resetting them.
			if (index < 0)
			{
				LOGGER.Trace(LOG_LEVEL.ERROR, "PCUiUserControlTabVibration::VibrationSettingsBuild failed! GameIndex < 0");
				return;
			}

			// Each flag becomes true only if the game's telemetry list holds the exact name,
			// ignoring case. For example, a list of "wheelangularspeed" and "IsAbsInAction" sets
			// IsWheelSpinSupported and IsABSSupported true and the other four flags false. A
			// longer name such as "WheelAngularSpeedFront" does not count.
			List<string> teleList = xmlFileGameConfig.TelemetryListList[index];
			// Assigning through the properties raises a change notification for each flag, even
			// when its value is unchanged.
			IsWheelSpinSupported = (teleList.FindIndex(x => x.Equals("WheelAngularSpeed", StringComparison.OrdinalIgnoreCase)) != -1);
			IsSuspensionTravelSupported = (teleList.FindIndex(x => x.Equals("SuspensionTravel", StringComparison.OrdinalIgnoreCase))  != -1);
			IsABSSupported = (teleList.FindIndex(x => x.Equals("IsAbsInAction", StringComparison.OrdinalIgnoreCase)) != -1);
			IsTractionControlSupported = (teleList.FindIndex(x => x.Equals("IsTcInAction", StringComparison.OrdinalIgnoreCase)) != -1);
			IsUnderOverSteerSupported = (teleList.FindIndex(x => x.Equals("UnderOverSteer", StringComparison.OrdinalIgnoreCase)) != -1);
			IsWheelSpinAndLockSupportedInGame = (teleList.FindIndex(x => x.Equals("InGameWheelSpinVibration", StringComparison.OrdinalIgnoreCase)) != -1);
		}
		#endregion =========================================== Combobox Build ==
	
		#region Combobox Commands -----------------------------------------------
		/// <summary>
		/// Every setter in this region stores the value and raises OnPropertyChanged with the
		/// property's own name, without an equality check. The string passed must match the
		/// property name for bindings to update.
		/// </summary>
		public string DeviceSteeringWheelName
		{
			get { return m_DeviceSteeringWheelName; }
			set { m_DeviceSteeringWheelName = value; OnPropertyChanged("DeviceSteeringWheelName"); }
		}

		public bool DeviceSteeringWheelSupported
		{
			get { return m_DeviceSteeringWheelSupported; }
			set { m_DeviceSteeringWheelSupported = value; OnPropertyChanged("DeviceSteeringWheelSupported"); }
		}

		public short DeviceSteeringWheelType
		{
			get { return m_DeviceSteeringWheelType; }
			set { m_DeviceSteeringWheelType = value; OnPropertyChanged("DeviceSteeringWheelType"); }
		}

		public bool DevicePedalThrottleSupported
		{
			get { return m_DevicePedalThrottleSupported; }
			set { m_DevicePedalThrottleSupported = value; OnPropertyChanged("DevicePedalThrottleSupported"); }
		}

		public bool DevicePedalBrakeSupported
		{
			get { return m_DevicePedalBrakeSupported; }
			set { m_DevicePedalBrakeSupported = value; OnPropertyChanged("DevicePedalBrakeSupported"); }
		}

		public short DevicePedalType
		{
			get { return m_DevicePedalType; }
			set { m_DevicePedalType = value; OnPropertyChanged("DevicePedalType"); }
		}

		public string DevicePedalName
		{
			get { return m_DevicePedalName; }
			set { m_DevicePedalName = value; OnPropertyChanged("DevicePedalName"); }
		}

		/// <summary>
		/// Only stored and reported here, and nothing in this class reads it.
		/// </summary>
		public short GameSupportType
		{
			get { return m_GameSupportType; }
			set { m_GameSupportType = value; OnPropertyChanged("GameSupportType"); }
		}

		public bool IsCustomGameProfile
		{
			get { return m_IsCustomGameProfile; }
			set { m_IsCustomGameProfile = value; OnPropertyChanged("IsCustomGameProfile"); }
		}

		public string TextblockWarning
		{
			get { return m_TextblockWarning; }
			set { m_TextblockWarning = value; OnPropertyChanged("TextblockWarning"); }
		}

		/// <summary>
		/// This flag and the five after it are written by VibrationSettingsBuild.
		/// </summary>
		public bool IsWheelSpinSupported
		{
			get { return m_IsWheelSpinSupported; }
			set { m_IsWheelSpinSupported = value; OnPropertyChanged("IsWheelSpinSupported"); }
		}

		public bool IsSuspensionTravelSupported
		{
			get { return m_IsSuspensionTravelSupported; }
			set { m_IsSuspensionTravelSupported = value; OnPropertyChanged("IsSuspensionTravelSupported"); }
		}

		public bool IsABSSupported
		{
			get { return m_IsABSSupported; }
			set { m_IsABSSupported = value; OnPropertyChanged("IsABSSupported"); }
		}

		public bool IsTractionControlSupported
		{
			get { return m_IsTractionControlSupported; }
			set { m_IsTractionControlSupported = value; OnPropertyChanged("IsTractionControlSupported"); }
		}
		
		public bool IsUnderOverSteerSupported
		{
			get { return m_IsUnderOverSteerSupported; }
			set { m_IsUnderOverSteerSupported = value; OnPropertyChanged("IsUnderOverSteerSupported"); }
		}

		public bool IsWheelSpinAndLockSupportedInGame
		{
			get { return m_IsWheelSpinAndLockSupportedInGame; }
			set { m_IsWheelSpinAndLockSupportedInGame = value; OnPropertyChanged("IsWheelSpinAndLockSupportedInGame"); }
		}
		#endregion ========================================= Combobox Commands ==

		#region Buttons: Vibration Default Clicked ------------------------------
		/// <summary>
		/// Created on first read and cached in its field. The relay's can-execute delegate always
		/// returns true, so this command never disables its button.
		/// </summary>
		public ICommand CommanButtonVibrationWheelDefaultClicked
		{
			get
			{
				if(null == m_ButtonVibrationWheelDefaultClicked)
				{
					m_ButtonVibrationWheelDefaultClicked = new PCUiCommandRelay(param => PrivateVibrationWheelDefaultSet(),
																								param => true);
				}

				return m_ButtonVibrationWheelDefaultClicked;
			}
		}
		/// <summary>
		/// Passes "SW_", the prefix that begins every wheel key registered in the constructor.
		/// </summary>
		private void PrivateVibrationWheelDefaultSet()
		{
			ItemSettings.DefaultValuesApply("SW_");
		}

		/// <summary>
		/// Created lazily in the same way as the wheel command, and resets the brake group.
		/// </summary>
		public ICommand CommanButtonVibrationPedalBrakeDefaultClicked
		{
			get
			{
				if(null == m_ButtonVibrationPedalBrakeDefaultClicked)
				{
					m_ButtonVibrationPedalBrakeDefaultClicked = new PCUiCommandRelay(param => PrivateVibrationPedalBrakeDefaultSet(),
																								param => true);
				}

				return m_ButtonVibrationPedalBrakeDefaultClicked;
			}
		}
		/// <summary>
		/// "BRAKE_" begins all nine brake keys registered in the constructor.
		/// </summary>
		private void PrivateVibrationPedalBrakeDefaultSet()
		{
			ItemSettings.DefaultValuesApply("BRAKE_");
		}

		/// <summary>
		/// Created lazily in the same way as the wheel command, and resets the throttle group.
		/// </summary>
		public ICommand CommanButtonVibrationPedalThrottleDefaultClicked
		{
			get
			{
				if(null == m_ButtonVibrationPedalThrottleDefaultClicked)
				{
					m_ButtonVibrationPedalThrottleDefaultClicked = new PCUiCommandRelay(param => PrivateVibrationPedalThrottleDefaultSet(),
																								param => true);
				}

				return m_ButtonVibrationPedalThrottleDefaultClicked;
			}
		}
		private void PrivateVibrationPedalThrottleDefaultSet()
		{
			// "THROTTLE_" begins all nine throttle keys. No key in this class starts with more
			// than one of the three prefixes.
			ItemSettings.DefaultValuesApply("THROTTLE_");
		}
		#endregion ======================== Buttons: Vibration Default Clicked ==
	}
}
