/*
 * Checks the Ruleset plug-in through the rule text it renders. Each test builds a fresh Ruleset,
 * stores settings with AppData the way the host restores them, parses GetRuleset's output as XML
 * and reads single attributes from it. RuleText does the store-and-parse step and Value does the
 * lookup, so most tests are a list of key/value pairs followed by the expected attribute strings.
 * Settings are passed as bools, ints, doubles or text, and the base class reads each kind through
 * its invariant-culture text. No state is shared between tests, since every check makes its own
 * Ruleset.
 */
using System.Linq;
using System.Xml.Linq;
using Image_Convert.Rul;
using Xunit;

namespace Image_Convert.Tests
{
    public class RulesetTests
    {
        /// <summary>
        /// Stores the settings as key/value pairs, the way the host restores them, and parses the
        /// rule text that GetRuleset returns.
        /// </summary>
        private static XElement RuleText(params object[] keyValues)
        {
            Ruleset ruleset = new Ruleset();
            // Arguments are read as key, value, key, value; an odd count makes keyValues[i + 1]
            // run past the end, and a non-string key fails the cast. With no arguments, nothing is
            // stored and the rule text reflects an empty settings store.
            for (int i = 0; i < keyValues.Length; i += 2)
                ruleset.AppData((string)keyValues[i], keyValues[i + 1]);
            // The returned element is the document root, so Value can search it and all of its
            // descendants.
            return XDocument.Parse(ruleset.GetRuleset()).Root;
        }

        private static string Value(XElement rule, string name)
        {
            // Single throws when the attribute is absent or appears more than once anywhere in the
            // tree, so every lookup also asserts that the name occurs exactly once.
            return rule.DescendantsAndSelf().Attributes(name).Single().Value;
        }

        [Fact]
        public void GetRulesetFillsTheTemplateFromTheStoredSettings()
        {
            // The values are passed as the text "True" rather than a bool, which AppBool reads the
            // same way through bool.TryParse.
            XElement rule = RuleText("chkJPEG", "True", "rb300", "True", "bPDF", "True");

            Assert.Equal("1", Value(rule, "RuleID"));
            Assert.Equal("Image Conversion", Value(rule, "RulesetName"));
            Assert.Equal("PDF Conversion", Value(rule, "lblPDFConversion"));
            Assert.Equal("False", Value(rule, "not_bPDF"));
            Assert.Equal("True", Value(rule, "not_bWord"));
            Assert.Equal("jpeg,jpg", Value(rule, "FileTypes"));
            Assert.Equal("300", Value(rule, "DefaultDPI"));
            Assert.Equal("False", Value(rule, "bdefaultdpi"));
            Assert.Equal("True", Value(rule, "not_rbDeleteChild"));
            // Counting every attribute in the tree pins the size of the template, so adding or
            // removing any attribute fails this test.
            Assert.Equal(101, rule.DescendantsAndSelf().Attributes().Count());
        }

        [Fact]
        public void MapOnOpenAndCloseAreKeptForRuleOneOnly()
        {
            Ruleset ruleset = new Ruleset();
            ruleset.OnNewMapOnOpen("1", "OpenMap");
            ruleset.OnNewMapOnClose("1", "CloseMap");
            ruleset.OnNewMapOnOpen("2", "Other");
            ruleset.OnNewMapOnClose("2", "Other");

            Assert.Equal("OpenMap", ruleset.GetRuleMapOnOpen("1"));
            Assert.Equal("CloseMap", ruleset.GetRuleMapOnClose("1"));
            // Only rule "1" is kept: after the maps for rule "2" are handed in, reading them back
            // gives null, and they do not replace rule 1's maps in the rule text.
            Assert.Null(ruleset.GetRuleMapOnOpen("2"));
            Assert.Null(ruleset.GetRuleMapOnClose("2"));
            XElement rule = XDocument.Parse(ruleset.GetRuleset()).Root;
            Assert.Equal("OpenMap", Value(rule, "RuleOpen"));
            Assert.Equal("CloseMap", Value(rule, "RuleClose"));
        }

        [Theory]
        [InlineData("", "tiff,tif")]
        [InlineData("chkAll", "jpeg,jpg,bmp,png,gif")]
        [InlineData("chkJPEG chkTIFF", "tiff,tif,jpeg,jpg")]
        public void FileTypesDefaultToTiffAlone(string checkedKeys, string fileTypes)
        {
            // Each checked key is paired with the bool true, so "chkJPEG chkTIFF" becomes chkJPEG,
            // true, chkTIFF, true. The empty string yields no keys because of RemoveEmptyEntries,
            // and the expected list then falls back to "tiff,tif".
            object[] settings = checkedKeys.Split(' ', System.StringSplitOptions.RemoveEmptyEntries)
                .SelectMany(key => new object[] { key, true }).ToArray();
            XElement rule = RuleText(settings);

            Assert.Equal(fileTypes, Value(rule, "FileTypes"));
            Assert.Equal("False", Value(rule, "bfiletype"));
        }

