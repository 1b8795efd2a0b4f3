/*
 * Owns the native output parameters object: the constructor creates it, whichever of Dispose or
 * the finalizer runs first destroys it, and other classes reach it by pointer.
 */
using System;

namespace IDRSNET
{
    //! \class COutputParams
    /*!
    \brief The settings of the document that a document output writes; CDocumentOutput.Save takes them.
    */
    public class COutputParams : IDisposable
    {
        private WGOutputParams m_wgInstance;
        private bool m_disposedValue;

        /*!
        \brief Creates output parameters.
        */
        public COutputParams()
        {
            try{
            m_wgInstance = new WGOutputParams();
            m_wgInstance.Create();
            }finally{GC.KeepAlive(this);}
        }

        ~COutputParams()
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
            // The flag turns a second Dispose call into a no-op instead of a second Destroy.
            if(!m_disposedValue)
            {
                m_wgInstance.Destroy();
                m_wgInstance = null;
                m_disposedValue = true;
            }
            // Once disposed, the finalizer has nothing left to free, so it is taken off the
            // finalization queue.
            GC.SuppressFinalize(this);
        }

        internal virtual IntPtr GetPointer()
        {
            return m_wgInstance.GetPointer();
        }
    }
}
