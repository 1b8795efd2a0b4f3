/*
 * Converts a page result between a managed object and its native record. The record holds page
 * size, margins, resolution, main language, a packed array of zones, pointers to separate metadata
 * and format records, and a fixed array of three detected-language candidates. Update copies the
 * scalars, walks the zone array by record size, follows the metadata and format pointers through
 * their own converters, and wraps each language candidate. ToStruct and the record's class-taking
 * constructor reverse this, allocating one unmanaged block for the zones and one each for the
 * metadata and format records. Language is an alias for IDRS_LANGUAGE.
 */
using Language = IDRSNET.IDRS_LANGUAGE;
using System;
using System.Runtime.InteropServices;

namespace IDRSNET
{
    /// 
    /// \ingroup idrsnet
    /// 
    /// \brief IDRS result of one page
    /// 
    public class CIDRSDocPage
    {
        /// \internal
        public CIDRSDocPage()
        {

        }
        /// \internal
        ~CIDRSDocPage()
        {

        }
        /// \internal
        internal CIDRSDocPage(
            IDRS_DOC_PAGE _struct
        )
        {
            Update(_struct);
        }
        /// \internal
        internal void Update(IDRS_DOC_PAGE _struct)
        {
            PageHeight = _struct.uiPageHeight;
            PageWidth = _struct.uiPageWidth;
            MarginTop = _struct.uiMarginTop;
            MarginBottom = _struct.uiMarginBottom;
            MarginLeft = _struct.uiMarginLeft;
            MarginRight =  _struct.uiMarginRight;
            Resolution = _struct.uiResolution;
            MainLanguage = _struct.lMainLanguage;
            // ZoneCount and the Zones array both come from uiZoneCount, and xZones must point to
            // that many zone records.
            ZoneCount = _struct.uiZoneCount;
            Zones = new CIDRSDocZone[_struct.uiZoneCount];
            int structSize = Marshal.SizeOf(typeof(IDRS_DOC_ZONE));
            for( int i = 0; i < Zones.Length; ++i )
            {
                IntPtr pt;
                // Zone i is at xZones + i * structSize, so with a structSize of 100, zone 2 starts
                // at xZones + 200. ToInt32 is used for the base only in an x86 process.
                if( System.Runtime.InteropServices.RuntimeInformation.ProcessArchitecture == System.Runtime.InteropServices.Architecture.X86 )
                {
                    pt = new System.IntPtr( _struct.xZones.ToInt32() + ( i * structSize ) );
                }
                else
                {
                    pt = new System.IntPtr( _struct.xZones.ToInt64() + ( i * structSize ) );
                }

                IDRS_DOC_ZONE newStruct = new IDRS_DOC_ZONE(pt);

                Zones[i] = new CIDRSDocZone(newStruct);
            }
            // A zero pMetadata gives a zeroed metadata record, which CIDRSDocMetadata.Update turns
            // into a count of 0 and an empty BarcodeData array.
            var structMetadata = new IDRS_DOC_METADATA( _struct.pMetadata );
            Metadata = new CIDRSDocMetadata(structMetadata);
            var structFormat = new IDRS_DOC_PAGE_FORMAT( _struct.pFormat );
            Format = new CIDRSDocPageFormat(structFormat);
            // Records built by the pointer constructor always carry three candidates, either
            // marshaled from the inline array or freshly allocated for a zero pointer, so this
            // loop then runs three times.
            DetectedLanguages = new CIDRSLanguageCandidate[ _struct.xDetectedLanguages.Length];
            for( int i = 0; i < _struct.xDetectedLanguages.Length; ++i )
            {
                DetectedLanguages[i] = new CIDRSLanguageCandidate( _struct.xDetectedLanguages[i] );
            }
        }
        /// \internal
        internal IDRS_DOC_PAGE ToStruct()
        {
            IDRS_DOC_PAGE _struct = new IDRS_DOC_PAGE();
            _struct.uiPageHeight = PageHeight;
            _struct.uiPageWidth = PageWidth;
            _struct.uiMarginTop = MarginTop;
            _struct.uiMarginBottom = MarginBottom;
            _struct.uiMarginLeft = MarginLeft;
            _struct.uiMarginRight = MarginRight;
            _struct.uiResolution = Resolution;
            _struct.lMainLanguage = MainLanguage;
            _struct.uiZoneCount = ZoneCount;
            int structSize = Marshal.SizeOf(typeof(IDRS_DOC_ZONE));
            // Zones are written back to back into one new block, and ZoneCount must not exceed
            // Zones.Length.
            _struct.xZones = Marshal.AllocHGlobal((int)(structSize * ZoneCount));
            long address;
            address = 0;
            if( System.Runtime.InteropServices.RuntimeInformation.ProcessArchitecture == System.Runtime.InteropServices.Architecture.X86 )
            {
                address = _struct.xZones.ToInt32();
            }
            else
            {
                address = _struct.xZones.ToInt64();
            }

            for (int i = 0; i < ZoneCount; ++i)
            {
                IntPtr pt = new IntPtr(address);
                Marshal.StructureToPtr(Zones[i].ToStruct(), pt, false);
                address += structSize;
            }
            // Metadata and Format are each written into a separate block sized for their record,
            // and the page record stores only the two pointers. Metadata.ToStruct in turn
            // allocates the barcode array that its record points to.
            _struct.pMetadata = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(IDRS_DOC_METADATA)));
            Marshal.StructureToPtr(Metadata.ToStruct(),_struct.pMetadata,true);
            _struct.pFormat = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(IDRS_DOC_PAGE_FORMAT)));
            Marshal.StructureToPtr(Format.ToStruct(),_struct.pFormat,true);
            // The length follows DetectedLanguages, while the field marshals into an inline slot
            // declared for three entries.
            _struct.xDetectedLanguages = new IDRS_LANGUAGE_CANDIDATE[DetectedLanguages.Length];
            for( int i = 0; i < DetectedLanguages.Length; ++i )
            {
                _struct.xDetectedLanguages[i] = new IDRS_LANGUAGE_CANDIDATE( DetectedLanguages[i] );
            }
            return _struct;
        }
        /// \brief Height of page in pixel
        public uint PageHeight { get; set; }
        /// \brief Width of Page in pixel
        public uint PageWidth { get; set; }
        /// \brief Top margin
        public uint MarginTop { get; set; }
        /// \brief Bottom margine
        public uint MarginBottom { get; set; }
        /// \brief Left margin
        public uint MarginLeft { get; set; }
        /// \brief Right marginn
        public uint MarginRight { get; set; }
        /// \brief DPI resolution
        public uint Resolution { get; set; }
        /// \brief Main Language
        public Language MainLanguage { get; set; }
        /// \brief Length of Zones
        public uint ZoneCount { get; set; }
        /// \brief Zones in this page
        public CIDRSDocZone[] Zones { get; set; }
        /// \brief MetaData such as barcode
        public CIDRSDocMetadata Metadata { get; set; }
        /// \brief Formatting information of this page
        public CIDRSDocPageFormat Format { get; set; }
        /// \brief Detectedlanguages
        public CIDRSLanguageCandidate[] DetectedLanguages { get; set; }
    }

