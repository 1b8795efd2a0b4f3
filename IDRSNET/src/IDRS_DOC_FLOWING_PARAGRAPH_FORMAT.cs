/*
 * Builds the IDRS_DOC_FLOWING_PARAGRAPH_FORMAT struct that carries a paragraph region to native
 * code. The struct holds the paragraphs as one contiguous unmanaged array, their count, a bounding
 * rectangle, and a pointer to a separately allocated paragraph style. A native pointer can also be
 * read back into the struct.
 */
using System;
using System.Runtime.InteropServices;

namespace IDRSNET
{
   internal struct IDRS_DOC_FLOWING_PARAGRAPH_FORMAT
   {
      #region Constructors

      public IDRS_DOC_FLOWING_PARAGRAPH_FORMAT(IntPtr ptr)
      {
         if (ptr != IntPtr.Zero)
         {
            this = (IDRS_DOC_FLOWING_PARAGRAPH_FORMAT)Marshal.PtrToStructure(ptr, typeof(IDRS_DOC_FLOWING_PARAGRAPH_FORMAT));
         }
         else
         {
            this = new IDRS_DOC_FLOWING_PARAGRAPH_FORMAT();
         }
      }

      public IDRS_DOC_FLOWING_PARAGRAPH_FORMAT(CIDRSDocFlowingParagraphFormat _class)
      {
         // Paragraph i is written at xParagraphs + i*lSize, so three paragraphs land at offsets 0,
         // lSize and 2*lSize; ParagraphCount must not exceed the length of Paragraphs.
         var lSize = Marshal.SizeOf(typeof(IDRS_DOC_PARAGRAPH));
         xParagraphs = Marshal.AllocHGlobal(lSize * (int)_class.ParagraphCount);
         Int64 lPtr;
         if (RuntimeInformation.ProcessArchitecture == Architecture.X86)
         {
            lPtr = xParagraphs.ToInt32();
         }
         else
         {
            lPtr = xParagraphs.ToInt64();
         }

         for (int i = 0; i < _class.ParagraphCount; i++)
         {
            var ptr = new IntPtr(lPtr);
            Marshal.StructureToPtr(_class.Paragraphs[i].ToStruct(), ptr, false);
            lPtr = lPtr + lSize;
         }

         uiParagraphCount = _class.ParagraphCount;
         rcCoordinates = _class.Coordinates.ToStruct();
         pParagraphStyle = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(IDRS_DOC_PARAGRAPH_STYLE)));
         // The style block is freshly allocated and holds no old structure to free.
         Marshal.StructureToPtr(_class.ParagraphStyle.ToStruct(), pParagraphStyle, false);
      }

      #endregion

      #region Variables

      /// <summary>
      /// Both pointer fields refer to HGlobal memory owned by the holder of this struct and are
      /// released with Marshal.FreeHGlobal.
      /// </summary>
      public IntPtr xParagraphs;
      public uint uiParagraphCount;
      public IDRS_RECT rcCoordinates;
      public IntPtr pParagraphStyle;

      #endregion
   }
}
