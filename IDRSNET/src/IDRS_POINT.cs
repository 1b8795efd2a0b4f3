namespace IDRSNET
{
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// Native point layout: two signed values, x then y.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal struct IDRS_POINT
	{
		public int iX;
		public int iY;

		/// <summary>
		/// A zero pointer gives the point (0, 0).
		/// </summary>
		public IDRS_POINT(IntPtr ptr)
		{
			if (ptr != IntPtr.Zero)
			{
				this = Marshal.PtrToStructure<IDRS_POINT>(ptr);
			}
			else
			{
				this = new IDRS_POINT();
			}
		}
	}
}
