using System;
using System.Runtime.InteropServices;
namespace IDRSNET
{
	/// <summary>
	/// Wraps a native paragraph list style handle. Only handles made by Create are freed by
	/// Destroy; wrapped or borrowed handles are left to their native owner.
	/// </summary>
	internal class WGPageParagraphListStyle : WrapperGlue
	{
		#region Wrapper import functions
		[DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern IntPtr CPageParagraphListStyle_Create(ref idrs_exception pargException);

		[DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern IntPtr CPageParagraphListStyle_Create2(ref IDRS_LIST stList, ref idrs_exception pargException);

		[DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern void CPageParagraphListStyle_Destroy(IntPtr argCPageParagraphListStyle, ref idrs_exception pargException);

		[DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern int IsNullObject(IntPtr argCObjPtr);

		[DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern ListType CPageParagraphListStyle_GetListType(IntPtr argCPageParagraphListStyle, ref idrs_exception pargException);

		[DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern ListStyle CPageParagraphListStyle_GetListStyle(IntPtr argCPageParagraphListStyle, ref idrs_exception pargException);

		[DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern uint CPageParagraphListStyle_GetStartingNumber(IntPtr argCPageParagraphListStyle, ref idrs_exception pargException);

		[DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern char CPageParagraphListStyle_GetPostCharacter(IntPtr argCPageParagraphListStyle, ref idrs_exception pargException);

		[DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern IDRS_RECT CPageParagraphListStyle_GetCoordinates(IntPtr argCPageParagraphListStyle, ref idrs_exception pargException);

		[DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern void CPageParagraphListStyle_SetListType(IntPtr argCPageParagraphListStyle, ListType evListType, ref idrs_exception pargException);

		[DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern void CPageParagraphListStyle_SetListStyle(IntPtr argCPageParagraphListStyle, ListStyle evListStyle, ref idrs_exception pargException);

		[DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern void CPageParagraphListStyle_SetStartingNumber(IntPtr argCPageParagraphListStyle, uint uiStartingNumber, ref idrs_exception pargException);

		[DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern void CPageParagraphListStyle_SetPostCharacter(IntPtr argCPageParagraphListStyle, char chPostCharacter, ref idrs_exception pargException);

		[DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern void CPageParagraphListStyle_SetCoordinates(IntPtr argCPageParagraphListStyle, ref IDRS_RECT rcCoordinates, ref idrs_exception pargException);

		#endregion
		/// <summary>
		/// constructor used to wrap an existing paragraph list style pointer
		/// </summary>
		/// <param name="ptr">pointer for wrapper class</param>
		/// <param name="isFromCreate">true if ptr is created from Create function, false otherwise</param>
		internal WGPageParagraphListStyle(IntPtr ptr, bool isFromCreate = false)
		{
			// The resolver is registered before any native call so the imports below can locate
			// the native library.
			SetDllImportResolver();
			m_classPointer = ptr;
			m_isClassPointerFromCreate = isFromCreate;
		}

		#region Public interface Create/Destroy
		/// <summary>
		/// Create empty paragraph list style object.
		/// </summary>
		/// <returns>
		/// created  pointer.
		/// </returns>
		internal IntPtr Create()
		{
			idrs_exception lexception = new idrs_exception();
			// Cleared first so that a failed create never leaves the object marked as owning a
			// handle.
			m_isClassPointerFromCreate = false;
			m_classPointer = CPageParagraphListStyle_Create(ref lexception);

			// Errors come back through the exception struct rather than as a native throw, so
			// every call checks ErrorCode after returning. Zero or negative codes are not treated
			// as errors.
			if (lexception.ErrorCode > 0)
				throw new CIDRSException(lexception);
			// Ownership is claimed only after the native call succeeded, which lets Destroy free
			// exactly what this wrapper created.
			m_isClassPointerFromCreate = true;
			return m_classPointer;
		}
		/// <summary>
		/// Create paragraph list style object from a list.
		/// </summary>
		/// <param name="stList">Source list.
		/// </param>
		/// <returns>
		/// created  pointer.
		/// </returns>
		internal IntPtr Create(CIDRSList stList)
		{
			idrs_exception lexception = new idrs_exception();
			m_isClassPointerFromCreate = false;
			// The managed list is copied into a native struct that is passed by reference and may
			// be changed by the call.
			IDRS_LIST struct_stList = new IDRS_LIST(stList);
			m_classPointer = CPageParagraphListStyle_Create2(ref struct_stList, ref lexception);

			if (lexception.ErrorCode > 0)
				throw new CIDRSException(lexception);
			m_isClassPointerFromCreate = true;
			// Writes back whatever the native create changed in the struct, and runs only when the
			// create succeeded.
			stList.Update(struct_stList);
			return m_classPointer;
		}

		#endregion

		internal WGPageParagraphListStyle()
		{
			SetDllImportResolver();
		}
		internal void Destroy()
		{
			// Skips handles this wrapper does not own and handles already freed, so calling
			// Destroy twice is harmless.
			if (!m_isClassPointerFromCreate || m_classPointer == IntPtr.Zero)
				return;
			idrs_exception exception = new idrs_exception();


			CPageParagraphListStyle_Destroy(m_classPointer, ref exception);


			if (exception.ErrorCode > 0)
				throw new CIDRSException(exception);
			// Cleared only after a successful destroy; if the native call reports an error, the
			// handle stays set and ownership is kept.
			m_classPointer = IntPtr.Zero;
			return;

		}


		/// <summary>
		///  Method     :   GetPointer
		///  Description:  Get the pointer for wrapper class
		/// </summary>
		/// <returns>Pointer to the object</returns>
		internal IntPtr GetPointer()
		{
			return m_classPointer;
		}
		/// <summary>
		///  Method     :   SetPointer
		///  Description:  Set the pointer for wrapper class
		/// </summary>
		/// <param name="ptr">new pointer to wrapper class</param>
		internal void SetPointer(IntPtr ptr)
		{
			m_classPointer = ptr;
			// A pointer set from outside is treated as borrowed, so Destroy will not free it.
			m_isClassPointerFromCreate = false;
		}


		/// <summary>
		/// Gets list top-level item type
		/// </summary>
		internal ListType GetListType()
		{
			idrs_exception exception = new idrs_exception();


			// All getters and setters pass the handle without checking it, so the native side
			// receives Zero when nothing has been created or wrapped.
			ListType result = CPageParagraphListStyle_GetListType(m_classPointer, ref exception);


			if (exception.ErrorCode > 0)
				throw new CIDRSException(exception);
			return result;
		}
		/// <summary>
		/// Gets list style
		/// </summary>
		internal ListStyle GetListStyle()
		{
			idrs_exception exception = new idrs_exception();


			ListStyle result = CPageParagraphListStyle_GetListStyle(m_classPointer, ref exception);


			if (exception.ErrorCode > 0)
				throw new CIDRSException(exception);
			return result;
		}
		/// <summary>
		/// Gets starting number for numbered list
		/// </summary>
		internal uint GetStartingNumber()
		{
			idrs_exception exception = new idrs_exception();


			uint result = CPageParagraphListStyle_GetStartingNumber(m_classPointer, ref exception);


			if (exception.ErrorCode > 0)
				throw new CIDRSException(exception);
			return result;
		}
		/// <summary>
		/// Gets post character for "unicode_char" type list
		/// </summary>
		internal char GetPostCharacter()
		{
			idrs_exception exception = new idrs_exception();


			char result = CPageParagraphListStyle_GetPostCharacter(m_classPointer, ref exception);


			if (exception.ErrorCode > 0)
				throw new CIDRSException(exception);
			return result;
		}
		/// <summary>
		/// Gets any additional spacing
		/// </summary>
		internal CIDRSRect GetCoordinates()
		{
			idrs_exception exception = new idrs_exception();

			IDRS_RECT result = CPageParagraphListStyle_GetCoordinates(m_classPointer, ref exception);

			if (exception.ErrorCode > 0)
				throw new CIDRSException(exception);
			// The native rect is returned by value and copied into a new managed rect, so changing
			// the result does not change the style.
			return new CIDRSRect(result);
		}
		/// <summary>
		/// Sets list top-level item type
		/// </summary>
		/// <param name="evListType">List top-level item type</param>
		internal void SetListType(ListType evListType)
		{
			idrs_exception exception = new idrs_exception();


			CPageParagraphListStyle_SetListType(m_classPointer, evListType, ref exception);


			if (exception.ErrorCode > 0)
				throw new CIDRSException(exception);
			return;
		}
		/// <summary>
		/// Sets list style
		/// </summary>
		/// <param name="evListStyle">List style</param>
		internal void SetListStyle(ListStyle evListStyle)
		{
			idrs_exception exception = new idrs_exception();


			CPageParagraphListStyle_SetListStyle(m_classPointer, evListStyle, ref exception);


			if (exception.ErrorCode > 0)
				throw new CIDRSException(exception);
			return;
		}
		/// <summary>
		/// Sets starting number for numbered list (only meaningful if eListStyle is set to one of the "number") if zero, then numbers will start at 1.
		/// </summary>
		/// <param name="uiStartingNumber">Starting number for numbered list (only meaningful if eListStyle is set to one of the &quot;number&quot; if zero, then numbers will start at 1.</param>
		internal void SetStartingNumber(uint uiStartingNumber)
		{
			idrs_exception exception = new idrs_exception();


			CPageParagraphListStyle_SetStartingNumber(m_classPointer, uiStartingNumber, ref exception);


			if (exception.ErrorCode > 0)
				throw new CIDRSException(exception);
			return;
		}
		/// <summary>
		/// Sets post character for "unicode_char" type list
		/// </summary>
		/// <param name="chPostCharacter">Post character for &quot;unicode_char&quot; type list</param>
		internal void SetPostCharacter(char chPostCharacter)
		{
			idrs_exception exception = new idrs_exception();


			CPageParagraphListStyle_SetPostCharacter(m_classPointer, chPostCharacter, ref exception);


			if (exception.ErrorCode > 0)
				throw new CIDRSException(exception);
			return;
		}
		/// <summary>
		/// Sets any additional spacing
		/// </summary>
		/// <param name="rcCoordinates">Any additional spacing</param>
		internal void SetCoordinates(CIDRSRect rcCoordinates)
		{
			idrs_exception exception = new idrs_exception();


			// The managed rect is converted to the native layout for the call.
			IDRS_RECT struct_rcCoordinates = new IDRS_RECT(rcCoordinates);


			CPageParagraphListStyle_SetCoordinates(m_classPointer, ref struct_rcCoordinates, ref exception);


			if (exception.ErrorCode > 0)
				throw new CIDRSException(exception);

			// The native call may adjust the rect, so the values are copied back into the caller's
			// object, and only after a successful call.
			rcCoordinates.Update(struct_rcCoordinates);
			return;
		}
	}
}
