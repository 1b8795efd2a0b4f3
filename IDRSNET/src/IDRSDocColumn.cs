/*
 * Converts a column, which holds only its bounding rectangle, between the public CIDRSDocColumn
 * class and the IDRS_DOC_COLUMN struct used with native code, going through CIDRSRect and
 * IDRS_RECT in both directions.
 */
using System;
using System.Runtime.InteropServices;

namespace IDRSNET
{
   internal struct IDRS_DOC_COLUMN
   {
      #region Constructors

      public IDRS_DOC_COLUMN(IntPtr ptr)
      {
         // A zero pointer yields an all-zero rectangle instead of reading memory.
         if (ptr != IntPtr.Zero)
         {
            this = (IDRS_DOC_COLUMN)Marshal.PtrToStructure(ptr, typeof(IDRS_DOC_COLUMN));
         }
         else
         {
            this = new IDRS_DOC_COLUMN();
         }
      }

      public IDRS_DOC_COLUMN(CIDRSDocColumn _class)
      {
         // Throws NullReferenceException if Coordinates was never set on the class.
         rcCoordinates = _class.Coordinates.ToStruct();
      }

      #endregion

      #region Variables

      public IDRS_RECT rcCoordinates;

      #endregion
   }

   public class CIDRSDocColumn
   {
      #region Properties

      public CIDRSRect Coordinates { get; set; }

      #endregion

      #region Constructors

      public CIDRSDocColumn()
      { }

      #endregion

      #region Destructor

      ~CIDRSDocColumn()
      { }

      #endregion

      #region Marshalling functions

      internal CIDRSDocColumn(IDRS_DOC_COLUMN _struct)
      {
         Update(_struct);
      }

      internal void Update(IDRS_DOC_COLUMN _struct)
      {
         Coordinates = new CIDRSRect(_struct.rcCoordinates);
      }

      internal IDRS_DOC_COLUMN ToStruct()
      {
         var result = new IDRS_DOC_COLUMN
         {
            rcCoordinates = Coordinates.ToStruct()
         };
         return result;
      }

      #endregion
   }
}
