/*
 * Connects managed code and native streams in idrsc16.dll in both directions. Create hands six
 * delegates (read, write, seek and three open-state queries) to CStream_Create, which returns a
 * native stream that calls back through them. The remaining methods call the CStream_* exports on
 * the stored pointer and throw CIDRSException when the returned idrs_exception has a positive
 * error code. Only pointers made by Create are freed by Destroy; pointers passed to the
 * constructor with isFromCreate false stay with their producer.
 */
using System;
using System.Runtime.InteropServices;

namespace IDRSNET
{
	/// <summary>
	/// This class is the WrapperGlue class for IDRSStream
	/// This class allows us to directly manipulate the idrs lib C class from the C# side
	/// The functions are described in the C API guide
	/// </summary>
	internal class WGStream : WrapperGlue
	{
		/// <summary>
		/// Each delegate is marshalled as a native function pointer, and the native stream invokes
		/// them for its read, write, seek and open-state operations.
		/// </summary>
		[DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern IntPtr CStream_Create([MarshalAs(UnmanagedType.FunctionPtr)] PtrReadFn ptrReadFn
																	, [MarshalAs(UnmanagedType.FunctionPtr)] PtrWriteFn ptrWriteFn
																	, [MarshalAs(UnmanagedType.FunctionPtr)] PtrSeekFn ptrSeekFn
																	, [MarshalAs(UnmanagedType.FunctionPtr)] PtrIsOpenFn ptrIsOpenFn
																	, [MarshalAs(UnmanagedType.FunctionPtr)] PtrIsWriteOpenFn ptrIsWriteOpenFn
																	, [MarshalAs(UnmanagedType.FunctionPtr)] PtrIsReadOpenFn ptrIsReadOpenFn
																	, ref idrs_exception pargException);

		[DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern void CStream_Destroy(IntPtr argStream, ref idrs_exception pargException);

		[DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern Int32 IsNullObject(IntPtr argCObjPtr);

		[DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern UInt32 CStream_Read(IntPtr argCStream, IntPtr pvMem, UInt32 uiToRead, ref idrs_exception pargException);

		[DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern UInt32 CStream_Write(IntPtr argCStream, IntPtr pvMem, UInt32 uiToWrite, ref idrs_exception pargException);

		[DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern UInt64 CStream_Seek(IntPtr argCStream, Int64 iOffset, IDRS_SEEK_POSITION spFrom, ref idrs_exception pargException);

		[DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern int CStream_IsOpen(IntPtr argCStream, ref idrs_exception pargException);

		[DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern int CStream_IsWriteOpen(IntPtr argCStream, ref idrs_exception pargException);

		[DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern int CStream_IsReadOpen(IntPtr argCStream, ref idrs_exception pargException);


		/// <summary>
		/// Cdecl matches the calling convention declared for the native exports, so native code can
		/// invoke these callbacks directly.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		public delegate UInt32 PtrReadFn(IntPtr pvMem, UInt32 uiToRead);
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		public delegate UInt32 PtrWriteFn(IntPtr pvMem, UInt32 uiToWrite);
		/// <summary>
		/// iOffset is signed, so a negative value moves backward relative to the origin given by
		/// spFrom.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		public delegate UInt64 PtrSeekFn(Int64 iOffset, IDRS_SEEK_POSITION spFrom);
		/// <summary>
		/// The state callbacks return an int flag rather than bool, matching the int results of the
		/// native CStream_Is* exports.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		public delegate int PtrIsOpenFn();
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		public delegate int PtrIsWriteOpenFn();
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		public delegate int PtrIsReadOpenFn();



		internal WGStream()
		{
			WrapperGlue.SetDllImportResolver();
		}

		internal WGStream(IntPtr ptr, bool isFromCreate=false)
		{
			WrapperGlue.SetDllImportResolver();
			m_classPointer = ptr;
			m_isClassPointerFromCreate = isFromCreate;
		}

		/// <summary>
		/// Create does not keep the delegates. The caller must hold them for as long as the native
		/// stream may call back, or the garbage collector can reclaim them and leave dangling
		/// function pointers.
		/// </summary>
		internal void Create(PtrReadFn ptrReadFn, PtrWriteFn ptrWriteFn, PtrSeekFn ptrSeekFn, PtrIsOpenFn ptrIsOpenFn, PtrIsWriteOpenFn ptrIsWriteOpenFn, PtrIsReadOpenFn ptrIsReadOpenFn)
		{

			idrs_exception lException = new idrs_exception();

			// Cleared before the call, so a creation that throws is not later freed by Destroy.
			m_isClassPointerFromCreate = false;
			m_classPointer = CStream_Create(ptrReadFn, ptrWriteFn, ptrSeekFn, ptrIsOpenFn, ptrIsWriteOpenFn, ptrIsReadOpenFn, ref lException);
			if (lException.ErrorCode > 0)
				throw new CIDRSException(lException);
			m_isClassPointerFromCreate = true;
		}

		internal void Destroy()
		{
			// Borrowed and already-destroyed pointers are skipped, so a second call does nothing.
			if (m_isClassPointerFromCreate == false || m_classPointer == IntPtr.Zero)
				return;
			idrs_exception lException = new idrs_exception();

			CStream_Destroy(m_classPointer, ref lException);
			if (lException.ErrorCode > 0)
				throw new CIDRSException(lException);
			// Reset only after a successful destroy; if the native side reports an error, the
			// exception leaves the pointer set.
			m_classPointer = IntPtr.Zero;
		}

		internal IntPtr GetPointer()
		{
			return m_classPointer;
		}

		/// <summary>
		/// pvMem must point to unmanaged memory with room for uiToRead bytes. The method returns
		/// whatever count the native stream reports.
		/// </summary>
		internal UInt32 Read(IntPtr pvMem, UInt32 uiToRead)
		{
			idrs_exception lException = new idrs_exception();

			UInt32 lResult = CStream_Read(m_classPointer, pvMem, uiToRead, ref lException);
			if (lException.ErrorCode > 0)
				throw new CIDRSException(lException);
			return lResult;
		}
		/// <summary>
		/// pvMem must hold uiToWrite bytes of unmanaged data. The count the native stream reports
		/// is passed back unchanged.
		/// </summary>
		internal UInt32 Write(IntPtr pvMem, UInt32 uiToWrite)
		{
			idrs_exception lException = new idrs_exception();

			UInt32 lResult = CStream_Write(m_classPointer, pvMem, uiToWrite, ref lException);
			if (lException.ErrorCode > 0)
				throw new CIDRSException(lException);
			return lResult;
		}
		internal UInt64 Seek(Int64 iOffset, IDRS_SEEK_POSITION spFrom)
		{
			idrs_exception lException = new idrs_exception();

			// spFrom picks the reference point for iOffset, and the native 64-bit result is
			// returned as-is.
			UInt64 lResult = CStream_Seek(m_classPointer, iOffset, spFrom, ref lException);
			if (lException.ErrorCode > 0)
				throw new CIDRSException(lException);
			return lResult;
		}
		internal bool IsOpen()
		{
			idrs_exception lException = new idrs_exception();

			Int32 lResult = CStream_IsOpen(m_classPointer, ref lException);
			if (lException.ErrorCode > 0)
				throw new CIDRSException(lException);
			// Nonzero means open; the write and read checks below use the same mapping.
			if (lResult != 0)
				return true;
			return false;
		}
		internal bool IsWriteOpen()
		{
			idrs_exception lException = new idrs_exception();

			Int32 lResult = CStream_IsWriteOpen(m_classPointer, ref lException);
			if (lException.ErrorCode > 0)
				throw new CIDRSException(lException);
			if (lResult != 0)
				return true;
			return false;
		}
		internal bool IsReadOpen()
		{
			idrs_exception lException = new idrs_exception();

			// Queries read access separately from IsWriteOpen, so a stream can report one without
			// the other.
			Int32 lResult = CStream_IsReadOpen(m_classPointer, ref lException);
			if (lException.ErrorCode > 0)
				throw new CIDRSException(lException);
			if (lResult != 0)
				return true;
			return false;
		}
	}
}
