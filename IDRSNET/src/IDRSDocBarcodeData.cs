/*
 * Carries one detected barcode between the public CIDRSDocBarcodeData class and the
 * IDRS_DOC_BARCODE_DATA struct used with native code. A barcode has a rectangle, decoded text,
 * confidence, type, orientation and engine identifier. The rectangle converts through CIDRSRect
 * and IDRS_RECT in both directions, and the text crosses as a pointer to a UTF-16 string.
 */
using BarcodeType = IDRSNET.IDRS_BARCODE_TYPE;
using System;
using System.Runtime.InteropServices;

namespace IDRSNET
{
   internal struct IDRS_DOC_BARCODE_DATA
   {
      #region Constructors

      public IDRS_DOC_BARCODE_DATA(IntPtr ptr)
      {
         if (ptr != IntPtr.Zero)
         {
            // PtrToStructure also follows the wstrText pointer and copies the UTF-16 characters,
            // up to the terminator, into a managed string.
            this = (IDRS_DOC_BARCODE_DATA)Marshal.PtrToStructure(ptr, typeof(IDRS_DOC_BARCODE_DATA));
         }
         else
         {
            this = new IDRS_DOC_BARCODE_DATA();
         }
      }

      public IDRS_DOC_BARCODE_DATA(CIDRSDocBarcodeData _class)
      {
         // Coordinates must be set on the class, otherwise calling ToStruct on it throws
         // NullReferenceException.
         rcCoordinates = _class.Coordinates.ToStruct();
         wstrText = _class.Text;
         ucConfidence = _class.Confidence;
         btBarcodeType = _class.BarcodeType;
         uiOrientation = _class.Orientation;
         uiEngineIdentifier = _class.EngineIdentifier;
      }

      #endregion

      #region Variables

      public IDRS_RECT rcCoordinates;
      /// <summary>
      /// Marshalled as a pointer to a null-terminated UTF-16 string rather than as inline
      /// characters, so the struct size does not depend on the text length.
      /// </summary>
      [MarshalAs(UnmanagedType.LPWStr)]
      public string wstrText;
      public uint ucConfidence;
      public BarcodeType btBarcodeType;
      public uint uiOrientation;
      public uint uiEngineIdentifier;

      #endregion
   }

   public class CIDRSDocBarcodeData
   {
      #region Properties

      public CIDRSRect Coordinates { get; set; }
      public string Text { get; set; }
      public uint Confidence { get; set; }
      public BarcodeType BarcodeType { get; set; }
      public uint Orientation { get; set; }
      public uint EngineIdentifier { get; set; }

      #endregion

      #region Constructors

      public CIDRSDocBarcodeData()
      { }

      #endregion

      #region Destructor

      ~CIDRSDocBarcodeData()
      { }

      #endregion

      #region Marshalling functions

      internal CIDRSDocBarcodeData(IDRS_DOC_BARCODE_DATA _struct)
      {
         Update(_struct);
      }

      internal void Update(IDRS_DOC_BARCODE_DATA _struct)
      {
         Coordinates = new CIDRSRect(_struct.rcCoordinates);
         Text = _struct.wstrText;
         Confidence = _struct.ucConfidence;
         this.BarcodeType = _struct.btBarcodeType;
         Orientation = _struct.uiOrientation;
         EngineIdentifier = _struct.uiEngineIdentifier;
      }

      internal IDRS_DOC_BARCODE_DATA ToStruct()
      {
         var result = new IDRS_DOC_BARCODE_DATA
         {
            rcCoordinates = Coordinates.ToStruct(),
            wstrText = Text,
            ucConfidence = Confidence,
            btBarcodeType = this.BarcodeType,
            uiOrientation = Orientation,
            uiEngineIdentifier = EngineIdentifier
         };
         return result;
      }

      #endregion
   }
}
