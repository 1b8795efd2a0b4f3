/*
 * Carries one recognized text fragment between its native record and a managed object: its string,
 * confidence values, a list of alternative readings, a bounding rectangle, a language and a
 * pointer to formatting data. The native struct is filled either by reading native memory at a
 * pointer or from a managed object; the managed class reads a struct through Update and builds one
 * again through ToStruct. The alternatives sit in a contiguous native array, addressed as base
 * pointer plus index times record size. The format is a single record behind its own pointer, so
 * both directions walk or allocate these blocks in turn.
 */
using Language = IDRSNET.IDRS_LANGUAGE;
using System;
using System.Runtime.InteropServices;

namespace IDRSNET
{
    //Struktura [IDRS_DOC_TEXT_ELEMENT] przechowuje informacje o fragmencie tekstu
    //rozpoznanej strony.

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct IDRS_DOC_TEXT_ELEMENT
    {
        /// <summary>
        /// Sequential layout means the fields must keep the order and types of the native record,
        /// since moving one shifts every later offset. The text travels as a pointer to a
        /// null-terminated UTF-16 string.
        /// </summary>
        [MarshalAs(UnmanagedType.LPWStr)]
        public String wstrText;
        public byte ucConfidenceLevel;
        public IDRS_DOC_ADVANCED_CONFIDENCE structAdvancedConfidence;

        /// <summary>
        /// The count and the pointer together describe the native alternatives array: the pointer
        /// is the base of uiAlternativeSolutionCount consecutive records.
        /// </summary>
        public UInt32 uiAlternativeSolutionCount;
        public IntPtr xAlternatives;

        public IDRS_RECT rcCoordinates;

        /// <summary>
        /// Language is an alias for IDRS_LANGUAGE, which lets the class expose a property with the
        /// same name.
        /// </summary>
        public Language lLanguage;
        public IntPtr pFormat;

        /// <summary>
        /// A zero pointer gives a default struct with null text, zero counts and null pointers, and
        /// no memory is read.
        /// </summary>
        public IDRS_DOC_TEXT_ELEMENT(IntPtr ptr)
        {
            if (ptr != IntPtr.Zero)
                this = Marshal.PtrToStructure<IDRS_DOC_TEXT_ELEMENT>(ptr);
            else
                this = new IDRS_DOC_TEXT_ELEMENT();
        }

        /// <summary>
        /// Does the same work as CIDRSDocTextElement.ToStruct. The source must have
        /// AdvancedConfidence, Coordinates and Format set, and at least AlternativeSolutionCount
        /// entries in Alternatives, or indexing throws.
        /// </summary>
        public IDRS_DOC_TEXT_ELEMENT(CIDRSDocTextElement _class)
        {
            wstrText = _class.Text;
            ucConfidenceLevel = _class.ConfidenceLevel;
            structAdvancedConfidence = _class.AdvancedConfidence.ToStruct();
            uiAlternativeSolutionCount = _class.AlternativeSolutionCount;
            int iAlternativeStructSize = Marshal.SizeOf<IDRS_DOC_TEXT_ELEMENT_ALTERNATIVE>();
            xAlternatives = Marshal.AllocHGlobal((int)(iAlternativeStructSize * _class.AlternativeSolutionCount));
            long xAlternativeIndex;
            if (RuntimeInformation.ProcessArchitecture == System.Runtime.InteropServices.Architecture.X86)
            {
                xAlternativeIndex = xAlternatives.ToInt32();
            }
            else
            {
                xAlternativeIndex = xAlternatives.ToInt64();
            }
            for (int i = 0; i < _class.AlternativeSolutionCount; i++)
            {
                IntPtr xItemField = new IntPtr(xAlternativeIndex);
                Marshal.StructureToPtr<IDRS_DOC_TEXT_ELEMENT_ALTERNATIVE>(_class.Alternatives[i].ToStruct(), xItemField, false);
                xAlternativeIndex += iAlternativeStructSize;
            }
            rcCoordinates = _class.Coordinates.ToStruct();
            lLanguage = _class.Language;
            // The format is stored by pointer, not inline, so a separate block sized for one
            // format record is allocated and the converted format is written into it.
            pFormat = Marshal.AllocHGlobal(Marshal.SizeOf<IDRS_DOC_TEXT_ELEMENT_FORMAT>());
            Marshal.StructureToPtr<IDRS_DOC_TEXT_ELEMENT_FORMAT>(_class.Format.ToStruct(), pFormat, true);

        }
    }

    public class CIDRSDocTextElement
    {
        public CIDRSDocTextElement() { }
        ~CIDRSDocTextElement() { }

        internal CIDRSDocTextElement(IDRS_DOC_TEXT_ELEMENT _struct)
        {
            Update(_struct);
        }


