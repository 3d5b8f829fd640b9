/*
 * Converts a flag-LED profile into a keyed container of control binding values and back again.
 * GetControlBindingContainer builds one LED entry per flag key through GetControlBindingValue,
 * plus an enabled toggle and a brightness percentage. PrivateAdd2Container either adds each entry
 * or merges it into an entry the container already holds. GetFlagLeds later reads the entries back
 * into a new profile with PrivateGetFlagLedItem. The game ids are kept in the static _GameMajorId
 * and _GameMinorId fields between these calls, so GetFlagLeds should follow a
 * GetControlBindingContainer call for the same profile. Colour indices are clamped on the way in,
 * and six LEDs are converted in each direction.
 */
using System.Windows;

namespace ObriRio
{
	// Token: 0x02000225 RID: 549
	public class BehaviorPropertyFlagLedLEDMVMConverter
	{
		// Token: 0x06001892 RID: 6290 RVA: 0x00075B68 File Offset: 0x00073D68
		public static PCLedRevAndFlagControlBindingValue GetControlBindingValue(FeatureControl.FlagLed FlagLed, string Key, string Label, string Hint, string Requirement, int MajorId, int MinorId, int Order, bool HasInterval = false)
		{
			// Telemetry availability for this entry. It stays true when MajorId is negative, so an
			// entry built without a game is never greyed out for missing telemetry.
			bool flag = true;
			if (MajorId >= 0)
			{
				// A fresh game config is created and initialized on every call. Initialize runs
				// before GameIndexGet so that the index lookup has data to search.
				PCXmlFileGameConfig pcxmlFileGameConfig = new PCXmlFileGameConfig();
				pcxmlFileGameConfig.Initialize();
				int num = pcxmlFileGameConfig.GameIndexGet(MajorId, MinorId);
				// A negative index means the major/minor pair was not found. Returning null makes
				// PrivateAdd2Container skip the key, so an existing container entry keeps its old
				// values and a new one is not added.
				if (num < 0)
				{
					LOGGER.Trace(LOG_LEVEL.ERROR, "PCBehaviorDisplayLEDUtility::GetControlBindingValue failed! GameIndex < 0");
					return null;
				}
				// The check uses Requirement, not Key. For example, WheelSpin and WheelLock both
				// need "WheelAngularSpeed" in the game's telemetry list, and they are flagged
				// unavailable if it is missing.
				if (!pcxmlFileGameConfig.TelemetryListList[num].Contains(Requirement))
				{
					flag = false;
				}
			}
			// A null Key skips every named branch and falls through to the generic value at the
			// end.
			if (Key != null)
			{
				// These fifteen non-flag keys all pass 0 as the argument after the one-element key
				// array. Each coloured flag below passes its own number, and any other key passes
				// 12.
				if (Key == "WheelSpin" || Key == "WheelLock" || Key == "IsInPit" || Key == "IsPitLimiterOn" || Key == "IsAbsInAction" || Key == "IsTcInAction" || Key == "IsDrsAllowed" || Key == "IsDrsInAction" || Key == "IsP2PAvailable" || Key == "IsP2PActive" || Key == "IsRainLights" || Key == "IsFlashinglights" || Key == "IsLightsOn" || Key == "IsDirectionLightsLeft" || Key == "IsDirectionLightsRight")
				{
					// The one-element array holds just this key. FlagLed.IsActive is passed to the
					// constructor and also mirrored into IsDisabled below.
					PCLedRevAndFlagControlBindingValue pcledRevAndFlagControlBindingValue = new PCLedRevAndFlagControlBindingValue(Key, Label, "", Hint, flag, "", Order, FlagLed.IsActive, new string[]
					{
						Key
					}, 0, true);
					// Colours go through ColorStripSet, so any index of 15 or more in the stored
					// strip shows as 0.
					BehaviorPropertyFlagLedLEDMVMConverter.ColorStripSet(pcledRevAndFlagControlBindingValue, FlagLed.ColorStrip);
					// IsDisabled is the inverse of IsActive. PrivateGetFlagLedItem inverts it
					// again when reading the entry back.
					pcledRevAndFlagControlBindingValue.IsDisabled = !FlagLed.IsActive;
					// HasInterval comes from the caller, but Interval is copied from the profile
					// either way, so an entry without an interval still carries the stored value.
					pcledRevAndFlagControlBindingValue.HasInterval = HasInterval;
					pcledRevAndFlagControlBindingValue.Interval = FlagLed.Interval;
					return pcledRevAndFlagControlBindingValue;
				}
				// Each coloured flag gets its own number in the same argument position: red 1,
				// yellow 4, blue 3, green 2 and white 7. Apart from that, these branches repeat
				// the steps of the group above.
				if (Key == "IsFlagRed")
				{
					PCLedRevAndFlagControlBindingValue pcledRevAndFlagControlBindingValue2 = new PCLedRevAndFlagControlBindingValue(Key, Label, "", Hint, flag, "", Order, FlagLed.IsActive, new string[]
					{
						Key
					}, 1, true);
					BehaviorPropertyFlagLedLEDMVMConverter.ColorStripSet(pcledRevAndFlagControlBindingValue2, FlagLed.ColorStrip);
					pcledRevAndFlagControlBindingValue2.IsDisabled = !FlagLed.IsActive;
					pcledRevAndFlagControlBindingValue2.HasInterval = HasInterval;
					pcledRevAndFlagControlBindingValue2.Interval = FlagLed.Interval;
					return pcledRevAndFlagControlBindingValue2;
				}
				if (Key == "IsFlagYellow")
				{
					PCLedRevAndFlagControlBindingValue pcledRevAndFlagControlBindingValue3 = new PCLedRevAndFlagControlBindingValue(Key, Label, "", Hint, flag, "", Order, FlagLed.IsActive, new string[]
					{
						Key
					}, 4, true);
					BehaviorPropertyFlagLedLEDMVMConverter.ColorStripSet(pcledRevAndFlagControlBindingValue3, FlagLed.ColorStrip);
					pcledRevAndFlagControlBindingValue3.IsDisabled = !FlagLed.IsActive;
					pcledRevAndFlagControlBindingValue3.HasInterval = HasInterval;
					pcledRevAndFlagControlBindingValue3.Interval = FlagLed.Interval;
					return pcledRevAndFlagControlBindingValue3;
				}
				if (Key == "IsFlagBlue")
				{
					PCLedRevAndFlagControlBindingValue pcledRevAndFlagControlBindingValue4 = new PCLedRevAndFlagControlBindingValue(Key, Label, "", Hint, flag, "", Order, FlagLed.IsActive, new string[]
					{
						Key
					}, 3, true);
					BehaviorPropertyFlagLedLEDMVMConverter.ColorStripSet(pcledRevAndFlagControlBindingValue4, FlagLed.ColorStrip);
					pcledRevAndFlagControlBindingValue4.IsDisabled = !FlagLed.IsActive;
					pcledRevAndFlagControlBindingValue4.HasInterval = HasInterval;
					pcledRevAndFlagControlBindingValue4.Interval = FlagLed.Interval;
					return pcledRevAndFlagControlBindingValue4;
				}
				if (Key == "IsFlagGreen")
				{
					PCLedRevAndFlagControlBindingValue pcledRevAndFlagControlBindingValue5 = new PCLedRevAndFlagControlBindingValue(Key, Label, "", Hint, flag, "", Order, FlagLed.IsActive, new string[]
					{
						Key
					}, 2, true);
					BehaviorPropertyFlagLedLEDMVMConverter.ColorStripSet(pcledRevAndFlagControlBindingValue5, FlagLed.ColorStrip);
					pcledRevAndFlagControlBindingValue5.IsDisabled = !FlagLed.IsActive;
					pcledRevAndFlagControlBindingValue5.HasInterval = HasInterval;
					pcledRevAndFlagControlBindingValue5.Interval = FlagLed.Interval;
					return pcledRevAndFlagControlBindingValue5;
				}
				if (Key == "IsFlagWhite")
				{
					PCLedRevAndFlagControlBindingValue pcledRevAndFlagControlBindingValue6 = new PCLedRevAndFlagControlBindingValue(Key, Label, "", Hint, flag, "", Order, FlagLed.IsActive, new string[]
					{
						Key
					}, 7, true);
					BehaviorPropertyFlagLedLEDMVMConverter.ColorStripSet(pcledRevAndFlagControlBindingValue6, FlagLed.ColorStrip);
					pcledRevAndFlagControlBindingValue6.IsDisabled = !FlagLed.IsActive;
					pcledRevAndFlagControlBindingValue6.HasInterval = HasInterval;
					pcledRevAndFlagControlBindingValue6.Interval = FlagLed.Interval;
					return pcledRevAndFlagControlBindingValue6;
				}
			}
			// The fallback entry uses 12. Among the keys GetControlBindingContainer passes, only
			// "IsFlagOrange" reaches it, because it appears in none of the branches above.
			PCLedRevAndFlagControlBindingValue pcledRevAndFlagControlBindingValue7 = new PCLedRevAndFlagControlBindingValue(Key, Label, "", Hint, flag, "", Order, FlagLed.IsActive, new string[]
			{
				Key
			}, 12, true);
			BehaviorPropertyFlagLedLEDMVMConverter.ColorStripSet(pcledRevAndFlagControlBindingValue7, FlagLed.ColorStrip);
			pcledRevAndFlagControlBindingValue7.IsDisabled = !FlagLed.IsActive;
			pcledRevAndFlagControlBindingValue7.HasInterval = HasInterval;
			pcledRevAndFlagControlBindingValue7.Interval = FlagLed.Interval;
			return pcledRevAndFlagControlBindingValue7;
		}

