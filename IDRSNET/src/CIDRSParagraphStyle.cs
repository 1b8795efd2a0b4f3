/*
 * Converts paragraph styles between the managed CIDRSParagraphStyle class and the sequential
 * IDRS_PARAGRAPH_STYLE structure that follows the native layout. Scalar settings are copied field
 * for field. The tabulations travel as a count plus a pointer to a contiguous block of
 * IDRS_PARAGRAPH_TABULATION entries. Going to the structure, through its class-taking constructor
 * or ToStruct, allocates that block with Marshal.AllocHGlobal and writes each
 * CIDRSParagraphTabulation into it. Going back, Update reads each entry through the pointer and
 * wraps it in a new CIDRSParagraphTabulation.
 */
using System;
using System.Runtime.InteropServices;

namespace IDRSNET
{

    //Paragraph 
    [StructLayout(LayoutKind.Sequential)]
    internal struct IDRS_PARAGRAPH_STYLE
    {
        public byte atAlign;
        public int iTopMargin;
        public int iLeftMargin;
        public int iRightMargin;
        public int iBottomMargin;
        public uint uiLineHeight;
        public int iFontId;
        public int iFontDropCapId;
        public uint uiForegroundColorId;
        public uint uiBgColorId;
        public uint iFirstLineIndent;
        public uint uiParagraphTabulationCount;
        /// <summary>
        /// Points to uiParagraphTabulationCount entries laid out back to back, each
        /// Marshal.SizeOf&lt;IDRS_PARAGRAPH_TABULATION&gt;() bytes apart.
        /// </summary>
        public IntPtr xParagraphTabulations;

        /// <summary>
        /// Reads the whole structure from native memory; a zero pointer yields a default structure
        /// with zero counts and a zero tabulation pointer. A structure read this way still points
        /// at the tabulation memory held by whoever produced it.
        /// </summary>
        public IDRS_PARAGRAPH_STYLE(IntPtr ptr)
        {
            if (ptr != IntPtr.Zero)
                this = Marshal.PtrToStructure<IDRS_PARAGRAPH_STYLE>(ptr);

            else
                this = new IDRS_PARAGRAPH_STYLE();
        }
        public IDRS_PARAGRAPH_STYLE(CIDRSParagraphStyle _class)
        {

            atAlign = _class.Align;
            iTopMargin = _class.TopMargin;
            iLeftMargin = _class.LeftMargin;
            iRightMargin = _class.RightMargin;
            iBottomMargin = _class.BottomMargin;
            uiLineHeight = _class.LineHeight;
            iFontId = _class.FontId;
            iFontDropCapId = _class.FontDropCapId;
            uiForegroundColorId = _class.ForegroundColorId;
            uiBgColorId = _class.BgColorId;
            iFirstLineIndent = _class.FirstLineIndent;
            uiParagraphTabulationCount = _class.ParagraphTabulationCount;
            ulong lTabSize;
            lTabSize = (ulong)Marshal.SizeOf<IDRS_PARAGRAPH_TABULATION>();
            // The tabulation block comes from AllocHGlobal and has to be released with
            // Marshal.FreeHGlobal by whoever finishes with the structure. ParagraphTabulations
            // must hold at least ParagraphTabulationCount entries, because the loop indexes by the
            // count.
            xParagraphTabulations = Marshal.AllocHGlobal((int)(lTabSize * (ulong)_class.ParagraphTabulationCount));

            long ptr;

            // IntPtr.ToInt32 throws OverflowException for an address beyond 32 bits, so the 32-bit
            // read is used only in an x86 process.
            if (RuntimeInformation.ProcessArchitecture == Architecture.X86)
            {
                ptr = xParagraphTabulations.ToInt32();
            }
            else
            {
                ptr = xParagraphTabulations.ToInt64();
            }

            for (int i = 0; i < _class.ParagraphTabulationCount; i++)
            {
                IntPtr ptrItem = new IntPtr(ptr);
                // fDeleteOld is false because the freshly allocated block holds no earlier
                // structure to release.
                Marshal.StructureToPtr<IDRS_PARAGRAPH_TABULATION>(_class.ParagraphTabulations[i].ToStruct(), ptrItem, false);
                // Advances by one element size. With the 24-byte tabulation layout (five uints
                // then two bytes, padded to a multiple of 4), entries land at offsets 0, 24, 48
                // and so on.
                ptr += (int)lTabSize;
            }
        }
    }
    public class CIDRSParagraphStyle
    {
        public CIDRSParagraphStyle()
        {

        }

