/*
 * Managed copy of a native language candidate that pairs a language value with a one-byte
 * confidence level. The alias above lets the property be typed as Language, meaning IDRS_LANGUAGE.
 */
using Language = IDRSNET.IDRS_LANGUAGE;
namespace IDRSNET
{
	public class CIDRSLanguageCandidate
	{
		public CIDRSLanguageCandidate()
		{

		}

		~CIDRSLanguageCandidate()
		{

		}

		internal CIDRSLanguageCandidate(IDRS_LANGUAGE_CANDIDATE _struct)
		{
			this.Update(_struct);
		}

		internal void Update(IDRS_LANGUAGE_CANDIDATE _struct)
		{
			this.LanguageId = _struct.evLanguageId;
			this.ConfidenceLevel = _struct.ucConfidenceLevel;
		}

		internal IDRS_LANGUAGE_CANDIDATE ToStruct()
		{
			return new IDRS_LANGUAGE_CANDIDATE { evLanguageId = this.LanguageId, ucConfidenceLevel = this.ConfidenceLevel };
		}

		public Language LanguageId
		{
			get;
			set;
		}
		/// <summary>
		/// Stored as a byte, so the confidence level ranges from 0 to 255.
		/// </summary>
		public byte ConfidenceLevel
		{
			get;
			set;
		}
	}
}
