/*
 * Packs a managed CIDRSDocSection into the native IDRS_DOC_SECTION record, or reads one back from
 * a pointer. The rectangle is embedded by value. Columns and zones are two separate arrays, each
 * given as a pointer plus a count. The class-based constructor fills each one by allocating an
 * AllocHGlobal block of count times record size and copying every element's ToStruct result into
 * it in order.
 */
using System;
using System.Runtime.InteropServices;

namespace IDRSNET
{
	[StructLayout(LayoutKind.Sequential)]
	internal struct IDRS_DOC_SECTION
	{
		#region Members
		public IDRS_RECT rcCoordinates;
		public uint uiColumnCount;
		public IntPtr xColumns;
		public IntPtr xZones;
		public uint uiZoneCount;
		#endregion

		#region Constructor/Destructor
		/// <summary>
		/// A zero pointer gives a default record with zero counts and null array pointers.
		/// </summary>
		public IDRS_DOC_SECTION(IntPtr ptr)
		{
			if (ptr != IntPtr.Zero) {
				this = Marshal.PtrToStructure<IDRS_DOC_SECTION>(ptr);
			} else {
				this = new IDRS_DOC_SECTION();
			}
		}

		public IDRS_DOC_SECTION(CIDRSDocSection _class)
		{
			rcCoordinates = _class.Coordinates.ToStruct();
			uiColumnCount = _class.ColumnCount;
			int columnsByteSize = Marshal.SizeOf(typeof(IDRS_DOC_COLUMN));
			xColumns = Marshal.AllocHGlobal(columnsByteSize * (int)_class.ColumnCount);
			long columnPtr;
			if (RuntimeInformation.ProcessArchitecture == Architecture.X86) {
				columnPtr = xColumns.ToInt32();
			} else {
				columnPtr = xColumns.ToInt64();
			}
			// ColumnCount and ZoneCount drive the loops, so Columns and Zones must each hold at
			// least that many entries.
			for (int i = 0; i < _class.ColumnCount; i++) {
				IntPtr ptr = new IntPtr(columnPtr);
				Marshal.StructureToPtr(_class.Columns[i].ToStruct(), ptr, false);
				columnPtr += columnsByteSize;
			}
			int zoneByteSize = Marshal.SizeOf(typeof(IDRS_DOC_ZONE));
			xZones = Marshal.AllocHGlobal(zoneByteSize * (int)_class.ZoneCount);
			long zonePtr;
			if (RuntimeInformation.ProcessArchitecture == Architecture.X86) {
				zonePtr = xZones.ToInt32();
			} else {
				zonePtr = xZones.ToInt64();
			}
			for (int i = 0; i < _class.ZoneCount; i++) {
				IntPtr ptr = new IntPtr(zonePtr);
				Marshal.StructureToPtr(_class.Zones[i].ToStruct(), ptr, false);
				zonePtr += zoneByteSize;
			}
			uiZoneCount = _class.ZoneCount;
		}
		#endregion
	}
}