        [Fact]
        public void DpiIsDefaultOnlyWhenNinetySixIsPicked()
        {
            // DefaultDPI reads "96" in both cases, so the bdefaultdpi flag records whether rb96
            // was picked, not which value is in effect.
            XElement picked = RuleText("rb96", true);
            XElement none = RuleText();

            Assert.Equal("96", Value(picked, "DefaultDPI"));
            Assert.Equal("True", Value(picked, "bdefaultdpi"));
            Assert.Equal("96", Value(none, "DefaultDPI"));
            Assert.Equal("False", Value(none, "bdefaultdpi"));
        }

        [Theory]
        [InlineData(0, "True", "True")]
        [InlineData(2, "False", "True")]
        [InlineData(4, "False", "False")]
        public void MonotypeThresholdIsUsedOnlyForEntryFour(int monotype, string bMonoType, string bThresholdValue)
        {
            // cmbMonotype is a boxed int and thresholdvalue a double. AppInt turns 128.0 into the
            // text "128", parses it as 128.0 and casts it to 128, which is why the expected
            // threshold text has no decimal part.
            XElement rule = RuleText("cmbMonotype", monotype, "thresholdvalue", 128.0);

            Assert.Equal(bMonoType, Value(rule, "bMonoType"));
            Assert.Equal(bThresholdValue, Value(rule, "bThresholdValue"));
            Assert.Equal(monotype.ToString(), Value(rule, "cmbMonotype"));
            Assert.Equal("128", Value(rule, "thresholdvalue"));
        }

        [Theory]
        [InlineData("rbSource_C", "rbCCITT4_BW", "0", "4", "True")]
        [InlineData("rbLZW_C", "rbCCITT4_BW", "5", "4", "False")]
        [InlineData("rbUncompressed_C", "rbCCITT3_BW", "1", "3", "False")]
        [InlineData("rbSource_C", "rbRLE_BW", "0", "2", "False")]
        public void SplitCompressionsShareOneDefault(string colour, string blackWhite, string colourCode, string blackWhiteCode, string isDefault)
        {
            // Only the pair of rbSource_C with rbCCITT4_BW is expected to count as the default;
            // changing either side, as in the other three rows, sets SplitCompressionDefault to
            // False.
            XElement rule = RuleText(colour, true, blackWhite, true);

            Assert.Equal(colourCode, Value(rule, "SplitCompression_C"));
            Assert.Equal(blackWhiteCode, Value(rule, "SplitCompression_BW"));
            Assert.Equal(isDefault, Value(rule, "SplitCompressionDefault"));
        }

        [Theory]
        [InlineData("rbpdfBW", "1", "True")]
        [InlineData("rbpdf256", "8", "False")]
        [InlineData("rbpdftrue", "24", "False")]
        public void PdfBitDepth(string key, string bitDepth, string isDefault)
        {
            // Only the 1-bit choice is expected to be the default; the 8-bit and 24-bit choices
            // give False.
            XElement rule = RuleText(key, true);

            Assert.Equal(bitDepth, Value(rule, "PDFbitdepth"));
            Assert.Equal(isDefault, Value(rule, "bPDFbitdepthdefault"));
        }

        [Fact]
        public void PdfCompressionMethodAndQuality()
        {
            // Each case sets two compression keys and two method keys. The expected values follow
            // the later-listed key in the "chosen" case (rbpdfC_MacRLE giving 32773, rbpdfCon_Fast
            // giving 1), while the "defaults" case pairs CCITT4 with quality 100 and gives True
            // for both default flags.
            XElement defaults = RuleText("rbpdfC_CCITT4", true, "rbpdfCon_Qual", true, "pdfquality", 100.0);
            XElement chosen = RuleText("rbpdfC_none", true, "rbpdfC_MacRLE", true, "rbpdfCon_Fast", true, "pdfquality", 75.0);

            Assert.Equal("4", Value(defaults, "PDFCompression"));
            Assert.Equal("True", Value(defaults, "bPDFcompressiondefault"));
            Assert.Equal("2", Value(defaults, "PDFConversionMethod"));
            Assert.Equal("True", Value(defaults, "PDFQualityDefault"));
            Assert.Equal("32773", Value(chosen, "PDFCompression"));
            Assert.Equal("False", Value(chosen, "bPDFcompressiondefault"));
            Assert.Equal("1", Value(chosen, "PDFConversionMethod"));
            Assert.Equal("False", Value(chosen, "PDFQualityDefault"));
            Assert.Equal("75", Value(chosen, "pdfquality"));
        }

