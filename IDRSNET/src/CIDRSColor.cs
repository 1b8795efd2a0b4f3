using System;

namespace IDRSNET
{
    /// <summary>
    /// Managed mirror of IDRS_COLOR: red, green and blue, one byte each.
    /// </summary>
    public class CIDRSColor
    {
        public CIDRSColor()
        {

        }

        ~CIDRSColor()     // C# destructor
        {
        }
        internal CIDRSColor(IDRS_COLOR _struct)
        {
            Update(_struct);
        }
        /// <summary>
        /// Copies the three byte channels; the struct arrives by value, so later changes to the
        /// caller's struct do not reach this object.
        /// </summary>
        internal void Update(IDRS_COLOR _struct)//Convert structure to class
        {
            Red = _struct.ucRed;
            Green = _struct.ucGreen;
            Blue = _struct.ucBlue;
        }
        /// <summary>
        /// Each call returns a new struct value, so changing it leaves this object unchanged.
        /// </summary>
        internal IDRS_COLOR ToStruct()
        {
            return new IDRS_COLOR
            {
                ucRed = Red,
                ucGreen = Green,
                ucBlue = Blue,
            };
        }

        public byte Red { get; set; }
        public byte Green { get; set; }
        public byte Blue { get; set; }

    }
}
