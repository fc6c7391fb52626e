/*
 * Links stored settings to the WPF settings panel and turns them into a formatted ruleset string.
 * WpfSettingsControl pairs one control, or a plain string or bool value, with a settings key: Read
 * and ReadToString take values from a Ruleset, Write and WriteStringValue store values into it,
 * and WriteToString renders the control's current state as text. Ruleset.GetRuleset reads stored
 * settings, derives codes and "is default" flags from them, and feeds 101 values into the
 * Resources.Convert format. The derived-value helpers set flag fields that are read later in the
 * same argument array, so each helper must run before its flag is read. The ruleset also holds one
 * settings panel in rulesetGUI, swaps in a dialog's panel while ShowRuleset runs, and forwards
 * host notifications from OnSet to whichever panel is current.
 */
using DCAppleLib;
using System;
using System.Windows;
using System.Windows.Controls;
using TDCOLib;
using Image_Convert.Rul.Properties;


namespace Image_Convert.Rul
{
    /// <summary>
    /// Pairs one settings key with a UI element or a bare value and copies between the two in
    /// either direction. The branch is picked by the element's runtime type, tested in a fixed
    /// order, and only the first matching branch runs.
    /// </summary>
    internal class WpfSettingsControl
    {
        /// <summary>
        /// Either a WPF control (TextBox, CheckBox, RadioButton, Slider, ComboBox) or a boxed
        /// string or bool. For the string and bool cases Read replaces this field with the stored
        /// value, so the object carries the value itself.
        /// </summary>
        private object TheControl;

        private string KeyName;

        /// <summary>
        /// Optional extra behaviour: a boxed true makes CheckBox and RadioButton values inverted
        /// between control and store, and an int[] maps non-editable ComboBox indexes to stored
        /// codes (index i stores codes[i]). Any other value is ignored.
        /// </summary>
        private object Alt;

        internal WpfSettingsControl(object oControl, string strKeyName, object oAlt = null)
        {
            TheControl = oControl;
            KeyName = strKeyName;
            Alt = oAlt;
        }

        /// <summary>
        /// Loads the stored value for KeyName into the element. Does nothing if the element, key or
        /// ruleset is null.
        /// </summary>
        internal void Read(Ruleset RS)
        {
            if (TheControl != null && KeyName != null && RS != null)
            {
                if (TheControl is TextBox)
                {
                    ((TextBox)TheControl).Text = RS.AppString(KeyName);
                    return;
                }
                if (TheControl is string)
                {
                    // A bare string or bool has no control to update, so the field itself is
                    // replaced by the stored value; a later Write then stores this value
                    // unchanged.
                    TheControl = RS.AppString(KeyName);
                    return;
                }
                if (TheControl is bool)
                {
                    TheControl = RS.AppBool(KeyName);
                    return;
                }
                if (TheControl is CheckBox)
                {
                    // With Alt set to true the stored flag is inverted: stored false checks the
                    // box.
                    bool value = ((Alt != null && Alt is bool && (bool)Alt) ? (!RS.AppBool(KeyName)) : RS.AppBool(KeyName));
                    ((CheckBox)TheControl).IsChecked = value;
                    return;
                }
                if (TheControl is RadioButton)
                {
                    bool value = ((Alt != null && Alt is bool && (bool)Alt) ? (!RS.AppBool(KeyName)) : RS.AppBool(KeyName));
                    ((RadioButton)TheControl).IsChecked = value;
                    return;
                }
                // The stored value is read as an int, so any fraction in the stored value does not
                // reach the slider.
                if (TheControl is Slider)
                {
                    int value = RS.AppInt(KeyName);
                    ((Slider)TheControl).Value = value;
                    return;
                }
                if (TheControl is ComboBox)
                {
                    ComboBox cmb = TheControl as ComboBox;
                    // An editable combo stores its text plus its item history in one string; see
                    // CmbFromString.
                    if (cmb.IsEditable)
                    {
                        CmbFromString(cmb, RS.AppString(KeyName));
                        return;
                    }
                    // A non-editable combo stores either its selected index or, with a code table
                    // in Alt, a code that is converted back to an index here.
                    int num = RS.AppInt(KeyName);
                    if (Alt != null && Alt is int[])
                    {
                        int[] codes = (int[])Alt;
                        // Finds the code's position in the table. Example: codes {0, 5, 7} and
                        // stored 7 give index 2. If the code is not in the table, num is left as
                        // the stored value and used directly as the index.
                        for (int i = 0; i < codes.Length; i++)
                        {
                            if (codes[i] == num)
                            {
                                num = i;
                                break;
                            }
                        }
                    }
                    // A negative value leaves the current selection unchanged.
                    if (-1 < num)
                    {
                        cmb.SelectedIndex = num;
                    }
                }


            }
        }

