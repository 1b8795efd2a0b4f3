/*
 * Reads licenses.txt from the working directory and sorts each line, by substring match, into a
 * license key for a base module or a key for an extension of one. SampleSetup.SetupIDRS then
 * builds one CIDRSLicense per module found, enables that module's extensions on it, and registers
 * it with CIDRSSetup.SetupModule. For OCR it first settles CIDRSSetup.ResourcesPath, asking on the
 * console if the lexicon cannot be found. SampleUtils wraps that setup for callers and adds module
 * readiness checks, error reporting and console prompts that repeat until the input is valid.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Reflection;
using IDRSNET;
using LicenseType = IDRSNET.IDRS_LICENSE_TYPE;
using Module = IDRSNET.Module;

namespace iDRSSetupLibNet
{
    /// <summary>
    /// Drives setup in three steps that must run in order: check that the file exists, parse it
    /// into two dictionaries, then build and register the licenses.
    /// </summary>
    public class SampleSetup
    {
        private const int iPreproExtensionCount = 1;
        private const int iBarcodeExtensionCount = 2;
        private const int iOcrExtensionCount = 5;
        private const int iDocumentOutputExtensionCount = 1;
        private const int iImageFileExtensionCount = 1;
        private const int iLicenseMaxSize = 2048;
        private const int iMaxPathLength = 260;

        /// <summary>
        /// One license object per module, assigned only when the file holds that module's key; the
        /// private EnableExtension helper reaches them after setup.
        /// </summary>
        private CIDRSLicense m_objLicenseOcr;
        private CIDRSLicense m_objLicenseBarcode;
        private CIDRSLicense m_objLicensePrepro;
        private CIDRSLicense m_objLicenseDocumentOutput;
        private CIDRSLicense m_objLicenseImageFile;

        private bool m_bLoadOcr;
        private bool m_bLoadBCode;
        private bool m_bLoadPrepro;
        private bool m_bLoadDocumentOutput;
        private bool m_bLoadDocumentOutputLite;
        private bool m_bLoadImageFile;

        private LicenseType m_ltLicenseType;

        /// <summary>
        /// Returns true only when all three steps succeed; the &amp;&amp; chain stops at the first
        /// failure, so parsing is skipped when the file is missing and no module is set up when
        /// parsing fails.
        /// </summary>
        public bool SetupIDRS()
        {
            Dictionary<Module, string> dicModuleLicense;
            Dictionary<Extension, string> dicExtensionLicense;

            // Keyed by enum, so each module and each extension carries at most one license string
            // from ParseLicenseFile into SetupModules.
            dicModuleLicense = new Dictionary<Module, string>();
            dicExtensionLicense = new Dictionary<Extension, string>();

            ShowIntroMessage();

            if (IsTheLicenseFileAvailable() && ParseLicenseFile(ref dicModuleLicense, ref dicExtensionLicense)
                && SetupModules(ref dicModuleLicense, ref dicExtensionLicense))
            {
                System.Console.WriteLine("iDRS licenses loaded succesfully.\n");
                return true;
            }
            else
            {
                System.Console.WriteLine("SetupIDRS was not succesful!\n");
                return false;
            }
        }

        private bool IsTheLicenseFileAvailable()
        {
            // The relative name resolves against the current working directory, not the
            // executable's folder; File.Exists also returns false when the path cannot be checked,
            // which takes the same failure branch.
            if (File.Exists("licenses.txt"))
            {
                System.Console.WriteLine("licenses.txt file located.");
                return true;
            }
            else
            {
                System.Console.WriteLine("Unable to find/open licenses.txt file.\n");
                return false;
            }
        }

        /// <summary>
        /// Every if below ends in continue, so the first matching branch claims a line, and branch
        /// order matters: specific keys are tested before the shorter keys they contain, since
        /// Contains("IDRS_OCR") is also true for "IDRS_OCR_HEBREW". Lines that match nothing, blank
        /// ones included, are passed over.
        /// </summary>
        private bool ParseLicenseFile(ref Dictionary<Module, string> xModuleLicenses, ref Dictionary<Extension, string> xExtensionLicenses)
        {
            List<string> lLicensesToPars;

            lLicensesToPars = new List<string>();

            int iLicenseCount;
            iLicenseCount = 0;
            // All lines are read before classifying so their number can be printed first.
            foreach (var line in File.ReadLines(@"licenses.txt"))
            {
                lLicensesToPars.Add(line);
            }
            System.Console.WriteLine("Number of licenses to parse in the license.txt file: " + lLicensesToPars.Count.ToString() + "\n");
            foreach (var line in lLicensesToPars)
            {
                // Each key matches a trial name, a full name or a dotted form; ".OcrHebrew." does
                // not contain ".Ocr.", so the dotted forms stay apart from the generic OCR branch
                // further down.
                if ((line.Contains("IDRS_TRIAL_OCR_HEBREW")) || (line.Contains("IDRS_OCR_HEBREW")) || line.Contains(@".OcrHebrew."))
                {
                    // This Add, like the other unguarded ones, means the file may hold only one
                    // line for this key; a second one throws ArgumentException out of this method.
                    xExtensionLicenses.Add(Extension.HEBREW, line);
                    continue;
                }

                if ((line.Contains("IDRS_TRIAL_OCR_ICR")) || (line.Contains("IDRS_OCR_ICR")) || line.Contains(@".OcrHandwritten."))
                {
                    xExtensionLicenses.Add(Extension.HANDPRINTED, line);
                    continue;
                }

                if ((line.Contains("IDRS_TRIAL_OCR_ARABIC")) || (line.Contains("IDRS_OCR_ARABIC")) || (line.Contains(@".OcrArabic.")))
                {
                    xExtensionLicenses.Add(Extension.ARABIC_OPTICAL, line);
                    continue;
                }

                if ((line.Contains("IDRS_TRIAL_OCR_ASIAN2")) || (line.Contains("IDRS_OCR_ASIAN2")))
                {
                    // Guarded Add: the first line that maps to ASIAN_OPTICAL wins, and later ones
                    // are dropped without error.
                    if (!xExtensionLicenses.ContainsKey(Extension.ASIAN_OPTICAL))
                    {
                        xExtensionLicenses.Add(Extension.ASIAN_OPTICAL, line);
                    }
                    continue;
                }

                // ASIAN3 is tested before the generic "IDRS_OCR_ASIAN" skip branch, which would
                // also match it.
                if ((line.Contains("IDRS_TRIAL_OCR_ASIAN3")) || (line.Contains("IDRS_OCR_ASIAN3")))
                {
                    if (!xExtensionLicenses.ContainsKey(Extension.ASIAN2016_HIGH_ACCURACY))
                    {
                        xExtensionLicenses.Add(Extension.ASIAN2016_HIGH_ACCURACY, line);
                    }
                    continue;
                }

                // ASIAN_EXTRA shares the ASIAN_OPTICAL slot with ASIAN2, so whichever of the two
                // comes first in the file is kept.
                if ((line.Contains("IDRS_TRIAL_OCR_ASIAN_EXTRA")) || (line.Contains("IDRS_OCR_ASIAN_EXTRA")) || (line.Contains(@".OcrAsianExtra.")))
                {
                    if (!xExtensionLicenses.ContainsKey(Extension.ASIAN_OPTICAL))
                    {
                        xExtensionLicenses.Add(Extension.ASIAN_OPTICAL, line);
                    }
                    continue;
                }

                // Shares the ASIAN2016_HIGH_ACCURACY slot with ASIAN3, again first line wins.
                if ((line.Contains("IDRS_TRIAL_OCR_JAPANESE_ADVANCED")) || (line.Contains("IDRS_OCR_JAPANESE_ADVANCED")) || (line.Contains(@".OcrJapaneseAdvanced.")))
                {
                    if (!xExtensionLicenses.ContainsKey(Extension.ASIAN2016_HIGH_ACCURACY))
                    {
                        xExtensionLicenses.Add(Extension.ASIAN2016_HIGH_ACCURACY, line);
                    }
                    continue;
                }

                if ((line.Contains("IDRS_TRIAL_MOBILE_CAPTURE")) || (line.Contains("IDRS_MOBILE_CAPTURE")) || line.Contains(@".PreproCameraImage."))
                {
                    xExtensionLicenses.Add(Extension.MOBILE_CAPTURE, line);
                    continue;
                }

                // Must come before the generic document output branch, which
                // "IDRS_DOCUMENT_OUTPUT_IHQC" would also match.
                if ((line.Contains("IDRS_TRIAL_DOCUMENT_OUTPUT_IHQC")) || (line.Contains("IDRS_DOCUMENT_OUTPUT_IHQC")) || line.Contains(@".DocumentOutputHyperCompression."))
                {
                    xExtensionLicenses.Add(Extension.DOC_OUTPUT_IHQC, line);
                    continue;
                }

                if ((line.Contains("IDRS_TRIAL_PDF417")) || (line.Contains("IDRS_PDF417")) ||
                    (line.Contains("IDRS_TRIAL_QRCODE")) || (line.Contains("IDRS_QRCODE")) ||
                    (line.Contains("IDRS_TRIAL_DATAMATRIX")) || (line.Contains("IDRS_DATAMATRIX")) ||
                    (line.Contains("IDRS_TRIAL_BARCODE_2D")) || (line.Contains("IDRS_BARCODE_2D")) || line.Contains(@".Barcode2D."))
                {
                    // PDF417, QR code, DataMatrix and generic 2D keys all fold into one BARCODE_2D
                    // extension; only the first such line is used.
                    if (!xExtensionLicenses.ContainsKey(Extension.BARCODE_2D))
                    {
                        xExtensionLicenses.Add(Extension.BARCODE_2D, line);
                    }
                    continue;
                }

                if ((line.Contains("IDRS_TRIAL_ENGINE_EVO_I")) || (line.Contains("IDRS_ENGINE_EVO_I")) ||                
                    (line.Contains("IDRS_TRIAL_BARCODE_EVOI")) || (line.Contains("IDRS_BARCODE_EVOI")) || (line.Contains(@".BarcodeAdvanced.")) )
                {
                    // Placed before the generic barcode branch because "IDRS_BARCODE_EVOI"
                    // contains "IDRS_BARCODE" and would otherwise be taken as the barcode module
                    // license.
                    if (!xExtensionLicenses.ContainsKey(Extension.EVO_I))
                    {
                        xExtensionLicenses.Add(Extension.EVO_I, line);
                    }
                    continue;
                }

                if ((line.Contains("IDRS_TRIAL_IMAGE_FILE_PDF")) || (line.Contains("IDRS_IMAGE_FILE_PDF")) ||
                    (line.Contains("IDRS_TRIAL_IMAGEFORMATS_PDF")) || (line.Contains("IDRS_IMAGEFORMATS_PDF")) || (line.Contains(@".ImageFormatsPdfInput.")))
                {
                    // Placed before the image file branches, since "IDRS_IMAGE_FILE_PDF" contains
                    // "IDRS_IMAGE_FILE".
                    if (!xExtensionLicenses.ContainsKey(Extension.PDF_INPUT))
                    {
                        xExtensionLicenses.Add(Extension.PDF_INPUT, line);
                    }
                    continue;
                }

                // iDRSSetupLibNet is not using these new features
                if ((line.Contains("IDRS_TRIAL_OCR_ASIAN")) || (line.Contains("IDRS_OCR_ASIAN")) ||
                    (line.Contains("IDRS_TRIAL_OCR_BANKF")) || (line.Contains("IDRS_OCR_BANKF")) ||
                    (line.Contains("IDRS_TRIAL_DOCUMENT_OUTPUT_JPEG2000")) || (line.Contains("IDRS_DOCUMENT_OUTPUT_JPEG2000")) ||
                    (line.Contains("IDRS_TRIAL_IMAGE_FILE_JBIG2")) || (line.Contains("IDRS_IMAGE_FILE_JBIG2")) ||
                    (line.Contains("IDRS_TRIAL_IMAGE_FILE_JPEG2000")) || (line.Contains("IDRS_IMAGE_FILE_JPEG2000")))

                {
                    // These lines are consumed here so the generic module branches below never see
                    // them; for example "IDRS_OCR_BANKF" contains "IDRS_OCR" and would otherwise
                    // be stored as the OCR module key.
                    iLicenseCount++;
                    continue;
                }

                // We add the licenses here for their respective modules (ocr/prepro, etc..)
                if ((line.Contains("IDRS_TRIAL_OCR")) || (line.Contains("IDRS_OCR")) || (line.Contains(@".Ocr.")))
                {
                    // Unguarded Add: a second OCR module line throws ArgumentException.
                    xModuleLicenses.Add(Module.IDRS_MODULE_OCR, line);
                    continue;
                }

                if ((line.Contains("IDRS_TRIAL_PREPRO")) || (line.Contains("IDRS_PREPRO")) || (line.Contains(@".Prepro.")))
                {
                    // The prepro extension for camera images was already split off above, so only
                    // the module key lands here.
                    xModuleLicenses.Add(Module.IDRS_MODULE_PREPRO, line);
                    continue;
                }

                if ((line.Contains("IDRS_TRIAL_DOCUMENT_OUTPUT")) || (line.Contains("IDRS_DOCUMENT_OUTPUT")) || (line.Contains(@".DocumentOutput.")))
                {
                    xModuleLicenses.Add(Module.IDRS_MODULE_DOCUMENT_OUTPUT, line);
                    continue;
                }
                // Both the BCODE spelling here and the BARCODE spelling below feed
                // IDRS_MODULE_BARCODE, so a file holding one line of each throws on the second
                // Add.
                if ((line.Contains("IDRS_TRIAL_BCODE")) || (line.Contains("IDRS_BCODE")))
                {
                    xModuleLicenses.Add(Module.IDRS_MODULE_BARCODE, line);
                    continue;
                }
                if ((line.Contains("IDRS_TRIAL_IMAGE_FILE")) || (line.Contains("IDRS_IMAGE_FILE")))
                {
                    // IMAGE_FILE and IMAGEFORMATS spellings share IDRS_MODULE_IMAGEFORMATS in the
                    // same way, so only one of them may appear.
                    xModuleLicenses.Add(Module.IDRS_MODULE_IMAGEFORMATS, line);
                    continue;
                }
                if ((line.Contains("IDRS_TRIAL_BARCODE")) || (line.Contains("IDRS_BARCODE")) || (line.Contains(@".Barcode.")))
                {
                    xModuleLicenses.Add(Module.IDRS_MODULE_BARCODE, line);
                    continue;
                }
                if ((line.Contains("IDRS_TRIAL_IMAGEFORMATS")) || (line.Contains("IDRS_IMAGEFORMATS")) || (line.Contains(@".ImageFormats.")))
                {
                    xModuleLicenses.Add(Module.IDRS_MODULE_IMAGEFORMATS, line);
                    continue;
                }

                // Count licenses that are not handled
                iLicenseCount++;
            }

            // Prefer the high accuracy Asian OCR over the optical Asian OCR
            if (xExtensionLicenses.ContainsKey(Extension.ASIAN_OPTICAL) && xExtensionLicenses.ContainsKey(Extension.ASIAN2016_HIGH_ACCURACY)) {
                // Example: a file with both an ASIAN2 line and an ASIAN3 line ends with only
                // ASIAN2016_HIGH_ACCURACY, so SetupModules enables just that Asian extension.
                xExtensionLicenses.Remove(Extension.ASIAN_OPTICAL);
            }

            System.Console.WriteLine("Licenses have been checked.\n");
            // Returns true in every case that does not throw; a file that yields no module keys
            // still passes, and SetupModules then registers nothing.
            return true;
        }

        /// <summary>
        /// Modules are handled in a fixed order: OCR, barcode, prepro, document output, image
        /// formats. For each present module the license is built, its extensions are enabled, and
        /// only then is it passed to SetupModule.
        /// </summary>
        private bool SetupModules(ref Dictionary<Module, string> xModuleLicenses, ref Dictionary<Extension, string> xExtensionLicenses)
        {
            string strModules;

            // Holds the name of the module in progress so the catch block can say which one
            // failed.
            strModules = "";
            try
            {
                if (xModuleLicenses.ContainsKey(Module.IDRS_MODULE_OCR))
                {
                    strModules = "IDRS_MODULE_OCR";
                    System.Console.WriteLine("Loading " + strModules);
                    // Every module license here is built with FULL_LICENSE, whether the key line
                    // was a trial or a full one.
                    m_objLicenseOcr = new CIDRSLicense(Module.IDRS_MODULE_OCR, LicenseType.FULL_LICENSE, xModuleLicenses[Module.IDRS_MODULE_OCR]);

                    // Extensions
                    if (xExtensionLicenses.ContainsKey(Extension.HEBREW))
                    {
                        // Each extension is enabled only when its key was parsed, and only while
                        // the owning module's license exists; an extension key whose module key is
                        // absent is never used.
                        m_objLicenseOcr.EnableExtension(Extension.HEBREW, xExtensionLicenses[Extension.HEBREW]);

                    }
                    if (xExtensionLicenses.ContainsKey(Extension.HANDPRINTED))
                    {
                        m_objLicenseOcr.EnableExtension(Extension.HANDPRINTED, xExtensionLicenses[Extension.HANDPRINTED]);
                    }
                    if (xExtensionLicenses.ContainsKey(Extension.ARABIC_OPTICAL))
                    {
                        m_objLicenseOcr.EnableExtension(Extension.ARABIC_OPTICAL, xExtensionLicenses[Extension.ARABIC_OPTICAL]);

                    }
                    if (xExtensionLicenses.ContainsKey(Extension.ASIAN_OPTICAL))
                    {
                        m_objLicenseOcr.EnableExtension(Extension.ASIAN_OPTICAL, xExtensionLicenses[Extension.ASIAN_OPTICAL]);

                    }
                    if (xExtensionLicenses.ContainsKey(Extension.ASIAN2016_HIGH_ACCURACY))
                    {
                        m_objLicenseOcr.EnableExtension(Extension.ASIAN2016_HIGH_ACCURACY, xExtensionLicenses[Extension.ASIAN2016_HIGH_ACCURACY]);
                    }

                    // On macOS the resource path is set to an empty string, and the lexicon lookup
                    // and prompt are skipped.
                    if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
                    {
                        System.Console.WriteLine("We're on macOS!");
                        CIDRSSetup.ResourcesPath = "";
                    } else {
                        // Looks one level above the executable's folder: an assembly in /app/bin
                        // gives /app/resources; eng.ilex there is taken as proof that the folder
                        // is right.
                        string strResourcePath = Path.Combine(Directory.GetParent(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)).ToString(), "resources");
                        if(File.Exists(Path.Combine(strResourcePath, "eng.ilex")))
                        {
                            CIDRSSetup.ResourcesPath = strResourcePath;
                            System.Console.WriteLine("Resource Path located");
                        } else {
                            
                        string strAnswer = "";
                        
                        // Repeats until the answer is "c", which is set either by the user or
                        // directly when the lexicon is found.
                        while (strAnswer != "c")
                        {

                            System.Console.WriteLine("Please enter the path to the OCR resource directory (the directory containing the .ilex files)");
                            System.Console.WriteLine("(Just enter '#' for C:\\Program Files\\BRAROZO SA\\iDRS\\resources)");
                            strAnswer = System.Console.ReadLine().Trim();
                            System.Console.WriteLine("");

                            // '#' picks a fixed default install folder; any other text, an empty
                            // line included, becomes the resource path as typed, and it is stored
                            // before it is checked.
                            CIDRSSetup.ResourcesPath =  (strAnswer != "#" ? strAnswer
                                       : Path.Combine("C:\\Program Files\\BRAROZO SA\\iDRS\\resources"));
                            // strAnswer is reused to hold the lexicon path, so the loop test above
                            // cannot see a typed "c" until the follow-up prompt.
                            strAnswer = Path.Combine(CIDRSSetup.ResourcesPath, "eng.ilex");
                            if (!System.IO.File.Exists(strAnswer))
                            {
                                System.Console.WriteLine("\tWARNING - The english lexicon file " + strAnswer + " does not exist.");
                                System.Console.WriteLine("Maybe you made a mistake when typing the path to the OCR resource directory.");
                                System.Console.WriteLine("Double check the path to the OCR resource directory.");
                                System.Console.WriteLine("Do you want to continue anyway or do you want to re-enter the path to the OCR resource directory (c/r)?");
                                // Only "c" accepts the unverified path and leaves the loop; "r" or
                                // any other answer asks for the path again.
                                strAnswer = System.Console.ReadLine().Trim().ToLower();
                                System.Console.WriteLine("");
                            }
                            else
                            {
                                strAnswer = "c";
                            }
                            }
                        }
                    }
                    // Runs after ResourcesPath has been set on every path through the branch
                    // above.
                    CIDRSSetup.SetupModule(m_objLicenseOcr);
                }
                if (xModuleLicenses.ContainsKey(Module.IDRS_MODULE_BARCODE))
                {
                    strModules = "IDRS_MODULE_BARCODE";
                    System.Console.WriteLine("Loading " + strModules);
                    // Barcode extensions are enabled only inside this block, so 2D and EVO_I keys
                    // are ignored without a barcode module key.
                    m_objLicenseBarcode = new CIDRSLicense(Module.IDRS_MODULE_BARCODE, LicenseType.FULL_LICENSE, xModuleLicenses[Module.IDRS_MODULE_BARCODE]);

                    if (xExtensionLicenses.ContainsKey(Extension.BARCODE_2D))
                    {
                        m_objLicenseBarcode.EnableExtension(Extension.BARCODE_2D, xExtensionLicenses[Extension.BARCODE_2D]);
                    }
                    if (xExtensionLicenses.ContainsKey(Extension.EVO_I))
                    {
                        m_objLicenseBarcode.EnableExtension(Extension.EVO_I, xExtensionLicenses[Extension.EVO_I]);
                    }
                    // A CIDRSException from here on leaves OCR, if present, already registered
                    // before the catch runs.
                    CIDRSSetup.SetupModule(m_objLicenseBarcode);
                }
                if (xModuleLicenses.ContainsKey(Module.IDRS_MODULE_PREPRO))
                {
                    strModules = "IDRS_MODULE_PREPRO";
                    System.Console.WriteLine("Loading " + strModules);
                    m_objLicensePrepro = new CIDRSLicense(Module.IDRS_MODULE_PREPRO, LicenseType.FULL_LICENSE, xModuleLicenses[Module.IDRS_MODULE_PREPRO]);

                    if (xExtensionLicenses.ContainsKey(Extension.MOBILE_CAPTURE))
                    {
                        m_objLicensePrepro.EnableExtension(Extension.MOBILE_CAPTURE, xExtensionLicenses[Extension.MOBILE_CAPTURE]);
                    }
                    // The camera image extension rides on the prepro license only.
                    CIDRSSetup.SetupModule(m_objLicensePrepro);
                }
                if (xModuleLicenses.ContainsKey(Module.IDRS_MODULE_DOCUMENT_OUTPUT))
                {
                    strModules = "IDRS_MODULE_DOCUMENT_OUTPUT";
                    System.Console.WriteLine("Loading " + strModules);
                    m_objLicenseDocumentOutput = new CIDRSLicense(Module.IDRS_MODULE_DOCUMENT_OUTPUT, LicenseType.FULL_LICENSE, xModuleLicenses[Module.IDRS_MODULE_DOCUMENT_OUTPUT]);

                    if (xExtensionLicenses.ContainsKey(Extension.DOC_OUTPUT_IHQC))
                    {
                        m_objLicenseDocumentOutput.EnableExtension(Extension.DOC_OUTPUT_IHQC, xExtensionLicenses[Extension.DOC_OUTPUT_IHQC]);
                    }
                    CIDRSSetup.SetupModule(m_objLicenseDocumentOutput);
                }
                if (xModuleLicenses.ContainsKey(Module.IDRS_MODULE_IMAGEFORMATS))
                {
                    strModules = "IDRS_MODULE_IMAGEFORMATS";
                    System.Console.WriteLine("Loading " + strModules);
                    m_objLicenseImageFile = new CIDRSLicense(Module.IDRS_MODULE_IMAGEFORMATS, LicenseType.FULL_LICENSE, xModuleLicenses[Module.IDRS_MODULE_IMAGEFORMATS]);

                    // PDF input is enabled only alongside an image formats module key.
                    if (xExtensionLicenses.ContainsKey(Extension.PDF_INPUT))
                    {
                        m_objLicenseImageFile.EnableExtension(Extension.PDF_INPUT, xExtensionLicenses[Extension.PDF_INPUT]);
                    }
                    CIDRSSetup.SetupModule(m_objLicenseImageFile);
                }
                return true;
            }
            catch (CIDRSException Ex)
            {
                // Only CIDRSException is caught; other exceptions propagate to the caller of
                // SetupIDRS.
                string strErrorCode;

                System.Console.WriteLine("An error occured during iDRS setup.");
                System.Console.WriteLine("Source: " + Ex.SourceFile);
                System.Console.WriteLine("Line: " + Ex.SourceLine.ToString());
                // The error code is printed as its unsigned numeric value, whereas ReportException
                // prints the enum name.
                System.Console.WriteLine("Code: " + ((uint)Ex.ErrorCode).ToString());
                if (Ex.ErrorCode == IDRS_ERROR.TEMPORARY_LICENSE_EXPIRED)
                    strErrorCode = " Temporary license expired.";
                else if (Ex.ErrorCode == IDRS_ERROR.ERR_OCR_LICENCE)
                    strErrorCode = " Please check your software keys for the OCR module.";
                else if (Ex.ErrorCode == IDRS_ERROR.ERR_BCODE_LICENCE)
                    strErrorCode = " Please check your software keys for the BARCODE module.";
                else if (Ex.ErrorCode == IDRS_ERROR.ERR_PREPRO_LICENCE)
                    strErrorCode = " Please check your software keys for the PRE-PROCESSING module.";
                else if (Ex.ErrorCode == IDRS_ERROR.ERR_DOCUMENT_OUTPUT_LICENCE)
                    strErrorCode = " Please check your software keys for the DOCUMENT_OUTPUT module.";
                else if (Ex.ErrorCode == IDRS_ERROR.ERR_IMG_FILE_LICENCE)
                    strErrorCode = " Please check your software keys for the IMAGE_FILE module.";
                else
                    strErrorCode = " Please check your settings and your license type.";

                System.Console.WriteLine("ERROR - Setting up " + strModules + " failed." + strErrorCode);
                System.Console.WriteLine("Press any key to continue ...");
                // Console.Read returns one character, and on a line-buffered console it waits for
                // Enter.
                System.Console.Read();
                // Unload runs after any failure, including when modules earlier in the fixed order
                // had already been set up in this call.
                CIDRSSetup.Unload();
                return false;
            }

        }

        /// <summary>
        /// Static so SampleUtils can print the banner without creating a SampleSetup.
        /// </summary>
        public static void ShowIntroMessage()
        {
            System.Console.WriteLine();
            System.Console.WriteLine("Setup iDRS16 SDK environment\n");
            System.Console.WriteLine("The CSampleSetup class is an example how to setup the iDRS16 SDK.");
            System.Console.WriteLine(@"The full source code is available in the SampleSetup.cs file located in folder  samples\dotnet\Common.");
            System.Console.WriteLine();
        }

        private void ShowSetupMessage(string strConfigFile)
        {
            System.Console.WriteLine("iDRS is composed of many different modules, modular to your project requirements.");
            System.Console.WriteLine("During this step of the sample application, you will be asked all the information needed to setup the iDRS:");
            System.Console.WriteLine("- your license type");
            System.Console.WriteLine("- the modules and the extensions you want to load");
            System.Console.WriteLine("- the corresponding software keys");
            System.Console.WriteLine();

            System.Console.WriteLine("At the end of the application, if SetupIDRS succeeds, the application will propose you to save the settings to the " + strConfigFile + " file.");
            System.Console.WriteLine("So the next time you run a sample you won't have to re-enter these information.");
            System.Console.WriteLine();
        }

        /// <summary>
        /// Picks the stored license of the given module and enables the extension on it; when that
        /// license was never created, or the module is not one of the five cases, license stays
        /// null and the call does nothing.
        /// </summary>
        private void EnableExtension(Module module, Extension extension, string strLicense)
        {
            CIDRSLicense license;
            license = null;
            switch (module)
            {
                case Module.IDRS_MODULE_BARCODE:
                    license = m_objLicenseBarcode;
                    break;
                case Module.IDRS_MODULE_DOCUMENT_OUTPUT:
                    license = m_objLicenseDocumentOutput;
                    break;
                case Module.IDRS_MODULE_IMAGEFORMATS:
                    license = m_objLicenseImageFile;
                    break;
                case Module.IDRS_MODULE_OCR:
                    license = m_objLicenseOcr;
                    break;
                case Module.IDRS_MODULE_PREPRO:
                    license = m_objLicensePrepro;
                    break;
            }
            license?.EnableExtension(extension, strLicense);
        }


    }
    /// <summary>
    /// Static entry points for samples; SetupIDRS here must run before other iDRS objects are
    /// created, and UnloadIDRS releases the setup.
    /// </summary>
    public class SampleUtils
    {

        // The iDRS must be set up before any other iDRS object can be created.
        public static int SetupIDRS()
        {
            SampleSetup objSetup = new SampleSetup();
            // Turns the boolean into a process-style code: 0 on success, -1 on failure.
            if(objSetup.SetupIDRS())
                return 0;
            else
                return -1;
        }

        // The SampleSetup class will output an introduction message.
        public static void ShowSetupIntroMessage()
        {
            SampleSetup.ShowIntroMessage();
        }

        /// <summary>
        /// Checks only the modules whose flag is true; a caller passing all false gets true without
        /// any query.
        /// </summary>
        public static bool IsIDRSEnvironmentReady(bool bCheckOcr, bool bCheckBarcode, bool bCheckDocumentOutput, bool bCheckPrepro, bool bCheckImageFile)
        {
            bool bResult;

            try
            {
                bResult = true;
                // There is no early return, so every requested module that is not ready gets its
                // own error line before false is returned.
                if (bCheckOcr && !IDRSNET.CIDRSSetup.IsModuleReady(IDRSNET.Module.IDRS_MODULE_OCR))
                {
                    System.Console.Error.WriteLine("ERROR - This sample requires the OCR module to work.");
                    bResult = false;
                }
                if (bCheckBarcode && !IDRSNET.CIDRSSetup.IsModuleReady(IDRSNET.Module.IDRS_MODULE_BARCODE))
                {
                    System.Console.Error.WriteLine("ERROR - This sample requires the BARCODE module to work.");
                    bResult = false;
                }
                if (bCheckDocumentOutput && !IDRSNET.CIDRSSetup.IsModuleReady(IDRSNET.Module.IDRS_MODULE_DOCUMENT_OUTPUT))
                {
                    System.Console.Error.WriteLine("ERROR - This sample requires the DOCUMENT_OUTPUT module to work.");
                    bResult = false;
                }
                if (bCheckPrepro && !IDRSNET.CIDRSSetup.IsModuleReady(IDRSNET.Module.IDRS_MODULE_PREPRO))
                {
                    System.Console.Error.WriteLine("ERROR - This sample requires the PREPRO module to work.");
                    bResult = false;
                }
                if (bCheckImageFile && !IDRSNET.CIDRSSetup.IsModuleReady(IDRSNET.Module.IDRS_MODULE_IMAGEFORMATS))
                {
                    System.Console.Error.WriteLine("ERROR - This sample requires the IMAGE_FILE module to work.");
                    bResult = false;
                }
            }
            catch (IDRSNET.CIDRSException ex)
            {
                bResult = false;
                // A CIDRSException thrown by a readiness query counts as not ready and is printed
                // with its hint.
                ReportException(ex);
            }
            return bResult;
        }

        public static void UnloadIDRS()
        {
            IDRSNET.CIDRSSetup.Unload();	
        }

        /// <summary>
        /// Prints the source location and code to standard error, followed by a hint for seven
        /// known codes; any other code gets no hint line.
        /// </summary>
        public static void ReportException(IDRSNET.CIDRSException argException)
        {
            System.Console.Error.WriteLine("An error occured in the iDRS.");
            System.Console.Error.WriteLine("Source:" + argException.SourceFile);
            System.Console.Error.WriteLine("Line:" + argException.SourceLine);
            // String concatenation of the enum prints its name, not the number.
            System.Console.Error.WriteLine("Code:" + argException.ErrorCode);
            IDRSNET.IDRS_ERROR error = argException.ErrorCode;
            switch (error)
            {
                case IDRS_ERROR.ERR_PARAM:
                    System.Console.Error.WriteLine("The set of parameters provided is not supported. Please check the parameters.");
                    break;
                case IDRS_ERROR.ERR_READ_FILE:
                    System.Console.Error.WriteLine("Unable to load the specified file. Please check its path.");
                    break;
                case IDRS_ERROR.ERR_IMG_FILE_NOT_READY:
                    System.Console.Error.WriteLine("The Image File module is not ready. Image File module is necessary to load/save JPEG files");
                    break;
                case IDRS_ERROR.ERR_ASIAN_LOCKED:
                    System.Console.Error.WriteLine("No Asian OCR add-on is ready.");
                    break;
                case IDRS_ERROR.ERR_HEBREW_LOCKED:
                    System.Console.Error.WriteLine("The Hebrew OCR add-on is not ready.");
                    break;
                case IDRS_ERROR.ERR_HANDPRINTED_LOCKED:
                    System.Console.Error.WriteLine("The Hand Write module is not ready.");
                    break;
                case IDRS_ERROR.ERR_ARABIC_LOCKED:
                    System.Console.Error.WriteLine("The Arabic OCR add-on is not ready.");
                    break;                    
            }
            System.Console.Error.WriteLine();
        }
        

        /// <summary>
        /// The separator is four characters wider than the title, to cover the "* " and " *" around
        /// it. For example, the title "Demo" (4 characters) gives a row of 8 asterisks, and an empty
        /// title gives "****".
        /// </summary>
        public static void StartConsoleMenu(string strTitle)
        {
            string strSep;

            strSep = "".PadRight(strTitle.Length + 4, '*');
            System.Console.WriteLine(strSep);
            System.Console.WriteLine("* " + strTitle + " *");
            System.Console.WriteLine(strSep);
        }

        /// <summary>
        /// The prompt is printed once; invalid answers are read again silently until one is valid.
        /// </summary>
        public static bool GetAnswerAsBoolean(string strQuestionText)
        {
            string strAnswer;
            strAnswer = "";

            System.Console.WriteLine(strQuestionText+" (y/n):");

            while (true)
            {
                // Trimming and lowercasing make " Y " count as "y"; anything else, "yes" included,
                // is rejected.
                strAnswer = System.Console.ReadLine().Trim().ToLower();
                if ((strAnswer.Equals("y") || strAnswer.Equals("n"))) break;
            }
            System.Console.WriteLine("");

            return strAnswer.Equals("y");
        }

        public static byte GetAnswerAsByte(string strQuestionText)
        {
            byte iResult;

            System.Console.WriteLine(strQuestionText);
            // The cast cannot overflow because the int overload only returns values within 0..255;
            // for example "300" is rejected and read again.
            iResult = (byte)SampleUtils.ReadValueFromConsole(byte.MinValue, byte.MaxValue);
            System.Console.WriteLine();

            return iResult;
        }

        public static int GetAnswerAsInteger(string strQuestionText)
        {

            int iResult;

            System.Console.WriteLine(strQuestionText);
            // Bounds span all of int, so any text int.TryParse accepts is returned, while
            // "3000000000" fails to parse and is read again.
            iResult = SampleUtils.ReadValueFromConsole(int.MinValue, int.MaxValue);
            System.Console.WriteLine("");

            return iResult;
        }

        public static int GetAnswerAsInteger(string strQuestionText, int iMinValue, int iMaxValue)
        {
            int iResult;

            System.Console.WriteLine(strQuestionText);
            iResult = SampleUtils.ReadValueFromConsole(iMinValue, iMaxValue);
            System.Console.WriteLine("");

            return iResult;
        }

        public static uint GetAnswerAsUInteger(string strQuestionText)
        {
            uint uiResult;

            System.Console.WriteLine(strQuestionText);
            // Uses the uint overload, so "-1" fails to parse instead of wrapping round.
            uiResult = SampleUtils.ReadValueFromConsole(0u, uint.MaxValue);
            System.Console.WriteLine("");

            return uiResult;
        }

        /// <summary>
        /// Bounds are inclusive; with min 1 and max 5, "7" and "abc" are read again and "3" returns
        /// 3. If min is greater than max no value is ever accepted.
        /// </summary>
        public static int ReadValueFromConsole(int iMinValue, int iMaxValue)
        {
            bool bValueRead;
            int iValue;
            string strValue;

            bValueRead = false;
            iValue = -1;
            while (!bValueRead)
            {
                strValue = System.Console.ReadLine();
                // int.TryParse with its default style allows surrounding whitespace and a leading
                // sign, so " -2 " parses as -2.
                if (int.TryParse(strValue, out iValue))
                    if ((iValue >= iMinValue) && iValue <= iMaxValue)
                        bValueRead = true;
            }
            return iValue;
        }

        /// <summary>
        /// Same loop as the int overload, but uint.TryParse rejects any negative input outright.
        /// </summary>
        public static uint ReadValueFromConsole(uint uiMinValue, uint uiMaxValue)
        {
            bool bValueRead;
            uint uiValue;
            string strValue;

            bValueRead = false;
            uiValue = 0;
            while (!bValueRead)
            {
                strValue = System.Console.ReadLine();
                if (uint.TryParse(strValue, out uiValue))
                    if ((uiValue >= uiMinValue) && uiValue <= uiMaxValue)
                        bValueRead = true;
            }
            return uiValue;
        }
    }
}
