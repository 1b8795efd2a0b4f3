/*
 * Wraps a native in-memory set of pages that CPage objects are put into and pages are read back
 * from. Create starts the set empty or from one page, and Add passes further pages by their raw
 * pointers. GetPageCount, Seek and GetNextPage query the set. Each method forwards m_classPointer
 * to one Cdecl native function and throws CIDRSException on a positive ErrorCode. GetNextPage
 * turns a zero native pointer into null. As with the other wrappers, Destroy frees only a set made
 * by a Create overload.
 */
using System;
using System.Runtime.InteropServices;

namespace IDRSNET
{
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
		/// Attaches to an existing native set. With isFromCreate false the set is borrowed and
		/// Destroy leaves it in place.
		/// </summary>
		internal WGMemoryPageSet(IntPtr ptr, bool isFromCreate = false)
		{
			IDRSNET.WrapperGlue.SetDllImportResolver();
			m_classPointer = ptr;
			m_isClassPointerFromCreate = isFromCreate;
		}

		internal System.IntPtr Create()
		{
			idrs_exception ex;
			ex = new idrs_exception();
			this.m_isClassPointerFromCreate = false;
			this.m_classPointer = CMemoryPageSet_Create(ref ex);
			if (ex.ErrorCode > 0)
			{
				throw new CIDRSException(ex);
			}
			this.m_isClassPointerFromCreate = true;
			return this.m_classPointer;
		}

		/// <summary>
		/// Only the page's raw pointer crosses to the native side, so a null argPage throws
		/// NullReferenceException before the call. The ownership flag has already been cleared by
		/// then.
		/// </summary>
		internal System.IntPtr Create(IDRSNET.CPage argPage)
		{
			idrs_exception ex;
			ex = new idrs_exception();
			this.m_isClassPointerFromCreate = false;
			this.m_classPointer = CMemoryPageSet_Create2(argPage.GetPointer(), ref ex);
			if (ex.ErrorCode > 0)
			{
				throw new CIDRSException(ex);
			}
			this.m_isClassPointerFromCreate = true;
			return this.m_classPointer;
		}

		/// <summary>
		/// Sets no pointer, so Create or SetPointer must run before any member that uses
		/// m_classPointer.
		/// </summary>
		internal WGMemoryPageSet()
		{
			IDRSNET.WrapperGlue.SetDllImportResolver();
		}

		internal void Destroy()
		{
			// Returns early for borrowed or already-cleared pointers, so a created set is
			// destroyed at most once per successful call.
			if (!m_isClassPointerFromCreate || m_classPointer == System.IntPtr.Zero)
			{
				return;
			}
			idrs_exception ex;
			ex = new idrs_exception();
			CMemoryPageSet_Destroy(m_classPointer, ref ex);
			if (ex.ErrorCode > 0)
			{
				throw new CIDRSException(ex);
			}
			m_classPointer = System.IntPtr.Zero;
		}

		internal System.IntPtr GetPointer()
		{
			return m_classPointer;
		}

		/// <summary>
		/// Drops the current pointer without freeing it and treats the new one as borrowed.
		/// </summary>
		internal void SetPointer(IntPtr ptr)
		{
			m_classPointer = ptr;
			m_isClassPointerFromCreate = false;
		}

		internal uint GetPageCount()
		{
			idrs_exception ex;
			ex = new idrs_exception();
			uint uiPageCount;
			uiPageCount = CMemoryPageSet_GetPageCount(m_classPointer, ref ex);
			if (ex.ErrorCode > 0)
			{
				throw new CIDRSException(ex);
			}
			return uiPageCount;
		}

		/// <summary>
		/// iOffset is signed and is passed along with spSeekPosition unchanged. The uint result is
		/// returned as the native side gives it.
		/// </summary>
		internal uint Seek(int iOffset, IDRS_SEEK_POSITION spSeekPosition)
		{
			idrs_exception ex;
			ex = new idrs_exception();
			uint uiResult;
			uiResult = CMemoryPageSet_Seek(m_classPointer, iOffset, spSeekPosition, ref ex);
			if (ex.ErrorCode > 0)
			{
				throw new CIDRSException(ex);
			}
			return uiResult;
		}

		/// <summary>
		/// This wrapper keeps no reference to argPage itself; only its pointer is handed to the
		/// native set. A null argPage throws NullReferenceException at GetPointer().
		/// </summary>
		internal void Add(IDRSNET.CPage argPage)
		{
			idrs_exception ex;
			ex = new idrs_exception();
			CMemoryPageSet_Add(m_classPointer, argPage.GetPointer(), ref ex);
			if (ex.ErrorCode > 0)
			{
				throw new CIDRSException(ex);
			}
		}

		internal IDRSNET.CDocumentOutputPage GetNextPage()
		{
			idrs_exception ex;
			ex = new idrs_exception();
			System.IntPtr ptrPage;
			ptrPage = CMemoryPageSet_GetNextPage(m_classPointer, ref ex);
			if (ex.ErrorCode > 0)
			{
				throw new CIDRSException(ex);
			}
			// A zero pointer maps to null instead of a wrapper around zero, so a caller can keep
			// reading pages until null comes back. A non-zero pointer is wrapped with true as the
			// second argument, as Clone does for language sets.
			return ptrPage == System.IntPtr.Zero ? null : new IDRSNET.CDocumentOutputPage(ptrPage, true);
		}
	}
}
