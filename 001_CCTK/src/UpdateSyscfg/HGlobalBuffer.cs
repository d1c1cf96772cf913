using System;
using System.Runtime.InteropServices;

namespace CCTK.UpdateSyscfg
{
    /// <summary> Represents an unmanaged memory allocation. </summary>
    /// <remarks> Unmanaged memory allocation are performed by <see cref="Marshal.AllocHGlobal(int)"/>. </remarks>
    public sealed class HGlobalBuffer : UnmanagedBuffer
    {
        #region Construction

        /// <summary> Reserve an unmanaged memory allocation. </summary>
        /// <param name="iSize"> Number of bytes to allocate in unmanaged memory. </param>
        public HGlobalBuffer(int iSize) : base(Allocate(iSize), iSize, true)
        {
        }

        /// <summary>
        /// A null array throws. An empty array gives a zero pointer and no copy.
        /// </summary>
        public HGlobalBuffer(byte[] btarrValue) : base(Allocate(btarrValue.Length), btarrValue.Length, true)
        {
            Marshal.Copy(btarrValue, 0, Pointer, btarrValue.Length);
        }

        /// <summary> Unify control of an unmanaged memory allocation. </summary>
        /// <param name="pointer"> Pointer to an unmanaged memory allocation. </param>
        /// <param name="size"> Number of bytes allocated in unmanaged memory. </param>
        /// <param name="freeBuffer"> Whether to defer structure destruction, i.e. called Dispose. </param>
        public HGlobalBuffer(IntPtr pointer, int size, bool freeBuffer) : base(pointer, size, freeBuffer)
        {
        }

        /// <summary> Copy constructor. </summary>
        /// <param name="unmanagedBuffer"> Buffer to copy. </param>
        public HGlobalBuffer(UnmanagedBuffer unmanagedBuffer) : base(unmanagedBuffer)
        {
        }

        #endregion Construction
        #region Public - Members

        /// <summary> Convert unmanaged memory buffer into a managed byte-array. </summary>
        /// <returns> A managed byte array. </returns>
        public byte[] AsArray()
        {
            // On a zero-size buffer this returns an empty array.
            byte[] result = new byte[Size];
            Marshal.Copy(Pointer, result, 0, result.Length);

            return result;
        }

        /// <summary> Release the unmanaged memory allocation. </summary>
        /// <param name="objPointer"> Pointer to the unmanaged memory allocation. </param>
        protected override void Free(IntPtr objPointer)
        {
            Marshal.FreeHGlobal(objPointer);
        }

        #endregion Public - Members

        #region Private - Static Member Data

        /// <summary> Reserve an unmanaged memory allocation. </summary>
        /// <param name="size"> Size of the buffer. </param>
        private static IntPtr Allocate(int size)
        {
            // A size of zero or less gives a null pointer instead of an allocation.
            if (size <= 0) return IntPtr.Zero;
            return Marshal.AllocHGlobal(size);
        }

        #endregion Private - Static Member Data
    }
}
