/*
 * Translates the formatting of a text fragment between its native record and a managed object:
 * style flags, text direction, a font held by pointer, foreground and background colors, a
 * baseline and an array of cleanup rectangles. The flags are 32-bit integers on the native side
 * and Booleans on the managed side. Update follows the font pointer and walks the rectangle array
 * as base address plus index times rectangle size. ToStruct, and the struct constructor that
 * matches it, allocate a font block and a rectangle block in unmanaged memory and write into them;
 * CIDRSDocTextElement reaches this code through its format pointer.
 */
using System;
using System.Runtime.InteropServices;

namespace IDRSNET
{
    //Struktura [IDRS_DOC_TEXT_ELEMENT_FORMAT] przechowuje informacje o formacie
    //dla fragmentu tekstu rozpoznanej strony.


	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct IDRS_DOC_TEXT_ELEMENT_FORMAT
    {
        /// <summary>
        /// The flags are int, not bool, so each takes four bytes in the marshalled layout. Update
        /// reads any nonzero value as true and both writers emit only 1 or 0, so a native 255 comes
        /// back as 1.
        /// </summary>
        public int bIsUnderlined;
        public int bIsBold;
        public int bIsItalic;
        public int bIsFixedFont;
        public int bIsDropCapital;
        public int bIsSupscript;
        public int bIsSubscript;

        public int bIsUnderlineStart;
        public int bIsUnderlineEnd;
        /// <summary>
        /// The fields after the flags must also follow the native order: text direction, font
        /// pointer, the two colors, baseline, then the rectangle pointer and its count.
        /// </summary>
        public TextDirection tdTextDirection;
        public IntPtr pFont;
        public IDRS_COLOR clrForeground;
        public IDRS_COLOR clrBackground;
        public uint uiBaseline;
        /// <summary>
        /// Base of uiBlobCleanupRectangleCount consecutive rectangle records. Here the pointer
        /// comes before its count, whereas the text element and word records put the count first.
        /// </summary>
        public IntPtr xrcBlobCleanupRectangles;
        public uint uiBlobCleanupRectangleCount;

        /// <summary>
        /// A zero pointer gives a default format with every flag false, zero counts and null
        /// pointers.
        /// </summary>
        public IDRS_DOC_TEXT_ELEMENT_FORMAT(IntPtr ptr)
        {
            if (ptr != IntPtr.Zero)
                this = Marshal.PtrToStructure<IDRS_DOC_TEXT_ELEMENT_FORMAT>(ptr);
            else
                this = new IDRS_DOC_TEXT_ELEMENT_FORMAT();
        }

        /// <summary>
        /// Does the same work as CIDRSDocTextElementFormat.ToStruct. The source must have Font,
        /// Foreground and Background set, and at least BlobCleanupRectangleCount rectangles.
        /// </summary>
        public IDRS_DOC_TEXT_ELEMENT_FORMAT(CIDRSDocTextElementFormat _class)
        {
            bIsUnderlined = _class.IsUnderlined ? 1 : 0;
            bIsBold = _class.IsBold ? 1 : 0;
            bIsItalic = _class.IsItalic ? 1 : 0;
            bIsFixedFont = _class.IsFixedFont ? 1 : 0;
            bIsDropCapital = _class.IsDropCapital ? 1 : 0;
            bIsSupscript = _class.IsSupscript ? 1 : 0;
            bIsSubscript = _class.IsSubscript ? 1 : 0;
            bIsUnderlineStart = _class.IsUnderlineStart ? 1 : 0;
            bIsUnderlineEnd = _class.IsUnderlineEnd ? 1 : 0;
            tdTextDirection = _class.TextDirection;
            // The font is referenced, not embedded, so one font record is allocated and filled.
            pFont = Marshal.AllocHGlobal(Marshal.SizeOf<IDRS_DOC_FONT>());
            Marshal.StructureToPtr<IDRS_DOC_FONT>(_class.Font.ToStruct(), pFont, true);
            clrForeground = _class.Foreground.ToStruct();
            clrBackground = _class.Background.ToStruct();
            uiBaseline = _class.Baseline;
            int iRectStructSize = Marshal.SizeOf<IDRS_RECT>();
            // The block size is the rectangle size times the count, computed as a long and
            // narrowed to int for AllocHGlobal.
            xrcBlobCleanupRectangles = Marshal.AllocHGlobal((int)(iRectStructSize * _class.BlobCleanupRectangleCount));
            long xRectIndex;
            if (RuntimeInformation.ProcessArchitecture == System.Runtime.InteropServices.Architecture.X86)
            {
                xRectIndex = xrcBlobCleanupRectangles.ToInt32();
            }
            else
            {
                xRectIndex = xrcBlobCleanupRectangles.ToInt64();
            }
            // Each rectangle is written at the running cursor, which moves forward by one record
            // per item so the array stays contiguous.
            for (int i = 0; i < _class.BlobCleanupRectangleCount; i++)
            {
                IntPtr xItemField = new IntPtr(xRectIndex);
                Marshal.StructureToPtr<IDRS_RECT>(_class.BlobCleanupRectangles[i].ToStruct(), xItemField, false);
                xRectIndex += iRectStructSize;
            }
            uiBlobCleanupRectangleCount = _class.BlobCleanupRectangleCount;
        }

    };

