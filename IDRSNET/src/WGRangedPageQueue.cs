/*
 * Wraps a native ranged page queue behind a managed handle: Create or the pointer constructor sets
 * m_classPointer, and every other method passes that pointer to its matching native entry point
 * along with an idrs_exception that the call fills in. A positive ErrorCode becomes a thrown
 * CIDRSException. Ownership is tracked by m_isClassPointerFromCreate, so Destroy frees only a
 * queue this wrapper created, while a queue adopted by pointer is left alone. PopFront hands pages
 * out as CDocumentOutputPage wrappers, and TryAddPage feeds CPage pointers in together with a page
 * number.
 */
using System;
using System.Runtime.InteropServices;

namespace IDRSNET
{
    internal class WGRangedPageQueue : WrapperGlue
    {
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr CRangedPageQueue_Create(UInt32 uiMaxSize, ref idrs_exception pargException);

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CRangedPageQueue_Destroy(IntPtr argCRangedPageQueue, ref idrs_exception pargException);

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr CRangedPageQueue_PopFront(IntPtr argCRangedPageQueue, ref idrs_exception pargException);

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 CRangedPageQueue_TryAddPage(IntPtr argCRangedPageQueue, IntPtr argPage, UInt32 uiPageNumber, ref idrs_exception pargException);

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CRangedPageQueue_Close(IntPtr argCRangedPageQueue, ref idrs_exception pargException);

        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CRangedPageQueue_Abort(IntPtr argCRangedPageQueue, ref idrs_exception pargException);

        internal WGRangedPageQueue(IntPtr ptr, bool isFromCreate = false)
        {
            SetDllImportResolver();
            m_classPointer = ptr;
            m_isClassPointerFromCreate = isFromCreate;
        }
        internal IntPtr Create(UInt32 uiMaxSize)
        {
            idrs_exception exception = new idrs_exception();
            // The flag is cleared before the native call and set only after it succeeds, so a
            // failed create leaves nothing for Destroy to free.
            m_isClassPointerFromCreate = false;
            m_classPointer = CRangedPageQueue_Create(uiMaxSize, ref exception);
            if (exception.ErrorCode > 0)
            {
                throw new CIDRSException(exception);
            }

            m_isClassPointerFromCreate = true;
            return m_classPointer;
        }
        internal WGRangedPageQueue()
        {
            SetDllImportResolver();
        }

        internal void Destroy()
        {
            // Skips pointers adopted through the constructor or SetPointer, and skips a zeroed
            // pointer, so a second Destroy after a successful free does nothing.
            if (m_isClassPointerFromCreate == false || m_classPointer == IntPtr.Zero)
            {
                return;
            }

            idrs_exception exception = new idrs_exception();
            CRangedPageQueue_Destroy(m_classPointer, ref exception);

            if (exception.ErrorCode > 0)
            {
                throw new CIDRSException(exception);
            }
            // Cleared only after the native free reports no error; if it throws, the pointer and
            // the ownership flag stay as they were.
            m_classPointer = IntPtr.Zero;
        }
        internal IntPtr GetPointer()
        {
            return m_classPointer;
        }
        internal void SetPointer(IntPtr ptr)
        {
            m_classPointer = ptr;
            // A pointer given here is treated as not owned, so Destroy will not free it.
            m_isClassPointerFromCreate = false;
        }
        internal CDocumentOutputPage PopFront()
        {
            idrs_exception exception = new idrs_exception();
            IntPtr retVal = CRangedPageQueue_PopFront(m_classPointer, ref exception);
            if (exception.ErrorCode > 0)
            {
                throw new CIDRSException(exception);
            }

            // The returned pointer is wrapped with true as the second argument, the flag that the
            // wrapper constructors in this file use to mark a pointer as created here.
            CDocumentOutputPage obj = new CDocumentOutputPage(retVal, true);
            return obj;
        }
        internal bool TryAddPage(CPage argPage, UInt32 uiPageNumber)
        {
            idrs_exception exception = new idrs_exception();
            Int32 retVal = CRangedPageQueue_TryAddPage(m_classPointer, argPage.GetPointer(), uiPageNumber, ref exception);
            if (exception.ErrorCode > 0)
            {
                throw new CIDRSException(exception);
            }

            // The native call reports its result as an Int32, and any nonzero value counts as
            // true: 1 gives true and 0 gives false. The error code is checked first, so a native
            // error throws rather than returning false.
            if(retVal != 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        internal void Close()
        {
            idrs_exception exception = new idrs_exception();
            CRangedPageQueue_Close(m_classPointer, ref exception);
            if (exception.ErrorCode > 0)
            {
                throw new CIDRSException(exception);
            }
        }
        internal void Abort()
        {
            idrs_exception exception = new idrs_exception();
            CRangedPageQueue_Abort(m_classPointer, ref exception);
            if (exception.ErrorCode > 0)
            {
                throw new CIDRSException(exception);
            }
        }
    }
}
