using System;
using System.Runtime.InteropServices;

namespace IDRSNET
{
    /// <summary>
    /// Wraps one native licence object by raw pointer. It frees that object in Destroy only when
    /// one of its own Create calls made it, or the constructor was told isFromCreate.
    /// </summary>
    internal class WGIDRSLicenseOcr : IDRSNET.WrapperGlue
    {
#region DLLImports
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr CIDRSLicenseOcr_Create(ref idrs_exception pargException);

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr CIDRSLicenseOcr_Create2(IDRS_LICENSE_TYPE ltLicenseType, [MarshalAs(UnmanagedType.LPStr)] string strSoftwareKey, ref idrs_exception pargException);

        /// <summary>
        /// Both Create3 imports bind to the same native entry point. Only the marshalling of the
        /// resources path differs: ANSI here, UTF-16 in the _W form. The software key is ANSI in
        /// both.
        /// </summary>
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "CIDRSLicenseOcr_Create3")]
        private static extern IntPtr CIDRSLicenseOcr_Create3_A(IDRS_LICENSE_TYPE ltLicenseType, [MarshalAs(UnmanagedType.LPStr)] string strSoftwareKey, [MarshalAs(UnmanagedType.LPStr)] string strResourcesPath, ref idrs_exception pargException);
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "CIDRSLicenseOcr_Create3")]
        private static extern IntPtr CIDRSLicenseOcr_Create3_W(IDRS_LICENSE_TYPE ltLicenseType, [MarshalAs(UnmanagedType.LPStr)] string strSoftwareKey, [MarshalAs(UnmanagedType.LPWStr)] string strResourcesPath, ref idrs_exception pargException);

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CIDRSLicenseOcr_Destroy(IntPtr argCIDRSLicenseOcr, ref idrs_exception pargException);

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "CIDRSLicenseOcr_SetResourcesPath")]
        private static extern void CIDRSLicenseOcr_SetResourcesPath_A(IntPtr argCIDRSLicenseOcr, [MarshalAs(UnmanagedType.LPStr)] string strResourcesPath, ref idrs_exception pargException);
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "CIDRSLicenseOcr_SetResourcesPath")]
        private static extern void CIDRSLicenseOcr_SetResourcesPath_W(IntPtr argCIDRSLicenseOcr, [MarshalAs(UnmanagedType.LPWStr)] string strResourcesPath, ref idrs_exception pargException);

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr CIDRSLicenseOcr_GetResourcesPath(IntPtr argCIDRSLicenseOcr, ref idrs_exception pargException);
#endregion

        /// <summary>
        /// Adopts an existing native pointer. Ownership defaults to false, so Destroy leaves a
        /// borrowed object alone unless the caller passes true.
        /// </summary>
        internal
        WGIDRSLicenseOcr(IntPtr ptr, bool isFromCreate = false)
        {
            SetDllImportResolver();
            m_classPointer = ptr;
            m_isClassPointerFromCreate = isFromCreate;
        }

        internal IntPtr Create()
        {
            idrs_exception exceptionWrapper = new idrs_exception();

            // Ownership is cleared before the native call. If it throws, Destroy then will not
            // free a pointer this wrapper did not get.
            m_isClassPointerFromCreate = false;
            m_classPointer = CIDRSLicenseOcr_Create(ref exceptionWrapper);
            // Only a positive error code counts as a failure. Zero or negative codes pass and the
            // returned pointer is kept.
            if (exceptionWrapper.ErrorCode > 0) { throw new CIDRSException(exceptionWrapper); }
            // Ownership is set only after the error check, so a failed create never marks the
            // pointer as owned.
            m_isClassPointerFromCreate = true;

            return m_classPointer;
        }

        internal IntPtr Create(IDRS_LICENSE_TYPE ltLicenseType, string strSoftwareKey)
        {
            idrs_exception exceptionWrapper = new idrs_exception();

            m_isClassPointerFromCreate = false;
            m_classPointer = CIDRSLicenseOcr_Create2(ltLicenseType, strSoftwareKey, ref exceptionWrapper);
            if (exceptionWrapper.ErrorCode > 0) { throw new CIDRSException(exceptionWrapper); }
            m_isClassPointerFromCreate = true;

            return m_classPointer;
        }

        internal IntPtr Create(IDRS_LICENSE_TYPE ltLicenseType, string strSoftwareKey, string strResourcesPath)
        {
            idrs_exception exceptionWrapper = new idrs_exception();

            m_isClassPointerFromCreate = false;
            // IsWideCharacter picks which import marshals the path. A path outside the ANSI code
            // page only round-trips through the _W form.
            if (IsWideCharacter())
            {
                m_classPointer = CIDRSLicenseOcr_Create3_W(ltLicenseType, strSoftwareKey, strResourcesPath, ref exceptionWrapper);
            }
            else
            {
                m_classPointer = CIDRSLicenseOcr_Create3_A(ltLicenseType, strSoftwareKey, strResourcesPath, ref exceptionWrapper);
            }
            if (exceptionWrapper.ErrorCode > 0) { throw new CIDRSException(exceptionWrapper); }
            m_isClassPointerFromCreate = true;

            return m_classPointer;
        }

        internal
        WGIDRSLicenseOcr()
        {
            SetDllImportResolver();
        }

        internal void Destroy()
        {
            // Borrowed or already freed pointers are skipped, so calling Destroy twice does
            // nothing the second time.
            if (!m_isClassPointerFromCreate || m_classPointer == IntPtr.Zero) { return; }

            idrs_exception exceptionWrapper = new idrs_exception();

            CIDRSLicenseOcr_Destroy(m_classPointer, ref exceptionWrapper);
            // If native destroy reports an error, the throw comes before the pointer is cleared.
            // The wrapper still holds the old pointer and stays marked as owned.
            if (exceptionWrapper.ErrorCode > 0) { throw new CIDRSException(exceptionWrapper); }
            m_classPointer = IntPtr.Zero;
        }

        internal IntPtr GetPointer() { return m_classPointer; }

        /// <summary>
        /// Swapping in a pointer always drops ownership. Any object this wrapper created earlier is
        /// no longer freed by Destroy.
        /// </summary>
        internal void SetPointer(IntPtr ptr)
        {
            m_classPointer = ptr;
            m_isClassPointerFromCreate = false;
        }

        internal void SetResourcesPath(string strResourcesPath)
        {
            idrs_exception exceptionWrapper = new idrs_exception();

            if (IsWideCharacter())
            {
                CIDRSLicenseOcr_SetResourcesPath_W(m_classPointer, strResourcesPath, ref exceptionWrapper);
            }
            else
            {
                CIDRSLicenseOcr_SetResourcesPath_A(m_classPointer, strResourcesPath, ref exceptionWrapper);
            }
            if (exceptionWrapper.ErrorCode > 0) { throw new CIDRSException(exceptionWrapper); }
        }

        internal string GetResourcesPath()
        {
            idrs_exception exceptionWrapper = new idrs_exception();

            IntPtr returnValue;
            returnValue = CIDRSLicenseOcr_GetResourcesPath(m_classPointer, ref exceptionWrapper);
            if (exceptionWrapper.ErrorCode > 0) { throw new CIDRSException(exceptionWrapper); }

            // The native call returns a string pointer, and this converts it to a managed string.
            // The wrapper does not free that pointer.
            return IDRSNET.WrapperGlue.GetStringFromIntPtr(returnValue);
        }
    }
}
