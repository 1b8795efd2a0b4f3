/*
 * Converts font face descriptions between the CIDRSTypeface class and the sequential IDRS_TYPEFACE
 * structure. The family and font names are embedded in the native layout as fixed-size text
 * buffers. The int flag bIsAsian is mapped to and from the bool IsAsian.
 */
using System;
using System.Runtime.InteropServices;

namespace IDRSNET
{
    [StructLayout(LayoutKind.Sequential)]
    internal struct IDRS_TYPEFACE
    {
        /// <summary>
        /// ByValTStr with SizeConst 260 stores each name inline in a 260-character buffer. With no
        /// CharSet on StructLayout the names marshal as ANSI, and longer names are truncated.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)] public string strFamilyName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)] public string strFontName;
        public uint ui32Attributes;
        /// <summary>
        /// Any nonzero value reads as true; conversions from the class write 1 or 0.
        /// </summary>
        public int bIsAsian;
        public byte ucFamilyType;

        /// <summary>
        /// A zero pointer gives null names and zeroed values instead of reading memory.
        /// </summary>
        public IDRS_TYPEFACE(IntPtr ptr)
        {
            if (ptr != IntPtr.Zero)
                this = Marshal.PtrToStructure<IDRS_TYPEFACE>(ptr);

            else
                this = new IDRS_TYPEFACE();
        }
        public IDRS_TYPEFACE(CIDRSTypeface _class)
        {
            strFamilyName = _class.FamilyName;
            strFontName = _class.FontName;
            ui32Attributes = _class.Attributes;
            bIsAsian = _class.IsAsian ? 1 : 0;
            ucFamilyType = _class.FamilyType;
        }
    }
    public class CIDRSTypeface
    {
        public CIDRSTypeface()
        {

        }
        ~CIDRSTypeface()     // C# destructor
        {
        }

        internal CIDRSTypeface(IDRS_TYPEFACE _struct)
        {
            Update(_struct);
        }

        internal void Update(IDRS_TYPEFACE _struct)//Convert structure to class
        {

            FamilyName = _struct.strFamilyName;
            FontName = _struct.strFontName;
            Attributes = _struct.ui32Attributes;
            IsAsian = _struct.bIsAsian != 0;
            FamilyType = _struct.ucFamilyType;
        }

        internal IDRS_TYPEFACE ToStruct()
        {
            return new IDRS_TYPEFACE
            {
                strFamilyName = FamilyName,
                strFontName = FontName,
                ui32Attributes = Attributes,
                bIsAsian = IsAsian ? 1 : 0,
                ucFamilyType = FamilyType
            };

        }

        public string FamilyName { get; set; }
        public string FontName { get; set; }
        public uint Attributes { get; set; }
        public bool IsAsian { get; set; }
        public byte FamilyType { get; set; }

    }
}
