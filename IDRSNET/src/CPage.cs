using System;

namespace IDRSNET
{
    //! \class CPage
    /*!
    \brief A page made from an image; the operations on the page work on that image.
    */
    public class CPage : IDisposable
    {
        private WGPage m_wgInstance;
        private bool m_disposedValue;
        // The native page works on the image's native object, so the image lives as long as the page.
        private CImage m_objImage;

        /*!
        \brief Creates a page on an image; the page works on the image itself, not on a copy.
        */
        public CPage(CIDRS argIDRS, CImage argImage)
        {
            try{
            m_wgInstance = new WGPage();
            m_wgInstance.Create(argIDRS, argImage);
            // The image is stored only after Create succeeds, so a failed Create keeps no image
            // reference.
            m_objImage = argImage;
            }finally{GC.KeepAlive(argIDRS);GC.KeepAlive(argImage);GC.KeepAlive(this);}
        }

        ~CPage()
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
                // The image reference is dropped only after the native page is destroyed, because
                // the page uses the image's native object.
                m_objImage = null;
                m_disposedValue = true;
            }
            // Runs even on repeat calls, so a second Dispose has no effect.
            GC.SuppressFinalize(this);
        }

        internal virtual IntPtr GetPointer()
        {
            return m_wgInstance.GetPointer();
        }
    }
}
