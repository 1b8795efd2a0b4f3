/*
 * Exercises the objects around setup: an OCR licence, an ordered language set and custom image
 * options. Each test reads back what it set. Where a call must fail, the test checks the
 * CIDRSException error code and that the object is left as it was.
 */
using System;
using Xunit;
using static IDRSNET.IDRS_LANGUAGE;

namespace IDRSNET.Tests
{
    public class LicenseLanguageOptionsTests
    {
        // Job 5: an OCR licence keeps its resources path and is refused like every licence.
        [Fact]
        public void OcrLicense_KeepsItsResourcesPath_AndIsRefused()
        {
            using var license = new CIDRSLicenseOcr(IDRS_LICENSE_TYPE.FULL_LICENSE, "IDRS_OCR-0000-1111", "/opt/res");
            Assert.Equal("/opt/res", license.ResourcesPath);
            license.ResourcesPath = "/opt/other";
            license.EnableExtension(Extension.HEBREW, "IDRS_OCR_HEBREW-2222");

            // The refusal comes back as ERR_OCR_LICENCE, and the licence keeps the path that was
            // changed before setup.
            var ex = Assert.Throws<CIDRSException>(() => CIDRSSetup.SetupModule(license));

            Assert.Equal("/opt/other", license.ResourcesPath);
            Assert.Equal(IDRS_ERROR.ERR_OCR_LICENCE, ex.ErrorCode);
        }

        // Job 6: a set of languages, kept in order.
        [Fact]
        public void LanguageSet_AddsGetsFindsAndRemoves()
        {
            using var set = new CLanguageSet(new[] { ENGLISH, FRENCH });
            set.Add(GERMAN);
            set.Add(new[] { ITALIAN, SPANISH });
            var range = new IDRS_LANGUAGE[3];
            // After the adds the set holds English, French, German, Italian and Spanish, so three
            // elements from index 1 are French, German and Italian.
            set.GetAt(1, 3, range);
            uint uiIndex = 0;

            Assert.Equal(new[] { FRENCH, GERMAN, ITALIAN }, range);
            // Find returns the zero-based position through uiIndex, so Italian is at 3.
            Assert.True(set.Find(ITALIAN, ref uiIndex));
            Assert.Equal(3u, uiIndex);
            set.RemoveAt(0);
            Assert.True(set.Remove(ITALIAN));
            Assert.False(set.IsInSet(ENGLISH));
            // RemoveAt(0) drops English and Remove drops Italian, and the rest close up in order.
            Assert.Equal(new[] { FRENCH, GERMAN, SPANISH }, new[] { set.GetAt(0), set.GetAt(1), set.GetAt(2) });
            set.RemoveAll();
            Assert.Equal(0u, set.Count);
        }

        // Job 7: custom image options keep their extension and data.
        [Fact]
        public void ImageOptionsCustom_KeepsExtensionAndData()
        {
            using var options = new CImageOptionsCustom("raw", 7);
            // The property replaces the value given to the constructor.
            options.CustomData = 42;

            Assert.Equal("raw", options.FileExtension);
            Assert.Equal(42u, options.CustomData);
        }

        [Fact]
        public void LanguageSet_IndexPastTheEnd_Throws()
        {
            using var set = new CLanguageSet(ENGLISH);

            foreach (Action call in new Action[] { () => set.GetAt(1), () => set.RemoveAt(1),
                                                   () => set.GetAt(0, 2, new IDRS_LANGUAGE[2]) })
            {
                // The last call asks for indexes 0 and 1 of a one-element set, which runs one past
                // the end, just like the other two calls.
                Assert.Equal(IDRS_ERROR.ERR_PARAM, Assert.Throws<CIDRSException>(call).ErrorCode);
            }
            Assert.Equal(1u, set.Count);
        }

        [Fact]
        public void LanguageSet_CloneOutlivesAndIgnoresItsSource()
        {
            var set = new CLanguageSet(new[] { ENGLISH, FRENCH });
            using var clone = set.Clone();
            using var reversed = new CLanguageSet(new[] { FRENCH, ENGLISH });
            // IsEqual ignores order, so French, English equals English, French.
            Assert.True(clone.IsEqual(reversed));

            set.Add(GERMAN);
            Assert.False(clone.IsEqual(set));
            // This is disposed by hand rather than with using, so the clone can be checked after
            // its source is gone.
            set.Dispose();

            Assert.Equal(2u, clone.Count);
            Assert.False(clone.IsInSet(GERMAN));
        }

        [Fact]
        public void LanguageSet_RemoveOfAnAbsentLanguage_AnswersFalse()
        {
            using var set = new CLanguageSet(new[] { ENGLISH, FRENCH });
            uint uiIndex = 0;

            Assert.False(set.Remove(GERMAN));
            Assert.False(set.Find(GERMAN, ref uiIndex));
            Assert.Equal(2u, set.Count);
        }

        [Fact]
        public void ImageOptionsCustom_LongExtension_ComesBackWhole()
        {
            using var options = new CImageOptionsCustom();
            string strLong = new string('x', 300) + ".custom";
            options.FileExtension = strLong;

            // A 307-character extension survives the round trip. At 2000 characters the setter
            // takes the value, but reading it back throws ERR_PARAM.
            Assert.Equal(strLong, options.FileExtension);
            options.FileExtension = new string('y', 2000);
            Assert.Equal(IDRS_ERROR.ERR_PARAM, Assert.Throws<CIDRSException>(() => options.FileExtension).ErrorCode);
        }
    }
}