		// Token: 0x06001893 RID: 6291 RVA: 0x0007600C File Offset: 0x0007420C
		public static void GetControlBindingContainer(PCControlBindingValueContainer Container, FeatureControl.FlagLedsProfile FlagLedSettings, string name = "LedFlags")
		{
			// Hint texts are read from the last merged dictionary of the running application's
			// resources, so that dictionary must hold every hint key used below. This method also
			// needs Application.Current to be set.
			ResourceDictionary resourceDictionary = System.Windows.Application.Current.Resources.MergedDictionaries[System.Windows.Application.Current.Resources.MergedDictionaries.Count - 1];
			// Running order counter. The 21 LED entries get orders 0 to 20, the enabled toggle
			// gets 21 and brightness gets 22.
			int num = 0;
			// The ids are stored statically before the entries are built. GetFlagLeds later copies
			// them into the profile it returns.
			BehaviorPropertyFlagLedLEDMVMConverter._GameMajorId = FlagLedSettings.GameMajorId;
			BehaviorPropertyFlagLedLEDMVMConverter._GameMinorId = FlagLedSettings.GameMinorId;
			// HasInterval is true for pit lane, flashing lights, both indicators and every
			// coloured flag. It is false for wheel spin and lock, TC, ABS, DRS, P2P, lights and
			// rain lights.
			BehaviorPropertyFlagLedLEDMVMConverter.PrivateAdd2Container(Container, "IsInPit", BehaviorPropertyFlagLedLEDMVMConverter.GetControlBindingValue(FlagLedSettings.IsInPit, "IsInPit", "Pitlane", resourceDictionary["HintPitLane2"].ToString(), "IsInPit", BehaviorPropertyFlagLedLEDMVMConverter._GameMajorId, BehaviorPropertyFlagLedLEDMVMConverter._GameMinorId, num++, true));
			BehaviorPropertyFlagLedLEDMVMConverter.PrivateAdd2Container(Container, "IsPitLimiterOn", BehaviorPropertyFlagLedLEDMVMConverter.GetControlBindingValue(FlagLedSettings.IsPitLimiterOn, "IsPitLimiterOn", "Pit Limiter", resourceDictionary["HintPitLimiter1"].ToString(), "IsPitLimiterOn", BehaviorPropertyFlagLedLEDMVMConverter._GameMajorId, BehaviorPropertyFlagLedLEDMVMConverter._GameMinorId, num++, true));
			// The container key and the telemetry requirement differ here. Both wheel entries
			// depend on "WheelAngularSpeed".
			BehaviorPropertyFlagLedLEDMVMConverter.PrivateAdd2Container(Container, "WheelSpin", BehaviorPropertyFlagLedLEDMVMConverter.GetControlBindingValue(FlagLedSettings.WheelSpin, "WheelSpin", "Wheel Spin", resourceDictionary["HintWheelSpin1"].ToString(), "WheelAngularSpeed", BehaviorPropertyFlagLedLEDMVMConverter._GameMajorId, BehaviorPropertyFlagLedLEDMVMConverter._GameMinorId, num++, false));
			BehaviorPropertyFlagLedLEDMVMConverter.PrivateAdd2Container(Container, "WheelLock", BehaviorPropertyFlagLedLEDMVMConverter.GetControlBindingValue(FlagLedSettings.WheelLock, "WheelLock", "Wheel Lock", resourceDictionary["HintWheelLock1"].ToString(), "WheelAngularSpeed", BehaviorPropertyFlagLedLEDMVMConverter._GameMajorId, BehaviorPropertyFlagLedLEDMVMConverter._GameMinorId, num++, false));
			// The container key is "IsTcInAction" while the profile member is IsTCInAction.
			// GetFlagLeds maps the same key back to that member.
			BehaviorPropertyFlagLedLEDMVMConverter.PrivateAdd2Container(Container, "IsTcInAction", BehaviorPropertyFlagLedLEDMVMConverter.GetControlBindingValue(FlagLedSettings.IsTCInAction, "IsTcInAction", "Traction Control", resourceDictionary["HintLedFlagsTC"].ToString(), "IsTcInAction", BehaviorPropertyFlagLedLEDMVMConverter._GameMajorId, BehaviorPropertyFlagLedLEDMVMConverter._GameMinorId, num++, false));
			BehaviorPropertyFlagLedLEDMVMConverter.PrivateAdd2Container(Container, "IsAbsInAction", BehaviorPropertyFlagLedLEDMVMConverter.GetControlBindingValue(FlagLedSettings.IsAbsInAction, "IsAbsInAction", "Anti-Lock Brakes", resourceDictionary["HintLedFlagsABS"].ToString(), "IsAbsInAction", BehaviorPropertyFlagLedLEDMVMConverter._GameMajorId, BehaviorPropertyFlagLedLEDMVMConverter._GameMinorId, num++, false));
			BehaviorPropertyFlagLedLEDMVMConverter.PrivateAdd2Container(Container, "IsDrsAllowed", BehaviorPropertyFlagLedLEDMVMConverter.GetControlBindingValue(FlagLedSettings.IsDrsAllowed, "IsDrsAllowed", "DRS Allowed", resourceDictionary["HintLedFlagsDRSAllowed"].ToString(), "IsDrsAllowed", BehaviorPropertyFlagLedLEDMVMConverter._GameMajorId, BehaviorPropertyFlagLedLEDMVMConverter._GameMinorId, num++, false));
			BehaviorPropertyFlagLedLEDMVMConverter.PrivateAdd2Container(Container, "IsDrsInAction", BehaviorPropertyFlagLedLEDMVMConverter.GetControlBindingValue(FlagLedSettings.IsDrsInAction, "IsDrsInAction", "DRS Active", resourceDictionary["HintLedFlagsDRSActive"].ToString(), "IsDrsInAction", BehaviorPropertyFlagLedLEDMVMConverter._GameMajorId, BehaviorPropertyFlagLedLEDMVMConverter._GameMinorId, num++, false));
			BehaviorPropertyFlagLedLEDMVMConverter.PrivateAdd2Container(Container, "IsP2PAvailable", BehaviorPropertyFlagLedLEDMVMConverter.GetControlBindingValue(FlagLedSettings.IsP2PAvailable, "IsP2PAvailable", "P2P Available", resourceDictionary["HintLedFlagsP2PAvailable"].ToString(), "IsP2PAvailable", BehaviorPropertyFlagLedLEDMVMConverter._GameMajorId, BehaviorPropertyFlagLedLEDMVMConverter._GameMinorId, num++, false));
			BehaviorPropertyFlagLedLEDMVMConverter.PrivateAdd2Container(Container, "IsP2PActive", BehaviorPropertyFlagLedLEDMVMConverter.GetControlBindingValue(FlagLedSettings.IsP2PActive, "IsP2PActive", "P2P Active", resourceDictionary["HintLedFlagsP2PActive"].ToString(), "IsP2PActive", BehaviorPropertyFlagLedLEDMVMConverter._GameMajorId, BehaviorPropertyFlagLedLEDMVMConverter._GameMinorId, num++, false));
			BehaviorPropertyFlagLedLEDMVMConverter.PrivateAdd2Container(Container, "IsLightsOn", BehaviorPropertyFlagLedLEDMVMConverter.GetControlBindingValue(FlagLedSettings.IsLightsOn, "IsLightsOn", "Lights", resourceDictionary["HintLedFlagsLightsOn"].ToString(), "IsLightsOn", BehaviorPropertyFlagLedLEDMVMConverter._GameMajorId, BehaviorPropertyFlagLedLEDMVMConverter._GameMinorId, num++, false));
			BehaviorPropertyFlagLedLEDMVMConverter.PrivateAdd2Container(Container, "IsRainLights", BehaviorPropertyFlagLedLEDMVMConverter.GetControlBindingValue(FlagLedSettings.IsRainLights, "IsRainLights", "Rain Lights", resourceDictionary["HintLedFlagsRainLights"].ToString(), "IsRainLights", BehaviorPropertyFlagLedLEDMVMConverter._GameMajorId, BehaviorPropertyFlagLedLEDMVMConverter._GameMinorId, num++, false));
			BehaviorPropertyFlagLedLEDMVMConverter.PrivateAdd2Container(Container, "IsFlashinglights", BehaviorPropertyFlagLedLEDMVMConverter.GetControlBindingValue(FlagLedSettings.IsFlashinglights, "IsFlashinglights", "Flashing Lights", resourceDictionary["HintLedFlagsFlashingLights"].ToString(), "IsFlashinglights", BehaviorPropertyFlagLedLEDMVMConverter._GameMajorId, BehaviorPropertyFlagLedLEDMVMConverter._GameMinorId, num++, true));
			BehaviorPropertyFlagLedLEDMVMConverter.PrivateAdd2Container(Container, "IsDirectionLightsLeft", BehaviorPropertyFlagLedLEDMVMConverter.GetControlBindingValue(FlagLedSettings.IsDirectionLightsLeft, "IsDirectionLightsLeft", "Left Indicator", resourceDictionary["HintLedFlagsIndicatorLeft"].ToString(), "IsDirectionLightsLeft", BehaviorPropertyFlagLedLEDMVMConverter._GameMajorId, BehaviorPropertyFlagLedLEDMVMConverter._GameMinorId, num++, true));
			BehaviorPropertyFlagLedLEDMVMConverter.PrivateAdd2Container(Container, "IsDirectionLightsRight", BehaviorPropertyFlagLedLEDMVMConverter.GetControlBindingValue(FlagLedSettings.IsDirectionLightsRight, "IsDirectionLightsRight", "Right Indicator", resourceDictionary["HintLedFlagsIndicatorRight"].ToString(), "IsDirectionLightsRight", BehaviorPropertyFlagLedLEDMVMConverter._GameMajorId, BehaviorPropertyFlagLedLEDMVMConverter._GameMinorId, num++, true));
			BehaviorPropertyFlagLedLEDMVMConverter.PrivateAdd2Container(Container, "IsFlagGreen", BehaviorPropertyFlagLedLEDMVMConverter.GetControlBindingValue(FlagLedSettings.IsFlagGreen, "IsFlagGreen", "Green Flag", resourceDictionary["HintLedFlagsGreen"].ToString(), "IsFlagGreen", BehaviorPropertyFlagLedLEDMVMConverter._GameMajorId, BehaviorPropertyFlagLedLEDMVMConverter._GameMinorId, num++, true));
			BehaviorPropertyFlagLedLEDMVMConverter.PrivateAdd2Container(Container, "IsFlagYellow", BehaviorPropertyFlagLedLEDMVMConverter.GetControlBindingValue(FlagLedSettings.IsFlagYellow, "IsFlagYellow", "Yellow Flag", resourceDictionary["HintLedFlagsYellow"].ToString(), "IsFlagYellow", BehaviorPropertyFlagLedLEDMVMConverter._GameMajorId, BehaviorPropertyFlagLedLEDMVMConverter._GameMinorId, num++, true));
			BehaviorPropertyFlagLedLEDMVMConverter.PrivateAdd2Container(Container, "IsFlagRed", BehaviorPropertyFlagLedLEDMVMConverter.GetControlBindingValue(FlagLedSettings.IsFlagRed, "IsFlagRed", "Red Flag", resourceDictionary["HintLedFlagsRed"].ToString(), "IsFlagRed", BehaviorPropertyFlagLedLEDMVMConverter._GameMajorId, BehaviorPropertyFlagLedLEDMVMConverter._GameMinorId, num++, true));
			BehaviorPropertyFlagLedLEDMVMConverter.PrivateAdd2Container(Container, "IsFlagBlue", BehaviorPropertyFlagLedLEDMVMConverter.GetControlBindingValue(FlagLedSettings.IsFlagBlue, "IsFlagBlue", "Blue Flag", resourceDictionary["HintLedFlagsBlue"].ToString(), "IsFlagBlue", BehaviorPropertyFlagLedLEDMVMConverter._GameMajorId, BehaviorPropertyFlagLedLEDMVMConverter._GameMinorId, num++, true));
			BehaviorPropertyFlagLedLEDMVMConverter.PrivateAdd2Container(Container, "IsFlagWhite", BehaviorPropertyFlagLedLEDMVMConverter.GetControlBindingValue(FlagLedSettings.IsFlagWhite, "IsFlagWhite", "White Flag", resourceDictionary["HintLedFlagsWhite"].ToString(), "IsFlagWhite", BehaviorPropertyFlagLedLEDMVMConverter._GameMajorId, BehaviorPropertyFlagLedLEDMVMConverter._GameMinorId, num++, true));
			BehaviorPropertyFlagLedLEDMVMConverter.PrivateAdd2Container(Container, "IsFlagOrange", BehaviorPropertyFlagLedLEDMVMConverter.GetControlBindingValue(FlagLedSettings.IsFlagOrange, "IsFlagOrange", "Orange Flag", resourceDictionary["HintLedFlagsOrange"].ToString(), "IsFlagOrange", BehaviorPropertyFlagLedLEDMVMConverter._GameMajorId, BehaviorPropertyFlagLedLEDMVMConverter._GameMinorId, num++, true));
			// These two entries are plain ControlBindingValue objects rather than LED values, so
			// an existing entry for them is updated through SetValueFromControlBinding.
			BehaviorPropertyFlagLedLEDMVMConverter.PrivateAdd2Container(Container, "LED_FLAGS_ENABLED", new ControlBindingValue(FlagLedSettings.IsEnabled, typeof(bool), "", "", "Enabled", CBVDisplayType.TOGGLE, num++));
			// Brightness is typed as int and shown as a percentage. GetFlagLeds reads it back
			// through IntValue.
			BehaviorPropertyFlagLedLEDMVMConverter.PrivateAdd2Container(Container, "FLAG_LED_BRIGHTNESS", new ControlBindingValue(FlagLedSettings.Brightness, typeof(int), "", "", "Brightness", CBVDisplayType.PERCENTAGE, num++));
		}

