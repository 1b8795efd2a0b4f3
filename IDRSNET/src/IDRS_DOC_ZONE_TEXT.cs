/*
 * Native-layout form of a text zone: a line count, a pointer to a contiguous line array and a
 * pointer to one format record, in that field order. It is built either by reading a native
 * address or from a CIDRSDocZoneText. The CIDRSDocZoneText path allocates the line block and the
 * format block and fills both.
 */
namespace IDRSNET
{
	using System;

	internal struct IDRS_DOC_ZONE_TEXT
	{
		public uint uiLineCount;
		public IntPtr xLines;
		public IntPtr pFormat;

		public IDRS_DOC_ZONE_TEXT(IntPtr ptr)
		{
			if (ptr != IntPtr.Zero)
			{
				this = (IDRS_DOC_ZONE_TEXT)System.Runtime.InteropServices.Marshal.PtrToStructure(ptr, typeof(IDRS_DOC_ZONE_TEXT));
			}
			else
			{
				this = new IDRS_DOC_ZONE_TEXT();
			}
		}

		public IDRS_DOC_ZONE_TEXT(CIDRSDocZoneText _class)
		{
			this.uiLineCount = _class.LineCount;
			int _iSize = System.Runtime.InteropServices.Marshal.SizeOf(typeof(IDRS_DOC_LINE));
			this.xLines = System.Runtime.InteropServices.Marshal.AllocHGlobal(_iSize * (int)_class.LineCount);
			long _iPtr;
			if (System.Runtime.InteropServices.RuntimeInformation.ProcessArchitecture == System.Runtime.InteropServices.Architecture.X86)
			{
				_iPtr = this.xLines.ToInt32();
			}
			else
			{
				//x64
				_iPtr = this.xLines.ToInt64();
			}
			// The loop runs over LineCount, so Lines must hold at least that many entries.
			for (int i = 0; i < _class.LineCount; i++)
			{
				IntPtr _ptr = new IntPtr(_iPtr);
				System.Runtime.InteropServices.Marshal.StructureToPtr(_class.Lines[i].ToStruct(), _ptr, false);
				_iPtr += _iSize;
			}
			// Format must be non-null. Its block is allocated only after all lines have been
			// written.
			this.pFormat = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(IDRS_DOC_ZONE_TEXT_FORMAT)));
			System.Runtime.InteropServices.Marshal.StructureToPtr(_class.Format.ToStruct(), this.pFormat, true);
		}
	}
}
