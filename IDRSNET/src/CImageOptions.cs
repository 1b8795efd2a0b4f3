using System;

namespace IDRSNET
{
    //! \class CImageOptions
    /*!
    \brief Base of the image save options: it holds the native options object that a derived
    class creates and hands in through SetPointer.
    */
    public class CImageOptions : IDisposable
    {
        private WGImageOptions m_wgInstance;
        private bool m_disposedValue;

        internal CImageOptions(IntPtr ptr, bool isFromCreate = false)
        {
            m_wgInstance = new WGImageOptions(ptr, isFromCreate);
        }

        /// <summary>
        /// For derived options, which create their own native object and hand it in through
        /// SetPointer.
        /// </summary>
        internal CImageOptions()
        {
            m_wgInstance = new WGImageOptions();
        }

        ~CImageOptions()
        {
            if(!m_disposedValue)
            {
                m_wgInstance.Destroy();
                m_wgInstance = null;
                m_disposedValue = true;
            }
        }

        /*!
        \brief disposes of the calling object.
        */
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
            return m_wgInstance.GetPointer();
        }

        internal virtual void SetPointer(IntPtr ptr)
        {
            m_wgInstance.SetPointer(ptr);
        }
    }
}
