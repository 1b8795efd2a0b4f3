/*
 * Holds a word's paragraph tab stops as a native count plus a pointer to a contiguous array of
 * tabulation records. The struct is filled from a pointer or from a CIDRSDocWordFormat, whose
 * tabulations are converted one by one through ToStruct and written back to back.
 */
using System;
using System.Runtime.InteropServices;

namespace IDRSNET
{
    //Struktura [IDRS_DOC_WORD_FORMAT] przechowuje informacje o formacie
    //dla słowa rozpoznanej strony: listę tabulacji akapitu.
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct IDRS_DOC_WORD_FORMAT
    {
        public uint uiParagraphTabulationCount;
        public IntPtr xParagraphTabulations;

        /// <summary>
        /// A zero pointer gives a default record with no tabulations and a null array pointer.
        /// </summary>
        public IDRS_DOC_WORD_FORMAT(IntPtr ptr)
        {
            if (ptr != IntPtr.Zero)
                this = Marshal.PtrToStructure<IDRS_DOC_WORD_FORMAT>(ptr);
            else
                this = new IDRS_DOC_WORD_FORMAT();
        }

        public IDRS_DOC_WORD_FORMAT(CIDRSDocWordFormat _class)
        {
            uiParagraphTabulationCount = _class.ParagraphTabulationCount;
            int iTabStructSize = Marshal.SizeOf<IDRS_DOC_PARAGRAPH_TABULATION>();
            // The block size is the record size times the count. ParagraphTabulationCount must not
            // exceed the length of ParagraphTabulations, or indexing throws.
            xParagraphTabulations = Marshal.AllocHGlobal((int)(iTabStructSize * _class.ParagraphTabulationCount));
            long iTabFieldIndex;
            if (RuntimeInformation.ProcessArchitecture == System.Runtime.InteropServices.Architecture.X86)
            {
                iTabFieldIndex = xParagraphTabulations.ToInt32();
            }
            else
            {
                iTabFieldIndex = xParagraphTabulations.ToInt64();
            }
            for (int i = 0; i < _class.ParagraphTabulationCount; i++)
            {
                IntPtr xTabField = new IntPtr(iTabFieldIndex);
                IDRS_DOC_PARAGRAPH_TABULATION tabStrField = _class.ParagraphTabulations[i].ToStruct();
                Marshal.StructureToPtr<IDRS_DOC_PARAGRAPH_TABULATION>(tabStrField, xTabField, false);
                iTabFieldIndex += iTabStructSize;
            }
        }
    }
}