		// Token: 0x06001894 RID: 6292 RVA: 0x0007690C File Offset: 0x00074B0C
		private static void PrivateAdd2Container(PCControlBindingValueContainer Container, string key, ControlBindingValue Value)
		{
			// Null comes from GetControlBindingValue when the game index lookup fails, and the key
			// is then left as it is.
			if (Value == null)
			{
				return;
			}
			// If the key already exists, the object in the container is kept and updated in place
			// rather than replaced.
			if (Container.ContainsKey(key))
			{
				// For LED entries, only colours, disabled state, interval, brightness and
				// telemetry availability are copied. Label, hint, order and HasInterval keep the
				// values of the first entry added under this key.
				if (Value.DisplayType == CBVDisplayType.LED_REVANDFLAG)
				{
					BehaviorPropertyFlagLedLEDMVMConverter.CopyColor((PCLedRevAndFlagControlBindingValue)Container[key], (PCLedRevAndFlagControlBindingValue)Value);
					((PCLedRevAndFlagControlBindingValue)Container[key]).IsTelemetryAvailable = ((PCLedRevAndFlagControlBindingValue)Value).IsTelemetryAvailable;
				}
				// Any other display type takes its value through the entry's own
				// SetValueFromControlBinding and then returns.
				if (Value.DisplayType != CBVDisplayType.LED_REVANDFLAG)
				{
					Container[key].SetValueFromControlBinding(Value);
					return;
				}
			}
			else
			{
				// New keys are added with TryAdd. The ContainsKey check above means the key is
				// absent at this point unless the container changed in between.
				Container.TryAdd(key, Value);
			}
		}

