/*
 * Wraps a WGDocumentOutput instance and forwards every constructor, Save overload and property to
 * it, so the class keeps no state of its own beyond the wrapper reference and a disposed flag. A
 * document is written by constructing the object from a CIDRS, with an optional image plugin, then
 * setting the threading, memory and callback properties, then calling a Save overload. The Save
 * target is a file path, a Stream or an IStreamFactory, and the pages come from a CPage array, an
 * IPageSet or an IPageQueue. Each public member ends with GC.KeepAlive on this and on its
 * reference arguments, and Dispose or the finalizer releases the wrapper at most once.
 */
using System;

namespace IDRSNET
{
   public class CDocumentOutput : IDisposable
   {
      /// <summary>
      /// All members forward to this wrapper. Dispose and the finalizer set it to null, after which
      /// any member call throws NullReferenceException.
      /// </summary>
      WGDocumentOutput m_wgInstance;
      /// <summary>
      /// Guards Destroy so it runs at most once across Dispose and the finalizer.
      /// </summary>
      private bool       m_disposedValue;

      /// <summary>
      /// Wraps an existing native pointer without calling Create. isFromCreate is passed unchanged
      /// to the wrapper.
      /// </summary>
      internal CDocumentOutput(IntPtr ptr, bool isFromCreate = false)
      {
         m_wgInstance = new WGDocumentOutput(ptr, isFromCreate);
      }

      public CDocumentOutput(CIDRS argIDRS)
      {
      // The finally block keeps argIDRS and this reachable until Create returns, so the garbage
      // collector cannot finalize either object while the native call is still running.
      try{
         m_wgInstance   = new WGDocumentOutput();
         m_wgInstance.Create(argIDRS);
      }finally{GC.KeepAlive(argIDRS);
      GC.KeepAlive(this);}
      }

      public CDocumentOutput( CIDRS argIDRS, IBaseImagePlugin argImagePlugin )
      {
      try{
         m_wgInstance   = new WGDocumentOutput();
         // Same as the CIDRS-only constructor, except that the image plugin is also kept alive
         // through Create.
         m_wgInstance.Create(argIDRS, argImagePlugin);
      }finally{GC.KeepAlive(argIDRS);
      GC.KeepAlive(argImagePlugin);
      GC.KeepAlive(this);}
      }

   /// <summary>
   /// Creates the wrapper but calls neither Create nor SetPointer. It is for internal construction
   /// only.
   /// </summary>
   internal CDocumentOutput()
      {
         m_wgInstance   = new WGDocumentOutput();
      }

   /// <summary>
   /// Finalizer path: destroys the wrapper only if Dispose has not already done so. Dispose
   /// suppresses finalization, so normally only one of the two reaches Destroy.
   /// </summary>
   ~CDocumentOutput()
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
         // Runs even on a repeated Dispose, which is harmless, so the finalizer never runs after
         // an explicit Dispose.
         GC.SuppressFinalize(this);
      }

      /// <summary>
      /// Returns the wrapper's native pointer. After Dispose this throws, because the wrapper is
      /// null.
      /// </summary>
      internal virtual IntPtr GetPointer() {
         return m_wgInstance.GetPointer();
      }

      internal virtual void SetPointer(IntPtr ptr) {
         m_wgInstance.SetPointer(ptr);
      }

      /// <summary>
      /// Writes the given page array to a file path. Every argument is kept alive until the native
      /// save returns, so none can be finalized mid-call.
      /// </summary>
      public void Save(string strOutputFilePath, COutputParams argOutputParams, CPage[] xargPageBuffer)
      {
         try{
         m_wgInstance.Save(strOutputFilePath, argOutputParams, xargPageBuffer);
      }finally{GC.KeepAlive(strOutputFilePath);
         GC.KeepAlive(argOutputParams);
         GC.KeepAlive(xargPageBuffer);
         GC.KeepAlive(this);}
      }
      
      /// <summary>
      /// Stream target with an explicit page array. The stream stays reachable for the whole write.
      /// </summary>
      public void Save(System.IO.Stream argOutputStream, COutputParams argOutputParams, CPage[] xPageBuffer)
      {
         try{
         m_wgInstance.Save(argOutputStream, argOutputParams, xPageBuffer);
      }finally{GC.KeepAlive(argOutputStream);
         GC.KeepAlive(argOutputParams);
         GC.KeepAlive(xPageBuffer);
         GC.KeepAlive(this);}
      }
      
      /// <summary>
      /// File path target, with pages taken from an IPageSet such as CMemoryPageSet.
      /// </summary>
      public void Save(string strOutputFilePath, COutputParams argOutputParams, IPageSet argPageSet)
      {
         try{
         m_wgInstance.Save(strOutputFilePath, argOutputParams, argPageSet);
      }finally{GC.KeepAlive(strOutputFilePath);
         GC.KeepAlive(argOutputParams);
         GC.KeepAlive(argPageSet);
         GC.KeepAlive(this);}
      }
      
      public void Save(System.IO.Stream argOutputStream, COutputParams argOutputParams, IPageSet argPageSet) {
         try{
            m_wgInstance.Save(argOutputStream, argOutputParams, argPageSet);
      }finally{GC.KeepAlive(argOutputStream);
         GC.KeepAlive(argOutputParams);
         GC.KeepAlive(argPageSet);
         GC.KeepAlive(this);}
      }
      
