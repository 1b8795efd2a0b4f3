/*
 * Runs the sample setup helpers against scripted console input and checks what they print and
 * which modules end up ready. ConsoleSession feeds each test its input lines and collects the
 * output text as Out and Error. Each setup that reads licenses.txt gets it written to the working
 * directory first. The tests cover setup's failure messages, success when there is no module key,
 * the environment check and the prompt helpers.
 */
using System.IO;
using iDRSSetupLibNet;
using Xunit;

namespace IDRSNET.Tests
{
    public class SetupTests
    {
        private const string OcrKey = "IDRS_OCR-0000-1111";

        // Job 1, through SampleUtils: an OCR key is refused by the licence check.
        [Fact]
        public void SetupIDRS_RefusesTheOcrKeyAfterTheResourcePathPrompt()
        {
            string strResources = Directory.CreateTempSubdirectory("res").FullName;
            File.WriteAllText(Path.Combine(strResources, "eng.ilex"), "");
            // The first folder doesn't exist and is reported. "r" and the real folder follow, and
            // the real folder becomes CIDRSSetup.ResourcesPath.
            using var session = new ConsoleSession("/no/such/folder\nr\n" + strResources + "\n");
            File.WriteAllLines("licenses.txt", new[] { OcrKey, "IDRS_OCR_HEBREW-2222", "some unknown line" });

            // All three lines are counted, including the unknown one. The OCR key fails with
            // ERR_OCR_LICENCE, so setup returns -1 and the OCR module is not ready.
            Assert.Equal(-1, SampleUtils.SetupIDRS());

            Assert.Contains("Number of licenses to parse in the license.txt file: 3", session.Out);
            Assert.Contains("does not exist", session.Out);
            Assert.Equal(strResources, CIDRSSetup.ResourcesPath);
            Assert.Contains("Code: " + (uint)IDRS_ERROR.ERR_OCR_LICENCE, session.Out);
            Assert.Contains("ERROR - Setting up IDRS_MODULE_OCR failed. Please check your software keys for the OCR module.", session.Out);
            Assert.Contains("SetupIDRS was not succesful!", session.Out);
            Assert.False(CIDRSSetup.IsModuleReady(Module.IDRS_MODULE_OCR));
        }

        [Fact]
        public void SetupIDRS_WithoutLicenseFile_Fails()
        {
            using var session = new ConsoleSession();

            Assert.False(new SampleSetup().SetupIDRS());

            Assert.Contains("Unable to find/open licenses.txt file.", session.Out);
            Assert.DoesNotContain("Loading", session.Out);
        }

        [Fact]
        public void SetupIDRS_BarcodeKey_IsRefusedWithTheBarcodeHint()
        {
            using var session = new ConsoleSession();
            File.WriteAllLines("licenses.txt", new[] { "IDRS_BARCODE-3333", "IDRS_QRCODE-4444" });

            Assert.False(new SampleSetup().SetupIDRS());

            Assert.Contains("Loading IDRS_MODULE_BARCODE", session.Out);
            Assert.Contains("Please check your software keys for the BARCODE module.", session.Out);
        }

        [Fact]
        public void SetupIDRS_WithNoModuleKey_SetsNothingUpAndSucceeds()
        {
            using var session = new ConsoleSession();
            // Extension keys and unknown lines load no module, and with nothing to load, setup
            // still reports success.
            File.WriteAllLines("licenses.txt", new[] { "IDRS_OCR_HEBREW-2222", "IDRS_OCR_BANKF-1", "unknown" });

            Assert.True(new SampleSetup().SetupIDRS());

            Assert.DoesNotContain("Loading", session.Out);
            Assert.Contains("iDRS licenses loaded succesfully.", session.Out);
        }

        // Job 2: no module is ready behind the licence check, and each one is named.
        [Fact]
        public void IsIDRSEnvironmentReady_NamesEachModuleThatIsNotReady()
        {
            using var session = new ConsoleSession();

            // With no module required the environment counts as ready. Requiring all five fails,
            // and each missing module is named on the error output.
            Assert.True(SampleUtils.IsIDRSEnvironmentReady(false, false, false, false, false));
            Assert.False(SampleUtils.IsIDRSEnvironmentReady(true, true, true, true, true));
            SampleUtils.UnloadIDRS();

            foreach (string strModule in new[] { "OCR", "BARCODE", "DOCUMENT_OUTPUT", "PREPRO", "IMAGE_FILE" })
            {
                Assert.Contains("requires the " + strModule + " module", session.Error);
            }
        }

        // Job 3: an exception that the engine raised, with its hint.
        [Fact]
        public void ReportException_PrintsTheEngineErrorAndItsHint()
        {
            using var session = new ConsoleSession();
            // A null licence is refused with ERR_PARAM, and the exception carries the source file
            // and line where the error was raised.
            var ex = Assert.Throws<CIDRSException>(() => CIDRSSetup.SetupModule(null));

            SampleUtils.ReportException(ex);

            Assert.Equal(IDRS_ERROR.ERR_PARAM, ex.ErrorCode);
            Assert.Contains("Source:" + ex.SourceFile, session.Error);
            Assert.EndsWith(".c", ex.SourceFile);
            Assert.True(ex.SourceLine > 0);
            Assert.Contains("Code:ERR_PARAM", session.Error);
            Assert.Contains("The set of parameters provided is not supported.", session.Error);
        }

        // Job 4: each prompt skips the answers that it can't take.
        [Fact]
        public void ConsolePrompts_SkipWrongAnswers()
        {
            // Each wrong answer is skipped: "yes" at the y/n prompt, 300 for a byte, 9 outside 1
            // to 5, −1 for an unsigned value and "x" for an integer. " Y " is accepted despite its
            // spaces.
            using var session = new ConsoleSession("yes\n Y \n300\n7\n9\n3\n-1\n4\nx\n-12\n");

            SampleUtils.StartConsoleMenu("Demo");
            Assert.True(SampleUtils.GetAnswerAsBoolean("Go on?"));
            Assert.Equal(7, SampleUtils.GetAnswerAsByte("A byte"));
            Assert.Equal(3, SampleUtils.GetAnswerAsInteger("From 1 to 5", 1, 5));
            Assert.Equal(4u, SampleUtils.GetAnswerAsUInteger("Unsigned"));
            Assert.Equal(-12, SampleUtils.GetAnswerAsInteger("Any"));

            // The banner frames the title in a row of asterisks as wide as "* Demo *". Removing
            // carriage returns lets the check hold with either line ending.
            Assert.StartsWith("********\n* Demo *\n********\nGo on? (y/n):", session.Out.Replace("\r", ""));
        }
    }
}