		// Token: 0x06001895 RID: 6293 RVA: 0x00076978 File Offset: 0x00074B78
		private static void CopyColor(PCLedRevAndFlagControlBindingValue ControlBindValue, PCLedRevAndFlagControlBindingValue NewControlBindingValue)
		{
			// All nine colour indices are copied here, although ColorStripSet fills only the first
			// six.
			ControlBindValue.LedColorIndex1 = NewControlBindingValue.LedColorIndex1;
			ControlBindValue.LedColorIndex2 = NewControlBindingValue.LedColorIndex2;
			ControlBindValue.LedColorIndex3 = NewControlBindingValue.LedColorIndex3;
			ControlBindValue.LedColorIndex4 = NewControlBindingValue.LedColorIndex4;
			ControlBindValue.LedColorIndex5 = NewControlBindingValue.LedColorIndex5;
			ControlBindValue.LedColorIndex6 = NewControlBindingValue.LedColorIndex6;
			ControlBindValue.LedColorIndex7 = NewControlBindingValue.LedColorIndex7;
			ControlBindValue.LedColorIndex8 = NewControlBindingValue.LedColorIndex8;
			ControlBindValue.LedColorIndex9 = NewControlBindingValue.LedColorIndex9;
			ControlBindValue.IsDisabled = NewControlBindingValue.IsDisabled;
			ControlBindValue.Interval = NewControlBindingValue.Interval;
			ControlBindValue.Brightness = NewControlBindingValue.Brightness;
		}

