/*
 * Copies a skew angle and an X, Y position between the CIDRSSkewAngle class and the
 * IDRS_SKEW_ANGLE struct, field for field, with no conversion in either direction.
 */
namespace IDRSNET
{
   struct IDRS_SKEW_ANGLE
   {
      public double dAngle;
      public int iX;
      public int iY;
   
      public IDRS_SKEW_ANGLE(CIDRSSkewAngle _class) {
         dAngle = _class.Angle;
         iX = _class.X;
         iY = _class.Y;
      }
   }

   public class CIDRSSkewAngle {
      public CIDRSSkewAngle()
      {
      }

      ~CIDRSSkewAngle()
      {
      }

      internal CIDRSSkewAngle(IDRS_SKEW_ANGLE _struct) { Update(_struct); }

      internal void Update(IDRS_SKEW_ANGLE _struct) {
         Angle = _struct.dAngle;
         X = _struct.iX;
         Y = _struct.iY;
      }

      /// <summary>
      /// Builds a fresh struct from the current properties, so later changes to the class do not
      /// reach it.
      /// </summary>
      internal IDRS_SKEW_ANGLE ToStruct() {
         return new IDRS_SKEW_ANGLE {
            dAngle = Angle,
            iX = X,
            iY = Y
         };
      }

      public double Angle { get; set; }
      public int X { get; set; }
      public int Y { get; set; }
   }
}
