/*
 * Implements IPageSet over a WGMemoryPageSet. Pages go in as CPage objects, Seek positions the
 * set, and GetNextPage returns pages as CDocumentOutputPage objects. The set is created either
 * empty or holding one page, and can be passed to the IPageSet overloads of CDocumentOutput.Save.
 * Dispose or the finalizer destroys the wrapper at most once.
 */
using System;

namespace IDRSNET
{
   public class CMemoryPageSet : IPageSet, IDisposable
   {
      WGMemoryPageSet m_wgInstance;
      private bool       m_disposedValue;

      internal CMemoryPageSet(IntPtr ptr, bool isFromCreate = false)
      {
         m_wgInstance = new WGMemoryPageSet(ptr, isFromCreate);
      }

       public CMemoryPageSet()
      {
      try{
         m_wgInstance   = new WGMemoryPageSet();
         m_wgInstance.Create();
      }finally{GC.KeepAlive(this);}
      }

      /// <summary>
      /// Starts the set with one page. Further pages go through Add.
      /// </summary>
      public CMemoryPageSet( CPage argPage )
      {
      try{
         m_wgInstance   = new WGMemoryPageSet();
         m_wgInstance.Create(argPage);
      }finally{GC.KeepAlive(argPage);
      GC.KeepAlive(this);}
      }

   ~CMemoryPageSet()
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

      /// <summary>
      /// Non-virtual here. It returns the wrapper's native pointer.
      /// </summary>
      internal IntPtr GetPointer() {
         return m_wgInstance.GetPointer();
      }

      internal void SetPointer(IntPtr ptr) {
         m_wgInstance.SetPointer(ptr);
      }

      public uint GetPageCount()
      {
         try{
         return m_wgInstance.GetPageCount();
      }finally{GC.KeepAlive(this);}
      }

      /// <summary>
      /// iOffset is signed, so negative offsets are accepted and passed on together with the seek
      /// origin. The uint result comes from the wrapper.
      /// </summary>
      public uint Seek(int iOffset, IDRS_SEEK_POSITION spSeekPosition)
      {
         try{
         return m_wgInstance.Seek(iOffset, spSeekPosition);
      }finally{GC.KeepAlive(iOffset);
      GC.KeepAlive(spSeekPosition);
      GC.KeepAlive(this);}
      }

      /// <summary>
      /// argPage is kept alive until the wrapper's Add returns.
      /// </summary>
      public void Add(CPage argPage)
      {
         try{
         m_wgInstance.Add(argPage);
      }finally{GC.KeepAlive(argPage);
         GC.KeepAlive(this);}
      }

      /// <summary>
      /// Returns the wrapper's CDocumentOutputPage, which is an IDisposable that the caller
      /// receives.
      /// </summary>
      public CDocumentOutputPage GetNextPage()
      {
         try{
         return m_wgInstance.GetNextPage();
      }finally{GC.KeepAlive(this);}
      }
   }
}