        /// <summary>
        /// Stores the element's current state under KeyName, the reverse of Read. Does nothing if
        /// the element, key or ruleset is null.
        /// </summary>
        internal void Write(Ruleset RS)
        {
            if (TheControl != null && KeyName != null && RS != null)
            {
                if (TheControl is TextBox)
                {
                    RS.AppData(KeyName, ((TextBox)TheControl).Text);
                    return;
                }
                if (TheControl is string)
                {
                    // For a bare string or bool the boxed value itself is stored; its type decides
                    // what the ruleset keeps.
                    RS.AppData(KeyName, TheControl);
                    return;
                }
                if (TheControl is bool)
                {
                    RS.AppData(KeyName, TheControl);
                    return;
                }
                if (TheControl is CheckBox)
                {
                    CheckBox checkBox = (CheckBox)TheControl;
                    // Inversion applies only when Alt is a boxed true; an indeterminate (null)
                    // IsChecked is stored as null either way.
                    RS.AppData(KeyName, (Alt != null && Alt is bool && (bool)Alt) ? (checkBox.IsChecked.HasValue ? new bool?(!checkBox.IsChecked.Value) : ((bool?)null)) : checkBox.IsChecked);
                    return;
                }
                if (TheControl is RadioButton)
                {
                    RadioButton radioButton = (RadioButton)TheControl;
                    RS.AppData(KeyName, (Alt != null && Alt is bool && (bool)Alt) ? (radioButton.IsChecked.HasValue ? new bool?(!radioButton.IsChecked.Value) : ((bool?)null)) : radioButton.IsChecked);
                    return;
                }
                if (TheControl is Slider)
                {
                    Slider slider = (Slider)TheControl;
                    // Stores the slider's double Value as it is, without rounding.
                    RS.AppData(KeyName, slider.Value);
                    return;
                }
                if (TheControl is ComboBox)
                {
                    ComboBox cmb = TheControl as ComboBox;
                    if (cmb.IsEditable)
                    {
                        RS.AppData(KeyName, CmbToString(cmb));
                        return;
                    }
                    // SelectedIndex is -1 when nothing is selected; without a code table that -1
                    // is what gets stored.
                    int num = cmb.SelectedIndex;
                    if (Alt != null && Alt is int[])
                    {
                        int[] codes = (int[])Alt;
                        // Maps the index to its code. Example: codes {0, 5, 7} and index 1 store
                        // 5; index -1 or any index past the table's end stores 0.
                        num = ((0 <= num && num < codes.Length) ? codes[num] : 0);
                    }
                    RS.AppData(KeyName, num);
                }



            }
        }

        /// <summary>
        /// Stores a value given as text, parsed into the type this element's key normally holds.
        /// Unlike Write it reads nothing from the control itself.
        /// </summary>
        internal void WriteStringValue(Ruleset RS, string strValue)
        {
            if (TheControl != null && KeyName != null && RS != null)
            {
                if (TheControl is TextBox)
                {
                    RS.AppData(KeyName, strValue);
                    return;
                }
                if (TheControl is string)
                {
                    RS.AppData(KeyName, strValue);
                    return;
                }
                if (TheControl is bool)
                {
                    bool value = false;
                    // bool.TryParse accepts "True" or "false" in any letter case; anything else,
                    // including null, stores false.
                    if (!bool.TryParse(strValue, out value))
                    {
                        value = false;
                    }
                    RS.AppData(KeyName, value);
                    return;
                }
                if (TheControl is CheckBox)
                {
                    bool value = false;
                    if (!bool.TryParse(strValue, out value))
                    {
                        value = false;
                    }
                    RS.AppData(KeyName, value);
                    return;
                }
                if (TheControl is RadioButton)
                {
                    bool value = false;
                    if (!bool.TryParse(strValue, out value))
                    {
                        value = false;
                    }
                    RS.AppData(KeyName, value);
                    return;
                }
                if (TheControl is Slider)
                {
                    // Text that is not a whole number, such as "12.5" or "", stores -1.
                    int value = -1;
                    if (!int.TryParse(strValue, out value))
                    {
                        value = -1;
                    }
                    RS.AppData(KeyName, value);
                    return;
                }
                if (TheControl is ComboBox)
                {
                    ComboBox cmb = TheControl as ComboBox;
                    // An editable combo's string is stored as given, so the caller must supply the
                    // combined text-and-history format from CmbToString if that format is wanted.
                    if (cmb.IsEditable)
                    {
                        RS.AppData(KeyName, strValue);
                        return;
                    }
                    int value = -1;
                    if (!int.TryParse(strValue, out value))
                    {
                        value = -1;
                    }
                    RS.AppData(KeyName, value);
                }



            }
        }

        /// <summary>
        /// Returns the stored value for KeyName as text, shaped the way each element type stores
        /// it. Returns "" if the element, key or ruleset is null.
        /// </summary>
        internal string ReadToString(Ruleset RS)
        {
            string text = "";
            if (TheControl != null && KeyName != null && RS != null)
            {
                if (TheControl is TextBox)
                {
                    text = RS.AppString(KeyName);
                }
                else if (TheControl is string)
                {
                    text = RS.AppString(KeyName);
                }
                else if (TheControl is bool)
                {
                    bool value = RS.AppBool(KeyName);
                    // bool.ToString yields "True" or "False"; no Alt inversion is applied here,
                    // unlike Read.
                    text = value.ToString();
                }
                else if (TheControl is CheckBox)
                {
                    bool value = RS.AppBool(KeyName);
                    text = value.ToString();
                }
                else if (TheControl is RadioButton)
                {
                    bool value = RS.AppBool(KeyName);
                    text = value.ToString();
                }
                else if (TheControl is Slider)
                {
                    // Slider values are returned as the stored string, with no int conversion.
                    text = RS.AppString(KeyName);
                }
                else if (TheControl is ComboBox)
                {
                    // A non-editable combo's stored index or code is read as an int and formatted;
                    // an editable combo returns the whole combined string.
                    text = ((!((ComboBox)TheControl).IsEditable) ? RS.AppInt(KeyName).ToString() : RS.AppString(KeyName));
                }



            }
            return text;
        }

