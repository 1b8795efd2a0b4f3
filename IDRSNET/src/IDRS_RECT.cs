namespace IDRSNET
{
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// Native rectangle layout: four signed values, left, top, right and bottom, in this order
	/// (sequential and blittable, so native code may fill it in place).
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal struct IDRS_RECT
	{
		public int iLeft;
		public int iTop;
		public int iRight;
		public int iBottom;

		/// <summary>
		/// A zero pointer gives all four values as zero.
		/// </summary>
		public IDRS_RECT(IntPtr ptr)
		{
			if (ptr != IntPtr.Zero)
			{
				this = Marshal.PtrToStructure<IDRS_RECT>(ptr);
			}
			else
			{
				this = new IDRS_RECT();
			}
		}

		public IDRS_RECT(CIDRSRect _class)
		{
			this.iLeft = _class.Left;
			this.iTop = _class.Top;
			this.iRight = _class.Right;
			this.iBottom = _class.Bottom;
		}
	}
}
