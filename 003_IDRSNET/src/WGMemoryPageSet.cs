using System;
using System.Runtime.InteropServices;

namespace IDRSNET
{
    /// <summary>
    /// Wraps a native in-memory page collection with a read position moved by Seek and GetNextPage.
    /// </summary>
    internal class WGMemoryPageSet : IDRSNET.WrapperGlue
    {
#region DLLImports
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr CMemoryPageSet_Create(ref idrs_exception pargException);

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr CMemoryPageSet_Create2(IntPtr argPage, ref idrs_exception pargException);

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CMemoryPageSet_Destroy(IntPtr argCMemoryPageSet, ref idrs_exception pargException);

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern UInt32 CMemoryPageSet_GetPageCount(IntPtr argCMemoryPageSet, ref idrs_exception pargException);

        /// <summary>
        /// Seek takes a signed offset relative to spSeekPosition and returns an unsigned position.
        /// </summary>
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern UInt32 CMemoryPageSet_Seek(IntPtr argCMemoryPageSet, Int32 iOffset, IDRS_SEEK_POSITION spSeekPosition, ref idrs_exception pargException);

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CMemoryPageSet_Add(IntPtr argCMemoryPageSet, IntPtr argPage, ref idrs_exception pargException);

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr CMemoryPageSet_GetNextPage(IntPtr argCMemoryPageSet, ref idrs_exception pargException);
#endregion

        /// <summary>
        /// Adopts an existing native page set. Destroy frees it only when isFromCreate is true.
        /// </summary>
        internal
        WGMemoryPageSet(IntPtr ptr, bool isFromCreate = false)
        {
            SetDllImportResolver();
            m_classPointer = ptr;
            m_isClassPointerFromCreate = isFromCreate;
        }

        internal IntPtr Create()
        {
            idrs_exception exceptionWrapper = new idrs_exception();

            // Ownership is cleared first and set only after a create that returns no positive
            // error code.
            m_isClassPointerFromCreate = false;
            m_classPointer = CMemoryPageSet_Create(ref exceptionWrapper);
            if (exceptionWrapper.ErrorCode > 0) { throw new CIDRSException(exceptionWrapper); }
            m_isClassPointerFromCreate = true;

            return m_classPointer;
        }

        internal IntPtr Create(CPage argPage)
        {
            idrs_exception exceptionWrapper = new idrs_exception();

            m_isClassPointerFromCreate = false;
            // Only the page's native pointer is passed, and this wrapper takes no ownership of the
            // page. A null argPage throws before the native call.
            m_classPointer = CMemoryPageSet_Create2(argPage.GetPointer(), ref exceptionWrapper);
            if (exceptionWrapper.ErrorCode > 0) { throw new CIDRSException(exceptionWrapper); }
            m_isClassPointerFromCreate = true;

            return m_classPointer;
        }

        internal
        WGMemoryPageSet()
        {
            SetDllImportResolver();
        }

        internal void Destroy()
        {
            // Destroy skips borrowed or already freed sets, so repeat calls do nothing.
            if (!m_isClassPointerFromCreate || m_classPointer == IntPtr.Zero) { return; }

            idrs_exception exceptionWrapper = new idrs_exception();

            CMemoryPageSet_Destroy(m_classPointer, ref exceptionWrapper);
            // After a native error the pointer is kept and still marked as owned.
            if (exceptionWrapper.ErrorCode > 0) { throw new CIDRSException(exceptionWrapper); }
            m_classPointer = IntPtr.Zero;
        }

        internal IntPtr GetPointer() { return m_classPointer; }

        /// <summary>
        /// Adopting a pointer always drops ownership.
        /// </summary>
        internal void SetPointer(IntPtr ptr)
        {
            m_classPointer = ptr;
            m_isClassPointerFromCreate = false;
        }

        internal uint GetPageCount()
        {
            idrs_exception exceptionWrapper = new idrs_exception();

            UInt32 returnValue;
            returnValue = CMemoryPageSet_GetPageCount(m_classPointer, ref exceptionWrapper);
            if (exceptionWrapper.ErrorCode > 0) { throw new CIDRSException(exceptionWrapper); }

            return returnValue;
        }

        internal uint Seek(int iOffset, IDRS_SEEK_POSITION spSeekPosition)
        {
            idrs_exception exceptionWrapper = new idrs_exception();

            UInt32 returnValue;
            returnValue = CMemoryPageSet_Seek(m_classPointer, iOffset, spSeekPosition, ref exceptionWrapper);
            if (exceptionWrapper.ErrorCode > 0) { throw new CIDRSException(exceptionWrapper); }

            return returnValue;
        }

        internal void Add(CPage argPage)
        {
            idrs_exception exceptionWrapper = new idrs_exception();

            // The page is passed by pointer only, and the CPage object keeps its own lifetime.
            CMemoryPageSet_Add(m_classPointer, argPage.GetPointer(), ref exceptionWrapper);
            if (exceptionWrapper.ErrorCode > 0) { throw new CIDRSException(exceptionWrapper); }
        }

        internal CDocumentOutputPage GetNextPage()
        {
            idrs_exception exceptionWrapper = new idrs_exception();

            IntPtr returnValue;
            returnValue = CMemoryPageSet_GetNextPage(m_classPointer, ref exceptionWrapper);
            if (exceptionWrapper.ErrorCode > 0) { throw new CIDRSException(exceptionWrapper); }

            // The returned page is wrapped with ownership true even when the native pointer is
            // zero. Callers get a wrapper either way and cannot tell an end from a page by whether
            // the result is null.
            return new CDocumentOutputPage(returnValue, true);
        }

    }
}
