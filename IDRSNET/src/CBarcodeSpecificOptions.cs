using System;

namespace IDRSNET
{
    //! \class CBarcodeSpecificOptions
    /*!
    \brief Barcode specific options for a barcode engine.
    */
    public class CBarcodeSpecificOptions : IDisposable
    {
        private WGBarcodeSpecificOptions m_wgInstance;
        private bool m_disposedValue;

        /// <summary>
        /// When isFromCreate is false, the native object is borrowed and is not freed on Dispose.
        /// </summary>
        internal CBarcodeSpecificOptions(IntPtr ptr,bool isFromCreate=false)
        {
            m_wgInstance = new WGBarcodeSpecificOptions(ptr,isFromCreate);
        }

        /*!
        \brief Creates barcode specific options.
        \sa CBarcodeSpecificOptions::~CBarcodeSpecificOptions
        */
        public CBarcodeSpecificOptions()
        {
            try{
            m_wgInstance = new WGBarcodeSpecificOptions();
            m_wgInstance.Create();
            }
            finally
            {
            GC.KeepAlive(this);
            }}

        /// <summary>
        /// The finalizer frees the native object only if Dispose has not already done so.
        /// </summary>
        ~CBarcodeSpecificOptions()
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
        \sa CBarcodeSpecificOptions::~CBarcodeSpecificOptions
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
    }
}