        ~CIDRSParagraphStyle()     // C# destructor
        {
        }
        internal CIDRSParagraphStyle(IDRS_PARAGRAPH_STYLE _struct)
        {

            Update(_struct);
        }

        internal void Update(IDRS_PARAGRAPH_STYLE _struct)//Convert structure to class
        {

            Align = _struct.atAlign;
            TopMargin = _struct.iTopMargin;
            LeftMargin = _struct.iLeftMargin;
            RightMargin = _struct.iRightMargin;
            BottomMargin = _struct.iBottomMargin;
            LineHeight = _struct.uiLineHeight;
            FontId = _struct.iFontId;
            FontDropCapId = _struct.iFontDropCapId;
            ForegroundColorId = _struct.uiForegroundColorId;
            BgColorId = _struct.uiBgColorId;
            FirstLineIndent = _struct.iFirstLineIndent;
            ParagraphTabulationCount = _struct.uiParagraphTabulationCount;
            // Replaces any previous array, so after Update the array length equals
            // ParagraphTabulationCount.
            ParagraphTabulations = new CIDRSParagraphTabulation[_struct.uiParagraphTabulationCount];

            ulong lTabSize;
            lTabSize = (ulong)Marshal.SizeOf<IDRS_PARAGRAPH_TABULATION>();
            for (int i = 0; i < ParagraphTabulations.Length; i++)
            {

                IntPtr ptrTab;
                if (RuntimeInformation.ProcessArchitecture == Architecture.X86)
                {
                    // Element i sits at base + i * element size; for i = 2 with 24-byte entries
                    // that is base + 48.
                    ptrTab = new IntPtr(_struct.xParagraphTabulations.ToInt32() + (i * (int)lTabSize));
                }
                else
                {
                    ptrTab = new IntPtr(_struct.xParagraphTabulations.ToInt64() + (i * (int)lTabSize));
                }
                // Each entry is copied out of native memory before it is wrapped, so the managed
                // tabulations do not depend on the block afterwards.
                IDRS_PARAGRAPH_TABULATION tab = new IDRS_PARAGRAPH_TABULATION(ptrTab);
                ParagraphTabulations[i] = new CIDRSParagraphTabulation(tab);

            }
        }

        internal IDRS_PARAGRAPH_STYLE ToStruct()
        {
            IDRS_PARAGRAPH_STYLE _struct = new IDRS_PARAGRAPH_STYLE();

            _struct.atAlign = Align;
            _struct.iTopMargin = TopMargin;
            _struct.iLeftMargin = LeftMargin;
            _struct.iRightMargin = RightMargin;
            _struct.iBottomMargin = BottomMargin;
            _struct.uiLineHeight = LineHeight;
            _struct.iFontId = FontId;
            _struct.iFontDropCapId = FontDropCapId;
            _struct.uiForegroundColorId = ForegroundColorId;
            _struct.uiBgColorId = BgColorId;
            _struct.iFirstLineIndent = FirstLineIndent;
            _struct.uiParagraphTabulationCount = ParagraphTabulationCount;
            ulong lTabSize = (ulong)Marshal.SizeOf<IDRS_PARAGRAPH_TABULATION>();
            // Same allocation and copy as the class-taking constructor of IDRS_PARAGRAPH_STYLE.
            // Each call allocates a new block, and the caller is responsible for freeing it.
            _struct.xParagraphTabulations = Marshal.AllocHGlobal((int)(lTabSize * (ulong)ParagraphTabulationCount));

            long ptr;

            if (RuntimeInformation.ProcessArchitecture == Architecture.X86)
            {
                ptr = _struct.xParagraphTabulations.ToInt32();
            }
            else
            {
                ptr = _struct.xParagraphTabulations.ToInt64();
            }

            for (int i = 0; i < ParagraphTabulationCount; i++)
            {
                IntPtr ptrItem = new IntPtr(ptr);
                Marshal.StructureToPtr(ParagraphTabulations[i].ToStruct(), ptrItem, false);
                ptr += (int)lTabSize;
            }
            return _struct;
        }

        public byte Align { get; set; }
        public int TopMargin { get; set; }
        public int LeftMargin { get; set; }
        public int RightMargin { get; set; }
        public int BottomMargin { get; set; }
        public uint LineHeight { get; set; }
        public int FontId { get; set; }
        public int FontDropCapId { get; set; }
        public uint ForegroundColorId { get; set; }
        public uint BgColorId { get; set; }
        public uint FirstLineIndent { get; set; }
        public uint ParagraphTabulationCount { get; set; }
        public CIDRSParagraphTabulation[] ParagraphTabulations { get; set; }
    }
}
