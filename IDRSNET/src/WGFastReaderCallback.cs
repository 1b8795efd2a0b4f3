/*
 * Bridges a native fast reader callback object in both directions. Create hands eight managed
 * delegates to CFastReaderCallback_Create, which returns a native object whose callbacks invoke
 * those delegates; this is how a managed callback reaches the native reader. The On* methods go
 * the other way: given a handle to an existing native callback object, each one forwards a single
 * event through the matching CFastReaderCallback_On* export. Rectangle arguments are copied into
 * an IDRS_RECT, passed by reference and copied back. Errors return in an idrs_exception and are
 * rethrown as CIDRSException when ErrorCode is positive.
 */
using System;
using System.Runtime.InteropServices;

/// <summary>
/// IDRS .NET Framework
/// </summary>
namespace IDRSNET
{
  internal class WGFastReaderCallback : WrapperGlue
  {
    /// <summary>
    /// These delegate types fix the signatures and the Cdecl convention that the native side uses
    /// when it calls back. Their parameter order has to match the native function pointer types
    /// exactly.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate int PtrOnNextBlackAndWhiteImageFn(ref UInt32 uiWidth, ref UInt32 uiHeight, ref UInt32 uiResolution, out Byte[] pbPixels);
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void PtrOnStartLineFn(ref IDRS_RECT rcLinePosition);
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void PtrOnEndLineFn();
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void PtrOnStartWordFn(ref IDRS_RECT rcWordPosition);
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void PtrOnEndWordFn();
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void PtrOnReadTextElementFn(string wstrValue, uint uiStatus, ref IDRS_RECT rcPosition, uint ui32Attributes);
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void PtrOnReadAlternativeTextElementFn(string wstrValue, uint uiStatus);
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void PtrOnReadBarcodeFn(string wstrValue, uint uiStatus, uint uiType, ref IDRS_RECT rcPosition);

    /// <summary>
    /// Native code receives only raw function pointers made from these delegates, and the
    /// marshaller does not keep the delegates themselves reachable. The caller of Create must
    /// therefore hold references to them for as long as the native object exists.
    /// </summary>
    [DllImport("idrsc16.dll", EntryPoint="CFastReaderCallback_Create", CallingConvention=CallingConvention.Cdecl)]
    static extern IntPtr CFastReaderCallback_Create([MarshalAs(UnmanagedType.FunctionPtr)] PtrOnNextBlackAndWhiteImageFn ptrOnNextBlackAndWhiteImageFn, [MarshalAs(UnmanagedType.FunctionPtr)] PtrOnStartLineFn ptrOnStartLineFn, [MarshalAs(UnmanagedType.FunctionPtr)] PtrOnEndLineFn ptrOnEndLineFn, [MarshalAs(UnmanagedType.FunctionPtr)] PtrOnStartWordFn ptrOnStartWordFn, [MarshalAs(UnmanagedType.FunctionPtr)] PtrOnEndWordFn ptrOnEndWordFn, [MarshalAs(UnmanagedType.FunctionPtr)] PtrOnReadTextElementFn ptrOnReadTextElementFn, [MarshalAs(UnmanagedType.FunctionPtr)] PtrOnReadAlternativeTextElementFn ptrOnReadAlternativeTextElementFn, [MarshalAs(UnmanagedType.FunctionPtr)] PtrOnReadBarcodeFn ptrOnReadBarcodeFn, ref idrs_exception pargException);
    [DllImport("idrsc16.dll", EntryPoint="CFastReaderCallback_Destroy", CallingConvention=CallingConvention.Cdecl)]
    static extern void CFastReaderCallback_Destroy(IntPtr argFastReaderCallback, ref idrs_exception pargException);
    /// <summary>
    /// The native return value is marshalled as a 32-bit int, which OnNextBlackAndWhiteImage
    /// converts to a bool.
    /// </summary>
    [DllImport("idrsc16.dll", EntryPoint="CFastReaderCallback_OnNextBlackAndWhiteImage", CallingConvention=CallingConvention.Cdecl)]
    [return: MarshalAs(UnmanagedType.I4)]
    static extern int CFastReaderCallback_OnNextBlackAndWhiteImage(IntPtr argIFastReaderCallback, ref UInt32 uiWidth, ref UInt32 uiHeight, ref UInt32 uiResolution, out Byte[] pbPixels, ref idrs_exception pargException);
    [DllImport("idrsc16.dll", EntryPoint="CFastReaderCallback_OnStartLine", CallingConvention=CallingConvention.Cdecl)]
    static extern void CFastReaderCallback_OnStartLine(IntPtr argIFastReaderCallback, ref IDRS_RECT rcLinePosition, ref idrs_exception pargException);
    [DllImport("idrsc16.dll", EntryPoint="CFastReaderCallback_OnEndLine", CallingConvention=CallingConvention.Cdecl)]
    static extern void CFastReaderCallback_OnEndLine(IntPtr argIFastReaderCallback, ref idrs_exception pargException);
    [DllImport("idrsc16.dll", EntryPoint="CFastReaderCallback_OnStartWord", CallingConvention=CallingConvention.Cdecl)]
    static extern void CFastReaderCallback_OnStartWord(IntPtr argIFastReaderCallback, ref IDRS_RECT rcWordPosition, ref idrs_exception pargException);
    [DllImport("idrsc16.dll", EntryPoint="CFastReaderCallback_OnEndWord", CallingConvention=CallingConvention.Cdecl)]
    static extern void CFastReaderCallback_OnEndWord(IntPtr argIFastReaderCallback, ref idrs_exception pargException);
    /// <summary>
    /// Text values are passed to these exports as UTF-16 (LPWStr) strings.
    /// </summary>
    [DllImport("idrsc16.dll", EntryPoint="CFastReaderCallback_OnReadTextElement", CallingConvention=CallingConvention.Cdecl)]
    static extern void CFastReaderCallback_OnReadTextElement(IntPtr argIFastReaderCallback, [MarshalAs(UnmanagedType.LPWStr)] string wstrValue, uint uiStatus, ref IDRS_RECT rcPosition, uint ui32Attributes, ref idrs_exception pargException);
    [DllImport("idrsc16.dll", EntryPoint="CFastReaderCallback_OnReadAlternativeTextElement", CallingConvention=CallingConvention.Cdecl)]
    static extern void CFastReaderCallback_OnReadAlternativeTextElement(IntPtr argIFastReaderCallback, [MarshalAs(UnmanagedType.LPWStr)] string wstrValue, uint uiStatus, ref idrs_exception pargException);
    [DllImport("idrsc16.dll", EntryPoint="CFastReaderCallback_OnReadBarcode", CallingConvention=CallingConvention.Cdecl)]
    static extern void CFastReaderCallback_OnReadBarcode(IntPtr argIFastReaderCallback, [MarshalAs(UnmanagedType.LPWStr)] string wstrValue, uint uiStatus, uint uiType, ref IDRS_RECT rcPosition, ref idrs_exception pargException);

