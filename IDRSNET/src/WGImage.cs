/*
 * Creates and frees one native image tied to an engine handle and loads pixels into it. Destroy
 * and SetPixels act on the native image pointer that Create stores. Every native call fills an
 * idrs_exception, and an ErrorCode above zero is thrown as CIDRSException.
 */
using System;
using System.Runtime.InteropServices;

namespace IDRSNET
{
    /// <summary>
    /// Wraps one native image. Destroy frees it only when Create made it.
    /// </summary>
    internal class WGImage : WrapperGlue
    {
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr CImage_Create(IntPtr argIDRS, ref idrs_exception pargException);

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CImage_Destroy(IntPtr argCImage, ref idrs_exception pargException);

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CImage_SetPixels(IntPtr argCImage, CImageProperties.ColorMode evColorMode, uint uiWidth, uint uiHeight, uint uiResolution, byte[] pbPixels, uint uiSize, ref idrs_exception pargException);

        internal WGImage()
        {
            SetDllImportResolver();
        }

        internal IntPtr Create(CIDRS argIDRS)
        {
            idrs_exception ex = new idrs_exception();
            m_isClassPointerFromCreate = false;
            // A null CIDRS is passed on as a zero pointer rather than dereferenced; the native
            // side decides what that means.
            m_classPointer = CImage_Create(argIDRS == null ? IntPtr.Zero : argIDRS.GetPointer(), ref ex);
            if (ex.ErrorCode > 0) { throw new CIDRSException(ex); }
            m_isClassPointerFromCreate = true;
            return m_classPointer;
        }

        internal void Destroy()
        {
            if (!m_isClassPointerFromCreate || m_classPointer == IntPtr.Zero) { return; }
            idrs_exception ex = new idrs_exception();
            CImage_Destroy(m_classPointer, ref ex);
            if (ex.ErrorCode > 0) { throw new CIDRSException(ex); }
            // Cleared after a successful free so that a second Destroy returns early.
            m_classPointer = IntPtr.Zero;
        }

        internal IntPtr GetPointer() { return m_classPointer; }

        internal void SetPixels(CImageProperties.ColorMode evColorMode, uint uiWidth, uint uiHeight, uint uiResolution, byte[] pbPixels)
        {
            idrs_exception ex = new idrs_exception();
            // The byte count passed is the array's length, so an array of 4 bytes gives 4, and a
            // null array gives 0 along with the null buffer; width, height and resolution go
            // through unchecked.
            CImage_SetPixels(m_classPointer, evColorMode, uiWidth, uiHeight, uiResolution, pbPixels, pbPixels == null ? 0u : (uint)pbPixels.Length, ref ex);
            if (ex.ErrorCode > 0) { throw new CIDRSException(ex); }
        }
    }
}