		// Token: 0x06001896 RID: 6294 RVA: 0x00076A04 File Offset: 0x00074C04
		public static FeatureControl.FlagLedsProfile GetFlagLeds(PCControlBindingValueContainer Container)
		{
			FeatureControl.FlagLedsProfile flagLedsProfile = new FeatureControl.FlagLedsProfile();
			// These are the ids stored by the last GetControlBindingContainer call, or -1 for both
			// if it has not run yet.
			flagLedsProfile.GameMajorId = BehaviorPropertyFlagLedLEDMVMConverter._GameMajorId;
			flagLedsProfile.GameMinorId = BehaviorPropertyFlagLedLEDMVMConverter._GameMinorId;
			// A missing brightness or enabled key leaves whatever the new profile holds by
			// default.
			if (Container.ContainsKey("FLAG_LED_BRIGHTNESS"))
			{
				flagLedsProfile.Brightness = Container["FLAG_LED_BRIGHTNESS"].IntValue;
			}
			if (Container.ContainsKey("LED_FLAGS_ENABLED"))
			{
				flagLedsProfile.IsEnabled = Container["LED_FLAGS_ENABLED"].BoolValue;
			}
			// Each flag goes through PrivateGetFlagLedItem, so a missing or wrongly typed entry
			// yields a default FlagLed instead of failing.
			flagLedsProfile.WheelSpin = BehaviorPropertyFlagLedLEDMVMConverter.PrivateGetFlagLedItem(Container, "WheelSpin");
			flagLedsProfile.WheelLock = BehaviorPropertyFlagLedLEDMVMConverter.PrivateGetFlagLedItem(Container, "WheelLock");
			flagLedsProfile.IsInPit = BehaviorPropertyFlagLedLEDMVMConverter.PrivateGetFlagLedItem(Container, "IsInPit");
			flagLedsProfile.IsPitLimiterOn = BehaviorPropertyFlagLedLEDMVMConverter.PrivateGetFlagLedItem(Container, "IsPitLimiterOn");
			flagLedsProfile.IsAbsInAction = BehaviorPropertyFlagLedLEDMVMConverter.PrivateGetFlagLedItem(Container, "IsAbsInAction");
			// The container key is "IsTcInAction", matching the key used when the container was
			// built.
			flagLedsProfile.IsTCInAction = BehaviorPropertyFlagLedLEDMVMConverter.PrivateGetFlagLedItem(Container, "IsTcInAction");
			flagLedsProfile.IsDrsAllowed = BehaviorPropertyFlagLedLEDMVMConverter.PrivateGetFlagLedItem(Container, "IsDrsAllowed");
			flagLedsProfile.IsDrsInAction = BehaviorPropertyFlagLedLEDMVMConverter.PrivateGetFlagLedItem(Container, "IsDrsInAction");
			flagLedsProfile.IsP2PAvailable = BehaviorPropertyFlagLedLEDMVMConverter.PrivateGetFlagLedItem(Container, "IsP2PAvailable");
			flagLedsProfile.IsP2PActive = BehaviorPropertyFlagLedLEDMVMConverter.PrivateGetFlagLedItem(Container, "IsP2PActive");
			flagLedsProfile.IsRainLights = BehaviorPropertyFlagLedLEDMVMConverter.PrivateGetFlagLedItem(Container, "IsRainLights");
			flagLedsProfile.IsFlashinglights = BehaviorPropertyFlagLedLEDMVMConverter.PrivateGetFlagLedItem(Container, "IsFlashinglights");
			flagLedsProfile.IsLightsOn = BehaviorPropertyFlagLedLEDMVMConverter.PrivateGetFlagLedItem(Container, "IsLightsOn");
			flagLedsProfile.IsDirectionLightsLeft = BehaviorPropertyFlagLedLEDMVMConverter.PrivateGetFlagLedItem(Container, "IsDirectionLightsLeft");
			flagLedsProfile.IsDirectionLightsRight = BehaviorPropertyFlagLedLEDMVMConverter.PrivateGetFlagLedItem(Container, "IsDirectionLightsRight");
			flagLedsProfile.IsFlagRed = BehaviorPropertyFlagLedLEDMVMConverter.PrivateGetFlagLedItem(Container, "IsFlagRed");
			flagLedsProfile.IsFlagYellow = BehaviorPropertyFlagLedLEDMVMConverter.PrivateGetFlagLedItem(Container, "IsFlagYellow");
			flagLedsProfile.IsFlagBlue = BehaviorPropertyFlagLedLEDMVMConverter.PrivateGetFlagLedItem(Container, "IsFlagBlue");
			flagLedsProfile.IsFlagGreen = BehaviorPropertyFlagLedLEDMVMConverter.PrivateGetFlagLedItem(Container, "IsFlagGreen");
			flagLedsProfile.IsFlagWhite = BehaviorPropertyFlagLedLEDMVMConverter.PrivateGetFlagLedItem(Container, "IsFlagWhite");
			flagLedsProfile.IsFlagOrange = BehaviorPropertyFlagLedLEDMVMConverter.PrivateGetFlagLedItem(Container, "IsFlagOrange");
			return flagLedsProfile;
		}

