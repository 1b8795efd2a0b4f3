/*
 * Runs a native despeckling operation on images or pages through the WGAdvancedDespeckle wrapper.
 * The public constructor creates the native object from a CIDRS and shares its pointer with the
 * CImageOperation base. Dispose or the finalizer destroys the native object once, guarded by
 * m_disposedValue. There are four Despeckle overloads: an image or a page, combined with either a
 * maximum speckle size or a callback. Each takes an optional uiDilate that defaults to 0.
 */
using System;
using System.Runtime.CompilerServices;

namespace IDRSNET
{
	public class CAdvancedDespeckle : CImageOperation, IDisposable
	{
		private WGAdvancedDespeckle m_wgInstance;

		private bool m_disposedValue = false;

		internal CAdvancedDespeckle(IntPtr ptr, bool isFromCreate = false)
			: base(ptr)
		{
			// isFromCreate is passed to the wrapper unchanged, and the base receives the same
			// pointer.
			m_wgInstance = new WGAdvancedDespeckle(ptr, isFromCreate);
		}

		public CAdvancedDespeckle(CIDRS argIDRS)
		{
			try
			{
				m_wgInstance = new WGAdvancedDespeckle();
				IntPtr classPointer = m_wgInstance.Create(argIDRS);
				base.SetPointer(classPointer);
			}
			finally
			{
				GC.KeepAlive(argIDRS);
				GC.KeepAlive(this);
			}
		}

		internal CAdvancedDespeckle()
		{
			m_wgInstance = new WGAdvancedDespeckle();
		}

		/// <summary>
		/// Shares the m_disposedValue guard with Dispose, so the native object is destroyed at most
		/// once.
		/// </summary>
		~CAdvancedDespeckle()
		{
			if (!m_disposedValue)
			{
				m_wgInstance.Destroy();
				m_wgInstance = null;
				m_disposedValue = true;
			}
		}

		public override void Dispose()
		{
			if (!m_disposedValue)
			{
				m_wgInstance.Destroy();
				m_wgInstance = null;
				m_disposedValue = true;
			}
			GC.SuppressFinalize(this);
		}

		internal override IntPtr GetPointer()
		{
			return m_wgInstance.GetPointer();
		}

		internal override void SetPointer(IntPtr ptr)
		{
			m_wgInstance.SetPointer(ptr);
			base.SetPointer(ptr);
		}

		/// <summary>
		/// uiDilate defaults to 0 and is forwarded unchanged; the image and this stay reachable
		/// until the native call returns.
		/// </summary>
		public void Despeckle(CImage argImage, uint uiSpeckleMaxSize, uint uiDilate = 0u)
		{
			try
			{
				m_wgInstance.Despeckle(argImage, uiSpeckleMaxSize, uiDilate);
			}
			finally
			{
				GC.KeepAlive(argImage);
				GC.KeepAlive(uiSpeckleMaxSize);
				GC.KeepAlive(uiDilate);
				GC.KeepAlive(this);
			}
		}

		public void Despeckle(CPage argPage, uint uiSpeckleMaxSize, uint uiDilate = 0u)
		{
			try
			{
				m_wgInstance.Despeckle(argPage, uiSpeckleMaxSize, uiDilate);
			}
			finally
			{
				GC.KeepAlive(argPage);
				GC.KeepAlive(uiSpeckleMaxSize);
				GC.KeepAlive(uiDilate);
				GC.KeepAlive(this);
			}
		}

		/// <summary>
		/// Callback form: the callback takes the place of uiSpeckleMaxSize and is kept reachable
		/// until the native call returns.
		/// </summary>
		public void Despeckle(CImage argImage, IAdvancedDespeckleCallback argAdvancedDespeckleCallback, uint uiDilate = 0u)
		{
			try
			{
				m_wgInstance.Despeckle(argImage, argAdvancedDespeckleCallback, uiDilate);
			}
			finally
			{
				GC.KeepAlive(argImage);
				GC.KeepAlive(argAdvancedDespeckleCallback);
				GC.KeepAlive(uiDilate);
				GC.KeepAlive(this);
			}
		}

		public void Despeckle(CPage argPage, IAdvancedDespeckleCallback argAdvancedDespeckleCallback, uint uiDilate = 0u)
		{
			try
			{
				m_wgInstance.Despeckle(argPage, argAdvancedDespeckleCallback, uiDilate);
			}
			finally
			{
				GC.KeepAlive(argPage);
				GC.KeepAlive(argAdvancedDespeckleCallback);
				GC.KeepAlive(uiDilate);
				GC.KeepAlive(this);
			}
		}

		/// <summary>
		/// Write-only; the value goes straight to the native object through the wrapper and no
		/// managed copy is kept.
		/// </summary>
		public bool RemoveWhitePixels
		{
			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			set
			{
				try
				{
					m_wgInstance.SetRemoveWhitePixels(value);
				}
				finally
				{
					GC.KeepAlive(this);
				}
			}
		}
	}
}
