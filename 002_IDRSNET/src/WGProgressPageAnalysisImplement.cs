using System;

namespace IDRSNET {
  /// <summary>
  /// Exposes a native progress object, created elsewhere, as an IProgressPageAnalysis.
  /// </summary>
  internal class WGProgressPageAnalysisImplement : IProgressPageAnalysis, IDisposable {
    public WGProgressPageAnalysisImplement(IntPtr ptr, bool isFromCreate = false) {
      m_wgInstance = new WGProgressPageAnalysis(ptr, isFromCreate);
    }

    /// <summary>
    /// Frees the native object here only if Dispose has not already done it.
    /// </summary>
    ~WGProgressPageAnalysisImplement() {
      if (!m_disposedValue) {
        m_wgInstance.Destroy();
        m_wgInstance = null;
        m_disposedValue = true;
      }
    }

    /// <summary>
    /// Disposing twice is harmless. After dispose, calls that reach m_wgInstance throw because it
    /// is null.
    /// </summary>
    public void Dispose() {
      if (!m_disposedValue) {
        m_wgInstance.Destroy();
        m_wgInstance = null;
        m_disposedValue = true;
      }
      GC.SuppressFinalize(this);
    }
    public virtual void OnPercentageUpdate(uint uiPercent) {
      m_wgInstance.OnPercentageUpdate(uiPercent);
    }

    public virtual Boolean GetAbortFlag() {
      return m_wgInstance.GetAbortFlag();
    }

    private WGProgressPageAnalysis m_wgInstance;

    private bool m_disposedValue;
  }
}
