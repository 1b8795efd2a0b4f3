using System;
using System.Runtime.InteropServices;

using size_t = System.UIntPtr;

namespace IDRSNET {
  /// <summary>
  /// Wraps a native stopwatch. Only a stopwatch made through Create is freed by Destroy.
  /// </summary>
  internal class WGStopwatch : WrapperGlue {
    /// <summary>
    /// Adopts an existing native stopwatch. With the default isFromCreate of false, it is not freed
    /// here.
    /// </summary>
    internal WGStopwatch(IntPtr ptr, bool isFromCreate = false) : base() {
      SetDllImportResolver();
      m_classPointer = ptr;
      m_isClassPointerFromCreate = isFromCreate;
    }

    [DllImport("idrs", CallingConvention = CallingConvention.Cdecl)]
    private static extern IntPtr CStopwatch_Create(ref idrs_exception pargException);

    /// <summary>
    /// Ownership is cleared before the native call, so a failed create never marks the pointer as
    /// owned. The new pointer is also returned to the caller.
    /// </summary>
    internal IntPtr Create() {
      idrs_exception idrs_exception = new idrs_exception();
      m_isClassPointerFromCreate = false;
      m_classPointer = CStopwatch_Create(ref idrs_exception);
      // Only a positive ErrorCode counts as a failure.
      if (idrs_exception.ErrorCode > 0) {
        throw new IDRSNET.CIDRSException(idrs_exception);
      }
      m_isClassPointerFromCreate = true;
      return m_classPointer;
    }

    internal WGStopwatch() : base() {
      SetDllImportResolver();
    }

    [DllImport("idrs", CallingConvention = CallingConvention.Cdecl)]
    private static extern void CStopwatch_Destroy(IntPtr argCStopwatch, ref idrs_exception pargException);

    /// <summary>
    /// Adopted and zero pointers are skipped. Zeroing after a successful free makes repeated calls
    /// do nothing.
    /// </summary>
    internal void Destroy() {
      if (m_isClassPointerFromCreate) {
        if (m_classPointer != IntPtr.Zero) {
          idrs_exception idrs_exception = new idrs_exception();
          CStopwatch_Destroy(m_classPointer, ref idrs_exception);
          if (idrs_exception.ErrorCode > 0) {
            throw new IDRSNET.CIDRSException(idrs_exception);
          }
          m_classPointer = IntPtr.Zero;
        }
      }
    }

    internal IntPtr GetPointer() {
      return m_classPointer;
    }

    /// <summary>
    /// Swapping in another pointer drops ownership. The previous pointer, even if created here, is
    /// no longer freed by Destroy, and the new one never is.
    /// </summary>
    internal void SetPointer(IntPtr ptr) {
      m_classPointer = ptr;
      m_isClassPointerFromCreate = false;
    }

    [DllImport("idrs", CallingConvention = CallingConvention.Cdecl)]
    private static extern int IsNullObject(IntPtr argCObjPtr);

    [DllImport("idrs", CallingConvention = CallingConvention.Cdecl)]
    private static extern void CStopwatch_Start(IntPtr argCStopwatch, int bReset, ref idrs_exception pargException);

    /// <summary>
    /// The bool crosses as an int: 1 for true, 0 for false.
    /// </summary>
    internal void Start(bool bReset) {
      idrs_exception idrs_exception = new idrs_exception();
      CStopwatch_Start(m_classPointer, bReset ? 1 : 0, ref idrs_exception);
      if (idrs_exception.ErrorCode > 0) {
        throw new IDRSNET.CIDRSException(idrs_exception);
      }
    }

    [DllImport("idrs", CallingConvention = CallingConvention.Cdecl)]
    private static extern void CStopwatch_Stop(IntPtr argCStopwatch, ref idrs_exception pargException);

    internal void Stop() {
      idrs_exception idrs_exception = new idrs_exception();
      CStopwatch_Stop(m_classPointer, ref idrs_exception);
      if (idrs_exception.ErrorCode > 0) {
        throw new IDRSNET.CIDRSException(idrs_exception);
      }
    }

    [DllImport("idrs", CallingConvention = CallingConvention.Cdecl)]
    private static extern void CStopwatch_GetElapsedTime(IntPtr argCStopwatch, ref uint ruiHour, ref uint ruiMinute, ref uint ruiSecond, ref uint ruiMilliseconds, ref idrs_exception pargException);

    /// <summary>
    /// Elapsed time comes back split into hour, minute, second and millisecond parts through the
    /// ref arguments.
    /// </summary>
    internal void GetElapsedTime(ref uint ruiHour, ref uint ruiMinute, ref uint ruiSecond, ref uint ruiMilliseconds) {
      idrs_exception idrs_exception = new idrs_exception();
      CStopwatch_GetElapsedTime(m_classPointer, ref ruiHour, ref ruiMinute, ref ruiSecond, ref ruiMilliseconds, ref idrs_exception);
      if (idrs_exception.ErrorCode > 0) {
        throw new IDRSNET.CIDRSException(idrs_exception);
      }
    }

    [DllImport("idrs", CallingConvention = CallingConvention.Cdecl)]
    private static extern uint CStopwatch_GetElapsedTime2(IntPtr argCStopwatch, ref idrs_exception pargException);

    /// <summary>
    /// This overload returns the elapsed time as a single uint from the native GetElapsedTime2
    /// call.
    /// </summary>
    internal uint GetElapsedTime() {
      idrs_exception idrs_exception = new idrs_exception();
      var af = CStopwatch_GetElapsedTime2(m_classPointer, ref idrs_exception);
      if (idrs_exception.ErrorCode > 0) {
        throw new IDRSNET.CIDRSException(idrs_exception);
      }
      return af;
    }

    [DllImport("idrs", CallingConvention = CallingConvention.Cdecl)]
    private static extern int CStopwatch_IsStarted(IntPtr argCStopwatch, ref idrs_exception pargException);

    internal bool IsStarted() {
      idrs_exception idrs_exception = new idrs_exception();
      var af = CStopwatch_IsStarted(m_classPointer, ref idrs_exception);
      if (idrs_exception.ErrorCode > 0) {
        throw new IDRSNET.CIDRSException(idrs_exception);
      }
      // Any nonzero native value means the stopwatch is running.
      if (af != 0) {
        return true;
      }
      return false;
    }
  }
}
