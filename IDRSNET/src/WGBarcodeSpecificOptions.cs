/*
 * Creates, frees and hands out one native barcode specific options object. Each native call
 * reports failure through an idrs_exception filled by reference, and a CIDRSException is thrown
 * when its ErrorCode is above zero. Destroy frees a pointer only when this wrapper made it through
 * Create or was told so with isFromCreate.
 */
using System;

namespace IDRSNET
{
    /// <summary>
    /// Wraps native barcode specific options, which barcode engine parameters take.
    /// </summary>
    internal class WGBarcodeSpecificOptions : WrapperGlue
    {

    [System.Runtime.InteropServices.DllImport("idrsc16.dll", EntryPoint = "CBarcodeSpecificOptions_Create", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr CBarcodeSpecificOptions_Create(ref idrs_exception pargException);

    [System.Runtime.InteropServices.DllImport("idrsc16.dll", EntryPoint = "CBarcodeSpecificOptions_Destroy", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern void CBarcodeSpecificOptions_Destroy(IntPtr argCBarcodeSpecificOptions, ref idrs_exception pargException);
        /// <summary>
        /// Ownership is taken only when isFromCreate is true; otherwise Destroy leaves the native
        /// object alone.
        /// </summary>
        internal WGBarcodeSpecificOptions(IntPtr ptr, bool isFromCreate = false)
        {
            // The resolver is set here so that it is in place before Create or Destroy reach the
            // native library.
            WrapperGlue.SetDllImportResolver();
            this.m_classPointer = ptr;
            this.m_isClassPointerFromCreate = isFromCreate;
        }
        internal WGBarcodeSpecificOptions()
        {
            WrapperGlue.SetDllImportResolver();
        }
        internal IntPtr Create()
        {
            idrs_exception exceptionInfos = new idrs_exception();
            // Example: if the native create fills ErrorCode with 1, Create throws with the flag
            // still false, and a later Destroy returns without calling native code.
            m_isClassPointerFromCreate = false;
            m_classPointer = CBarcodeSpecificOptions_Create(ref exceptionInfos);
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
            CBarcodeSpecificOptions_Destroy(m_classPointer, ref exceptionInfos);
            if (exceptionInfos.ErrorCode > 0)
            {
                throw new CIDRSException(exceptionInfos);
            }
            // Cleared so that a second Destroy finds a zero pointer and returns.
            m_classPointer = IntPtr.Zero;
        }
        internal IntPtr GetPointer()
        {
            return m_classPointer;
        }
    }
}
