/*
 * Wraps a native export object created for a chosen IDRS_EXPORT_TYPE and runs exports of a CPage,
 * or of a CPageContent with a source color mode, to a System.IO.Stream or to a named stream.
 * Stream targets go through a WGStreamHelper whose pointer is handed to native code and kept alive
 * until the call returns. Name targets choose a wide or narrow string binding of the same native
 * export at call time through IsWideCharacter. Append mode is a bool sent as 1 or 0. Destroy frees
 * only what Create made, and a positive ErrorCode becomes CIDRSException.
 */
using System;
using System.Runtime.InteropServices;

namespace IDRSNET
{
    internal class WGExport : WrapperGlue
    {
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr CExport_Create(IDRSNET.IDRS_EXPORT_TYPE etExportFormat, ref idrs_exception pargException);

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CExport_Destroy(IntPtr argCExport, ref idrs_exception pargException);

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int IsNullObject(IntPtr argCObjPtr);

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CExport_Export(IntPtr argCExport, IntPtr argPage, IntPtr argStream,
                   ref idrs_exception pargException);

        /// <summary>
        /// The _A and _W externs bind the same exported symbol and differ only in marshalling the
        /// name as an ANSI or a UTF-16 pointer; Export4 uses the same pairing below.
        /// </summary>
        [DllImport("idrsc16.dll", EntryPoint = "CExport_Export2", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CExport_Export2_A(IntPtr argCExport, IntPtr argPage, [MarshalAs(UnmanagedType.LPStr)] string strStreamName,
                   ref idrs_exception pargException);


        [DllImport("idrsc16.dll", EntryPoint = "CExport_Export2", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CExport_Export2_W(IntPtr argCExport, IntPtr argPage, [MarshalAs(UnmanagedType.LPWStr)] string strStreamName,
                   ref idrs_exception pargException);


        /// <summary>
        /// Takes page content instead of a page, plus the page source's color mode passed as its
        /// enum value.
        /// </summary>
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CExport_Export3(IntPtr argCExport, IntPtr argPageContent,
                   IDRSNET.CImageProperties.ColorMode evPageSourceColorMode, IntPtr argStream,
                   ref idrs_exception pargException);

        [DllImport("idrsc16.dll", EntryPoint = "CExport_Export4", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CExport_Export4_A(IntPtr argCExport, IntPtr argPageContent,
                   IDRSNET.CImageProperties.ColorMode evPageSourceColorMode, [MarshalAs(UnmanagedType.LPStr)] string strStreamName,
                   ref idrs_exception pargException);

        [DllImport("idrsc16.dll", EntryPoint = "CExport_Export4", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CExport_Export4_W(IntPtr argCExport, IntPtr argPageContent,
                   IDRSNET.CImageProperties.ColorMode evPageSourceColorMode, [MarshalAs(UnmanagedType.LPWStr)] string strStreamName,
                   ref idrs_exception pargException);

        /// <summary>
        /// Append is sent as an int, 1 or 0, and read back as an int.
        /// </summary>
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CExport_SetAppendMode(IntPtr argCExport, int argAppend,
                   ref idrs_exception pargException);

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int CExport_GetAppendMode(IntPtr argCExport, ref idrs_exception pargException);


        internal WGExport(IntPtr ptr, bool isFromCreate = false)
        {
            SetDllImportResolver();
            m_classPointer = ptr;
            m_isClassPointerFromCreate = isFromCreate;
        }

        internal IntPtr Create(IDRSNET.IDRS_EXPORT_TYPE etExportFormat)
        {
            idrs_exception ex = new idrs_exception();
            // The flag turns true only after the error check, so a failed create is never treated
            // as owned.
            m_isClassPointerFromCreate = false;
            m_classPointer = CExport_Create(etExportFormat, ref ex);
            if (ex.ErrorCode > 0)
            {
                throw new CIDRSException(ex);
            }
            m_isClassPointerFromCreate = true;

            return m_classPointer;
        }

        internal WGExport()
        {
            SetDllImportResolver();
        }

        internal void Destroy()
        {
            // Skips borrowed or already zeroed pointers; a successful destroy clears the pointer
            // so later calls return early.
            if ((m_isClassPointerFromCreate == false) || (m_classPointer == IntPtr.Zero)) return;
            idrs_exception ex = new idrs_exception();
            CExport_Destroy(m_classPointer, ref ex);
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

        /// <summary>
        /// Treats the new pointer as borrowed, so Destroy will not free it.
        /// </summary>
        internal void SetPointer(IntPtr ptr)
        {
            m_classPointer = ptr;
            m_isClassPointerFromCreate = false;
        }

        internal void Export(IDRSNET.CPage argPage,
                   System.IO.Stream argStream)
        {
            // The helper exposes the managed stream through a pointer that native code can use.
            // GC.KeepAlive below keeps the helper from being collected after GetPointer while
            // native code still uses that pointer.
            WGStreamHelper streamHelper = new WGStreamHelper(argStream);

            idrs_exception ex = new idrs_exception();
            CExport_Export(m_classPointer, argPage == null ? IntPtr.Zero : argPage.GetPointer(), streamHelper.GetPointer(), ref ex);
            if (ex.ErrorCode > 0)
            {
                throw new CIDRSException(ex);
            }
            GC.KeepAlive(streamHelper);

        }

        internal void Export(IDRSNET.CPage argPage,
                   string strStreamName)
        {
            idrs_exception ex = new idrs_exception();
            // IsWideCharacter picks the marshalling of the name at run time. Unlike the stream
            // overload, argPage is dereferenced directly, so a null page throws
            // NullReferenceException before any native call.
            if (IsWideCharacter())
            {
                CExport_Export2_W(m_classPointer, argPage.GetPointer(), strStreamName, ref ex);
            }
            else
            {
                CExport_Export2_A(m_classPointer, argPage.GetPointer(), strStreamName, ref ex);
            }
            if (ex.ErrorCode > 0)
            {
                throw new CIDRSException(ex);
            }
        }

        internal void Export(IDRSNET.CPageContent argPageContent,
                   IDRSNET.CImageProperties.ColorMode evPageSourceColorMode,
                   System.IO.Stream argStream)
        {
            // Uses the same stream lifetime handling as the page overload, and a null page content
            // is sent as IntPtr.Zero.
            WGStreamHelper streamHelper = new WGStreamHelper(argStream);

            idrs_exception ex = new idrs_exception();
            CExport_Export3(m_classPointer, argPageContent == null ? IntPtr.Zero : argPageContent.GetPointer(), evPageSourceColorMode, streamHelper.GetPointer(), ref ex);
            if (ex.ErrorCode > 0)
            {
                throw new CIDRSException(ex);
            }
            GC.KeepAlive(streamHelper);

        }
        internal void Export(IDRSNET.CPageContent argPageContent,
                   IDRSNET.CImageProperties.ColorMode evPageSourceColorMode,
                   string strStreamName)
        {
            idrs_exception ex = new idrs_exception();
            // As in the page-name overload, a null argPageContent throws before the native call.
            if (IsWideCharacter())
            {
                CExport_Export4_W(m_classPointer, argPageContent.GetPointer(), evPageSourceColorMode, strStreamName, ref ex);
            }
            else
            {
                CExport_Export4_A(m_classPointer, argPageContent.GetPointer(), evPageSourceColorMode, strStreamName, ref ex);
            }
            if (ex.ErrorCode > 0)
            {
                throw new CIDRSException(ex);
            }
        }

        internal void SetAppendMode(
                   Boolean argAppend)
        {
            idrs_exception ex = new idrs_exception();
            CExport_SetAppendMode(m_classPointer, argAppend ? 1 : 0, ref ex);
            if (ex.ErrorCode > 0)
            {
                throw new CIDRSException(ex);
            }
        }

        internal Boolean GetAppendMode()
        {
            idrs_exception ex = new idrs_exception();
            int Result = CExport_GetAppendMode(m_classPointer, ref ex);
            if (ex.ErrorCode > 0)
            {
                throw new CIDRSException(ex);
            }

            // Any nonzero result means append mode is on.
            if (Result != 0)
                return true;
            return false;
        }

    };
}
