/*
 * Static glue for engine-wide set-up: registering a module licence, asking whether a module is
 * ready, setting and reading the resources path, and unloading. There is no instance, so every
 * method calls SetDllImportResolver itself before its native call. Each native call fills an
 * idrs_exception by reference, and an ErrorCode above zero is thrown as CIDRSException.
 */
using System;
using System.Runtime.InteropServices;

namespace IDRSNET
{
    /// <summary>
    /// Glue for the engine's static set-up: module licences, readiness, resources path, unload.
    /// </summary>
    internal class WGIDRSSetup : WrapperGlue
    {
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CIDRSSetup_SetupModule(IntPtr argCIDRSLicense, ref idrs_exception pargException);

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int CIDRSSetup_IsModuleReady(Module evModule, ref idrs_exception pargException);

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CIDRSSetup_Unload(ref idrs_exception pargException);

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CIDRSSetup_SetResourcesPath([MarshalAs(UnmanagedType.LPStr)] string strResourcesPath, ref idrs_exception pargException);

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr CIDRSSetup_GetResourcesPath(ref idrs_exception pargException);

        /// <summary>
        /// Takes a raw native licence pointer, such as the one a WGIDRSLicense hands out through
        /// GetPointer, and passes it to the native set-up as it is.
        /// </summary>
        internal static void SetupModule(IntPtr argLicense)
        {
            SetDllImportResolver();
            idrs_exception ex = new idrs_exception();
            CIDRSSetup_SetupModule(argLicense, ref ex);
            if (ex.ErrorCode > 0) { throw new CIDRSException(ex); }
        }

        internal static bool IsModuleReady(Module evModule)
        {
            SetDllImportResolver();
            idrs_exception ex = new idrs_exception();
            // The native answer is an int: any nonzero value, 1 or -1 alike, gives true, and 0
            // gives false.
            int iReady = CIDRSSetup_IsModuleReady(evModule, ref ex);
            if (ex.ErrorCode > 0) { throw new CIDRSException(ex); }
            return iReady != 0;
        }

        internal static void Unload()
        {
            SetDllImportResolver();
            idrs_exception ex = new idrs_exception();
            CIDRSSetup_Unload(ref ex);
            if (ex.ErrorCode > 0) { throw new CIDRSException(ex); }
        }

        internal static void SetResourcesPath(string strResourcesPath)
        {
            SetDllImportResolver();
            idrs_exception ex = new idrs_exception();
            // The path is marshalled as a narrow, null-terminated string (LPStr).
            CIDRSSetup_SetResourcesPath(strResourcesPath, ref ex);
            if (ex.ErrorCode > 0) { throw new CIDRSException(ex); }
        }

        internal static string GetResourcesPath()
        {
            SetDllImportResolver();
            idrs_exception ex = new idrs_exception();
            IntPtr ptr = CIDRSSetup_GetResourcesPath(ref ex);
            if (ex.ErrorCode > 0) { throw new CIDRSException(ex); }
            // The native call returns a pointer to the path, which GetStringFromIntPtr turns into
            // a managed string.
            return GetStringFromIntPtr(ptr);
        }
    }
}
