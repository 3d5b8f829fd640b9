using System.Collections.Generic;

namespace FeatureControl
{
    /// <summary>
    /// A copy that shares no mutable state with the original.
    /// </summary>
    public interface IDeepCopy<T>
    {
        T DeepCopy();
    }

    public static class DeepCopyExtensions
    {
        /// <summary>
        /// Copies each element; a null list stays null.
        /// </summary>
        public static List<T> DeepCopy<T>(this List<T> Items) where T : IDeepCopy<T>
        {
            return Items?.ConvertAll(Item => Item == null ? default(T) : Item.DeepCopy());
        }
    }
}
