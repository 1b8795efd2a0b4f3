/*
 * Manages a native page content that the engine makes from no arguments. Create stores the new
 * pointer and marks it owned only after a clean result. Destroy frees it once and zeroes the
 * field, and GetPointer passes it to other glue calls.
 */
using System;
using System.Runtime.InteropServices;

namespace IDRSNET
{
    /// <summary>
    /// Wraps one native page content. Destroy frees it only when Create made it.
    /// </summary>
    internal class WGPageContent : WrapperGlue
    {
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr CPageContent_Create(ref idrs_exception pargException);

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CPageContent_Destroy(IntPtr argCPageContent, ref idrs_exception pargException);

        internal WGPageContent()
        {
            SetDllImportResolver();
        }

        internal IntPtr Create()
        {
            idrs_exception ex = new idrs_exception();
            m_isClassPointerFromCreate = false;
            m_classPointer = CPageContent_Create(ref ex);
            if (ex.ErrorCode > 0) { throw new CIDRSException(ex); }
            m_isClassPointerFromCreate = true;
            return m_classPointer;
        }

        internal void Destroy()
        {
            // Destroy returns at once for a pointer Create never made or one already destroyed, so
            // a second call does nothing.
            if (!m_isClassPointerFromCreate || m_classPointer == IntPtr.Zero) { return; }
            idrs_exception ex = new idrs_exception();
            CPageContent_Destroy(m_classPointer, ref ex);
            if (ex.ErrorCode > 0) { throw new CIDRSException(ex); }
            m_classPointer = IntPtr.Zero;
        }

        internal IntPtr GetPointer() { return m_classPointer; }
    }
}
