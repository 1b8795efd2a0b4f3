/*
 * Creates, frees and hands out one native barcode context. Create and Destroy pass an
 * idrs_exception by reference and throw CIDRSException on an error code above zero. Ownership
 * follows m_isClassPointerFromCreate, which only a successful Create or the pointer constructor's
 * isFromCreate sets, and Destroy checks it before freeing anything.
 */
using System;

namespace IDRSNET
{
    /// <summary>
    /// Wraps a native barcode context, the context that barcode reading takes.
    /// </summary>
    internal class WGBarcodeContext : WrapperGlue
    {

    [System.Runtime.InteropServices.DllImport("idrsc16.dll", EntryPoint = "CBarcodeContext_Create", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr CBarcodeContext_Create(ref idrs_exception pargException);

    [System.Runtime.InteropServices.DllImport("idrsc16.dll", EntryPoint = "CBarcodeContext_Destroy", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern void CBarcodeContext_Destroy(IntPtr argCBarcodeContext, ref idrs_exception pargException);
        /// <summary>
        /// Ownership is taken only when isFromCreate is true; otherwise Destroy leaves the native
        /// object alone.
        /// </summary>
        internal WGBarcodeContext(IntPtr ptr, bool isFromCreate = false)
        {
            // Each constructor calls SetDllImportResolver before any native import of the class
            // can run.
            WrapperGlue.SetDllImportResolver();
            this.m_classPointer = ptr;
            this.m_isClassPointerFromCreate = isFromCreate;
        }
        internal WGBarcodeContext()
        {
            WrapperGlue.SetDllImportResolver();
        }
        internal IntPtr Create()
        {
            idrs_exception exceptionInfos = new idrs_exception();
            // Cleared before the call so that, if the native create reports an error and the
            // exception is thrown, the flag stays false and Destroy will not free the returned
            // pointer.
            m_isClassPointerFromCreate = false;
            m_classPointer = CBarcodeContext_Create(ref exceptionInfos);
            if (exceptionInfos.ErrorCode > 0)
            {
                throw new CIDRSException(exceptionInfos);
            }
            m_isClassPointerFromCreate = true;
            return m_classPointer;
        }
        /// <summary>
        /// Does nothing for borrowed or already-destroyed pointers.
        /// </summary>
        internal void Destroy()
        {
            if ( !m_isClassPointerFromCreate || m_classPointer == IntPtr.Zero)
                return;
            idrs_exception exceptionInfos = new idrs_exception();
            CBarcodeContext_Destroy(m_classPointer, ref exceptionInfos);
            if (exceptionInfos.ErrorCode > 0)
            {
                throw new CIDRSException(exceptionInfos);
            }
            // Zeroing after a successful free makes repeated Destroy calls harmless; if the native
            // destroy throws, the pointer is kept.
            m_classPointer = IntPtr.Zero;
        }
        internal IntPtr GetPointer()
        {
            return m_classPointer;
        }
    }
}
