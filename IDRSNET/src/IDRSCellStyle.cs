/*
 * Converts cell styling between the public CIDRSCellStyle class and the IDRS_CELL_STYLE struct
 * that is marshalled to native code. A style holds horizontal and vertical alignment bytes, left
 * and right padding, a border byte, a font id, a background color id, and per-side border colors
 * and widths. All of these are plain numbers with no nested objects or pointers, so no unmanaged
 * memory is allocated. The struct can be filled from a native pointer, from the class, or by
 * ToStruct, and the class is filled by Update. All of these paths map the same fifteen fields one
 * to one.
 */
using System;
using System.Runtime.InteropServices;

namespace IDRSNET
{
   /// <summary>
   /// Fields must keep this order and these sizes (byte, uint, int), because sequential layout
   /// makes them the native layout; widening a byte to an int would shift every later field.
   /// </summary>
   internal struct IDRS_CELL_STYLE
   {
      #region Constructors

      public IDRS_CELL_STYLE(IntPtr ptr)
      {
         // A zero pointer yields an all-zero style instead of reading memory.
         if (ptr != IntPtr.Zero)
         {
            this = (IDRS_CELL_STYLE)Marshal.PtrToStructure(ptr, typeof(IDRS_CELL_STYLE));
         }
         else
         {
            this = new IDRS_CELL_STYLE();
         }
      }

      /// <summary>
      /// Throws NullReferenceException if _class is null; ToStruct produces the same values from an
      /// existing instance.
      /// </summary>
      public IDRS_CELL_STYLE(CIDRSCellStyle _class)
      {
         atAlign = _class.AtAlign;
         vaAlign = _class.VaAlign;
         uiLeftPadding = _class.LeftPadding;
         uiRightPadding = _class.RightPadding;
         ubBorder = _class.Border;
         iFontId = _class.FontId;
         uiBgColorId = _class.BgColorId;
         uiTopBorderColor = _class.TopBorderColor;
         uiLeftBorderColor = _class.LeftBorderColor;
         uiBottomBorderColor = _class.BottomBorderColor;
         uiRightBorderColor = _class.RightBorderColor;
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
      public byte ubBorder;
      public int iFontId;
      public uint uiBgColorId;
      public uint uiTopBorderColor;
      public uint uiLeftBorderColor;
      public uint uiBottomBorderColor;
      public uint uiRightBorderColor;
      public uint uiTopBorderWidth;
      public uint uiLeftBorderWidth;
      public uint uiBottomBorderWidth;
      public uint uiRightBorderWidth;

      #endregion
   }

   public class CIDRSCellStyle
   {
      #region Properties

      public byte AtAlign { get; set; }
      public byte VaAlign { get; set; }
      public uint LeftPadding { get; set; }
      public uint RightPadding { get; set; }
      public byte Border { get; set; }
      public int FontId { get; set; }
      public uint BgColorId { get; set; }
      public uint TopBorderColor { get; set; }
      public uint LeftBorderColor { get; set; }
      public uint BottomBorderColor { get; set; }
      public uint RightBorderColor { get; set; }
      public uint TopBorderWidth { get; set; }
      public uint LeftBorderWidth { get; set; }
      public uint BottomBorderWidth { get; set; }
      public uint RightBorderWidth { get; set; }

      #endregion

      #region Constructors

      public CIDRSCellStyle()
      { }

      #endregion

      #region Destructor

      ~CIDRSCellStyle()
      { }

      #endregion

      #region Marshalling functions

      internal CIDRSCellStyle(IDRS_CELL_STYLE _struct)
      {
         Update(_struct);
      }

      /// <summary>
      /// Overwrites every property, so a reused instance keeps nothing from its previous state.
      /// </summary>
      internal void Update(IDRS_CELL_STYLE _struct)
      {
         AtAlign = _struct.atAlign;
         VaAlign = _struct.vaAlign;
         LeftPadding = _struct.uiLeftPadding;
         RightPadding = _struct.uiRightPadding;
         Border = _struct.ubBorder;
         FontId = _struct.iFontId;
         BgColorId = _struct.uiBgColorId;
         TopBorderColor = _struct.uiTopBorderColor;
         LeftBorderColor = _struct.uiLeftBorderColor;
         BottomBorderColor = _struct.uiBottomBorderColor;
         RightBorderColor = _struct.uiRightBorderColor;
         TopBorderWidth = _struct.uiTopBorderWidth;
         LeftBorderWidth = _struct.uiLeftBorderWidth;
         BottomBorderWidth = _struct.uiBottomBorderWidth;
         RightBorderWidth = _struct.uiRightBorderWidth;
      }

      internal IDRS_CELL_STYLE ToStruct()
      {
         var result = new IDRS_CELL_STYLE
         {
            atAlign = AtAlign,
            vaAlign = VaAlign,
            uiLeftPadding = LeftPadding,
            uiRightPadding = RightPadding,
            ubBorder = Border,
            iFontId = FontId,
            uiBgColorId = BgColorId,
            uiTopBorderColor = TopBorderColor,
            uiLeftBorderColor = LeftBorderColor,
            uiBottomBorderColor = BottomBorderColor,
            uiRightBorderColor = RightBorderColor,
            uiTopBorderWidth = TopBorderWidth,
            uiLeftBorderWidth = LeftBorderWidth,
            uiBottomBorderWidth = BottomBorderWidth,
            uiRightBorderWidth = RightBorderWidth
         };
         return result;
      }

      #endregion
   }
}
