/*
 * Native-layout list record with a type, style, start value, post character and an inline
 * rectangle. It is read from a native address, zeroed when that address is zero, or copied from a
 * CIDRSList, whose Coordinates must be set.
 */
namespace IDRSNET
{
	using System;

	internal struct IDRS_LIST
	{
		public byte ucType;
		public byte ucStyle;
		public uint uiStart;
		public char wcPost;
		public IDRS_RECT rcCoordinates;

		public IDRS_LIST(IntPtr ptr)
		{
			if (ptr != IntPtr.Zero)
			{
				this = (IDRS_LIST)System.Runtime.InteropServices.Marshal.PtrToStructure(ptr, typeof(IDRS_LIST));
			}
			else
			{
				this = new IDRS_LIST();
			}
		}

		public IDRS_LIST(CIDRSList _class)
		{
			this.ucType = _class.Type;
			this.ucStyle = _class.Style;
			this.uiStart = _class.Start;
			this.wcPost = _class.Post;
			this.rcCoordinates = _class.Coordinates.ToStruct();
		}
	}
}