        [Theory]
        [InlineData("wrd", "WRD")]
        [InlineData("out", "OUT")]
        [InlineData("html", "HTML")]
        [InlineData("rtf", "RTF")]
        [InlineData("txt", "TXT")]
        [InlineData("xls", "XLS")]
        public void CompressionsDefaultToCcitt4(string key, string helper)
        {
            // When both CCITT4 and none are set, CCITT4 is expected to win. When none and LZW are
            // set, LZW is expected, so none applies only when it is the sole choice.
            XElement ccitt4 = RuleText("rb" + key + "_CCITT4", true, "rb" + key + "_none", true);
            XElement none = RuleText("rb" + key + "_none", true);
            XElement lzw = RuleText("rb" + key + "_none", true, "rb" + key + "_LZW", true);

            Assert.Equal("CCITT4", Value(ccitt4, helper + "Compression"));
            Assert.Equal("True", Value(ccitt4, "b" + helper + "compressiondefault"));
            Assert.Equal("NONE", Value(none, helper + "Compression"));
            Assert.Equal("False", Value(none, "b" + helper + "compressiondefault"));
            Assert.Equal("LZW", Value(lzw, helper + "Compression"));
        }

        [Theory]
        [InlineData("pdfhres", "bPDFhres", 200)]
        [InlineData("pdfvres", "bPDFvres", 200)]
        [InlineData("wrdres", "bWRDres", 200)]
        [InlineData("outres", "bOUTres", 200)]
        [InlineData("htmlres", "bHTMLres", 200)]
        [InlineData("rtfres", "bRTFres", 200)]
        [InlineData("txtres", "bTXTres", 200)]
        [InlineData("xlsres", "bXLSres", 200)]
        [InlineData("xlsscale", "bXLSscale", 100)]
        public void ResolutionAndScaleAreDefaultUnlessSetToAnotherValue(string key, string flag, double defaultValue)
        {
            // Setting the slider without its check key keeps the flag True, and checking it while
            // keeping the default value (200, or 100 for xlsscale) also keeps it True. Only a
            // checked key with another value, here 300, clears the flag.
            Assert.Equal("True", Value(RuleText("sli" + key, 300.0), flag));
            Assert.Equal("True", Value(RuleText("chk" + key, true, "sli" + key, defaultValue), flag));
            XElement chosen = RuleText("chk" + key, true, "sli" + key, 300.0);
            Assert.Equal("False", Value(chosen, flag));
            Assert.Equal("300", Value(chosen, "sli" + key));
        }

        [Fact]
        public void TextFontAndSizeAreDefaultUntilSet()
        {
            // Both cases set the same check keys; the second adds a font name and passes the size
            // as "10.0" instead of "10", and both flags are then expected to read False.
            XElement unset = RuleText("chktxtfont", true, "chktxtsize", true, "slitxtsize", "10");
            XElement chosen = RuleText("chktxtfont", true, "edtxtfont", "Arial", "chktxtsize", true, "slitxtsize", "10.0");

            Assert.Equal("True", Value(unset, "bTXTfont"));
            Assert.Equal("True", Value(unset, "bTXTsize"));
            Assert.Equal("False", Value(chosen, "bTXTfont"));
            Assert.Equal("Arial", Value(chosen, "edtxtfont"));
            Assert.Equal("False", Value(chosen, "bTXTsize"));
        }

        [Fact]
        public void ZipOverwriteAndPasswordComeInPairs()
        {
            XElement unset = RuleText();
            // The unset and set cases check that each not_ attribute is always the opposite of its
            // plain flag.
            XElement set = RuleText("zipOverwrite", true, "chkUnzipPassword", true);

            Assert.Equal("True", Value(unset, "not_zipOverwrite"));
            Assert.Equal("False", Value(unset, "zipOverwrite"));
            Assert.Equal("True", Value(unset, "not_chkUnzipPassword"));
            Assert.Equal("False", Value(set, "not_zipOverwrite"));
            Assert.Equal("True", Value(set, "zipOverwrite"));
            Assert.Equal("False", Value(set, "not_chkUnzipPassword"));
            // The password attribute is expected to hold this literal reference text rather than a
            // stored password value.
            Assert.Equal("@APPVAR(values/adv/UnzipPassword)", Value(set, "p_UnzipPassword"));
        }
    }
}
