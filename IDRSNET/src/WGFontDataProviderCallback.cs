/*
 * Creates and frees the native font provider object, which WGFontDataProviderCallbackHelper pairs
 * with the caller's IFontDataProviderCallback, and hands its pointer out. Errors from either
 * native call arrive in an idrs_exception and are thrown as CIDRSException.
 */
using System;
using System.Runtime.InteropServices;

namespace IDRSNET
{
    /// <summary>
    /// The native font provider that a document output is handed.
    /// </summary>
    internal class WGFontDataProviderCallback : WrapperGlue
    {
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr CFontDataProviderCallback_Create(ref idrs_exception pargException);

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CFontDataProviderCallback_Destroy(IntPtr argCFontDataProviderCallback, ref idrs_exception pargException);

        internal WGFontDataProviderCallback()
        {
            SetDllImportResolver();
        }

        internal void Create()
        {
            idrs_exception ex = new idrs_exception();
            // Ownership is granted only after the native create reports no error, so Destroy never
            // frees a pointer from a failed call.
            m_isClassPointerFromCreate = false;
            m_classPointer = CFontDataProviderCallback_Create(ref ex);
            if (ex.ErrorCode > 0)
            {
                throw new CIDRSException(ex);
            }
            m_isClassPointerFromCreate = true;
        }

        internal void Destroy()
        {
            if (!m_isClassPointerFromCreate || m_classPointer == IntPtr.Zero)
                return;
            idrs_exception ex = new idrs_exception();
            CFontDataProviderCallback_Destroy(m_classPointer, ref ex);
            if (ex.ErrorCode > 0)
            {
                throw new CIDRSException(ex);
            }
            // Zeroing lets both the helper's explicit Destroy and its finalizer reach this method,
            // the second one returning early.
            m_classPointer = IntPtr.Zero;
        }

        internal IntPtr GetPointer()
        {
            return m_classPointer;
        }
    }
}
