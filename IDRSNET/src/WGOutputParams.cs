/*
 * Manages the lifetime of the native output parameters. Create asks the engine for a fresh object
 * and marks it owned only when no error came back. Destroy frees it only when it is owned and
 * non-zero, then zeroes the pointer. Create returns nothing, so callers read the new pointer
 * through GetPointer.
 */
using System;
using System.Runtime.InteropServices;

namespace IDRSNET
{
    /// <summary>
    /// Wraps the native output parameters that a document output's Save takes.
    /// </summary>
    internal class WGOutputParams : WrapperGlue
    {
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr COutputParams_Create(ref idrs_exception pargException);

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void COutputParams_Destroy(IntPtr argCOutputParams, ref idrs_exception pargException);

        internal WGOutputParams()
        {
            SetDllImportResolver();
        }

        internal void Create()
        {
            idrs_exception ex = new idrs_exception();
            // Ownership is reset before the call, so a failed Create leaves nothing that Destroy
            // would free.
            m_isClassPointerFromCreate = false;
            m_classPointer = COutputParams_Create(ref ex);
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
            COutputParams_Destroy(m_classPointer, ref ex);
            if (ex.ErrorCode > 0)
            {
                throw new CIDRSException(ex);
            }
            m_classPointer = IntPtr.Zero;
        }

        internal IntPtr GetPointer()
        {
            return m_classPointer;
        }
    }
}
