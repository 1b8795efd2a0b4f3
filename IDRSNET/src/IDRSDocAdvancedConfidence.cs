/*
 * Moves a recognition confidence record, made of three byte scores and a uint total, between the
 * public CIDRSDocAdvancedConfidence class and the IDRS_DOC_ADVANCED_CONFIDENCE struct used at the
 * native boundary. Conversion is a straight field copy in both directions with no allocation.
 */
using System;
using System.Runtime.InteropServices;

namespace IDRSNET
{
   /// <summary>
   /// Under sequential layout, the field order and sizes form the native layout: the three byte
   /// scores come first, and uiTotalScore follows at the next 4-byte-aligned offset.
   /// </summary>
   internal struct IDRS_DOC_ADVANCED_CONFIDENCE
   {
      #region Constructors

      public IDRS_DOC_ADVANCED_CONFIDENCE(IntPtr ptr)
      {
         // A zero pointer gives all scores and the total as 0.
         if (ptr != IntPtr.Zero)
         {
            this = (IDRS_DOC_ADVANCED_CONFIDENCE)Marshal.PtrToStructure(ptr, typeof(IDRS_DOC_ADVANCED_CONFIDENCE));
         }
         else
         {
            this = new IDRS_DOC_ADVANCED_CONFIDENCE();
         }
      }

      public IDRS_DOC_ADVANCED_CONFIDENCE(CIDRSDocAdvancedConfidence _class)
      {
         ucOcrScore = _class.OcrScore;
         ucLexiconScore = _class.LexiconScore;
         ucTypographicScore = _class.TypographicScore;
         uiTotalScore = _class.TotalScore;
      }

      #endregion

      #region Variables

      public byte ucOcrScore;
      public byte ucLexiconScore;
      public byte ucTypographicScore;
      public uint uiTotalScore;

      #endregion
   }

   public class CIDRSDocAdvancedConfidence
   {
      #region Properties

      /// <summary>
      /// Each byte score ranges from 0 to 255; TotalScore is a separate uint and is not computed
      /// from the three scores here.
      /// </summary>
      public byte OcrScore { get; set; }
      public byte LexiconScore { get; set; }
      public byte TypographicScore { get; set; }
      public uint TotalScore { get; set; }

      #endregion

      #region Constructors

      public CIDRSDocAdvancedConfidence()
      { }

      #endregion

      #region Destructor

      ~CIDRSDocAdvancedConfidence()
      { }

      #endregion

      #region Marshalling functions

      internal CIDRSDocAdvancedConfidence(IDRS_DOC_ADVANCED_CONFIDENCE _struct)
      {
         Update(_struct);
      }

      internal void Update(IDRS_DOC_ADVANCED_CONFIDENCE _struct)
      {
         OcrScore = _struct.ucOcrScore;
         LexiconScore = _struct.ucLexiconScore;
         TypographicScore = _struct.ucTypographicScore;
         TotalScore = _struct.uiTotalScore;
      }

      internal IDRS_DOC_ADVANCED_CONFIDENCE ToStruct()
      {
         var result = new IDRS_DOC_ADVANCED_CONFIDENCE
         {
            ucOcrScore = OcrScore,
            ucLexiconScore = LexiconScore,
            ucTypographicScore = TypographicScore,
            uiTotalScore = TotalScore
         };
         return result;
      }

      #endregion
   }
}
