/*
 * Converts a page section between the CIDRSSection class and the sequential IDRS_SECTION structure
 * used in native calls. The structure carries three counted arrays by pointer: column rectangles
 * (IDRS_RECT), zones within columns (IDRS_ZONES_IN_COLUMN, each with its own pointer to zone ids)
 * and ids of zones outside columns (uint). Going to the structure, through its class-taking
 * constructor or ToStruct, allocates one AllocHGlobal block per array and fills it; each
 * zones-in-column element allocates a further block of its own. Update walks the same pointers
 * back and copies every element into new managed arrays.
 */
using System;
using System.Runtime.InteropServices;

namespace IDRSNET
{
    //Section
    [StructLayout(LayoutKind.Sequential)]
    unsafe struct IDRS_SECTION
    {
        /// <summary>
        /// Nonzero means true; conversions from the class write 1 or 0.
        /// </summary>
        public int bHasVerticalLines;
        public IDRS_RECT rcCoordinates;
        public uint uiColumnCount;
        public IntPtr xrcColumnsCoordinates;
        public uint uiZonesWithinColumnsCount;
        public IntPtr xzicZonesWithinColumns;
        public uint uiZonesOutsideColumnsCount;
        /// <summary>
        /// Points to uiZonesOutsideColumnsCount ids of 4 bytes each.
        /// </summary>
        public IntPtr xuiZonesOutsideColumnsIds;

        /// <summary>
        /// A zero pointer yields zero counts and zero pointers. A structure read this way keeps
        /// pointing at arrays held by whoever produced it.
        /// </summary>
        public IDRS_SECTION(IntPtr ptr)
        {
            if (ptr != IntPtr.Zero)
                this = Marshal.PtrToStructure<IDRS_SECTION>(ptr);

            else
                this = new IDRS_SECTION();
        }
        public IDRS_SECTION(CIDRSSection _class)
        {
            bHasVerticalLines = _class.HasVerticalLines ? 1 : 0;
            rcCoordinates = _class.Coordinates.ToStruct();

            uiColumnCount = _class.ColumnCount;

            ulong lRectSize;
            lRectSize = (ulong)Marshal.SizeOf<IDRS_RECT>();
            // ColumnsCoordinates must hold at least ColumnCount entries, because the loop indexes
            // by the count and not by the array length.
            xrcColumnsCoordinates = Marshal.AllocHGlobal((int)(lRectSize * (ulong)_class.ColumnCount));

            long ptr;

            // ToInt32 throws OverflowException for addresses beyond 32 bits, so it is used only in
            // an x86 process; ptr stays a long either way.
            if (RuntimeInformation.ProcessArchitecture == Architecture.X86)
            {
                ptr = xrcColumnsCoordinates.ToInt32();
            }
            else
            {
                ptr = xrcColumnsCoordinates.ToInt64();
            }

            for (int i = 0; i < _class.ColumnCount; i++)
            {
                IntPtr ptrItem = new IntPtr(ptr);
                // The new block holds no earlier structure, so fDeleteOld is false.
                Marshal.StructureToPtr<IDRS_RECT>(_class.ColumnsCoordinates[i].ToStruct(), ptrItem, false);
                ptr += (int)lRectSize;
            }

            uiZonesWithinColumnsCount = _class.ZonesWithinColumnsCount;

            ulong lColumnSize;
            lColumnSize = (ulong)Marshal.SizeOf<IDRS_ZONES_IN_COLUMN>();
            // Each element written here also allocates its own zone id block through
            // CIDRSZonesInColumn.ToStruct. Freeing the section therefore means freeing those inner
            // blocks as well as this one.
            xzicZonesWithinColumns = Marshal.AllocHGlobal((int)(lColumnSize * (ulong)_class.ZonesWithinColumnsCount));

            if (RuntimeInformation.ProcessArchitecture == Architecture.X86)
            {
                ptr = xzicZonesWithinColumns.ToInt32();
            }
            else
            {
                ptr = xzicZonesWithinColumns.ToInt64();
            }

            for (int i = 0; i < _class.ZonesWithinColumnsCount; i++)
            {
                IntPtr ptrItem = new IntPtr(ptr);
                Marshal.StructureToPtr<IDRS_ZONES_IN_COLUMN>(_class.ZonesWithinColumns[i].ToStruct(), ptrItem, false);
                ptr += (int)lColumnSize;
            }

            uiZonesOutsideColumnsCount = _class.ZonesOutsideColumnsCount;

            ulong lZonesSize;
            // The byte count comes from ZonesOutsideColumnsCount, not from the array length, so
            // the array must hold at least that many ids; for 3 ids this is 12 bytes.
            lZonesSize = (ulong)Marshal.SizeOf<uint>() * (ulong)_class.ZonesOutsideColumnsCount; //Size of the array

            xuiZonesOutsideColumnsIds = Marshal.AllocHGlobal((int)lZonesSize); //Allocate memory for the array

            // Pinning the array keeps the garbage collector from moving it while Buffer.MemoryCopy
            // reads through the raw pointer.
            fixed (uint* pSrc = _class.ZonesOutsideColumnsIds)
            {
                Buffer.MemoryCopy(pSrc, xuiZonesOutsideColumnsIds.ToPointer(), lZonesSize, lZonesSize);
            }
        }

    }

