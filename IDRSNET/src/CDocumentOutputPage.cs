/*
 * Wraps a WGDocumentOutputPage and forwards creation to it. A page is built from a CPage, from an
 * XML file path with an image file path, or from an XML file path with a CImage. The public
 * constructors keep their arguments alive through Create, and Dispose or the finalizer destroys
 * the wrapper at most once, guarded by m_disposedValue.
 */
using System;

namespace IDRSNET
{
   public class CDocumentOutputPage : IDisposable
   {
      /// <summary>
      /// Null until a constructor assigns it, and null again after Dispose or finalization.
      /// </summary>
      WGDocumentOutputPage m_wgInstance = null;
      private bool       m_disposedValue;

      internal CDocumentOutputPage(IntPtr ptr, bool isFromCreate = false)
      {
         m_wgInstance = new WGDocumentOutputPage(ptr, isFromCreate);
      }

      public CDocumentOutputPage(CPage argPage)
      {
         try
         {
            m_wgInstance = new WGDocumentOutputPage();
            m_wgInstance.Create(argPage);
         } finally {
            GC.KeepAlive(argPage);
            GC.KeepAlive(this);
         }
      }

      /// <summary>
      /// Both strings are passed to Create exactly as given; neither is checked here.
      /// </summary>
      public CDocumentOutputPage(string strXmlFilePath, string strImageFilePage) {
         try{
            m_wgInstance = new WGDocumentOutputPage();
            m_wgInstance.Create(strXmlFilePath, strImageFilePage);
      }finally{GC.KeepAlive(strXmlFilePath);
         GC.KeepAlive(strImageFilePage);
         GC.KeepAlive(this);}
      }
      
      public CDocumentOutputPage(string strXmlFilePath, CImage argImage) {
         try{
            m_wgInstance = new WGDocumentOutputPage();
            m_wgInstance.Create(strXmlFilePath, argImage);
      }finally{GC.KeepAlive(strXmlFilePath);
         GC.KeepAlive(argImage);
         GC.KeepAlive(this);}
      }

   /// <summary>
   /// Allocates the wrapper without calling Create, for internal construction only.
   /// </summary>
   internal CDocumentOutputPage()
      {
         m_wgInstance = new WGDocumentOutputPage();
      }

   ~CDocumentOutputPage()
      {
      // Not throwing an exception here because we are in a destructor.
if(!m_disposedValue) {
         m_wgInstance.Destroy();
         m_wgInstance = null;
         m_disposedValue = true;
      }
      }
      
      /// <summary>
      /// Idempotent: a second call skips Destroy but still suppresses finalization.
      /// </summary>
      public virtual void Dispose()
      {
         if(!m_disposedValue) {
            m_wgInstance.Destroy();
            m_wgInstance = null;
            m_disposedValue = true;
         }
         GC.SuppressFinalize(this);
      }

      internal virtual IntPtr GetPointer() {
         return m_wgInstance.GetPointer();
      }

      internal virtual void SetPointer(IntPtr ptr) {
         m_wgInstance.SetPointer(ptr);
      }
   }
}