        /// <summary>
        /// Renders the element's current on-screen state as text, applying the same Alt inversion
        /// and code mapping as Write. Only TheControl is checked for null, and the result does not
        /// depend on the ruleset.
        /// </summary>
        internal string WriteToString(Ruleset RS)
        {
            string result = "";
            if (TheControl != null)
            {
                if (TheControl is TextBox)
                {
                    result = ((TextBox)TheControl).Text;
                }
                else if (TheControl is string)
                {
                    result = (string)TheControl;
                }
                else if (TheControl is bool)
                {
                    result = TheControl.ToString();
                }
                else if (TheControl is CheckBox)
                {
                    CheckBox checkBox = (CheckBox)TheControl;
                    bool? value = (Alt != null && Alt is bool && (bool)Alt) ? (checkBox.IsChecked.HasValue ? new bool?(!checkBox.IsChecked.Value) : ((bool?)null)) : checkBox.IsChecked;
                    // When IsChecked is null, Nullable<bool>.ToString gives "", so an
                    // indeterminate box produces an empty string.
                    result = value.ToString();
                }
                else if (TheControl is RadioButton)
                {
                    RadioButton radioButton = (RadioButton)TheControl;
                    bool? value = (Alt != null && Alt is bool && (bool)Alt) ? (radioButton.IsChecked.HasValue ? new bool?(!radioButton.IsChecked.Value) : ((bool?)null)) : radioButton.IsChecked;
                    result = value.ToString();
                }
                else if (TheControl is Slider)
                {
                    Slider slider = (Slider)TheControl;
                    // The cast drops any fraction: a slider at 150.7 gives "150".
                    int num = (int)slider.Value;
                    result = num.ToString();
                }
                else if (TheControl is ComboBox)
                {
                    ComboBox cmb = TheControl as ComboBox;
                    if (cmb.IsEditable)
                    {
                        result = CmbToString(cmb);
                    }
                    else
                    {
                        int num = cmb.SelectedIndex;
                        if (Alt != null && Alt is int[])
                        {
                            int[] codes = (int[])Alt;
                            num = ((0 <= num && num < codes.Length) ? codes[num] : 0);
                        }
                        result = num.ToString();
                    }
                }



            }

            return result;
        }

        /// <summary>
        /// Packs the editable combo's text and up to ten list items into one string joined by
        /// Keys.CmbSplit. The current text comes first, then the list. Example: text "b" and items
        /// ["a"] insert "b" at the top and give "b" + sep + "b" + sep + "a".
        /// </summary>
        private string CmbToString(ComboBox cmb)
        {
            string text = cmb.Text;
            bool notInList = true;
            // Compares the text with each item cast to string, stopping at the first match.
            for (int i = 0; notInList && i < cmb.Items.Count; i++)
            {
                if (text == (string)cmb.Items[i])
                {
                    notInList = false;
                }
            }
            // Text not yet in the list is added to the top of the combo's own Items, so calling
            // this changes the control as well as returning a string.
            if (notInList)
            {
                cmb.Items.Insert(0, text);
            }
            // At most the first ten items are written, so the history kept in settings holds no
            // more than ten entries.
            for (int i = 0, count = Math.Min(10, cmb.Items.Count); i < count; i++)
            {
                text = text + Keys.CmbSplit + cmb.Items[i];
            }
            return text;
        }

        /// <summary>
        /// Reverse of CmbToString: the first segment becomes the combo's text and the remaining
        /// segments are added as items.
        /// </summary>
        private void CmbFromString(ComboBox cmb, string strValues)
        {
            // RemoveEmptyEntries drops empty segments, so if the saved text was empty, the first
            // list item becomes the text instead.
            string[] parts = strValues.Split(new string[1] { Keys.CmbSplit }, StringSplitOptions.RemoveEmptyEntries);
            string text = 0 < parts.Length ? parts[0] : "";
            for (int i = 1; i < parts.Length; i++)
            {
                // Items are appended to whatever the combo already holds; the existing list is not
                // cleared first.
                cmb.Items.Add(parts[i]);
            }
            cmb.Text = text;
        }

    }
}

namespace Image_Convert.Rul
{
    /// <summary>
    /// Settings ruleset for the image conversion rule. Each b…default field records whether the
    /// matching helper last produced its default value; GetRuleset reads each flag right after the
    /// helper that sets it.
    /// </summary>
    public class Ruleset : RulesetBase
    {
        /// <summary>
        /// Panel that receives host events; it is created by GetRulesetControl and replaced by a
        /// dialog's panel while ShowRuleset runs.
        /// </summary>
        private wpfRSUI rulesetGUI;

