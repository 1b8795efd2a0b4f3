using System;

namespace IDRSNET
{
    /// <summary>
    /// Managed mirror of IDRS_POINT: the x and y coordinates of a point.
    /// </summary>
    public class CIDRSPoint
    {
        public CIDRSPoint()
        {

        }

        ~CIDRSPoint()     // C# destructor
        {
        }
        internal CIDRSPoint(IDRS_POINT _struct)
        {
            Update(_struct);
        }
        internal void Update(IDRS_POINT _struct)//Convert structure to class
        {
            X = _struct.iX;
            Y = _struct.iY;
        }
        internal IDRS_POINT ToStruct()
        {
            return new IDRS_POINT
            {
                iX = X,
                iY = Y,
            };
        }

        public int X { get; set; }
        public int Y { get; set; }

    }
}
