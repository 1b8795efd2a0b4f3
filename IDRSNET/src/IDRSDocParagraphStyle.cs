/*
 * Converts a paragraph style between the native IDRS_DOC_PARAGRAPH_STYLE record and the managed
 * CIDRSDocParagraphStyle. Alignment, the four margins, line height and first-line indent copy
 * straight across, and the two colors are embedded by value. The body font and the drop-cap font
 * each sit behind their own pointer to a single font record. Tab stops live in a
 * pointer-plus-count array walked at a fixed stride. Going to native, each of these three pointers
 * gets a new AllocHGlobal block on every call.
 */
using System;
using System.Runtime.InteropServices;

namespace IDRSNET
{
	/// <summary>
	/// Fields map to the native record by position under sequential layout, so their order must
	/// match it.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal struct IDRS_DOC_PARAGRAPH_STYLE
	{
		#region Members
		public byte atAlign;
		public int iTopMargin;
		public int iLeftMargin;
		public int iRightMargin;
		public int iBottomMargin;
		public uint uiLineHeight;
		public IntPtr pFont;
		public IntPtr pFontDropCap;
		public IDRS_COLOR clrForeground;
		public IDRS_COLOR clrBackground;
		public int iFirstLineIndent;
		public IntPtr xParagraphTabulations;
		public uint uiParagraphTabulationCount;
		#endregion

		#region Constructor/Destructor
		/// <summary>
		/// A zero pointer gives a default struct whose font and tab-stop pointers are zero and
		/// whose count is zero, so Update then builds an empty tab-stop array.
		/// </summary>
		public IDRS_DOC_PARAGRAPH_STYLE(IntPtr ptr)
		{
			if (ptr != IntPtr.Zero) {
				this = Marshal.PtrToStructure<IDRS_DOC_PARAGRAPH_STYLE>(ptr);
			} else {
				this = new IDRS_DOC_PARAGRAPH_STYLE();
			}
		}

		/// <summary>
		/// Produces the same result as CIDRSDocParagraphStyle.ToStruct. Font, FontDropCap,
		/// Foreground and Background must be set, and ParagraphTabulations must hold at least
		/// ParagraphTabulationCount entries.
		/// </summary>
		public IDRS_DOC_PARAGRAPH_STYLE(CIDRSDocParagraphStyle _class)
		{
			atAlign = _class.Align;
			iTopMargin = _class.TopMargin;
			iLeftMargin = _class.LeftMargin;
			iRightMargin = _class.RightMargin;
			iBottomMargin = _class.BottomMargin;
			uiLineHeight = _class.LineHeight;
			// Each font gets its own one-record block, and the struct keeps only the pointer to
			// it.
			pFont = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(IDRS_DOC_FONT)));
			Marshal.StructureToPtr(_class.Font.ToStruct(), pFont, false);
			pFontDropCap = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(IDRS_DOC_FONT)));
			Marshal.StructureToPtr(_class.FontDropCap.ToStruct(), pFontDropCap, false);
			clrForeground = _class.Foreground.ToStruct();
			clrBackground = _class.Background.ToStruct();
			iFirstLineIndent = _class.FirstLineIndent;
			int paragraphTabulationByteSize = Marshal.SizeOf(typeof(IDRS_DOC_PARAGRAPH_TABULATION));
			xParagraphTabulations = Marshal.AllocHGlobal(paragraphTabulationByteSize * (int)_class.ParagraphTabulationCount);
			long paragraphTabulationPtr;
			if (RuntimeInformation.ProcessArchitecture == Architecture.X86) {
				paragraphTabulationPtr = xParagraphTabulations.ToInt32();
			} else {
				paragraphTabulationPtr = xParagraphTabulations.ToInt64();
			}
			for (int i = 0; i < _class.ParagraphTabulationCount; i++) {
				IntPtr ptr = new IntPtr(paragraphTabulationPtr);
				Marshal.StructureToPtr(_class.ParagraphTabulations[i].ToStruct(), ptr, false);
				paragraphTabulationPtr += paragraphTabulationByteSize;
			}
			uiParagraphTabulationCount = _class.ParagraphTabulationCount;
		}
		#endregion
	}

	public class CIDRSDocParagraphStyle
	{
		#region Constructor/Destructor
		public CIDRSDocParagraphStyle()
		{ }
		~CIDRSDocParagraphStyle()
		{ }

		internal CIDRSDocParagraphStyle(IDRS_DOC_PARAGRAPH_STYLE _struct)
		{
			Update(_struct);
		}
		#endregion

		#region Internal methods
		/// <summary>
		/// Font and FontDropCap are rebuilt as new objects on every call by reading the record that
		/// each pointer addresses.
		/// </summary>
		internal void Update(IDRS_DOC_PARAGRAPH_STYLE _struct)
		{
			Align = _struct.atAlign;
			TopMargin = _struct.iTopMargin;
			LeftMargin = _struct.iLeftMargin;
			RightMargin = _struct.iRightMargin;
			BottomMargin = _struct.iBottomMargin;
			LineHeight = _struct.uiLineHeight;
			IDRS_DOC_FONT structFont = new IDRS_DOC_FONT(_struct.pFont);
			Font = new CIDRSDocFont(structFont);
			IDRS_DOC_FONT structFontDropCap = new IDRS_DOC_FONT(_struct.pFontDropCap);
			FontDropCap = new CIDRSDocFont(structFontDropCap);
			Foreground = new CIDRSColor(_struct.clrForeground);
			Background = new CIDRSColor(_struct.clrBackground);
			FirstLineIndent = _struct.iFirstLineIndent;
			ParagraphTabulations = new CIDRSDocParagraphTabulation[_struct.uiParagraphTabulationCount];
			int paragraphTabulationByteSize = Marshal.SizeOf(typeof(IDRS_DOC_PARAGRAPH_TABULATION));
			IntPtr paragraphTabulationPtr;
			for (int i = 0; i < ParagraphTabulations.Length; i++) {
				// Tab stop i is read at base plus i times the record size; with a 12-byte record,
				// the second stop (i = 1) is at base + 12.
				if (RuntimeInformation.ProcessArchitecture == Architecture.X86) {
					paragraphTabulationPtr = new IntPtr(_struct.xParagraphTabulations.ToInt32() + i * paragraphTabulationByteSize);
				} else {
					paragraphTabulationPtr = new IntPtr(_struct.xParagraphTabulations.ToInt64() + i * paragraphTabulationByteSize);
				}
				IDRS_DOC_PARAGRAPH_TABULATION paragraphTabulation = new IDRS_DOC_PARAGRAPH_TABULATION(paragraphTabulationPtr);
				ParagraphTabulations[i] = new CIDRSDocParagraphTabulation(paragraphTabulation);
			}
			ParagraphTabulationCount = _struct.uiParagraphTabulationCount;
		}

		/// <summary>
		/// Allocates three new unmanaged blocks per call (body font, drop-cap font and tab-stop
		/// array) and frees none of them; they are reachable only through the returned struct.
		/// </summary>
		internal IDRS_DOC_PARAGRAPH_STYLE ToStruct()
		{
			IDRS_DOC_PARAGRAPH_STYLE _struct = new IDRS_DOC_PARAGRAPH_STYLE {
				atAlign = Align,
				iTopMargin = TopMargin,
				iLeftMargin = LeftMargin,
				iRightMargin = RightMargin,
				iBottomMargin = BottomMargin,
				uiLineHeight = LineHeight
			};
			_struct.pFont = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(IDRS_DOC_FONT)));
			Marshal.StructureToPtr(Font.ToStruct(), _struct.pFont, false);
			_struct.pFontDropCap = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(IDRS_DOC_FONT)));
			Marshal.StructureToPtr(FontDropCap.ToStruct(), _struct.pFontDropCap, false);
			_struct.clrForeground = Foreground.ToStruct();
			_struct.clrBackground = Background.ToStruct();
			_struct.iFirstLineIndent = FirstLineIndent;
			int byteSize = Marshal.SizeOf(typeof(IDRS_DOC_PARAGRAPH_TABULATION));
			// When ParagraphTabulationCount is zero, the loop writes nothing and a count of zero
			// is stored.
			_struct.xParagraphTabulations = Marshal.AllocHGlobal(byteSize * (int)ParagraphTabulationCount);
			long ptr;
			if (RuntimeInformation.ProcessArchitecture == Architecture.X86) {
				ptr = _struct.xParagraphTabulations.ToInt32();
			} else {
				ptr = _struct.xParagraphTabulations.ToInt64();
			}
			IntPtr paragraphTabulationPtr;
			for (int i = 0; i < ParagraphTabulationCount; i++) {
				paragraphTabulationPtr = new IntPtr(ptr);
				Marshal.StructureToPtr(ParagraphTabulations[i].ToStruct(), paragraphTabulationPtr, false);
				ptr += byteSize;
			}
			_struct.uiParagraphTabulationCount = ParagraphTabulationCount;
			return _struct;
		}
		#endregion

		#region Properties
		/// <summary>
		/// No setter validates its value; the converters copy whatever is stored and trust
		/// ParagraphTabulationCount over the array's length.
		/// </summary>
		public byte Align { get; set; }
		public int TopMargin { get; set; }
		public int LeftMargin { get; set; }
		public int RightMargin { get; set; }
		public int BottomMargin { get; set; }
		public uint LineHeight { get; set; }
		public CIDRSDocFont Font { get; set; }
		public CIDRSDocFont FontDropCap { get; set; }
		public CIDRSColor Foreground { get; set; }
		public CIDRSColor Background { get; set; }
		public int FirstLineIndent { get; set; }
		public CIDRSDocParagraphTabulation[] ParagraphTabulations { get; set; }
		public uint ParagraphTabulationCount { get; set; }
		#endregion
	}
}
