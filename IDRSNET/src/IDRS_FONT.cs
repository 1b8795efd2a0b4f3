/*
 * Native-layout font record of three unsigned fields. It is read from a native address, all zero
 * when that address is zero, or copied from a CIDRSFont.
 */
namespace IDRSNET
{
	using System;

	internal struct IDRS_FONT
	{
		public uint uiTypefaceId;
		public uint uiSize;
		public uint uiStretch;

		public IDRS_FONT(IntPtr ptr)
		{
			if (ptr != IntPtr.Zero)
			{
				this = (IDRS_FONT)System.Runtime.InteropServices.Marshal.PtrToStructure(ptr, typeof(IDRS_FONT));
			}
			else
			{
				this = new IDRS_FONT();
			}
		}

		public IDRS_FONT(CIDRSFont _class)
		{
			this.uiTypefaceId = _class.TypefaceId;
			this.uiSize = _class.Size;
			this.uiStretch = _class.Stretch;
		}
	}
}
