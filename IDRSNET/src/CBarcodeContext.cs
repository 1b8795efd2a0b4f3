using System;

namespace IDRSNET
{
    //! \class CBarcodeContext
    /*!
    \brief The context for reading barcodes, which barcode reading and the barcode engine parameters take.
    */
    public class CBarcodeContext : IDisposable
    {
        private WGBarcodeContext m_wgInstance;
        private bool m_disposedValue;

        /// <summary>
        /// When isFromCreate is false, the native object is borrowed and is not freed on Dispose.
        /// </summary>
        internal CBarcodeContext(IntPtr ptr,bool isFromCreate=false)
        {
            m_wgInstance = new WGBarcodeContext(ptr,isFromCreate);
        }

        /*!
        \brief Creates a barcode context.
        \sa CBarcodeContext::~CBarcodeContext
        */
        public CBarcodeContext()
        {
            try{
            m_wgInstance = new WGBarcodeContext();
            m_wgInstance.Create();
            }
            finally
            {
            GC.KeepAlive(this);
            }}

        /// <summary>
        /// The finalizer frees the native object only if Dispose has not already done so.
        /// </summary>
        ~CBarcodeContext()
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
        \sa CBarcodeContext::~CBarcodeContext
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
