/*
 * Creates and frees the native image plugin object and hands its pointer out;
 * WGBaseImagePluginHelper pairs it with the caller's IBaseImagePlugin. Native failures come back
 * in an idrs_exception and are thrown as CIDRSException.
 */
using System;
using System.Runtime.InteropServices;

namespace IDRSNET
{
    /// <summary>
    /// The native image plugin that a document output is handed.
    /// </summary>
    internal class WGBaseImagePlugin : WrapperGlue
    {
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr CBaseImagePlugin_Create(ref idrs_exception pargException);

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CBaseImagePlugin_Destroy(IntPtr argCBaseImagePlugin, ref idrs_exception pargException);

        internal WGBaseImagePlugin()
        {
            SetDllImportResolver();
        }

        /// <summary>
        /// Create returns nothing and no constructor takes a pointer, so GetPointer after Create is
        /// the only way to reach the native object.
        /// </summary>
        internal void Create()
        {
            idrs_exception ex = new idrs_exception();
            m_isClassPointerFromCreate = false;
            m_classPointer = CBaseImagePlugin_Create(ref ex);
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
            CBaseImagePlugin_Destroy(m_classPointer, ref ex);
            if (ex.ErrorCode > 0)
            {
                throw new CIDRSException(ex);
            }
            // Zeroed after the free so that both the helper's Destroy and its finalizer can call
            // this, the second one returning early.
            m_classPointer = IntPtr.Zero;
        }

        internal IntPtr GetPointer()
        {
            return m_classPointer;
        }
    }
}
