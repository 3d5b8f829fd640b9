/*
 * Snapshots the values of an HKCU key and all its subkeys into memory when built, and restores
 * them on `Dispose`. Restoring takes two passes over the current tree. The first deletes any value
 * absent from the snapshot of its path, then the second writes every saved value back with its
 * original kind.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;

namespace ObriRio.Tests
{
    /// <summary>
    /// Keeps the values under an HKCU key (and its subkeys) as they were, and puts them back on
    /// Dispose: values the test added are deleted, changed or deleted ones are written again.
    /// </summary>
    internal sealed class RegistryBackup : IDisposable
    {
        private readonly string m_SubKey;
        /// <summary>
        /// The map goes from key path, to value name, to value and registry kind. Saving the kind
        /// keeps a number value from being written back as text.
        /// </summary>
        private readonly Dictionary<string, Dictionary<string, (object Value, RegistryValueKind Kind)>> m_Saved = new Dictionary<string, Dictionary<string, (object, RegistryValueKind)>>();

        public RegistryBackup(string SubKey)
        {
            m_SubKey = SubKey;
            // If the key does not exist yet, nothing is saved, so every value found under it at
            // `Dispose` is deleted.
            Visit(SubKey, (Path, Key) => m_Saved[Path] = Key.GetValueNames().ToDictionary(Name => Name, Name => (Key.GetValue(Name), Key.GetValueKind(Name))));
        }

        public void Dispose()
        {
            Visit(m_SubKey, (Path, Key) =>
            {
                m_Saved.TryGetValue(Path, out var Saved);
                // `Saved` is null for subkeys created after the snapshot, so all of their values
                // go.
                foreach (string Name in Key.GetValueNames().Where(Name => Saved == null || !Saved.ContainsKey(Name)))
                    Key.DeleteValue(Name);
            });
            foreach (var Saved in m_Saved)
            {
                // `CreateSubKey` also reopens keys that still exist and recreates saved keys that
                // a test removed.
                using (RegistryKey Key = Registry.CurrentUser.CreateSubKey(Saved.Key))
                {
                    foreach (var Value in Saved.Value)
                        Key.SetValue(Value.Key, Value.Value.Value, Value.Value.Kind);
                }
            }
        }

        private static void Visit(string Path, Action<string, RegistryKey> Action)
        {
            // The key is opened writable because the `Dispose` pass deletes values through it.
            using (RegistryKey Key = Registry.CurrentUser.OpenSubKey(Path, true))
            {
                if (Key == null)
                    return;
                Action(Path, Key);
                foreach (string Child in Key.GetSubKeyNames())
                    Visit(Path + "\\" + Child, Action);
            }
        }
    }
}
