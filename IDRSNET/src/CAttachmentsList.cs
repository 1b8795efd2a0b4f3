using System;

namespace IDRSNET
{
    //! \class CAttachmentsList
    /*!
    \brief Attachments list is used as embedded objects.
    */
    public class CAttachmentsList : IDisposable
    {
        private WGAttachmentsList m_wgInstance;
        private bool m_disposedValue;

        /// <summary>
        /// When isFromCreate is false, the native list is borrowed and is not freed on Dispose.
        /// </summary>
        internal CAttachmentsList(IntPtr ptr,bool isFromCreate=false)
        {
            m_wgInstance = new WGAttachmentsList(ptr,isFromCreate);
        }

        /*!
        \brief This is the default CAttachmentsList constructor.
        \sa CAttachmentsList::~CAttachmentsList, CAttachmentsList::Add, CAttachmentsList::GetAt, CAttachmentsList::RemoveAt, CAttachmentsList::RemoveAll, CAttachmentsList::GetCount
        */
        public CAttachmentsList()
        {
            try{
            m_wgInstance = new WGAttachmentsList();
            m_wgInstance.Create();
            }
            finally
            {
            GC.KeepAlive(this);
            }}

        /// <summary>
        /// The finalizer frees the native list only if Dispose has not already done so.
        /// </summary>
        ~CAttachmentsList()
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
        \sa CAttachmentsList::~CAttachmentsList
        */
        public virtual void Dispose()
        {
            // Repeated calls are harmless. The native list is destroyed only once.
            if(!m_disposedValue)
            {
                m_wgInstance.Destroy();
                m_wgInstance = null;
                m_disposedValue = true;
            }
            // Finalization is suppressed so the native list is not destroyed twice.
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

        /*!
        \brief Adds a new attachment to this list.
        \param [in] argAttachment The attachment to add.
        \sa CAttachmentsList
        */
        public void Add(CAttachment argAttachment)
        {
            try{
            m_wgInstance.Add(argAttachment);
            }
            finally
            {
            GC.KeepAlive(argAttachment );
            // Keeps both the attachment and this list reachable until the native add returns.
            GC.KeepAlive(this);
            }}

        /*!
        \brief Returns a reference to an attachment in this list. This reference is a copy of the attachment.
        \param [in] uiIndex The index of the attachment to retrieve.
        \return A reference to the requested attachment.
        \sa CAttachmentsList
        */
        public CAttachment GetAt(UInt32 uiIndex)
        {
            try{
            return m_wgInstance.GetAt(uiIndex);
            }
            finally
            {
            GC.KeepAlive(uiIndex );
            // Stops finalization of this list while the native lookup runs.
            GC.KeepAlive(this);
            }}

        /*!
        \brief Removes an attachment from this list.
        \param [in] uiIndex Index of the attachment to remove.
        \sa CAttachmentsList
        */
        public void RemoveAt(UInt32 uiIndex)
        {
            try{
            m_wgInstance.RemoveAt(uiIndex);
            }
            finally
            {
            GC.KeepAlive(uiIndex );
            GC.KeepAlive(this);
            }}

        /*!
        \brief  Removes all attachments from the list.
        \sa CAttachmentsList
        */
        public void RemoveAll()
        {
            try{
            m_wgInstance.RemoveAll();
            }
            finally
            {
            // Keeps this list alive until the native removal returns.
            GC.KeepAlive(this);
            }}

        /*!
        \brief Returns the attachments count.
        \return Attachments count.
        \sa CAttachmentsList
        */
        public UInt32 Count
        {
            get{
            try{
            return m_wgInstance.GetCount();
            }
            finally
            {
            // Stops finalization of this list while the native count is read.
            GC.KeepAlive(this);
            }}
        }
    }
}
