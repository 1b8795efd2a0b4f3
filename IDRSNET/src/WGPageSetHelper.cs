using System;

namespace IDRSNET
{
    /// <summary>
    /// Bridges a managed IPageSet to the native CPageSet by handing the engine callbacks that
    /// forward to the user's object.
    /// </summary>
    internal class WGPageSetHelper
    {
        CDocumentOutputPage m_currentCDocumentOutputPage;
        WGPageSet m_wgPageSet;
        IPageSet m_objUserPageSet;
        /// <summary>
        /// The delegates are kept in fields so they live as long as this helper. The native side
        /// keeps only function pointers, and a delegate collected by the GC would leave those
        /// pointers dangling.
        /// </summary>
        WGPageSet.PtrGetPageCountFn m_ptrGetPageCountFn;
        WGPageSet.PtrSeekFn m_ptrSeekFn;
        WGPageSet.PtrGetNextPageFn m_ptrGetNextPageFn;

        /// <summary>
        /// Constructor which creates a new WGPageSetHelper object with argPageSet 
        /// assigned to the IPageSet delegate object. 
        /// </summary>
        /// <param name="argPageSet">PageSet associated with this instance of WGPageSetHelper</param>
        internal WGPageSetHelper(IPageSet argPageSet)
        {
            m_wgPageSet = new WGPageSet();
            m_ptrGetPageCountFn = new WGPageSet.PtrGetPageCountFn(GetPageCount);
            m_ptrSeekFn = new WGPageSet.PtrSeekFn(Seek);
            m_ptrGetNextPageFn = new WGPageSet.PtrGetNextPageFn(GetNextPage);
            // The native object is created before m_objUserPageSet is assigned. No callback may
            // run during Create, or it would meet a null user page set.
            m_wgPageSet.Create(m_ptrGetPageCountFn, m_ptrSeekFn, m_ptrGetNextPageFn);
            m_objUserPageSet = argPageSet;
        }

        /// <summary>
        /// Destructor of WGPageSetHelper
        /// </summary>
        ~WGPageSetHelper()
        {
            // The finalizer releases the native page set if Destroy was not called explicitly.
            // Destroy is idempotent, so running both is harmless.
            Destroy();
        }

        /// <summary>
        /// Method to explicitly destroy the WGPageSetHelper object instance
        /// </summary>
        internal void Destroy()
        {
            m_wgPageSet.Destroy();
        }

        /// <summary>
        /// Returns the C pointer associated with m_wgPageSet as an IntPtr 
        /// </summary>
        internal IntPtr GetPointer()
        {
            return m_wgPageSet.GetPointer();
        }

        /// <summary>
        /// Returns a 32-bit unsigned integer that represents the page count
        /// from the m_objUserPageSet
        /// </summary>
        internal UInt32 GetPageCount()
        {
            return m_objUserPageSet.GetPageCount();
        }

        /// <summary>
        /// Tries to seek the position pointer to the specified position on 
        /// the m_objUserPageSet
        /// </summary>
        /// <param name="iOffset">Number of pages by which to move the position pointer</param>
        /// <param name="spSeekPosition">Origin of position pointer movement</param>
        internal UInt32 Seek(Int32 iOffset, IDRS_SEEK_POSITION spSeekPosition)
        {
            return m_objUserPageSet.Seek(iOffset, spSeekPosition);
        }

        /// <summary>
        /// Returns the next page from m_objUserPageSet as a CDocumentOutputPage object
        /// </summary>
        internal IntPtr GetNextPage()
        {
            // The last returned page is stored in a field so its managed wrapper stays reachable
            // while the engine uses the raw pointer. It is replaced on the next call.
            m_currentCDocumentOutputPage = m_objUserPageSet.GetNextPage();
            if (null == m_currentCDocumentOutputPage)
            {
                // A null page from the user maps to a zero pointer for the engine.
                return IntPtr.Zero;
            }
            return m_currentCDocumentOutputPage.GetPointer();
        }
    }
}
