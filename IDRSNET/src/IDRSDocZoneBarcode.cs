/*
 * Converts barcode zone data between the managed CIDRSDocZoneBarcode class and the
 * IDRS_DOC_ZONE_BARCODE struct, whose element array lives in unmanaged memory. Converting to the
 * struct allocates one block with Marshal.AllocHGlobal and writes each IDRS_DOC_BARCODE_DATA into
 * it back to back. Update walks an existing block at the same stride and rebuilds the managed
 * array. The struct constructor and ToStruct perform the same conversion.
 */
using System;
using System.Runtime.InteropServices;

namespace IDRSNET
{
   struct IDRS_DOC_ZONE_BARCODE
   {
      public uint uiBarcodeDataCount;
      /// <summary>
      /// Points to BarcodeDataCount IDRS_DOC_BARCODE_DATA structs stored contiguously, each
      /// Marshal.SizeOf bytes apart.
      /// </summary>
      public IntPtr xBarcodeData; // struct IDRS_DOC_BARCODE_DATA *
   
      public IDRS_DOC_ZONE_BARCODE(CIDRSDocZoneBarcode _class) {
         uiBarcodeDataCount = _class.BarcodeDataCount;
         int sizeBarcodeData = Marshal.SizeOf(typeof(IDRS_DOC_BARCODE_DATA));
         // One block holds all elements. For example, with an element size of 40 bytes and a count
         // of 3, 120 bytes are allocated and the elements go at offsets 0, 40 and 80.
         xBarcodeData = Marshal.AllocHGlobal(sizeBarcodeData * (int)_class.BarcodeDataCount);
         long ptrForStructTransferBarcodeData;

      // The address is held in a long so that offsets can be added. ToInt32 is used in an x86
      // process and ToInt64 otherwise.
      if(RuntimeInformation.ProcessArchitecture == Architecture.X86) {
         ptrForStructTransferBarcodeData = xBarcodeData.ToInt32();
      }else{
         ptrForStructTransferBarcodeData = xBarcodeData.ToInt64();
      }

         // BarcodeData must hold at least BarcodeDataCount elements, or indexing throws
         // IndexOutOfRangeException. A null BarcodeData with a nonzero count throws
         // NullReferenceException.
         for (int i = 0; i < (int)_class.BarcodeDataCount; i++) {
            IntPtr ptrStructBarcodeData = new IntPtr(ptrForStructTransferBarcodeData);
            // fDeleteOld is false because the block is freshly allocated and contains no earlier
            // structure to free.
            Marshal.StructureToPtr<IDRS_DOC_BARCODE_DATA>(_class.BarcodeData[i].ToStruct(), ptrStructBarcodeData, false);
            ptrForStructTransferBarcodeData += sizeBarcodeData;
         }
      }
   }

   public class CIDRSDocZoneBarcode
   {
      public CIDRSDocZoneBarcode()
      {
      }

      ~CIDRSDocZoneBarcode()
      {
      }

      internal CIDRSDocZoneBarcode(IDRS_DOC_ZONE_BARCODE _struct) { Update(_struct); }

      /// <summary>
      /// The struct's count sets both BarcodeDataCount and the length of the new array, replacing
      /// any previous array.
      /// </summary>
      internal void Update(IDRS_DOC_ZONE_BARCODE _struct) {
         BarcodeDataCount = _struct.uiBarcodeDataCount;
         BarcodeData = new CIDRSDocBarcodeData[_struct.uiBarcodeDataCount];
         int sizeBarcodeData = Marshal.SizeOf(typeof(IDRS_DOC_BARCODE_DATA));
             
         for (int i = 0; i < BarcodeData.Length; i++) {
            IntPtr ptrBarcodeData;

      if(RuntimeInformation.ProcessArchitecture == Architecture.X86) {
            ptrBarcodeData = new IntPtr(_struct.xBarcodeData.ToInt32() + (i * sizeBarcodeData));
      }else{
            ptrBarcodeData = new IntPtr(_struct.xBarcodeData.ToInt64() + (i * sizeBarcodeData));
      }

            // Each element is read from the block at the base address plus i times the element
            // size.
            IDRS_DOC_BARCODE_DATA nsBarcodeDataElem = new IDRS_DOC_BARCODE_DATA(ptrBarcodeData);
            BarcodeData[i] = new CIDRSDocBarcodeData(nsBarcodeDataElem);
         }
      }

      /// <summary>
      /// Performs the same conversion as the struct constructor, starting from this instance's
      /// properties.
      /// </summary>
      internal IDRS_DOC_ZONE_BARCODE ToStruct() {
         var _struct = new IDRS_DOC_ZONE_BARCODE {             uiBarcodeDataCount = BarcodeDataCount
         };

         int sizeBarcodeData = Marshal.SizeOf(typeof(IDRS_DOC_BARCODE_DATA));
         _struct.xBarcodeData = Marshal.AllocHGlobal(sizeBarcodeData * (int)BarcodeDataCount);
         long ptrForStructTransferBarcodeData;

      if(RuntimeInformation.ProcessArchitecture == Architecture.X86) {
         ptrForStructTransferBarcodeData = _struct.xBarcodeData.ToInt32();
      }else{
         ptrForStructTransferBarcodeData = _struct.xBarcodeData.ToInt64();
      }

         for (int i = 0; i < BarcodeDataCount; i++) {
            IntPtr ptrStructBarcodeData = new IntPtr(ptrForStructTransferBarcodeData);
            Marshal.StructureToPtr<IDRS_DOC_BARCODE_DATA>(BarcodeData[i].ToStruct(), ptrStructBarcodeData, false);
            ptrForStructTransferBarcodeData += sizeBarcodeData;
         }

         return _struct;
      }

      public uint BarcodeDataCount { get; set; }

      public CIDRSDocBarcodeData[] BarcodeData { get; set; }
   }
}
