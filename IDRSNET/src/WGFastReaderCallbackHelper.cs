/*
 * Adapts a managed IFastReaderCallback to the native callback interface. The constructor binds
 * eight delegates to this object's own methods, keeps them in fields and passes them to
 * WGFastReaderCallback.Create. The resulting native object calls back into this instance, which
 * converts the native arguments and forwards each event to the user's callback. The native object
 * lives until Destroy or the finalizer runs, so WGFastReader keeps the helper reachable while
 * native code may use its pointer.
 */
using System;

/// <summary>
/// IDRS .NET Framework
/// </summary>
namespace IDRSNET
{
  internal class WGFastReaderCallbackHelper
  {
    private WGFastReaderCallback m_wgFastReaderCallback;
    private IFastReaderCallback m_objUserFastReaderCallback;
    /// <summary>
    /// These fields are the only managed references to the delegates whose function pointers native
    /// code holds. Without them the delegates could be collected while native code can still call
    /// them.
    /// </summary>
    private WGFastReaderCallback.PtrOnNextBlackAndWhiteImageFn m_ptrOnNextBlackAndWhiteImageFn;
    private WGFastReaderCallback.PtrOnStartLineFn m_ptrOnStartLineFn;
    private WGFastReaderCallback.PtrOnEndLineFn m_ptrOnEndLineFn;
    private WGFastReaderCallback.PtrOnStartWordFn m_ptrOnStartWordFn;
    private WGFastReaderCallback.PtrOnEndWordFn m_ptrOnEndWordFn;
    private WGFastReaderCallback.PtrOnReadTextElementFn m_ptrOnReadTextElementFn;
    private WGFastReaderCallback.PtrOnReadAlternativeTextElementFn m_ptrOnReadAlternativeTextElementFn;
    private WGFastReaderCallback.PtrOnReadBarcodeFn m_ptrOnReadBarcodeFn;

    internal WGFastReaderCallbackHelper(IFastReaderCallback argFastReaderCallback)
    {
      m_wgFastReaderCallback = new WGFastReaderCallback();
      m_ptrOnNextBlackAndWhiteImageFn = new WGFastReaderCallback.PtrOnNextBlackAndWhiteImageFn(OnNextBlackAndWhiteImage);
      m_ptrOnStartLineFn = new WGFastReaderCallback.PtrOnStartLineFn(OnStartLine);
      m_ptrOnEndLineFn = new WGFastReaderCallback.PtrOnEndLineFn(OnEndLine);
      m_ptrOnStartWordFn = new WGFastReaderCallback.PtrOnStartWordFn(OnStartWord);
      m_ptrOnEndWordFn = new WGFastReaderCallback.PtrOnEndWordFn(OnEndWord);
      m_ptrOnReadTextElementFn = new WGFastReaderCallback.PtrOnReadTextElementFn(OnReadTextElement);
      m_ptrOnReadAlternativeTextElementFn = new WGFastReaderCallback.PtrOnReadAlternativeTextElementFn(OnReadAlternativeTextElement);
      m_ptrOnReadBarcodeFn = new WGFastReaderCallback.PtrOnReadBarcodeFn(OnReadBarcode);
      m_wgFastReaderCallback.Create(m_ptrOnNextBlackAndWhiteImageFn, m_ptrOnStartLineFn, m_ptrOnEndLineFn, m_ptrOnStartWordFn, m_ptrOnEndWordFn, m_ptrOnReadTextElementFn, m_ptrOnReadAlternativeTextElementFn, m_ptrOnReadBarcodeFn);
      m_objUserFastReaderCallback = argFastReaderCallback;
    }

    /// <summary>
    /// Releases the native callback object when the helper is collected. If Create threw in the
    /// constructor, nothing is owned and Destroy does nothing.
    /// </summary>
    ~WGFastReaderCallbackHelper()
    {
      Destroy();
    }
    
    internal void Destroy()
    {
      m_wgFastReaderCallback.Destroy();
    }

    internal IntPtr GetPointer()
    {
      return m_wgFastReaderCallback.GetPointer();
    }

    internal int OnNextBlackAndWhiteImage(ref UInt32 uiWidth, ref UInt32 uiHeight, ref UInt32 uiResolution, out Byte[] pbPixels)
    {
      // The user's bool goes back to native code as 1 for true and 0 for false.
      if(!m_objUserFastReaderCallback.OnNextBlackAndWhiteImage(ref uiWidth, ref uiHeight, ref uiResolution, out pbPixels))
      {
        return 0;
      }
      return 1;
    }

    internal void OnStartLine(ref IDRS_RECT rcLinePosition)
    {
      // Each native rectangle becomes a new CIDRSRect before it reaches the user's callback.
      m_objUserFastReaderCallback.OnStartLine(new CIDRSRect(rcLinePosition));
    }

    internal void OnEndLine()
    {
      m_objUserFastReaderCallback.OnEndLine();
    }

    internal void OnStartWord(ref IDRS_RECT rcWordPosition)
    {
      m_objUserFastReaderCallback.OnStartWord(new CIDRSRect(rcWordPosition));
    }

    internal void OnEndWord()
    {
      m_objUserFastReaderCallback.OnEndWord();
    }

    internal void OnReadTextElement(string wstrValue, uint uiStatus, ref IDRS_RECT rcPosition, uint ui32Attributes)
    {
      m_objUserFastReaderCallback.OnReadTextElement(wstrValue, uiStatus, new CIDRSRect(rcPosition), ui32Attributes);
    }

    internal void OnReadAlternativeTextElement(string wstrValue, uint uiStatus)
    {
      m_objUserFastReaderCallback.OnReadAlternativeTextElement(wstrValue, uiStatus);
    }

    internal void OnReadBarcode(string wstrValue, uint uiStatus, uint uiType, ref IDRS_RECT rcPosition)
    {
      m_objUserFastReaderCallback.OnReadBarcode(wstrValue, uiStatus, uiType, new CIDRSRect(rcPosition));
    }
  }
}
