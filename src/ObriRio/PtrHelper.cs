/*
 * Copies value-type structs to and from unmanaged HGlobal memory for native SDK calls. Each
 * pointer from IntPtrFromStruct must be released with FreeIntPtr.
 */
using System;
using System.Runtime.InteropServices;

namespace ObriRio
{
    ///
    /// Convert to Unmanaged
    public class PtrHelper
    {
        public static IntPtr IntPtrFromStruct<T>(T Data) where T : struct
        {
            var unmanagedMemSize = Marshal.SizeOf(typeof(T));
            IntPtr pData = Marshal.AllocHGlobal(unmanagedMemSize);
            // Passing false skips freeing old contents, since the block was just allocated and
            // holds none.
            Marshal.StructureToPtr(Data, pData, false);
            return pData;
        }

        public static void StructFromIntPtr<T>(IntPtr pData, ref T Data) where T : struct
        {
            Data = Marshal.PtrToStructure<T>(pData);
        }

        public static void FreeIntPtr(IntPtr pData)
        {
            Marshal.FreeHGlobal(pData);
        }

        public static uint SizeOf<T>() where T : struct
        {
            // Unmanaged marshalled size, which can differ from the managed size; returned as uint
            // for native size fields.
            return (uint)Marshal.SizeOf(typeof(T));
        }

    }
}
