/*
 * Static helpers that pass one object or one list on to its own DeepCopy; the profile classes use
 * the single-item form for each nested section.
 */
using System.Collections.Generic;
using FeatureControl;

namespace BCUtility
{
    /// <summary>
    /// Null-safe deep copies through IDeepCopy.
    /// </summary>
    public static class BCUtility
    {
        public static T DeepCopy<T>(T Item) where T : class, IDeepCopy<T>
        {
            return Item?.DeepCopy();
        }

        public static List<T> DeepCopy<T>(List<T> Items) where T : IDeepCopy<T>
        {
            // Goes through the list extension, which copies each element and keeps a null list or
            // a null element null.
            return Items.DeepCopy();
        }
    }
}
