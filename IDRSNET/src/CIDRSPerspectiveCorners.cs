/*
 * Converts perspective corner coordinates between CIDRSPerspectiveCorners, which holds X and Y as
 * ordinary int arrays, and IDRS_PERSPECTIVE_CORNERS, whose native layout stores four X and four Y
 * values inline. Each direction copies the arrays element by element into fresh arrays, so the
 * class and the structure never share an array.
 */
using System;
using System.Runtime.InteropServices;

namespace IDRSNET
{
    [StructLayout(LayoutKind.Sequential)]
    internal struct IDRS_PERSPECTIVE_CORNERS
    {
        /// <summary>
        /// ByValArray with SizeConst 4 embeds exactly four ints in the native layout rather than a
        /// pointer.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)] public int[] xiX;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)] public int[] xiY;

        public IDRS_PERSPECTIVE_CORNERS(IntPtr ptr)
        {
            if (ptr != IntPtr.Zero)
                this = Marshal.PtrToStructure<IDRS_PERSPECTIVE_CORNERS>(ptr);

            else
            {
                // A default structure would leave both arrays null, and Update would then throw on
                // Length, so four zeroed entries are supplied instead.
                this = new IDRS_PERSPECTIVE_CORNERS();
                xiX = new int[4];
                xiY = new int[4];
            }

        }
        public IDRS_PERSPECTIVE_CORNERS(CIDRSPerspectiveCorners _class)
        {
            xiX = new int[_class.X.Length];
            for (int i = 0; i < _class.X.Length; i++)
            {
                xiX[i] = _class.X[i];
            }

            xiY = new int[_class.Y.Length];
            for (int i = 0; i < _class.Y.Length; i++)
            {
                xiY[i] = _class.Y[i];
            }
        }
    }



    public class CIDRSPerspectiveCorners
    {
        public CIDRSPerspectiveCorners()
        {

        }

        ~CIDRSPerspectiveCorners()     // C# destructor
        {
        }

        internal CIDRSPerspectiveCorners(IDRS_PERSPECTIVE_CORNERS _struct)
        {
            Update(_struct);
        }

        internal void Update(IDRS_PERSPECTIVE_CORNERS _struct)//Convert structure to class
        {
            X = new int[_struct.xiX.Length];
            for (int i = 0; i < _struct.xiX.Length; i++)
            {
                X[i] = _struct.xiX[i];
            }

            Y = new int[_struct.xiY.Length];
            for (int i = 0; i < _struct.xiY.Length; i++)
            {
                Y[i] = _struct.xiY[i];
            }
        }

        internal IDRS_PERSPECTIVE_CORNERS ToStruct()
        {
            IDRS_PERSPECTIVE_CORNERS _struct = new IDRS_PERSPECTIVE_CORNERS();

            // X and Y must be set before this call, since the parameterless constructor leaves
            // them null.
            _struct.xiX = new int[X.Length];
            for (int i = 0; i < X.Length; i++)
            {
                _struct.xiX[i] = X[i];
            }

            _struct.xiY = new int[Y.Length];
            for (int i = 0; i < Y.Length; i++)
            {
                _struct.xiY[i] = Y[i];
            }
            return _struct;
        }

        public int[] X { get; set; }
        public int[] Y { get; set; }
    }
}
