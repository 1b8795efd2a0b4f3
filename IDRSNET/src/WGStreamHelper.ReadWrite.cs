/*
 * Moves bytes between native memory and the user's managed stream, choosing a path by size:
 * requests of up to 1024 bytes use a span laid directly over the native memory, and larger ones go
 * to the heap variants.
 */
using System;
using System.IO;

using size_t = System.UIntPtr;

namespace IDRSNET {
  internal partial class WGStreamHelper {
    internal unsafe uint ReadUsingStack(IntPtr pvMem, uint uiToRead) {
      var span = new System.Span<byte>(pvMem.ToPointer(), (int)uiToRead);
      return (uint)m_objUserStream.Read(span);
    }

    internal uint Read(IntPtr pvMem, uint uiToRead) {
      if (uiToRead > 1024) {
        return ReadUsingHeap(pvMem, uiToRead);
      }
      return ReadUsingStack(pvMem, uiToRead);
    }

    internal unsafe uint WriteUsingStack(IntPtr pvMem, uint uiToWrite) {
      var oldOffset = m_objUserStream.Seek(0, SeekOrigin.Current);
      var span = new System.Span<byte>(pvMem.ToPointer(), (int)uiToWrite);
      m_objUserStream.Write(span);
      // The count is the change in stream position, so the stream must support Seek.
      return (uint)(m_objUserStream.Seek(0, SeekOrigin.Current) - oldOffset);
    }

    internal uint Write(IntPtr pvMem, uint uiToWrite) {
      if (uiToWrite > 1024) {
        return WriteUsingHeap(pvMem, uiToWrite);
      }
      return WriteUsingStack(pvMem, uiToWrite);
    }
  }
}
