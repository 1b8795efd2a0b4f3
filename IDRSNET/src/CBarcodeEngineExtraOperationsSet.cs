using System;

namespace IDRSNET
{
    //! \class CBarcodeEngineExtraOperationsSet
    /*!
    \brief A set of extra operations made on a barcode engine.
    */
    public class CBarcodeEngineExtraOperationsSet : IDisposable
    {
        private WGBarcodeExtraOperationsSet m_wgInstance;
        private bool m_disposedValue;

        /// <summary>
        /// When isFromCreate is false, the native object is borrowed and is not freed on Dispose.
        /// </summary>
        internal CBarcodeEngineExtraOperationsSet(IntPtr ptr,bool isFromCreate=false)
        {
            m_wgInstance = new WGBarcodeExtraOperationsSet(ptr,isFromCreate);
        }

        /*!
        \brief Creates an empty set of extra operations.
        \sa CBarcodeEngineExtraOperationsSet::~CBarcodeEngineExtraOperationsSet
        */
        public CBarcodeEngineExtraOperationsSet()
        {
            // KeepAlive holds this object alive until Create returns, so finalization cannot race
            // the native creation.
            try{
            m_wgInstance = new WGBarcodeExtraOperationsSet();
            m_wgInstance.Create();
            }
            finally
            {
            GC.KeepAlive(this);
            }}

        /// <summary>
        /// The finalizer frees the native object only if Dispose has not already done so.
        /// </summary>
        ~CBarcodeEngineExtraOperationsSet()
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
        \sa CBarcodeEngineExtraOperationsSet::~CBarcodeEngineExtraOperationsSet
        */
        public virtual void Dispose()
        {
            // Dispose and the finalizer share m_disposedValue, so Destroy is reached only once,
            // whichever of them runs first.
            if(!m_disposedValue)
            {
                m_wgInstance.Destroy();
                m_wgInstance = null;
                m_disposedValue = true;
            }
            // Finalization is suppressed on every call, which also covers an object that was
            // already disposed.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// m_wgInstance is null once disposed, so this throws after Dispose.
        /// </summary>
        internal virtual IntPtr GetPointer()
        {
            return m_wgInstance.GetPointer();
        }
    }
}
