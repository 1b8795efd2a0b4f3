/*
 * Copies license information between the public CIDRSSetupLicenseInformation class and the
 * IDRS_SETUP_LICENSE_INFORMATION struct. Fields are copied one to one, except the two policy
 * flags, which are bool in the class and int in the struct. Converting to the struct writes 1 or
 * 0, and Update treats any nonzero int as true. The struct constructor and ToStruct build the same
 * struct from a class instance.
 */
namespace IDRSNET
{
   /// <summary>
   /// There is no StructLayout attribute, so C# applies sequential layout and the field order below
   /// is the order Marshal would lay out.
   /// </summary>
   struct IDRS_SETUP_LICENSE_INFORMATION
   {
      public IDRS_LICENSE_TYPE      ltLicenseType;
      /// <summary>
      /// An int rather than a bool: it holds 1 for true and 0 for false when filled from the class.
      /// </summary>
      public int                       bHasVolumePolicy;
      public uint                      uiTotalVolume;
      public uint                      uiConsumedVolume;
      public int                       bRefillPolicy;

      /// <summary>
      /// Copied unchanged in both directions; no date conversion happens in this file.
      /// </summary>
      public ulong             tCurrentRefillDate;

      /// <summary>
      /// The three refill period parts are separate fields and are copied independently. Nothing
      /// here combines them.
      /// </summary>
      public uint                      uiRefillPeriodDays;
      public uint                      uiRefillPeriodMonths;
      public uint                      uiRefillPeriodYears;

      public IDRS_SETUP_LICENSE_INFORMATION(CIDRSSetupLicenseInformation _class) {
         ltLicenseType = _class.LicenseType;
         bHasVolumePolicy = _class.HasVolumePolicy ? 1 : 0;
         uiTotalVolume = _class.TotalVolume;
         uiConsumedVolume = _class.ConsumedVolume;
         bRefillPolicy = _class.RefillPolicy ? 1 : 0;
         tCurrentRefillDate = _class.CurrentRefillDate;
         uiRefillPeriodDays = _class.RefillPeriodDays;
         uiRefillPeriodMonths = _class.RefillPeriodMonths;
         uiRefillPeriodYears = _class.RefillPeriodYears;
      }
   }

   public class CIDRSSetupLicenseInformation
   {
      public CIDRSSetupLicenseInformation()
      {
      }

      ~CIDRSSetupLicenseInformation()
      {
      }

      internal CIDRSSetupLicenseInformation(IDRS_SETUP_LICENSE_INFORMATION _struct) { Update(_struct); }

      internal void Update(IDRS_SETUP_LICENSE_INFORMATION _struct) {
         LicenseType = _struct.ltLicenseType;
         // Any nonzero value maps to true. A value of 2 becomes true here and 1 after ToStruct, so
         // the exact int is not preserved on a round trip.
         HasVolumePolicy = _struct.bHasVolumePolicy == 0 ? false : true;
         TotalVolume = _struct.uiTotalVolume;
         ConsumedVolume = _struct.uiConsumedVolume;
         RefillPolicy = _struct.bRefillPolicy == 0 ? false : true;
         CurrentRefillDate = _struct.tCurrentRefillDate;
         RefillPeriodDays = _struct.uiRefillPeriodDays;
         RefillPeriodMonths = _struct.uiRefillPeriodMonths;
         RefillPeriodYears = _struct.uiRefillPeriodYears;
      }

      /// <summary>
      /// Builds the struct from the current properties, using the same 1 or 0 flag mapping as the
      /// struct constructor.
      /// </summary>
      internal IDRS_SETUP_LICENSE_INFORMATION ToStruct() {
         var _struct = new IDRS_SETUP_LICENSE_INFORMATION {             ltLicenseType = LicenseType,
            bHasVolumePolicy = HasVolumePolicy ? 1 : 0,
            uiTotalVolume = TotalVolume,
            uiConsumedVolume = ConsumedVolume,
            bRefillPolicy = RefillPolicy ? 1 : 0,
            tCurrentRefillDate = CurrentRefillDate,
            uiRefillPeriodDays = RefillPeriodDays,
            uiRefillPeriodMonths = RefillPeriodMonths,
            uiRefillPeriodYears = RefillPeriodYears
         }
         ;

         return _struct;
      }

      /// <summary>
      /// Plain auto-properties. Nothing here checks that ConsumedVolume stays within TotalVolume.
      /// </summary>
      public IDRS_LICENSE_TYPE LicenseType { get; set; }

      public bool HasVolumePolicy { get; set; }

      public uint TotalVolume { get; set; }

      public uint ConsumedVolume { get; set; }

      public bool RefillPolicy { get; set; }

      public ulong CurrentRefillDate { get; set; }

      public uint RefillPeriodDays { get; set; }

      public uint RefillPeriodMonths { get; set; }

      public uint RefillPeriodYears { get; set; }
   }
}
