using System;
using System.Runtime.InteropServices;

namespace IDRSNET
{
    /// <summary>
    /// P/Invoke wrapper over the native CPersistentPageSet, a page set whose pages are stored as
    /// XML and image file pairs.
    /// </summary>
    internal class WGPersistentPageSet : WrapperGlue
    {
        /// <summary>
        /// Creates a CPersistentPageSet instance
        /// </summary>
        /// <param name="pargException">A pointer to a IDRS exception object</param>
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr CPersistentPageSet_Create(ref idrs_exception pargException);

        /// <summary>
        /// Destroys a CPersistentPageSet instance
        /// </summary>
        /// <param name="argCPersistentPageSet">A CPersistentPageSet object address obtained by calling Create()</param>
        /// <param name="pargException">A pointer to a IDRS exception object</param>
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CPersistentPageSet_Destroy(IntPtr argCPersistentPageSet,
                                                              ref idrs_exception pargException);

        /// <summary>
        /// Gets the PageSet's page count
        /// </summary>
        /// <param name="argCPersistentPageSet">A CPersistentPageSet object address obtained by calling Create()</param>
        /// <param name="pargException">A pointer to a IDRS exception object</param>
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern UInt32 CPersistentPageSet_GetPageCount(IntPtr argCPersistentPageSet,
                                                                     ref idrs_exception pargException);

        /// <summary>
        /// Moves a position pointer within the PageSet
        /// </summary>
        /// <param name="argCPersistentPageSet">A CPersistentPageSet object address obtained by calling Create()</param>
        /// <param name="iOffset">Number of pages by which to move the position pointer</param>
        /// <param name="spSeekPosition">Origin of position pointer movement</param>
        /// <param name="pargException">A pointer to a IDRS exception object</param>
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern UInt32 CPersistentPageSet_Seek(IntPtr argCPersistentPageSet,
                                                             Int32 iOffset,
                                                             IDRS_SEEK_POSITION spSeekPosition,
                                                             ref idrs_exception pargException);

