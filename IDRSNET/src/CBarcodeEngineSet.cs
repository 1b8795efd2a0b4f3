using System;

namespace IDRSNET
{
    //! \class CBarcodeEngineSet
    /*!
    \brief A set of barcode engines, each one given by its identifier.
    */
    public class CBarcodeEngineSet : IDisposable
    {
        /// <summary>
        /// There is no public constructor, so instances are made only by wrapping a native pointer
        /// through the internal constructor.
        /// </summary>
        private WGBarcodeEngineSet m_wgInstance;
        private bool m_disposedValue;

        /// <summary>
        /// When isFromCreate is false, the native object is borrowed and is not freed on Dispose.
        /// </summary>
        internal CBarcodeEngineSet(IntPtr ptr,bool isFromCreate=false)
        {
            m_wgInstance = new WGBarcodeEngineSet(ptr,isFromCreate);
        }

        /// <summary>
        /// The finalizer frees the native object only if Dispose has not already done so.
        /// </summary>
        ~CBarcodeEngineSet()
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
        \sa CBarcodeEngineSet::~CBarcodeEngineSet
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

        /*!
        \brief Gets the count of engines in this set.
        \return The count of engines.
        */
        public uint GetCount()
        {
            // KeepAlive stops the finalizer from destroying the native set while GetCount runs.
            try{
            return m_wgInstance.GetCount();
            }
            finally
            {
            GC.KeepAlive(this);
            }}

        /*!
        \brief Gets the engine at an index of this set.
        \param [in] uiIndex The index, from 0 to GetCount() - 1.
        \return The identifier of the engine, as provided in IDRS_BARCODE_ENGINE.
        */
        public uint GetAt(uint uiIndex)
        {
            // uiIndex must be in 0 to GetCount() - 1; for a set of 3 engines that is 0, 1 or 2.
            try{
            return m_wgInstance.GetAt(uiIndex);
            }
            finally
            {
            GC.KeepAlive(uiIndex );
            // Keeping this object alive is what holds the native set during GetAt.
            GC.KeepAlive(this);
            }}
    }
}
