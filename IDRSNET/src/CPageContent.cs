/*
 * Holds an empty native page content made in the constructor and frees it through Dispose or the
 * finalizer, whichever comes first; m_disposedValue keeps Destroy to one call.
 */
using System;

namespace IDRSNET
{
    //! \class CPageContent
    /*!
    \brief What was recognised on a page; a CExport writes it out.
    */
    public class CPageContent : IDisposable
    {
        private WGPageContent m_wgInstance;
        private bool m_disposedValue;

        /*!
        \brief Creates an empty page content.
        */
        public CPageContent()
        {
            try{
            m_wgInstance = new WGPageContent();
            m_wgInstance.Create();
            }finally{GC.KeepAlive(this);}
        }

        ~CPageContent()
        {
            if(!m_disposedValue)
            {
                m_wgInstance.Destroy();
                m_wgInstance = null;
                m_disposedValue = true;
            }
        }

        public virtual void Dispose()
        {
            if(!m_disposedValue)
            {
                m_wgInstance.Destroy();
                m_wgInstance = null;
                m_disposedValue = true;
            }
            GC.SuppressFinalize(this);
        }

        internal virtual IntPtr GetPointer()
        {
            // The pointer is valid only until Dispose, after which m_wgInstance is null and this
            // call throws.
            return m_wgInstance.GetPointer();
        }
    }
}