      /// <summary>
      /// File path target, with pages taken from an IPageQueue.
      /// </summary>
      public void Save(string strOutputFilePath, COutputParams argOutputParams, IPageQueue argPageQueue) {
         try{
            m_wgInstance.Save(strOutputFilePath, argOutputParams, argPageQueue);
      }finally{GC.KeepAlive(strOutputFilePath);
         GC.KeepAlive(argOutputParams);
         GC.KeepAlive(argPageQueue);
         GC.KeepAlive(this);}
      }

      public void Save(System.IO.Stream argOutputStream, COutputParams argOutputParams, IPageQueue argPageQueue) {
         try{
            m_wgInstance.Save(argOutputStream, argOutputParams, argPageQueue);
      }finally{GC.KeepAlive(argOutputStream);
         GC.KeepAlive(argOutputParams);
         GC.KeepAlive(argPageQueue);
         GC.KeepAlive(this);}
      }

      /// <summary>
      /// Only the two IStreamFactory overloads take CDocumentSplitParameters; the file and Stream
      /// overloads have no split argument. The factory and split settings stay alive until the call
      /// returns.
      /// </summary>
      public void Save(IStreamFactory argStreamFactory, COutputParams argOutputParams, CDocumentSplitParameters argDocumentSplitParameters, IPageQueue argPageQueue)
      {
         try{
         m_wgInstance.Save(argStreamFactory, argOutputParams, argDocumentSplitParameters, argPageQueue);
      }finally{GC.KeepAlive(argStreamFactory);
         GC.KeepAlive(argOutputParams);
         GC.KeepAlive(argDocumentSplitParameters);
         GC.KeepAlive(argPageQueue);
         GC.KeepAlive(this);}
      }

      public void Save(IStreamFactory argStreamFactory, COutputParams argOutputParams, CDocumentSplitParameters argDocumentSplitParameters, IPageSet argPageSet) {
         try{
            m_wgInstance.Save(argStreamFactory, argOutputParams, argDocumentSplitParameters, argPageSet);
      }finally{GC.KeepAlive(argStreamFactory);
         GC.KeepAlive(argOutputParams);
         GC.KeepAlive(argDocumentSplitParameters);
         GC.KeepAlive(argPageSet);
         GC.KeepAlive(this);}
      }

      /// <summary>
      /// Forwards to the wrapper. It pairs with the OutputProgressCallback setter, which has no
      /// getter.
      /// </summary>
      public void ResetOutputProgressCallback()
      {
         try{
         m_wgInstance.ResetOutputProgressCallback();
      }finally{GC.KeepAlive(this);}
      }

      /// <summary>
      /// Getter only. Its setter counterpart is the separately named
      /// WorkerThreadMemoryUsageImageLoading below, so reading and writing this setting go through
      /// two different names.
      /// </summary>
      public uint WorkerThreadMemoryUsagemageLoading
      {
         get {
            try{
            return m_wgInstance.GetWorkerThreadMemoryUsagemageLoading();
               }finally{GC.KeepAlive(this);}
         }
      }

      /// <summary>
      /// Read and written straight through the wrapper. No range check is made on this side.
      /// </summary>
      public uint WorkerThreadCount
      {
         get {
            try{
            return m_wgInstance.GetWorkerThreadCount();
               }finally{GC.KeepAlive(this);}
         }
         set {
            try{
               m_wgInstance.SetWorkerThreadCount(value);
               }finally{GC.KeepAlive(this);}
         }
      }

      /// <summary>
      /// Setter only, so the provider cannot be read back from this class.
      /// </summary>
      public IFontDataProviderCallback FontDataProvider {set {
            try{
               m_wgInstance.SetFontDataProvider(value);
               }finally{GC.KeepAlive(this);}
      }}

      public IOutputProgress OutputProgressCallback {set {
            try{
               m_wgInstance.SetOutputProgressCallback(value);
               }finally{GC.KeepAlive(this);}
      }}

      /// <summary>
      /// Setter-only counterpart of the getter WorkerThreadMemoryUsagemageLoading above.
      /// </summary>
      public uint WorkerThreadMemoryUsageImageLoading {set {
            try{
               m_wgInstance.SetWorkerThreadMemoryUsageImageLoading(value);
               }finally{GC.KeepAlive(this);}
      }}

      /// <summary>
      /// A 64-bit value, unlike the 32-bit worker thread settings. It is passed through unchecked
      /// in both directions.
      /// </summary>
      public ulong DocumentMaxMemoryConsumption
      {
         get {
            try{
            return m_wgInstance.GetDocumentMaxMemoryConsumption();
               }finally{GC.KeepAlive(this);}
         }
         set {
            try{
               m_wgInstance.SetDocumentMaxMemoryConsumption(value);
               }finally{GC.KeepAlive(this);}
         }
      }

      public uint WorkerThreadMemoryUsage {
         get {
            try{
            return m_wgInstance.GetWorkerThreadMemoryUsage();
               }finally{GC.KeepAlive(this);}
         }
         set {
            try{m_wgInstance.SetWorkerThreadMemoryUsage(value);
               }finally{GC.KeepAlive(this);}
         }
      }

      /// <summary>
      /// Read-only. It reports the wrapper's last warning value.
      /// </summary>
      public IDRS_ERROR LastWarning {
         get {
            try{
            return m_wgInstance.GetLastWarning();
               }finally{GC.KeepAlive(this);}
         }
      }
   }
}
