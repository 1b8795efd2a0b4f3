/*
 * Wraps the engine handle's native object: the constructor creates it, and Dispose or else the
 * finalizer destroys it once, guarded by m_disposedValue. Other classes reach it through
 * GetPointer.
 */
using System;

namespace IDRSNET
{
    //! \class CIDRS
    /*!
    \brief The engine handle from which images, pages and image operations are made.
    */
    public class CIDRS : IDisposable
    {
        private WGIDRS m_wgInstance;
        private bool m_disposedValue;

        /*!
        \brief Creates an engine handle.
        */
        public CIDRS()
        {
            // KeepAlive holds this object reachable until Create returns, so the finalizer cannot
            // destroy it mid-call.
            try{
            m_wgInstance = new WGIDRS();
            m_wgInstance.Create();
            }finally{GC.KeepAlive(this);}
        }

        ~CIDRS()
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
            // After Dispose m_wgInstance is null, so this throws NullReferenceException.
            return m_wgInstance.GetPointer();
        }
    }
}
