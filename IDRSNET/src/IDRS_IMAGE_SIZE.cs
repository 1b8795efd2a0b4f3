/*
 * Native-layout image-size record of four unsigned fields. It is read from a native address, all
 * zero when that address is zero, or copied field for field from a CIDRSImageSize.
 */
namespace IDRSNET
{
	using System;

	internal struct IDRS_IMAGE_SIZE
	{
		public uint uiWidth;
		public uint uiHeight;
		public uint uiByteWidth;
		public uint uiImageSize;

		public IDRS_IMAGE_SIZE(IntPtr ptr)
		{
			if (ptr != IntPtr.Zero)
			{
				this = (IDRS_IMAGE_SIZE)System.Runtime.InteropServices.Marshal.PtrToStructure(ptr, typeof(IDRS_IMAGE_SIZE));
			}
			else
			{
				this = new IDRS_IMAGE_SIZE();
			}
		}

		public IDRS_IMAGE_SIZE(CIDRSImageSize _class)
		{
			this.uiWidth = _class.Width;
			this.uiHeight = _class.Height;
			this.uiByteWidth = _class.ByteWidth;
			this.uiImageSize = _class.ImageSize;
		}
	}
}