    public class CIDRSDocTextElementFormat
    {
        public CIDRSDocTextElementFormat() { }
        ~CIDRSDocTextElementFormat() { }

        internal CIDRSDocTextElementFormat(IDRS_DOC_TEXT_ELEMENT_FORMAT _struct)
        {
            Update(_struct);
        }

        /// <summary>
        /// Rebuilds every property from the struct. The font pointer goes to IDRS_DOC_FONT's
        /// pointer constructor, and the result is wrapped in CIDRSDocFont.
        /// </summary>
        internal void Update(IDRS_DOC_TEXT_ELEMENT_FORMAT _struct)
        {
            IsUnderlined = _struct.bIsUnderlined != 0;
            IsBold = _struct.bIsBold != 0;
            IsItalic = _struct.bIsItalic != 0;
            IsFixedFont = _struct.bIsFixedFont != 0;
            IsDropCapital = _struct.bIsDropCapital != 0;
            IsSupscript = _struct.bIsSupscript != 0;
            IsSubscript = _struct.bIsSubscript != 0;
            IsUnderlineStart = _struct.bIsUnderlineStart != 0;
            IsUnderlineEnd = _struct.bIsUnderlineEnd != 0;
            this.TextDirection = _struct.tdTextDirection;
            IDRS_DOC_FONT _strFont = new IDRS_DOC_FONT(_struct.pFont);
            Font = new CIDRSDocFont(_strFont);
            Foreground = new CIDRSColor(_struct.clrForeground);
            Background = new CIDRSColor(_struct.clrBackground);
            Baseline = _struct.uiBaseline;
            BlobCleanupRectangles = new CIDRSRect[_struct.uiBlobCleanupRectangleCount];
            int iRectStructSize = Marshal.SizeOf<IDRS_RECT>();
            // With a 16-byte rectangle record, rectangle i = 3 is read at base + 48; a count of
            // zero skips the loop and leaves an empty array.
            for (int i = 0; i < BlobCleanupRectangles.Length; i++)
            {
                IntPtr _xRect;
                if (RuntimeInformation.ProcessArchitecture == System.Runtime.InteropServices.Architecture.X86)
                {
                    _xRect = new IntPtr(_struct.xrcBlobCleanupRectangles.ToInt32() + i * iRectStructSize);
                }
                else
                {
                    _xRect = new IntPtr(_struct.xrcBlobCleanupRectangles.ToInt64() + i * iRectStructSize);
                }
                IDRS_RECT strRect = new IDRS_RECT(_xRect);
                BlobCleanupRectangles[i] = new CIDRSRect(strRect);
            }
            BlobCleanupRectangleCount = _struct.uiBlobCleanupRectangleCount;

        }

