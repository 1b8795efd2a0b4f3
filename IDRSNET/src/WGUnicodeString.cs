/*
 * Binds a native Unicode string object in idrsc16.dll through cdecl P/Invoke and exposes each
 * export as an internal method. Every call passes an idrs_exception by reference, and a positive
 * ErrorCode on return is thrown as CIDRSException before any result is used. The native pointer
 * and its ownership flag live in the WrapperGlue base. Create and Create3 mark the pointer as
 * owned only after they succeed, SetPointer marks it as borrowed, and Destroy frees only an owned
 * pointer.
 */
using System;
using System.Runtime.InteropServices;

namespace IDRSNET
{
	internal class WGUnicodeString : WrapperGlue
	{
		/// <summary>
		/// Each string parameter is marshaled as the attribute on it says. Append and Remove3 send
		/// wide (LPWStr) text, while Append3 and Remove send ANSI (LPStr) text.
		/// </summary>
		[DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern IntPtr CUnicodeString_Create(uint uiInitialSize, ref idrs_exception pargException);

		[DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern IntPtr CUnicodeString_Create3([MarshalAs(UnmanagedType.LPWStr)] string wstr, ref idrs_exception pargException);

		[DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern IntPtr CUnicodeString_Create4([MarshalAs(UnmanagedType.LPStr)] string strAnsi, ref idrs_exception pargException);

		[DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern void CUnicodeString_Destroy(IntPtr argCUnicodeString, ref idrs_exception pargException);

		/// <summary>
		/// Clone treats a return value of 1 as meaning there is no object.
		/// </summary>
		[DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern int IsNullObject(IntPtr argCObjPtr);

		[DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern void CUnicodeString_Empty(IntPtr argCUnicodeString, ref idrs_exception pargException);

		[DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern IntPtr CUnicodeString_Clone(IntPtr argCUnicodeString, ref idrs_exception pargException);

		[DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern uint CUnicodeString_GetLength(IntPtr argCUnicodeString, ref idrs_exception pargException);

		[DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern IntPtr CUnicodeString_GetBuffer(IntPtr argCUnicodeString, ref idrs_exception pargException);

		[DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern void CUnicodeString_Append(IntPtr argCUnicodeString, [MarshalAs(UnmanagedType.LPWStr)] string wstr, uint uiNbCharacters, ref idrs_exception pargException);

		[DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern void CUnicodeString_Append3(IntPtr argCUnicodeString, [MarshalAs(UnmanagedType.LPStr)] string strAnsi, uint uiNbCharacters, ref idrs_exception pargException);

		[DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern void CUnicodeString_Remove(IntPtr argCUnicodeString, [MarshalAs(UnmanagedType.LPStr)] string strAnsi, uint uiNbCharacters, ref idrs_exception pargException);

		[DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern void CUnicodeString_Remove3(IntPtr argCUnicodeString, [MarshalAs(UnmanagedType.LPWStr)] string wstr, uint uiNbCharacters, ref idrs_exception pargException);

		[DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern int CUnicodeString_Find(IntPtr argCUnicodeString, char cCharToFind, ref uint ruiIndex, ref idrs_exception pargException);

		[DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern int CUnicodeString_Find2(IntPtr argCUnicodeString, char wCharToFind, ref uint ruiIndex, ref idrs_exception pargException);

		/// <summary>
		/// Wraps an existing pointer. With the default isFromCreate of false, Destroy leaves that
		/// native object alone.
		/// </summary>
		internal WGUnicodeString(IntPtr ptr, bool isFromCreate = false)
		{
			SetDllImportResolver();
			m_classPointer = ptr;
			m_isClassPointerFromCreate = isFromCreate;
		}

		/// <summary>
		/// Clears the ownership flag before the native call. If the create reports an error and
		/// throws, Destroy will not free the pointer that came back; ownership is claimed only
		/// after success.
		/// </summary>
		internal IntPtr Create(uint uiInitialSize)
		{
			idrs_exception pargException = default(idrs_exception);
			m_isClassPointerFromCreate = false;
			m_classPointer = CUnicodeString_Create(uiInitialSize, ref pargException);
			if (pargException.ErrorCode > 0)
			{
				throw new CIDRSException(pargException);
			}
			m_isClassPointerFromCreate = true;
			return m_classPointer;
		}

		internal IntPtr Create3(string wstr)
		{
			idrs_exception pargException = default(idrs_exception);
			// As in Create, ownership is claimed only after the create succeeds.
			m_isClassPointerFromCreate = false;
			m_classPointer = CUnicodeString_Create3(wstr, ref pargException);
			if (pargException.ErrorCode > 0)
			{
				throw new CIDRSException(pargException);
			}
			m_isClassPointerFromCreate = true;
			return m_classPointer;
		}

		/// <summary>
		/// Sets no pointer; Create, Create3 or SetPointer supplies one.
		/// </summary>
		internal WGUnicodeString()
		{
			SetDllImportResolver();
		}

		/// <summary>
		/// Frees only an owned, non-zero pointer and then zeroes it, so a second call does nothing.
		/// If the native destroy reports an error, the exception is thrown before the zeroing and
		/// the pointer is kept.
		/// </summary>
		internal void Destroy()
		{
			if (m_isClassPointerFromCreate && m_classPointer != System.IntPtr.Zero)
			{
				idrs_exception pargException = default(idrs_exception);
				CUnicodeString_Destroy(m_classPointer, ref pargException);
				if (pargException.ErrorCode > 0)
				{
					throw new CIDRSException(pargException);
				}
				m_classPointer = System.IntPtr.Zero;
			}
		}

		internal IntPtr GetPointer()
		{
			return m_classPointer;
		}

		/// <summary>
		/// Adopting a pointer always marks it as borrowed, so Destroy will not free it.
		/// </summary>
		internal void SetPointer(IntPtr ptr)
		{
			m_classPointer = ptr;
			m_isClassPointerFromCreate = false;
		}

		internal void Empty()
		{
			idrs_exception pargException = default(idrs_exception);
			CUnicodeString_Empty(m_classPointer, ref pargException);
			if (pargException.ErrorCode > 0)
			{
				throw new CIDRSException(pargException);
			}
		}

		/// <summary>
		/// The clone is wrapped as owned before the null check, so the null path can dispose it.
		/// Otherwise the caller gets a CUnicodeString that owns the cloned native object.
		/// </summary>
		internal CUnicodeString Clone()
		{
			idrs_exception pargException = default(idrs_exception);
			IntPtr ptrClone = CUnicodeString_Clone(m_classPointer, ref pargException);
			if (pargException.ErrorCode > 0)
			{
				throw new CIDRSException(pargException);
			}
			CUnicodeString objClone = new CUnicodeString(ptrClone, isFromCreate: true);
			if (IsNullObject(ptrClone) == 1)
			{
				objClone.Dispose();
				return null;
			}
			return objClone;
		}

		internal uint GetLength()
		{
			idrs_exception pargException = default(idrs_exception);
			uint result = CUnicodeString_GetLength(m_classPointer, ref pargException);
			if (pargException.ErrorCode > 0)
			{
				throw new CIDRSException(pargException);
			}
			return result;
		}

		/// <summary>
		/// PtrToStringUni copies UTF-16 characters up to the first null terminator into a new
		/// managed string, so later changes to the native buffer do not affect the result; a zero
		/// pointer gives null.
		/// </summary>
		internal string GetBuffer()
		{
			idrs_exception pargException = default(idrs_exception);
			IntPtr ptr = CUnicodeString_GetBuffer(m_classPointer, ref pargException);
			if (pargException.ErrorCode > 0)
			{
				throw new CIDRSException(pargException);
			}
			return System.Runtime.InteropServices.Marshal.PtrToStringUni(ptr);
		}

		internal void Append(string wstr, uint uiNbCharacters)
		{
			idrs_exception pargException = default(idrs_exception);
			CUnicodeString_Append(m_classPointer, wstr, uiNbCharacters, ref pargException);
			if (pargException.ErrorCode > 0)
			{
				throw new CIDRSException(pargException);
			}
		}

		internal void Append3(string strAnsi, uint uiNbCharacters)
		{
			idrs_exception pargException = default(idrs_exception);
			CUnicodeString_Append3(m_classPointer, strAnsi, uiNbCharacters, ref pargException);
			if (pargException.ErrorCode > 0)
			{
				throw new CIDRSException(pargException);
			}
		}

		/// <summary>
		/// Remove sends ANSI text and Remove3 sends wide text, the opposite of how Append and
		/// Append3 are paired.
		/// </summary>
		internal void Remove(string strAnsi, uint uiNbCharacters)
		{
			idrs_exception pargException = default(idrs_exception);
			CUnicodeString_Remove(m_classPointer, strAnsi, uiNbCharacters, ref pargException);
			if (pargException.ErrorCode > 0)
			{
				throw new CIDRSException(pargException);
			}
		}

		internal void Remove3(string wstr, uint uiNbCharacters)
		{
			idrs_exception pargException = default(idrs_exception);
			CUnicodeString_Remove3(m_classPointer, wstr, uiNbCharacters, ref pargException);
			if (pargException.ErrorCode > 0)
			{
				throw new CIDRSException(pargException);
			}
		}

		/// <summary>
		/// ruiIndex is passed by reference so the native search can write to it; any nonzero return
		/// becomes true and zero becomes false.
		/// </summary>
		internal bool Find(char cCharToFind, ref uint ruiIndex)
		{
			idrs_exception pargException = default(idrs_exception);
			int iFound = CUnicodeString_Find(m_classPointer, cCharToFind, ref ruiIndex, ref pargException);
			if (pargException.ErrorCode > 0)
			{
				throw new CIDRSException(pargException);
			}
			if (iFound != 0)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Same contract as Find, but calls the second native export; the char argument uses the
		/// same DllImport marshaling.
		/// </summary>
		internal bool Find2(char wCharToFind, ref uint ruiIndex)
		{
			idrs_exception pargException = default(idrs_exception);
			int iFound = CUnicodeString_Find2(m_classPointer, wCharToFind, ref ruiIndex, ref pargException);
			if (pargException.ErrorCode > 0)
			{
				throw new CIDRSException(pargException);
			}
			if (iFound != 0)
			{
				return true;
			}
			return false;
		}
	}
}
