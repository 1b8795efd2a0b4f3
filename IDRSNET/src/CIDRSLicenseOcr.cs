/*
 * Extends CIDRSLicense with an OCR-specific wrapper while keeping both layers on the same native
 * object. The public constructors pass the pointer returned by Create to base.SetPointer, and the
 * SetPointer override updates both wrappers. License type, software key and an optional resources
 * path are given at creation, and ResourcesPath can be read and changed later.
 */
using System;

namespace IDRSNET
{
   public class CIDRSLicenseOcr : CIDRSLicense, IDisposable
   {
      /// <summary>
      /// This layer's wrapper, kept separate from whatever CIDRSLicense holds for the same native
      /// pointer.
      /// </summary>
      WGIDRSLicenseOcr m_wgInstance;
      private bool       m_disposedValue;

      /// <summary>
      /// The base always receives false for isFromCreate; only this layer's wrapper gets the
      /// caller's flag.
      /// </summary>
      internal CIDRSLicenseOcr(IntPtr ptr, bool isFromCreate = false) : base(ptr, false)
      {
         m_wgInstance = new WGIDRSLicenseOcr(ptr, isFromCreate);  
      }

       /// <summary>
       /// The base is built first by its parameterless constructor and then pointed at the native
       /// object that Create returns. Without base.SetPointer the two layers would refer to
       /// different pointers.
       /// </summary>
       public CIDRSLicenseOcr()
      {
      try{
         m_wgInstance   = new WGIDRSLicenseOcr();
         IntPtr baseptr = m_wgInstance.Create();
         base.SetPointer(baseptr);
      }finally{GC.KeepAlive(this);}
      }

      public CIDRSLicenseOcr( IDRS_LICENSE_TYPE ltLicenseType, string strSoftwareKey )
      {
      try{
         m_wgInstance   = new WGIDRSLicenseOcr();
         IntPtr baseptr = m_wgInstance.Create(ltLicenseType, strSoftwareKey);
         base.SetPointer(baseptr);
      }finally{GC.KeepAlive(ltLicenseType);
      GC.KeepAlive(strSoftwareKey);
      GC.KeepAlive(this);}
      }

      public CIDRSLicenseOcr( IDRS_LICENSE_TYPE ltLicenseType, string strSoftwareKey, string strResourcesPath )
      {
      try{
         m_wgInstance   = new WGIDRSLicenseOcr();
         IntPtr baseptr = m_wgInstance.Create(ltLicenseType, strSoftwareKey, strResourcesPath);
         base.SetPointer(baseptr);
      }finally{GC.KeepAlive(ltLicenseType);
      GC.KeepAlive(strSoftwareKey);
      GC.KeepAlive(strResourcesPath);
      GC.KeepAlive(this);}
      }

   ~CIDRSLicenseOcr()
      {
      // Not throwing an exception here because we are in a destructor.
if(!m_disposedValue) {
         m_wgInstance.Destroy();
         m_wgInstance = null;
         m_disposedValue = true;
      }
      }
      
      /// <summary>
      /// Overrides the base Dispose and releases this layer's wrapper once. Repeated calls only
      /// suppress finalization again.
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

      /// <summary>
      /// Returns this layer's pointer, which SetPointer keeps equal to the base's pointer.
      /// </summary>
      internal override IntPtr GetPointer() {
         return m_wgInstance.GetPointer();
      }

      /// <summary>
      /// Sets this wrapper first and then the base, so both refer to ptr afterwards.
      /// </summary>
      internal override void SetPointer(IntPtr ptr) {
         m_wgInstance.SetPointer(ptr);
         base.SetPointer(ptr);
      }

      public string ResourcesPath
      {
         get {
            try{
            return m_wgInstance.GetResourcesPath();
               }finally{GC.KeepAlive(this);}
         }
         set {
            try{
               m_wgInstance.SetResourcesPath(value);
               }finally{GC.KeepAlive(this);}
         }
      }
   }
}
