/*
 * Mirrors a native paragraph record and converts it to and from the managed CIDRSDocParagraph. The
 * struct holds a pointer to a contiguous array of line records with its count, the bounding
 * rectangle by value, and a pointer to one separately stored paragraph style. Reading walks the
 * line array at a fixed stride and follows the style pointer. Writing allocates a new line array
 * and a new style block with AllocHGlobal, so both the struct constructor that takes the class and
 * CIDRSDocParagraph.ToStruct return structs that point at freshly allocated memory.
 */
using System;
using System.Runtime.InteropServices;

namespace IDRSNET
{
	/// <summary>
	/// Under sequential layout, field order is the native layout, so reordering these fields
	/// changes what is read and written.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal struct IDRS_DOC_PARAGRAPH
	{
		#region Members
		public IntPtr xLines;
		public uint uiLineCount;
		public IDRS_RECT rcCoordinates;
		public IntPtr pParagraphStyle;
		#endregion

		#region Constructor/Destructor
		/// <summary>
		/// A zero pointer gives an all-default struct, with null pointers and a zero line count,
		/// instead of an exception.
		/// </summary>
		public IDRS_DOC_PARAGRAPH(IntPtr ptr)
		{
			if (ptr != IntPtr.Zero) {
				this = Marshal.PtrToStructure<IDRS_DOC_PARAGRAPH>(ptr);
			} else {
				this = new IDRS_DOC_PARAGRAPH();
			}
		}

		/// <summary>
		/// Builds the same layout as CIDRSDocParagraph.ToStruct. LineCount must not exceed
		/// Lines.Length, and Coordinates and ParagraphStyle must be non-null.
		/// </summary>
		public IDRS_DOC_PARAGRAPH(CIDRSDocParagraph _class)
		{
			int byteSize = Marshal.SizeOf(typeof(IDRS_DOC_LINE));
			xLines = Marshal.AllocHGlobal(byteSize * (int)_class.LineCount);
			long linePtr;
			if (RuntimeInformation.ProcessArchitecture == Architecture.X86) {
				linePtr = xLines.ToInt32();
			} else {
				linePtr = xLines.ToInt64();
			}
			for (int i = 0; i < _class.LineCount; i++) {
				IntPtr ptr = new IntPtr(linePtr);
				Marshal.StructureToPtr(_class.Lines[i].ToStruct(), ptr, false);
				linePtr += byteSize;
			}
			uiLineCount = _class.LineCount;
			rcCoordinates = _class.Coordinates.ToStruct();
			pParagraphStyle = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(IDRS_DOC_PARAGRAPH_STYLE)));
			Marshal.StructureToPtr(_class.ParagraphStyle.ToStruct(), pParagraphStyle, false);
		}
		#endregion
	}

	public class CIDRSDocParagraph
	{
		#region Constructor/Destructor
		public CIDRSDocParagraph()
		{ }
		~CIDRSDocParagraph()
		{ }

		internal CIDRSDocParagraph(IDRS_DOC_PARAGRAPH _struct)
		{
			Update(_struct);
		}
		#endregion

		#region Internal methods
		internal void Update(IDRS_DOC_PARAGRAPH _struct)
		{
			// Line i is read at xLines plus i times the line record size; a zero uiLineCount
			// leaves Lines empty and never touches xLines.
			Lines = new CIDRSDocLine[_struct.uiLineCount];
			int lineByteSize = Marshal.SizeOf(typeof(IDRS_DOC_LINE));
			IntPtr linePtr;
			for (int i = 0; i < Lines.Length; i++) {
				if (RuntimeInformation.ProcessArchitecture == Architecture.X86) {
					linePtr = new IntPtr(_struct.xLines.ToInt32() + i * lineByteSize);
				} else {
					linePtr = new IntPtr(_struct.xLines.ToInt64() + i * lineByteSize);
				}
				IDRS_DOC_LINE docLine = new IDRS_DOC_LINE(linePtr);
				Lines[i] = new CIDRSDocLine(docLine);
			}
			LineCount = _struct.uiLineCount;
			Coordinates = new CIDRSRect(_struct.rcCoordinates);
			// A zero style pointer is not an error here, because the style struct simply comes out
			// default-valued.
			IDRS_DOC_PARAGRAPH_STYLE docParagraphStyle = new IDRS_DOC_PARAGRAPH_STYLE(_struct.pParagraphStyle);
			ParagraphStyle = new CIDRSDocParagraphStyle(docParagraphStyle);
		}

		/// <summary>
		/// Each call allocates a new line array and a new style block that nothing in this class
		/// frees.
		/// </summary>
		internal IDRS_DOC_PARAGRAPH ToStruct()
		{
			IDRS_DOC_PARAGRAPH _struct;
			_struct = new IDRS_DOC_PARAGRAPH();
			#region Update Lines
			int byteSize = Marshal.SizeOf(typeof(IDRS_DOC_LINE));
			_struct.xLines = Marshal.AllocHGlobal(byteSize * (int)LineCount);
			long linePtr;
			if (RuntimeInformation.ProcessArchitecture == Architecture.X86) {
				linePtr = _struct.xLines.ToInt32();
			} else {
				linePtr = _struct.xLines.ToInt64();
			}
			IntPtr ptr;
			for (int i = 0; i < LineCount; i++) {
				ptr = new IntPtr(linePtr);
				Marshal.StructureToPtr(Lines[i].ToStruct(), ptr, false);
				linePtr += byteSize;
			}
			_struct.uiLineCount = LineCount;
			#endregion
			_struct.rcCoordinates = Coordinates.ToStruct();
			_struct.pParagraphStyle = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(IDRS_DOC_PARAGRAPH_STYLE)));
			Marshal.StructureToPtr(ParagraphStyle.ToStruct(), _struct.pParagraphStyle, false);
			return _struct;
		}
		#endregion

		#region Properties
		public CIDRSDocLine[] Lines { get; set; }
		public uint LineCount { get; set; }
		public CIDRSRect Coordinates { get; set; }
		public CIDRSDocParagraphStyle ParagraphStyle { get; set; }
		#endregion
	}
}
