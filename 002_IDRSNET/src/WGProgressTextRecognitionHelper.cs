using System;
using System.IO;

using size_t = System.UIntPtr;

namespace IDRSNET {
  /// <summary>
  /// Bridges a managed IProgressTextRecognition to the native engine by handing it delegates bound
  /// to this object.
  /// </summary>
  internal class WGProgressTextRecognitionHelper {
    private WGProgressTextRecognition m_wgProgressTextRecognition;
    private IProgressTextRecognition m_objUserProgressTextRecognition;

    internal WGProgressTextRecognitionHelper(IProgressTextRecognition argProgressTextRecognition) {
      m_wgProgressTextRecognition = new WGProgressTextRecognition();
      // The delegates are stored in fields so they stay alive as long as this helper does.
      // Otherwise the engine could call through a collected delegate.
      m_ptrOnPercentageUpdateFn = new WGProgressTextRecognition.PtrOnPercentageUpdateFn(OnPercentageUpdate);
      m_ptrGetAbortFlagFn = new WGProgressTextRecognition.PtrGetAbortFlagFn(GetAbortFlag);
      m_wgProgressTextRecognition.Create(m_ptrOnPercentageUpdateFn, m_ptrGetAbortFlagFn);
      // The user object is assigned after Create. A callback fired before this line would see
      // null.
      m_objUserProgressTextRecognition = argProgressTextRecognition;
    }

    /// <summary>
    /// The finalizer frees the native object if Destroy was never called.
    /// </summary>
    ~WGProgressTextRecognitionHelper() {
      Destroy();
    }

    private WGProgressTextRecognition.PtrOnPercentageUpdateFn m_ptrOnPercentageUpdateFn;

    private WGProgressTextRecognition.PtrGetAbortFlagFn m_ptrGetAbortFlagFn;

    internal void Destroy() {
      m_wgProgressTextRecognition.Destroy();
    }

    internal IntPtr GetPointer() {
      return m_wgProgressTextRecognition.GetPointer();
    }

    /// <summary>
    /// A null user object is tolerated here, and the update is dropped.
    /// </summary>
    internal void OnPercentageUpdate(uint uiPercent) {
      if (m_objUserProgressTextRecognition != null) {
        m_objUserProgressTextRecognition.OnPercentageUpdate(uiPercent);
      }
    }

    /// <summary>
    /// Unlike OnPercentageUpdate, this has no null check, so a null user object throws here.
    /// </summary>
    internal Int32 GetAbortFlag() {
      if (m_objUserProgressTextRecognition.GetAbortFlag() == false) {
        return 0;
      }
      return 1;
    }
  }
}