    public class CIDRSSection
    {
        public CIDRSSection()
        {

        }

        ~CIDRSSection()     // C# destructor
        {
        }
        internal CIDRSSection(IDRS_SECTION _struct)
        {
            Update(_struct);
        }


        /// <summary>
        /// The native arrays must stay valid until this returns. Every element is copied, so the
        /// managed object does not refer to them afterwards.
        /// </summary>
        internal unsafe void Update(IDRS_SECTION _struct)//Convert structure to class
        {
            HasVerticalLines = _struct.bHasVerticalLines != 0;
            Coordinates = new CIDRSRect(_struct.rcCoordinates);
            ColumnCount = _struct.uiColumnCount;

            ColumnsCoordinates = new CIDRSRect[_struct.uiColumnCount];
            ulong lRectSize = (ulong)Marshal.SizeOf<IDRS_RECT>();
            for (int i = 0; i < ColumnsCoordinates.Length; i++) //Creates the class of each struct in the array
            {
                IntPtr ptrItem;
                if (RuntimeInformation.ProcessArchitecture == Architecture.X86)
                {
                    // Element i sits at base + i * Marshal.SizeOf<IDRS_RECT>(), matching the way
                    // the arrays are filled.
                    ptrItem = new IntPtr(_struct.xrcColumnsCoordinates.ToInt32() + (i * (int)lRectSize));
                }
                else
                {
                    ptrItem = new IntPtr(_struct.xrcColumnsCoordinates.ToInt64() + (i * (int)lRectSize));
                }
                IDRS_RECT rcColumn = new IDRS_RECT(ptrItem);
                ColumnsCoordinates[i] = new CIDRSRect(rcColumn);

            }

            ZonesWithinColumnsCount = _struct.uiZonesWithinColumnsCount;

            ZonesWithinColumns = new CIDRSZonesInColumn[_struct.uiZonesWithinColumnsCount];
            ulong lColumnSize = (ulong)Marshal.SizeOf<IDRS_ZONES_IN_COLUMN>();
            for (int i = 0; i < ZonesWithinColumns.Length; i++) //Creates the class of each struct in the array
            {
                IntPtr ptrItem;
                if (RuntimeInformation.ProcessArchitecture == Architecture.X86)
                {
                    ptrItem = new IntPtr(_struct.xzicZonesWithinColumns.ToInt32() + (i * (int)lColumnSize));
                }
                else
                {
                    ptrItem = new IntPtr(_struct.xzicZonesWithinColumns.ToInt64() + (i * (int)lColumnSize));
                }
                // Each element's own zone id block is copied out by CIDRSZonesInColumn.Update
                // through its constructor.
                IDRS_ZONES_IN_COLUMN zicColumn = new IDRS_ZONES_IN_COLUMN(ptrItem);
                ZonesWithinColumns[i] = new CIDRSZonesInColumn(zicColumn);

            }

            ZonesOutsideColumnsCount = _struct.uiZonesOutsideColumnsCount;
            ulong lZonesSize = (ulong)Marshal.SizeOf<uint>() * (ulong)_struct.uiZonesOutsideColumnsCount; //Size of the array
            // Source and destination sizes are both count * 4 bytes, so the copy fills the new
            // array exactly.
            ZonesOutsideColumnsIds = new uint[_struct.uiZonesOutsideColumnsCount];

            fixed (uint* pDest = ZonesOutsideColumnsIds)
            {
                Buffer.MemoryCopy(_struct.xuiZonesOutsideColumnsIds.ToPointer(), pDest, lZonesSize, lZonesSize);
            }
        }

