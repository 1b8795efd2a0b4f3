using System;

namespace IDRSNET
{
    /// <summary>
    /// Presents a native page set, reached by pointer, through the managed IPageSet interface.
    /// </summary>
    internal class WGPageSetImplement : IPageSet, IDisposable
    {
        private WGPageSet m_wgInstance = null;
        private bool m_disposedValue;

        /// <summary>
        /// Constructor which creates a new WGPageSetImplement object wrapping the given WGPageSet pointer
        /// </summary>
        public WGPageSetImplement(IntPtr ptr)
        {
            // The pointer is wrapped as not created here, so Destroy in Dispose or the finalizer
            // never frees it.
            m_wgInstance = new WGPageSet(ptr);
        }

        /// <summary>
        /// Destructor of WGPageSetImplement
        /// </summary>
        ~WGPageSetImplement()
        {
            // The finalizer and Dispose share the m_disposedValue guard, so cleanup runs at most
            // once.
            if (!m_disposedValue)
            {
                m_wgInstance.Destroy();
                m_wgInstance = null;
                m_disposedValue = true;
            }
        }

        /// <summary>
        /// Interface method to explicitly destroy the WGPageSetImplement object instance
        /// </summary>
        public void Dispose()
        {
            if (!m_disposedValue)
            {
                m_wgInstance.Destroy();
                m_wgInstance = null;
                m_disposedValue = true;
            }
            // Finalization is suppressed even on a repeat Dispose call, so the finalizer never
            // runs after a Dispose.
            GC.SuppressFinalize(this);
        }

        #region IPageSet implementation methods 

        /// <summary>
        /// Gets the page count
        /// </summary>
        public virtual UInt32 GetPageCount()
        {
            // After Dispose, m_wgInstance is null, so any IPageSet call throws
            // NullReferenceException.
            return m_wgInstance.GetPageCount();
        }

        /// <summary>
        /// Move a position pointer within the PageSet
        /// </summary>
        /// <param name="iOffset">Number of pages by which to move the position pointer</param>
        /// <param name="spSeekPosition">Origin of position pointer movement</param>
        public virtual UInt32 Seek(Int32 iOffset, IDRS_SEEK_POSITION spSeekPosition)
        {
            return m_wgInstance.Seek(iOffset, spSeekPosition);
        }

        /// <summary>
        /// Returns the next page from the PageSet as a CDocumentOutputPage object
        /// </summary>
        public virtual CDocumentOutputPage GetNextPage()
        {
            return m_wgInstance.GetNextPage();
        }

        #endregion IPageSet implementation methods 
    }
}
