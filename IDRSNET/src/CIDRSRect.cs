using System;

namespace IDRSNET
{
    /// <summary>
    /// Managed mirror of IDRS_RECT: a rectangle given by its left, top, right and bottom
    /// coordinates, copied field by field.
    /// </summary>
    public class CIDRSRect
    {
        public CIDRSRect()
        {

        }

        ~CIDRSRect()     // C# destructor
        {
        }
        internal CIDRSRect(IDRS_RECT _struct)
        {
            Update(_struct);
        }
        /// <summary>
        /// Overwrites all four coordinates from the structure.
        /// </summary>
        internal void Update(IDRS_RECT _struct)//Convert structure to class
        {
            Left = _struct.iLeft;
            Top = _struct.iTop;
            Right = _struct.iRight;
            Bottom = _struct.iBottom;
        }
        internal IDRS_RECT ToStruct()
        {
            return new IDRS_RECT
            {
                iLeft = Left,
                iTop = Top,
                iRight = Right,
                iBottom = Bottom,
            };
        }

        public int Left { get; set; }
        public int Top { get; set; }
        public int Right { get; set; }
        public int Bottom { get; set; }

    }
}
