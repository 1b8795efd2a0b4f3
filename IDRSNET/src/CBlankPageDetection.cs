/*
 * Asks a native engine whether an image or page is blank, through the WGBlankPageDetection wrapper
 * held in m_wgInstance. Construction, sharing the pointer with the CImageOperation base, and
 * one-time cleanup by Dispose or the finalizer follow the same pattern as the other image
 * operations. DetectionMode and DetectionSensitivity are read and written on the native object
 * through the wrapper, with no managed copy.
 */
using System;
using System.Runtime.CompilerServices;

namespace IDRSNET
{
	public class CBlankPageDetection : CImageOperation, IDisposable
	{
		private WGBlankPageDetection m_wgInstance;

		private bool m_disposedValue = false;

		internal CBlankPageDetection(IntPtr ptr, bool isFromCreate = false)
			: base(ptr)
		{
			m_wgInstance = new WGBlankPageDetection(ptr, isFromCreate);
		}

		/// <summary>
		/// The created pointer goes to the base directly; the KeepAlive calls below keep argIDRS
		/// and this reachable until the create returns.
		/// </summary>
		public CBlankPageDetection(CIDRS argIDRS)
		{
			try
			{
				m_wgInstance = new WGBlankPageDetection();
				IntPtr classPointer = m_wgInstance.Create(argIDRS);
				base.SetPointer(classPointer);
			}
			finally
			{
				GC.KeepAlive(argIDRS);
				GC.KeepAlive(this);
			}
		}

		internal CBlankPageDetection()
		{
			m_wgInstance = new WGBlankPageDetection();
		}

		~CBlankPageDetection()
		{
			if (!m_disposedValue)
			{
				m_wgInstance.Destroy();
				m_wgInstance = null;
				m_disposedValue = true;
			}
		}

		/// <summary>
		/// After disposal m_wgInstance is null, so any further call on this object throws.
		/// </summary>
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
		/// Returns the wrapper's answer unchanged; the image and this stay reachable until the
		/// native check returns.
		/// </summary>
		public bool IsBlank(CImage argImage)
		{
			try
			{
				return m_wgInstance.IsBlank(argImage);
			}
			finally
			{
				GC.KeepAlive(argImage);
				GC.KeepAlive(this);
			}
		}

		/// <summary>
		/// Page form of the same check, with the same keep-alive handling.
		/// </summary>
		public bool IsBlank(CPage argPage)
		{
			try
			{
				return m_wgInstance.IsBlank(argPage);
			}
			finally
			{
				GC.KeepAlive(argPage);
				GC.KeepAlive(this);
			}
		}

		/// <summary>
		/// The getter and the setter both reach the native object on every access; nothing is
		/// cached here.
		/// </summary>
		public BlankPageDetectionMode DetectionMode
		{
			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			get
			{
				try
				{
					return m_wgInstance.GetDetectionMode();
				}
				finally
				{
					GC.KeepAlive(this);
				}
			}
			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			set
			{
				try
				{
					m_wgInstance.SetDetectionMode(value);
				}
				finally
				{
					GC.KeepAlive(this);
				}
			}
		}

		public BlankPageDetectionSensitivity DetectionSensitivity
		{
			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			get
			{
				try
				{
					return m_wgInstance.GetDetectionSensitivity();
				}
				finally
				{
					GC.KeepAlive(this);
				}
			}
			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			set
			{
				try
				{
					m_wgInstance.SetDetectionSensitivity(value);
				}
				finally
				{
					GC.KeepAlive(this);
				}
			}
		}
	}
}
