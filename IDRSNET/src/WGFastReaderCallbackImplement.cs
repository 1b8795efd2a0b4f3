/*
 * Presents an existing native fast reader callback object as a managed IFastReaderCallback, so
 * managed code can call it like any other callback. Each method forwards its arguments unchanged
 * to a WGFastReaderCallback that holds the handle. The handle is wrapped with ownership set to
 * false, so Dispose and the finalizer drop the wrapper without releasing the native object.
 */
using System;

/// <summary>
/// IDRS .NET Framework
/// </summary>
namespace IDRSNET
{
  /// <summary>
  /// WGFastReaderCallbackImplement
  /// </summary>
  internal class WGFastReaderCallbackImplement : IFastReaderCallback, IDisposable
  {
    private WGFastReaderCallback m_wgInstance;
    private bool m_disposedValue = false;

    public WGFastReaderCallbackImplement(IntPtr ptr)
    {
      m_wgInstance = new WGFastReaderCallback(ptr, false);
    }

    ~WGFastReaderCallbackImplement()
    {
      // m_disposedValue lets only the first of Dispose and the finalizer run this block. After it,
      // m_wgInstance is null, so the forwarding methods must not be called.
      if(!m_disposedValue)
      {
        m_wgInstance.Destroy();
        m_wgInstance = null;
        m_disposedValue = true;
      }
    }

    public void Dispose()
    {
      if(!m_disposedValue)
      {
        m_wgInstance.Destroy();
        m_wgInstance = null;
        m_disposedValue = true;
      }
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// These methods are virtual so a subclass can override single events; the base versions
    /// forward to the native object.
    /// </summary>
    public virtual bool OnNextBlackAndWhiteImage(ref UInt32 uiWidth, ref UInt32 uiHeight, ref UInt32 uiResolution, out Byte[] pbPixels)
    {
      return m_wgInstance.OnNextBlackAndWhiteImage(ref uiWidth, ref uiHeight, ref uiResolution, out pbPixels);
    }

    public virtual void OnStartLine(CIDRSRect rcLinePosition)
    {
      m_wgInstance.OnStartLine(rcLinePosition);
    }

    public virtual void OnEndLine()
    {
      m_wgInstance.OnEndLine();
    }

    public virtual void OnStartWord(CIDRSRect rcWordPosition)
    {
      m_wgInstance.OnStartWord(rcWordPosition);
    }

    public virtual void OnEndWord()
    {
      m_wgInstance.OnEndWord();
    }

    public virtual void OnReadTextElement(string wstrValue, uint uiStatus, CIDRSRect rcPosition, uint ui32Attributes)
    {
      m_wgInstance.OnReadTextElement(wstrValue, uiStatus, rcPosition, ui32Attributes);
    }

    public virtual void OnReadAlternativeTextElement(string wstrValue, uint uiStatus)
    {
      m_wgInstance.OnReadAlternativeTextElement(wstrValue, uiStatus);
    }

    public virtual void OnReadBarcode(string wstrValue, uint uiStatus, uint uiType, CIDRSRect rcPosition)
    {
      m_wgInstance.OnReadBarcode(wstrValue, uiStatus, uiType, rcPosition);
    }
  }
}
