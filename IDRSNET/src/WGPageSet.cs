using System;
using System.Runtime.InteropServices;

namespace IDRSNET
{
    /// <summary>
    /// Thin P/Invoke wrapper over the native CPageSet. Each call passes a fresh idrs_exception, and
    /// any positive ErrorCode is raised as CIDRSException.
    /// </summary>
    internal class WGPageSet : WrapperGlue
    {
        /// <summary>
        /// Delegate signature for GetPageCount pointer callback
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate UInt32 PtrGetPageCountFn();

        /// <summary>
        /// Delegate signature for Seek pointer callback
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate UInt32 PtrSeekFn(Int32 iOffset, IDRS_SEEK_POSITION spSeekPosition);

        /// <summary>
        /// Delegate signature for GetNextPage pointer callback
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate IntPtr PtrGetNextPageFn();

        /// <summary>
        /// Creates a CPageSet instance
        /// </summary>
        /// <param name="ptrGetPageCountFn">A pointer to a function which gets the PageSet's page count</param>
        /// <param name="ptrSeekFn">A pointer to a function which moves a position pointer within the PageSet</param>
        /// <param name="ptrGetNextPageFn">A pointer to a function which returns the next page from the PageSet as a CDocumentOutputPage object pointer</param>
        /// <param name="pargException">A pointer to a IDRS exception object</param>
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr CPageSet_Create([MarshalAs(UnmanagedType.FunctionPtr)] PtrGetPageCountFn ptrGetPageCountFn,
                                                     [MarshalAs(UnmanagedType.FunctionPtr)] PtrSeekFn ptrSeekFn,
                                                     [MarshalAs(UnmanagedType.FunctionPtr)] PtrGetNextPageFn ptrGetNextPageFn,
                                                     ref idrs_exception pargException);

        /// <summary>
        /// Destroys a CPageSet instance
        /// </summary>
        /// <param name="argPageSet">A CPageSet object address obtained by calling Create()</param>
        /// <param name="pargException">A pointer to a IDRS exception object</param>
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CPageSet_Destroy(IntPtr argPageSet,
                                                    ref idrs_exception pargException);

        /// <summary>
        /// Gets the PageSet's page count
        /// </summary>
        /// <param name="argIPageSet">A CPageSet object address obtained by calling Create()</param>
        /// <param name="pargException">A pointer to a IDRS exception object</param>
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern UInt32 CPageSet_GetPageCount(IntPtr argIPageSet,
                                                           ref idrs_exception pargException);

        /// <summary>
        /// Moves a position pointer within the PageSet
        /// </summary>
        /// <param name="argIPageSet">A CPageSet object address obtained by calling Create()</param>
        /// <param name="iOffset">Number of pages by which to move the position pointer</param>
        /// <param name="spSeekPosition">Origin of position pointer movement</param>
        /// <param name="pargException">A pointer to a IDRS exception object</param>
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern UInt32 CPageSet_Seek(IntPtr argIPageSet,
                                                   Int32 iOffset,
                                                   IDRS_SEEK_POSITION spSeekPosition,
                                                   ref idrs_exception pargException);

        /// <summary>
        /// Returns the next page from the PageSet as a CDocumentOutputPage object
        /// </summary>
        /// <param name="argIPageSet">A CPageSet object address obtained by calling Create()</param>
        /// <param name="pargException">A pointer to a IDRS exception object</param>
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr CPageSet_GetNextPage(IntPtr argIPageSet,
                                                          ref idrs_exception pargException);

        /// <summary>
        /// Class constructor should create an empty interface pointer
        /// </summary>
        internal WGPageSet() : base()
        {
            // The resolver is set before any native call, so the first DllImport already resolves
            // through it.
            SetDllImportResolver();
        }

        /// <summary>
        /// Class constructor should create an interface pointer
        /// </summary>
        internal WGPageSet(IntPtr ptr, bool isFromCreate = false) : base()
        {
            // The pointer is adopted as given. Destroy frees it only when isFromCreate is true, so
            // borrowed pointers are never released here.
            SetDllImportResolver();
            m_classPointer = ptr;
            m_isClassPointerFromCreate = isFromCreate;
        }

