using System;
using System.IO;

using size_t = System.UIntPtr;

namespace IDRSNET {
  /// <summary>
  /// Bridges a managed IProgressPageAnalysis to the native engine by handing it delegates bound to
  /// this object.
  /// </summary>
  internal class WGProgressPageAnalysisHelper {
    private WGProgressPageAnalysis m_wgProgressPageAnalysis;
    private IProgressPageAnalysis m_objUserProgressPageAnalysis;

    internal WGProgressPageAnalysisHelper(IProgressPageAnalysis argProgressPageAnalysis) {
      m_wgProgressPageAnalysis = new WGProgressPageAnalysis();
      // The delegates are stored in fields so they stay alive as long as this helper does.
      // Otherwise the engine could call through a collected delegate.
      m_ptrOnPercentageUpdateFn = new WGProgressPageAnalysis.PtrOnPercentageUpdateFn(OnPercentageUpdate);
      m_ptrGetAbortFlagFn = new WGProgressPageAnalysis.PtrGetAbortFlagFn(GetAbortFlag);
      m_wgProgressPageAnalysis.Create(m_ptrOnPercentageUpdateFn, m_ptrGetAbortFlagFn);
      // The user object is assigned after Create. A callback fired before this line would see
      // null.
      m_objUserProgressPageAnalysis = argProgressPageAnalysis;
    }

    /// <summary>
    /// The finalizer frees the native object if Destroy was never called.
    /// </summary>
    ~WGProgressPageAnalysisHelper() {
      Destroy();
    }

    private WGProgressPageAnalysis.PtrOnPercentageUpdateFn m_ptrOnPercentageUpdateFn;

    private WGProgressPageAnalysis.PtrGetAbortFlagFn m_ptrGetAbortFlagFn;

    internal void Destroy() {
      m_wgProgressPageAnalysis.Destroy();
    }

    internal IntPtr GetPointer() {
      return m_wgProgressPageAnalysis.GetPointer();
    }

    /// <summary>
    /// A null user object is tolerated here, and the update is dropped.
    /// </summary>
    internal void OnPercentageUpdate(uint uiPercent) {
      if (m_objUserProgressPageAnalysis != null) {
        m_objUserProgressPageAnalysis.OnPercentageUpdate(uiPercent);
      }
    }

    /// <summary>
    /// Unlike OnPercentageUpdate, this has no null check, so a null user object throws here.
    /// </summary>
    internal Int32 GetAbortFlag() {
      if (m_objUserProgressPageAnalysis.GetAbortFlag() == false) {
        return 0;
      }
      return 1;
    }
  }
}
