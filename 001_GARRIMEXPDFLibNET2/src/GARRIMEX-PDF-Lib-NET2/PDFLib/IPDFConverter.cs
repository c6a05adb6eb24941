/*
 * Converter settings and calls. Page size, margins and background are set first, then text, image
 * and HTML options. Those settings feed the imports of text, images or HTML into the document and
 * the exports of pages as text or images. Imports take a page index to insert before and return a
 * ulong, and exports take a start page index and a page count.
 */
using System;
using System.Runtime.InteropServices;
namespace SX_PDF_LIB_NET;

public interface IPDFConverter
{
    /// <summary>
    /// Page size and margins are doubles, while BackColor, like the other colours here, is a plain
    /// int.
    /// </summary>
    double PageWidth { get; set; }
    double PageHeight { get; set; }
    double LeftMargin { get; set; }
    double RightMargin { get; set; }
    double TopMargin { get; set; }
    double BottomMargin { get; set; }
    int BackColor { get; set; }

    PDF_TEXTFILEFORMAT TextFileFormat { get; set; }
    /// <summary>
    /// The code page is a 16-bit unsigned value.
    /// </summary>
    UInt16 TextCodePage { get; set; }
    string TextFontFace { get; set; }
    PDF_FONT_STYLE TextFontStyle { get; set; }
    double TextFontSize { get; set; }
    int TextColor { get; set; }
    PDF_TEXTALIGN TextAlignment { get; set; }
    /// <summary>
    /// The TextExt settings control columns, column margin, paragraph spacing and line spacing; the
    /// enable flag is marshalled as one byte.
    /// </summary>
    bool TextExtEnable { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
    ulong TextExtColumns { get; set; }
    double TextExtColumnMargin { get; set; }
    double TextExtParagraphStartIntent { get; set; }
    double TextExtSpaceBeforeParagraph { get; set; }
    double TextExtSpaceAfterParagraph { get; set; }
    double TextExtLineSpacing { get; set; }

    PDF_IMAGEFILEFORMAT ImageFileFormat { get; set; }
    PDF_ImageFormat PDFImageFormat { get; set; }
    PDF_IMAGEIMPORTMODE ImageImportMode { get; set; }
    PDF_HALIGN ImageHAlign { get; set; }
    PDF_VALIGN ImageVAlign { get; set; }
    double ImageHDPI { get; set; }
    double ImageVDPI { get; set; }
    /// <summary>
    /// Crop rectangle given as ulong X, Y, width and height, with a one-byte enable flag.
    /// </summary>
    bool ImageEnableCrop { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
    ulong ImageCropX { get; set; }
    ulong ImageCropY { get; set; }
    ulong ImageCropWidth { get; set; }
    ulong ImageCropHeight { get; set; }
    PDF_HTML_FLAGS HTMLFlags { get; set; }
    double HTMLOverlap { get; set; }
    PDF_IMAGE_FLAGS ImageFlags { get; set; }
    int ImageBackColor { get; set; }
    ulong ImageQuality { get; set; }
    /// <summary>
    /// Line break and separator strings used for text.
    /// </summary>
    string TextLineBreak { get; set; }
    string TextSeparator { get; set; }
    ulong ImportText(System.IO.Stream pStream, ulong iBeforePage, IProgress pProg);
    ulong ImportText(string sPath, ulong iBeforePage, IProgress pProg);
    ulong ImportImage(System.IO.Stream pStream, ulong iBeforePage, IProgress pProg);
    ulong ImportImage(string sPath, ulong iBeforePage, IProgress pProg);
    /// <summary>
    /// The HTML import takes a URL and a reference printer name instead of a stream or a path.
    /// </summary>
    ulong ImportHTML(string sURL, ulong iBeforePage, string sRefPrinterName, IProgress pProg);
    /// <summary>
    /// Exports take iPageIndex as the first page and iPages as a count, in both stream and path
    /// forms.
    /// </summary>
    void ExportText(System.IO.Stream pStream, ulong iPageIndex, ulong iPages, IProgress pProg);
    void ExportText(string sPath, ulong iPageIndex, ulong iPages, IProgress pProg);
    void ExportImage(System.IO.Stream pStream, ulong iPageIndex, ulong iPages, IProgress pProg);
    void ExportImage(string sPath, ulong iPageIndex, ulong iPages, IProgress pProg);
}
