/*
 * Native-layout margins record of four signed offsets in left, top, right, bottom order. It is
 * read from a native address, zeroed when that address is zero, or copied field for field from a
 * CIDRSMargins.
 */
namespace IDRSNET
{
	using System;

	internal struct IDRS_MARGINS
	{
		public int iMarginLeft;
		public int iMarginTop;
		public int iMarginRight;
		public int iMarginBottom;

		public IDRS_MARGINS(IntPtr ptr)
		{
			if (ptr != IntPtr.Zero)
			{
				this = (IDRS_MARGINS)System.Runtime.InteropServices.Marshal.PtrToStructure(ptr, typeof(IDRS_MARGINS));
			}
			else
			{
				this = new IDRS_MARGINS();
			}
		}

		public IDRS_MARGINS(CIDRSMargins _class)
		{
			this.iMarginLeft = _class.MarginLeft;
			this.iMarginTop = _class.MarginTop;
			this.iMarginRight = _class.MarginRight;
			this.iMarginBottom = _class.MarginBottom;
		}
	}
}
