/*
 * Carries a page's metadata, here a list of barcode results, between a managed object and a native
 * record holding a count and a pointer to a packed array of barcode records. Update reads that
 * array element by element into managed barcode objects. ToStruct and the record's class-taking
 * constructor allocate a new unmanaged array and write each barcode into it. A zero pointer passed
 * to the record's pointer constructor yields a record with count zero, which Update turns into an
 * empty array.
 */
using System;
using System.Runtime.InteropServices;

namespace IDRSNET
{
    /// 
    /// \ingroup idrsnet
    /// 
    /// \brief Document level metadata recognized by IDRS engine.
    /// 
    public class CIDRSDocMetadata
    {
        /// \internal
        public CIDRSDocMetadata()
        {

        }
        /// \internal
        ~CIDRSDocMetadata()
        {

        }
        /// \internal
        internal CIDRSDocMetadata(IDRS_DOC_METADATA _struct)
        {
            Update(_struct);
        }
        /// \internal
        internal void Update(IDRS_DOC_METADATA _struct)
        {

            // The count and the array size both come from uiBarcodeDataCount, so BarcodeDataCount
            // and BarcodeData.Length agree after Update.
            BarcodeDataCount = _struct.uiBarcodeDataCount;
            BarcodeData = new CIDRSDocBarcodeData[_struct.uiBarcodeDataCount];
            int structSize = Marshal.SizeOf(typeof(IDRS_DOC_BARCODE_DATA));
            for( int i = 0; i < BarcodeData.Length; ++i )
            {
                IntPtr pt;
                // Element i is read at xBarcodeData + i * structSize, so with a structSize of 32,
                // element 1 starts 32 bytes in. The base is converted with ToInt32 only in an x86
                // process.
                if( System.Runtime.InteropServices.RuntimeInformation.ProcessArchitecture == System.Runtime.InteropServices.Architecture.X86 )
                {
                    pt = new System.IntPtr( _struct.xBarcodeData.ToInt32() + ( i * structSize ) );
                }
                else
                {
                    pt = new System.IntPtr( _struct.xBarcodeData.ToInt64() + ( i * structSize ) );
                }

                IDRS_DOC_BARCODE_DATA newStruct = new IDRS_DOC_BARCODE_DATA(pt);

                BarcodeData[i] = new CIDRSDocBarcodeData(newStruct);
            }
        }
        /// \internal
        internal IDRS_DOC_METADATA ToStruct()
        {
            IDRS_DOC_METADATA _struct = new IDRS_DOC_METADATA();
            _struct.uiBarcodeDataCount = BarcodeDataCount;
            int structSize = Marshal.SizeOf(typeof(IDRS_DOC_BARCODE_DATA));
            // One contiguous block is sized for BarcodeDataCount records. The loop writes
            // BarcodeData[0] through BarcodeData[BarcodeDataCount - 1], so the count must not
            // exceed the array length.
            _struct.xBarcodeData = Marshal.AllocHGlobal((int)(structSize * BarcodeDataCount));
            long address;
            address = 0;
            if( System.Runtime.InteropServices.RuntimeInformation.ProcessArchitecture == System.Runtime.InteropServices.Architecture.X86 )
            {
                address = _struct.xBarcodeData.ToInt32();
            }
            else
            {
                address = _struct.xBarcodeData.ToInt64();
            }

            for (int i = 0; i < BarcodeDataCount; ++i)
            {
                IntPtr pt = new IntPtr(address);
                Marshal.StructureToPtr(BarcodeData[i].ToStruct(), pt, false);
                address += structSize;
            }
            return _struct;
        }
        /// \brief Length of BarcodeData array
        public uint BarcodeDataCount { get; set; }
        /// \brief Array of barcode data
        public CIDRSDocBarcodeData[] BarcodeData { get; set; }
    }

#pragma warning disable 1591
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
#pragma warning restore 1591
    internal struct IDRS_DOC_METADATA
    {
        /// <summary>
        /// The count comes before the pointer here, the reverse of the line record, matching this
        /// record's native layout; sequential layout depends on this order.
        /// </summary>
        public uint uiBarcodeDataCount;
        public IntPtr xBarcodeData;

        public IDRS_DOC_METADATA(IntPtr ptr)
        {
            if( IntPtr.Zero != ptr )
            {
                this = Marshal.PtrToStructure<IDRS_DOC_METADATA>(ptr);
                return;
            }
            this = new IDRS_DOC_METADATA();
        }
        /// <summary>
        /// Mirrors ToStruct, and every call allocates its own new barcode array.
        /// </summary>
        public IDRS_DOC_METADATA(CIDRSDocMetadata _class)
        {
            this.uiBarcodeDataCount = _class.BarcodeDataCount;
            int structSize = Marshal.SizeOf(typeof(IDRS_DOC_BARCODE_DATA));
            this.xBarcodeData = Marshal.AllocHGlobal((int)(structSize * _class.BarcodeDataCount));
            long address;
            address = 0;
            if( System.Runtime.InteropServices.RuntimeInformation.ProcessArchitecture == System.Runtime.InteropServices.Architecture.X86 )
            {
                address = xBarcodeData.ToInt32();
            }
            else
            {
                address = xBarcodeData.ToInt64();
            }

            for (int i = 0; i < _class.BarcodeDataCount; ++i)
            {
                IntPtr pt = new IntPtr(address);
                Marshal.StructureToPtr(_class.BarcodeData[i].ToStruct(), pt, false);
                address += structSize;
            }
        }
    }

}