    internal WGFastReaderCallback()
    {
      WrapperGlue.SetDllImportResolver();
    }

    /// <summary>
    /// Wraps an existing native callback handle, as WGFastReaderCallbackImplement does. With
    /// isFromCreate false, Destroy never releases that handle.
    /// </summary>
    internal WGFastReaderCallback(IntPtr ptr, bool isFromCreate = false)
    {
      WrapperGlue.SetDllImportResolver();
      m_classPointer = ptr;
      m_isClassPointerFromCreate = isFromCreate;
    }
    
    /// <summary>
    /// Nothing here keeps the eight delegates alive. That is why WGFastReaderCallbackHelper stores
    /// each one in a field before calling this method.
    /// </summary>
    internal void Create(PtrOnNextBlackAndWhiteImageFn ptrOnNextBlackAndWhiteImageFn, PtrOnStartLineFn ptrOnStartLineFn, PtrOnEndLineFn ptrOnEndLineFn, PtrOnStartWordFn ptrOnStartWordFn, PtrOnEndWordFn ptrOnEndWordFn, PtrOnReadTextElementFn ptrOnReadTextElementFn, PtrOnReadAlternativeTextElementFn ptrOnReadAlternativeTextElementFn, PtrOnReadBarcodeFn ptrOnReadBarcodeFn)
    {
      idrs_exception exc = new idrs_exception();
      // Cleared first so that a failed create, which throws below, leaves nothing for Destroy to
      // release.
      m_isClassPointerFromCreate = false;
      m_classPointer = CFastReaderCallback_Create(ptrOnNextBlackAndWhiteImageFn, ptrOnStartLineFn, ptrOnEndLineFn, ptrOnStartWordFn, ptrOnEndWordFn, ptrOnReadTextElementFn, ptrOnReadAlternativeTextElementFn, ptrOnReadBarcodeFn, ref exc);
      if(exc.ErrorCode > 0)
      {
        throw new CIDRSException(exc);
      }
      m_isClassPointerFromCreate = true;
    }
    
    internal void Destroy()
    {
      // Releases only an owned, non-zero handle and then zeroes it. Repeated calls therefore do
      // nothing, including a finalizer call after an explicit one.
      if(m_isClassPointerFromCreate && m_classPointer != IntPtr.Zero)
      {
        idrs_exception exc = new idrs_exception();
        CFastReaderCallback_Destroy(m_classPointer, ref exc);
        if(exc.ErrorCode > 0)
        {
          throw new CIDRSException(exc);
        }
        m_classPointer = IntPtr.Zero;
      }
    }
    
