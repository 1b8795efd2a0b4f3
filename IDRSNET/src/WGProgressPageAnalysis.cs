/*
 * Wraps a native page-analysis progress object from idrsc16.dll. Each method passes the stored
 * native pointer to a C export and throws CIDRSException when the returned idrs_exception has a
 * positive error code. The pointer comes either from Create, which builds the native object around
 * two caller-supplied callbacks, or from the constructor, which adopts an existing one.
 * m_isClassPointerFromCreate records which, and Destroy frees only the created kind.
 */
using System;
using System.Runtime.InteropServices;

namespace IDRSNET
{
	/// <summary>
	/// This class is the WrapperGlue class for IProgressPageAnalysis
	/// This class allows us to directly manipulate the idrs lib C class from the C# side
	/// The functions are described in the C API guide
	/// </summary>
	internal class WGProgressPageAnalysis : WrapperGlue
	{
		/// <summary>
		/// Both delegates are marshalled as native function pointers, and the native object calls
		/// back through them to report progress and to poll for abort.
		/// </summary>
		[DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern IntPtr CProgressPageAnalysis_Create([MarshalAs(UnmanagedType.FunctionPtr)] PtrOnPercentageUpdateFn ptrOnPercentageUpdateFn
																	, [MarshalAs(UnmanagedType.FunctionPtr)] PtrGetAbortFlagFn ptrGetAbortFlagFn
																	, ref idrs_exception pargException);

		[DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern void CProgressPageAnalysis_Destroy(IntPtr argProgressPageAnalysis, ref idrs_exception pargException);

		[DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern Int32 IsNullObject(IntPtr argCObjPtr);

		[DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern void CProgressPageAnalysis_OnPercentageUpdate(IntPtr argIProgressPageAnalysis, UInt32 uiPercent, ref idrs_exception pargException);

		[DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern int CProgressPageAnalysis_GetAbortFlag(IntPtr argIProgressPageAnalysis, ref idrs_exception pargException);


		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		public delegate void PtrOnPercentageUpdateFn(UInt32 uiPercent);
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		public delegate int PtrGetAbortFlagFn();



		/// <summary>
		/// This constructor only sets up DLL resolution; the native pointer is obtained later
		/// through Create.
		/// </summary>
		internal WGProgressPageAnalysis()
		{
			WrapperGlue.SetDllImportResolver();
		}

		/// <summary>
		/// Adopts an existing native pointer. With isFromCreate false, Destroy will not free it, so
		/// ownership stays with whoever produced it.
		/// </summary>
		internal WGProgressPageAnalysis(IntPtr ptr, bool isFromCreate=false)
		{
			WrapperGlue.SetDllImportResolver();
			m_classPointer = ptr;
			m_isClassPointerFromCreate = isFromCreate;
		}

		internal void Create(PtrOnPercentageUpdateFn ptrOnPercentageUpdateFn, PtrGetAbortFlagFn ptrGetAbortFlagFn)
		{

			idrs_exception lException = new idrs_exception();

			// Cleared before the native call, so if creation throws, Destroy treats the pointer as
			// not owned and does not free it.
			m_isClassPointerFromCreate = false;
			m_classPointer = CProgressPageAnalysis_Create(ptrOnPercentageUpdateFn, ptrGetAbortFlagFn, ref lException);
			if (lException.ErrorCode > 0)
				throw new CIDRSException(lException);
			m_isClassPointerFromCreate = true;
		}

		internal void Destroy()
		{
			// Adopted and already-destroyed pointers are skipped, so a second call is a no-op.
			if (m_isClassPointerFromCreate == false || m_classPointer == IntPtr.Zero)
				return;
			idrs_exception lException = new idrs_exception();

			CProgressPageAnalysis_Destroy(m_classPointer, ref lException);
			if (lException.ErrorCode > 0)
				throw new CIDRSException(lException);
			// Zeroed only after a successful destroy; if the native side reports an error, the
			// exception leaves the pointer set.
			m_classPointer = IntPtr.Zero;
		}


		internal void OnPercentageUpdate(UInt32 uiPercent)
		{
			idrs_exception lException = new idrs_exception();

			CProgressPageAnalysis_OnPercentageUpdate(m_classPointer, uiPercent, ref lException);
			if (lException.ErrorCode > 0)
				throw new CIDRSException(lException);
		}
		internal bool GetAbortFlag()
		{
			idrs_exception lException = new idrs_exception();

			Int32 lResult = CProgressPageAnalysis_GetAbortFlag(m_classPointer, ref lException);
			if (lException.ErrorCode > 0)
				throw new CIDRSException(lException);
			// Any nonzero native result, such as 1 or -1, means abort.
			if (lResult != 0)
				return true;
			return false;
		}
	}
}
