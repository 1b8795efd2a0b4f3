/*
 * Bridges a native page-analysis progress object to a user's IProgressPageAnalysis. The
 * constructor creates the native object with delegates bound to this helper's own methods, and
 * those methods forward each callback to the user object. The abort answer is converted from bool
 * to 0 or 1 for native code. The finalizer and Destroy release the native object.
 */
using System;

namespace IDRSNET
{
	/// <summary>
	/// WGProgressPageAnalysisHelper class.
	///  This class creates a native progress object whose call-backs are forwarded
	///  to a user supplied C# IProgressPageAnalysis object.
	/// </summary>
	internal class WGProgressPageAnalysisHelper
	{
		WGProgressPageAnalysis m_wgProgressPageAnalysis;
		IProgressPageAnalysis m_objUserProgressPageAnalysis;

		/// <summary>
		/// Kept in fields so the delegates stay reachable as long as the helper does. Otherwise the
		/// garbage collector could reclaim them while the native object still holds their function
		/// pointers.
		/// </summary>
		WGProgressPageAnalysis.PtrOnPercentageUpdateFn m_ptrOnPercentageUpdateFn;
		WGProgressPageAnalysis.PtrGetAbortFlagFn m_ptrGetAbortFlagFn;

		/// <summary>
		/// </summary>
		/// <param name="argProgressPageAnalysis"></param>
		internal WGProgressPageAnalysisHelper(IProgressPageAnalysis argProgressPageAnalysis)
		{
			m_wgProgressPageAnalysis = new WGProgressPageAnalysis();
			m_ptrOnPercentageUpdateFn = new WGProgressPageAnalysis.PtrOnPercentageUpdateFn(OnPercentageUpdate);
			m_ptrGetAbortFlagFn = new WGProgressPageAnalysis.PtrGetAbortFlagFn(GetAbortFlag);
			m_wgProgressPageAnalysis.Create(m_ptrOnPercentageUpdateFn, m_ptrGetAbortFlagFn);
			m_objUserProgressPageAnalysis = argProgressPageAnalysis;
		}

		~WGProgressPageAnalysisHelper()
		{
			Destroy();
		}

		internal void Destroy()
		{
			m_wgProgressPageAnalysis.Destroy();
		}

		internal IntPtr GetPointer()
		{
			return m_wgProgressPageAnalysis.GetPointer();
		}

		internal void OnPercentageUpdate(UInt32 uiPercent)
		{
			// With no user object, progress updates are silently dropped.
			if (m_objUserProgressPageAnalysis != null)
				m_objUserProgressPageAnalysis.OnPercentageUpdate(uiPercent);
		}

		internal Int32 GetAbortFlag()
		{
			// A missing user object reads as "do not abort" (0); only a true answer yields 1.
			if (m_objUserProgressPageAnalysis == null || m_objUserProgressPageAnalysis.GetAbortFlag() == false)
			{
				return 0;
			}
			return 1;
		}
	}
}