		// Token: 0x06001897 RID: 6295 RVA: 0x00076D5C File Offset: 0x00074F5C
		private static FeatureControl.FlagLed PrivateGetFlagLedItem(PCControlBindingValueContainer Container, string Key)
		{
			// An absent key gives a new FlagLed built with 6, the same value used for a read
			// entry.
			if (!Container.ContainsKey(Key))
			{
				return new FeatureControl.FlagLed(6);
			}
			PCLedRevAndFlagControlBindingValue pcledRevAndFlagControlBindingValue = Container[Key] as PCLedRevAndFlagControlBindingValue;
			// The key holds some other ControlBindingValue type. The error is logged with the
			// container's parent XML node name, and a default FlagLed is returned.
			if (pcledRevAndFlagControlBindingValue == null)
			{
				LOGGER.Trace(LOG_LEVEL.ERROR, "In PrivateGetFlagLedItem Try to Read " + Key + "in Container " + Container.XmlParentNode.Name);
				return new FeatureControl.FlagLed(6);
			}
			// IsActive is restored as the inverse of IsDisabled. The strip comes from
			// ColorStripGet, and Interval is copied unchanged.
			return new FeatureControl.FlagLed(6)
			{
				IsActive = !pcledRevAndFlagControlBindingValue.IsDisabled,
				ColorStrip = BehaviorPropertyFlagLedLEDMVMConverter.ColorStripGet(pcledRevAndFlagControlBindingValue),
				Interval = pcledRevAndFlagControlBindingValue.Interval
			};
		}