        private object UIResult;

        private bool bfiletype = true;

        private bool bdefaultdpi = true;

        private bool bThresholdValue = true;

        private bool bdefaultSplitCompression_C = true;

        private bool bdefaultSplitCompression_BW = true;

        private bool bPDFbitdepthdefault = true;

        private bool bPDFcompressiondefault = true;

        private bool bWRDcompressiondefault = true;

        private bool bOUTcompressiondefault = true;

        private bool bHTMLcompressiondefault = true;

        private bool bRTFcompressiondefault = true;

        private bool bTXTcompressiondefault = true;

        private bool bXLScompressiondefault = true;

        private bool bDeleteChild = true;

        /// <summary>
        /// Passed unchanged into the format arguments of GetRuleset.
        /// </summary>
        private string p_UnzipPassword = "@APPVAR(values/adv/UnzipPassword)";

        ~Ruleset()
        {
            rulesetGUI = null;
        }

        /// <summary>
        /// Returns the first segment of a combined combo string as written by CmbToString, or ""
        /// when there is none. Example: "x" + sep + "x" + sep + "y" returns "x".
        /// </summary>
        internal static string FirstValue(string strComboBoxValues)
        {
            string[] parts = strComboBoxValues.Split(new string[1] { Keys.CmbSplit }, StringSplitOptions.RemoveEmptyEntries);
            if (0 < parts.Length)
            {
                return parts[0];
            }
            return "";
        }

        /// <summary>
        /// Fills the Resources.Convert format with the current settings. Argument positions must
        /// match that format's placeholders exactly.
        /// </summary>
        public override string GetRuleset()
        {
            // Array elements are evaluated left to right, so each helper call such as FileTypes()
            // or PDFCompression() sets its flag field before the flag appears later in the list.
            // The initializer must hold exactly 101 elements to match the declared size, so adding
            // a value also means raising that size. Many stored flags are passed negated with "!",
            // and some appear both plain and negated.
            object[] args = new object[101]
            {
                Keys.RuleID, Resources.RulesetName, Resources.Rule_qi, Resources.RuleName, AppString("RuleOpen"), AppString("RuleClose"), Resources.lblBitmapConversion, !AppBool("bBitMap"), Resources.lblTiffSplit, !AppBool("bSplitTiff"), 
                Resources.lblZipConversion, !AppBool("bZip"), Resources.lblPDFConversion, !AppBool("bPDF"), Resources.lblWordConversion, !AppBool("bWord"), Resources.lblOutlookConversion, !AppBool("bOutlook"), Resources.lblExcelConversion, !AppBool("bExcel"), 
                Resources.lblHTMLConversion, !AppBool("bHTML"), Resources.lblRTFConversion, !AppBool("bRTF"), Resources.lblTXTConversion, !AppBool("bTXT"), !AppBool("bScanOk"), !AppBool("rbStatusDelete"), 
                PatternHierarchical(), FileTypes(), bfiletype, DefaultDPI(), bdefaultdpi, bMonoType(), AppInt("cmbMonotype"), bThresholdValue, 
                AppString("thresholdvalue"), SplitCompression_C(), SplitCompression_BW(), SplitCompressionDefault(), p_UnzipPassword, !AppBool("zipOverwrite"), AppBool("zipOverwrite"), !AppBool("chkUnzipPassword"), 
                PDFbitdepth(), bPDFbitdepthdefault, PDFCompression(), bPDFcompressiondefault, AppBool("rbpdfCon_Qual"), PDFConversionMethod(), !AppBool("chkpdfGrayscale"), AppBool("chkpdfGrayscale"), 
                AppString("pdfquality"), PDFQualityDefault(), bPDFhres(), bPDFvres(), AppString("slipdfhres"), AppString("slipdfvres"), bWRDres(), AppString("sliwrdres"), 
                WRDCompression(), bWRDcompressiondefault, !AppBool("chkoutmsg"), AppBool("chkoutmsg"), bOUTres(), AppString("slioutres"), OUTCompression(), bOUTcompressiondefault, 
                bHTMLres(), AppString("slihtmlres"), HTMLCompression(), bHTMLcompressiondefault, bRTFres(), AppString("slirtfres"), RTFCompression(), bRTFcompressiondefault, 
                bTXTfont(), AppString("edtxtfont"), AppString("slitxtsize"), bTXTsize(), bTXTres(), AppString("slitxtres"), TXTCompression(), bTXTcompressiondefault, 
                !AppBool("chkxlscolumns"), AppBool("chkxlscolumns"), !AppBool("chkxlsrows"), AppBool("chkxlsrows"), !AppBool("rbxlslandscape"), !AppBool("rbxlsportrait"), !AppBool("chkxlsblank"), AppBool("chkxlsblank"), 
                !AppBool("chkxlsgridlines"), AppBool("chkxlsgridlines"), bXLSscale(), AppString("slixlsscale"), bXLSres(), AppString("slixlsres"), XLSCompression(), bXLScompressiondefault, 
                !AppBool("rbDeleteChild")
            };
            return string.Format(Resources.Convert, args);
        }