        /// <summary>
        /// Each call allocates a new font block and a new rectangle block in unmanaged memory,
        /// reachable only through the returned struct. BlobCleanupRectangleCount must not exceed
        /// BlobCleanupRectangles.Length.
        /// </summary>
        internal IDRS_DOC_TEXT_ELEMENT_FORMAT ToStruct()
        {
            IDRS_DOC_TEXT_ELEMENT_FORMAT _struct = new IDRS_DOC_TEXT_ELEMENT_FORMAT();
            _struct.bIsUnderlined = IsUnderlined ? 1 : 0;
            _struct.bIsBold = IsBold ? 1 : 0;
            _struct.bIsItalic = IsItalic ? 1 : 0;
            _struct.bIsFixedFont = IsFixedFont ? 1 : 0;
            _struct.bIsDropCapital = IsDropCapital ? 1 : 0;
            _struct.bIsSupscript = IsSupscript ? 1 : 0;
            _struct.bIsSubscript = IsSubscript ? 1 : 0;
            _struct.bIsUnderlineStart = IsUnderlineStart ? 1 : 0;
            _struct.bIsUnderlineEnd = IsUnderlineEnd ? 1 : 0;
            _struct.tdTextDirection = this.TextDirection;
            _struct.pFont = Marshal.AllocHGlobal(Marshal.SizeOf<IDRS_DOC_FONT>());
            Marshal.StructureToPtr<IDRS_DOC_FONT>(Font.ToStruct(), _struct.pFont, true);
            _struct.clrForeground = Foreground.ToStruct();
            _struct.clrBackground = Background.ToStruct();
            _struct.uiBaseline = Baseline;
            int iRectStructSize = Marshal.SizeOf<IDRS_RECT>();
            _struct.xrcBlobCleanupRectangles = Marshal.AllocHGlobal((int)(iRectStructSize * BlobCleanupRectangleCount));
            long xRectIndex;
            if (RuntimeInformation.ProcessArchitecture == System.Runtime.InteropServices.Architecture.X86)
            {
                xRectIndex = _struct.xrcBlobCleanupRectangles.ToInt32();
            }
            else
            {
                xRectIndex = _struct.xrcBlobCleanupRectangles.ToInt64();
            }
            for (int i = 0; i < BlobCleanupRectangleCount; i++)
            {
                IntPtr xItemField = new IntPtr(xRectIndex);
                Marshal.StructureToPtr<IDRS_RECT>(BlobCleanupRectangles[i].ToStruct(), xItemField, false);
                xRectIndex += iRectStructSize;
            }
            _struct.uiBlobCleanupRectangleCount = BlobCleanupRectangleCount;

            return _struct;
        }

        public Boolean IsUnderlined { get; set; }
        public Boolean IsBold { get; set; }
        public Boolean IsItalic { get; set; }
        public Boolean IsFixedFont { get; set; }
        public Boolean IsDropCapital { get; set; }
        public Boolean IsSupscript { get; set; }
        public Boolean IsSubscript { get; set; }
        public Boolean IsUnderlineStart { get; set; }
        public Boolean IsUnderlineEnd { get; set; }
        /// <summary>
        /// In Update and ToStruct, the this. prefix picks this property rather than the
        /// TextDirection type.
        /// </summary>
        public TextDirection TextDirection { get; set; }
        public CIDRSDocFont Font { get; set; }
        public CIDRSColor Foreground { get; set; }
        public CIDRSColor Background { get; set; }
        public UInt32 Baseline { get; set; }
        public CIDRSRect[] BlobCleanupRectangles { get; set; }
        /// <summary>
        /// Kept apart from BlobCleanupRectangles.Length; both writers size and loop by this count.
        /// </summary>
        public UInt32 BlobCleanupRectangleCount { get; set; }
    }
}
