/*
 * Wraps a native, index-addressed collection of IDRS_LANGUAGE values. A set is built from one
 * language or from an array. Add, RemoveAt, Remove and RemoveAll change it; GetAt, GetCount, Find
 * and IsInSet read it. Each of these methods forwards m_classPointer to one Cdecl native function
 * and throws CIDRSException on a positive ErrorCode. Native int results become bool, with any
 * nonzero value meaning true. Clone and IsEqual exchange CLanguageSet objects by their raw
 * pointers, and Destroy frees only a set that one of this wrapper's Create overloads made.
 */
using System;
using System.Runtime.InteropServices;

namespace IDRSNET
{
	internal class WGLanguageSet : IDRSNET.WrapperGlue
	{
		[System.Runtime.InteropServices.DllImport(WrapperGlue.s_strDLLName, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="CLanguageSet_Create")]
		private static extern System.IntPtr CLanguageSet_Create(IDRS_LANGUAGE lLanguage, ref idrs_exception pargException);
		/// <summary>
		/// Array imports pass IDRS_LANGUAGE[] as LPArray together with a separate count. The Create
		/// and Add wrappers always supply the array's Length as that count, so the two cannot
		/// disagree.
		/// </summary>
		[System.Runtime.InteropServices.DllImport(WrapperGlue.s_strDLLName, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="CLanguageSet_Create2")]
		private static extern System.IntPtr CLanguageSet_Create2([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPArray)] IDRS_LANGUAGE[] xlLanguages, uint uiLanguageCount, ref idrs_exception pargException);
		[System.Runtime.InteropServices.DllImport(WrapperGlue.s_strDLLName, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="CLanguageSet_Destroy")]
		private static extern void CLanguageSet_Destroy(System.IntPtr argCLanguageSet, ref idrs_exception pargException);
		[System.Runtime.InteropServices.DllImport(WrapperGlue.s_strDLLName, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="CLanguageSet_Add")]
		private static extern void CLanguageSet_Add(System.IntPtr argCLanguageSet, IDRS_LANGUAGE lLanguage, ref idrs_exception pargException);
		[System.Runtime.InteropServices.DllImport(WrapperGlue.s_strDLLName, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="CLanguageSet_Add2")]
		private static extern void CLanguageSet_Add2(System.IntPtr argCLanguageSet, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPArray)] IDRS_LANGUAGE[] xlLanguages, uint uiLanguagesCount, ref idrs_exception pargException);
		[System.Runtime.InteropServices.DllImport(WrapperGlue.s_strDLLName, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="CLanguageSet_GetAt")]
		private static extern IDRS_LANGUAGE CLanguageSet_GetAt(System.IntPtr argCLanguageSet, uint uiIndex, ref idrs_exception pargException);
		/// <summary>
		/// GetAt2 writes into an array that the caller allocates. Nothing in this wrapper checks
		/// uiCount against xElements.Length, so the caller must size the array.
		/// </summary>
		[System.Runtime.InteropServices.DllImport(WrapperGlue.s_strDLLName, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="CLanguageSet_GetAt2")]
		private static extern void CLanguageSet_GetAt2(System.IntPtr argCLanguageSet, uint uiStartIndex, uint uiCount, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPArray)] IDRS_LANGUAGE[] xElements, ref idrs_exception pargException);
		[System.Runtime.InteropServices.DllImport(WrapperGlue.s_strDLLName, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="CLanguageSet_GetCount")]
		private static extern uint CLanguageSet_GetCount(System.IntPtr argCLanguageSet, ref idrs_exception pargException);
		[System.Runtime.InteropServices.DllImport(WrapperGlue.s_strDLLName, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="CLanguageSet_RemoveAt")]
		private static extern void CLanguageSet_RemoveAt(System.IntPtr argCLanguageSet, uint uiIndex, ref idrs_exception pargException);
		[System.Runtime.InteropServices.DllImport(WrapperGlue.s_strDLLName, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="CLanguageSet_Remove")]
		private static extern int CLanguageSet_Remove(System.IntPtr argCLanguageSet, IDRS_LANGUAGE lLanguage, ref idrs_exception pargException);
		[System.Runtime.InteropServices.DllImport(WrapperGlue.s_strDLLName, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="CLanguageSet_RemoveAll")]
		private static extern void CLanguageSet_RemoveAll(System.IntPtr argCLanguageSet, ref idrs_exception pargException);
		[System.Runtime.InteropServices.DllImport(WrapperGlue.s_strDLLName, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="CLanguageSet_Find")]
		private static extern int CLanguageSet_Find(System.IntPtr argCLanguageSet, IDRS_LANGUAGE lLanguage, ref uint uiIndex, ref idrs_exception pargException);
		[System.Runtime.InteropServices.DllImport(WrapperGlue.s_strDLLName, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="CLanguageSet_IsInSet")]
		private static extern int CLanguageSet_IsInSet(System.IntPtr argCLanguageSet, IDRS_LANGUAGE lLanguage, ref idrs_exception pargException);
		[System.Runtime.InteropServices.DllImport(WrapperGlue.s_strDLLName, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="CLanguageSet_Clone")]
		private static extern System.IntPtr CLanguageSet_Clone(System.IntPtr argCLanguageSet, ref idrs_exception pargException);
		[System.Runtime.InteropServices.DllImport(WrapperGlue.s_strDLLName, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="CLanguageSet_IsEqual")]
		private static extern int CLanguageSet_IsEqual(System.IntPtr argCLanguageSet, System.IntPtr argLanguageSet, ref idrs_exception pargException);

		/// <summary>
		/// Attaches to an existing native set. Unless isFromCreate is true, the set is borrowed and
		/// Destroy will not free it.
		/// </summary>
		internal WGLanguageSet(IntPtr ptr, bool isFromCreate = false)
		{
			IDRSNET.WrapperGlue.SetDllImportResolver();
			m_classPointer = ptr;
			m_isClassPointerFromCreate = isFromCreate;
		}

		/// <summary>
		/// Starts a set from a single language. Ownership is recorded only after the error check
		/// passes.
		/// </summary>
		internal System.IntPtr Create(IDRS_LANGUAGE lLanguage)
		{
			idrs_exception ex;
			ex = new idrs_exception();
			this.m_isClassPointerFromCreate = false;
			this.m_classPointer = CLanguageSet_Create(lLanguage, ref ex);
			if (ex.ErrorCode > 0)
			{
				throw new CIDRSException(ex);
			}
			this.m_isClassPointerFromCreate = true;
			return this.m_classPointer;
		}

		/// <summary>
		/// Example: an array of three languages is sent with a count of 3, and an empty array is
		/// sent with a count of 0. A null array throws NullReferenceException at xlLanguages.Length
		/// before the native call. In that case m_classPointer keeps its old value, but the
		/// ownership flag has already been cleared.
		/// </summary>
		internal System.IntPtr Create(IDRS_LANGUAGE[] xlLanguages)
		{
			idrs_exception ex;
			ex = new idrs_exception();
			// Cleared first because m_classPointer is assigned even when the native call fails. A
			// thrown CIDRSException then leaves a pointer that Destroy will skip.
			this.m_isClassPointerFromCreate = false;
			this.m_classPointer = CLanguageSet_Create2(xlLanguages, (uint) xlLanguages.Length, ref ex);
			if (ex.ErrorCode > 0)
			{
				throw new CIDRSException(ex);
			}
			this.m_isClassPointerFromCreate = true;
			return this.m_classPointer;
		}

		/// <summary>
		/// No pointer is set here. Create or SetPointer must come first, since every member passes
		/// m_classPointer to native code.
		/// </summary>
		internal WGLanguageSet()
		{
			IDRSNET.WrapperGlue.SetDllImportResolver();
		}

		internal void Destroy()
		{
			// Returns early for borrowed or already-cleared pointers, so repeated Destroy calls
			// free a created set only once.
			if (!m_isClassPointerFromCreate || m_classPointer == System.IntPtr.Zero)
			{
				return;
			}
			idrs_exception ex;
			ex = new idrs_exception();
			// A reported error throws before the pointer is cleared, leaving the set still marked
			// as owned for another Destroy attempt.
			CLanguageSet_Destroy(m_classPointer, ref ex);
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
		/// The previous pointer is dropped without being freed. The new pointer is borrowed, so
		/// Destroy never releases it.
		/// </summary>
		internal void SetPointer(IntPtr ptr)
		{
			m_classPointer = ptr;
			m_isClassPointerFromCreate = false;
		}

		internal void Add(IDRS_LANGUAGE lLanguage)
		{
			idrs_exception ex;
			ex = new idrs_exception();
			CLanguageSet_Add(m_classPointer, lLanguage, ref ex);
			if (ex.ErrorCode > 0)
			{
				throw new CIDRSException(ex);
			}
		}

		/// <summary>
		/// The count is taken from xlLanguages.Length, so a null array throws
		/// NullReferenceException before any native call, and an empty array sends a count of 0.
		/// </summary>
		internal void Add(IDRS_LANGUAGE[] xlLanguages)
		{
			idrs_exception ex;
			ex = new idrs_exception();
			CLanguageSet_Add2(m_classPointer, xlLanguages, (uint) xlLanguages.Length, ref ex);
			if (ex.ErrorCode > 0)
			{
				throw new CIDRSException(ex);
			}
		}

		/// <summary>
		/// The index goes to the native side unchecked. Any failure the native call reports for it
		/// surfaces as CIDRSException.
		/// </summary>
		internal IDRS_LANGUAGE GetAt(uint uiIndex)
		{
			idrs_exception ex;
			ex = new idrs_exception();
			IDRS_LANGUAGE lLanguage;
			lLanguage = CLanguageSet_GetAt(m_classPointer, uiIndex, ref ex);
			if (ex.ErrorCode > 0)
			{
				throw new CIDRSException(ex);
			}
			return lLanguage;
		}

		internal void GetAt(uint uiStartIndex, uint uiCount, IDRS_LANGUAGE[] xElements)
		{
			idrs_exception ex;
			ex = new idrs_exception();
			// An IDRS_LANGUAGE[] is blittable, so the marshaler pins it for the call and the
			// native writes appear in the caller's xElements directly.
			CLanguageSet_GetAt2(m_classPointer, uiStartIndex, uiCount, xElements, ref ex);
			if (ex.ErrorCode > 0)
			{
				throw new CIDRSException(ex);
			}
		}

		internal uint GetCount()
		{
			idrs_exception ex;
			ex = new idrs_exception();
			uint uiCount;
			uiCount = CLanguageSet_GetCount(m_classPointer, ref ex);
			if (ex.ErrorCode > 0)
			{
				throw new CIDRSException(ex);
			}
			return uiCount;
		}

		internal void RemoveAt(uint uiIndex)
		{
			idrs_exception ex;
			ex = new idrs_exception();
			CLanguageSet_RemoveAt(m_classPointer, uiIndex, ref ex);
			if (ex.ErrorCode > 0)
			{
				throw new CIDRSException(ex);
			}
		}

		/// <summary>
		/// The int result becomes bool only after the error check passes: any nonzero value gives
		/// true, and zero gives false.
		/// </summary>
		internal bool Remove(IDRS_LANGUAGE lLanguage)
		{
			idrs_exception ex;
			ex = new idrs_exception();
			int iRemoved;
			iRemoved = CLanguageSet_Remove(m_classPointer, lLanguage, ref ex);
			if (ex.ErrorCode > 0)
			{
				throw new CIDRSException(ex);
			}
			if (iRemoved != 0)
			{
				return true;
			}
			return false;
		}

		internal void RemoveAll()
		{
			idrs_exception ex;
			ex = new idrs_exception();
			CLanguageSet_RemoveAll(m_classPointer, ref ex);
			if (ex.ErrorCode > 0)
			{
				throw new CIDRSException(ex);
			}
		}

		/// <summary>
		/// uiIndex is passed by reference straight to the native call, so its value on return is
		/// whatever the native side left there. The bool comes from the nonzero test on the int
		/// result.
		/// </summary>
		internal bool Find(IDRS_LANGUAGE lLanguage, ref uint uiIndex)
		{
			idrs_exception ex;
			ex = new idrs_exception();
			int iFound;
			iFound = CLanguageSet_Find(m_classPointer, lLanguage, ref uiIndex, ref ex);
			if (ex.ErrorCode > 0)
			{
				throw new CIDRSException(ex);
			}
			if (iFound != 0)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Uses the same nonzero-to-true mapping as Remove and Find, without an index
		/// out-parameter.
		/// </summary>
		internal bool IsInSet(IDRS_LANGUAGE lLanguage)
		{
			idrs_exception ex;
			ex = new idrs_exception();
			int iInSet;
			iInSet = CLanguageSet_IsInSet(m_classPointer, lLanguage, ref ex);
			if (ex.ErrorCode > 0)
			{
				throw new CIDRSException(ex);
			}
			if (iInSet != 0)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// The native clone is a separate object from m_classPointer. It is wrapped in a new
		/// CLanguageSet with true as the second constructor argument, which is the same pattern
		/// GetNextPage uses for pages.
		/// </summary>
		internal IDRSNET.CLanguageSet Clone()
		{
			idrs_exception ex;
			ex = new idrs_exception();
			System.IntPtr ptrClone;
			ptrClone = CLanguageSet_Clone(m_classPointer, ref ex);
			if (ex.ErrorCode > 0)
			{
				throw new CIDRSException(ex);
			}
			return new IDRSNET.CLanguageSet(ptrClone, true);
		}

		/// <summary>
		/// The other set crosses as its raw pointer from GetPointer(). A null argLanguageSet
		/// therefore throws NullReferenceException before the native call is made.
		/// </summary>
		internal bool IsEqual(IDRSNET.CLanguageSet argLanguageSet)
		{
			idrs_exception ex;
			ex = new idrs_exception();
			int iEqual;
			iEqual = CLanguageSet_IsEqual(m_classPointer, argLanguageSet.GetPointer(), ref ex);
			if (ex.ErrorCode > 0)
			{
				throw new CIDRSException(ex);
			}
			if (iEqual != 0)
			{
				return true;
			}
			return false;
		}
	}
}
