using System;

namespace IDRSNET
{
    //! \class COcrContext
    /*!
    \brief The context for reading text in a language, which fast reading takes.
    */
    public class COcrContext : IDisposable
    {
        private WGOcrContext m_wgInstance;
        private bool m_disposedValue;

        /// <summary>
        /// When isFromCreate is false, the native object is borrowed and is not freed on Dispose.
        /// </summary>
        internal COcrContext(IntPtr ptr,bool isFromCreate=false)
        {
            m_wgInstance = new WGOcrContext(ptr,isFromCreate);
        }

        /*!
        \brief Creates an OCR context for a language.
        \param [in] evLanguage The language of the text to read.
        \sa COcrContext::~COcrContext
        */
        public COcrContext(IDRS_LANGUAGE evLanguage)
        {
            try{
            m_wgInstance = new WGOcrContext();
            m_wgInstance.Create(evLanguage);
            }
            finally
            {
            GC.KeepAlive(this);
            }}

        /// <summary>
        /// The finalizer frees the native object only if Dispose has not already done so.
        /// </summary>
        ~COcrContext()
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
        \sa COcrContext::~COcrContext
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
