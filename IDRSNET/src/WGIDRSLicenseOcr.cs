/*
 * Wraps a native license object through static P/Invoke bindings. Every binding uses the Cdecl
 * convention and reports failure through an idrs_exception struct passed by reference. Each
 * instance method builds a fresh idrs_exception, makes one native call on m_classPointer, and
 * throws CIDRSException when ErrorCode is above zero. The Create overloads set
 * m_isClassPointerFromCreate only after the native call succeeds, and Destroy frees the native
 * object only when that flag is set. Because of this, a pointer attached through the constructor
 * or SetPointer is never freed here. The resources path is sent as ANSI or UTF-16, depending on
 * WrapperGlue.IsWideCharacter().
 */
using System;
using System.Runtime.InteropServices;

namespace IDRSNET
{
	internal class WGIDRSLicenseOcr : IDRSNET.WrapperGlue
	{
		[System.Runtime.InteropServices.DllImport(WrapperGlue.s_strDLLName, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="CIDRSLicenseOcr_Create")]
		private static extern System.IntPtr CIDRSLicenseOcr_Create(ref idrs_exception pargException);
		[System.Runtime.InteropServices.DllImport(WrapperGlue.s_strDLLName, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="CIDRSLicenseOcr_Create2")]
		private static extern System.IntPtr CIDRSLicenseOcr_Create2(IDRS_LICENSE_TYPE ltLicenseType, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)] string strSoftwareKey, ref idrs_exception pargException);
		/// <summary>
		/// Create3_A and Create3_W bind the same native entry point and differ only in how
		/// strResourcesPath is marshaled: LPStr (ANSI) for _A and LPWStr (UTF-16) for _W. The
		/// software key is LPStr in both.
		/// </summary>
		[System.Runtime.InteropServices.DllImport(WrapperGlue.s_strDLLName, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="CIDRSLicenseOcr_Create3")]
		private static extern System.IntPtr CIDRSLicenseOcr_Create3_A(IDRS_LICENSE_TYPE ltLicenseType, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)] string strSoftwareKey, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)] string strResourcesPath, ref idrs_exception pargException);
		[System.Runtime.InteropServices.DllImport(WrapperGlue.s_strDLLName, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="CIDRSLicenseOcr_Create3")]
		private static extern System.IntPtr CIDRSLicenseOcr_Create3_W(IDRS_LICENSE_TYPE ltLicenseType, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)] string strSoftwareKey, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] string strResourcesPath, ref idrs_exception pargException);
		[System.Runtime.InteropServices.DllImport(WrapperGlue.s_strDLLName, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="CIDRSLicenseOcr_Destroy")]
		private static extern void CIDRSLicenseOcr_Destroy(System.IntPtr argCIDRSLicenseOcr, ref idrs_exception pargException);
		/// <summary>
		/// The SetResourcesPath pair also shares one entry point, and SetResourcesPath picks one of
		/// them on each call so that the path's encoding follows IsWideCharacter().
		/// </summary>
		[System.Runtime.InteropServices.DllImport(WrapperGlue.s_strDLLName, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="CIDRSLicenseOcr_SetResourcesPath")]
		private static extern void CIDRSLicenseOcr_SetResourcesPath_A(System.IntPtr argCIDRSLicenseOcr, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)] string strResourcesPath, ref idrs_exception pargException);
		[System.Runtime.InteropServices.DllImport(WrapperGlue.s_strDLLName, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="CIDRSLicenseOcr_SetResourcesPath")]
		private static extern void CIDRSLicenseOcr_SetResourcesPath_W(System.IntPtr argCIDRSLicenseOcr, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] string strResourcesPath, ref idrs_exception pargException);
		[System.Runtime.InteropServices.DllImport(WrapperGlue.s_strDLLName, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="CIDRSLicenseOcr_GetResourcesPath")]
		private static extern System.IntPtr CIDRSLicenseOcr_GetResourcesPath(System.IntPtr argCIDRSLicenseOcr, ref idrs_exception pargException);

		/// <summary>
		/// Attaches to an existing native pointer. With isFromCreate left false, the pointer counts
		/// as borrowed and Destroy will not free it. SetDllImportResolver runs before any native
		/// call, as in every constructor of these wrappers.
		/// </summary>
		internal WGIDRSLicenseOcr(IntPtr ptr, bool isFromCreate = false)
		{
			IDRSNET.WrapperGlue.SetDllImportResolver();
			m_classPointer = ptr;
			m_isClassPointerFromCreate = isFromCreate;
		}

		internal System.IntPtr Create()
		{
			idrs_exception idrs_exception;
			idrs_exception = new idrs_exception();
			// The flag is cleared before the native call because m_classPointer is overwritten
			// even when the call fails. If this method then throws, Destroy sees the flag as false
			// and skips that pointer.
			this.m_isClassPointerFromCreate = false;
			this.m_classPointer = CIDRSLicenseOcr_Create(ref (idrs_exception));
			// Only a positive ErrorCode counts as failure. A zero or negative code lets the
			// returned pointer through as a success.
			if (idrs_exception.ErrorCode > 0)
			{
				throw new CIDRSException(idrs_exception);
			}
			this.m_isClassPointerFromCreate = true;
			return this.m_classPointer;
		}

		internal System.IntPtr Create(IDRS_LICENSE_TYPE ltLicenseType, string strSoftwareKey)
		{
			idrs_exception idrs_exception;
			idrs_exception = new idrs_exception();
			this.m_isClassPointerFromCreate = false;
			this.m_classPointer = CIDRSLicenseOcr_Create2(ltLicenseType, strSoftwareKey, ref (idrs_exception));
			if (idrs_exception.ErrorCode > 0)
			{
				throw new CIDRSException(idrs_exception);
			}
			this.m_isClassPointerFromCreate = true;
			return this.m_classPointer;
		}

		internal System.IntPtr Create(IDRS_LICENSE_TYPE ltLicenseType, string strSoftwareKey, string strResourcesPath)
		{
			idrs_exception idrs_exception;
			idrs_exception = new idrs_exception();
			this.m_isClassPointerFromCreate = false;
			// Only the resources path changes encoding here. For example, when IsWideCharacter()
			// is true the path goes out as UTF-16 through Create3_W; otherwise it goes out as ANSI
			// through Create3_A.
			if (WrapperGlue.IsWideCharacter())
			{
				this.m_classPointer = CIDRSLicenseOcr_Create3_W(ltLicenseType, strSoftwareKey, strResourcesPath, ref (idrs_exception));
			}
			else
			{
				this.m_classPointer = CIDRSLicenseOcr_Create3_A(ltLicenseType, strSoftwareKey, strResourcesPath, ref (idrs_exception));
			}
			if (idrs_exception.ErrorCode > 0)
			{
				throw new CIDRSException(idrs_exception);
			}
			this.m_isClassPointerFromCreate = true;
			return this.m_classPointer;
		}

		/// <summary>
		/// Sets no pointer. A Create overload or SetPointer has to run before any member that
		/// passes m_classPointer to the native side.
		/// </summary>
		internal WGIDRSLicenseOcr()
		{
			IDRSNET.WrapperGlue.SetDllImportResolver();
		}

		internal void Destroy()
		{
			// Returns early for borrowed pointers and for pointers already cleared. So calling
			// Destroy twice after a Create frees the native object only once.
			if (!m_isClassPointerFromCreate || m_classPointer == System.IntPtr.Zero)
			{
				return;
			}
			idrs_exception idrs_exception;
			idrs_exception = new idrs_exception();
			CIDRSLicenseOcr_Destroy(m_classPointer, ref (idrs_exception));
			// On a reported error the throw happens before the pointer is cleared. m_classPointer
			// and the flag stay as they were, and a later Destroy calls the native destroy again.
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
		/// Replaces the pointer without freeing the old one and marks the new one as borrowed. A
		/// pointer this wrapper created and has not yet destroyed is out of Destroy's reach after
		/// this call.
		/// </summary>
		internal void SetPointer(IntPtr ptr)
		{
			m_classPointer = ptr;
			m_isClassPointerFromCreate = false;
		}

		internal void SetResourcesPath(string strResourcesPath)
		{
			idrs_exception idrs_exception;
			idrs_exception = new idrs_exception();
			if (WrapperGlue.IsWideCharacter())
			{
				CIDRSLicenseOcr_SetResourcesPath_W(m_classPointer, strResourcesPath, ref (idrs_exception));
			}
			else
			{
				CIDRSLicenseOcr_SetResourcesPath_A(m_classPointer, strResourcesPath, ref (idrs_exception));
			}
			if (idrs_exception.ErrorCode > 0)
			{
				throw new CIDRSException(idrs_exception);
			}
		}

		internal string GetResourcesPath()
		{
			idrs_exception idrs_exception;
			idrs_exception = new idrs_exception();
			System.IntPtr ptr;
			ptr = CIDRSLicenseOcr_GetResourcesPath(m_classPointer, ref (idrs_exception));
			if (idrs_exception.ErrorCode > 0)
			{
				throw new CIDRSException(idrs_exception);
			}
			// The native call returns a pointer rather than filling a buffer.
			// WrapperGlue.GetStringFromIntPtr converts it only after the error check, so a failed
			// call never reaches the conversion.
			return WrapperGlue.GetStringFromIntPtr(ptr);
		}
	}
}