        /// <summary>
        /// Returns true unless the sequential option is stored as set.
        /// </summary>
        private bool PatternHierarchical()
        {
            bool result = true;
            if (AppBool("bSequential"))
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Builds a comma-separated extension list from the file-type checkboxes; chkAll adds every
        /// type except TIFF. Example: JPEG and GIF checked give "jpeg,jpg,gif". If no other type is
        /// chosen, TIFF is used, giving "tiff,tif".
        /// </summary>
        private string FileTypes()
        {
            string text = "";
            bfiletype = true;
            if (AppBool("chkJPEG") || AppBool("chkAll"))
            {
                text += "jpeg,jpg,";
            }
            if (AppBool("chkBMP") || AppBool("chkAll"))
            {
                text += "bmp,";
            }
            if (AppBool("chkPNG") || AppBool("chkAll"))
            {
                text += "png,";
            }
            if (AppBool("chkGIF") || AppBool("chkAll"))
            {
                text += "gif,";
            }
            // A non-empty list means at least one non-TIFF type was chosen.
            if (0 != text.Length)
            {
                bfiletype = false;
            }
            // TIFF goes first when it is checked explicitly, or as the fallback when the list is
            // still empty.
            if (AppBool("chkTIFF") || bfiletype)
            {
                text = "tiff,tif," + text;
                bfiletype = false;
            }
            text = text.Trim();
            // Each part adds a trailing comma, so the final comma is removed here.
            if (text.EndsWith(","))
            {
                text = text.Remove(text.Length - 1);
            }
            return text;
        }

        /// <summary>
        /// Returns the DPI chosen by radio keys as text. rb96 returns "96" with the default flag
        /// set. Otherwise later keys override earlier ones, and if none is set "96" is returned
        /// with the flag cleared.
        /// </summary>
        private string DefaultDPI()
        {
            string result = "96";
            bdefaultdpi = true;
            if (AppBool("rb96"))
            {
                return result;
            }
            bdefaultdpi = false;
            if (AppBool("rb100"))
            {
                result = "100";
            }
            if (AppBool("rb150"))
            {
                result = "150";
            }
            if (AppBool("rb200"))
            {
                result = "200";
            }
            if (AppBool("rb300"))
            {
                result = "300";
            }
            return result;
        }

        /// <summary>
        /// Returns true only when the stored combo index is 0. Index 4 also clears bThresholdValue;
        /// every other index leaves that flag true.
        /// </summary>
        private bool bMonoType()
        {
            bool result = false;
            int num = AppInt("cmbMonotype");
            bThresholdValue = true;
            switch (num)
            {
                case 0:
                    result = true;
                    break;
                default:
                    result = false;
                    break;
                case 4:
                    bThresholdValue = false;
                    break;
            }
            return result;
        }

        /// <summary>
        /// Colour split compression code: rbSource_C gives "0" as the default. Otherwise
        /// rbUncompressed_C gives "1", rbLZW_C gives "5", and no matching key gives "0" with the
        /// flag cleared.
        /// </summary>
        private string SplitCompression_C()
        {
            string result = "0";
            bdefaultSplitCompression_C = true;
            if (AppBool("rbSource_C"))
            {
                return result;
            }
            bdefaultSplitCompression_C = false;
            if (AppBool("rbUncompressed_C"))
            {
                result = "1";
            }
            if (AppBool("rbLZW_C"))
            {
                result = "5";
            }
            return result;
        }

        /// <summary>
        /// Black-and-white split compression code: rbCCITT4_BW gives "4" as the default. Otherwise
        /// rbSource_BW "0", rbUncompressed_BW "1", rbRLE_BW "2", rbCCITT3_BW "3", and the last set
        /// key wins. With none set, "4" is returned but the flag is cleared.
        /// </summary>
        private string SplitCompression_BW()
        {
            string result = "4";
            bdefaultSplitCompression_BW = true;
            if (AppBool("rbCCITT4_BW"))
            {
                return result;
            }
            bdefaultSplitCompression_BW = false;
            if (AppBool("rbSource_BW"))
            {
                result = "0";
            }
            if (AppBool("rbUncompressed_BW"))
            {
                result = "1";
            }
            if (AppBool("rbRLE_BW"))
            {
                result = "2";
            }
            if (AppBool("rbCCITT3_BW"))
            {
                result = "3";
            }
            return result;
        }

        /// <summary>
        /// True only when both split helpers produced their defaults, so both must have run before
        /// this is called, as GetRuleset's argument order ensures.
        /// </summary>
        private bool SplitCompressionDefault()
        {
            return bdefaultSplitCompression_BW & bdefaultSplitCompression_C;
        }

        /// <summary>
        /// PDF bit depth: rbpdfBW gives the default "1", rbpdf256 "8", rbpdftrue "24". With no key
        /// set, "1" is returned with the flag cleared.
        /// </summary>
        private string PDFbitdepth()
        {
            string result = "1";
            bPDFbitdepthdefault = true;
            if (AppBool("rbpdfBW"))
            {
                return result;
            }
            bPDFbitdepthdefault = false;
            if (AppBool("rbpdf256"))
            {
                return "8";
            }
            if (AppBool("rbpdftrue"))
            {
                return "24";
            }
            return result;
        }

        /// <summary>
        /// PDF compression code: rbpdfC_CCITT4 gives the default "4". Otherwise the last set key
        /// among none, RLE, CCITT3, LZW, JPEG and MacRLE picks "1", "2", "3", "5", "7" or "32773".
        /// </summary>
        private string PDFCompression()
        {
            string result = "4";
            bPDFcompressiondefault = true;
            if (AppBool("rbpdfC_CCITT4"))
            {
                return result;
            }
            bPDFcompressiondefault = false;
            if (AppBool("rbpdfC_none"))
            {
                result = "1";
            }
            if (AppBool("rbpdfC_RLE"))
            {
                result = "2";
            }
            if (AppBool("rbpdfC_CCITT3"))
            {
                result = "3";
            }
            if (AppBool("rbpdfC_LZW"))
            {
                result = "5";
            }
            if (AppBool("rbpdfC_JPEG"))
            {
                result = "7";
            }
            if (AppBool("rbpdfC_MacRLE"))
            {
                result = "32773";
            }
            return result;
        }

        /// <summary>
        /// "2" for the quality option or when neither option is set; "1" only for the fast option.
        /// </summary>
        private string PDFConversionMethod()
        {
            string result = "2";
            if (AppBool("rbpdfCon_Qual"))
            {
                return result;
            }
            if (AppBool("rbpdfCon_Fast"))
            {
                result = "1";
            }
            return result;
        }

        /// <summary>
        /// True only when the stored quality value equals 100.
        /// </summary>
        private bool PDFQualityDefault()
        {
            if (100 == AppInt("pdfquality"))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// True, meaning default, when the horizontal resolution override is unchecked or its
        /// slider is at 200; false only when it is enabled with another value.
        /// </summary>
        private bool bPDFhres()
        {
            bool result = true;
            if (!AppBool("chkpdfhres"))
            {
                return result;
            }
            if (200 == AppInt("slipdfhres"))
            {
                return result;
            }
            return false;
        }

        /// <summary>
        /// Same rule as bPDFhres, applied to the vertical resolution keys.
        /// </summary>
        private bool bPDFvres()
        {
            bool result = true;
            if (!AppBool("chkpdfvres"))
            {
                return result;
            }
            if (200 == AppInt("slipdfvres"))
            {
                return result;
            }
            return false;
        }

        /// <summary>
        /// Default unless the Word resolution override is checked with a value other than 200.
        /// </summary>
        private bool bWRDres()
        {
            bool result = true;
            if (!AppBool("chkwrdres"))
            {
                return result;
            }
            if (200 == AppInt("sliwrdres"))
            {
                return result;
            }
            return false;
        }

        /// <summary>
        /// Word image compression as a name: rbwrd_CCITT4 gives the default "CCITT4"; otherwise
        /// "NONE" or "LZW", and "CCITT4" with the flag cleared if neither is set.
        /// </summary>
        private string WRDCompression()
        {
            string result = "CCITT4";
            bWRDcompressiondefault = true;
            if (AppBool("rbwrd_CCITT4"))
            {
                return result;
            }
            bWRDcompressiondefault = false;
            if (AppBool("rbwrd_none"))
            {
                result = "NONE";
            }
            if (AppBool("rbwrd_LZW"))
            {
                result = "LZW";
            }
            return result;
        }

        /// <summary>
        /// The two tests are in the opposite order from bWRDres, but the result is the same: false
        /// only when checked and not 200.
        /// </summary>
        private bool bOUTres()
        {
            bool result = true;
            if (200 == AppInt("slioutres"))
            {
                return result;
            }
            if (!AppBool("chkoutres"))
            {
                return result;
            }
            return false;
        }

        /// <summary>
        /// Same mapping as WRDCompression, using the rbout_ keys and the Outlook flag.
        /// </summary>
        private string OUTCompression()
        {
            string result = "CCITT4";
            bOUTcompressiondefault = true;
            if (AppBool("rbout_CCITT4"))
            {
                return result;
            }
            bOUTcompressiondefault = false;
            if (AppBool("rbout_none"))
            {
                result = "NONE";
            }
            if (AppBool("rbout_LZW"))
            {
                result = "LZW";
            }
            return result;
        }

        /// <summary>
        /// Default unless the HTML resolution override is checked with a value other than 200.
        /// </summary>
        private bool bHTMLres()
        {
            bool result = true;
            if (200 == AppInt("slihtmlres"))
            {
                return result;
            }
            if (!AppBool("chkhtmlres"))
            {
                return result;
            }
            return false;
        }

        /// <summary>
        /// Same mapping as WRDCompression, using the rbhtml_ keys and the HTML flag.
        /// </summary>
        private string HTMLCompression()
        {
            string result = "CCITT4";
            bHTMLcompressiondefault = true;
            if (AppBool("rbhtml_CCITT4"))
            {
                return result;
            }
            bHTMLcompressiondefault = false;
            if (AppBool("rbhtml_none"))
            {
                result = "NONE";
            }
            if (AppBool("rbhtml_LZW"))
            {
                result = "LZW";
            }
            return result;
        }

        /// <summary>
        /// Default unless the RTF resolution override is checked with a value other than 200.
        /// </summary>
        private bool bRTFres()
        {
            bool result = true;
            if (200 == AppInt("slirtfres"))
            {
                return result;
            }
            if (!AppBool("chkrtfres"))
            {
                return result;
            }
            return false;
        }

        /// <summary>
        /// Same mapping as WRDCompression, using the rbrtf_ keys and the RTF flag.
        /// </summary>
        private string RTFCompression()
        {
            string result = "CCITT4";
            bRTFcompressiondefault = true;
            if (AppBool("rbrtf_CCITT4"))
            {
                return result;
            }
            bRTFcompressiondefault = false;
            if (AppBool("rbrtf_none"))
            {
                result = "NONE";
            }
            if (AppBool("rbrtf_LZW"))
            {
                result = "LZW";
            }
            return result;
        }

        /// <summary>
        /// Default (true) when the font override is off or the font name is empty; false only for a
        /// checked override with a name.
        /// </summary>
        private bool bTXTfont()
        {
            bool result = false;
            if (!AppBool("chktxtfont"))
            {
                return true;
            }
            if (0 == AppString("edtxtfont").Length)
            {
                return true;
            }
            return result;
        }

        /// <summary>
        /// Default when the size override is off or the stored size string is exactly "10"; "10.0"
        /// would not count as default.
        /// </summary>
        private bool bTXTsize()
        {
            bool result = false;
            if (!AppBool("chktxtsize"))
            {
                return true;
            }
            if ("10" == AppString("slitxtsize"))
            {
                return true;
            }
            return result;
        }

        /// <summary>
        /// Default unless the text resolution override is checked with a value other than 200.
        /// </summary>
        private bool bTXTres()
        {
            bool result = true;
            if (200 == AppInt("slitxtres"))
            {
                return result;
            }
            if (!AppBool("chktxtres"))
            {
                return result;
            }
            return false;
        }

        /// <summary>
        /// Same mapping as WRDCompression, using the rbtxt_ keys and the text flag.
        /// </summary>
        private string TXTCompression()
        {
            string result = "CCITT4";
            bTXTcompressiondefault = true;
            if (AppBool("rbtxt_CCITT4"))
            {
                return result;
            }
            bTXTcompressiondefault = false;
            if (AppBool("rbtxt_none"))
            {
                result = "NONE";
            }
            if (AppBool("rbtxt_LZW"))
            {
                result = "LZW";
            }
            return result;
        }

        /// <summary>
        /// Default unless the Excel scale override is checked with a value other than 100.
        /// </summary>
        private bool bXLSscale()
        {
            bool result = true;
            if (100 == AppInt("slixlsscale"))
            {
                return result;
            }
            if (!AppBool("chkxlsscale"))
            {
                return result;
            }
            return false;
        }

        /// <summary>
        /// Default unless the Excel resolution override is checked with a value other than 200.
        /// </summary>
        private bool bXLSres()
        {
            bool result = true;
            if (200 == AppInt("slixlsres"))
            {
                return result;
            }
            if (!AppBool("chkxlsres"))
            {
                return result;
            }
            return false;
        }

        /// <summary>
        /// Same mapping as WRDCompression, using the rbxls_ keys and the Excel flag.
        /// </summary>
        private string XLSCompression()
        {
            string result = "CCITT4";
            bXLScompressiondefault = true;
            if (AppBool("rbxls_CCITT4"))
            {
                return result;
            }
            bXLScompressiondefault = false;
            if (AppBool("rbxls_none"))
            {
                result = "NONE";
            }
            if (AppBool("rbxls_LZW"))
            {
                result = "LZW";
            }
            return result;
        }

        /// <summary>
        /// Opens the settings dialog modally and returns 1 when it closes with a true result, or 2
        /// for false or null, such as a cancel.
        /// </summary>
        public override int ShowRuleset()
        {
            Frame frame = new Frame(this);
            // The dialog's own panel gets the events, such as Save, while it is open.
            wpfRSUI embeddedGUI = rulesetGUI;
            rulesetGUI = frame.rsui;
            bool? dialogResult = frame.ShowDialog();
            // Restores the panel that was in place before the dialog opened, so later events reach
            // it again.
            rulesetGUI = embeddedGUI;
            if (dialogResult != true)
            {
                return 2;
            }
            return 1;
        }

        /// <summary>
        /// Creates the settings panel on first call and returns that same instance on later calls.
        /// </summary>
        public override object GetRulesetControl()
        {
            if (rulesetGUI != null)
            {
                return rulesetGUI;
            }
            rulesetGUI = new wpfRSUI(this);
            return rulesetGUI;
        }

        /// <summary>
        /// Returns whatever was last placed in Result; null if nothing was set.
        /// </summary>
        public override object GetUIResult()
        {
            return Result;
        }

        internal object Result
        {
            get
            {
                return UIResult;
            }
            set
            {
                UIResult = value;
            }
        }

        /// <summary>
        /// Delegates to the current panel, so a panel must already exist from GetRulesetControl or
        /// the call throws.
        /// </summary>
        public override bool CanCloseRS()
        {
            return rulesetGUI.CanCloseRS();
        }

        /// <summary>
        /// Stores the new open-map value only when the ID names this rule; other IDs are ignored.
        /// </summary>
        public override void OnNewMapOnOpen(string strRuleID, string strNewMapOnOpen)
        {
            if (Keys.RuleID == strRuleID)
            {
                AppData("RuleOpen", strNewMapOnOpen);
            }
        }

        /// <summary>
        /// Same check as OnNewMapOnOpen, storing the close-map value.
        /// </summary>
        public override void OnNewMapOnClose(string strRuleID, string strNewMapOnClose)
        {
            if (Keys.RuleID == strRuleID)
            {
                AppData("RuleClose", strNewMapOnClose);
            }
        }

        /// <summary>
        /// Returns the stored open-map value for this rule's ID, or null for any other ID.
        /// </summary>
        public override string GetRuleMapOnOpen(string strRuleID)
        {
            if (Keys.RuleID == strRuleID)
            {
                return AppString("RuleOpen");
            }
            return null;
        }

        /// <summary>
        /// Returns the stored close-map value for this rule's ID, or null for any other ID.
        /// </summary>
        public override string GetRuleMapOnClose(string strRuleID)
        {
            if (Keys.RuleID == strRuleID)
            {
                return AppString("RuleClose");
            }
            return null;
        }

        /// <summary>
        /// Passes each named host notification to the base class first, then to the current panel.
        /// Each case acts only when a panel exists and, where a value is needed, only when it has
        /// the expected type; names with no case do nothing here.
        /// </summary>
        public override void OnSet(string strName, object oValue)
        {
            base.OnSet(strName, oValue);
            switch (strName)
            {
                case "SetupDCO":
                    if (oValue != null && oValue is IDCOSetup && rulesetGUI != null)
                    {
                        IDCOSetup setupDCO = oValue as IDCOSetup;
                        rulesetGUI.SetSetupDCO(setupDCO);
                    }
                    break;
                case "DCO":
                    if (oValue != null && oValue is IDCO && rulesetGUI != null)
                    {
                        IDCO dco = oValue as IDCO;
                        string.Format("ID: \"{0}\" type: \"{1}\" status: \"{2}\" options: \"{3}\" text: \"{4}\"", dco.ID, dco.Type, dco.Status, dco.Options, dco.Text);
                        rulesetGUI.SetDCO(dco);
                    }
                    break;
                case "CurrentSetupDCO":
                    if (oValue != null && oValue is IDCOSetupNode && rulesetGUI != null)
                    {
                        IDCOSetupNode setupNode = oValue as IDCOSetupNode;
                        string.Format("name: \"{0}\" object type: \"{1}\"", setupNode.Name, setupNode.ObjectType);
                        rulesetGUI.SetCurrentSetupDCO(setupNode);
                    }
                    break;
                case "CurrentDCO":
                    if (oValue != null && oValue is IDCO && rulesetGUI != null)
                    {
                        IDCO currentDCO = oValue as IDCO;
                        string.Format("ID: \"{0}\" type: \"{1}\" status: \"{2}\" options: \"{3}\" text: \"{4}\"", currentDCO.ID, currentDCO.Type, currentDCO.Status, currentDCO.Options, currentDCO.Text);
                        rulesetGUI.SetCurrentDCO(currentDCO);
                    }
                    break;
                // The lock and unlock notifications carry no value; only the name decides the
                // state passed on.
                case "DCOLocked":
                    if (rulesetGUI != null)
                    {
                        rulesetGUI.SetDCOLocked(bLocked: true);
                    }
                    break;
                case "DCOUnlocked":
                    if (rulesetGUI != null)
                    {
                        rulesetGUI.SetDCOLocked(bLocked: false);
                    }
                    break;
                case "Application":
                    if (oValue != null && oValue is IDCAppInfo && rulesetGUI != null)
                    {
                        IDCAppInfo appInfo = oValue as IDCAppInfo;
                        rulesetGUI.SetApplicationName(appInfo.Name);
                    }
                    break;
                case "Workflow":
                    if (oValue != null && oValue is string && rulesetGUI != null)
                    {
                        rulesetGUI.SetWorkflowName((string)oValue);
                    }
                    break;
                // No action is taken for this notification beyond the base call.
                case "RRState":
                    break;
                // Routed to whichever panel is current, which during ShowRuleset is the dialog's
                // panel.
                case "Save":
                    if (rulesetGUI != null)
                    {
                        rulesetGUI.OnSaveRS();
                    }
                    break;
                case "ShowAll":
                    if (oValue != null && oValue is bool)
                    {
                        bool bShow = (bool)oValue;
                    }
                    break;
                // On close the panel drops unsaved edits rather than saving them.
                case "Close":
                    if (rulesetGUI != null)
                    {
                        rulesetGUI.DiscardChanges();
                    }
                    break;
            }
        }

        /// <summary>
        /// No names are handled here; every request goes to the base class.
        /// </summary>
        public override object OnGet(string strName)
        {
            return base.OnGet(strName);
        }

    }
}
