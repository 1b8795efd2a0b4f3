/*
 * Native-layout form of a table zone: a cell count followed by a pointer to a contiguous cell
 * array. It is either read from a native address or built from a CIDRSDocZoneTable, which
 * allocates the cell block and writes each cell in order.
 */
namespace IDRSNET
{
	using System;

	internal struct IDRS_DOC_ZONE_TABLE
	{
		public uint uiCellCount;
		public IntPtr xCells;

		public IDRS_DOC_ZONE_TABLE(IntPtr ptr)
		{
			if (ptr != IntPtr.Zero)
			{
				this = (IDRS_DOC_ZONE_TABLE)System.Runtime.InteropServices.Marshal.PtrToStructure(ptr, typeof(IDRS_DOC_ZONE_TABLE));
			}
			else
			{
				this = new IDRS_DOC_ZONE_TABLE();
			}
		}

		public IDRS_DOC_ZONE_TABLE(CIDRSDocZoneTable _class)
		{
			this.uiCellCount = _class.CellCount;
			int _iSize = System.Runtime.InteropServices.Marshal.SizeOf(typeof(IDRS_DOC_CELL));
			this.xCells = System.Runtime.InteropServices.Marshal.AllocHGlobal(_iSize * (int)_class.CellCount);
			long _iPtr;
			if (System.Runtime.InteropServices.RuntimeInformation.ProcessArchitecture == System.Runtime.InteropServices.Architecture.X86)
			{
				_iPtr = this.xCells.ToInt32();
			}
			else
			{
				//x64
				_iPtr = this.xCells.ToInt64();
			}
			// The loop runs over CellCount, so Cells must hold at least that many entries.
			for (int i = 0; i < _class.CellCount; i++)
			{
				IntPtr _ptr = new IntPtr(_iPtr);
				System.Runtime.InteropServices.Marshal.StructureToPtr(_class.Cells[i].ToStruct(), _ptr, false);
				_iPtr += _iSize;
			}
		}
	}
}
