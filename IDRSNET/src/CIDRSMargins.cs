/*
 * Mirrors the native IDRS_MARGINS values as a class with four settable integer margins. Update,
 * used by the internal constructor, copies iMarginLeft, iMarginTop, iMarginRight and iMarginBottom
 * into the properties. ToStruct goes the other way and builds a new IDRS_MARGINS from the current
 * property values.
 */
using System;

namespace IDRSNET
{
    public class CIDRSMargins
    {
        public CIDRSMargins()
        {

        }

        ~CIDRSMargins()     // C# destructor
        {
        }
        internal CIDRSMargins(IDRS_MARGINS _struct)
        {
            Update(_struct);
        }
        /// <summary>
        /// Overwrites all four margins, so calling it again refreshes an existing instance in
        /// place.
        /// </summary>
        internal void Update(IDRS_MARGINS _struct)//Convert structure to class
        {
            MarginLeft = _struct.iMarginLeft;
            MarginTop = _struct.iMarginTop;
            MarginRight = _struct.iMarginRight;
            MarginBottom = _struct.iMarginBottom;

        }
        internal IDRS_MARGINS ToStruct()
        {
            return new IDRS_MARGINS
            {
                iMarginLeft = MarginLeft,
                iMarginTop = MarginTop,
                iMarginRight = MarginRight,
                iMarginBottom = MarginBottom,
            };
        }

        public int MarginLeft { get; set; }
        public int MarginTop { get; set; }
        public int MarginRight { get; set; }
        public int MarginBottom { get; set; }

    }
}