#pragma warning disable 1591
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
#pragma warning restore 1591
    internal struct IDRS_DOC_PAGE
    {
    public uint uiPageHeight;
    public uint uiPageWidth;
    public uint uiMarginTop;
    public uint uiMarginBottom;
    public uint uiMarginLeft;
    public uint uiMarginRight;
    public uint uiResolution;
    public Language lMainLanguage;
    public uint uiZoneCount;
    public IntPtr xZones;
    public IntPtr pMetadata;
    public IntPtr pFormat;
    /// <summary>
    /// ByValArray with SizeConst 3 embeds three candidate records inside the page record instead of
    /// a pointer to them.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
    public IDRS_LANGUAGE_CANDIDATE[] xDetectedLanguages;

    public IDRS_DOC_PAGE(IntPtr ptr)
    {
        if( IntPtr.Zero != ptr )
        {
            this = Marshal.PtrToStructure<IDRS_DOC_PAGE>(ptr);
            return;
        }
        this = new IDRS_DOC_PAGE();
        // Allocating the three-entry array for a zero pointer keeps xDetectedLanguages non-null,
        // so Update can read its Length.
        this.xDetectedLanguages = new IDRS_LANGUAGE_CANDIDATE[ 3 ];
    }
    /// <summary>
    /// Performs the same conversion as ToStruct, written as a constructor. It allocates fresh zone,
    /// metadata and format blocks on every call, and it reads Zones, Metadata, Format and
    /// DetectedLanguages, which must all be non-null.
    /// </summary>
    public IDRS_DOC_PAGE(CIDRSDocPage _class)
    {
        this.uiPageHeight = _class.PageHeight;
        this.uiPageWidth = _class.PageWidth;
        this.uiMarginTop = _class.MarginTop;
        this.uiMarginBottom = _class.MarginBottom;
        this.uiMarginLeft = _class.MarginLeft;
        this.uiMarginRight =  _class.MarginRight;
        this.uiResolution = _class.Resolution;
        this.lMainLanguage = _class.MainLanguage;
        this.uiZoneCount = _class.ZoneCount;
        int structSize = Marshal.SizeOf(typeof(IDRS_DOC_ZONE));
        this.xZones = Marshal.AllocHGlobal( (int)(structSize*_class.ZoneCount) );
        long address;
        address = 0;
        if( System.Runtime.InteropServices.RuntimeInformation.ProcessArchitecture == System.Runtime.InteropServices.Architecture.X86 )
        {
            address = xZones.ToInt32();
        }
        else
        {
            address = xZones.ToInt64();
        }

        for (int i = 0; i < _class.ZoneCount; ++i)
        {
            IntPtr pt = new IntPtr(address);
            Marshal.StructureToPtr(_class.Zones[i].ToStruct(), pt, false);
            address += structSize;
        }
        this.pMetadata = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(IDRS_DOC_METADATA)));
        Marshal.StructureToPtr(_class.Metadata.ToStruct(),pMetadata,true);
        this.pFormat = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(IDRS_DOC_PAGE_FORMAT)));
        Marshal.StructureToPtr(_class.Format.ToStruct(),pFormat,true);
        xDetectedLanguages = new IDRS_LANGUAGE_CANDIDATE[_class.DetectedLanguages.Length];
        for( int i = 0; i < _class.DetectedLanguages.Length; ++i )
        {
            xDetectedLanguages[i] = new IDRS_LANGUAGE_CANDIDATE( _class.DetectedLanguages[i] );
        }
    }
}
}
