/*
 * Presents a native text-recognition progress pointer as a managed IProgressTextRecognition,
 * forwarding both calls through WGProgressTextRecognition. Dispose or the finalizer destroys the
 * native object at most once, and only when isFromCreate marked it as owned.
 */
using System;

namespace IDRSNET
{
	/// <summary>
	/// This class exposes a native object implementing the IProgressTextRecognition
	/// interface as a C# IProgressTextRecognition object.
	/// </summary>
	internal class WGProgressTextRecognitionImplement : IProgressTextRecognition, IDisposable
	{
		private WGProgressTextRecognition m_wgInstance = null;
		private bool m_disposedValue = false;

		public WGProgressTextRecognitionImplement(IntPtr ptr, bool isFromCreate = false)
		{
			m_wgInstance = new WGProgressTextRecognition(ptr, isFromCreate);
		}
		~WGProgressTextRecognitionImplement()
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
			// m_disposedValue makes repeated Dispose calls, or a later finalizer run, do nothing.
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
