/*
 * Gives managed code a native binarization engine. Each instance method and property forwards to
 * the WGAdvancedBinarize wrapper in m_wgInstance, and the static overloads call the wrapper's
 * static methods with every setting passed explicitly. The public constructor has the wrapper
 * create the native object from a CIDRS, then gives the returned pointer to the CImageOperation
 * base so both refer to the same native object. Dispose or the finalizer releases it, and
 * m_disposedValue makes sure that happens once.
 */
using System;
using System.Runtime.CompilerServices;

namespace IDRSNET
{
	public class CAdvancedBinarize : CImageOperation, IDisposable
	{
		/// <summary>
		/// Assigned in every constructor and set to null after Destroy, so any member called after
		/// disposal throws a NullReferenceException.
		/// </summary>
		private WGAdvancedBinarize m_wgInstance;

		/// <summary>
		/// Shared by Dispose and the finalizer so that Destroy runs on the wrapper at most once per
		/// instance.
		/// </summary>
		private bool m_disposedValue = false;

		/// <summary>
		/// Wraps a native pointer that already exists. The base gets the same pointer, and
		/// isFromCreate is passed to the wrapper unchanged.
		/// </summary>
		internal CAdvancedBinarize(IntPtr ptr, bool isFromCreate = false)
			: base(ptr)
		{
			m_wgInstance = new WGAdvancedBinarize(ptr, isFromCreate);
		}

		/// <summary>
		/// Calls base.SetPointer directly instead of the override, so only the base takes the new
		/// pointer and the wrapper is left as Create set it.
		/// </summary>
		public CAdvancedBinarize(CIDRS argIDRS)
		{
			try
			{
				m_wgInstance = new WGAdvancedBinarize();
				IntPtr classPointer = m_wgInstance.Create(argIDRS);
				base.SetPointer(classPointer);
			}
			finally
			{
				// KeepAlive keeps argIDRS and this reachable until the native create returns, so
				// neither can be finalized while the native call is still running.
				GC.KeepAlive(argIDRS);
				GC.KeepAlive(this);
			}
		}

		/// <summary>
		/// Sets no native pointer; one must be supplied through SetPointer before the instance is
		/// used.
		/// </summary>
		internal CAdvancedBinarize()
		{
			m_wgInstance = new WGAdvancedBinarize();
		}

		/// <summary>
		/// Runs only when Dispose was not called, because Dispose suppresses finalization; it
		/// releases the native side through the same guarded path.
		/// </summary>
		~CAdvancedBinarize()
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
			// Runs even on a repeated Dispose, which otherwise does nothing.
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Reads the pointer from the wrapper, not the base, so it returns whatever the wrapper
		/// last stored.
		/// </summary>
		internal override IntPtr GetPointer()
		{
			return m_wgInstance.GetPointer();
		}

		/// <summary>
		/// Updates the wrapper first and then the base, so the two views of the native object stay
		/// in step.
		/// </summary>
		internal override void SetPointer(IntPtr ptr)
		{
			m_wgInstance.SetPointer(ptr);
			base.SetPointer(ptr);
		}

		/// <summary>
		/// Sends all four settings in one native call; the property setters below change them one
		/// at a time.
		/// </summary>
		public void SetParameters(byte ucThreshold, byte ucSmoothingLevel, byte ucContrast, byte ucBrightness)
		{
			try
			{
				m_wgInstance.SetParameters(ucThreshold, ucSmoothingLevel, ucContrast, ucBrightness);
			}
			finally
			{
				GC.KeepAlive(ucThreshold);
				GC.KeepAlive(ucSmoothingLevel);
				GC.KeepAlive(ucContrast);
				GC.KeepAlive(ucBrightness);
				GC.KeepAlive(this);
			}
		}

		/// <summary>
		/// Each array is passed by reference, so the wrapper may assign new arrays to the caller's
		/// variables.
		/// </summary>
		public void GetParameters(ref byte[] ucThreshold, ref byte[] ucSmoothingLevel, ref byte[] ucContrast, ref byte[] ucBrightness)
		{
			try
			{
				m_wgInstance.GetParameters(ref ucThreshold, ref ucSmoothingLevel, ref ucContrast, ref ucBrightness);
			}
			finally
			{
				GC.KeepAlive(ucThreshold);
				GC.KeepAlive(ucSmoothingLevel);
				GC.KeepAlive(ucContrast);
				GC.KeepAlive(ucBrightness);
				GC.KeepAlive(this);
			}
		}

		/// <summary>
		/// Runs on this instance's native object. The overload below adds a callback, which is also
		/// kept reachable until the native call returns.
		/// </summary>
		public void AdaptiveBinarization(CImage argImageTarget, CImage argImageSource)
		{
			try
			{
				m_wgInstance.AdaptiveBinarization(argImageTarget, argImageSource);
			}
			finally
			{
				GC.KeepAlive(argImageTarget);
				GC.KeepAlive(argImageSource);
				GC.KeepAlive(this);
			}
		}

