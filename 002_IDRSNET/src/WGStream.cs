using System;
using System.Runtime.InteropServices;

using size_t = System.UIntPtr;

namespace IDRSNET {
  /// <summary>
  /// Wraps a native stream whose reads, writes, seeks and open checks are carried out by managed
  /// callbacks.
  /// </summary>
  internal class WGStream : WrapperGlue {
    internal WGStream() : base() {
      SetDllImportResolver();
    }

    /// <summary>
    /// Adopts a native stream made elsewhere. isFromCreate decides whether Destroy will free it.
    /// </summary>
    internal WGStream(IntPtr ptr, bool isFromCreate = false)
       : base() {
      SetDllImportResolver();
      m_classPointer = ptr;
      m_isClassPointerFromCreate = isFromCreate;
    }

    /// <summary>
    /// The engine passes a native buffer and a byte count. The callback returns how many bytes it
    /// actually moved.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate uint PtrReadFn(IntPtr pvMem, uint uiToRead);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate uint PtrWriteFn(IntPtr pvMem, uint uiToWrite);

    /// <summary>
    /// Returns the new absolute position. spFrom chooses whether the offset counts from the
    /// beginning, the current position or the end.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate ulong PtrSeekFn(long iOffset, IDRS_SEEK_POSITION spFrom);

    /// <summary>
    /// The three open checks return 0 for false and 1 for true across the boundary.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate Int32 PtrIsOpenFn();

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate Int32 PtrIsWriteOpenFn();

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate Int32 PtrIsReadOpenFn();

    /// <summary>
    /// The engine keeps all six function pointers. The caller must keep the delegates alive as long
    /// as the native stream exists.
    /// </summary>
    [DllImport("idrs", CallingConvention = CallingConvention.Cdecl)]
    private static extern IntPtr CStream_Create([MarshalAs(UnmanagedType.FunctionPtr)] PtrReadFn ptrReadFn, [MarshalAs(UnmanagedType.FunctionPtr)] PtrWriteFn ptrWriteFn, [MarshalAs(UnmanagedType.FunctionPtr)] PtrSeekFn ptrSeekFn, [MarshalAs(UnmanagedType.FunctionPtr)] PtrIsOpenFn ptrIsOpenFn, [MarshalAs(UnmanagedType.FunctionPtr)] PtrIsWriteOpenFn ptrIsWriteOpenFn, [MarshalAs(UnmanagedType.FunctionPtr)] PtrIsReadOpenFn ptrIsReadOpenFn, ref idrs_exception pargException);

    /// <summary>
    /// Ownership is set only after the native call succeeds, so a failed create never marks the
    /// pointer as owned.
    /// </summary>
    internal void Create(PtrReadFn ptrReadFn, PtrWriteFn ptrWriteFn, PtrSeekFn ptrSeekFn, PtrIsOpenFn ptrIsOpenFn, PtrIsWriteOpenFn ptrIsWriteOpenFn, PtrIsReadOpenFn ptrIsReadOpenFn) {
      idrs_exception idrs_exception = new idrs_exception();
      m_isClassPointerFromCreate = false;
      m_classPointer = CStream_Create(ptrReadFn, ptrWriteFn, ptrSeekFn, ptrIsOpenFn, ptrIsWriteOpenFn, ptrIsReadOpenFn, ref idrs_exception);
      // Only a positive ErrorCode counts as a failure. A result of zero means success.
      if (idrs_exception.ErrorCode > 0) {
        throw new IDRSNET.CIDRSException(idrs_exception);
      }
      m_isClassPointerFromCreate = true;
    }

    [DllImport("idrs", CallingConvention = CallingConvention.Cdecl)]
    private static extern void CStream_Destroy(IntPtr argStream, ref idrs_exception pargException);

