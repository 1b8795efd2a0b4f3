/*
 * Converts a table cell between the public CIDRSDocCell class and the IDRS_DOC_CELL struct used
 * with native code. Lines cross as one contiguous unmanaged array of IDRS_DOC_LINE structs,
 * addressed by xLines and uiLineCount. The cell style crosses through a separate unmanaged block
 * at pCellStyle. Going to native, the struct constructor and ToStruct allocate both blocks with
 * AllocHGlobal and write into them; coming back, Update walks the array at a fixed stride and
 * reads the style through its pointer. A cell's grid position is its first column and first row
 * plus their spans.
 */
using System;
using System.Runtime.InteropServices;

namespace IDRSNET
{
   internal struct IDRS_DOC_CELL
   {
      #region Constructors

      public IDRS_DOC_CELL(IntPtr ptr)
      {
         if (ptr != IntPtr.Zero)
         {
            this = (IDRS_DOC_CELL)Marshal.PtrToStructure(ptr, typeof(IDRS_DOC_CELL));
         }
         else
         {
            this = new IDRS_DOC_CELL();
         }
      }

      public IDRS_DOC_CELL(CIDRSDocCell _class)
      {
         // Each line occupies lSize bytes, so line i starts at xLines + i*lSize; with three lines,
         // for example, the writes land at offsets 0, lSize and 2*lSize.
         var lSize = Marshal.SizeOf(typeof(IDRS_DOC_LINE));
         xLines = Marshal.AllocHGlobal(lSize * (int)_class.LineCount);
         Int64 lPtr;
         if (RuntimeInformation.ProcessArchitecture == Architecture.X86)
         {
            lPtr = xLines.ToInt32();
         }
         else
         {
            lPtr = xLines.ToInt64();
         }

         // LineCount, not Lines.Length, decides how many entries are written, so Lines must hold
         // at least LineCount items or this loop throws IndexOutOfRangeException.
         for (int i = 0; i < _class.LineCount; i++)
         {
            var ptr = new IntPtr(lPtr);
            Marshal.StructureToPtr(_class.Lines[i].ToStruct(), ptr, false);
            lPtr = lPtr + lSize;
         }

         uiLineCount = _class.LineCount;
         rcCoordinates = _class.Coordinates.ToStruct();
         pCellStyle = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(IDRS_DOC_CELL_STYLE)));
         Marshal.StructureToPtr(_class.CellStyle.ToStruct(), pCellStyle, true);
         uiFirstCol = _class.FirstCol;
         uiColSpan = _class.ColSpan;
         uiFirstRow = _class.FirstRow;
         uiRowSpan = _class.RowSpan;
      }

      #endregion

      #region Variables

      public IntPtr xLines;
      public uint uiLineCount;
      public IDRS_RECT rcCoordinates;
      public IntPtr pCellStyle;
      public uint uiFirstCol;
      public uint uiColSpan;
      public uint uiFirstRow;
      public uint uiRowSpan;

      #endregion
   }

   public class CIDRSDocCell
   {
      #region Properties

      public CIDRSDocLine[] Lines { get; set; }
      public uint LineCount { get; set; }
      public CIDRSRect Coordinates { get; set; }
      public CIDRSDocCellStyle CellStyle { get; set; }
      public uint FirstCol { get; set; }
      public uint ColSpan { get; set; }
      public uint FirstRow { get; set; }
      public uint RowSpan { get; set; }

      #endregion

      #region Constructors

      public CIDRSDocCell()
      { }

      #endregion

      #region Destructor

      ~CIDRSDocCell()
      { }

      #endregion

      #region Marshalling functions

      internal CIDRSDocCell(IDRS_DOC_CELL _struct)
      {
         Update(_struct);
      }

      internal void Update(IDRS_DOC_CELL _struct)
      {
         // The array is sized from uiLineCount and LineCount is then set from the same value, so
         // after Update the two always agree.
         Lines = new CIDRSDocLine[_struct.uiLineCount];
         var lSize = Marshal.SizeOf(typeof(IDRS_DOC_LINE));
         for (int i = 0; i < Lines.Length; i++)
         {
            IntPtr ptr;
            if (RuntimeInformation.ProcessArchitecture == Architecture.X86)
            {
               ptr = new IntPtr(_struct.xLines.ToInt32() + i * lSize);
            }
            else
            {
               ptr = new IntPtr(_struct.xLines.ToInt64() + i * lSize);
            }
            var item = new IDRS_DOC_LINE(ptr);
            Lines[i] = new CIDRSDocLine(item);
         }
         LineCount = _struct.uiLineCount;
         Coordinates = new CIDRSRect(_struct.rcCoordinates);
         // A zero pCellStyle produces an all-zero style struct instead of reading memory.
         var structCellStyle = new IDRS_DOC_CELL_STYLE(_struct.pCellStyle);
         CellStyle = new CIDRSDocCellStyle(structCellStyle);
         FirstCol = _struct.uiFirstCol;
         ColSpan = _struct.uiColSpan;
         FirstRow = _struct.uiFirstRow;
         RowSpan = _struct.uiRowSpan;
      }

      internal IDRS_DOC_CELL ToStruct()
      {
         IDRS_DOC_CELL result = new IDRS_DOC_CELL();
         var lSize = Marshal.SizeOf(typeof(IDRS_DOC_LINE));
         // The line array and style block allocated here belong to whoever receives the returned
         // struct, and they are released only through Marshal.FreeHGlobal.
         result.xLines = Marshal.AllocHGlobal(lSize * (int)LineCount);
         Int64 lPtr;
         if (RuntimeInformation.ProcessArchitecture == Architecture.X86)
         {
            lPtr = result.xLines.ToInt32();
         }
         else
         {
            lPtr = result.xLines.ToInt64();
         }

         for (int i = 0; i < LineCount; i++)
         {
            var ptr = new IntPtr(lPtr);
            Marshal.StructureToPtr(Lines[i].ToStruct(), ptr, false);
            lPtr = lPtr + lSize;
         }

         result.uiLineCount = LineCount;
         result.rcCoordinates = Coordinates.ToStruct();
         result.pCellStyle = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(IDRS_DOC_CELL_STYLE)));
         Marshal.StructureToPtr(CellStyle.ToStruct(), result.pCellStyle, true);
         result.uiFirstCol = FirstCol;
         result.uiColSpan = ColSpan;
         result.uiFirstRow = FirstRow;
         result.uiRowSpan = RowSpan;
         return result;
      }

      #endregion
   }
}
