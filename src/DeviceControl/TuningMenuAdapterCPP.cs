/*
 * Adapts a native SDK's tuning-menu, device and command handles to the tuning-menu adapter
 * interface. Read calls copy the native tuning-menu structure through an unmanaged buffer and map
 * its fields into one cached FeaturePropertyTuningMenu. The write path maps that object back and
 * sends it, plus the clutch bite point, to the native side. Values read by AquireCBP,
 * AquireTorqueMode and AquireMaximumTorque are cached in fields, so each plain getter returns
 * whatever the last Aquire call stored. Most handle-based calls return early, or return false or
 * null, when their handle is zero.
 */
#define _TRACE_

using System;
using System.IO.Ports;
using ObriRio;

using static ObriRio.LOGGER;
using static ObriRio.LOG_LEVEL;
using static ObriRio.LOG_FORMAT;

//Library use
using WelmeniaJalnerioSdkDll;
using static WelmeniaJalnerioSdkDll.WelmeniaJalnerioSdkLibAdaptor;
using ERROR = WelmeniaJalnerioSdkDll.WelmeniaJalnerioSdkLibAdaptor.ERROR;
using System.Runtime.InteropServices;
using FeatureControl;


namespace DeviceControl
{
	//***********************************************************
	// TuningMenuAdapterCPP for .NET Wrapped C++ SDKLib
	//***********************************************************
	public class TuningMenuAdapterCPP : IDeviceAdapterTuningMenu
	{
		/// <summary>
		/// These native handles are passed in by the creator. A zero handle makes the calls that
		/// check it do nothing.
		/// </summary>
		IntPtr _hTMInterface						= IntPtr.Zero;
		IntPtr _hDeviceInterface					= IntPtr.Zero;
		IntPtr _hCommandInterface					= IntPtr.Zero;

		/// <summary>
		/// A single cached instance: the Aquire methods fill it and TuningMenuDataGet hands it out
		/// as is.
		/// </summary>
		FeaturePropertyTuningMenu _TuningMenuData	= new FeaturePropertyTuningMenu();
		int _TorqueMode;
		double _MaximumTorque;


		/// <summary>
		/// Held in a field so the delegate passed to native code stays reachable by the garbage
		/// collector for as long as the subscription may call it.
		/// </summary>
		private WelmeniaJalnerioSdkDll.WelmeniaJalnerioSdkLibAdaptor.CallbackTmDataChanged _CallbackTmDataChanged;
		private EfsdDeviceWheelProperties _WheelProperties;

		/// <summary>
		/// Guards only the bulk copy in PrivateConvertFromWHEEL_TUNING_MENU_DATA; the other writers
		/// to the cached data do not take it.
		/// </summary>
		private object _PropertyLocker				= new object();
		public TuningMenuAdapterCPP(IntPtr hTMInterface, IntPtr hDeviceInterface, IntPtr hCommandInterface, EfsdDeviceWheelProperties wheelProperties)
		{
			_hTMInterface			= hTMInterface;
			_hDeviceInterface		= hDeviceInterface;
			_hCommandInterface		= hCommandInterface;
			_WheelProperties		= wheelProperties;

		}

		/// <summary>
		/// Reads the full tuning menu. The structure is copied into an unmanaged buffer sized by
		/// Marshal.SizeOf, filled by the SDK and copied back into data. On both the error return
		/// and the success path the buffer is freed before the method goes on, and on success the
		/// fields are then mapped into the cache.
		/// </summary>
		public bool AquireTMData()
		{
			try
			{
				if (IntPtr.Zero == _hTMInterface)
				{
					return false;
				}
				WelmeniaJalnerioSdkDll.WelmeniaJalnerioSdkLibAdaptor.WHEEL_TUNING_MENU_DATA data = new WelmeniaJalnerioSdkDll.WelmeniaJalnerioSdkLibAdaptor.WHEEL_TUNING_MENU_DATA();
				IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(WelmeniaJalnerioSdkDll.WelmeniaJalnerioSdkLibAdaptor.WHEEL_TUNING_MENU_DATA)));
				Marshal.StructureToPtr(data, ptr, true);
				// The third argument tells the SDK whether the wheel's rotary dial supplies APM.
				ERROR error = WelmeniaJalnerioSdkLibAdaptor.TuningMenuDataGet(_hTMInterface, ptr, PrivateGetRotaryAPMValue());
				if (error != ERROR.SUCCESS)
				{
					Marshal.FreeHGlobal(ptr);
					return false;
				}
				Marshal.PtrToStructure(ptr, data);
				Marshal.FreeHGlobal(ptr);

