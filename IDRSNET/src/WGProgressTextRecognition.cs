/*
 * Wraps a native text-recognition progress object that is reached through a pointer held in the
 * inherited glue fields. Create passes two Cdecl callbacks to the native library and takes
 * ownership of the pointer it returns. The pointer constructor adopts an existing object and owns
 * it only when told to. OnPercentageUpdate and GetAbortFlag forward to the native object, and
 * Destroy frees it only if owned. Each native call fills an idrs_exception by reference, and any
 * positive ErrorCode is rethrown as CIDRSException.
 */
using System;
using System.Runtime.InteropServices;

using size_t = System.UIntPtr;

namespace IDRSNET {
  internal class WGProgressTextRecognition : WrapperGlue {
    internal WGProgressTextRecognition() : base() {
      SetDllImportResolver();
    }

    /// <summary>
    /// Adopts an existing native pointer; with isFromCreate left false, Destroy will not free it.
    /// </summary>
    internal WGProgressTextRecognition(IntPtr ptr, bool isFromCreate = false)
       : base() {
      SetDllImportResolver();
      m_classPointer = ptr;
      m_isClassPointerFromCreate = isFromCreate;
    }

    /// <summary>
    /// Cdecl so these delegates match the calling convention the native library uses when invoking
    /// them.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void PtrOnPercentageUpdateFn(uint uiPercent);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate int PtrGetAbortFlagFn();

    [DllImport("idrs", CallingConvention = CallingConvention.Cdecl)]
    private static extern IntPtr CProgressTextRecognition_Create([MarshalAs(UnmanagedType.FunctionPtr)] PtrOnPercentageUpdateFn ptrOnPercentageUpdateFn, [MarshalAs(UnmanagedType.FunctionPtr)] PtrGetAbortFlagFn ptrGetAbortFlagFn, ref idrs_exception pargException);

    internal void Create(PtrOnPercentageUpdateFn ptrOnPercentageUpdateFn, PtrGetAbortFlagFn ptrGetAbortFlagFn) {
      idrs_exception idrs_exception = new idrs_exception();
      // Cleared first so that a failed create leaves the object non-owning, and Destroy will not
      // free whatever pointer came back.
      m_isClassPointerFromCreate = false;
      m_classPointer = CProgressTextRecognition_Create(ptrOnPercentageUpdateFn, ptrGetAbortFlagFn, ref idrs_exception);
      if (idrs_exception.ErrorCode > 0) {
        throw new IDRSNET.CIDRSException(idrs_exception);
      }
      m_isClassPointerFromCreate = true;
    }

    [DllImport("idrs", CallingConvention = CallingConvention.Cdecl)]
    private static extern void CProgressTextRecognition_Destroy(IntPtr argProgressTextRecognition, ref idrs_exception pargException);

    internal void Destroy() {
      // Only owned, non-zero pointers are freed; zeroing the pointer afterwards makes a second
      // Destroy call a no-op.
      if (m_isClassPointerFromCreate) {
        if (m_classPointer != IntPtr.Zero) {
          idrs_exception idrs_exception = new idrs_exception();
          CProgressTextRecognition_Destroy(m_classPointer, ref idrs_exception);
          if (idrs_exception.ErrorCode > 0) {
            throw new IDRSNET.CIDRSException(idrs_exception);
          }
          m_classPointer = IntPtr.Zero;
        }
      }
    }

    [DllImport("idrs", CallingConvention = CallingConvention.Cdecl)]
    private static extern int IsNullObject(IntPtr argCObjPtr);

    [DllImport("idrs", CallingConvention = CallingConvention.Cdecl)]
    private static extern void CProgressTextRecognition_OnPercentageUpdate(IntPtr argIProgressTextRecognition, uint uiPercent, ref idrs_exception pargException);

    internal void OnPercentageUpdate(uint uiPercent) {
      idrs_exception idrs_exception = new idrs_exception();
      CProgressTextRecognition_OnPercentageUpdate(m_classPointer, uiPercent, ref idrs_exception);
      if (idrs_exception.ErrorCode > 0) {
        throw new IDRSNET.CIDRSException(idrs_exception);
      }
    }

    [DllImport("idrs", CallingConvention = CallingConvention.Cdecl)]
    private static extern int CProgressTextRecognition_GetAbortFlag(IntPtr argIProgressTextRecognition, ref idrs_exception pargException);

    internal bool GetAbortFlag() {
      idrs_exception idrs_exception = new idrs_exception();
      var iAbortFlag = CProgressTextRecognition_GetAbortFlag(m_classPointer, ref idrs_exception);
      if (idrs_exception.ErrorCode > 0) {
        throw new IDRSNET.CIDRSException(idrs_exception);
      }
      // The native flag is an int, so any nonzero value, such as 1 or -1, means abort.
      if (iAbortFlag != 0) {
        return true;
      }
      return false;
    }
  }
}
