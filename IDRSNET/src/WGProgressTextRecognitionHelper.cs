/*
 * Bridges a native text-recognition progress object to a user's IProgressTextRecognition. The
 * constructor creates the native object with delegates bound to this helper's methods, and those
 * methods forward percentage updates and abort polling to the user object. The user's bool is
 * converted to 0 or 1 for native code. The finalizer and Destroy release the native object.
 */
using System;

namespace IDRSNET
{
	/// <summary>
	/// WGProgressTextRecognitionHelper class.
	///  This class creates a native progress object whose call-backs are forwarded
	///  to a user supplied C# IProgressTextRecognition object.
	/// </summary>
	internal class WGProgressTextRecognitionHelper
	{
		WGProgressTextRecognition m_wgProgressTextRecognition;
		IProgressTextRecognition m_objUserProgressTextRecognition;

		/// <summary>
		/// Held in fields so these delegates live as long as the helper. If they were collected,
		/// the native object would be left calling through dead function pointers.
		/// </summary>
		WGProgressTextRecognition.PtrOnPercentageUpdateFn m_ptrOnPercentageUpdateFn;
		WGProgressTextRecognition.PtrGetAbortFlagFn m_ptrGetAbortFlagFn;

		/// <summary>
		/// </summary>
		/// <param name="argProgressTextRecognition"></param>
		internal WGProgressTextRecognitionHelper(IProgressTextRecognition argProgressTextRecognition)
		{
			m_wgProgressTextRecognition = new WGProgressTextRecognition();
			m_ptrOnPercentageUpdateFn = new WGProgressTextRecognition.PtrOnPercentageUpdateFn(OnPercentageUpdate);
			m_ptrGetAbortFlagFn = new WGProgressTextRecognition.PtrGetAbortFlagFn(GetAbortFlag);
			m_wgProgressTextRecognition.Create(m_ptrOnPercentageUpdateFn, m_ptrGetAbortFlagFn);
			m_objUserProgressTextRecognition = argProgressTextRecognition;
		}

		~WGProgressTextRecognitionHelper()
		{
			Destroy();
		}

		internal void Destroy()
		{
			m_wgProgressTextRecognition.Destroy();
		}

		internal IntPtr GetPointer()
		{
			return m_wgProgressTextRecognition.GetPointer();
		}

		internal void OnPercentageUpdate(UInt32 uiPercent)
		{
			// A null user object means updates are discarded.
			if (m_objUserProgressTextRecognition != null)
				m_objUserProgressTextRecognition.OnPercentageUpdate(uiPercent);
		}

		internal Int32 GetAbortFlag()
		{
			// No user object, or a false answer, returns 0 (continue); only a true answer returns
			// 1.
			if (m_objUserProgressTextRecognition == null || m_objUserProgressTextRecognition.GetAbortFlag() == false)
			{
				return 0;
			}
			return 1;
		}
	}
}
