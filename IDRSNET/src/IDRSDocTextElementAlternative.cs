/*
 * Moves one alternative reading of a text fragment (its text, a confidence byte and an
 * advanced-confidence record) between a native record and a managed object. The struct is read
 * from a pointer or built from the managed class, and the class copies it back through Update or
 * ToStruct; with no nested arrays or pointers, both directions are plain field copies.
 */
using System;
using System.Runtime.InteropServices;

namespace IDRSNET
{
	//Struktura [IDRS_DOC_TEXT_ELEMENT_ALTERNATIVE] przechowuje informacje
	//o alternatywnym rozpoznaniu elementu tekstowego
	//strony rozpoznanego dokumentu.


	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct IDRS_DOC_TEXT_ELEMENT_ALTERNATIVE
    {
        /// <summary>
        /// Sequential layout means these fields must keep the order of the native record; the text
        /// travels as a pointer to a UTF-16 string.
        /// </summary>
        [MarshalAs(UnmanagedType.LPWStr)]
        public String wstrText;

        public byte ucConfidenceLevel;
        public IDRS_DOC_ADVANCED_CONFIDENCE structAdvancedConfidence;

        public IDRS_DOC_TEXT_ELEMENT_ALTERNATIVE(IntPtr ptr)
        {
            // A zero pointer gives a default record with null text and a confidence level of zero.
            if (ptr != IntPtr.Zero)
                this = Marshal.PtrToStructure<IDRS_DOC_TEXT_ELEMENT_ALTERNATIVE>(ptr);
            else
                this = new IDRS_DOC_TEXT_ELEMENT_ALTERNATIVE();
        }

        public IDRS_DOC_TEXT_ELEMENT_ALTERNATIVE(CIDRSDocTextElementAlternative _class)
        {
            wstrText = _class.Text;
            ucConfidenceLevel = _class.ConfidenceLevel;
            structAdvancedConfidence = _class.AdvancedConfidence.ToStruct();
        }

    }

    public class CIDRSDocTextElementAlternative
    {
        public CIDRSDocTextElementAlternative() { }
        ~CIDRSDocTextElementAlternative() { }

        internal CIDRSDocTextElementAlternative(IDRS_DOC_TEXT_ELEMENT_ALTERNATIVE _struct)
        {
            Update(_struct);
        }


        internal void Update(IDRS_DOC_TEXT_ELEMENT_ALTERNATIVE _struct)
        {
            Text = _struct.wstrText;
            ConfidenceLevel = _struct.ucConfidenceLevel;
            AdvancedConfidence = new CIDRSDocAdvancedConfidence(_struct.structAdvancedConfidence);
        }

        /// <summary>
        /// Copies the three values. AdvancedConfidence must be set, because its ToStruct is always
        /// called.
        /// </summary>
        internal IDRS_DOC_TEXT_ELEMENT_ALTERNATIVE ToStruct()
        {
            IDRS_DOC_TEXT_ELEMENT_ALTERNATIVE _struct = new IDRS_DOC_TEXT_ELEMENT_ALTERNATIVE();
            _struct.wstrText = Text;
            _struct.ucConfidenceLevel = ConfidenceLevel;
            _struct.structAdvancedConfidence = AdvancedConfidence.ToStruct();
            return _struct;
        }

        public String Text { get; set; }
        public byte ConfidenceLevel { get; set; }
        public CIDRSDocAdvancedConfidence AdvancedConfidence { get; set; }
    }
}
