/*
 * Wraps a native stopwatch from idrsc16.dll. Each method passes the stored pointer to a C export
 * and throws CIDRSException when the returned idrs_exception has a positive error code. The
 * pointer comes either from Create, which allocates it and marks it owned, or from the constructor
 * or SetPointer, which adopt one without ownership. Destroy frees only owned pointers, and Start,
 * Stop, GetElapsedTime and IsStarted need a valid pointer in place first.
 */
using System;
using System.Runtime.InteropServices;

namespace IDRSNET
{
	/// <summary>
	/// This class is the WrapperGlue class for the stopwatch
	/// This class allows us to directly manipulate the idrs lib C class from the C# side
	/// The functions are described in the C API guide
	/// </summary>
	internal class WGStopwatch : WrapperGlue
	{
		[DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern IntPtr CStopwatch_Create(ref idrs_exception pargException);

		[DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern void CStopwatch_Destroy(IntPtr argCStopwatch, ref idrs_exception pargException);

		[DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern Int32 IsNullObject(IntPtr argCObjPtr);

		[DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern void CStopwatch_Start(IntPtr argCStopwatch, Int32 bReset, ref idrs_exception pargException);

		[DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern void CStopwatch_Stop(IntPtr argCStopwatch, ref idrs_exception pargException);

		/// <summary>
		/// Returns elapsed time split into hours, minutes, seconds and milliseconds through the ref
		/// arguments rather than as a single return value.
		/// </summary>
		[DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern void CStopwatch_GetElapsedTime(IntPtr argCStopwatch, ref UInt32 ruiHour, ref UInt32 ruiMinute, ref UInt32 ruiSecond, ref UInt32 ruiMilliseconds, ref idrs_exception pargException);

		[DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern UInt32 CStopwatch_GetElapsedTime2(IntPtr argCStopwatch, ref idrs_exception pargException);

		[DllImport("idrsc16.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern int CStopwatch_IsStarted(IntPtr argCStopwatch, ref idrs_exception pargException);



		internal WGStopwatch(IntPtr ptr, bool isFromCreate=false)
		{
			WrapperGlue.SetDllImportResolver();
			m_classPointer = ptr;
			m_isClassPointerFromCreate = isFromCreate;
		}

		/// <summary>
		/// Returns the new pointer as well as storing it, so a caller can hand it on directly.
		/// </summary>
		internal IntPtr Create()
		{

			idrs_exception lException = new idrs_exception();

			// Cleared first, so a creation that throws is never treated as owned by Destroy.
			m_isClassPointerFromCreate = false;
			m_classPointer = CStopwatch_Create(ref lException);
			if (lException.ErrorCode > 0)
				throw new CIDRSException(lException);
			m_isClassPointerFromCreate = true;
			return m_classPointer;
		}

		internal WGStopwatch()
		{
			WrapperGlue.SetDllImportResolver();
		}
		internal void Destroy()
		{
			// Adopted and already-destroyed pointers are left alone, which makes a second call a
			// no-op.
			if (m_isClassPointerFromCreate == false || m_classPointer == IntPtr.Zero)
				return;
			idrs_exception lException = new idrs_exception();

			CStopwatch_Destroy(m_classPointer, ref lException);
			if (lException.ErrorCode > 0)
				throw new CIDRSException(lException);
			// Reset only after success; a native error throws and leaves the pointer set.
			m_classPointer = IntPtr.Zero;
		}

		internal IntPtr GetPointer()
		{
			return m_classPointer;
		}

		/// <summary>
		/// Replaces the pointer without freeing the previous one and marks the new one as not
		/// owned, so Destroy will never free it.
		/// </summary>
		internal void SetPointer(IntPtr ptr)
		{
			m_classPointer = ptr;
			m_isClassPointerFromCreate = false;
		}

		internal void Start(bool bReset)
		{
			idrs_exception lException = new idrs_exception();

			// The managed bool becomes the native int flag: true maps to 1, false to 0.
			CStopwatch_Start(m_classPointer, bReset ? 1 : 0, ref lException);
			if (lException.ErrorCode > 0)
				throw new CIDRSException(lException);
		}
		internal void Stop()
		{
			idrs_exception lException = new idrs_exception();

			CStopwatch_Stop(m_classPointer, ref lException);
			if (lException.ErrorCode > 0)
				throw new CIDRSException(lException);
		}
		/// <summary>
		/// The four results are written into the caller's variables; because the parameters are
		/// ref, their current values are passed in as well.
		/// </summary>
		internal void GetElapsedTime(ref UInt32 ruiHour, ref UInt32 ruiMinute, ref UInt32 ruiSecond, ref UInt32 ruiMilliseconds)
		{
			idrs_exception lException = new idrs_exception();

			CStopwatch_GetElapsedTime(m_classPointer, ref ruiHour, ref ruiMinute, ref ruiSecond, ref ruiMilliseconds, ref lException);
			if (lException.ErrorCode > 0)
				throw new CIDRSException(lException);
		}
		/// <summary>
		/// Single-value form backed by CStopwatch_GetElapsedTime2; it returns the native result
		/// unchanged.
		/// </summary>
		internal UInt32 GetElapsedTime()
		{
			idrs_exception lException = new idrs_exception();

			UInt32 lResult = CStopwatch_GetElapsedTime2(m_classPointer, ref lException);
			if (lException.ErrorCode > 0)
				throw new CIDRSException(lException);
			return lResult;
		}
		internal bool IsStarted()
		{
			idrs_exception lException = new idrs_exception();

			Int32 lResult = CStopwatch_IsStarted(m_classPointer, ref lException);
			if (lException.ErrorCode > 0)
				throw new CIDRSException(lException);
			// Any nonzero native result counts as started.
			if (lResult != 0)
				return true;
			return false;
		}
	}
}
