/*
 * Converts a recognized document section between its native record and a managed object holding
 * coordinates, an array of columns and an array of zones. Update walks the native column and zone
 * arrays using pointer arithmetic, reads each element and wraps it in its managed class. ToStruct
 * works the other way: it allocates unmanaged blocks sized by the counts and writes each element's
 * struct into them in order. The two counts are separate properties kept beside the arrays, and
 * ToStruct sizes and loops by those counts, not by the array lengths.
 */
using System;
using System.Runtime.InteropServices;

namespace IDRSNET
{
    //Struktura [IDRS_DOC_SECTION] przechowuje informacje o sekcji rozpoznanego dokumentu:
    //jej współrzędne, słupki oraz strefy.

    public class CIDRSDocSection
    {
        public CIDRSDocSection() { }
        ~CIDRSDocSection() { }

        internal CIDRSDocSection(IDRS_DOC_SECTION _struct)
        {
            Update(_struct);
        }

        /// <summary>
        /// Rebuilds every property from a native section. Each element's address is the base plus i
        /// times the marshalled element size, so with a 24-byte column record the third column (i =
        /// 2) is read at base + 48.
        /// </summary>
        internal void Update(IDRS_DOC_SECTION _struct)
        {
            Coordinates = new CIDRSRect(_struct.rcCoordinates);
            ColumnCount = _struct.uiColumnCount;
            Columns = new CIDRSDocColumn[ColumnCount];
            int iColumnStructSize = Marshal.SizeOf<IDRS_DOC_COLUMN>();
            for (int i = 0; i < Columns.Length; i++)
            {
                IntPtr _xColumn;
                // A 32-bit process reads the base address as a 32-bit value and any other process
                // as a 64-bit value, so the offset arithmetic matches the pointer width.
                if (RuntimeInformation.ProcessArchitecture == System.Runtime.InteropServices.Architecture.X86)
                {
                    _xColumn = new IntPtr(_struct.xColumns.ToInt32() + i * iColumnStructSize);
                }
                else
                {

                    _xColumn = new IntPtr(_struct.xColumns.ToInt64() + i * iColumnStructSize);
                }
                IDRS_DOC_COLUMN _strColumn = new IDRS_DOC_COLUMN(_xColumn);
                Columns[i] = new CIDRSDocColumn(_strColumn);
            }
            // The array length comes from the native count; a count of zero gives an empty array,
            // and the loop then reads no memory.
            Zones = new CIDRSDocZone[_struct.uiZoneCount];
            int iZoneStructSize = Marshal.SizeOf<IDRS_DOC_ZONE>();
            for (int i = 0; i < Zones.Length; i++)
            {
                IntPtr _xZone;
                if (RuntimeInformation.ProcessArchitecture == System.Runtime.InteropServices.Architecture.X86)
                {
                    _xZone = new IntPtr(_struct.xZones.ToInt32() + i * iZoneStructSize);
                }
                else
                {
                    _xZone = new IntPtr(_struct.xZones.ToInt64() + i * iZoneStructSize);
                }
                IDRS_DOC_ZONE _strZone = new IDRS_DOC_ZONE(_xZone);
                Zones[i] = new CIDRSDocZone(_strZone);
            }
            ZoneCount = _struct.uiZoneCount;
        }

        /// <summary>
        /// Produces a native section whose column and zone arrays live in newly allocated unmanaged
        /// memory. The blocks stay allocated after return and can be reached only through the
        /// returned pointers. ColumnCount and ZoneCount must not exceed Columns.Length and
        /// Zones.Length, or indexing throws before anything is returned.
        /// </summary>
        internal IDRS_DOC_SECTION ToStruct()
        {
            IDRS_DOC_SECTION _struct = new IDRS_DOC_SECTION();
            _struct.rcCoordinates = Coordinates.ToStruct();
            _struct.uiColumnCount = ColumnCount;
            int iColumnStructSize = Marshal.SizeOf<IDRS_DOC_COLUMN>();
            // An int multiplied by a uint is evaluated as a long, then narrowed back to int for
            // AllocHGlobal.
            _struct.xColumns = Marshal.AllocHGlobal((int)(iColumnStructSize * ColumnCount));
            long xColIndex;
            if (RuntimeInformation.ProcessArchitecture == System.Runtime.InteropServices.Architecture.X86)
            {
                xColIndex = _struct.xColumns.ToInt32();
            }
            else
            {
                xColIndex = _struct.xColumns.ToInt64();
            }
            // Writes the columns back to back, moving the cursor forward by one element size per
            // item; false means nothing already at the destination is released first.
            for (int i = 0; i < ColumnCount; i++)
            {
                IntPtr xItemField = new IntPtr(xColIndex);
                Marshal.StructureToPtr<IDRS_DOC_COLUMN>(Columns[i].ToStruct(), xItemField, false);
                xColIndex += iColumnStructSize;
            }

            int iZoneStructSize = Marshal.SizeOf<IDRS_DOC_ZONE>();
            _struct.xZones = Marshal.AllocHGlobal((int)(iZoneStructSize * ZoneCount));
            long xZoneIndex;
            if (RuntimeInformation.ProcessArchitecture == System.Runtime.InteropServices.Architecture.X86)
            {
                xZoneIndex = _struct.xZones.ToInt32();
            }
            else
            {
                xZoneIndex = _struct.xZones.ToInt64();
            }
            for (int i = 0; i < ZoneCount; i++)
            {
                IntPtr xItemField = new IntPtr(xZoneIndex);
                Marshal.StructureToPtr<IDRS_DOC_ZONE>(Zones[i].ToStruct(), xItemField, false);
                xZoneIndex += iZoneStructSize;
            }
            _struct.uiZoneCount = ZoneCount;

            return _struct;
        }


        public CIDRSRect Coordinates { get; set; }
        /// <summary>
        /// Kept apart from Columns.Length; ToStruct relies on this value, not on the array.
        /// </summary>
        public UInt32 ColumnCount { get; set; }
        public CIDRSDocColumn[] Columns { get; set; }
        public CIDRSDocZone[] Zones { get; set; }
        public UInt32 ZoneCount { get; set; }
    }
}
