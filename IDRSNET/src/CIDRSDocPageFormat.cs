/*
 * Converts a page's layout between a managed object graph and the flat native IDRS_DOC_PAGE_FORMAT
 * struct, in both directions. Update reads five native arrays (fonts, sections, geometrical
 * shapes, cell styles and paragraph styles), each given as a base pointer plus a count. It walks
 * each array element by element and wraps every element in its managed class. ToStruct does the
 * reverse: for each array it allocates one unmanaged block of count times element size, copies
 * each managed element's own ToStruct result into consecutive slots, and stores the pointer and
 * count. The count properties, not the array lengths, drive ToStruct, so whoever edits the arrays
 * must keep the counts in step.
 */
using System;
using System.Runtime.InteropServices;

namespace IDRSNET
{
	/// <summary>
	/// Holds the five managed arrays with their counts as public, unchecked properties; an instance
	/// made with the parameterless constructor has null arrays and zero counts until Update runs or
	/// the caller fills them.
	/// </summary>
	public class CIDRSDocPageFormat
	{
		#region Constructor/Destructor
		public CIDRSDocPageFormat()
		{ }
		~CIDRSDocPageFormat()
		{ }

		internal CIDRSDocPageFormat(IDRS_DOC_PAGE_FORMAT _struct)
		{
			Update(_struct);
		}
		#endregion

		#region Internal methods
		/// <summary>
		/// Replaces all five arrays with new ones sized from the struct's counts, so earlier
		/// contents are dropped rather than merged. A zero count gives an empty array and skips the
		/// loop, so that array's pointer is never read.
		/// </summary>
		internal void Update(IDRS_DOC_PAGE_FORMAT _struct)
		{
			#region Update Fonts
			Fonts = new CIDRSDocFont[_struct.uiFontCount];
			int fontByteSize = Marshal.SizeOf(typeof(IDRS_DOC_FONT));
			IntPtr fontPtr;
			for (int i = 0; i < Fonts.Length; i++) {
				// Element i is read at base plus i times element size; for example, with a 40-byte
				// element the third font (i = 2) is read at base + 80.
				if (RuntimeInformation.ProcessArchitecture == Architecture.X86) {
					fontPtr = new IntPtr(_struct.xFonts.ToInt32() + i * fontByteSize);
				} else {
					fontPtr = new IntPtr(_struct.xFonts.ToInt64() + i * fontByteSize);
				}
				// The pointer constructor reads the record at that address, and the class wrapper
				// then turns it into its managed form.
				IDRS_DOC_FONT docFont = new IDRS_DOC_FONT(fontPtr);
				Fonts[i] = new CIDRSDocFont(docFont);
			}
			FontCount = _struct.uiFontCount;
			#endregion

			#region Update Sections
			Sections = new CIDRSDocSection[_struct.uiSectionCount];
			int sectionByteSize = Marshal.SizeOf(typeof(IDRS_DOC_SECTION));
			IntPtr sectionPtr;
			for (int i = 0; i < Sections.Length; i++) {
				if (RuntimeInformation.ProcessArchitecture == Architecture.X86) {
					sectionPtr = new IntPtr(_struct.xSections.ToInt32() + i * sectionByteSize);
				} else {
					sectionPtr = new IntPtr(_struct.xSections.ToInt64() + i * sectionByteSize);
				}
				IDRS_DOC_SECTION docSection = new IDRS_DOC_SECTION(sectionPtr);
				Sections[i] = new CIDRSDocSection(docSection);
			}
			SectionCount = _struct.uiSectionCount;
			#endregion

			#region Update GeometricalShapes
			GeometricalShapes = new CIDRSDocGeometricalShape[_struct.uiGeometricalShapeCount];
			int geometricalShapeByteSize = Marshal.SizeOf(typeof(IDRS_DOC_GEOMETRICAL_SHAPE));
			IntPtr geometricalShapePtr;
			for (int i = 0; i < GeometricalShapes.Length; i++) {
				if (RuntimeInformation.ProcessArchitecture == Architecture.X86) {
					geometricalShapePtr = new IntPtr(_struct.xGeometricalShapes.ToInt32() + i * geometricalShapeByteSize);
				} else {
					geometricalShapePtr = new IntPtr(_struct.xGeometricalShapes.ToInt64() + i * geometricalShapeByteSize);
				}
				IDRS_DOC_GEOMETRICAL_SHAPE docGeometricalShape = new IDRS_DOC_GEOMETRICAL_SHAPE(geometricalShapePtr);
				GeometricalShapes[i] = new CIDRSDocGeometricalShape(docGeometricalShape);
			}
			GeometricalShapeCount = _struct.uiGeometricalShapeCount;
			#endregion

			#region Update CellStyles
			// Here the count is set before the array, unlike the three blocks above; both come
			// from the same struct field, so the order has no effect.
			CellStyleCount = _struct.uiCellStyleCount;
			CellStyles = new CIDRSDocCellStyle[_struct.uiCellStyleCount];
			int cellStyleByteSize = Marshal.SizeOf(typeof(IDRS_DOC_CELL_STYLE));
			IntPtr cellStylePtr;
			for (int i = 0; i < CellStyles.Length; i++) {
				if (RuntimeInformation.ProcessArchitecture == Architecture.X86) {
					cellStylePtr = new IntPtr(_struct.xCellStyles.ToInt32() + i * cellStyleByteSize);
				} else {
					cellStylePtr = new IntPtr(_struct.xCellStyles.ToInt64() + i * cellStyleByteSize);
				}
				IDRS_DOC_CELL_STYLE docCellStyle = new IDRS_DOC_CELL_STYLE(cellStylePtr);
				CellStyles[i] = new CIDRSDocCellStyle(docCellStyle);
			}
			#endregion

			#region Update ParagraphStyles
			ParagraphStyleCount = _struct.uiParagraphStyleCount;
			ParagraphStyles = new CIDRSDocParagraphStyle[_struct.uiParagraphStyleCount];
			int paragraphStyleByteSize = Marshal.SizeOf(typeof(IDRS_DOC_PARAGRAPH_STYLE));
			IntPtr paragraphStylePtr;
			for (int i = 0; i < ParagraphStyles.Length; i++) {
				if (RuntimeInformation.ProcessArchitecture == Architecture.X86) {
					paragraphStylePtr = new IntPtr(_struct.xParagraphStyles.ToInt32() + i * paragraphStyleByteSize);
				} else {
					paragraphStylePtr = new IntPtr(_struct.xParagraphStyles.ToInt64() + i * paragraphStyleByteSize);
				}
				IDRS_DOC_PARAGRAPH_STYLE docParagraphStyle = new IDRS_DOC_PARAGRAPH_STYLE(paragraphStylePtr);
				ParagraphStyles[i] = new CIDRSDocParagraphStyle(docParagraphStyle);
			}
			#endregion
		}