    /// <summary>
    /// Adopted and zero pointers are skipped. Zeroing after a successful free makes repeated calls
    /// do nothing.
    /// </summary>
    internal void Destroy() {
      if (m_isClassPointerFromCreate) {
        if (m_classPointer != IntPtr.Zero) {
          idrs_exception idrs_exception = new idrs_exception();
          CStream_Destroy(m_classPointer, ref idrs_exception);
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
    private static extern uint CStream_Read(IntPtr argCStream, IntPtr pvMem, uint uiToRead, ref idrs_exception pargException);

    /// <summary>
    /// Returns the byte count reported by the native side, which can be less than uiToRead.
    /// </summary>
    internal uint Read(IntPtr pvMem, uint uiToRead) {
      idrs_exception idrs_exception = new idrs_exception();
      var af = CStream_Read(m_classPointer, pvMem, uiToRead, ref idrs_exception);
      if (idrs_exception.ErrorCode > 0) {
        throw new IDRSNET.CIDRSException(idrs_exception);
      }
      return af;
    }

    [DllImport("idrs", CallingConvention = CallingConvention.Cdecl)]
    private static extern uint CStream_Write(IntPtr argCStream, IntPtr pvMem, uint uiToWrite, ref idrs_exception pargException);

    internal uint Write(IntPtr pvMem, uint uiToWrite) {
      idrs_exception idrs_exception = new idrs_exception();
      var af = CStream_Write(m_classPointer, pvMem, uiToWrite, ref idrs_exception);
      if (idrs_exception.ErrorCode > 0) {
        throw new IDRSNET.CIDRSException(idrs_exception);
      }
      return af;
    }

    [DllImport("idrs", CallingConvention = CallingConvention.Cdecl)]
    private static extern ulong CStream_Seek(IntPtr argCStream, long iOffset, IDRS_SEEK_POSITION spFrom, ref idrs_exception pargException);

    /// <summary>
    /// The return value is the absolute position after the seek.
    /// </summary>
    internal ulong Seek(long iOffset, IDRS_SEEK_POSITION spFrom) {
      idrs_exception idrs_exception = new idrs_exception();
      var af = CStream_Seek(m_classPointer, iOffset, spFrom, ref idrs_exception);
      if (idrs_exception.ErrorCode > 0) {
        throw new IDRSNET.CIDRSException(idrs_exception);
      }
      return af;
    }

    [DllImport("idrs", CallingConvention = CallingConvention.Cdecl)]
    private static extern int CStream_IsOpen(IntPtr argCStream, ref idrs_exception pargException);

    internal bool IsOpen() {
      idrs_exception idrs_exception = new idrs_exception();
      var af = CStream_IsOpen(m_classPointer, ref idrs_exception);
      if (idrs_exception.ErrorCode > 0) {
        throw new IDRSNET.CIDRSException(idrs_exception);
      }
      // Any nonzero native value counts as true. The same rule holds for the two checks below.
      if (af != 0) {
        return true;
      }
      return false;
    }

    [DllImport("idrs", CallingConvention = CallingConvention.Cdecl)]
    private static extern int CStream_IsWriteOpen(IntPtr argCStream, ref idrs_exception pargException);

    internal bool IsWriteOpen() {
      idrs_exception idrs_exception = new idrs_exception();
      var af = CStream_IsWriteOpen(m_classPointer, ref idrs_exception);
      if (idrs_exception.ErrorCode > 0) {
        throw new IDRSNET.CIDRSException(idrs_exception);
      }
      if (af != 0) {
        return true;
      }
      return false;
    }

    [DllImport("idrs", CallingConvention = CallingConvention.Cdecl)]
    private static extern int CStream_IsReadOpen(IntPtr argCStream, ref idrs_exception pargException);

    internal bool IsReadOpen() {
      idrs_exception idrs_exception = new idrs_exception();
      var af = CStream_IsReadOpen(m_classPointer, ref idrs_exception);
      if (idrs_exception.ErrorCode > 0) {
        throw new IDRSNET.CIDRSException(idrs_exception);
      }
      if (af != 0) {
        return true;
      }
      return false;
    }
  }
}
