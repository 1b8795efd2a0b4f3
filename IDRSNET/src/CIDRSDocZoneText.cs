/*
 * Managed copy of a native text zone: a counted native array of lines plus a pointer to one
 * text-format record. Update reads every line and then dereferences the format pointer. ToStruct
 * allocates a line block and a format block and fills both, so converting a text zone also
 * converts its lines and its format.
 */
namespace IDRSNET
{
	using System;

	public class CIDRSDocZoneText
	{
		public CIDRSDocZoneText()
		{

		}

		~CIDRSDocZoneText()
		{

		}

		internal CIDRSDocZoneText(IDRS_DOC_ZONE_TEXT _struct)
		{
			this.Update(_struct);
		}

		internal void Update(IDRS_DOC_ZONE_TEXT _struct)
		{
			this.LineCount = _struct.uiLineCount;
			this.Lines = new CIDRSDocLine[_struct.uiLineCount];
			int _iSize = System.Runtime.InteropServices.Marshal.SizeOf(typeof(IDRS_DOC_LINE));
			for (int i = 0; i < this.Lines.Length; i++)
			{
				IntPtr _ptr;
				if (System.Runtime.InteropServices.RuntimeInformation.ProcessArchitecture == System.Runtime.InteropServices.Architecture.X86)
				{
					_ptr = new IntPtr(_struct.xLines.ToInt32() + (i * _iSize));
				}
				else
				{
					//x64
					_ptr = new IntPtr(_struct.xLines.ToInt64() + (i * _iSize));
				}
				IDRS_DOC_LINE _xStruct = new IDRS_DOC_LINE(_ptr);
				this.Lines[i] = new CIDRSDocLine(_xStruct);
			}
			// A zero pFormat yields a default format record, which gives a Format with no flowing
			// paragraphs rather than null.
			IDRS_DOC_ZONE_TEXT_FORMAT _formatStruct = new IDRS_DOC_ZONE_TEXT_FORMAT(_struct.pFormat);
			this.Format = new CIDRSDocZoneTextFormat(_formatStruct);
		}

		internal IDRS_DOC_ZONE_TEXT ToStruct()
		{
			IDRS_DOC_ZONE_TEXT _struct = new IDRS_DOC_ZONE_TEXT();

			_struct.uiLineCount = this.LineCount;
			int _iSize = System.Runtime.InteropServices.Marshal.SizeOf(typeof(IDRS_DOC_LINE));
			_struct.xLines = System.Runtime.InteropServices.Marshal.AllocHGlobal(_iSize * (int)this.LineCount);
			long _iPtr;
			if (System.Runtime.InteropServices.RuntimeInformation.ProcessArchitecture == System.Runtime.InteropServices.Architecture.X86)
			{
				_iPtr = _struct.xLines.ToInt32();
			}
			else
			{
				//x64
				_iPtr = _struct.xLines.ToInt64();
			}
			// The loop runs over LineCount, not the length of Lines, so Lines must hold at least
			// LineCount entries. With a count of zero nothing is written.
			for (int i = 0; i < this.LineCount; i++)
			{
				IntPtr _ptr = new IntPtr(_iPtr);
				System.Runtime.InteropServices.Marshal.StructureToPtr(this.Lines[i].ToStruct(), _ptr, false);
				_iPtr += _iSize;
			}
			_struct.pFormat = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(IDRS_DOC_ZONE_TEXT_FORMAT)));
			// Format must be non-null here, because a text zone built with the parameterless
			// constructor leaves it null. The format block is filled only after every line has
			// been written.
			System.Runtime.InteropServices.Marshal.StructureToPtr(this.Format.ToStruct(), _struct.pFormat, true);

			return _struct;
		}

		public uint LineCount
		{
			get;
			set;
		}
		public CIDRSDocLine[] Lines
		{
			get;
			set;
		}
		public CIDRSDocZoneTextFormat Format
		{
			get;
			set;
		}
	}
}
