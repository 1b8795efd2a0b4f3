/*
 * Drives a native fast reader. Create makes and owns the native object. Read runs it over a
 * barcode context or an OCR context while results stream back through a managed
 * IFastReaderCallback. SetAdvancedDecision attaches a managed CAdvancedDecision. Both the callback
 * and the decision object reach native code through helper wrappers that expose a native pointer,
 * so each helper must stay reachable while native code may call into it. Errors from the native
 * calls arrive in an idrs_exception and are rethrown as CIDRSException when ErrorCode is positive.
 */
using System;
using System.Runtime.InteropServices;

/// <summary>
/// IDRS .NET Framework
/// </summary>
namespace IDRSNET
{
  internal class WGFastReader : WrapperGlue
  {
    /// <summary>
    /// Holds the current decision helper so it is not collected while the native reader keeps its
    /// pointer. SetAdvancedDecision replaces it and Destroy releases it.
    /// </summary>
    private WGAdvancedDecisionHelper m_objAdvancedDecisionHelper = null;

    [DllImport("idrsc16.dll", EntryPoint="CFastReader_Create", CallingConvention=CallingConvention.Cdecl)]
    static extern IntPtr CFastReader_Create(ref idrs_exception pargException);

    [DllImport("idrsc16.dll", EntryPoint="CFastReader_Destroy", CallingConvention=CallingConvention.Cdecl)]
    static extern void CFastReader_Destroy(IntPtr argCFastReader, ref idrs_exception pargException);

    [DllImport("idrsc16.dll", EntryPoint="CFastReader_Read", CallingConvention=CallingConvention.Cdecl)]
    static extern void CFastReader_Read(IntPtr argCFastReader, IntPtr argBarcodeContext, IntPtr argFastReaderCallback, ref idrs_exception pargException);

    [DllImport("idrsc16.dll", EntryPoint="CFastReader_Read2", CallingConvention=CallingConvention.Cdecl)]
    static extern void CFastReader_Read2(IntPtr argCFastReader, IntPtr argOCRContext, IntPtr argFastReaderCallback, ref idrs_exception pargException);

    [DllImport("idrsc16.dll", EntryPoint="CFastReader_SetAdvancedDecision", CallingConvention=CallingConvention.Cdecl)]
    static extern void CFastReader_SetAdvancedDecision(IntPtr argCFastReader, IntPtr pobjAdvancedDecision, ref idrs_exception pargException);

    internal WGFastReader(IntPtr ptr, bool isFromCreate = false)
    {
      WrapperGlue.SetDllImportResolver();
      m_classPointer = ptr;
      m_isClassPointerFromCreate = isFromCreate;
    }
    
    internal IntPtr Create()
    {
      idrs_exception exc = new idrs_exception();
      m_isClassPointerFromCreate = false;
      m_classPointer = CFastReader_Create(ref exc);
      if(exc.ErrorCode > 0)
      {
        throw new CIDRSException(exc);
      }
      m_isClassPointerFromCreate = true;
      return m_classPointer;
    }
    
    internal WGFastReader()
    {
      WrapperGlue.SetDllImportResolver();
    }
    
    internal void Destroy()
    {
      if(m_isClassPointerFromCreate && m_classPointer != IntPtr.Zero)
      {
        idrs_exception exc = new idrs_exception();
        CFastReader_Destroy(m_classPointer, ref exc);
        if(exc.ErrorCode > 0)
        {
          throw new CIDRSException(exc);
        }
        m_classPointer = IntPtr.Zero;
        // The helper is released only with the reader: a borrowed reader lives on and may still
        // call it.
        if(m_objAdvancedDecisionHelper != null)
        {
          m_objAdvancedDecisionHelper.Destroy();
          m_objAdvancedDecisionHelper = null;
        }
      }
    }

    internal IntPtr GetPointer()
    {
      return m_classPointer;
    }
    
    internal void SetPointer(IntPtr ptr)
    {
      m_classPointer = ptr;
      m_isClassPointerFromCreate = false;
    }
    
    internal void Read(CBarcodeContext argBarcodeContext, IFastReaderCallback argFastReaderCallback)
    {
      // A fresh helper is made on each call. It builds a native callback object whose function
      // pointers forward to argFastReaderCallback.
      WGFastReaderCallbackHelper objFastReaderCallbackHelper = new WGFastReaderCallbackHelper(argFastReaderCallback);
      idrs_exception exc = new idrs_exception();
      CFastReader_Read(m_classPointer, argBarcodeContext.GetPointer(), objFastReaderCallbackHelper.GetPointer(), ref exc);
      if(exc.ErrorCode > 0)
      {
        throw new CIDRSException(exc);
      }
      // During the native call the helper is referenced only through its raw pointer, and its
      // finalizer destroys the native callback object. KeepAlive keeps it reachable until the
      // native Read has returned; when the method throws instead, the native call has already
      // finished.
      GC.KeepAlive(objFastReaderCallbackHelper);
    }
    
    internal void Read(COcrContext argOCRContext, IFastReaderCallback argFastReaderCallback)
    {
      WGFastReaderCallbackHelper objFastReaderCallbackHelper = new WGFastReaderCallbackHelper(argFastReaderCallback);
      idrs_exception exc = new idrs_exception();
      CFastReader_Read2(m_classPointer, argOCRContext.GetPointer(), objFastReaderCallbackHelper.GetPointer(), ref exc);
      if(exc.ErrorCode > 0)
      {
        throw new CIDRSException(exc);
      }
      GC.KeepAlive(objFastReaderCallbackHelper);
    }
    
    internal void SetAdvancedDecision(CAdvancedDecision pobjAdvancedDecision)
    {
      // A previously set helper is destroyed before the new one is created, so at most one helper
      // is held at a time.
      if(m_objAdvancedDecisionHelper != null)
      {
        m_objAdvancedDecisionHelper.Destroy();
        m_objAdvancedDecisionHelper = null;
      }
      m_objAdvancedDecisionHelper = new WGAdvancedDecisionHelper(pobjAdvancedDecision);
      idrs_exception exc = new idrs_exception();
      CFastReader_SetAdvancedDecision(m_classPointer, m_objAdvancedDecisionHelper.GetPointer(), ref exc);
      // If the native call fails, the new helper stays stored and is released by the next
      // SetAdvancedDecision or by Destroy.
      if(exc.ErrorCode > 0)
      {
        throw new CIDRSException(exc);
      }
    }
  }
}