		public void AdaptiveBinarization(CImage argImageTarget, CImage argImageSource, IAdvancedBinarizeCallback argAdvancedBinarizeCallback)
		{
			try
			{
				m_wgInstance.AdaptiveBinarization(argImageTarget, argImageSource, argAdvancedBinarizeCallback);
			}
			finally
			{
				GC.KeepAlive(argImageTarget);
				GC.KeepAlive(argImageSource);
				GC.KeepAlive(argAdvancedBinarizeCallback);
				GC.KeepAlive(this);
			}
		}

		public void ThresholdBinarization(CImage argImageTarget, CImage argImageSource)
		{
			try
			{
				m_wgInstance.ThresholdBinarization(argImageTarget, argImageSource);
			}
			finally
			{
				GC.KeepAlive(argImageTarget);
				GC.KeepAlive(argImageSource);
				GC.KeepAlive(this);
			}
		}

		public void ThresholdBinarization(CImage argImageTarget, CImage argImageSource, IAdvancedBinarizeCallback argAdvancedBinarizeCallback)
		{
			try
			{
				m_wgInstance.ThresholdBinarization(argImageTarget, argImageSource, argAdvancedBinarizeCallback);
			}
			finally
			{
				GC.KeepAlive(argImageTarget);
				GC.KeepAlive(argImageSource);
				GC.KeepAlive(argAdvancedBinarizeCallback);
				GC.KeepAlive(this);
			}
		}

		/// <summary>
		/// Static form that needs no instance: the settings are passed as arguments instead of
		/// being stored, and unlike the static ThresholdBinarization it takes no threshold.
		/// </summary>
		public static void AdaptiveBinarization(CIDRS argIDRS, CImage argImageTarget, CImage argImageSource, IAdvancedBinarizeCallback argAdvancedBinarizeCallback, byte ucSmoothingLevel, byte ucContrast, byte ucBrightness)
		{
			try
			{
				WGAdvancedBinarize.AdaptiveBinarization(argIDRS, argImageTarget, argImageSource, argAdvancedBinarizeCallback, ucSmoothingLevel, ucContrast, ucBrightness);
			}
			finally
			{
				GC.KeepAlive(argIDRS);
				GC.KeepAlive(argImageTarget);
				GC.KeepAlive(argImageSource);
				GC.KeepAlive(argAdvancedBinarizeCallback);
				GC.KeepAlive(ucSmoothingLevel);
				GC.KeepAlive(ucContrast);
				GC.KeepAlive(ucBrightness);
			}
		}

		public static void ThresholdBinarization(CIDRS argIDRS, CImage argImageTarget, CImage argImageSource, IAdvancedBinarizeCallback argAdvancedBinarizeCallback, byte ucThreshold, byte ucSmoothingLevel, byte ucContrast, byte ucBrightness)
		{
			try
			{
				WGAdvancedBinarize.ThresholdBinarization(argIDRS, argImageTarget, argImageSource, argAdvancedBinarizeCallback, ucThreshold, ucSmoothingLevel, ucContrast, ucBrightness);
			}
			finally
			{
				GC.KeepAlive(argIDRS);
				GC.KeepAlive(argImageTarget);
				GC.KeepAlive(argImageSource);
				GC.KeepAlive(argAdvancedBinarizeCallback);
				GC.KeepAlive(ucThreshold);
				GC.KeepAlive(ucSmoothingLevel);
				GC.KeepAlive(ucContrast);
				GC.KeepAlive(ucBrightness);
			}
		}

		/// <summary>
		/// Write-only, like Contrast, SmoothingLevel and Brightness; Undithering is the only
		/// property here with a getter.
		/// </summary>
		public byte Threshold
		{
			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			set
			{
				try
				{
					m_wgInstance.SetThreshold(value);
				}
				finally
				{
					GC.KeepAlive(this);
				}
			}
		}

		public bool Undithering
		{
			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			get
			{
				try
				{
					return m_wgInstance.GetUndithering();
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
					m_wgInstance.SetUndithering(value);
				}
				finally
				{
					GC.KeepAlive(this);
				}
			}
		}

		public byte Contrast
		{
			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			set
			{
				try
				{
					m_wgInstance.SetContrast(value);
				}
				finally
				{
					GC.KeepAlive(this);
				}
			}
		}

		public byte SmoothingLevel
		{
			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			set
			{
				try
				{
					m_wgInstance.SetSmoothingLevel(value);
				}
				finally
				{
					GC.KeepAlive(this);
				}
			}
		}

		public byte Brightness
		{
			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			set
			{
				try
				{
					m_wgInstance.SetBrightness(value);
				}
				finally
				{
					GC.KeepAlive(this);
				}
			}
		}
	}
}
