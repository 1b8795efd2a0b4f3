using System;

namespace IDRSNET
{
    //! \class CAttachment
    /*!
    \brief An attachment: a file embedded in an output document. It is added to a CAttachmentsList.
    */
    public class CAttachment : IDisposable
    {
        private WGAttachment m_wgInstance;
        private bool m_disposedValue;

        internal CAttachment(IntPtr ptr, bool isFromCreate = false)
        {
            m_wgInstance = new WGAttachment(ptr, isFromCreate);
        }

        /*!
        \brief Makes an attachment of a file.
        \param [in] strFilePath The path of the file to attach.
        */
        public CAttachment(string strFilePath)
        {
            // KeepAlive holds this object reachable until Create returns, so the finalizer cannot
            // Destroy the native instance in the middle of the call.
            try{
            m_wgInstance = new WGAttachment();
            m_wgInstance.Create(strFilePath);
            }finally{GC.KeepAlive(this);}
        }

        /// <summary>
        /// Runs only when Dispose was never called, because Dispose suppresses finalization.
        /// </summary>
        ~CAttachment()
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

        /// <summary>
        /// After Dispose m_wgInstance is null, so this call then throws NullReferenceException.
        /// </summary>
        internal virtual IntPtr GetPointer()
        {
            return m_wgInstance.GetPointer();
        }

        /*!
        \brief The path of the attached file.
        */
        public string FilePath
        {
            get{
            // KeepAlive again stops finalization while GetFilePath runs.
            try{
            return m_wgInstance.GetFilePath();
            }finally{GC.KeepAlive(this);}
            }
        }
    }
}