        /// <summary>
        /// Adds a page to the PageSet
        /// </summary>
        /// <param name="argCPersistentPageSet">A CPersistentPageSet object address obtained by calling Create()</param>
        /// <param name="strXmlPath">String containing the path of the XML file holding the page's extracted data</param>
        /// <param name="strImagePath">String containing the path of the file holding the page's image</param>
        /// <param name="pargException">A pointer to a IDRS exception object</param>
        [DllImport("idrsc16.dll", EntryPoint = "CPersistentPageSet_Add", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CPersistentPageSet_Add_A(IntPtr argCPersistentPageSet,
                                                            [MarshalAs(UnmanagedType.LPStr)] string strXmlPath,
                                                            [MarshalAs(UnmanagedType.LPStr)] string strImagePath,
                                                            ref idrs_exception pargException);

        /// <summary>
        /// Adds a page to the PageSet (TCHAR Version)
        /// </summary>
        [DllImport("idrsc16.dll", EntryPoint = "CPersistentPageSet_Add", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CPersistentPageSet_Add_W(IntPtr argCPersistentPageSet,
                                                            [MarshalAs(UnmanagedType.LPWStr)] string strXmlPath,
                                                            [MarshalAs(UnmanagedType.LPWStr)] string strImagePath,
                                                            ref idrs_exception pargException);

        /// <summary>
        /// Gets file paths of a specified page in the PageSet
        /// </summary>
        /// <param name="argCPersistentPageSet">A CPersistentPageSet object address obtained by calling Create()</param>
        /// <param name="uiIndex">The index of the page in the PageSet</param>
        /// <param name="strXmlPath">A buffer address that receives the path of the XML file holding the page's extracted data</param>
        /// <param name="uiXmlPathBufferSize">size of the strXmlPath buffer</param>
        /// <param name="strImagePath">A buffer address that receives the path of the file holding the page's image</param>
        /// <param name="uiImagePathBufferSize">size of the strImagePath buffer</param>
        /// <param name="pargException">A pointer to a IDRS exception object</param>
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CPersistentPageSet_Get(IntPtr argCPersistentPageSet,
                                                          UInt32 uiIndex,
                                                          byte[] strXmlPath,
                                                          UInt32 uiXmlPathBufferSize,
                                                          byte[] strImagePath,
                                                          UInt32 uiImagePathBufferSize,
                                                          ref idrs_exception pargException);

        /// <summary>
        /// Returns the next page from the PageSet as a CDocumentOutputPage object
        /// </summary>
        /// <param name="argCPersistentPageSet">A CPersistentPageSet object address obtained by calling Create()</param>
        /// <param name="pargException">A pointer to a IDRS exception object</param>
        [DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr CPersistentPageSet_GetNextPage(IntPtr argCPersistentPageSet,
                                                                    ref idrs_exception pargException);

        /// <summary>
        /// Class constructor should create an interface pointer
        /// </summary>
        internal WGPersistentPageSet(IntPtr ptr, bool isFromCreate = false) : base()
        {
            // The pointer is adopted as given. Destroy frees it only when isFromCreate is true.
            SetDllImportResolver();
            m_classPointer = ptr;
            m_isClassPointerFromCreate = isFromCreate;
        }

        /// <summary>
        /// Creates a CPersistentPageSet instance
        /// </summary>
        internal IntPtr Create()
        {
            idrs_exception argEx = new idrs_exception();
            // The ownership flag is cleared before the native call and set only after success, so
            // a failed create leaves nothing marked for release.
            m_isClassPointerFromCreate = false;
            m_classPointer = CPersistentPageSet_Create(ref argEx);
            if (argEx.ErrorCode > 0)
            {
                throw new CIDRSException(argEx);
            }
            m_isClassPointerFromCreate = true;
            return m_classPointer;
        }

        /// <summary>
        /// Class constructor should create an empty interface pointer
        /// </summary>
        internal WGPersistentPageSet() : base()
        {
            SetDllImportResolver();
        }
        /// <summary>
        /// Destroys a CPersistentPageSet instance
        /// </summary>
        internal void Destroy()
        {
            // Borrowed or already released pointers are skipped, so repeated Destroy calls do
            // nothing.
            if ((false == m_isClassPointerFromCreate) || (m_classPointer == IntPtr.Zero))
            {
                return;
            }
            idrs_exception argEx = new idrs_exception();
            CPersistentPageSet_Destroy(m_classPointer, ref argEx);
            if (argEx.ErrorCode > 0)
            {
                throw new CIDRSException(argEx);
            }
            // The pointer is cleared only after a successful native destroy.
            m_classPointer = IntPtr.Zero;
        }

        /// <summary>
        /// Gets the class pointer.
        /// </summary>
        internal IntPtr GetPointer()
        {
            return m_classPointer;
        }

        /// <summary>
        /// Sets the class pointer.
        /// </summary>
        internal void SetPointer(IntPtr ptr)
        {
            // An adopted pointer is treated as borrowed. A previously owned pointer is dropped
            // without being destroyed.
            m_classPointer = ptr;
            m_isClassPointerFromCreate = false;
        }

        /// <summary>
        /// Gets the PageSet's page count
        /// </summary>
        internal UInt32 GetPageCount()
        {
            idrs_exception argEx = new idrs_exception();
            UInt32 ui32Result;
            ui32Result = CPersistentPageSet_GetPageCount(m_classPointer, ref argEx);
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
            ui32Result = CPersistentPageSet_Seek(m_classPointer, iOffset, spSeekPosition, ref argEx);
            if (argEx.ErrorCode > 0)
            {
                throw new CIDRSException(argEx);
            }
            return ui32Result;
        }

        /// <summary>
        /// Adds a page to the PageSet
        /// </summary>
        /// <param name="strXmlPath">String containing the path of the XML file holding the page's extracted data</param>
        /// <param name="strImagePath">String containing the path of the file holding the page's image</param>
        internal void Add(string strXmlPath, string strImagePath)
        {
            idrs_exception argEx = new idrs_exception();
            // The string width must match what the native library expects. The wrong overload
            // would pass paths the engine cannot read.
            if (IsWideCharacter())
            {
                CPersistentPageSet_Add_W(m_classPointer, strXmlPath, strImagePath, ref argEx);
            }
            else
            {
                CPersistentPageSet_Add_A(m_classPointer, strXmlPath, strImagePath, ref argEx);
            }
            if (argEx.ErrorCode > 0)
            {
                throw new CIDRSException(argEx);
            }
        }

        /// <summary>
        /// Gets file paths of a specified page in the PageSet
        /// </summary>
        /// <param name="uiIndex">The index of the page in the PageSet</param>
        /// <param name="strXmlPath">A reference to a variable that receives the path of the XML file holding
        /// the page's extracted data that are associated with the page index</param>
        /// <param name="strImagePath">A reference to a variable that receives the path of the file holding the page's
        /// image related to the page index</param>
        internal void Get(UInt32 uiIndex, ref string strXmlPath, ref string strImagePath)
        {
            idrs_exception argEx = new idrs_exception();
            // A buffer of WG_BUF_MAX_SIZE bytes is allocated for each path.
            byte[] bArrXmlPath = new byte[WG_BUF_MAX_SIZE];
            byte[] bArrImagePath = new byte[WG_BUF_MAX_SIZE];

            // The size passed to native code is WG_BUF_MAX_SIZE, the length of both buffers, so the
            // native code cannot write past their end.
            CPersistentPageSet_Get(m_classPointer, uiIndex, bArrXmlPath, WG_BUF_MAX_SIZE, bArrImagePath, WG_BUF_MAX_SIZE, ref argEx);

            // On failure the ref strings are left untouched.
            if (argEx.ErrorCode > 0)
            {
                throw new CIDRSException(argEx);
            }
            // The buffers hold raw bytes, and GetStringFromByteBuffer turns them into the returned
            // path strings.
            strXmlPath = GetStringFromByteBuffer(bArrXmlPath);
            strImagePath = GetStringFromByteBuffer(bArrImagePath);
        }

        /// <summary>
        /// Returns the next page from the PageSet as a CDocumentOutputPage object
        /// </summary>
        internal CDocumentOutputPage GetNextPage()
        {
            idrs_exception argEx = new idrs_exception();
            IntPtr ptrResult;
            ptrResult = CPersistentPageSet_GetNextPage(m_classPointer, ref argEx);
            if (argEx.ErrorCode > 0)
            {
                throw new CIDRSException(argEx);
            }
            // The page is wrapped as owned by the returned CDocumentOutputPage. A zero pointer is
            // not filtered out.
            return new CDocumentOutputPage(ptrResult, true);
        }
    }
}
