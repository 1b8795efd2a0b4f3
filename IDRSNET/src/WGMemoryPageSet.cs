using System;
using System.Runtime.InteropServices;

namespace IDRSNET
{
	/// <summary>
	/// Wraps a native in-memory page set with a read position moved by Seek and advanced by
	/// GetNextPage. Freeing follows the same rule as the other wrappers.
	/// </summary>
	internal class WGMemoryPageSet : IDRSNET.WrapperGlue
	{
		[System.Runtime.InteropServices.DllImport(WrapperGlue.s_strDLLName, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="CMemoryPageSet_Create")]
		private static extern System.IntPtr CMemoryPageSet_Create(ref idrs_exception pargException);
		[System.Runtime.InteropServices.DllImport(WrapperGlue.s_strDLLName, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="CMemoryPageSet_Create2")]
		private static extern System.IntPtr CMemoryPageSet_Create2(System.IntPtr argPage, ref idrs_exception pargException);
		[System.Runtime.InteropServices.DllImport(WrapperGlue.s_strDLLName, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="CMemoryPageSet_Destroy")]
		private static extern void CMemoryPageSet_Destroy(System.IntPtr argCMemoryPageSet, ref idrs_exception pargException);
		[System.Runtime.InteropServices.DllImport(WrapperGlue.s_strDLLName, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="CMemoryPageSet_GetPageCount")]
		private static extern uint CMemoryPageSet_GetPageCount(System.IntPtr argCMemoryPageSet, ref idrs_exception pargException);
		[System.Runtime.InteropServices.DllImport(WrapperGlue.s_strDLLName, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="CMemoryPageSet_Seek")]
		private static extern uint CMemoryPageSet_Seek(System.IntPtr argCMemoryPageSet, int iOffset, IDRS_SEEK_POSITION spSeekPosition, ref idrs_exception pargException);
		[System.Runtime.InteropServices.DllImport(WrapperGlue.s_strDLLName, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="CMemoryPageSet_Add")]
		private static extern void CMemoryPageSet_Add(System.IntPtr argCMemoryPageSet, System.IntPtr argPage, ref idrs_exception pargException);
		[System.Runtime.InteropServices.DllImport(WrapperGlue.s_strDLLName, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="CMemoryPageSet_GetNextPage")]
		private static extern System.IntPtr CMemoryPageSet_GetNextPage(System.IntPtr argCMemoryPageSet, ref idrs_exception pargException);

		/// <summary>
		/// Adopts an existing pointer; isFromCreate decides whether Destroy frees it.
		/// </summary>
		internal WGMemoryPageSet(IntPtr ptr, bool isFromCreate = false)
		{
			IDRSNET.WrapperGlue.SetDllImportResolver();
			m_classPointer = ptr;
			m_isClassPointerFromCreate = isFromCreate;
		}

		internal System.IntPtr Create()
		{
			idrs_exception idrs_exception;
			idrs_exception = new idrs_exception();
			this.m_isClassPointerFromCreate = false;
			this.m_classPointer = CMemoryPageSet_Create(ref (idrs_exception));
			if (idrs_exception.ErrorCode > 0)
			{
				throw new CIDRSException(idrs_exception);
			}
			this.m_isClassPointerFromCreate = true;
			return this.m_classPointer;
		}

		/// <summary>
		/// argPage must not be null; only its native pointer is passed on.
		/// </summary>
		internal System.IntPtr Create(IDRSNET.CPage argPage)
		{
			idrs_exception idrs_exception;
			idrs_exception = new idrs_exception();
			this.m_isClassPointerFromCreate = false;
			this.m_classPointer = CMemoryPageSet_Create2(argPage.GetPointer(), ref (idrs_exception));
			if (idrs_exception.ErrorCode > 0)
			{
				throw new CIDRSException(idrs_exception);
			}
			this.m_isClassPointerFromCreate = true;
			return this.m_classPointer;
		}

		internal WGMemoryPageSet()
		{
			IDRSNET.WrapperGlue.SetDllImportResolver();
		}

		internal void Destroy()
		{
			// Borrowed or already released pointers are skipped, so a second call is harmless.
			if (!m_isClassPointerFromCreate || m_classPointer == System.IntPtr.Zero)
			{
				return;
			}
			idrs_exception idrs_exception;
			idrs_exception = new idrs_exception();
			CMemoryPageSet_Destroy(m_classPointer, ref (idrs_exception));
			if (idrs_exception.ErrorCode > 0)
			{
				throw new CIDRSException(idrs_exception);
			}
			m_classPointer = System.IntPtr.Zero;
		}

		internal System.IntPtr GetPointer()
		{
			return m_classPointer;
		}

		/// <summary>
		/// Replaces the pointer without freeing the old one and gives up ownership.
		/// </summary>
		internal void SetPointer(IntPtr ptr)
		{
			m_classPointer = ptr;
			m_isClassPointerFromCreate = false;
		}

		internal uint GetPageCount()
		{
			idrs_exception idrs_exception;
			idrs_exception = new idrs_exception();
			uint func_ret;
			func_ret = CMemoryPageSet_GetPageCount(m_classPointer, ref (idrs_exception));
			if (idrs_exception.ErrorCode > 0)
			{
				throw new CIDRSException(idrs_exception);
			}
			return func_ret;
		}

		/// <summary>
		/// The offset is signed so the position can move backward; the unsigned return comes
		/// straight from the native call.
		/// </summary>
		internal uint Seek(int iOffset, IDRS_SEEK_POSITION spSeekPosition)
		{
			idrs_exception idrs_exception;
			idrs_exception = new idrs_exception();
			uint func_ret;
			func_ret = CMemoryPageSet_Seek(m_classPointer, iOffset, spSeekPosition, ref (idrs_exception));
			if (idrs_exception.ErrorCode > 0)
			{
				throw new CIDRSException(idrs_exception);
			}
			return func_ret;
		}

		/// <summary>
		/// Only the page's native pointer is passed; the CPage wrapper keeps its own ownership.
		/// </summary>
		internal void Add(IDRSNET.CPage argPage)
		{
			idrs_exception idrs_exception;
			idrs_exception = new idrs_exception();
			CMemoryPageSet_Add(m_classPointer, argPage.GetPointer(), ref (idrs_exception));
			if (idrs_exception.ErrorCode > 0)
			{
				throw new CIDRSException(idrs_exception);
			}
		}

		internal IDRSNET.CDocumentOutputPage GetNextPage()
		{
			idrs_exception idrs_exception;
			idrs_exception = new idrs_exception();
			System.IntPtr func_ret;
			func_ret = CMemoryPageSet_GetNextPage(m_classPointer, ref (idrs_exception));
			if (idrs_exception.ErrorCode > 0)
			{
				throw new CIDRSException(idrs_exception);
			}
			// The returned page wrapper is marked as owning its pointer, so each page obtained
			// here must be destroyed by its caller.
			return func_ret == System.IntPtr.Zero ? null : new IDRSNET.CDocumentOutputPage(func_ret, true);
		}
	}
}
