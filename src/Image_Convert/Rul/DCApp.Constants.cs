/*
 * Holds compile-time constants in empty structs used only as name scopes: four consecutive integer
 * levels, one status number, and a long list of setting key strings grouped by feature under
 * comments. Because the fields are const, their values are inlined wherever they are used, and for
 * Keys only the string value matters at runtime, not the member name. Most keys have a value equal
 * to their member name; the exceptions are marked where they appear.
 */
namespace Image_Convert.Rul {
  using System;

  /// <summary>
  /// Values run 0 to 3 in the order Batch, Document, Page, Field, so comparing two levels
  /// numerically orders them by that sequence.
  /// </summary>
  internal struct Level {
    internal const Int32 Batch = 0;
    internal const Int32 Document = 1;
    internal const Int32 Page = 2;
    internal const Int32 Field = 3;
  }

  /// <summary>
  /// Holds a single status number; the struct exists only to give it a qualified name.
  /// </summary>
  internal struct Status {
    internal const Int32 ScanComplete = 49;
  }

  internal struct Keys {
    /// <summary>
    /// Unlike the other keys, this value is a digit string rather than a copy of the member name.
    /// </summary>
    internal const String RuleID = "1";
    internal const String RuleName = "RuleName";
    internal const String RuleOpen = "RuleOpen";
    internal const String RuleClose = "RuleClose";
    /// <summary>
    /// These two keys and the next two use a short value that differs from the member name, so
    /// searching the code for the member name will not find the literal string.
    /// </summary>
    internal const String PatternHierarchical = "bHierarchical";
    internal const String PatternSequential = "bSequential";
    internal const String ProcessStatusOK = "bScanOk";
    internal const String SetStatusDelete = "bDelete";
    internal const String rbDeleteChild = "rbDeleteChild";
    internal const String rbStaticSource = "rbStaticSource";
    internal const String rbStatusDelete = "rbStatusDelete";
    // Convert Images
    internal const String Disable_Function_BitMap = "bBitMap";
    internal const String chkGIF = "chkGIF";
    internal const String chkPNG = "chkPNG";
    internal const String chkTIFF = "chkTIFF";
    internal const String chkBMP = "chkBMP";
    internal const String chkJPEG = "chkJPEG";
    internal const String chkAll = "chkAll";
    internal const String rb96 = "rb96";
    internal const String rb100 = "rb100";
    internal const String rb150 = "rb150";
    internal const String rb200 = "rb200";
    internal const String rb300 = "rb300";
    internal const String cmbMonotype = "cmbMonotype";
    internal const String thresholdvalue = "thresholdvalue";
    // Split Tiff Pages
    internal const String Disable_Function_SplitTiff = "bSplitTiff";
    /// <summary>
    /// Keys in this group end in _C or _BW; the suffix is part of the string value, so both
    /// variants are distinct keys.
    /// </summary>
    internal const String rbSource_C = "rbSource_C";
    internal const String rbUncompressed_C = "rbUncompressed_C";
    internal const String rbRLE_BW = "rbRLE_BW";
    internal const String rbSource_BW = "rbSource_BW";
    internal const String rbUncompressed_BW = "rbUncompressed_BW";
    internal const String rbCCITT3_BW = "rbCCITT3_BW";
    internal const String rbCCITT4_BW = "rbCCITT4_BW";
    internal const String rbLZW_C = "rbLZW_C";
    // Zip File
    internal const String Disable_Function_Zip = "bZip";
    /// <summary>
    /// zipOverwrite and chkUnzipPassword keep names identical to their values, as do all plain keys
    /// in the groups below each Disable_Function_ line.
    /// </summary>
    internal const String zipOverwrite = "zipOverwrite";
    internal const String chkUnzipPassword = "chkUnzipPassword";
    // Save As PDF
    internal const String Disable_Function_Pdf = "bPDF";
    internal const String rbpdfBW = "rbpdfBW";
    internal const String rbpdf256 = "rbpdf256";
    internal const String rbpdftrue = "rbpdftrue";
    internal const String rbpdfC_none = "rbpdfC_none";
    internal const String rbpdfC_RLE = "rbpdfC_RLE";
    internal const String rbpdfC_CCITT3 = "rbpdfC_CCITT3";
    internal const String rbpdfC_CCITT4 = "rbpdfC_CCITT4";
    internal const String rbpdfC_LZW = "rbpdfC_LZW";
    internal const String rbpdfC_JPEG = "rbpdfC_JPEG";
    internal const String rbpdfC_MacRLE = "rbpdfC_MacRLE";
    internal const String rbpdfCon_Fast = "rbpdfCon_Fast";
    internal const String rbpdfCon_Qual = "rbpdfCon_Qual";
    internal const String chkpdfGrayscale = "chkpdfGrayscale";
    internal const String pdfquality = "pdfquality";
    /// <summary>
    /// From here the pdf, Word, text, Outlook, Excel, HTML and RTF groups repeat a chk, sli and txt
    /// trio of keys for one setting, each a separate string.
    /// </summary>
    internal const String chkpdfhres = "chkpdfhres";
    internal const String chkpdfvres = "chkpdfvres";
    internal const String slipdfhres = "slipdfhres";
    internal const String slipdfvres = "slipdfvres";
    internal const String txtpdfhres = "txtpdfhres";
    internal const String txtpdfvres = "txtpdfvres";
    // Save As Word
    internal const String Disable_Function_Word = "bWord";
    internal const String chkwrdres = "chkwrdres";
    internal const String sliwrdres = "sliwrdres";
    internal const String txtwrdres = "txtwrdres";
    /// <summary>
    /// The _none, _LZW and _CCITT4 triple recurs in the Word, text, Outlook, Excel, HTML and RTF
    /// groups with only the group prefix changed, so every member stays unique.
    /// </summary>
    internal const String rbwrd_none = "rbwrd_none";
    internal const String rbwrd_LZW = "rbwrd_LZW";
    internal const String rbwrd_CCITT4 = "rbwrd_CCITT4";
    // Save As Text
    internal const String Disable_Function_Txt = "bTXT";
    internal const String chktxtfont = "chktxtfont";
    internal const String edtxtfont = "edtxtfont";
    internal const String chktxtsize = "chktxtsize";
    internal const String slitxtsize = "slitxtsize";
    internal const String txttxtsize = "txttxtsize";
    internal const String chktxtres = "chktxtres";
    internal const String slitxtres = "slitxtres";
    internal const String txttxtres = "txttxtres";
    internal const String rbtxt_none = "rbtxt_none";
    internal const String rbtxt_LZW = "rbtxt_LZW";
    internal const String rbtxt_CCITT4 = "rbtxt_CCITT4";
    // Save As Outlook
    internal const String Disable_Function_Outlook = "bOutlook";
    internal const String chkoutmsg = "chkoutmsg";
    internal const String chkoutres = "chkoutres";
    internal const String slioutres = "slioutres";
    internal const String txtoutres = "txtoutres";
    internal const String rbout_none = "rbout_none";
    internal const String rbout_LZW = "rbout_LZW";
    internal const String rbout_CCITT4 = "rbout_CCITT4";
    // Save As Excel
    internal const String Disable_Function_Excel = "bExcel";
    internal const String chkxlscolumns = "chkxlscolumns";
    internal const String chkxlsrows = "chkxlsrows";
    internal const String rbxlslandscape = "rbxlslandscape";
    internal const String rbxlsportrait = "rbxlsportrait";
    internal const String rbxlsworkbook = "rbxlsworkbook";
    internal const String chkxlsblank = "chkxlsblank";
    internal const String chkxlsgridlines = "chkxlsgridlines";
    internal const String chkxlsscale = "chkxlsscale";
    internal const String slixlsscale = "slixlsscale";
    internal const String txtxlsscale = "txtxlsscale";
    internal const String chkxlsres = "chkxlsres";
    internal const String slixlsres = "slixlsres";
    internal const String txtxlsres = "txtxlsres";
    internal const String rbxls_none = "rbxls_none";
    internal const String rbxls_LZW = "rbxls_LZW";
    internal const String rbxls_CCITT4 = "rbxls_CCITT4";
    // Save As HTML
    internal const String Disable_Function_HTML = "bHTML";
    internal const String chkhtmlres = "chkhtmlres";
    internal const String slihtmlres = "slihtmlres";
    internal const String txthtmlres = "txthtmlres";
    internal const String rbhtml_none = "rbhtml_none";
    internal const String rbhtml_LZW = "rbhtml_LZW";
    internal const String rbhtml_CCITT4 = "rbhtml_CCITT4";
    // Save As RTF
    internal const String Disable_Function_RTF = "bRTF";
    internal const String chkrtfres = "chkrtfres";
    internal const String slirtfres = "slirtfres";
    internal const String txtrtfres = "txtrtfres";
    internal const String rbrtf_none = "rbrtf_none";
    internal const String rbrtf_LZW = "rbrtf_LZW";
    internal const String rbrtf_CCITT4 = "rbrtf_CCITT4";
    /// <summary>
    /// A one-character pipe string placed at the end of Keys; unlike the other members, its value
    /// is not a word.
    /// </summary>
    internal const string CmbSplit = "|";
  }
}
