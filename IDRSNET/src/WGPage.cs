/*
 * Manages a native page built from an engine handle and an image. Create passes both pointers to
 * the engine, Destroy frees the page only if Create made it, and GetPointer hands the raw pointer
 * to other glue calls.
 */
using System;
using System.Runtime.InteropServices;

namespace IDRSNET
{
    /// <summary>
    /// Wraps one native page. Destroy frees it only when Create made it; the page's image is not
    /// freed with it.
    /// </summary>
    internal class WGPage : WrapperGlue
    {
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr CPage_Create(IntPtr argIDRS, IntPtr argImage, ref idrs_exception pargException);

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CPage_Destroy(IntPtr argCPage, ref idrs_exception pargException);

        internal WGPage()
        {
            SetDllImportResolver();
        }

        internal IntPtr Create(CIDRS argIDRS, CImage argImage)
        {
            idrs_exception ex = new idrs_exception();
            m_isClassPointerFromCreate = false;
            // A null CIDRS or CImage is passed as a zero pointer. Any error the engine reports for
            // it comes back as a CIDRSException, and the page is then not marked as owned.
            m_classPointer = CPage_Create(argIDRS == null ? IntPtr.Zero : argIDRS.GetPointer(), argImage == null ? IntPtr.Zero : argImage.GetPointer(), ref ex);
            if (ex.ErrorCode > 0) { throw new CIDRSException(ex); }
            m_isClassPointerFromCreate = true;
            return m_classPointer;
        }

        internal void Destroy()
        {
            if (!m_isClassPointerFromCreate || m_classPointer == IntPtr.Zero) { return; }
            idrs_exception ex = new idrs_exception();
            CPage_Destroy(m_classPointer, ref ex);
            if (ex.ErrorCode > 0) { throw new CIDRSException(ex); }
            m_classPointer = IntPtr.Zero;
        }

        internal IntPtr GetPointer() { return m_classPointer; }
    }
}