		/// <summary>
		/// Allocates fresh unmanaged memory with Marshal.AllocHGlobal on every call and frees none
		/// of it; the pointers stored in the returned struct are the only references to those
		/// blocks, so the receiver of the struct decides when they are released.
		/// </summary>
		internal IDRS_DOC_PAGE_FORMAT ToStruct()
		{
			IDRS_DOC_PAGE_FORMAT _struct;
			_struct = new IDRS_DOC_PAGE_FORMAT();
			#region Update Fonts
			int fontByteSize = Marshal.SizeOf(typeof(IDRS_DOC_FONT));
			// The block is element size times FontCount cast to int; Fonts must hold at least
			// FontCount entries, or Fonts[i] throws IndexOutOfRangeException in the copy loop.
			_struct.xFonts = Marshal.AllocHGlobal(fontByteSize * (int)FontCount);
			long address;
			if (RuntimeInformation.ProcessArchitecture == Architecture.X86) {
				address = _struct.xFonts.ToInt32();
			} else {
				address = _struct.xFonts.ToInt64();
			}
			IntPtr ptr;
			for (int i = 0; i < FontCount; i++) {
				ptr = new IntPtr(address);
				// fDeleteOld is false because the block is freshly allocated and holds no earlier
				// structure to free. An element's ToStruct can allocate nested blocks of its own,
				// as CIDRSDocParagraphStyle.ToStruct does, and those become reachable only through
				// this array.
				Marshal.StructureToPtr(Fonts[i].ToStruct(), ptr, false);
				// Advances by exactly one element size, the same stride Update uses when it reads
				// the array back.
				address += fontByteSize;
			}
			_struct.uiFontCount = FontCount;
			#endregion

			#region Update Sections
			int sectionByteSize = Marshal.SizeOf(typeof(IDRS_DOC_SECTION));
			_struct.xSections = Marshal.AllocHGlobal(sectionByteSize * (int)SectionCount);
			if (RuntimeInformation.ProcessArchitecture == Architecture.X86) {
				address = _struct.xSections.ToInt32();
			} else {
				address = _struct.xSections.ToInt64();
			}
			for (int i = 0; i < SectionCount; i++) {
				ptr = new IntPtr(address);
				Marshal.StructureToPtr(Sections[i].ToStruct(), ptr, false);
				address += sectionByteSize;
			}
			_struct.uiSectionCount = SectionCount;
			#endregion

			#region Update GeometricalShapes
			int geometricalShapeByteSize = Marshal.SizeOf(typeof(IDRS_DOC_GEOMETRICAL_SHAPE));
			_struct.xGeometricalShapes = Marshal.AllocHGlobal(geometricalShapeByteSize * (int)GeometricalShapeCount);
			if (RuntimeInformation.ProcessArchitecture == Architecture.X86) {
				address = _struct.xGeometricalShapes.ToInt32();
			} else {
				address = _struct.xGeometricalShapes.ToInt64();
			}
			for (int i = 0; i < GeometricalShapeCount; i++) {
				ptr = new IntPtr(address);
				Marshal.StructureToPtr(GeometricalShapes[i].ToStruct(), ptr, false);
				address += geometricalShapeByteSize;
			}
			_struct.uiGeometricalShapeCount = GeometricalShapeCount;
			#endregion

			#region Update CellStyles
			_struct.uiCellStyleCount = CellStyleCount;
			int cellStyleByteSize = Marshal.SizeOf(typeof(IDRS_DOC_CELL_STYLE));
			_struct.xCellStyles = Marshal.AllocHGlobal(cellStyleByteSize * (int)CellStyleCount);
			if (RuntimeInformation.ProcessArchitecture == Architecture.X86) {
				address = _struct.xCellStyles.ToInt32();
			} else {
				address = _struct.xCellStyles.ToInt64();
			}
			for (int i = 0; i < CellStyleCount; i++) {
				ptr = new IntPtr(address);
				Marshal.StructureToPtr(CellStyles[i].ToStruct(), ptr, false);
				address += cellStyleByteSize;
			}
			#endregion

			#region Update ParagraphStyles
			// Paragraph styles are written last; each one brings its own font, drop-cap font and
			// tab-stop blocks from CIDRSDocParagraphStyle.ToStruct.
			_struct.uiParagraphStyleCount = ParagraphStyleCount;
			int paragraphStyleByteSize = Marshal.SizeOf(typeof(IDRS_DOC_PARAGRAPH_STYLE));
			_struct.xParagraphStyles = Marshal.AllocHGlobal(paragraphStyleByteSize * (int)ParagraphStyleCount);
			if (RuntimeInformation.ProcessArchitecture == Architecture.X86) {
				address = _struct.xParagraphStyles.ToInt32();
			} else {
				address = _struct.xParagraphStyles.ToInt64();
			}
			for (int i = 0; i < ParagraphStyleCount; i++) {
				ptr = new IntPtr(address);
				Marshal.StructureToPtr(ParagraphStyles[i].ToStruct(), ptr, false);
				address += paragraphStyleByteSize;
			}
			#endregion
			return _struct;
		}
		#endregion

		#region Properties
		/// <summary>
		/// Each array is paired with a count property. Update sets both members of every pair, but
		/// the setters are independent, so replacing an array without updating its count leaves
		/// ToStruct using the stale count.
		/// </summary>
		public CIDRSDocFont[] Fonts { get; set; }
		public uint FontCount { get; set; }
		public CIDRSDocSection[] Sections { get; set; }
		public uint SectionCount { get; set; }
		public CIDRSDocGeometricalShape[] GeometricalShapes { get; set; }
		public uint GeometricalShapeCount { get; set; }
		public uint CellStyleCount { get; set; }
		public CIDRSDocCellStyle[] CellStyles { get; set; }
		public uint ParagraphStyleCount { get; set; }
		public CIDRSDocParagraphStyle[] ParagraphStyles { get; set; }
		#endregion
	}
}
