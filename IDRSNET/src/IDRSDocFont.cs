/*
 * Copies font data in both directions between a managed font object and a sequential native record
 * of the same six fields. Update and the record's class-taking constructor read or fill the same
 * fields as ToStruct. The record's pointer constructor reads a record from native memory.
 */
using System;
using System.Runtime.InteropServices;
namespace IDRSNET
{
    /// 
    /// \ingroup idrsnet
    /// 
    /// \brief Font information provided by idrs-based algorithm.
    /// 
    public class CIDRSDocFont
    {
        /// \internal
        public CIDRSDocFont()
        {

        }
        /// \internal
        ~CIDRSDocFont()
        {

        }
        /// \internal
        internal CIDRSDocFont(IDRS_DOC_FONT _struct)
        {
            Update(_struct);
        }
        /// \internal
        internal void Update(IDRS_DOC_FONT _struct)
        {
            Size = _struct.uiSize;
            Stretch = _struct.uiStretch;
            FamilyName = _struct.strFamilyName;
            FontName = _struct.strFontName;
            Attributes = _struct.ui32Attributes;
            FamilyType = _struct.ucFamilyType;
        }
        /// \internal
        internal IDRS_DOC_FONT ToStruct()
        {
            IDRS_DOC_FONT _struct = new IDRS_DOC_FONT();
            _struct.uiSize = Size;
            _struct.uiStretch = Stretch;
            _struct.strFamilyName = FamilyName;
            _struct.strFontName = FontName;
            _struct.ui32Attributes = Attributes;
            _struct.ucFamilyType = FamilyType;
            return _struct;
        }
        /// \brief Font size in point
        public uint Size { get; set; }
        /// \internal
        public uint Stretch { get; set; }
        /// \brief Font family name
        public string FamilyName { get; set; }
        /// \brief Name of font
        public string FontName { get; set; }
        /// \internal
        public uint Attributes { get; set; }
        /// \internal
        public byte FamilyType { get; set; }
    };

#pragma warning disable 1591
    // Sequential layout with Unicode strings keeps field order and string encoding in step with
    // the native record, so reordering the fields below would misread memory.
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
#pragma warning restore 1591
    internal struct IDRS_DOC_FONT
    {
        public uint uiSize;
        public uint uiStretch;
        /// <summary>
        /// The family and font names are inline buffers of 50 UTF-16 characters including the
        /// terminator, so longer names are cut when marshaled.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string strFamilyName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string strFontName;
        public uint ui32Attributes;
        public byte ucFamilyType;

        public IDRS_DOC_FONT(IntPtr ptr)
        {
            // A zero pointer gives an all-zero record with null names instead of reading memory.
            if (IntPtr.Zero != ptr)
            {
                this = Marshal.PtrToStructure<IDRS_DOC_FONT>(ptr);
                return;
            }
            this = new IDRS_DOC_FONT();
        }
        /// <summary>
        /// Builds the same record ToStruct builds, copying each property field for field.
        /// </summary>
        public IDRS_DOC_FONT(CIDRSDocFont _class)
        {
            this.uiSize = _class.Size;
            this.uiStretch = _class.Stretch;
            this.strFamilyName = _class.FamilyName;
            this.strFontName = _class.FontName;
            this.ui32Attributes = _class.Attributes;
            this.ucFamilyType = _class.FamilyType;
        }
    }
}
