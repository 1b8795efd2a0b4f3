/*
 * Converts detailed cell formatting between the public CIDRSDocCellStyle class and the
 * IDRS_DOC_CELL_STYLE struct used with native code. Alignment and padding copy directly, the four
 * border flags cross as ints, and five colors convert through CIDRSColor and IDRS_COLOR. The font
 * is not stored inline but in an unmanaged block at pFont. Building the struct, through either its
 * constructor or ToStruct, allocates that font block and writes the font into it; Update reads the
 * font back through the pointer into a new CIDRSDocFont. CIDRSDocCell relies on these conversions
 * for its own pCellStyle block.
 */
using System;
using System.Runtime.InteropServices;

namespace IDRSNET
{
   /// <summary>
   /// Under the default sequential layout, field order and types form the native layout; the border
   /// flags are 4-byte ints rather than bools, so their size is fixed.
   /// </summary>
   internal struct IDRS_DOC_CELL_STYLE
   {
      #region Constructors

      public IDRS_DOC_CELL_STYLE(IntPtr ptr)
      {
         if (ptr != IntPtr.Zero)
         {
            this = (IDRS_DOC_CELL_STYLE)Marshal.PtrToStructure(ptr, typeof(IDRS_DOC_CELL_STYLE));
         }
         else
         {
            this = new IDRS_DOC_CELL_STYLE();
         }
      }

