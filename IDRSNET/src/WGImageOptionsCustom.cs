/*
 * Wraps a native image-options object that holds a file extension string and a uint of custom
 * data. As in the other wrappers, each method passes m_classPointer and a fresh idrs_exception to
 * one Cdecl native function and throws CIDRSException on a positive ErrorCode. The Create
 * overloads record ownership only after the native call succeeds, so Destroy frees only objects
 * they made. Extensions are sent as ANSI or UTF-16 depending on WrapperGlue.IsWideCharacter().
 * They are read back by copying into a fixed-size byte buffer.
 */
using System;
using System.Runtime.InteropServices;

namespace IDRSNET
{
	internal class WGImageOptionsCustom : IDRSNET.WrapperGlue
	{
		[System.Runtime.InteropServices.DllImport(WrapperGlue.s_strDLLName, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="CImageOptionsCustom_Create")]
		private static extern System.IntPtr CImageOptionsCustom_Create(ref idrs_exception pargException);
		/// <summary>
		/// Both Create2 imports target one native entry point; only the marshaling of
		/// strFileExtension differs, LPStr for _A and LPWStr for _W. uiCustomData crosses unchanged
		/// as a uint.
		/// </summary>
		[System.Runtime.InteropServices.DllImport(WrapperGlue.s_strDLLName, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="CImageOptionsCustom_Create2")]
		private static extern System.IntPtr CImageOptionsCustom_Create2_A([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)] string strFileExtension, uint uiCustomData, ref idrs_exception pargException);
		[System.Runtime.InteropServices.DllImport(WrapperGlue.s_strDLLName, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="CImageOptionsCustom_Create2")]
		private static extern System.IntPtr CImageOptionsCustom_Create2_W([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] string strFileExtension, uint uiCustomData, ref idrs_exception pargException);
		[System.Runtime.InteropServices.DllImport(WrapperGlue.s_strDLLName, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="CImageOptionsCustom_Destroy")]
		private static extern void CImageOptionsCustom_Destroy(System.IntPtr argCImageOptionsCustom, ref idrs_exception pargException);
		[System.Runtime.InteropServices.DllImport(WrapperGlue.s_strDLLName, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="CImageOptionsCustom_GetCustomData")]
		private static extern uint CImageOptionsCustom_GetCustomData(System.IntPtr argCImageOptionsCustom, ref idrs_exception pargException);
		/// <summary>
		/// The extension is read by having the native side fill a managed byte array up to
		/// uiBufferSize, not by returning a string pointer. A blittable byte[] passed as LPArray is
		/// pinned for the call, so the native writes land directly in the array.
		/// </summary>
		[System.Runtime.InteropServices.DllImport(WrapperGlue.s_strDLLName, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="CImageOptionsCustom_GetFileExtension")]
		private static extern int CImageOptionsCustom_GetFileExtension(System.IntPtr argCImageOptionsCustom, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPArray)] byte[] strFileExtension, uint uiBufferSize, ref idrs_exception pargException);
		[System.Runtime.InteropServices.DllImport(WrapperGlue.s_strDLLName, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="CImageOptionsCustom_SetCustomData")]
		private static extern void CImageOptionsCustom_SetCustomData(System.IntPtr argCImageOptionsCustom, uint uiCustomData, ref idrs_exception pargException);
		[System.Runtime.InteropServices.DllImport(WrapperGlue.s_strDLLName, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="CImageOptionsCustom_SetFileExtension")]
		private static extern void CImageOptionsCustom_SetFileExtension_A(System.IntPtr argCImageOptionsCustom, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)] string strFileExtension, ref idrs_exception pargException);
		[System.Runtime.InteropServices.DllImport(WrapperGlue.s_strDLLName, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="CImageOptionsCustom_SetFileExtension")]
		private static extern void CImageOptionsCustom_SetFileExtension_W(System.IntPtr argCImageOptionsCustom, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] string strFileExtension, ref idrs_exception pargException);

		/// <summary>
		/// Attaches to an existing native pointer. With the default isFromCreate of false, the
		/// pointer is borrowed and Destroy leaves it alone.
		/// </summary>
		internal WGImageOptionsCustom(IntPtr ptr, bool isFromCreate = false)
		{
			IDRSNET.WrapperGlue.SetDllImportResolver();
			m_classPointer = ptr;
			m_isClassPointerFromCreate = isFromCreate;
		}

		internal System.IntPtr Create()
		{
			idrs_exception ex;
			ex = new idrs_exception();
			// Ownership is dropped before the native call because m_classPointer is overwritten
			// even when the call fails. If this method throws, Destroy will not free that returned
			// value.
			this.m_isClassPointerFromCreate = false;
			this.m_classPointer = CImageOptionsCustom_Create(ref ex);
			if (ex.ErrorCode > 0)
			{
				throw new CIDRSException(ex);
			}
			this.m_isClassPointerFromCreate = true;
			return this.m_classPointer;
		}

		internal System.IntPtr Create(string strFileExtension, uint uiCustomData)
		{
			idrs_exception ex;
			ex = new idrs_exception();
			this.m_isClassPointerFromCreate = false;
			// Example: Create("tif", 7) sends "tif" as UTF-16 when IsWideCharacter() returns true
			// and as ANSI otherwise. The 7 passes through as a uint in both cases.
			if (WrapperGlue.IsWideCharacter())
			{
				this.m_classPointer = CImageOptionsCustom_Create2_W(strFileExtension, uiCustomData, ref ex);
			}
			else
			{
				this.m_classPointer = CImageOptionsCustom_Create2_A(strFileExtension, uiCustomData, ref ex);
			}
			if (ex.ErrorCode > 0)
			{
				throw new CIDRSException(ex);
			}
			this.m_isClassPointerFromCreate = true;
			return this.m_classPointer;
		}

		/// <summary>
		/// Leaves the pointer unset. Create or SetPointer must run before the getters and setters,
		/// which all hand m_classPointer to native code.
		/// </summary>
		internal WGImageOptionsCustom()
		{
			IDRSNET.WrapperGlue.SetDllImportResolver();
		}

		internal void Destroy()
		{
			// Borrowed or already-cleared pointers return here, so a second Destroy after a
			// successful one does nothing.
			if (!m_isClassPointerFromCreate || m_classPointer == System.IntPtr.Zero)
			{
				return;
			}
			idrs_exception ex;
			ex = new idrs_exception();
			// If this call reports an error, the exception skips the reset below. The pointer
			// stays owned, and a later Destroy tries the native destroy again.
			CImageOptionsCustom_Destroy(m_classPointer, ref ex);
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
		/// Swaps in a pointer without freeing the current one and marks it as not owned, so Destroy
		/// will never free the new pointer.
		/// </summary>
		internal void SetPointer(IntPtr ptr)
		{
			m_classPointer = ptr;
			m_isClassPointerFromCreate = false;
		}

		internal uint GetCustomData()
		{
			idrs_exception ex;
			ex = new idrs_exception();
			uint uiCustomData;
			// The value comes back exactly as the native side gives it, and the wrapper puts no
			// range on it.
			uiCustomData = CImageOptionsCustom_GetCustomData(m_classPointer, ref ex);
			if (ex.ErrorCode > 0)
			{
				throw new CIDRSException(ex);
			}
			return uiCustomData;
		}

		internal string GetFileExtension()
		{
			idrs_exception ex;
			ex = new idrs_exception();
			byte[] bArrFileExtension;
			bArrFileExtension = new byte[WG_BUF_MAX_SIZE];
			// The buffer and the size passed to the native side are both WG_BUF_MAX_SIZE, so the
			// native write cannot run past the array. The native return value is not used.
			CImageOptionsCustom_GetFileExtension(m_classPointer, bArrFileExtension, WG_BUF_MAX_SIZE, ref ex);
			if (ex.ErrorCode > 0)
			{
				throw new CIDRSException(ex);
			}
			// The buffer is converted only after the error check, so a failed call never produces
			// a string from a partly written buffer.
			return WrapperGlue.GetStringFromByteBuffer(bArrFileExtension);
		}

		internal void SetCustomData(uint uiCustomData)
		{
			idrs_exception ex;
			ex = new idrs_exception();
			CImageOptionsCustom_SetCustomData(m_classPointer, uiCustomData, ref ex);
			if (ex.ErrorCode > 0)
			{
				throw new CIDRSException(ex);
			}
		}

		internal void SetFileExtension(string strFileExtension)
		{
			idrs_exception ex;
			ex = new idrs_exception();
			// IsWideCharacter() is read again on each call, so the encoding is chosen per call
			// rather than fixed when the object was created.
			if (WrapperGlue.IsWideCharacter())
			{
				CImageOptionsCustom_SetFileExtension_W(m_classPointer, strFileExtension, ref ex);
			}
			else
			{
				CImageOptionsCustom_SetFileExtension_A(m_classPointer, strFileExtension, ref ex);
			}
			if (ex.ErrorCode > 0)
			{
				throw new CIDRSException(ex);
			}
		}
	}
}
