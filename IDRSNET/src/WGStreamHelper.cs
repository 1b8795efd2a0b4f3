/*
 * Adapts a System.IO.Stream so native code can read, write and seek it through callbacks. The
 * constructor builds a WGStream and registers six delegates with it. The callbacks forward to the
 * user stream. The heap helpers copy between native memory and a managed buffer, Seek maps the
 * native seek origin, and the IsOpen checks report the stream's capabilities as 1 or 0.
 */
using System;

namespace IDRSNET
{
	internal partial class WGStreamHelper
	{
		private WGStream m_wgStream;

		private System.IO.Stream m_objUserStream;

		/// <summary>
		/// Each delegate field keeps its callback reachable for as long as this helper lives, so it
		/// is not collected while native code may still call it.
		/// </summary>
		private WGStream.PtrReadFn m_ptrReadFn;

		private WGStream.PtrWriteFn m_ptrWriteFn;

		private WGStream.PtrSeekFn m_ptrSeekFn;

		private WGStream.PtrIsOpenFn m_ptrIsOpenFn;

		private WGStream.PtrIsWriteOpenFn m_ptrIsWriteOpenFn;

		private WGStream.PtrIsReadOpenFn m_ptrIsReadOpenFn;

		internal WGStreamHelper(System.IO.Stream argStream)
		{
			m_wgStream = new WGStream();
			m_ptrReadFn = Read;
			m_ptrWriteFn = Write;
			m_ptrSeekFn = Seek;
			m_ptrIsOpenFn = IsOpen;
			m_ptrIsWriteOpenFn = IsWriteOpen;
			m_ptrIsReadOpenFn = IsReadOpen;
			m_wgStream.Create(m_ptrReadFn, m_ptrWriteFn, m_ptrSeekFn, m_ptrIsOpenFn, m_ptrIsWriteOpenFn, m_ptrIsReadOpenFn);
			m_objUserStream = argStream;
		}

		internal System.IO.Stream GetStream()
		{
			return m_objUserStream;
		}

		~WGStreamHelper()
		{
			Destroy();
		}

		internal void Destroy()
		{
			m_wgStream.Destroy();
		}

		internal IntPtr GetPointer()
		{
			return m_wgStream.GetPointer();
		}

		/// <summary>
		/// Returns how many bytes the stream actually read, which can be fewer than uiToRead or 0
		/// at end of stream. Only that many bytes are copied to pvMem, and a null pvMem discards
		/// the data. uiToRead must fit in an int for the casts.
		/// </summary>
		internal uint ReadUsingHeap(IntPtr pvMem, uint uiToRead)
		{
			byte[] buffer = new byte[uiToRead];
			uint bytesRead = (uint)m_objUserStream.Read(buffer, 0, (int)uiToRead);
			if (pvMem != System.IntPtr.Zero)
			{
				System.Runtime.InteropServices.Marshal.Copy(buffer, 0, pvMem, (int)bytesRead);
			}
			return bytesRead;
		}

		/// <summary>
		/// Counts the bytes written as the change in stream position, so the stream must support
		/// Seek. For example, position 100 before the write and 110 after gives 10. A null pvMem
		/// writes uiToWrite zero bytes.
		/// </summary>
		internal uint WriteUsingHeap(IntPtr pvMem, uint uiToWrite)
		{
			long position = m_objUserStream.Seek(0L, System.IO.SeekOrigin.Current);
			byte[] buffer = new byte[uiToWrite];
			if (pvMem != System.IntPtr.Zero)
			{
				System.Runtime.InteropServices.Marshal.Copy(pvMem, buffer, 0, (int)uiToWrite);
			}
			m_objUserStream.Write(buffer, 0, (int)uiToWrite);
			return (uint)(m_objUserStream.Seek(0L, System.IO.SeekOrigin.Current) - position);
		}

		/// <summary>
		/// Origins other than CURRENT and END fall through to Begin; the new position is returned
		/// as an unsigned value.
		/// </summary>
		internal ulong Seek(long iOffset, IDRS_SEEK_POSITION spFrom)
		{
			long newPosition = 0L;
			switch (spFrom)
			{
			case IDRS_SEEK_POSITION.IDRS_SEEK_POSITION_CURRENT:
				newPosition = m_objUserStream.Seek(iOffset, System.IO.SeekOrigin.Current);
				break;
			case IDRS_SEEK_POSITION.IDRS_SEEK_POSITION_END:
				newPosition = m_objUserStream.Seek(iOffset, System.IO.SeekOrigin.End);
				break;
			case IDRS_SEEK_POSITION.IDRS_SEEK_POSITION_BEGIN:
			default:
				newPosition = m_objUserStream.Seek(iOffset, System.IO.SeekOrigin.Begin);
				break;
			}
			return (ulong)newPosition;
		}

		/// <summary>
		/// Counts as open if the stream can either read or write; 1 means true and 0 false, as in
		/// the two checks below.
		/// </summary>
		internal int IsOpen()
		{
			if (!m_objUserStream.CanRead && !m_objUserStream.CanWrite)
			{
				return 0;
			}
			return 1;
		}

		internal int IsWriteOpen()
		{
			if (!m_objUserStream.CanWrite)
			{
				return 0;
			}
			return 1;
		}

		internal int IsReadOpen()
		{
			if (!m_objUserStream.CanRead)
			{
				return 0;
			}
			return 1;
		}
	}
}