        /// <summary>
        /// Creates a CPageSet instance
        /// </summary>
        /// <param name="ptrGetPageCountFn">A pointer to a function which gets the PageSet's page count</param>
        /// <param name="ptrSeekFn">A pointer to a function which moves a position pointer within the PageSet</param>
        /// <param name="ptrGetNextPageFn">A pointer to a function which returns the next page from the PageSet as a CDocumentOutputPage object pointer</param>
        internal void Create(PtrGetPageCountFn ptrGetPageCountFn, PtrSeekFn ptrSeekFn, PtrGetNextPageFn ptrGetNextPageFn)
        {
            // The ownership flag is cleared before the native call. If creation fails, a later
            // Destroy will not free whatever pointer came back.
            idrs_exception argEx = new idrs_exception();
            m_isClassPointerFromCreate = false;
            m_classPointer = CPageSet_Create(ptrGetPageCountFn, ptrSeekFn, ptrGetNextPageFn, ref argEx);
            // Only a positive ErrorCode counts as a failure. Zero and negative codes fall through
            // as success.
            if (argEx.ErrorCode > 0)
            {
                throw new CIDRSException(argEx);
            }
            // Ownership is recorded only after the error check passes, so a throw leaves this
            // wrapper not owning the pointer.
            m_isClassPointerFromCreate = true;
        }

        /// <summary>
        /// Destroys a CPageSet instance
        /// </summary>
        internal void Destroy()
        {
            // Borrowed or already released pointers are skipped, which makes repeated Destroy
            // calls a no-op.
            if ((false == m_isClassPointerFromCreate) || (m_classPointer == IntPtr.Zero))
            {
                return;
            }
            idrs_exception argEx = new idrs_exception();
            CPageSet_Destroy(m_classPointer, ref argEx);
            if (argEx.ErrorCode > 0)
            {
                throw new CIDRSException(argEx);
            }
            // The pointer is cleared only after a successful native destroy. If the destroy
            // throws, the pointer is kept, and a retry will call the native destroy again.
            m_classPointer = IntPtr.Zero;
        }

        internal IntPtr GetPointer() { return m_classPointer; }

        /// <summary>
        /// Gets the PageSet's page count
        /// </summary>
        internal UInt32 GetPageCount()
        {
            idrs_exception argEx = new idrs_exception();
            UInt32 ui32Result;
            ui32Result = CPageSet_GetPageCount(m_classPointer, ref argEx);
            if (argEx.ErrorCode > 0)
            {
                throw new CIDRSException(argEx);
            }
            return ui32Result;
        }

        /// <summary>
        /// Moves a position pointer within the PageSet
        /// </summary>
        /// <param name="iOffset">Number of pages by which to move the position pointer</param>
        /// <param name="spSeekPosition">Origin of position pointer movement</param>
        internal UInt32 Seek(Int32 iOffset, IDRS_SEEK_POSITION spSeekPosition)
        {
            idrs_exception argEx = new idrs_exception();
            UInt32 ui32Result;
            ui32Result = CPageSet_Seek(m_classPointer, iOffset, spSeekPosition, ref argEx);
            if (argEx.ErrorCode > 0)
            {
                throw new CIDRSException(argEx);
            }
            return ui32Result;
        }

        /// <summary>
        /// Returns the next page from the PageSet as a CDocumentOutputPage object
        /// </summary>
        internal CDocumentOutputPage GetNextPage()
        {
            idrs_exception argEx = new idrs_exception();
            IntPtr ptrResult;
            // The call goes through m_classPointer unchecked, so Create or the pointer constructor
            // must have run first.
            ptrResult = CPageSet_GetNextPage(m_classPointer, ref argEx);
            if (argEx.ErrorCode > 0)
            {
                throw new CIDRSException(argEx);
            }
            // The returned page is wrapped as created (true), so this wrapper takes ownership of
            // the native page. No zero check is made, so a zero pointer is wrapped as well.
            return new CDocumentOutputPage(ptrResult, true);
        }
    }
}
