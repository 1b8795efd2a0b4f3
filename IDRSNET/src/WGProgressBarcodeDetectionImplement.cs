/*
 * Presents an existing native progress object as a managed IProgressBarcodeDetection and forwards
 * both methods to a WGProgressBarcodeDetection. Dispose or the finalizer, whichever runs first,
 * calls Destroy once.
 */
using System;


namespace IDRSNET
{
    internal class WGProgressBarcodeDetectionImplement : IProgressBarcodeDetection, IDisposable
    {
        private WGProgressBarcodeDetection m_wgInstance;
        /// <summary>
        /// With the default isFromCreate false, Destroy leaves the native object alive, since the
        /// wrapper frees only handles it owns.
        /// </summary>
        public WGProgressBarcodeDetectionImplement(IntPtr ptr, bool isFromCreate = false)
        {
            m_wgInstance = new WGProgressBarcodeDetection(ptr, isFromCreate);
        }
        ~WGProgressBarcodeDetectionImplement()
        {
            if (!m_disposedValue)
            {
                m_wgInstance.Destroy();
                m_wgInstance = null;
                m_disposedValue = true;
            }
        }
        private bool m_disposedValue = false;
        public void Dispose()
        {
            if (!m_disposedValue)
            {
                m_wgInstance.Destroy();
                m_wgInstance = null;
                m_disposedValue = true;
            }
            GC.SuppressFinalize(this);
        }
    
        public virtual void OnPercentageUpdate(uint uiPercent)
        {
             m_wgInstance.OnPercentageUpdate( uiPercent );
        }
        public virtual bool GetAbortFlag()
        {
            return m_wgInstance.GetAbortFlag(  );
        }
    }
}