    internal IntPtr GetPointer()
    {
      return m_classPointer;
    }
    
    internal bool OnNextBlackAndWhiteImage(ref UInt32 uiWidth, ref UInt32 uiHeight, ref UInt32 uiResolution, out Byte[] pbPixels)
    {
      idrs_exception exc = new idrs_exception();
      // pbPixels is filled by the native call and handed straight back to the caller.
      int res = CFastReaderCallback_OnNextBlackAndWhiteImage(m_classPointer, ref uiWidth, ref uiHeight, ref uiResolution, out pbPixels, ref exc);
      if(exc.ErrorCode > 0)
      {
        throw new CIDRSException(exc);
      }
      // Any non-zero native result, for example 1 or -1, gives true; only 0 gives false.
      if(res != 0)
      {
        return true;
      }
      return false;
    }
    
    internal void OnStartLine(CIDRSRect rcLinePosition)
    {
      idrs_exception exc = new idrs_exception();
      // The managed rectangle is copied into an IDRS_RECT that the native side can read and change
      // by reference. Update then copies the values back, so an edit made by the native callback
      // shows up in rcLinePosition. If the call fails, the exception is thrown before Update and
      // rcLinePosition stays as it was.
      IDRS_RECT rcLinePositionPr = new IDRS_RECT(rcLinePosition);
      CFastReaderCallback_OnStartLine(m_classPointer, ref rcLinePositionPr, ref exc);
      if(exc.ErrorCode > 0)
      {
        throw new CIDRSException(exc);
      }
      rcLinePosition.Update(rcLinePositionPr);
    }
    
    internal void OnEndLine()
    {
      idrs_exception exc = new idrs_exception();
      CFastReaderCallback_OnEndLine(m_classPointer, ref exc);
      if(exc.ErrorCode > 0)
      {
        throw new CIDRSException(exc);
      }
    }
    
    internal void OnStartWord(CIDRSRect rcWordPosition)
    {
      idrs_exception exc = new idrs_exception();
      // The rectangle is handled the same way as in OnStartLine: copied in, then copied back.
      IDRS_RECT rcWordPositionPr = new IDRS_RECT(rcWordPosition);
      CFastReaderCallback_OnStartWord(m_classPointer, ref rcWordPositionPr, ref exc);
      if(exc.ErrorCode > 0)
      {
        throw new CIDRSException(exc);
      }
      rcWordPosition.Update(rcWordPositionPr);
    }
    
    internal void OnEndWord()
    {
      idrs_exception exc = new idrs_exception();
      CFastReaderCallback_OnEndWord(m_classPointer, ref exc);
      if(exc.ErrorCode > 0)
      {
        throw new CIDRSException(exc);
      }
    }
    
    internal void OnReadTextElement(string wstrValue, uint uiStatus, CIDRSRect rcPosition, uint ui32Attributes)
    {
      idrs_exception exc = new idrs_exception();
      // The rectangle is copied in and back as above; ui32Attributes is passed through unchanged.
      IDRS_RECT rcPositionPr = new IDRS_RECT(rcPosition);
      CFastReaderCallback_OnReadTextElement(m_classPointer, wstrValue, uiStatus, ref rcPositionPr, ui32Attributes, ref exc);
      if(exc.ErrorCode > 0)
      {
        throw new CIDRSException(exc);
      }
      rcPosition.Update(rcPositionPr);
    }
    
    internal void OnReadAlternativeTextElement(string wstrValue, uint uiStatus)
    {
      idrs_exception exc = new idrs_exception();
      // This event has no rectangle, so nothing is copied back.
      CFastReaderCallback_OnReadAlternativeTextElement(m_classPointer, wstrValue, uiStatus, ref exc);
      if(exc.ErrorCode > 0)
      {
        throw new CIDRSException(exc);
      }
    }
    
    internal void OnReadBarcode(string wstrValue, uint uiStatus, uint uiType, CIDRSRect rcPosition)
    {
      idrs_exception exc = new idrs_exception();
      // The rectangle is copied in and back as above; uiStatus and uiType are passed through
      // unchanged.
      IDRS_RECT rcPositionPr = new IDRS_RECT(rcPosition);
      CFastReaderCallback_OnReadBarcode(m_classPointer, wstrValue, uiStatus, uiType, ref rcPositionPr, ref exc);
      if(exc.ErrorCode > 0)
      {
        throw new CIDRSException(exc);
      }
      rcPosition.Update(rcPositionPr);
    }
  }
}
