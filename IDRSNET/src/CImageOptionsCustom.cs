/*
 * Extends CImageOptions with a custom file extension and a uint of custom data, both stored in a
 * WGImageOptionsCustom wrapper. The public constructors pass the pointer returned by Create to
 * base.SetPointer, so the base and derived layers share one native object, and the SetPointer
 * override updates both. Dispose or the finalizer releases this layer's wrapper at most once.
 */
using System;

namespace IDRSNET
{
   public class CImageOptionsCustom : CImageOptions, IDisposable
   {
      WGImageOptionsCustom m_wgInstance;
      private bool       m_disposedValue;

      /// <summary>
      /// The base receives false for isFromCreate; the caller's flag goes only to this wrapper.
      /// </summary>
      internal CImageOptionsCustom(IntPtr ptr, bool isFromCreate = false) : base(ptr, false)
      {
         m_wgInstance = new WGImageOptionsCustom(ptr, isFromCreate);  
      }

       public CImageOptionsCustom()
      {
      try{
         m_wgInstance   = new WGImageOptionsCustom();
         IntPtr baseptr = m_wgInstance.Create();
         base.SetPointer(baseptr);
      }finally{GC.KeepAlive(this);}
      }

      /// <summary>
      /// strFileExtension and uiCustomData are forwarded unchanged to Create; their format is not
      /// checked here.
      /// </summary>
      public CImageOptionsCustom( string strFileExtension, uint uiCustomData )
      {
      try{
         m_wgInstance   = new WGImageOptionsCustom();
         IntPtr baseptr = m_wgInstance.Create(strFileExtension, uiCustomData);
         base.SetPointer(baseptr);
      }finally{GC.KeepAlive(strFileExtension);
      GC.KeepAlive(uiCustomData);
      GC.KeepAlive(this);}
      }

   ~CImageOptionsCustom()
      {
      // Not throwing an exception here because we are in a destructor.
if(!m_disposedValue) {
         m_wgInstance.Destroy();
         m_wgInstance = null;
         m_disposedValue = true;
      }
      }
      
      /// <summary>
      /// Releases this layer's wrapper once. Repeated calls only suppress finalization again.
      /// </summary>
      public override void Dispose()
      {
         if(!m_disposedValue) {
            m_wgInstance.Destroy();
            m_wgInstance = null;
            m_disposedValue = true;
         }
         GC.SuppressFinalize(this);
      }

      internal override IntPtr GetPointer() {
         return m_wgInstance.GetPointer();
      }

      /// <summary>
      /// Keeps both layers on the same pointer by setting this wrapper first and then the base.
      /// </summary>
      internal override void SetPointer(IntPtr ptr) {
         m_wgInstance.SetPointer(ptr);
         base.SetPointer(ptr);
      }

      /// <summary>
      /// Read and written through the wrapper, so the value returned is whatever the native side
      /// holds.
      /// </summary>
      public string FileExtension
      {
         get {
            try{
            return m_wgInstance.GetFileExtension();
               }finally{GC.KeepAlive(this);}
         }
         set {
            try{
               m_wgInstance.SetFileExtension(value);
               }finally{GC.KeepAlive(this);}
         }
      }

      /// <summary>
      /// A uint forwarded as is in both directions, with no interpretation on this side.
      /// </summary>
      public uint CustomData
      {
         get {
            try{return m_wgInstance.GetCustomData();
               }finally{GC.KeepAlive(this);}
         }
         set {
            try{m_wgInstance.SetCustomData(value);
               }finally{GC.KeepAlive(this);}
         }
      }
   }
}