		// Token: 0x06001898 RID: 6296 RVA: 0x00076DE4 File Offset: 0x00074FE4
		public static FeatureControl.LedColorStrip ColorStripGet(PCLedRevAndFlagControlBindingValue RevLedAndFlagValue)
		{
			// A strip is built with six slots. LedColorIndex1 to LedColorIndex6 fill slots 0 to 5,
			// and LedColorIndex7 to LedColorIndex9 are not read.
			FeatureControl.LedColorStrip ledColorStrip = new FeatureControl.LedColorStrip(6);
			ledColorStrip.LedColorSet(0, new FeatureControl.LedColor(0)
			{
				ColorIndex = RevLedAndFlagValue.LedColorIndex1
			});
			ledColorStrip.LedColorSet(1, new FeatureControl.LedColor(0)
			{
				ColorIndex = RevLedAndFlagValue.LedColorIndex2
			});
			ledColorStrip.LedColorSet(2, new FeatureControl.LedColor(0)
			{
				ColorIndex = RevLedAndFlagValue.LedColorIndex3
			});
			ledColorStrip.LedColorSet(3, new FeatureControl.LedColor(0)
			{
				ColorIndex = RevLedAndFlagValue.LedColorIndex4
			});
			ledColorStrip.LedColorSet(4, new FeatureControl.LedColor(0)
			{
				ColorIndex = RevLedAndFlagValue.LedColorIndex5
			});
			ledColorStrip.LedColorSet(5, new FeatureControl.LedColor(0)
			{
				ColorIndex = RevLedAndFlagValue.LedColorIndex6
			});
			return ledColorStrip;
		}

