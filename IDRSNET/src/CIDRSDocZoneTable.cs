/*
 * Managed copy of a native table zone made of a cell count and a contiguous native array of cells.
 * Update reads each cell at its offset from the array base and wraps it in a managed object.
 * ToStruct allocates a new native block sized from CellCount and writes each cell's native form
 * into it in order.
 */
namespace IDRSNET
{
	using System;

	public class CIDRSDocZoneTable
	{
		public CIDRSDocZoneTable()
		{

		}

		~CIDRSDocZoneTable()
		{

		}

		internal CIDRSDocZoneTable(IDRS_DOC_ZONE_TABLE _struct)
		{
			this.Update(_struct);
		}

		internal void Update(IDRS_DOC_ZONE_TABLE _struct)
		{
			// CellCount and the length of Cells both come from the same native count, so they
			// agree after Update.
			this.CellCount = _struct.uiCellCount;
			this.Cells = new CIDRSDocCell[_struct.uiCellCount];
			int _iSize = System.Runtime.InteropServices.Marshal.SizeOf(typeof(IDRS_DOC_CELL));
			for (int i = 0; i < this.Cells.Length; i++)
			{
				IntPtr _ptr;
				if (System.Runtime.InteropServices.RuntimeInformation.ProcessArchitecture == System.Runtime.InteropServices.Architecture.X86)
				{
					_ptr = new IntPtr(_struct.xCells.ToInt32() + (i * _iSize));
				}
				else
				{
					//x64
					_ptr = new IntPtr(_struct.xCells.ToInt64() + (i * _iSize));
				}
				IDRS_DOC_CELL _xStruct = new IDRS_DOC_CELL(_ptr);
				this.Cells[i] = new CIDRSDocCell(_xStruct);
			}
		}

		internal IDRS_DOC_ZONE_TABLE ToStruct()
		{
			IDRS_DOC_ZONE_TABLE _struct = new IDRS_DOC_ZONE_TABLE();

			_struct.uiCellCount = this.CellCount;
			int _iSize = System.Runtime.InteropServices.Marshal.SizeOf(typeof(IDRS_DOC_CELL));
			// This method releases neither this block nor anything the cells allocate, and the
			// returned record points into it. The loop needs Cells to hold at least CellCount
			// entries.
			_struct.xCells = System.Runtime.InteropServices.Marshal.AllocHGlobal(_iSize * (int)this.CellCount);
			long _iPtr;
			if (System.Runtime.InteropServices.RuntimeInformation.ProcessArchitecture == System.Runtime.InteropServices.Architecture.X86)
			{
				_iPtr = _struct.xCells.ToInt32();
			}
			else
			{
				//x64
				_iPtr = _struct.xCells.ToInt64();
			}
			for (int i = 0; i < this.CellCount; i++)
			{
				IntPtr _ptr = new IntPtr(_iPtr);
				System.Runtime.InteropServices.Marshal.StructureToPtr(this.Cells[i].ToStruct(), _ptr, false);
				_iPtr += _iSize;
			}

			return _struct;
		}

		public uint CellCount
		{
			get;
			set;
		}
		public CIDRSDocCell[] Cells
		{
			get;
			set;
		}
	}
}
