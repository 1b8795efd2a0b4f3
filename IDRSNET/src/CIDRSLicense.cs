using System;

namespace IDRSNET
{
    //! \class CIDRSLicense
    /*!
    \brief The licence of one module: its type, its software key and the keys of its extensions.
    It is handed to CIDRSSetup::SetupModule.
    */
    public class CIDRSLicense : IDisposable
    {
        private WGIDRSLicense m_wgInstance;
        private bool m_disposedValue;

        internal CIDRSLicense(IntPtr ptr, bool isFromCreate = false)
        {
            m_wgInstance = new WGIDRSLicense(ptr, isFromCreate);
        }

        /// <summary>
        /// For derived licences, which create their own native object and hand it in through
        /// SetPointer.
        /// </summary>
        internal CIDRSLicense()
        {
            m_wgInstance = new WGIDRSLicense();
        }

        public CIDRSLicense(Module evModule, IDRS_LICENSE_TYPE ltLicenseType, string strSoftwareKey)
        {
            try{
            m_wgInstance = new WGIDRSLicense();
            m_wgInstance.Create(evModule, ltLicenseType, strSoftwareKey);
            }finally{GC.KeepAlive(this);}
        }

        ~CIDRSLicense()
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
            return m_wgInstance.GetPointer();
        }

        internal virtual void SetPointer(IntPtr ptr)
        {
            m_wgInstance.SetPointer(ptr);
        }

        /*!
        \brief Enables an extension of the licence's module with the extension's software key.
        */
        public void EnableExtension(Extension evExtension, string strSoftwareKey)
        {
            try{
            m_wgInstance.EnableExtension(evExtension, strSoftwareKey);
            }finally{GC.KeepAlive(this);}
        }
    }
}