        /// <summary>
        /// Repeats the class-taking constructor's allocation and copying. Each call produces new
        /// unmanaged blocks that the caller owns.
        /// </summary>
        internal unsafe IDRS_SECTION ToStruct()
        {
            IDRS_SECTION _struct = new IDRS_SECTION();

            _struct.bHasVerticalLines = HasVerticalLines ? 1 : 0;
            _struct.rcCoordinates = Coordinates.ToStruct();

            // ColumnCount, ZonesWithinColumnsCount and ZonesOutsideColumnsCount are stored apart
            // from the array lengths and drive every loop and byte count here, so they must be
            // kept in step with the arrays.
            _struct.uiColumnCount = ColumnCount;

            ulong lRectSize;
            lRectSize = (ulong)Marshal.SizeOf<IDRS_RECT>();
            _struct.xrcColumnsCoordinates = Marshal.AllocHGlobal((int)(lRectSize * (ulong)ColumnCount));

            long ptr;

            if (RuntimeInformation.ProcessArchitecture == Architecture.X86)
            {
                ptr = _struct.xrcColumnsCoordinates.ToInt32();
            }
            else
            {
                ptr = _struct.xrcColumnsCoordinates.ToInt64();
            }

            for (int i = 0; i < ColumnCount; i++)
            {
                IntPtr ptrItem = new IntPtr(ptr);
                Marshal.StructureToPtr(ColumnsCoordinates[i].ToStruct(), ptrItem, false);
                ptr += (int)lRectSize;
            }

            _struct.uiZonesWithinColumnsCount = ZonesWithinColumnsCount;

            ulong lColumnSize;
            lColumnSize = (ulong)Marshal.SizeOf<IDRS_ZONES_IN_COLUMN>();
            _struct.xzicZonesWithinColumns = Marshal.AllocHGlobal((int)(lColumnSize * (ulong)ZonesWithinColumnsCount));

            if (RuntimeInformation.ProcessArchitecture == Architecture.X86)
            {
                ptr = _struct.xzicZonesWithinColumns.ToInt32();
            }
            else
            {
                ptr = _struct.xzicZonesWithinColumns.ToInt64();
            }

            for (int i = 0; i < ZonesWithinColumnsCount; i++)
            {
                IntPtr ptrItem = new IntPtr(ptr);
                Marshal.StructureToPtr(ZonesWithinColumns[i].ToStruct(), ptrItem, false);
                ptr += (int)lColumnSize;
            }


            _struct.uiZonesOutsideColumnsCount = ZonesOutsideColumnsCount;

            ulong lZonesSize;
            lZonesSize = (ulong)Marshal.SizeOf<uint>() * (ulong)ZonesOutsideColumnsCount; //Size of the array

            _struct.xuiZonesOutsideColumnsIds = Marshal.AllocHGlobal((int)lZonesSize); //Allocate memory for the array

            fixed (uint* pSrc = ZonesOutsideColumnsIds)
            {
                Buffer.MemoryCopy(pSrc, _struct.xuiZonesOutsideColumnsIds.ToPointer(), lZonesSize, lZonesSize);
            }

            return _struct;
        }


        public bool HasVerticalLines { get; set; }
        /// <summary>
        /// Must be set before ToStruct or the class-taking constructor, because both call
        /// Coordinates.ToStruct.
        /// </summary>
        public CIDRSRect Coordinates { get; set; }
        public uint ColumnCount { get; set; }
        public CIDRSRect[] ColumnsCoordinates { get; set; }
        public uint ZonesWithinColumnsCount { get; set; }
        public CIDRSZonesInColumn[] ZonesWithinColumns { get; set; }
        public uint ZonesOutsideColumnsCount { get; set; }
        public uint[] ZonesOutsideColumnsIds { get; set; }


    }
}
