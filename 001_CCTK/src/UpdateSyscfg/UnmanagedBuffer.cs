/*
 * Holds an unmanaged pointer and its size, and releases the memory through a subclass's Free at
 * most once, on Dispose or at finalization; the copy constructor moves ownership between wrappers.
 */
using System;

namespace CCTK.UpdateSyscfg
{
    public abstract class UnmanagedBuffer : IDisposable
    {
        protected nint Pointer { get; private set; } = 0;
        public int Size { get; private set; } = 0;

        /// <summary>
        /// When false, disposal only clears Pointer and leaves the memory to its owner.
        /// </summary>
        readonly bool _FreeBuffer;

        protected abstract void Free(nint objPointer);

        protected UnmanagedBuffer(nint sPointer, int size, bool freeBuffer)
        {
            Pointer = sPointer;
            Size = size;
            _FreeBuffer = freeBuffer;
        }

        protected UnmanagedBuffer(UnmanagedBuffer unmanagedBuffer)
        {
            Pointer = unmanagedBuffer.Pointer;
            Size = unmanagedBuffer.Size;
            _FreeBuffer = unmanagedBuffer._FreeBuffer;

            // Zeroing the source makes its disposal skip Free, so only the new wrapper releases
            // the memory.
            unmanagedBuffer.Pointer = IntPtr.Zero;
            unmanagedBuffer.Size = 0;
        }

        ~UnmanagedBuffer()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (Pointer != IntPtr.Zero)
            {
                if (_FreeBuffer)
                    Free(Pointer);

                // Clearing the pointer here makes a repeated Dispose or the later finalizer do
                // nothing.
                Pointer = IntPtr.Zero;
            }
        }

        /// <summary>
        /// Yields zero after disposal or after a move.
        /// </summary>
        public static implicit operator nint(UnmanagedBuffer objBuffer) { return objBuffer.Pointer; }
    }
}
