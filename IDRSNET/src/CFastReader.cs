/*
 * Wraps a WGFastReader whose Read runs with either a barcode context or an OCR context and takes
 * an IFastReaderCallback. The write-only AdvancedDecision property is forwarded to the same
 * wrapper as the two Read overloads. The context and callback are kept alive until Read returns,
 * and the wrapper is destroyed at most once, by Dispose or the finalizer.
 */
using System;

namespace IDRSNET
{
   public class CFastReader : IDisposable
   {
      WGFastReader m_wgInstance;
      private bool       m_disposedValue;

      internal CFastReader(IntPtr ptr, bool isFromCreate = false)
      {
         m_wgInstance = new WGFastReader(ptr, isFromCreate);
      }

       /// <summary>
       /// Public construction always calls Create and takes no arguments.
       /// </summary>
       public CFastReader()
      {
      try{
         m_wgInstance   = new WGFastReader();
         m_wgInstance.Create();
      }finally{GC.KeepAlive(this);}
      }

   ~CFastReader()
      {
      // Not throwing an exception here because we are in a destructor.
if(!m_disposedValue) {
         m_wgInstance.Destroy();
         m_wgInstance = null;
         m_disposedValue = true;
      }
      }
      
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

      /// <summary>
      /// The callback is kept reachable until Read returns, so it cannot be collected while the
      /// native read is still in progress.
      /// </summary>
      public void Read(CBarcodeContext argBarcodeContext, IFastReaderCallback argFastReaderCallback)
      {
      try{
         m_wgInstance.Read(argBarcodeContext, argFastReaderCallback);
      }finally{GC.KeepAlive(argBarcodeContext);
         GC.KeepAlive(argFastReaderCallback);
         GC.KeepAlive(this);}
      }

      /// <summary>
      /// OCR counterpart of the barcode overload, with the same keep-alive handling for the context
      /// and callback.
      /// </summary>
      public void Read(COcrContext argOCRContext, IFastReaderCallback argFastReaderCallback)
      {
      try{
         m_wgInstance.Read(argOCRContext, argFastReaderCallback);
      }finally{GC.KeepAlive(argOCRContext);
         GC.KeepAlive(argFastReaderCallback);
         GC.KeepAlive(this);}
      }

      /// <summary>
      /// Setter only; the value cannot be read back through this class.
      /// </summary>
      public CAdvancedDecision AdvancedDecision {set {
            try{
               m_wgInstance.SetAdvancedDecision(value);
               }finally{GC.KeepAlive(this);}
      }}
   }
}
