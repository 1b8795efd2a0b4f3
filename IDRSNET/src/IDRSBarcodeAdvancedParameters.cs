/*
 * Copies the minimum and maximum barcode lengths between a public class and a struct used at the
 * native boundary. The struct can be read from a native pointer, where a zero pointer gives both
 * lengths as 0. Update and ToStruct map the two fields one to one.
 */
using System;
using System.Runtime.InteropServices;

namespace IDRSNET
{
   /// <summary>
   /// Field order is the memory layout seen by native code, because C# structs default to
   /// sequential layout; reordering uiMinLength and uiMaxLength would swap them on the native side.
   /// </summary>
   internal struct IDRS_BARCODE_ADVANCED_PARAMETERS
   {
      #region Constructors

      public IDRS_BARCODE_ADVANCED_PARAMETERS(IntPtr ptr)
      {
         if (ptr != IntPtr.Zero)
         {
            // Copies the structure's bytes out of native memory, so the pointer must address a
            // complete structure.
            this = (IDRS_BARCODE_ADVANCED_PARAMETERS)Marshal.PtrToStructure(ptr, typeof(IDRS_BARCODE_ADVANCED_PARAMETERS));
         }
         else
         {
            this = new IDRS_BARCODE_ADVANCED_PARAMETERS();
         }
      }

      public IDRS_BARCODE_ADVANCED_PARAMETERS(CIDRSBarcodeAdvancedParameters _class)
      {
         uiMinLength = _class.MinLength;
         uiMaxLength = _class.MaxLength;
      }

      #endregion

      #region Variables

      public uint uiMinLength;
      public uint uiMaxLength;

      #endregion
   }

   public class CIDRSBarcodeAdvancedParameters
   {
      #region Properties

      public uint MinLength { get; set; }
      public uint MaxLength { get; set; }

      #endregion

      #region Constructors

      public CIDRSBarcodeAdvancedParameters()
      { }

      #endregion

      #region Destructor

      ~CIDRSBarcodeAdvancedParameters()
      { }

      #endregion

      #region Marshalling functions

      internal CIDRSBarcodeAdvancedParameters(IDRS_BARCODE_ADVANCED_PARAMETERS _struct)
      {
         Update(_struct);
      }

      internal void Update(IDRS_BARCODE_ADVANCED_PARAMETERS _struct)
      {
         MinLength = _struct.uiMinLength;
         MaxLength = _struct.uiMaxLength;
      }

      internal IDRS_BARCODE_ADVANCED_PARAMETERS ToStruct()
      {
         var result = new IDRS_BARCODE_ADVANCED_PARAMETERS
         {
            uiMinLength = MinLength,
            uiMaxLength = MaxLength
         };
         return result;
      }

      #endregion
   }
}
