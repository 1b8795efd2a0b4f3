/*
 * Converts four integer text distances (top, left, bottom, right) between the CIDRSTextDistances
 * class and the sequential IDRS_TEXT_DISTANCES structure, copying field for field in both
 * directions.
 */
using System;
using System.Runtime.InteropServices;
namespace IDRSNET
{
    /// <summary>
    /// Sequential layout keeps the fields in declared order (top, left, bottom, right), 16 bytes in
    /// all.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct IDRS_TEXT_DISTANCES
    {
        public int iDistanceTop;
        public int iDistanceLeft;
        public int iDistanceBottom;
        public int iDistanceRight;

        /// <summary>
        /// A zero pointer gives all four distances as 0 instead of reading memory.
        /// </summary>
        public IDRS_TEXT_DISTANCES(IntPtr ptr)
        {
            if (ptr != IntPtr.Zero)
                this = Marshal.PtrToStructure<IDRS_TEXT_DISTANCES>(ptr);

            else
                this = new IDRS_TEXT_DISTANCES();
        }
        public IDRS_TEXT_DISTANCES(CIDRSTextDistances _class)
        {
            iDistanceTop = _class.DistanceTop;
            iDistanceLeft = _class.DistanceLeft;
            iDistanceBottom = _class.DistanceBottom;
            iDistanceRight = _class.DistanceRight;
        }


    }
    public class CIDRSTextDistances
    {
        public CIDRSTextDistances()
        {

        }

        ~CIDRSTextDistances()     // C# destructor
        {
        }
        internal CIDRSTextDistances(IDRS_TEXT_DISTANCES _struct)
        {

            Update(_struct);
        }

        /// <summary>
        /// Overwrites all four properties, so one instance can be refreshed in place.
        /// </summary>
        internal void Update(IDRS_TEXT_DISTANCES _struct)//Convert structure to class
        {

            DistanceTop = _struct.iDistanceTop;
            DistanceLeft = _struct.iDistanceLeft;
            DistanceBottom = _struct.iDistanceBottom;
            DistanceRight = _struct.iDistanceRight;

        }

        /// <summary>
        /// Returns a new structure. Nothing here allocates unmanaged memory, so there is nothing to
        /// free.
        /// </summary>
        internal IDRS_TEXT_DISTANCES ToStruct()
        {
            return new IDRS_TEXT_DISTANCES
            {
                iDistanceTop = DistanceTop,
                iDistanceLeft = DistanceLeft,
                iDistanceBottom = DistanceBottom,
                iDistanceRight = DistanceRight
            };

        }

        public int DistanceTop { get; set; }
        public int DistanceLeft { get; set; }
        public int DistanceBottom { get; set; }
        public int DistanceRight { get; set; }

    }
}
