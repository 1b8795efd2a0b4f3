/*
 * Converts a vector given by two X values and one Y value between the CIDRSVector class and the
 * sequential IDRS_VECTOR structure, copying the three uints field for field.
 */
using System;
using System.Runtime.InteropServices;

namespace IDRSNET
{
    [StructLayout(LayoutKind.Sequential)]
    internal struct IDRS_VECTOR
    {
        public uint uiX0;
        public uint uiX1;
        public uint uiY;

        /// <summary>
        /// A zero pointer gives a zeroed vector instead of reading memory.
        /// </summary>
        public IDRS_VECTOR(IntPtr ptr)
        {
            if (ptr != IntPtr.Zero)
                this = Marshal.PtrToStructure<IDRS_VECTOR>(ptr);

            else
                this = new IDRS_VECTOR();
        }
        public IDRS_VECTOR(CIDRSVector _class)
        {
            uiX0 = _class.X0;
            uiX1 = _class.X1;
            uiY = _class.Y;
        }
    }
    public class CIDRSVector
    {
        public CIDRSVector()
        {

        }
        ~CIDRSVector()     // C# destructor
        {
        }

        internal CIDRSVector(IDRS_VECTOR _struct)
        {
            Update(_struct);
        }

        /// <summary>
        /// Overwrites all three properties, so one instance can be refreshed in place.
        /// </summary>
        internal void Update(IDRS_VECTOR _struct)//Convert structure to class
        {
            X0 = _struct.uiX0;
            X1 = _struct.uiX1;
            Y = _struct.uiY;
        }

        internal IDRS_VECTOR ToStruct()
        {
            return new IDRS_VECTOR
            {
                uiX0 = X0,
                uiX1 = X1,
                uiY = Y
            };
        }


        /// <summary>
        /// Sets all three values at once; the parameterless constructor leaves them 0.
        /// </summary>
        public CIDRSVector(uint X0, uint X1, uint Y)
        {
            this.X0 = X0;
            this.X1 = X1;
            this.Y = Y;
        }
        public uint X0 { get; set; }
        public uint X1 { get; set; }
        public uint Y { get; set; }
    }
}
