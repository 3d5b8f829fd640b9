/*
 * Holds the rev-LED settings of one profile: per-gear settings for forward gears (at most
 * MaxGears) and reverse gears (at most MaxBackwardGears), a separate default gear, three colour
 * strips for pit lane, pit limiter and flash, a set of enable flags and a raw RPM range. Gear
 * numbers map onto the two lists by sign: zero and positive numbers index the forward list
 * directly, while -1, -2 and so on index the backward list at 0, 1 and so on. BuildXMLElement
 * writes every part as a named child element, and FromXMLElement reads the same names back. When
 * reading, some missing parts are replaced by defaults and others make the whole load return null,
 * and the gear lists are then trimmed to their caps. The static preset builders feed
 * PCBehaviorRPMDefault and TelemtryListDefault, which reset parts of an existing instance in
 * place.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace ObriRio
{
	public class LegacyPropertyRevLED : LegacyPropertyIXMLserializable
	{
		/// <summary>
		/// Caps on the forward and backward gear lists. The lists do not enforce these caps
		/// themselves; PrivateSetGears2Limit applies them and is run after loading and after each
		/// append in RevLedSinglePropertySet.
		/// </summary>
		public const int MaxGears = 9;
		public const int MaxBackwardGears = 1;

		public bool m_IsRevLedEnabled;
		public bool m_IsInRawMode;
		public bool m_IsRevLedPerGearEnabled;
		/// <summary>
		/// Drops surplus entries from the end of each list, so the lowest gears are kept. For
		/// example, 12 forward entries lead to RemoveRange(9, 3), which keeps indices 0–8. A list
		/// at or under its cap is left unchanged.
		/// </summary>
		void PrivateSetGears2Limit()
		{
			{
				if (m_RevLedPropGearForward.Count > MaxGears)
				{
					m_RevLedPropGearForward.RemoveRange(MaxGears, m_RevLedPropGearForward.Count - MaxGears);
				}
			}
			{
				if (m_RevLedPropGearBackward.Count > MaxBackwardGears)
				{
					m_RevLedPropGearBackward.RemoveRange(MaxBackwardGears, m_RevLedPropGearBackward.Count - MaxBackwardGears);
				}
			}
		}


		//Property Objects
		public List<LegacyPropertyRevLEDGear> m_RevLedPropGearForward = new List<LegacyPropertyRevLEDGear>();
		/// <summary>
		/// Stands apart from both gear lists and is returned whenever RevLedGearPropertyGet is
		/// called with DefaultGear set. InitializePerGearProperty puts this same instance, not a
		/// copy, into the forward list, so the list entry and this field then share one object.
		/// </summary>
		public LegacyPropertyRevLEDGear m_RevLedPropGearDefault = new LegacyPropertyRevLEDGear();
		/// <summary>
		/// Index 0 holds gear -1, index 1 would hold gear -2, and so on.
		/// </summary>
		public List<LegacyPropertyRevLEDGear> m_RevLedPropGearBackward = new List<LegacyPropertyRevLEDGear>(); //Reverse gears


		/// <summary>
		/// Each strip starts from RevLedConstants.DefaultLedColors; FromXMLElement falls back to
		/// the same value only for the flash strip.
		/// </summary>
		public LegacyPropertyRevLEDColorStrip m_PitLaneColorList = new LegacyPropertyRevLEDColorStrip(RevLedConstants.DefaultLedColors);
		public LegacyPropertyRevLEDColorStrip m_PitLimiterColorList = new LegacyPropertyRevLEDColorStrip(RevLedConstants.DefaultLedColors);
		public LegacyPropertyRevLEDColorStrip m_RevLedFlashColorList = new LegacyPropertyRevLEDColorStrip(RevLedConstants.DefaultLedColors);

		public bool m_IsPitLaneEnabled = true;
		public bool m_IsPitLimiterEnabled = true;
		public bool m_IsRevLedFlashEnabled = true;
		/// <summary>
		/// These defaults match the fallbacks FromXMLElement uses when RawMin or RawMax is missing.
		/// </summary>
		public uint m_RPMRawMax = 20000;
		public uint m_RPMRawMin = 1000;
		public LegacyPropertyRevLED()
		{

		}

		/// <summary>
		/// The copy gets new gear lists filled with Copy() of every gear, plus Copy() of the
		/// default gear and of each strip. Adding, removing or replacing gears on one instance
		/// therefore leaves the other's lists untouched; value fields are assigned directly.
		/// </summary>
		public LegacyPropertyRevLED Copy()
		{
			return new LegacyPropertyRevLED
			{
				m_RevLedPropGearForward = PrivateCopyGearList(m_RevLedPropGearForward),
				m_RevLedPropGearBackward = PrivateCopyGearList(m_RevLedPropGearBackward),
				m_RevLedPropGearDefault = m_RevLedPropGearDefault.Copy(),
				m_PitLaneColorList = m_PitLaneColorList.Copy(),
				m_PitLimiterColorList = m_PitLimiterColorList.Copy(),
				m_RevLedFlashColorList = m_RevLedFlashColorList.Copy(),
				m_IsPitLaneEnabled = m_IsPitLaneEnabled,
				m_IsPitLimiterEnabled = m_IsPitLimiterEnabled,
				m_IsRevLedFlashEnabled = m_IsRevLedFlashEnabled,
				m_IsRevLedEnabled = m_IsRevLedEnabled,
				m_IsRevLedPerGearEnabled = m_IsRevLedPerGearEnabled,
				m_IsInRawMode = m_IsInRawMode,
				m_RPMRawMax = m_RPMRawMax,
				m_RPMRawMin = m_RPMRawMin
			};
		}



		/// <summary>
		/// Each child name written here must match the one FromXMLElement looks up, including the
		/// spelling "PitLimterColorStripe". Gear lists go through the helper, which names each item
		/// after its container element. Flags and RPM bounds are written as invariant-culture text.
		/// </summary>
		public XElement BuildXMLElement(string name)
		{
			XElement ThisElement = new XElement(name);
			ThisElement.Add(LegacyPropertyXMLHelper.BuildXMLElement("ForwardGears", m_RevLedPropGearForward));
			ThisElement.Add(LegacyPropertyXMLHelper.BuildXMLElement("BackwardGears", m_RevLedPropGearBackward));
			ThisElement.Add(m_RevLedPropGearDefault.BuildXMLElement("DefaultGear"));
			ThisElement.Add(m_PitLaneColorList.BuildXML("PitLaneColorStripe"));
			ThisElement.Add(m_PitLimiterColorList.BuildXML("PitLimterColorStripe"));
			ThisElement.Add(m_RevLedFlashColorList.BuildXML("FlashColorStripe"));
			ThisElement.Add(LegacyPropertyXMLHelper.StructTypeBuildXMLElement("IsPitLaneEnabled", m_IsPitLaneEnabled));
			ThisElement.Add(LegacyPropertyXMLHelper.StructTypeBuildXMLElement("IsPitLimiterEnabled", m_IsPitLimiterEnabled));
			ThisElement.Add(LegacyPropertyXMLHelper.StructTypeBuildXMLElement("IsRevLedFlashEnabled", m_IsRevLedFlashEnabled));
			ThisElement.Add(LegacyPropertyXMLHelper.StructTypeBuildXMLElement("IsRevLedEnabled", m_IsRevLedEnabled));
			ThisElement.Add(LegacyPropertyXMLHelper.StructTypeBuildXMLElement("IsInRawMode", m_IsInRawMode));
			ThisElement.Add(LegacyPropertyXMLHelper.StructTypeBuildXMLElement("IsRevLedPerGearEnabled", m_IsRevLedPerGearEnabled));
			ThisElement.Add(LegacyPropertyXMLHelper.StructTypeBuildXMLElement("RawMin", m_RPMRawMin));
			ThisElement.Add(LegacyPropertyXMLHelper.StructTypeBuildXMLElement("RawMax", m_RPMRawMax));
			return ThisElement;
		}

		/// <summary>
		/// Returns null for a null node. It also logs and returns null when any of these is missing
		/// or unreadable: either gear list, the default gear, the pit lane or pit limiter strip, or
		/// the flash, rev-LED, per-gear or raw-mode flag. The flash strip, the RPM bounds and the
		/// pit lane and pit limiter flags are logged and replaced by defaults instead.
		/// </summary>
		public static LegacyPropertyRevLED FromXMLElement(XElement Node)
		{
			if (Node == null)
			{
				return null;
			}

			// Node is not null here, so this yields a dictionary keyed by child local name;
			// duplicate child names make it throw.
			var NodeDict = LegacyPropertyXMLHelper.Childrens2Dict(Node);
			// An empty ForwardGears element gives an empty list and is accepted. A missing
			// element, or any item that fails to load, gives null.
			List<LegacyPropertyRevLEDGear> PropRevLedGearForward = LegacyPropertyXMLHelper.FromXMLElement<LegacyPropertyRevLEDGear>(LegacyPropertyXMLHelper.GetNode(NodeDict, "ForwardGears"));
			if (PropRevLedGearForward == null)
			{
				LOGGER.Trace(LOG_LEVEL.ERROR, LegacyPropertyXMLHelper.ErrorMessage(Node, "ForwardGears"));
				return null;
			}
			List<LegacyPropertyRevLEDGear> PropRevLedGearBackward = LegacyPropertyXMLHelper.FromXMLElement<LegacyPropertyRevLEDGear>(LegacyPropertyXMLHelper.GetNode(NodeDict, "BackwardGears"));
			if (PropRevLedGearBackward == null)
			{
				LOGGER.Trace(LOG_LEVEL.ERROR, LegacyPropertyXMLHelper.ErrorMessage(Node, "BackwardGears"));
				return null;
			}
			LegacyPropertyRevLEDGear PropRevLedGearDefault = LegacyPropertyRevLEDGear.FromXMLElement(LegacyPropertyXMLHelper.GetNode(NodeDict, "DefaultGear"));
			if (PropRevLedGearDefault == null)
			{
				LOGGER.Trace(LOG_LEVEL.ERROR, LegacyPropertyXMLHelper.ErrorMessage(Node, "DefaultGear"));
				return null;
			}

			LegacyPropertyRevLEDColorStrip PropertyLedColorList = LegacyPropertyRevLEDColorStrip.FromXMLElement(LegacyPropertyXMLHelper.GetNode(NodeDict, "PitLaneColorStripe"));
			if (PropertyLedColorList == null)
			{
				LOGGER.Trace(LOG_LEVEL.ERROR, LegacyPropertyXMLHelper.ErrorMessage(Node, "PitLaneColorStripe"));
				return null;
			}

			LegacyPropertyRevLEDColorStrip PropertyPitLimiterColorList = LegacyPropertyRevLEDColorStrip.FromXMLElement(LegacyPropertyXMLHelper.GetNode(NodeDict, "PitLimterColorStripe"));
			if (PropertyPitLimiterColorList == null)
			{
				LOGGER.Trace(LOG_LEVEL.ERROR, LegacyPropertyXMLHelper.ErrorMessage(Node, "PitLimterColorStripe"));
				return null;
			}

			LegacyPropertyRevLEDColorStrip PropertyFlashColorList = LegacyPropertyRevLEDColorStrip.FromXMLElement(LegacyPropertyXMLHelper.GetNode(NodeDict, "FlashColorStripe"));

			// Unlike the other two strips, a missing flash strip does not abort the load.
			if (PropertyFlashColorList == null)
			{
				LOGGER.Trace(LOG_LEVEL.ERROR, LegacyPropertyXMLHelper.ErrorMessage(Node, "FlashColorStripe"));
				// Same value as the m_RevLedFlashColorList initializer.
				PropertyFlashColorList = new LegacyPropertyRevLEDColorStrip(RevLedConstants.DefaultLedColors);
			}
			// A missing element gives no value and falls back to 1000 or 20000, matching the field
			// initializers. Text that is present but cannot be converted is left to the converter
			// and is not turned into null.
			uint? MinRpmRaw;
			uint? MaxRpmRaw;
			MinRpmRaw = LegacyPropertyXMLHelper.StructTypeFromXMLElement<uint>(LegacyPropertyXMLHelper.GetNode(NodeDict, "RawMin"));
			if (!MinRpmRaw.HasValue)
			{
				LOGGER.Trace(LOG_LEVEL.ERROR, LegacyPropertyXMLHelper.ErrorMessage(Node, "RawMin"));
				MinRpmRaw = 1000;
			}
			MaxRpmRaw = LegacyPropertyXMLHelper.StructTypeFromXMLElement<uint>(LegacyPropertyXMLHelper.GetNode(NodeDict, "RawMax"));
			if (!MaxRpmRaw.HasValue)
			{
				LOGGER.Trace(LOG_LEVEL.ERROR, LegacyPropertyXMLHelper.ErrorMessage(Node, "RawMax"));
				MaxRpmRaw = 20000;
			}
			// The pit lane and pit limiter flags fall back to true, like their field initializers;
			// the four flags after them have no fallback and end the load with null.
			bool? IsPitLaneEnable = LegacyPropertyXMLHelper.StructTypeFromXMLElement<bool>(LegacyPropertyXMLHelper.GetNode(NodeDict, "IsPitLaneEnabled"));
			if (!IsPitLaneEnable.HasValue)
			{
				IsPitLaneEnable = true;
				LOGGER.Trace(LOG_LEVEL.ERROR, LegacyPropertyXMLHelper.ErrorMessage(Node, "IsPitLaneEnabled"));
			}

			bool? IsPitLimiterEnable = LegacyPropertyXMLHelper.StructTypeFromXMLElement<bool>(LegacyPropertyXMLHelper.GetNode(NodeDict, "IsPitLimiterEnabled"));
			if (!IsPitLimiterEnable.HasValue)
			{
				IsPitLimiterEnable = true;
				LOGGER.Trace(LOG_LEVEL.ERROR, LegacyPropertyXMLHelper.ErrorMessage(Node, "IsPitLimterEnabled"));
			}

			bool? IsRevLedFlashEnable = LegacyPropertyXMLHelper.StructTypeFromXMLElement<bool>(LegacyPropertyXMLHelper.GetNode(NodeDict, "IsRevLedFlashEnabled"));
			if (!IsRevLedFlashEnable.HasValue)
			{
				LOGGER.Trace(LOG_LEVEL.ERROR, LegacyPropertyXMLHelper.ErrorMessage(Node, "IsRevLedFlashEnabled"));
				return null;
			}

			bool? IsRevLedEnable = LegacyPropertyXMLHelper.StructTypeFromXMLElement<bool>(LegacyPropertyXMLHelper.GetNode(NodeDict, "IsRevLedEnabled"));
			if (!IsRevLedEnable.HasValue)
			{
				LOGGER.Trace(LOG_LEVEL.ERROR, LegacyPropertyXMLHelper.ErrorMessage(Node, "IsRevLedEnabled"));
				return null;
			}

			bool? IsRevLedPerGearEnable = LegacyPropertyXMLHelper.StructTypeFromXMLElement<bool>(LegacyPropertyXMLHelper.GetNode(NodeDict, "IsRevLedPerGearEnabled"));
			if (!IsRevLedPerGearEnable.HasValue)
			{
				LOGGER.Trace(LOG_LEVEL.ERROR, LegacyPropertyXMLHelper.ErrorMessage(Node, "IsRevLedPerGearEnabled"));
				return null;
			}

			bool? IsRPMBasedEnable = LegacyPropertyXMLHelper.StructTypeFromXMLElement<bool>(LegacyPropertyXMLHelper.GetNode(NodeDict, "IsInRawMode"));
			if (!IsRPMBasedEnable.HasValue)
			{
				LOGGER.Trace(LOG_LEVEL.ERROR, LegacyPropertyXMLHelper.ErrorMessage(Node, "IsInRawMode"));
				return null;
			}
			// Every value read above replaces the corresponding field initializer.
			LegacyPropertyRevLED ReturnObj = new LegacyPropertyRevLED
			{
				m_RevLedPropGearForward = PropRevLedGearForward,
				m_RevLedPropGearDefault = PropRevLedGearDefault,
				m_RevLedPropGearBackward = PropRevLedGearBackward,
				m_RevLedFlashColorList = PropertyFlashColorList,
				m_IsPitLimiterEnabled = IsPitLimiterEnable.Value,
				m_IsPitLaneEnabled = IsPitLaneEnable.Value,
				m_IsInRawMode = IsRPMBasedEnable.Value,
				m_IsRevLedEnabled = IsRevLedEnable.Value,
				m_IsRevLedPerGearEnabled = IsRevLedPerGearEnable.Value,
				m_IsRevLedFlashEnabled = IsRevLedFlashEnable.Value,
				m_PitLimiterColorList = PropertyPitLimiterColorList,
				m_PitLaneColorList = PropertyLedColorList,
				m_RPMRawMin = MinRpmRaw.Value,
				m_RPMRawMax = MaxRpmRaw.Value
			};
			// Trims lists read from XML to the caps; for example, three BackwardGears entries
			// leave only the first.
			ReturnObj.PrivateSetGears2Limit();
			return ReturnObj;
		}



		/// <summary>
		/// Returns a new nine-value strip with value 1 in the first two and last two positions and
		/// 0 in the five between them.
		/// </summary>
		public static LegacyPropertyRevLEDColorStrip WheelIsInPitRevLedDefault()
		{
			int Blue = 1;
			int Off = 0;
			return new LegacyPropertyRevLEDColorStrip(Blue, Blue, Off, Off, Off, Off, Off, Blue, Blue);
		}

		/// <summary>
		/// Same layout as the pit-lane preset, but with value 3 in place of 1.
		/// </summary>
		public static LegacyPropertyRevLEDColorStrip WheelIsPitLimiterOnDefault()
		{
			int Red = 3;
			int Off = 0;
			return new LegacyPropertyRevLEDColorStrip(Red, Red, Off, Off, Off, Off, Off, Red, Red);
		}

		/// <summary>
		/// All nine values are 1.
		/// </summary>
		public static LegacyPropertyRevLEDColorStrip WheelRevLedFlashSetting()
		{
			return new LegacyPropertyRevLEDColorStrip(
				1,
				1,
				1,
				1,
				1,
				1,
				1,
				1,
				1);
		}

		/// <summary>
		/// Three values of 4, then three of 1, then three of 3.
		/// </summary>
		public static LegacyPropertyRevLEDColorStrip WheelRpmRangeSetting()
		{
			int Green = 1;
			int Red = 3;
			return new LegacyPropertyRevLEDColorStrip(
				4,
				4,
				4,
				Green,
				Green,
				Green,
				Red,
				Red,
				Red);
		}

		/// <summary>
		/// Builds a fresh gear on every call, and each of its two colour strips is a separate
		/// WheelRpmRangeSetting instance. The flash thresholds take the last array entries, so
		/// RevFlashRaw is 8200 and RevFlashPercentage is 99.0. The float literals are exact halves
		/// and widen to double unchanged.
		/// </summary>
		public static LegacyPropertyRevLEDGear PrivateGearDefaultSetting()
		{
			LegacyPropertyRevLEDGear PropertyGearDefault = new LegacyPropertyRevLEDGear();
			double[] DefaultRevPercents = { 85.0F, 86.5F, 89.5F, 91.0F, 92.5F, 94.0F, 95.5F, 99.0F, 99.0F };
			int[] DefaultRevRaw = { 6500, 6700, 6900, 7100, 7300, 7500, 7700, 7900, 8100, 8200 };
			PropertyGearDefault.ColorRaw = LegacyPropertyRevLED.WheelRpmRangeSetting();
			PropertyGearDefault.ColorPercentage = LegacyPropertyRevLED.WheelRpmRangeSetting();
			PropertyGearDefault.RevPercentage = new List<double>(DefaultRevPercents);
			PropertyGearDefault.RevRaw = new List<int>(DefaultRevRaw);
			PropertyGearDefault.RevFlashRaw = DefaultRevRaw.Last();
			PropertyGearDefault.RevFlashPercentage = DefaultRevPercents.Last();
			PropertyGearDefault.FlashPeriodPercentage = 200;
			PropertyGearDefault.FlashPeriodRaw = 200;
			return PropertyGearDefault;
		}

		/// <summary>
		/// Resets the gears only. The default gear and a single forward gear come from two separate
		/// PrivateGearDefaultSetting calls, so they do not share state. The backward list is
		/// emptied. New list objects replace the old ones, so references to the old lists held
		/// elsewhere keep their contents.
		/// </summary>
		public void PCBehaviorRPMDefault()
		{
			DefaultGearProperty = PrivateGearDefaultSetting();
			m_RevLedPropGearForward = new List<LegacyPropertyRevLEDGear>();
			m_RevLedPropGearForward.Add(PrivateGearDefaultSetting());
			m_RevLedPropGearBackward = new List<LegacyPropertyRevLEDGear>();
		}

		/// <summary>
		/// Sets raw mode, the pit lane and pit limiter flags and all three strips to presets. It
		/// leaves the gears, the RPM range and the rev-LED, per-gear and flash-enabled flags as
		/// they were.
		/// </summary>
		public void TelemtryListDefault()
		{
			IsInRawMode = true;
			IsPitLaneEnabled = true;
			IsPitLimiterEnabled = true;
			PitLaneColorStrip = LegacyPropertyRevLED.WheelIsInPitRevLedDefault();
			PitLimiterColor = WheelIsPitLimiterOnDefault();
			m_RevLedFlashColorList = LegacyPropertyRevLED.WheelRevLedFlashSetting();
		}



		/// <summary>
		/// This property and the ones below are plain pass-throughs to public fields, so writing
		/// through the property or through the field changes the same state.
		/// </summary>
		public uint RPMRawMax
		{
			get { return (m_RPMRawMax); }
			set { m_RPMRawMax = value; }
		}

		public uint RPMRawMin
		{
			get { return (m_RPMRawMin); }
			set { m_RPMRawMin = value; }
		}

		public bool IsRevLedEnabled
		{
			get { return (m_IsRevLedEnabled); }
			set { m_IsRevLedEnabled = value; }
		}

		public bool IsInRawMode
		{
			get { return (m_IsInRawMode); }
			set { m_IsInRawMode = value; }
		}

		public bool IsRevLedPerGearEnabled
		{
			get { return (m_IsRevLedPerGearEnabled); }
			set { m_IsRevLedPerGearEnabled = value; }
		}

		/// <summary>
		/// Builds a new list holding Copy() of each entry, in the same order.
		/// </summary>
		List<LegacyPropertyRevLEDGear> PrivateCopyGearList(List<LegacyPropertyRevLEDGear> RevLedGearPropertyList)
		{
			List<LegacyPropertyRevLEDGear> FinalList = new List<LegacyPropertyRevLEDGear>();
			foreach (LegacyPropertyRevLEDGear item in RevLedGearPropertyList)
			{
				FinalList.Add(item.Copy());
			}
			return FinalList;
		}



		public bool IsPitLaneEnabled
		{
			get { return (m_IsPitLaneEnabled); }
			set { m_IsPitLaneEnabled = value; }
		}

		public bool IsPitLimiterEnabled
		{
			get { return (m_IsPitLimiterEnabled); }
			set { m_IsPitLimiterEnabled = value; }
		}

		public bool IsRevLedFlashEnabled
		{
			get { return (m_IsRevLedFlashEnabled); }
			set { m_IsRevLedFlashEnabled = value; }
		}

		//LightPropertyObjects



		public LegacyPropertyRevLEDColorStrip PitLaneColorStrip
		{
			get { return (m_PitLaneColorList); }
			set { m_PitLaneColorList = value; }
		}

		public LegacyPropertyRevLEDColorStrip PitLimiterColor
		{
			get { return (m_PitLimiterColorList); }
			set { m_PitLimiterColorList = value; }
		}

		public LegacyPropertyRevLEDColorStrip RevLedFlashColor
		{
			get { return (m_RevLedFlashColorList); }
			set { m_RevLedFlashColorList = value; }
		}

		/// <summary>
		/// Appends the default-gear instance itself and always returns true. PrivateSetGears2Limit
		/// is not run here.
		/// </summary>
		public bool InitializePerGearProperty()
		{
			m_RevLedPropGearForward.Add(m_RevLedPropGearDefault);
			return true;
		}

		/// <summary>
		/// When DefaultGear is true, Gear is ignored. For example, Gear 2 returns forward[2] and
		/// Gear -1 returns backward[0]. An index out of range is logged and returns null, which
		/// callers must handle. The stored instance is returned, so edits to it change this object.
		/// </summary>
		public LegacyPropertyRevLEDGear RevLedGearPropertyGet(int Gear, bool DefaultGear = false)
		{
			if (DefaultGear == true)
			{
				return m_RevLedPropGearDefault;
			}

			if (Gear >= 0)
			{
				if (Gear < m_RevLedPropGearForward.Count)
				{
					return m_RevLedPropGearForward[Gear];
				}
			}
			else if (Gear < 0)
			{
				// Maps -1 to 0, -2 to 1 and so on.
				int BackwardGearIndex = -Gear - 1;
				if (BackwardGearIndex < m_RevLedPropGearBackward.Count())
				{
					return m_RevLedPropGearBackward[BackwardGearIndex];
				}
			}
			LOGGER.Trace(LOG_LEVEL.ERROR, "Wrong Gear in PCBehaviorPropRevLed::RevLedSinglePropertyGet\n");
			return null;

		}

		/// <summary>
		/// Sets a certain gear. Its used in a context, where user has clicked a gear and it is also indirectly used by its initialization routine. 
		/// The danger in this method is, that indexing is chosen based on programming approach and not on user point of view. A human user might not have
		/// a clue, since index starts with zero!
		/// Gear = 0 : index 0
		/// Gear = 1 : index 1
		/// Gear = 2 : index 2
		/// Gear = 3 : index 3
		/// Gear = 4 : index 4
		/// Gear = -1 : index 0
		/// Gear = -2 : index 1
		/// </summary>
		public bool RevLedSinglePropertySet(LegacyPropertyRevLEDGear NewProperty, int Gear, bool Default = false)
		{
			// When Default is true, the default gear is replaced and Gear is ignored.
			if (Default == true)
			{
				m_RevLedPropGearDefault = NewProperty;
				return true;
			}

			// For gear 0, entry 0 is replaced when the forward list is non-empty; when the list is
			// empty, the new property becomes its first entry.
			if (Gear == 0)
			{
				int index = Gear;
				if (index < m_RevLedPropGearForward.Count)
				{
					m_RevLedPropGearForward[index] = NewProperty;
					return true;
				}
				else if (index == m_RevLedPropGearForward.Count)
				{
					m_RevLedPropGearForward.Add(NewProperty);
					PrivateSetGears2Limit();
					return true;
				}
				else if (index > m_RevLedPropGearForward.Count)
				{
					m_RevLedPropGearForward.Add(NewProperty);
					PrivateSetGears2Limit();
					return true;
				}
			}
			else if (Gear > 0)
			{
				// A positive gear replaces an existing entry, or is appended only when it is
				// exactly the next index. For example, with Count 3, Gear 3 appends and Gear 5
				// falls through to false. With nine gears stored, Gear 9 is appended and then
				// trimmed away, but true is still returned.
				int ForwardGearIndex = Gear;
				if (ForwardGearIndex < m_RevLedPropGearForward.Count)
				{
					m_RevLedPropGearForward[ForwardGearIndex] = NewProperty;
					return true;
				}
				else if (ForwardGearIndex == m_RevLedPropGearForward.Count)
				{
					m_RevLedPropGearForward.Add(NewProperty);
					PrivateSetGears2Limit();
					return true;
				}
			}
			else //(Gear < 0)
			{
				// Gear -1 replaces or creates backward entry 0. Gear -2 with one entry present is
				// appended and then trimmed by the cap of 1.
				int BackwardGearIndex = -Gear - 1;
				if (BackwardGearIndex < m_RevLedPropGearBackward.Count())
				{
					m_RevLedPropGearBackward[BackwardGearIndex] = NewProperty;
					return true;
				}
				else if (BackwardGearIndex == m_RevLedPropGearBackward.Count)
				{
					m_RevLedPropGearBackward.Add(NewProperty);
					PrivateSetGears2Limit();
					return true;
				}
			}
			LOGGER.Trace(LOG_LEVEL.ERROR, "Wrong Gear in PCBehaviorPropRevLed::RevLedSinglePropertySet\n");
			return false; //Something went wrong
		}

		/// <summary>
		/// Removes the last forward gear, whatever its contents. It returns false and logs when the
		/// list is already empty.
		/// </summary>
		public bool GearForwardDelete()
		{
			if (0 == m_RevLedPropGearForward.Count)
			{
				LOGGER.Trace(LOG_LEVEL.ERROR, "Wrong Gear in PCBehaviorPropRevLed::GearDelete(\n");
				return false;
			}

			m_RevLedPropGearForward.RemoveAt(m_RevLedPropGearForward.Count - 1);
			return true;
		}

		/// <summary>
		/// The same as GearForwardDelete, applied to the reverse list.
		/// </summary>
		public bool GearDeleteBackward()
		{
			if (0 == m_RevLedPropGearBackward.Count)
			{
				LOGGER.Trace(LOG_LEVEL.ERROR, "Wrong Gear in PCBehaviorPropRevLed::GearDelete(\n");
				return false;
			}

			m_RevLedPropGearBackward.RemoveAt(m_RevLedPropGearBackward.Count - 1);
			return true;
		}

		/// <summary>
		/// Deleting from the middle shifts the later gears down. For example, after GearDelete(2),
		/// the former forward gear 3 is returned for Gear 2. Negative gears map as in
		/// RevLedGearPropertyGet.
		/// </summary>
		public bool GearDelete(int Gear)
		{
			if (Gear >= 0)
			{
				if (m_RevLedPropGearForward.Count <= Gear)
				{
					LOGGER.Trace(LOG_LEVEL.ERROR, "Wrong Gear in PCBehaviorPropRevLed::GearDelete(" + Gear.ToString() + "\n");
					return false;
				}
				else
				{
					m_RevLedPropGearForward.RemoveAt(Gear);
				}
			}
			else //Gear is < 0
			{
				//Gear is negative so use hack to get ArrayIndex
				int BackwardGearIndex = -Gear - 1;
				if (m_RevLedPropGearBackward.Count <= BackwardGearIndex)
				{
					LOGGER.Trace(LOG_LEVEL.ERROR, "Wrong Gear in PCBehaviorPropRevLed::GearDelete(" + Gear.ToString() + "\n");
					return false;
				}
				else
				{
					m_RevLedPropGearBackward.RemoveAt(BackwardGearIndex);
				}
			}
			return true;
		}

		public int ForwardGearsCountGet()
		{
			return m_RevLedPropGearForward.Count();
		}

		public int BackwardGearsCountGet()
		{
			return m_RevLedPropGearBackward.Count();
		}

		/// <summary>
		/// Also reads and writes m_RevLedPropGearDefault; PCBehaviorRPMDefault assigns through this
		/// property.
		/// </summary>
		public LegacyPropertyRevLEDGear DefaultGearProperty
		{
			get { return m_RevLedPropGearDefault; }
			set { m_RevLedPropGearDefault = value; }
		}
	}
}
