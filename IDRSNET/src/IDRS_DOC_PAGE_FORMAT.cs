/*
 * Native page-format record with five pointer/count pairs, for fonts, sections, geometrical
 * shapes, cell styles and paragraph styles. The pointer constructor reads a record from native
 * memory, or gives a zeroed one for a zero pointer. The class-taking constructor builds a record
 * from a managed page format. For each of the five lists in turn, it allocates one contiguous
 * unmanaged block sized as count times record size and writes every element into it in order,
 * using the element's own ToStruct.
 */
using System;
using System.Runtime.InteropServices;

namespace IDRSNET
{
#pragma warning disable 1591
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
#pragma warning restore 1591
    internal struct IDRS_DOC_PAGE_FORMAT
    {
        /// <summary>
        /// Fonts, sections and shapes put the pointer before the count, while cell and paragraph
        /// styles put the count first. Sequential layout needs this exact order to match the native
        /// record.
        /// </summary>
        public IntPtr xFonts;
        public uint uiFontCount;
        public IntPtr xSections;
        public uint uiSectionCount;
        public IntPtr xGeometricalShapes;
        public uint uiGeometricalShapeCount;
        public uint uiCellStyleCount;
        public IntPtr xCellStyles;
        public uint uiParagraphStyleCount;
        public IntPtr xParagraphStyles;
        public IDRS_DOC_PAGE_FORMAT(IntPtr ptr)
        {
            if( IntPtr.Zero != ptr )
            {
                this = Marshal.PtrToStructure<IDRS_DOC_PAGE_FORMAT>(ptr);
                return;
            }
            this = new IDRS_DOC_PAGE_FORMAT();
        }
        public IDRS_DOC_PAGE_FORMAT(CIDRSDocPageFormat _class)
        {
            // structSize and address are reused for every list. Each later section resets
            // structSize to its own record type and restarts address from its newly allocated
            // block.
            int structSize = Marshal.SizeOf(typeof(IDRS_DOC_FONT));
            this.xFonts = Marshal.AllocHGlobal((int)(structSize * _class.FontCount));
            long address;
            address = 0;
            if( System.Runtime.InteropServices.RuntimeInformation.ProcessArchitecture == System.Runtime.InteropServices.Architecture.X86 )
            {
                address = xFonts.ToInt32();
            }
            else
            {
                address = xFonts.ToInt64();
            }

            // With a record size of 200, font 1 is written 200 bytes after xFonts. Each loop
            // relies on its count not exceeding the matching managed array's length.
            for (int i = 0; i < _class.FontCount; ++i)
            {
                IntPtr pt = new IntPtr(address);
                Marshal.StructureToPtr(_class.Fonts[i].ToStruct(), pt, false);
                address += structSize;
            }
            this.uiFontCount = _class.FontCount;
            structSize = Marshal.SizeOf(typeof(IDRS_DOC_SECTION));
            this.xSections = Marshal.AllocHGlobal((int)(structSize * _class.SectionCount));
            // As for every list, the base address is read with ToInt32 only in an x86 process and
            // with ToInt64 otherwise.
            if( System.Runtime.InteropServices.RuntimeInformation.ProcessArchitecture == System.Runtime.InteropServices.Architecture.X86 )
            {
                address = xSections.ToInt32();
            }
            else
            {
                address = xSections.ToInt64();
            }

            for (int i = 0; i < _class.SectionCount; ++i)
            {
                IntPtr pt = new IntPtr(address);
                Marshal.StructureToPtr(_class.Sections[i].ToStruct(), pt, false);
                address += structSize;
            }
            this.uiSectionCount = _class.SectionCount;
            structSize = Marshal.SizeOf(typeof(IDRS_DOC_GEOMETRICAL_SHAPE));
            this.xGeometricalShapes = Marshal.AllocHGlobal((int)(structSize * _class.GeometricalShapeCount));
            if( System.Runtime.InteropServices.RuntimeInformation.ProcessArchitecture == System.Runtime.InteropServices.Architecture.X86 )
            {
                address = xGeometricalShapes.ToInt32();
            }
            else
            {
                address = xGeometricalShapes.ToInt64();
            }
            for (int i = 0; i < _class.GeometricalShapeCount; ++i)
            {
                IntPtr pt = new IntPtr(address);
                Marshal.StructureToPtr(_class.GeometricalShapes[i].ToStruct(), pt, false);
                address += structSize;
            }
            this.uiGeometricalShapeCount = _class.GeometricalShapeCount;
            // For cell and paragraph styles the count is stored before the block is filled, unlike
            // the first three lists. The order of these assignments doesn't change the resulting
            // record.
            this.uiCellStyleCount = _class.CellStyleCount;
            structSize = Marshal.SizeOf(typeof(IDRS_DOC_CELL_STYLE));
            this.xCellStyles = Marshal.AllocHGlobal((int)(structSize * _class.CellStyleCount));
            if( System.Runtime.InteropServices.RuntimeInformation.ProcessArchitecture == System.Runtime.InteropServices.Architecture.X86 )
            {
                address = xCellStyles.ToInt32();
            }
            else
            {
                address = xCellStyles.ToInt64();
            }

            for (int i = 0; i < _class.CellStyleCount; ++i)
            {
                IntPtr pt = new IntPtr(address);
                Marshal.StructureToPtr(_class.CellStyles[i].ToStruct(), pt, false);
                address += structSize;
            }
            this.uiParagraphStyleCount = _class.ParagraphStyleCount;
            structSize = Marshal.SizeOf(typeof(IDRS_DOC_PARAGRAPH_STYLE));
            this.xParagraphStyles = Marshal.AllocHGlobal((int)(structSize * _class.ParagraphStyleCount));
            if( System.Runtime.InteropServices.RuntimeInformation.ProcessArchitecture == System.Runtime.InteropServices.Architecture.X86 )
            {
                address = xParagraphStyles.ToInt32();
            }
            else
            {
                address = xParagraphStyles.ToInt64();
            }

            for (int i = 0; i < _class.ParagraphStyleCount; ++i)
            {
                IntPtr pt = new IntPtr(address);
                Marshal.StructureToPtr(_class.ParagraphStyles[i].ToStruct(), pt, false);
                address += structSize;
            }
        }

    }
}