      public IDRS_DOC_CELL_STYLE(CIDRSDocCellStyle _class)
      {
         atAlign = _class.AtAlign;
         vaAlign = _class.VaAlign;
         uiLeftPadding = _class.LeftPadding;
         uiRightPadding = _class.RightPadding;
         // Flags are written as exactly 1 or 0.
         bTopBorder = (_class.BTopBorder ? 1 : 0);
         bLeftBorder = (_class.BLeftBorder ? 1 : 0);
         bBottomBorder = (_class.BBottomBorder ? 1 : 0);
         bRightBorder = (_class.BRightBorder ? 1 : 0);
         // Font and the five color properties must all be non-null; any null one throws
         // NullReferenceException during this conversion.
         pFont = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(IDRS_DOC_FONT)));
         Marshal.StructureToPtr(_class.Font.ToStruct(), pFont, true);
         clrBackground = _class.Background.ToStruct();
         clrTopBorder = _class.ClrTopBorder.ToStruct();
         clrLeftBorder = _class.ClrLeftBorder.ToStruct();
         clrBottomBorder = _class.ClrBottomBorder.ToStruct();
         clrRightBorder = _class.ClrRightBorder.ToStruct();
         uiTopBorderWidth = _class.TopBorderWidth;
         uiLeftBorderWidth = _class.LeftBorderWidth;
         uiBottomBorderWidth = _class.BottomBorderWidth;
         uiRightBorderWidth = _class.RightBorderWidth;
      }

      #endregion

      #region Variables

      public byte atAlign;
      public byte vaAlign;
      public uint uiLeftPadding;
      public uint uiRightPadding;
      public int bTopBorder;
      public int bLeftBorder;
      public int bBottomBorder;
      public int bRightBorder;
      public IntPtr pFont;
      public IDRS_COLOR clrBackground;
      public IDRS_COLOR clrTopBorder;
      public IDRS_COLOR clrLeftBorder;
      public IDRS_COLOR clrBottomBorder;
      public IDRS_COLOR clrRightBorder;
      public uint uiTopBorderWidth;
      public uint uiLeftBorderWidth;
      public uint uiBottomBorderWidth;
      public uint uiRightBorderWidth;

      #endregion
   }

   public class CIDRSDocCellStyle
   {
      #region Properties

      public byte AtAlign { get; set; }
      public byte VaAlign { get; set; }
      public uint LeftPadding { get; set; }
      public uint RightPadding { get; set; }
      public bool BTopBorder { get; set; }
      public bool BLeftBorder { get; set; }
      public bool BBottomBorder { get; set; }
      public bool BRightBorder { get; set; }
      public CIDRSDocFont Font { get; set; }
      public CIDRSColor Background { get; set; }
      public CIDRSColor ClrTopBorder { get; set; }
      public CIDRSColor ClrLeftBorder { get; set; }
      public CIDRSColor ClrBottomBorder { get; set; }
      public CIDRSColor ClrRightBorder { get; set; }
      public uint TopBorderWidth { get; set; }
      public uint LeftBorderWidth { get; set; }
      public uint BottomBorderWidth { get; set; }
      public uint RightBorderWidth { get; set; }

      #endregion

      #region Constructors

      public CIDRSDocCellStyle()
      { }

      #endregion

      #region Destructor

      ~CIDRSDocCellStyle()
      { }

      #endregion

      #region Marshalling functions

      internal CIDRSDocCellStyle(IDRS_DOC_CELL_STYLE _struct)
      {
         Update(_struct);
      }

      internal void Update(IDRS_DOC_CELL_STYLE _struct)
      {
         AtAlign = _struct.atAlign;
         VaAlign = _struct.vaAlign;
         LeftPadding = _struct.uiLeftPadding;
         RightPadding = _struct.uiRightPadding;
         // Any nonzero value reads as true, so a native 2 becomes true here and is written back as
         // 1 by ToStruct.
         BTopBorder = _struct.bTopBorder != 0;
         BLeftBorder = _struct.bLeftBorder != 0;
         BBottomBorder = _struct.bBottomBorder != 0;
         BRightBorder = _struct.bRightBorder != 0;
         // The font is copied out of unmanaged memory into new managed objects, so changing Font
         // afterwards does not alter the native block.
         var structFont = new IDRS_DOC_FONT(_struct.pFont);
         Font = new CIDRSDocFont(structFont);
         Background = new CIDRSColor(_struct.clrBackground);
         ClrTopBorder = new CIDRSColor(_struct.clrTopBorder);
         ClrLeftBorder = new CIDRSColor(_struct.clrLeftBorder);
         ClrBottomBorder = new CIDRSColor(_struct.clrBottomBorder);
         ClrRightBorder = new CIDRSColor(_struct.clrRightBorder);
         TopBorderWidth = _struct.uiTopBorderWidth;
         LeftBorderWidth = _struct.uiLeftBorderWidth;
         BottomBorderWidth = _struct.uiBottomBorderWidth;
         RightBorderWidth = _struct.uiRightBorderWidth;
      }

      internal IDRS_DOC_CELL_STYLE ToStruct()
      {
         IDRS_DOC_CELL_STYLE result = new IDRS_DOC_CELL_STYLE();
         result.atAlign = AtAlign;
         result.vaAlign = VaAlign;
         result.uiLeftPadding = LeftPadding;
         result.uiRightPadding = RightPadding;
         result.bTopBorder = (BTopBorder ? 1 : 0);
         result.bLeftBorder = (BLeftBorder ? 1 : 0);
         result.bBottomBorder = (BBottomBorder ? 1 : 0);
         result.bRightBorder = (BRightBorder ? 1 : 0);
         // Each call allocates a new font block owned by the receiver of the returned struct and
         // released with Marshal.FreeHGlobal; calling ToStruct twice gives two separate blocks.
         result.pFont = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(IDRS_DOC_FONT)));
         Marshal.StructureToPtr(Font.ToStruct(), result.pFont, true);
         result.clrBackground = Background.ToStruct();
         result.clrTopBorder = ClrTopBorder.ToStruct();
         result.clrLeftBorder = ClrLeftBorder.ToStruct();
         result.clrBottomBorder = ClrBottomBorder.ToStruct();
         result.clrRightBorder = ClrRightBorder.ToStruct();
         result.uiTopBorderWidth = TopBorderWidth;
         result.uiLeftBorderWidth = LeftBorderWidth;
         result.uiBottomBorderWidth = BottomBorderWidth;
         result.uiRightBorderWidth = RightBorderWidth;
         return result;
      }

      #endregion
   }
}