		// Token: 0x06001899 RID: 6297 RVA: 0x00076E94 File Offset: 0x00075094
		public static void ColorStripSet(PCLedRevAndFlagControlBindingValue RevLedFlagValue, FeatureControl.LedColorStrip colour)
		{
			// This reads Colors[0] to Colors[5], so the strip must hold at least six colours. Each
			// index is clamped before it is stored.
			RevLedFlagValue.LedColorIndex1 = BehaviorPropertyFlagLedLEDMVMConverter.ClampColorIndex(colour.Colors[0].ColorIndex);
			RevLedFlagValue.LedColorIndex2 = BehaviorPropertyFlagLedLEDMVMConverter.ClampColorIndex(colour.Colors[1].ColorIndex);
			RevLedFlagValue.LedColorIndex3 = BehaviorPropertyFlagLedLEDMVMConverter.ClampColorIndex(colour.Colors[2].ColorIndex);
			RevLedFlagValue.LedColorIndex4 = BehaviorPropertyFlagLedLEDMVMConverter.ClampColorIndex(colour.Colors[3].ColorIndex);
			RevLedFlagValue.LedColorIndex5 = BehaviorPropertyFlagLedLEDMVMConverter.ClampColorIndex(colour.Colors[4].ColorIndex);
			RevLedFlagValue.LedColorIndex6 = BehaviorPropertyFlagLedLEDMVMConverter.ClampColorIndex(colour.Colors[5].ColorIndex);
		}

		// Token: 0x0600189A RID: 6298 RVA: 0x00076F43 File Offset: 0x00075143
		private static int ClampColorIndex(int ColorIndex)
		{
			// Indices below 15 pass through, and anything from 15 up becomes 0. For example, 14
			// stays 14, 15 and 200 both become 0, and a negative index such as -1 also passes
			// through unchanged.
			if (ColorIndex < 15)
			{
				return ColorIndex;
			}
			return 0;
		}

		// Token: 0x040014DE RID: 5342
		private static int _GameMajorId = -1;

		// Token: 0x040014DF RID: 5343
		private static int _GameMinorId = -1;

		// Token: 0x020003F0 RID: 1008
		private struct FlagColor
		{
			// Token: 0x040027E5 RID: 10213
			public int Value;
		}
	}
}
