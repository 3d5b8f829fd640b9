/*
 * Reads and writes typed values under the current user's registry hive and reports success as a
 * bool. Every Get overload goes through PrivateGet, which opens the subkey read-only and returns
 * the raw value or null. The bool, int and long overloads then go through PrivateGetNumber, which
 * accepts DWORD, QWORD or numeric text. Every Set and Create goes to PrivateSet, which opens or
 * creates the subkey for writing and stores the value with an explicit RegistryValueKind. Registry
 * exceptions inside the helpers are caught, traced under LOG_LEVEL.REGISTRY, and turned into null
 * or false.
 */
using System;
using System.Globalization;
using Microsoft.Win32;

namespace ObriRio
{
    /// <summary>
    /// Values under HKEY_CURRENT_USER. bool and int are stored as DWORD, long as QWORD, double
    /// and string as text. A Get that finds no value, or one it can't convert, returns false and
    /// leaves the caller's value as it is; Set and Create make the subkey when it is missing.
    /// </summary>
    public static class PCUtilRegistry
    {
        public static bool GetRegistryValueCurrentUser(string SubKey, string Name, ref bool Value)
        {
            // Number is read only when PrivateGetNumber succeeds, so on failure the caller's Value
            // keeps whatever default it was loaded with.
            long Number = 0;
            if (false == PrivateGetNumber(SubKey, Name, ref Number))
            {
                return false;
            }
            // Any nonzero number is true, so a DWORD 2 or the text "-1" reads as true; the text
            // "True" or "False" arrives here as 1 or 0.
            Value = 0 != Number;
            return true;
        }

        public static bool GetRegistryValueCurrentUser(string SubKey, string Name, ref int Value)
        {
            long Number = 0;
            if (false == PrivateGetNumber(SubKey, Name, ref Number))
            {
                return false;
            }
            // unchecked keeps the low 32 bits instead of throwing, so a QWORD 4294967297 becomes 1
            // and 4294967295 becomes -1; a DWORD already comes back as int and round-trips
            // unchanged.
            Value = unchecked((int)Number);
            return true;
        }

        public static bool GetRegistryValueCurrentUser(string SubKey, string Name, ref long Value)
        {
            return PrivateGetNumber(SubKey, Name, ref Value);
        }

