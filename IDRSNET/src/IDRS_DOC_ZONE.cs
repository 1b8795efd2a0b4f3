/*
 * Native-layout form of a document zone, with pointers to separately allocated table and text
 * parts and to a contiguous point array. It can be read from a native address or built from a
 * CIDRSDocZone. Built from a CIDRSDocZone, it allocates and fills native blocks the same way
 * CIDRSDocZone.ToStruct does.
 */
namespace IDRSNET
{
	using System;

	internal struct IDRS_DOC_ZONE
	{
		/// <summary>
		/// Fields are marshalled in declaration order, so their order must match the native record.
		/// </summary>
		public ZoneType ztZoneType;
		public uint uiZoneStyle;
		public IDRS_RECT rcCoordinates;
		public IntPtr pTableZone;
		public IntPtr pTextZone;
		public uint uiPointCount;
		public IntPtr xPoints;

		public IDRS_DOC_ZONE(IntPtr ptr)
		{
			// A zero address gives an all-zero record with zero counts and zero pointers, which
			// the managed Update turns into empty parts.
			if (ptr != IntPtr.Zero)
			{
				this = (IDRS_DOC_ZONE)System.Runtime.InteropServices.Marshal.PtrToStructure(ptr, typeof(IDRS_DOC_ZONE));
			}
			else
			{
				this = new IDRS_DOC_ZONE();
			}
		}

		public IDRS_DOC_ZONE(CIDRSDocZone _class)
		{
			this.ztZoneType = _class.ZoneType;
			this.uiZoneStyle = _class.ZoneStyle;
			this.rcCoordinates = _class.Coordinates.ToStruct();
			this.pTableZone = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(IDRS_DOC_ZONE_TABLE)));
			System.Runtime.InteropServices.Marshal.StructureToPtr(_class.TableZone.ToStruct(), this.pTableZone, true);
			this.pTextZone = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(IDRS_DOC_ZONE_TEXT)));
			System.Runtime.InteropServices.Marshal.StructureToPtr(_class.TextZone.ToStruct(), this.pTextZone, true);
			this.uiPointCount = _class.PointCount;
			int _iSize = System.Runtime.InteropServices.Marshal.SizeOf(typeof(IDRS_POINT));
			// The loop below writes PointCount points from the start of this block, so Points must
			// hold at least that many entries. TableZone, TextZone and Coordinates must be
			// non-null.
			this.xPoints = System.Runtime.InteropServices.Marshal.AllocHGlobal(_iSize * (int)_class.PointCount);
			long _iPtr;
			if (System.Runtime.InteropServices.RuntimeInformation.ProcessArchitecture == System.Runtime.InteropServices.Architecture.X86)
			{
				_iPtr = this.xPoints.ToInt32();
			}
			else
			{
				//x64
				_iPtr = this.xPoints.ToInt64();
			}
			for (int i = 0; i < _class.PointCount; i++)
			{
				IntPtr _ptr = new IntPtr(_iPtr);
				System.Runtime.InteropServices.Marshal.StructureToPtr(_class.Points[i].ToStruct(), _ptr, false);
				_iPtr += _iSize;
			}
		}
	}
}
