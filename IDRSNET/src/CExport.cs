/*
 * Wraps a native export object in a disposable managed class, and every public call forwards to
 * the WGExport held in m_wgInstance. Export writes a page, or page content with its source color
 * mode, either to a stream or to a named target. AppendMode reads or sets a flag on that same
 * native object. Each forwarding call ends with GC.KeepAlive, so the finalizer that destroys the
 * native object cannot run while a call is still in progress. Dispose and the finalizer share
 * m_disposedValue so that Destroy runs at most once.
 */
using System;

namespace IDRSNET
{
   public class CExport : IDisposable
   {
      #region Properties

      public bool AppendMode
      {
         get
         {
            try
            {
               return m_wgInstance.GetAppendMode();
            }
            finally
            {
               // KeepAlive(this) keeps the wrapper reachable until the native call returns;
               // without it the finalizer could destroy the native object in the middle of the
               // call.
               GC.KeepAlive(this);
            }
         }
         set
         {
            try
            {
               this.m_wgInstance.SetAppendMode(value);
            }
            finally
            {
               GC.KeepAlive(this);
            }
         }
      }
      #endregion

      #region Constructors

      internal CExport(IntPtr ptr, bool isFromCreate = false)
      {
         // Wraps an existing native handle instead of creating a new one; isFromCreate is passed
         // through unchanged.
         m_wgInstance = new WGExport(ptr, isFromCreate);
      }

      public CExport(IDRS_EXPORT_TYPE etExportFormat)
      {
         try
         {
            m_wgInstance = new WGExport();
            // The WGExport is built first and then given the format through Create, so the native
            // object exists before any property or Export call.
            m_wgInstance.Create(etExportFormat);
         }
         finally
         {
            GC.KeepAlive(etExportFormat);
            GC.KeepAlive(this);
         }
      }

      internal CExport()
      {
         // Unlike the public constructor, this one never calls Create.
         this.m_wgInstance = new WGExport();
      }

      #endregion

      #region Destructor

      ~CExport()
      {
         // Reached only when Dispose was not called, because Dispose suppresses finalization.
         if (!m_disposedValue)
         {
            this.m_wgInstance.Destroy();
            this.m_wgInstance = null;
            m_disposedValue = true;
         }
      }

      #endregion

      #region Methods

      public virtual void Dispose()
      {
         if (!m_disposedValue)
         {
            this.m_wgInstance.Destroy();
            // Once this is null, any later AppendMode or Export call throws
            // NullReferenceException; repeated Dispose calls stop at the flag check.
            this.m_wgInstance = null;
            m_disposedValue = true;
         }
         // The finalizer is skipped because the native object has already been destroyed here.
         GC.SuppressFinalize(this);
      }

      internal virtual IntPtr GetPointer()
      {
         return this.m_wgInstance.GetPointer();
      }

      internal virtual void SetPointer(IntPtr ptr)
      {
         this.m_wgInstance.SetPointer(ptr);
      }

      public void Export(CPage argPage, System.IO.Stream argStream)
      {
         try
         {
            m_wgInstance.Export(argPage, argStream);
         }
         finally
         {
            GC.KeepAlive(argPage);
            GC.KeepAlive(argStream);
            GC.KeepAlive(this);
         }
      }

      public void Export(CPage argPage, string strStreamName)
      {
         try
         {
            m_wgInstance.Export(argPage, strStreamName);
         }
         finally
         {
            GC.KeepAlive(argPage);
            GC.KeepAlive(strStreamName);
            GC.KeepAlive(this);
         }
      }

      public void Export(CPageContent argPageContent, CImageProperties.ColorMode evPageSourceColorMode, System.IO.Stream argStream)
      {
         try
         {
            m_wgInstance.Export(argPageContent, evPageSourceColorMode, argStream);
         }
         finally
         {
            GC.KeepAlive(argPageContent);
            GC.KeepAlive(evPageSourceColorMode);
            GC.KeepAlive(argStream);
            GC.KeepAlive(this);
         }
      }

      public void Export(CPageContent argPageContent, CImageProperties.ColorMode evPageSourceColorMode, string strStreamName)
      {
         try
         {
            m_wgInstance.Export(argPageContent, evPageSourceColorMode, strStreamName);
         }
         finally
         {
            GC.KeepAlive(argPageContent);
            GC.KeepAlive(evPageSourceColorMode);
            GC.KeepAlive(strStreamName);
            GC.KeepAlive(this);
         }
      }

      #endregion

      #region Variables

      private WGExport m_wgInstance;

      #endregion

      #region Variables

      private bool m_disposedValue;

      #endregion
   }
}
