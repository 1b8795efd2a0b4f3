/*
 * Converts a recognized word between its native record and a managed object made of text elements,
 * a bounding rectangle, a dictionary flag and a word format held by pointer. Reading walks the
 * native array of text elements using address arithmetic and converts each element, which in turn
 * reads its own alternatives and format. Writing allocates a contiguous block of text-element
 * records and fills each one through CIDRSDocTextElement.ToStruct, which allocates its own
 * alternative and format blocks. It then allocates and fills one word-format record, so a single
 * call builds a whole tree of unmanaged blocks.
 */
using System;
using System.Runtime.InteropServices;

namespace IDRSNET
{
    //Struktura [IDRS_DOC_WORD] przechowuje informacje o słowie rozpoznanej strony.

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct IDRS_DOC_WORD
    {
        /// <summary>
        /// The count and base pointer of the native text-element array; Sequential layout requires
        /// this order to match the native record.
        /// </summary>
        public uint uiTextElementCount;
        public IntPtr xTextElements;

        public IDRS_RECT rcCoordinates;

        /// <summary>
        /// A native Boolean held as a 32-bit integer: nonzero reads as true, and the writers emit 1
        /// or 0.
        /// </summary>
        public int bFoundInDictionary;

        public IntPtr pFormat;

        /// <summary>
        /// A zero pointer gives an empty word: no elements, flag false and null pointers.
        /// </summary>
        public IDRS_DOC_WORD(IntPtr ptr)
        {
            if (ptr != IntPtr.Zero)
                this = Marshal.PtrToStructure<IDRS_DOC_WORD>(ptr);
            else
                this = new IDRS_DOC_WORD();

        }

        /// <summary>
        /// Does the same work as CIDRSDocWord.ToStruct. TextElementCount must not exceed
        /// TextElements.Length, and Coordinates and Format must be set.
        /// </summary>
        public IDRS_DOC_WORD(CIDRSDocWord _class)
        {
            uiTextElementCount = _class.TextElementCount;
            int iTextElementStructSize = Marshal.SizeOf<IDRS_DOC_TEXT_ELEMENT>();
            xTextElements = Marshal.AllocHGlobal((int)(iTextElementStructSize * _class.TextElementCount));
            long address;
            if (RuntimeInformation.ProcessArchitecture == System.Runtime.InteropServices.Architecture.X86)
            {
                address = xTextElements.ToInt32();
            }
            else
            {
                address = xTextElements.ToInt64();
            }
            for (int i = 0; i < _class.TextElementCount; i++)
            {
                IntPtr arrayItem = new IntPtr(address);
                Marshal.StructureToPtr<IDRS_DOC_TEXT_ELEMENT>(_class.TextElements[i].ToStruct(), arrayItem, false);
                address += iTextElementStructSize;
            }
            rcCoordinates = _class.Coordinates.ToStruct();
            bFoundInDictionary = _class.FoundInDictionary ? 1 : 0;
            pFormat = Marshal.AllocHGlobal(Marshal.SizeOf<IDRS_DOC_WORD_FORMAT>());
            Marshal.StructureToPtr<IDRS_DOC_WORD_FORMAT>(_class.Format.ToStruct(), pFormat, true);
        }
    }

    public class CIDRSDocWord
    {
        public CIDRSDocWord() { }
        ~CIDRSDocWord() { }

        internal CIDRSDocWord(IDRS_DOC_WORD _struct)
        {
            Update(_struct);
        }

        /// <summary>
        /// Element i is read from base + i × record size, so with a 64-byte element record the
        /// second element (i = 1) starts at base + 64.
        /// </summary>
        internal void Update(IDRS_DOC_WORD _struct)
        {
            TextElementCount = _struct.uiTextElementCount;
            TextElements = new CIDRSDocTextElement[_struct.uiTextElementCount];
            int iTextElementStructSize = Marshal.SizeOf<IDRS_DOC_TEXT_ELEMENT>();
            for (int i = 0; i < TextElements.Length; i++)
            {
                IntPtr _xTextElement;
                if (RuntimeInformation.ProcessArchitecture == System.Runtime.InteropServices.Architecture.X86)
                {
                    _xTextElement = new IntPtr(_struct.xTextElements.ToInt32() + i * iTextElementStructSize);
                }
                else
                {
                    _xTextElement = new IntPtr(_struct.xTextElements.ToInt64() + i * iTextElementStructSize);
                }
                IDRS_DOC_TEXT_ELEMENT strTextElement = new IDRS_DOC_TEXT_ELEMENT(_xTextElement);
                TextElements[i] = new CIDRSDocTextElement(strTextElement);
            }
            Coordinates = new CIDRSRect(_struct.rcCoordinates);
            FoundInDictionary = _struct.bFoundInDictionary != 0;
            // A zero format pointer gives a default word format, and no memory is read.
            IDRS_DOC_WORD_FORMAT _structFormat = new IDRS_DOC_WORD_FORMAT(_struct.pFormat);
            Format = new CIDRSDocWordFormat(_structFormat);
        }
        /// <summary>
        /// Builds a native word. The text-element block is contiguous so the native side can index
        /// it, and each element's own nested blocks are allocated during its ToStruct call.
        /// </summary>
        internal IDRS_DOC_WORD ToStruct()
        {
            IDRS_DOC_WORD _struct = new IDRS_DOC_WORD();

            _struct.uiTextElementCount = TextElementCount;
            int iTextElementStructSize = Marshal.SizeOf<IDRS_DOC_TEXT_ELEMENT>();
            _struct.xTextElements = Marshal.AllocHGlobal((int)(iTextElementStructSize * TextElementCount));
            long address; 
            if (RuntimeInformation.ProcessArchitecture == System.Runtime.InteropServices.Architecture.X86)
            {
               address = _struct.xTextElements.ToInt32();
            }
            else
            {
                address = _struct.xTextElements.ToInt64();
            }
            for (int i = 0; i < TextElementCount; i++)
            {
                IntPtr arrayItem = new IntPtr(address);
                Marshal.StructureToPtr<IDRS_DOC_TEXT_ELEMENT>(TextElements[i].ToStruct(), arrayItem, false);
                address += iTextElementStructSize;
            }
            _struct.rcCoordinates = Coordinates.ToStruct();
            _struct.bFoundInDictionary = FoundInDictionary ? 1 : 0;
            _struct.pFormat = Marshal.AllocHGlobal(Marshal.SizeOf<IDRS_DOC_WORD_FORMAT>());
            Marshal.StructureToPtr<IDRS_DOC_WORD_FORMAT>(Format.ToStruct(), _struct.pFormat, true);

            return _struct;
        }

        /// <summary>
        /// Kept apart from TextElements.Length; the writers size and loop by this count.
        /// </summary>
        public UInt32 TextElementCount { get; set; }
        public CIDRSDocTextElement[] TextElements { get; set; }

        public CIDRSRect Coordinates { get; set; }

        public Boolean FoundInDictionary { get; set; }

        public CIDRSDocWordFormat Format { get; set; }
    }
}