        /// <summary>
        /// Copies the struct into the properties. Alternative i is read from base + i × record
        /// size, so the native count decides how many records are read.
        /// </summary>
        internal void Update(IDRS_DOC_TEXT_ELEMENT _struct)
        {
            Text = _struct.wstrText;
            ConfidenceLevel = _struct.ucConfidenceLevel;
            AdvancedConfidence = new CIDRSDocAdvancedConfidence(_struct.structAdvancedConfidence);
            AlternativeSolutionCount = _struct.uiAlternativeSolutionCount;
            Alternatives = new CIDRSDocTextElementAlternative[_struct.uiAlternativeSolutionCount];
            int iAlternativeStructSize = Marshal.SizeOf<IDRS_DOC_TEXT_ELEMENT_ALTERNATIVE>();
            for (int i = 0; i < Alternatives.Length; i++)
            {
                IntPtr _xAlternative;
                if (RuntimeInformation.ProcessArchitecture == System.Runtime.InteropServices.Architecture.X86)
                {
                    _xAlternative = new IntPtr(_struct.xAlternatives.ToInt32() + i * iAlternativeStructSize);
                }
                else
                {
                    _xAlternative = new IntPtr(_struct.xAlternatives.ToInt64() + i * iAlternativeStructSize);
                }
                IDRS_DOC_TEXT_ELEMENT_ALTERNATIVE strAlternative = new IDRS_DOC_TEXT_ELEMENT_ALTERNATIVE(_xAlternative);
                Alternatives[i] = new CIDRSDocTextElementAlternative(strAlternative);
            }
            Coordinates = new CIDRSRect(_struct.rcCoordinates);
            this.Language = _struct.lLanguage;
            // A zero pFormat gives a default format struct, which is then wrapped like any other.
            IDRS_DOC_TEXT_ELEMENT_FORMAT _structFormat = new IDRS_DOC_TEXT_ELEMENT_FORMAT(_struct.pFormat);
            Format = new CIDRSDocTextElementFormat(_structFormat);
        }

        /// <summary>
        /// Builds the native record from the properties. Each call allocates new unmanaged blocks
        /// for the alternatives and the format, and the returned struct is the only way to reach
        /// them.
        /// </summary>
        internal IDRS_DOC_TEXT_ELEMENT ToStruct()
        {
            IDRS_DOC_TEXT_ELEMENT _struct = new IDRS_DOC_TEXT_ELEMENT();
            _struct.wstrText = Text;
            _struct.ucConfidenceLevel = ConfidenceLevel;
            _struct.structAdvancedConfidence = AdvancedConfidence.ToStruct();

            _struct.uiAlternativeSolutionCount = AlternativeSolutionCount;
            int iAlternativeStructSize = Marshal.SizeOf<IDRS_DOC_TEXT_ELEMENT_ALTERNATIVE>();
            _struct.xAlternatives = Marshal.AllocHGlobal((int)(iAlternativeStructSize * AlternativeSolutionCount));
            long xAlternativeIndex;
            if (RuntimeInformation.ProcessArchitecture == System.Runtime.InteropServices.Architecture.X86)
            {
                xAlternativeIndex = _struct.xAlternatives.ToInt32();
            }
            else
            {
                xAlternativeIndex = _struct.xAlternatives.ToInt64();
            }
            for (int i = 0; i < AlternativeSolutionCount; i++)
            {
                IntPtr xItemField = new IntPtr(xAlternativeIndex);
                Marshal.StructureToPtr<IDRS_DOC_TEXT_ELEMENT_ALTERNATIVE>(Alternatives[i].ToStruct(), xItemField, false);
                xAlternativeIndex += iAlternativeStructSize;
            }
            _struct.rcCoordinates = Coordinates.ToStruct();
            // The this. prefix picks the property rather than the type alias of the same name.
            _struct.lLanguage = this.Language;
            _struct.pFormat = Marshal.AllocHGlobal(Marshal.SizeOf<IDRS_DOC_TEXT_ELEMENT_FORMAT>());
            Marshal.StructureToPtr<IDRS_DOC_TEXT_ELEMENT_FORMAT>(Format.ToStruct(), _struct.pFormat, true);

            return _struct;
        }

        public String Text { get; set; }
        public byte ConfidenceLevel { get; set; }
        public CIDRSDocAdvancedConfidence AdvancedConfidence { get; set; }
        /// <summary>
        /// Kept apart from Alternatives.Length; ToStruct sizes and loops by this count.
        /// </summary>
        public UInt32 AlternativeSolutionCount { get; set; }
        public CIDRSDocTextElementAlternative[] Alternatives { get; set; }

        public CIDRSRect Coordinates { get; set; }

        public Language Language { get; set; }
        public CIDRSDocTextElementFormat Format { get; set; }
    };
}
