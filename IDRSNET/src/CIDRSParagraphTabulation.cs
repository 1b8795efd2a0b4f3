/*
 * Converts a single paragraph tab stop between the CIDRSParagraphTabulation class and the
 * sequential IDRS_PARAGRAPH_TABULATION structure. All seven fields are plain values, so both
 * directions are straight field copies with no unmanaged memory of their own. Paragraph styles
 * write and read arrays of these structures.
 */
using System;
using System.Runtime.InteropServices;

namespace IDRSNET
{
    //Paragraph tabulation
    [StructLayout(LayoutKind.Sequential)]
    internal struct IDRS_PARAGRAPH_TABULATION
    {
        public uint uiId;
        public uint uiCellWidth;
        public uint uiStopValue;
        public uint uiLeftPadding;
        public uint uiRightPadding;
        /// <summary>
        /// The two byte fields follow five uints, so sequential layout pads the structure to a
        /// multiple of 4 bytes. The array stepping in paragraph styles includes that padding
        /// because it uses Marshal.SizeOf.
        /// </summary>
        public byte atAlign;
        public byte tlTabLeader;
        /// <summary>
        /// A zero pointer gives an all-zero tab stop instead of reading memory.
        /// </summary>
        public IDRS_PARAGRAPH_TABULATION(IntPtr ptr)
        {
            if (ptr != IntPtr.Zero)
                this = Marshal.PtrToStructure<IDRS_PARAGRAPH_TABULATION>(ptr);

            else
                this = new IDRS_PARAGRAPH_TABULATION();
        }
        public IDRS_PARAGRAPH_TABULATION(CIDRSParagraphTabulation _class)
        {

            uiId = _class.Id;
            uiCellWidth = _class.CellWidth;
            uiStopValue = _class.StopValue;
            uiLeftPadding = _class.LeftPadding;
            uiRightPadding = _class.RightPadding;
            atAlign = _class.Align;
            tlTabLeader = _class.TabLeader;
        }
    }
    public class CIDRSParagraphTabulation
    {
        public CIDRSParagraphTabulation()
        {

        }

        ~CIDRSParagraphTabulation()     // C# destructor
        {
        }
        internal CIDRSParagraphTabulation(IDRS_PARAGRAPH_TABULATION _struct)
        {
            Update(_struct);
        }
        /// <summary>
        /// Overwrites every property from the structure, so one instance can be refreshed in place.
        /// </summary>
        internal void Update(IDRS_PARAGRAPH_TABULATION _struct)//Convert structure to class
        {
            Id = _struct.uiId;
            CellWidth = _struct.uiCellWidth;
            StopValue = _struct.uiStopValue;
            LeftPadding = _struct.uiLeftPadding;
            RightPadding = _struct.uiRightPadding;
            Align = _struct.atAlign;
            TabLeader = _struct.tlTabLeader;
        }

        /// <summary>
        /// Returns a new structure built from the current properties.
        /// </summary>
        internal IDRS_PARAGRAPH_TABULATION ToStruct()
        {
            return new IDRS_PARAGRAPH_TABULATION
            {
                uiId = Id,
                uiCellWidth = CellWidth,
                uiStopValue = StopValue,
                uiLeftPadding = LeftPadding,
                uiRightPadding = RightPadding,
                atAlign = Align,
                tlTabLeader = TabLeader

            };
        }
        public uint Id { get; set; }
        public uint CellWidth { get; set; }
        public uint StopValue { get; set; }
        public uint LeftPadding { get; set; }
        public uint RightPadding { get; set; }
        public byte Align { get; set; }
        public byte TabLeader { get; set; }

    }
}
