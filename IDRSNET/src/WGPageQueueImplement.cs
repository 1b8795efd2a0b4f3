/*
 * Presents a native page queue pointer as an IPageQueue whose PopFront forwards to WGPageQueue.
 * The pointer is adopted without ownership, so Dispose and the finalizer drop the wrapper, but
 * their Destroy call returns without freeing the native queue.
 */
using System;

namespace IDRSNET
{
   internal class WGPageQueueImplement : IPageQueue, IDisposable
   {
      private bool m_disposedValue = false;
      private WGPageQueue m_wgInstance;
      public WGPageQueueImplement(IntPtr ptr)
      {
         m_wgInstance = new WGPageQueue(ptr);
      }

      ~WGPageQueueImplement()
      {
         if (!m_disposedValue)
         {
            m_wgInstance.Destroy();
            m_wgInstance = null;

            m_disposedValue = true;
         }
      }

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

      public virtual CDocumentOutputPage PopFront()
      {
         return m_wgInstance.PopFront();
      }
   }
}
