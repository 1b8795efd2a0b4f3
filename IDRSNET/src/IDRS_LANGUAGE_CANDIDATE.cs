/*
 * Native-layout language candidate holding a language value, aliased to IDRS_LANGUAGE, and a
 * one-byte confidence level. It is read from a native address, zeroed when that address is zero,
 * or copied from a CIDRSLanguageCandidate.
 */
using Language = IDRSNET.IDRS_LANGUAGE;
namespace IDRSNET
{
	using System;

	internal struct IDRS_LANGUAGE_CANDIDATE
	{
		public Language evLanguageId;
		public byte ucConfidenceLevel;

		public IDRS_LANGUAGE_CANDIDATE(IntPtr ptr)
		{
			if (ptr != IntPtr.Zero)
			{
				this = (IDRS_LANGUAGE_CANDIDATE)System.Runtime.InteropServices.Marshal.PtrToStructure(ptr, typeof(IDRS_LANGUAGE_CANDIDATE));
			}
			else
			{
				this = new IDRS_LANGUAGE_CANDIDATE();
			}
		}

		public IDRS_LANGUAGE_CANDIDATE(CIDRSLanguageCandidate _class)
		{
			this.evLanguageId = _class.LanguageId;
			this.ucConfidenceLevel = _class.ConfidenceLevel;
		}
	}
}
