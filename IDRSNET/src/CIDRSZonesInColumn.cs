/*
 * Converts one column's list of zone ids between the CIDRSZonesInColumn class and the sequential
 * IDRS_ZONES_IN_COLUMN structure, where the ids sit behind a pointer as uiZonesCount uints. Going
 * to the structure allocates an AllocHGlobal block of count * 4 bytes and copies the pinned
 * ZonesIds into it. Update copies the ids back into a new managed array. Sections use these
 * conversions for every element of their zones-within-columns array.
 */
using System;
using System.Runtime.InteropServices;

namespace IDRSNET
{
    [StructLayout(LayoutKind.Sequential)]
    internal struct IDRS_ZONES_IN_COLUMN
    {
        public uint uiColumnId;
        public uint uiZonesCount;
        public IntPtr xuiZonesIds;

        public IDRS_ZONES_IN_COLUMN(IntPtr ptr)
        {
            if (ptr != IntPtr.Zero)
                this = Marshal.PtrToStructure<IDRS_ZONES_IN_COLUMN>(ptr);

            else
                this = new IDRS_ZONES_IN_COLUMN();
        }

        /// <summary>
        /// Needs unsafe for the raw pointers that Buffer.MemoryCopy takes. ZonesIds must hold at
        /// least ZonesCount ids, because the copy length comes from the count.
        /// </summary>
        public unsafe IDRS_ZONES_IN_COLUMN(CIDRSZonesInColumn _class)
        {
            uiColumnId = _class.ColumnId;
            uiZonesCount = _class.ZonesCount;
            ulong lZonesSize = (ulong)Marshal.SizeOf<uint>() * (ulong)_class.ZonesCount; //Size of the array
            // For 5 zones this allocates 20 bytes. The block belongs to whoever holds the
            // structure and has to be released with Marshal.FreeHGlobal.
            xuiZonesIds = Marshal.AllocHGlobal((int)lZonesSize); //Allocate memory for the array

            fixed (uint* pSrc = _class.ZonesIds)
            {
                Buffer.MemoryCopy(pSrc, xuiZonesIds.ToPointer(), lZonesSize, lZonesSize);
            }
        }
    }
    public class CIDRSZonesInColumn
    {
        public CIDRSZonesInColumn()
        {

        }
        ~CIDRSZonesInColumn()     // C# destructor
        {
        }

        internal CIDRSZonesInColumn(IDRS_ZONES_IN_COLUMN _struct)
        {
            Update(_struct);
        }

        internal unsafe void Update(IDRS_ZONES_IN_COLUMN _struct)//Convert structure to class
        {
            ColumnId = _struct.uiColumnId;
            ZonesCount = _struct.uiZonesCount;
            // xuiZonesIds must point to at least uiZonesCount readable ids.
            ulong lZonesSize = (ulong)Marshal.SizeOf<uint>() * (ulong)_struct.uiZonesCount; //Size of the array
            ZonesIds = new uint[_struct.uiZonesCount];

            fixed (uint* pDest = ZonesIds)
            {
                Buffer.MemoryCopy(_struct.xuiZonesIds.ToPointer(), pDest, lZonesSize, lZonesSize);
            }
        }

        internal unsafe IDRS_ZONES_IN_COLUMN ToStruct()
        {
            IDRS_ZONES_IN_COLUMN _struct = new IDRS_ZONES_IN_COLUMN();

            _struct.uiColumnId = ColumnId;
            _struct.uiZonesCount = ZonesCount;
            ulong lZonesSize;
            lZonesSize = (ulong)Marshal.SizeOf<uint>() * (ulong)ZonesCount; //Size of the array

            _struct.xuiZonesIds = Marshal.AllocHGlobal((int)lZonesSize); //Allocate memory for the array

            fixed (uint* pSrc = ZonesIds)
            {
                Buffer.MemoryCopy(pSrc, _struct.xuiZonesIds.ToPointer(), lZonesSize, lZonesSize);
            }

            return _struct;
        }
        public uint ColumnId { get; set; }
        public uint ZonesCount { get; set; }
        public uint[] ZonesIds { get; set; }
    }
}