        public static bool GetRegistryValueCurrentUser(string SubKey, string Name, ref double Value)
        {
            object Raw = PrivateGet(SubKey, Name);
            // The raw value is turned into invariant text and parsed with NumberStyles.Float, so
            // "1.5" reads as 1.5 under any user locale and a DWORD 3 reads as 3.0.
            if (Raw == null || false == double.TryParse(Convert.ToString(Raw, CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture, out double Number))
            {
                return false;
            }
            Value = Number;
            return true;
        }

        public static bool GetRegistryValueCurrentUser(string SubKey, string Name, ref string Value)
        {
            object Raw = PrivateGet(SubKey, Name);
            if (Raw == null)
            {
                return false;
            }
            // Any non-null value becomes text, so a DWORD 7 is returned as "7".
            Value = Convert.ToString(Raw, CultureInfo.InvariantCulture);
            return true;
        }

        public static bool SetRegistryValueCurrentUser(string SubKey, string Name, bool Value)
        {
            // Stored as DWORD 1 or 0, which comes back as an int and therefore takes the numeric
            // path in PrivateGetNumber.
            return PrivateSet(SubKey, Name, Value ? 1 : 0, RegistryValueKind.DWord);
        }

        public static bool SetRegistryValueCurrentUser(string SubKey, string Name, int Value)
        {
            return PrivateSet(SubKey, Name, Value, RegistryValueKind.DWord);
        }

        public static bool SetRegistryValueCurrentUser(string SubKey, string Name, long Value)
        {
            return PrivateSet(SubKey, Name, Value, RegistryValueKind.QWord);
        }

        public static bool SetRegistryValueCurrentUser(string SubKey, string Name, double Value)
        {
            // The "R" format with the invariant culture writes text that the double Get overload
            // parses back to the same value whatever the locale.
            return PrivateSet(SubKey, Name, Value.ToString("R", CultureInfo.InvariantCulture), RegistryValueKind.String);
        }

        public static bool SetRegistryValueCurrentUser(string SubKey, string Name, string Value)
        {
            // null is stored as an empty string because RegistryKey.SetValue rejects a null value.
            return PrivateSet(SubKey, Name, Value ?? "", RegistryValueKind.String);
        }

        public static bool CreateRegistryValueCurrentUser(string SubKey, string Name, bool Value)
        {
            // Create does the same as Set: PrivateSet already makes a missing subkey, and an
            // existing value is overwritten.
            return SetRegistryValueCurrentUser(SubKey, Name, Value);
        }

        public static bool CreateRegistryValueCurrentUser(string SubKey, string Name, int Value)
        {
            return SetRegistryValueCurrentUser(SubKey, Name, Value);
        }

        public static bool CreateRegistryValueCurrentUser(string SubKey, string Name, long Value)
        {
            return SetRegistryValueCurrentUser(SubKey, Name, Value);
        }

        public static bool DeleteRegistryValueCurrentUser(string SubKey, string Name)
        {
            try
            {
                using (RegistryKey Key = Registry.CurrentUser.OpenSubKey(SubKey, true))
                {
                    // A missing subkey or value returns false, so the result tells whether
                    // something was actually removed.
                    if (Key == null || Key.GetValue(Name) == null)
                    {
                        return false;
                    }
                    // Passing false stops a throw if the value disappears between the check above
                    // and this call.
                    Key.DeleteValue(Name, false);
                    return true;
                }
            }
            catch (Exception ex)
            {
                LOGGER.Trace(LOG_LEVEL.REGISTRY, "PCUtilRegistry::DeleteRegistryValueCurrentUser | " + SubKey + "\\" + Name + " | " + ex.Message);
                return false;
            }
        }

        private static object PrivateGet(string SubKey, string Name)
        {
            try
            {
                // Opened read-only; a missing subkey gives null, which the ?. below passes through
                // as "no value".
                using (RegistryKey Key = Registry.CurrentUser.OpenSubKey(SubKey, false))
                {
                    // GetValue returns the stored type (int for DWORD, long for QWORD, string for
                    // text), and PrivateGetNumber switches on that type.
                    return Key?.GetValue(Name);
                }
            }
            catch (Exception ex)
            {
                // Failures such as denied access read the same as an absent value.
                LOGGER.Trace(LOG_LEVEL.REGISTRY, "PCUtilRegistry::Get | " + SubKey + "\\" + Name + " | " + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Numbers may also stand as text, e.g. when written by hand.
        /// </summary>
        private static bool PrivateGetNumber(string SubKey, string Name, ref long Value)
        {
            object Raw = PrivateGet(SubKey, Name);
            // DWORD arrives as int and QWORD as long; both widen to long without loss.
            if (Raw is int || Raw is long)
            {
                Value = Convert.ToInt64(Raw);
                return true;
            }
            if (Raw is string Text)
            {
                // Booleans are tried first, so "true" or "FALSE" in any letter case become 1 or 0.
                if (bool.TryParse(Text, out bool Flag))
                {
                    Value = Flag ? 1 : 0;
                    return true;
                }
                // Integers follow, e.g. "42" or "-7"; text such as "1.5" or "0x10" fails both
                // parses and the method returns false.
                if (long.TryParse(Text, NumberStyles.Integer, CultureInfo.InvariantCulture, out long Number))
                {
                    Value = Number;
                    return true;
                }
            }
            // Binary values, multi-strings, absent values and unparsable text all end here.
            return false;
        }

        private static bool PrivateSet(string SubKey, string Name, object Value, RegistryValueKind Kind)
        {
            try
            {
                // CreateSubKey opens the key for writing and first creates it and any missing
                // parent keys.
                using (RegistryKey Key = Registry.CurrentUser.CreateSubKey(SubKey))
                {
                    Key.SetValue(Name, Value, Kind);
                    return true;
                }
            }
            catch (Exception ex)
            {
                LOGGER.Trace(LOG_LEVEL.REGISTRY, "PCUtilRegistry::Set | " + SubKey + "\\" + Name + " | " + ex.Message);
                return false;
            }
        }
    }
}
