using System;
using System.IO;

using size_t = System.UIntPtr;

namespace IDRSNET {
  internal partial class WGStreamHelper {
    /// <summary>
    /// Serves native read, write and seek requests from a caller-supplied .NET Stream.
    /// </summary>
    private WGStream m_wgStream;
    private Stream m_objUserStream;

    internal WGStreamHelper(Stream argStream) {
      m_wgStream = new WGStream();
      // The delegates are stored in fields so they stay alive as long as this helper does.
      // Otherwise the engine could call through a collected delegate.
      m_ptrReadFn = new WGStream.PtrReadFn(Read);
      m_ptrWriteFn = new WGStream.PtrWriteFn(Write);
      m_ptrSeekFn = new WGStream.PtrSeekFn(Seek);
      m_ptrIsOpenFn = new WGStream.PtrIsOpenFn(IsOpen);
      m_ptrIsWriteOpenFn = new WGStream.PtrIsWriteOpenFn(IsWriteOpen);
      m_ptrIsReadOpenFn = new WGStream.PtrIsReadOpenFn(IsReadOpen);
      m_wgStream.Create(m_ptrReadFn, m_ptrWriteFn, m_ptrSeekFn, m_ptrIsOpenFn, m_ptrIsWriteOpenFn, m_ptrIsReadOpenFn);
      // The stream is assigned after Create. A callback fired before this line would hit a null
      // stream.
      m_objUserStream = argStream;
    }

    internal Stream GetStream() {
      return m_objUserStream;
    }


    /// <summary>
    /// The finalizer frees the native stream if Destroy was never called.
    /// </summary>
    ~WGStreamHelper() {
      Destroy();
    }

    private WGStream.PtrReadFn m_ptrReadFn;

    private WGStream.PtrWriteFn m_ptrWriteFn;

    private WGStream.PtrSeekFn m_ptrSeekFn;

    private WGStream.PtrIsOpenFn m_ptrIsOpenFn;

    private WGStream.PtrIsWriteOpenFn m_ptrIsWriteOpenFn;

    private WGStream.PtrIsReadOpenFn m_ptrIsReadOpenFn;

    internal void Destroy() {
      m_wgStream.Destroy();
    }

    internal IntPtr GetPointer() {
      return m_wgStream.GetPointer();
    }

    /// <summary>
    /// Reads straight into the native buffer with no copy. The uint-to-int cast assumes uiToRead
    /// fits in an int.
    /// </summary>
    internal unsafe uint ReadUsingStack(IntPtr pvMem, uint uiToRead) {
      var span = new System.Span<byte>(pvMem.ToPointer(), (int)uiToRead);
      return (uint)m_objUserStream.Read(span);
    }

    internal uint Read(IntPtr pvMem, uint uiToRead) {
      // Requests over 1024 bytes go to the heap path. Requests of 1024 bytes or fewer read
      // directly into the native buffer.
      if (uiToRead > 1024) {
        return ReadUsingHeap(pvMem, uiToRead);
      }
      return ReadUsingStack(pvMem, uiToRead);
    }

    /// <summary>
    /// The byte count written is measured as the change in position, so the stream must support
    /// Seek. For example, a position of 100 before and 612 after reports 512 bytes.
    /// </summary>
    internal unsafe uint WriteUsingStack(IntPtr pvMem, uint uiToWrite) {
      var _oldOffset = m_objUserStream.Seek(0, SeekOrigin.Current);
      var span = new System.Span<byte>(pvMem.ToPointer(), (int)uiToWrite);
      var readOnlySpan = (ReadOnlySpan<byte>)span;
      m_objUserStream.Write(readOnlySpan);
      return (uint)(m_objUserStream.Seek(0, SeekOrigin.Current) - _oldOffset);
    }

    internal uint Write(IntPtr pvMem, uint uiToWrite) {
      // Requests over 1024 bytes go to the heap path. Requests of 1024 bytes or fewer write
      // directly from the native buffer.
      if (uiToWrite > 1024) {
        return WriteUsingHeap(pvMem, uiToWrite);
      }
      return WriteUsingStack(pvMem, uiToWrite);
    }

    /// <summary>
    /// Any unrecognised origin falls back to seeking from the beginning.
    /// </summary>
    internal ulong Seek(long iOffset, IDRS_SEEK_POSITION spFrom) {
      long newPosition = 0;
      switch (spFrom) {
      case IDRS_SEEK_POSITION.IDRS_SEEK_POSITION_BEGIN:
      default:
        newPosition = m_objUserStream.Seek(iOffset, SeekOrigin.Begin);
        break;
      case IDRS_SEEK_POSITION.IDRS_SEEK_POSITION_CURRENT:
        newPosition = m_objUserStream.Seek(iOffset, SeekOrigin.Current);
        break;
      case IDRS_SEEK_POSITION.IDRS_SEEK_POSITION_END:
        newPosition = m_objUserStream.Seek(iOffset, SeekOrigin.End);
        break;
      }
      // A negative position would wrap to a very large ulong. Stream.Seek normally rejects such
      // positions.
      return (ulong)newPosition;
    }

    internal Int32 IsOpen() {
      // The stream counts as open when it can either read or write.
      if ((m_objUserStream.CanRead == false) && (m_objUserStream.CanWrite == false)) {
        return 0;
      }
      return 1;
    }

    internal Int32 IsWriteOpen() {
      if (m_objUserStream.CanWrite == false) {
        return 0;
      }
      return 1;
    }

    internal Int32 IsReadOpen() {
      if (m_objUserStream.CanRead == false) {
        return 0;
      }
      return 1;
    }
  }
}
