using System;
using System.Runtime.InteropServices;
namespace IDRSNET
{
	/// <summary>
	/// Wraps a native page results handle. Ownership follows the same rule as the list style: only
	/// handles made by Create are freed by Destroy.
	/// </summary>
	internal class WGPageResults : WrapperGlue
	{
		#region Wrapper import functions
		[DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern IntPtr CPageResults_Create(IntPtr argPage, ref idrs_exception pargException);

		[DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern void CPageResults_Destroy(IntPtr argCPageResults, ref idrs_exception pargException);

		[DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern int IsNullObject(IntPtr argCObjPtr);

		[DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern IntPtr CPageResults_GetDocPage(IntPtr argCPageResults, ref idrs_exception pargException);

		[DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern int CPageResults_IsFormattingInformation(IntPtr argCPageResults, ref idrs_exception pargException);

		[DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern void CPageResults_ParsePage(IntPtr argCPageResults, IntPtr argResultsParser, ref idrs_exception pargException);

		#endregion
		/// <summary>
		/// constructor used to wrap an existing page results pointer
		/// </summary>
		/// <param name="ptr">pointer for wrapper class</param>
		/// <param name="isFromCreate">true if ptr is created from Create function, false otherwise</param>
		internal WGPageResults(IntPtr ptr, bool isFromCreate = false)
		{
			SetDllImportResolver();
			m_classPointer = ptr;
			m_isClassPointerFromCreate = isFromCreate;
		}

		#region Public interface Create/Destroy
		/// <summary>
		/// Creates page results for the given page.
		/// </summary>
		/// <returns>
		/// created pointer.
		/// </returns>
		internal IntPtr Create(CPage argPage)
		{
			idrs_exception lexception = new idrs_exception();
			m_isClassPointerFromCreate = false;
			// A null page is passed on as a Zero handle, and the native side decides whether that
			// is an error.
			m_classPointer = CPageResults_Create((argPage == null) ? IntPtr.Zero : argPage.GetPointer(), ref lexception);

			if (lexception.ErrorCode > 0)
				throw new CIDRSException(lexception);
			// Ownership is taken only once the create has succeeded.
			m_isClassPointerFromCreate = true;
			return m_classPointer;
		}

		#endregion

		internal WGPageResults()
		{
			SetDllImportResolver();
		}
		internal void Destroy()
		{
			// Borrowed or already freed handles are ignored.
			if (!m_isClassPointerFromCreate || m_classPointer == IntPtr.Zero)
				return;
			idrs_exception exception = new idrs_exception();


			CPageResults_Destroy(m_classPointer, ref exception);


			if (exception.ErrorCode > 0)
				throw new CIDRSException(exception);
			// The handle is kept if the native destroy reports an error.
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
			m_isClassPointerFromCreate = false;
		}


		internal CIDRSDocPage GetDocPage()
		{
			idrs_exception exception = new idrs_exception();


			IntPtr result = CPageResults_GetDocPage(m_classPointer, ref exception);

			if (exception.ErrorCode > 0)
				throw new CIDRSException(exception);
			// The returned pointer is wrapped in a new managed page object each time this is
			// called, and is not checked for Zero before wrapping.
			return new CIDRSDocPage(new IDRS_DOC_PAGE(result));
		}
		/// <summary>
		/// Returns true if formatting information is present.
		/// </summary>
		internal bool IsFormattingInformation()
		{
			idrs_exception exception = new idrs_exception();


			int result = CPageResults_IsFormattingInformation(m_classPointer, ref exception);


			if (exception.ErrorCode > 0)
				throw new CIDRSException(exception);
			// The native side returns a C-style int, where any nonzero value means true.
			if (result != 0)
				return true;
			return false;
		}
		/// <summary>
		/// Parses page.
		/// </summary>
		/// <param name="argResultsParser"> page results parser.</param>
		internal void ParsePage(IPageResultsParser argResultsParser)
		{
			// The helper exposes the managed parser to native code through a pointer, so it must
			// stay alive while the native call uses it.
			WGPageResultsParserHelper resultsParserHelper = new WGPageResultsParserHelper(argResultsParser);
			idrs_exception exception = new idrs_exception();


			CPageResults_ParsePage(m_classPointer, resultsParserHelper.GetPointer(), ref exception);


			if (exception.ErrorCode > 0)
				throw new CIDRSException(exception);
			// Keeps the helper from being collected until the native parse has returned. If the
			// native call reports an error, the throw happens first and this line is skipped.
			GC.KeepAlive(resultsParserHelper);
		}
	}
}
