/*
 * Creates and frees one native engine handle and hands its pointer out. Both native calls report
 * failure through an idrs_exception, which is thrown on as CIDRSException when ErrorCode is above
 * zero.
 */
using System;
using System.Runtime.InteropServices;

namespace IDRSNET
{
    /// <summary>
    /// Wraps one native engine handle. Destroy frees it only when Create made it.
    /// </summary>
    internal class WGIDRS : WrapperGlue
    {
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr CIDRS_Create(ref idrs_exception pargException);

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CIDRS_Destroy(IntPtr argCIDRS, ref idrs_exception pargException);

        internal WGIDRS()
        {
            SetDllImportResolver();
        }

        internal IntPtr Create()
        {
            idrs_exception ex = new idrs_exception();
            // Set false before the call and true only after it succeeds, so a thrown error leaves
            // the handle unowned and Destroy idle.
            m_isClassPointerFromCreate = false;
            m_classPointer = CIDRS_Create(ref ex);
            if (ex.ErrorCode > 0) { throw new CIDRSException(ex); }
            m_isClassPointerFromCreate = true;
            return m_classPointer;
        }

        internal void Destroy()
        {
            if (!m_isClassPointerFromCreate || m_classPointer == IntPtr.Zero) { return; }
            idrs_exception ex = new idrs_exception();
            CIDRS_Destroy(m_classPointer, ref ex);
            if (ex.ErrorCode > 0) { throw new CIDRSException(ex); }
            // Cleared only after a successful free, so repeated Destroy calls do nothing.
            m_classPointer = IntPtr.Zero;
        }

        internal IntPtr GetPointer() { return m_classPointer; }
    }
}
