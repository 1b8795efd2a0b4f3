/*
 * Holds document split settings in a native object reached through WGDocumentSplitParameters. This
 * class has no base, so the wrapper alone holds the native pointer, and the public constructor has
 * it create the object with no arguments. Split types are disabled and queried by enum value, a
 * size is set through DocumentSplitBySize, and a custom delegate through DocumentSplitCustom.
 * Dispose or the finalizer destroys the native object once.
 */
using System;
using System.Runtime.CompilerServices;

namespace IDRSNET
{
	public class CDocumentSplitParameters : IDisposable
	{
		public enum DocumentSplitType
		{
			DocumentSplitTypeNone,
			DocumentSplitTypeSize,
			DocumentSplitTypeCustom
		}

		public delegate bool FuncDocumentSplitCustom(ulong arg1, ulong arg2, uint arg3);

		private WGDocumentSplitParameters m_wgInstance;

		private bool m_disposedValue = false;

		/// <summary>
		/// Unlike the image-operation classes, no base is given the pointer; only the wrapper
		/// stores it.
		/// </summary>
		internal CDocumentSplitParameters(IntPtr ptr, bool isFromCreate = false)
		{
			m_wgInstance = new WGDocumentSplitParameters(ptr, isFromCreate);
		}

		public CDocumentSplitParameters()
		{
			try
			{
				m_wgInstance = new WGDocumentSplitParameters();
				// The returned pointer is not used here because the wrapper keeps it.
				m_wgInstance.Create();
			}
			finally
			{
				GC.KeepAlive(this);
			}
		}

		~CDocumentSplitParameters()
		{
			if (!m_disposedValue)
			{
				m_wgInstance.Destroy();
				m_wgInstance = null;
				m_disposedValue = true;
			}
		}

		/// <summary>
		/// Virtual rather than an override, so subclasses can extend cleanup; the m_disposedValue
		/// guard still limits Destroy to one call.
		/// </summary>
		public virtual void Dispose()
		{
			if (!m_disposedValue)
			{
				m_wgInstance.Destroy();
				m_wgInstance = null;
				m_disposedValue = true;
			}
			GC.SuppressFinalize(this);
		}

		internal virtual IntPtr GetPointer()
		{
			return m_wgInstance.GetPointer();
		}

		internal virtual void SetPointer(IntPtr ptr)
		{
			m_wgInstance.SetPointer(ptr);
		}

		/// <summary>
		/// Changes one split type on the native object; IsDocumentSplitTypeEnabled reads that state
		/// back from the same object.
		/// </summary>
		public void DisableDocumentSplitType(DocumentSplitType evDocumentSplitType)
		{
			try
			{
				m_wgInstance.DisableDocumentSplitType(evDocumentSplitType);
			}
			finally
			{
				GC.KeepAlive(evDocumentSplitType);
				GC.KeepAlive(this);
			}
		}

		public bool IsDocumentSplitTypeEnabled(DocumentSplitType evDocumentSplitType)
		{
			try
			{
				return m_wgInstance.IsDocumentSplitTypeEnabled(evDocumentSplitType);
			}
			finally
			{
				GC.KeepAlive(evDocumentSplitType);
				GC.KeepAlive(this);
			}
		}

		public ulong DocumentSplitBySize
		{
			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			set
			{
				try
				{
					m_wgInstance.SetDocumentSplitBySize(value);
				}
				finally
				{
					GC.KeepAlive(this);
				}
			}
		}

		/// <summary>
		/// Write-only. The delegate is handed only to the wrapper, and no field in this class holds
		/// it.
		/// </summary>
		public FuncDocumentSplitCustom DocumentSplitCustom
		{
			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			set
			{
				try
				{
					m_wgInstance.SetDocumentSplitCustom(value);
				}
				finally
				{
					GC.KeepAlive(this);
				}
			}
		}
	}
}
