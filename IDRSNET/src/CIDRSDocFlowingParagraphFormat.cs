/*
 * Converts between a native flowing paragraph format record and a managed object holding its
 * paragraphs, bounding rectangle and paragraph style. Update walks a native array of paragraph
 * records packed back to back and wraps each one in a managed paragraph, then reads the rectangle
 * and the separately pointed-to style. ToStruct goes the other way: it allocates unmanaged blocks
 * for the paragraph array and for the style, fills them, and returns a record pointing into memory
 * it does not release.
 */
using System;
using System.Runtime.InteropServices;

namespace IDRSNET
{
    /// 
    /// \ingroup idrsnet
    /// 
    /// \brief Flowing paragraph format.
    /// 
    public class CIDRSDocFlowingParagraphFormat
    {
        /// \internal
        public CIDRSDocFlowingParagraphFormat()
        {

        }
        /// \internal
        ~CIDRSDocFlowingParagraphFormat()
        {

        }
        /// \internal
        internal CIDRSDocFlowingParagraphFormat(
            IDRS_DOC_FLOWING_PARAGRAPH_FORMAT _struct
        )
        {
            Update(_struct);
        }
        /// \internal
        internal void Update(IDRS_DOC_FLOWING_PARAGRAPH_FORMAT _struct)
        {
            Paragraphs = new CIDRSDocParagraph[ _struct.uiParagraphCount ];
            int structSize = Marshal.SizeOf(typeof(IDRS_DOC_PARAGRAPH));
            for( int i = 0; i < Paragraphs.Length; ++i )
            {
                IntPtr pt;
                // Element i lives at the array base plus i times the record size, so with a record
                // size of 40, element 2 would be read at base + 80. The base is read as 32 bits
                // only in a 32-bit process, where a pointer fits an int.
                if( System.Runtime.InteropServices.RuntimeInformation.ProcessArchitecture == System.Runtime.InteropServices.Architecture.X86 )
                    pt = new IntPtr( _struct.xParagraphs.ToInt32() + (i*structSize) );
                else
                    pt = new IntPtr( _struct.xParagraphs.ToInt64() + (i*structSize) );
                IDRS_DOC_PARAGRAPH newStruct = new IDRS_DOC_PARAGRAPH( pt );
                Paragraphs[i] = new CIDRSDocParagraph(newStruct);
            }
            ParagraphCount = _struct.uiParagraphCount;
            Coordinates = new CIDRSRect( _struct.rcCoordinates);
            var styleStruct = new IDRS_DOC_PARAGRAPH_STYLE( _struct.pParagraphStyle );
            ParagraphStyle = new CIDRSDocParagraphStyle(styleStruct);
        }
        /// \internal
        internal IDRS_DOC_FLOWING_PARAGRAPH_FORMAT ToStruct()
        {
            IDRS_DOC_FLOWING_PARAGRAPH_FORMAT _struct = new IDRS_DOC_FLOWING_PARAGRAPH_FORMAT();
            int structSize = Marshal.SizeOf(typeof(IDRS_DOC_PARAGRAPH));
            // One contiguous block holds ParagraphCount records. The loop below writes
            // Paragraphs[0] through Paragraphs[ParagraphCount - 1], so ParagraphCount must not
            // exceed the array length.
            _struct.xParagraphs = Marshal.AllocHGlobal( (int)(structSize*ParagraphCount) );
            long address;
            address = 0;
            if( System.Runtime.InteropServices.RuntimeInformation.ProcessArchitecture == System.Runtime.InteropServices.Architecture.X86 )
            {
                address = _struct.xParagraphs.ToInt32();
            }
            else
            {
                address = _struct.xParagraphs.ToInt64();
            }

            for (int i = 0; i < ParagraphCount; ++i)
            {
                IntPtr pt = new IntPtr(address);
                // fDeleteOld is false because the block was just allocated and holds no earlier
                // record whose contents could be freed.
                Marshal.StructureToPtr(Paragraphs[i].ToStruct(), pt, false);
                address += structSize;
            }
            _struct.uiParagraphCount = ParagraphCount;
            _struct.rcCoordinates = Coordinates.ToStruct();
            // The style is written into its own block, and the record keeps only the pointer to
            // it.
            _struct.pParagraphStyle = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(IDRS_DOC_PARAGRAPH_STYLE)));
            Marshal.StructureToPtr(ParagraphStyle.ToStruct(),_struct.pParagraphStyle,false);
            return _struct;
        }
        /// \brief Paragraph body
        /// \brief Base paragraph body
        public CIDRSDocParagraph[] Paragraphs { get; set; }
        /// \brief Length of above arrays
        public uint ParagraphCount { get; set; }
        /// \brief Coordinates of this format
        public CIDRSRect Coordinates { get; set; }
        /// \brief Paragraph style
        public CIDRSDocParagraphStyle ParagraphStyle { get; set; }
    }

}