				// Brake force is taken from BRG or from BRF depending on the pedal type.
				PrivateConvertFromWHEEL_TUNING_MENU_DATA(ref _TuningMenuData, data, IsPedalBRG());

				// The mode flag is read by a separate SDK call after the mapping, not from the
				// structure.
				_TuningMenuData.IsInStandardMode	= WelmeniaJalnerioSdkLibAdaptor.TuningMenuIsSimplified(_hTMInterface);

				return true;
			}
			catch (Exception)
			{
				LOGGER.Trace(LOG_LEVEL.ERROR, "Failed to Aquire TM Data");
				return false;
			}
		}

		/// <summary>
		/// Performs the same native read as AquireTMData but returns the raw structure without
		/// touching the cache. It returns null on a zero handle, an SDK error or an exception.
		/// </summary>
		private WelmeniaJalnerioSdkDll.WelmeniaJalnerioSdkLibAdaptor.WHEEL_TUNING_MENU_DATA IntefaceTMDataGet()
		{
			try
			{
				if (IntPtr.Zero == _hTMInterface)
				{
					return null;
				}
				WelmeniaJalnerioSdkDll.WelmeniaJalnerioSdkLibAdaptor.WHEEL_TUNING_MENU_DATA data = new WelmeniaJalnerioSdkDll.WelmeniaJalnerioSdkLibAdaptor.WHEEL_TUNING_MENU_DATA();
				IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(WelmeniaJalnerioSdkDll.WelmeniaJalnerioSdkLibAdaptor.WHEEL_TUNING_MENU_DATA)));
				Marshal.StructureToPtr(data, ptr, true);
				ERROR error = WelmeniaJalnerioSdkLibAdaptor.TuningMenuDataGet(_hTMInterface, ptr, PrivateGetRotaryAPMValue());
				if (error != ERROR.SUCCESS)
				{
					Marshal.FreeHGlobal(ptr);
					return null;
				}
				Marshal.PtrToStructure(ptr, data);
				Marshal.FreeHGlobal(ptr);
				return data;
			}
			catch (Exception)
			{
				LOGGER.Trace(LOG_LEVEL.ERROR, "Failed to Aquire TM Data");
				return null;
			}
		}

		/// <summary>
		/// Refreshes only the FFS field, which the SDK reports as LIN.
		/// </summary>
		public bool AquireFFS()
		{
			WelmeniaJalnerioSdkDll.WelmeniaJalnerioSdkLibAdaptor.WHEEL_TUNING_MENU_DATA data = IntefaceTMDataGet();
			if (null == data)
			{
				return false;
			}
			_TuningMenuData.FFS = data.LIN;
			return true;
		}

		private bool PrivateGetRotaryAPMValue()
		{
			bool ret = false;
			//Return true if the SCLRM dial is used
			if (WelmeniaJalnerioSdkDll.WelmeniaJalnerioSdkLibAdaptor.STEERINGWHEEL_TYPE.CSLRMCL == _WheelProperties.SteeringWheelType
				|| WelmeniaJalnerioSdkDll.WelmeniaJalnerioSdkLibAdaptor.STEERINGWHEEL_TYPE.CSLRMCLV1_1 == _WheelProperties.SteeringWheelType
				|| WelmeniaJalnerioSdkDll.WelmeniaJalnerioSdkLibAdaptor.STEERINGWHEEL_TYPE.CSWRFORMV2 == _WheelProperties.SteeringWheelType)
			{
				ret = true;
			}
			return ret;
		}

		/// <summary>
		/// Builds the native structure from TuningMenu and writes it in one call. It returns false
		/// only when the SDK reports an error, and the buffer is freed either way.
		/// </summary>
		private bool PrivateTuningMenuDataSetLegacy(FeaturePropertyTuningMenu TuningMenu)
		{

			bool ok = true;
			WelmeniaJalnerioSdkDll.WelmeniaJalnerioSdkLibAdaptor.WHEEL_TUNING_MENU_DATA data = new WelmeniaJalnerioSdkDll.WelmeniaJalnerioSdkLibAdaptor.WHEEL_TUNING_MENU_DATA();
			PrivateConvertToWHEEL_TUNING_MENU_DATA(ref data, TuningMenu);

			IntPtr ptr = IntPtr.Zero;
			ptr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(WelmeniaJalnerioSdkDll.WelmeniaJalnerioSdkLibAdaptor.WHEEL_TUNING_MENU_DATA)));
			Marshal.StructureToPtr(data, ptr, true);

			if (IntPtr.Zero != ptr)
			{
				ERROR err = WelmeniaJalnerioSdkDll.WelmeniaJalnerioSdkLibAdaptor.TuningMenuDataSet(_hTMInterface, ptr);
				if (ERROR.SUCCESS != err)
				{
					ok = false;
				}

				Marshal.FreeHGlobal(ptr);
				ptr = IntPtr.Zero;
			}

			return ok;
		}

		/// <summary>
		/// The result reflects only the structure write. The clutch bite point is sent regardless,
		/// and its failure is only logged.
		/// </summary>
		public bool TuningMenuDataSet(FeaturePropertyTuningMenu TuningMenu)
		{
			bool ok = PrivateTuningMenuDataSetLegacy(TuningMenu);

			SetCBP(TuningMenu.CBP);

			return ok;
		}

		/// <summary>
		/// The ref parameter lets this write into the cached object. FFS maps from LIN, and BRF
		/// maps from BRG for the pedal types that IsPedalBRG accepts.
		/// </summary>
		private void PrivateConvertFromWHEEL_TUNING_MENU_DATA(ref FeaturePropertyTuningMenu TMProp, WelmeniaJalnerioSdkDll.WelmeniaJalnerioSdkLibAdaptor.WHEEL_TUNING_MENU_DATA Data, bool IsPedalBRG)
		{
				lock (_PropertyLocker)
				{
					TMProp.SetupIDX				= Data.UserSetupIndex;
					TMProp.SEN					= Data.SEN;
					TMProp.FF					= Data.FF;
					TMProp.SHO					= Data.SHO;
					TMProp.BLI					= Data.BLI;
					TMProp.FFS					= Data.LIN;
					TMProp.FUL					= Data.FUL;
					TMProp.DEA					= Data.DEA;
					TMProp.DRI					= Data.DRI;
					TMProp.FOR					= Data.FOR;
					TMProp.SPR					= Data.SPR;
					TMProp.DPR					= Data.DPR;
					TMProp.NDP					= Data.NDP;
					TMProp.NFR					= Data.NFR;
					TMProp.BRF					= IsPedalBRG ? Data.BRG : Data.BRF;
					TMProp.FEI					= Data.FEI;
					TMProp.MPS					= Data.MPS;
					TMProp.APM					= Data.APM;
					TMProp.INT					= Data.INT;
					TMProp.NIN					= Data.NIN;
					TMProp.BIL					= Data.BIL;
					TMProp.ROT					= Data.ROT;							
				}
		}

		private static void PrivateConvertToWHEEL_TUNING_MENU_DATA(ref WelmeniaJalnerioSdkDll.WelmeniaJalnerioSdkLibAdaptor.WHEEL_TUNING_MENU_DATA Data, FeaturePropertyTuningMenu TMProp)
		{
					
			Data.UserSetupIndex = TMProp.SetupIDX;
			Data.SEN			= TMProp.SEN;
			Data.FF				= TMProp.FF;
			Data.SHO			= TMProp.SHO;
			Data.BLI			= TMProp.BLI;
			Data.LIN			= TMProp.FFS;
			Data.FUL			= TMProp.FUL;
			Data.DEA			= TMProp.DEA;
			Data.DRI			= TMProp.DRI;
			Data.FOR			= TMProp.FOR;
			Data.SPR			= TMProp.SPR;
			Data.DPR			= TMProp.DPR;
			Data.NDP			= TMProp.NDP;
			Data.NFR			= TMProp.NFR;
			Data.BRF			= TMProp.BRF;
			// Both brake fields get BRF. The value therefore lands in whichever field the reverse
			// mapping reads for the attached pedal, and it reads back the same.
			Data.BRG			= TMProp.BRF;
			Data.FEI			= TMProp.FEI;
			Data.MPS			= TMProp.MPS;
			Data.APM			= TMProp.APM;
			Data.INT			= TMProp.INT;
			Data.NIN			= TMProp.NIN;
			Data.BIL			= TMProp.BIL;
			Data.ROT			= TMProp.ROT;		

		}

		public bool DeviceSettingsChangedEventSubscribe(IntPtr hEvent)
		{
			bool bRet = WelmeniaJalnerioSdkLibAdaptor.DeviceSettingsChangedSubscribe(_hDeviceInterface, hEvent);
			if (!bRet)
			{
				LOGGER.Trace(LOG_LEVEL.ERROR, "Failed to Device Settings Changed Event Subscribe");
			}

			return bRet;
		}


		/// <summary>
		/// Always true for this adapter.
		/// </summary>
		public bool IsAvaiable()
		{
			return true;
		}



		/// <summary>
		/// True only for the three listed pedal types.
		/// </summary>
		private bool IsPedalBRG()
		{
			if (_WheelProperties.WheelPedalType != PEDAL_TYPE.CSLEPLCK && _WheelProperties.WheelPedalType != PEDAL_TYPE.CSLPLCK && _WheelProperties.WheelPedalType != PEDAL_TYPE.CSLEPV2)
			{
				return false;
			}
			return true;
		}

		public bool RegisterTuningMenuDelegate(DelegateTuningMenuDataArrived TMCallback)
		{
			// The callback is wrapped into the SDK's delegate type before subscribing.
			_CallbackTmDataChanged = new WelmeniaJalnerioSdkDll.WelmeniaJalnerioSdkLibAdaptor.CallbackTmDataChanged(TMCallback);
			if (!WelmeniaJalnerioSdkLibAdaptor.TuningMenuDataEventSubscribe(_hTMInterface, _CallbackTmDataChanged))
			{
				LOGGER.Trace(LOG_LEVEL.ERROR, "Failed to Register Tuning Menu Data Changed Event");
				return false;
			}
			return true;
		}

		/// <summary>
		/// Returns the shared cached object, not a copy, so callers see later Aquire updates.
		/// </summary>
		public FeaturePropertyTuningMenu TuningMenuDataGet()
		{
			return _TuningMenuData;
		}


		/// <summary>
		/// A read of zero or below counts as failure and caches 0; a positive value is cast to
		/// byte.
		/// </summary>
		public bool AquireCBP()
		{
			if (IntPtr.Zero == _hCommandInterface)
			{
				return false;
			}
			int cbp = WelmeniaJalnerioSdkLibAdaptor.ClutchBitePointGet(_hCommandInterface);
			bool ok = cbp > 0;
			_TuningMenuData.CBP = ok ? (byte)cbp : (byte)0;
			return ok;
		}

		public bool AquireMaximumTorque()
		{
			if (IntPtr.Zero == _hCommandInterface)
			{
				return false;
			}
			// Success is reported once the handle is set; the SDK value itself is not checked.
			float max = WelmeniaJalnerioSdkLibAdaptor.DeviceWheelMaxTorqueGet(_hCommandInterface);

			_MaximumTorque = max;
			return true;
		}

		public bool AquireTorqueMode()
		{
			if (IntPtr.Zero == _hDeviceInterface)
			{
				return false;
			}
			int ok = WelmeniaJalnerioSdkLibAdaptor.DeviceTorqueModeGet(_hDeviceInterface);
			// In an unchecked context, the byte cast keeps only the low 8 bits of the SDK value
			// before it is stored as an int.
			_TorqueMode = (byte)ok;
			return true;
		}

		public bool IsAutoSetupAvailable()
		{
			if (IntPtr.Zero == _hTMInterface)
			{
				return false;
			}
			return WelmeniaJalnerioSdkLibAdaptor.TuningMenuIsAutoSetupAvailable(_hTMInterface);
		}

		public void SetCBP(int CBP)
		{
			if (IntPtr.Zero == _hCommandInterface)
			{
				return;
			}

			if (ERROR.SUCCESS != WelmeniaJalnerioSdkLibAdaptor.ClutchBitePointSet(_hCommandInterface, CBP))
			{
				LOGGER.Trace(LOG_LEVEL.ERROR, "TuningMenuAdapterCPP: Failed to Set CBP");
			}

		}

		public void SetupPageSet(int Page)
		{
			if (IntPtr.Zero == _hTMInterface)
			{
				return;
			}
			if (!WelmeniaJalnerioSdkLibAdaptor.TuningMenuUserSetupSet(_hTMInterface, Page))
			{
				LOGGER.Trace(LOG_LEVEL.ERROR, "TuningMenuAdapterCPP: Failed to Set Page");
			}
		}


		public void DataReset()
		{
			if (IntPtr.Zero == _hTMInterface)
			{
				return;
			}
			if (!WelmeniaJalnerioSdkLibAdaptor.TuningMenuDataReset(_hTMInterface))
			{
				LOGGER.Trace(LOG_LEVEL.ERROR, "TuningMenuAdapterCPP: Failed to Reset Data");
			}
		}

		public bool ToogleSimpleModeToogle()
		{
			if (IntPtr.Zero == _hTMInterface)
			{
				return false;
			}

			return WelmeniaJalnerioSdkLibAdaptor.TuningMenuModeToggle(_hTMInterface);
		}

		public int TorqueModeGet()
		{
			return _TorqueMode;
		}

		public double MaximumTorqueGet()
		{
			return _MaximumTorque;
		}


		/// <summary>
		/// Only the command handle is cleared. The clutch and torque calls then do nothing, while
		/// the tuning-menu and device handles stay usable.
		/// </summary>
		public void RemoveWheel()
		{

			_hCommandInterface = IntPtr.Zero;

		}

	}
}
