/*
 * Creates a native licence for one module from a licence type and a software key, frees it, and
 * enables extensions on it. A licence can also be adopted from an existing pointer, through the
 * constructor or SetPointer, and in that case Destroy leaves it alone. Every native call reports
 * failure through an idrs_exception, which is turned into a thrown CIDRSException.
 */
using System;
using System.Runtime.InteropServices;

namespace IDRSNET
{
    /// <summary>
    /// Wraps one native module licence. Destroy frees it only when Create made it.
    /// </summary>
    internal class WGIDRSLicense : WrapperGlue
    {
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr CIDRSLicense_Create(Module evModule, IDRS_LICENSE_TYPE ltLicenseType, [MarshalAs(UnmanagedType.LPStr)] string strSoftwareKey, ref idrs_exception pargException);

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CIDRSLicense_Destroy(IntPtr argCIDRSLicense, ref idrs_exception pargException);

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CIDRSLicense_EnableExtension(IntPtr argCIDRSLicense, Extension evExtension, [MarshalAs(UnmanagedType.LPStr)] string strSoftwareKey, ref idrs_exception pargException);

        internal WGIDRSLicense(IntPtr ptr, bool isFromCreate = false)
        {
            SetDllImportResolver();
            m_classPointer = ptr;
            m_isClassPointerFromCreate = isFromCreate;
        }

        internal WGIDRSLicense()
        {
            SetDllImportResolver();
        }

        internal IntPtr Create(Module evModule, IDRS_LICENSE_TYPE ltLicenseType, string strSoftwareKey)
        {
            idrs_exception ex = new idrs_exception();
            m_isClassPointerFromCreate = false;
            // The key is marshalled as a narrow, null-terminated string (LPStr).
            m_classPointer = CIDRSLicense_Create(evModule, ltLicenseType, strSoftwareKey, ref ex);
            if (ex.ErrorCode > 0) { throw new CIDRSException(ex); }
            m_isClassPointerFromCreate = true;
            return m_classPointer;
        }

        internal void Destroy()
        {
            if (!m_isClassPointerFromCreate || m_classPointer == IntPtr.Zero) { return; }
            idrs_exception ex = new idrs_exception();
            CIDRSLicense_Destroy(m_classPointer, ref ex);
            if (ex.ErrorCode > 0) { throw new CIDRSException(ex); }
            m_classPointer = IntPtr.Zero;
        }

        internal IntPtr GetPointer() { return m_classPointer; }

        internal void SetPointer(IntPtr ptr)
        {
            // Adopts the pointer as borrowed: the ownership flag is cleared, so Destroy will not
            // free it.
            m_classPointer = ptr;
            m_isClassPointerFromCreate = false;
        }

        /// <summary>
        /// Acts on the pointer held at the time, so Create, the pointer constructor or SetPointer
        /// must have given one first; the key is marshalled as LPStr.
        /// </summary>
        internal void EnableExtension(Extension evExtension, string strSoftwareKey)
        {
            idrs_exception ex = new idrs_exception();
            CIDRSLicense_EnableExtension(m_classPointer, evExtension, strSoftwareKey, ref ex);
            if (ex.ErrorCode > 0) { throw new CIDRSException(ex); }
        }
    }
}
