/*
 * Presents a native progress-object pointer as a managed IProgressPageAnalysis, forwarding both
 * calls through WGProgressPageAnalysis. Dispose or the finalizer destroys the native object at
 * most once, and only if isFromCreate marked it as owned.
 */
using System;

namespace IDRSNET
{
	/// <summary>
	/// This class exposes a native object implementing the IProgressPageAnalysis
	/// interface as a C# IProgressPageAnalysis object.
	/// </summary>
	internal class WGProgressPageAnalysisImplement : IProgressPageAnalysis, IDisposable
	{
		private WGProgressPageAnalysis m_wgInstance = null;
		private bool m_disposedValue = false;

		public WGProgressPageAnalysisImplement(IntPtr ptr, bool isFromCreate = false)
		{
			m_wgInstance = new WGProgressPageAnalysis(ptr, isFromCreate);
		}
		~WGProgressPageAnalysisImplement()
		{
			if (!m_disposedValue)
			{
				m_wgInstance.Destroy();
				m_wgInstance = null;

				m_disposedValue = true;
			}
		}
		public void Dispose()
		{
			// m_disposedValue keeps the native destroy from running twice when Dispose is called
			// again.
			if (!m_disposedValue)
			{
				m_wgInstance.Destroy();
				m_wgInstance = null;

				m_disposedValue = true;
			}
			GC.SuppressFinalize(this);
		}
		public virtual void OnPercentageUpdate(UInt32 uiPercent)
		{
			// After Dispose, m_wgInstance is null, so this call throws NullReferenceException.
			m_wgInstance.OnPercentageUpdate(uiPercent);
		}
		public virtual bool GetAbortFlag()
		{
			return m_wgInstance.GetAbortFlag();
		}
	};

}
