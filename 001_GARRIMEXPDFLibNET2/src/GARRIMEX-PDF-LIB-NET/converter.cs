/*
 * Wrappers for bookmarks, the page and image converter, the PDF-producing printer and quad
 * selections, all forwarding to the static Engine through a held native pointer. The converter's
 * many settings are stored under their own property names through CallerMemberName helpers, and
 * its import and export calls run through CNPDFProgressWrapper.Run. A selection is an ordered list
 * of quads that every edit splices through Engine.SetQuads.
 */
using System;
using System.Drawing;
using System.IO;
using SX_PDF_LIB_NET.Native;
using Engine = SX_PDF_LIB.Engine;
namespace SX_PDF_LIB_NET
{
    /// <summary>
    /// One outline entry. Its children, destination and actions are all views of the same bookmark
    /// pointer.
    /// </summary>
    class CBookmark : IBookmark
    {
        internal unsafe SX_PDF_LIB.IBookmark* m_pNObj;

        internal unsafe CBookmark(SX_PDF_LIB.IBookmark* pNObj)
        {
            m_pNObj = pNObj;
        }

        /// <summary>
        /// The bookmark pointer is reinterpreted as a bookmark chain, so Childs reaches the next
        /// outline level without a separate object.
        /// </summary>
        public unsafe IBookmarks Childs => new CBookmarks((SX_PDF_LIB.IBookmarks*)m_pNObj);
        public unsafe ILinkDest Destination => new CLinkDest((SX_PDF_LIB.ILinkDest*)m_pNObj);
        public unsafe IActions GetActions(PDF_EVENT_TYPE eType) => new CActions(Engine.Actions(m_pNObj, eType));
        public unsafe string Title { get => Engine.Get<string>(m_pNObj, "/Title"); set => Engine.Set(m_pNObj, "/Title", value); }
    }


    /// <summary>
    /// Conversion settings plus image and text import and export. Each setting is keyed by its
    /// property name, so renaming a property changes the engine key it reads and writes.
    /// </summary>
    class CPDFConverter : IPDFConverter
    {
        private unsafe SX_PDF_LIB.IPDFConverter* m_pNObj = null;

        internal unsafe CPDFConverter(SX_PDF_LIB.IPDFConverter* pNObj)
        {
            m_pNObj = pNObj;
        }

        private unsafe T Get<T>([System.Runtime.CompilerServices.CallerMemberName] string sKey = null) => Engine.Get<T>(m_pNObj, sKey);
        private unsafe void Set<T>(T value, [System.Runtime.CompilerServices.CallerMemberName] string sKey = null) => Engine.Set(m_pNObj, sKey, value);
        public unsafe int BackColor { get => Get<int>(); set => Set(value); }
        public unsafe double BottomMargin { get => Get<double>(); set => Set(value); }
        /// <summary>
        /// Image and text exports share Engine.Export: true exports images and false exports text.
        /// Each passes a path or a wrapped stream, and the other one is null.
        /// </summary>
        public unsafe void ExportImage(Stream pStream, ulong iPageIndex, ulong iPages, IProgress pProg) => CNPDFProgressWrapper.Run(pProg, p => Engine.Export(m_pNObj, null, CIStreamWrapper.Create(pStream), iPageIndex, iPages, p, true));
        public unsafe void ExportImage(string sPath, ulong iPageIndex, ulong iPages, IProgress pProg) => CNPDFProgressWrapper.Run(pProg, p => Engine.Export(m_pNObj, sPath, null, iPageIndex, iPages, p, true));
        public unsafe void ExportText(Stream pStream, ulong iPageIndex, ulong iPages, IProgress pProg) => CNPDFProgressWrapper.Run(pProg, p => Engine.Export(m_pNObj, null, CIStreamWrapper.Create(pStream), iPageIndex, iPages, p, false));
        public unsafe void ExportText(string sPath, ulong iPageIndex, ulong iPages, IProgress pProg) => CNPDFProgressWrapper.Run(pProg, p => Engine.Export(m_pNObj, sPath, null, iPageIndex, iPages, p, false));
        public unsafe PDF_HTML_FLAGS HTMLFlags { get => Get<PDF_HTML_FLAGS>(); set => Set(value); }
        public unsafe double HTMLOverlap { get => Get<double>(); set => Set(value); }
        public unsafe int ImageBackColor { get => Get<int>(); set => Set(value); }
        public unsafe ulong ImageCropHeight { get => Get<ulong>(); set => Set(value); }
        public unsafe ulong ImageCropWidth { get => Get<ulong>(); set => Set(value); }
        public unsafe ulong ImageCropX { get => Get<ulong>(); set => Set(value); }
        public unsafe ulong ImageCropY { get => Get<ulong>(); set => Set(value); }
        public unsafe bool ImageEnableCrop { get => Get<bool>(); set => Set(value); }
        public unsafe PDF_IMAGEFILEFORMAT ImageFileFormat { get => Get<PDF_IMAGEFILEFORMAT>(); set => Set(value); }
        public unsafe PDF_IMAGE_FLAGS ImageFlags { get => Get<PDF_IMAGE_FLAGS>(); set => Set(value); }
        public unsafe PDF_HALIGN ImageHAlign { get => Get<PDF_HALIGN>(); set => Set(value); }
        public unsafe double ImageHDPI { get => Get<double>(); set => Set(value); }
        public unsafe PDF_IMAGEIMPORTMODE ImageImportMode { get => Get<PDF_IMAGEIMPORTMODE>(); set => Set(value); }
        public unsafe ulong ImageQuality { get => Get<ulong>(); set => Set(value); }
        public unsafe PDF_VALIGN ImageVAlign { get => Get<PDF_VALIGN>(); set => Set(value); }
        public unsafe double ImageVDPI { get => Get<double>(); set => Set(value); }
        /// <summary>
        /// Returns the engine's result; sRefPrinterName is not forwarded.
        /// </summary>
        public unsafe ulong ImportHTML(string sURL, ulong iBeforePage, string sRefPrinterName, IProgress pProg) => CNPDFProgressWrapper.Run(pProg, p => Engine.ImportHTML(m_pNObj, sURL, iBeforePage, p));
        /// <summary>
        /// Image and text imports insert before iBeforePage, with a path or a wrapped stream.
        /// </summary>
        public unsafe ulong ImportImage(Stream pStream, ulong iBeforePage, IProgress pProg) => CNPDFProgressWrapper.Run(pProg, p => Engine.ImportImage(m_pNObj, null, CIStreamWrapper.Create(pStream), iBeforePage, p));
        public unsafe ulong ImportImage(string sPath, ulong iBeforePage, IProgress pProg) => CNPDFProgressWrapper.Run(pProg, p => Engine.ImportImage(m_pNObj, sPath, null, iBeforePage, p));
        public unsafe ulong ImportText(Stream pStream, ulong iBeforePage, IProgress pProg) => CNPDFProgressWrapper.Run(pProg, p => Engine.ImportText(m_pNObj, null, CIStreamWrapper.Create(pStream), iBeforePage, p));
        public unsafe ulong ImportText(string sPath, ulong iBeforePage, IProgress pProg) => CNPDFProgressWrapper.Run(pProg, p => Engine.ImportText(m_pNObj, sPath, null, iBeforePage, p));
        public unsafe double LeftMargin { get => Get<double>(); set => Set(value); }
        public unsafe PDF_ImageFormat PDFImageFormat { get => Get<PDF_ImageFormat>(); set => Set(value); }
        public unsafe double PageHeight { get => Get<double>(); set => Set(value); }
        public unsafe double PageWidth { get => Get<double>(); set => Set(value); }
        public unsafe double RightMargin { get => Get<double>(); set => Set(value); }
        public unsafe PDF_TEXTALIGN TextAlignment { get => Get<PDF_TEXTALIGN>(); set => Set(value); }
        public unsafe UInt16 TextCodePage { get => Get<UInt16>(); set => Set(value); }
        public unsafe int TextColor { get => Get<int>(); set => Set(value); }
        public unsafe double TextExtColumnMargin { get => Get<double>(); set => Set(value); }
        public unsafe ulong TextExtColumns { get => Get<ulong>(); set => Set(value); }
        public unsafe bool TextExtEnable { get => Get<bool>(); set => Set(value); }
        public unsafe double TextExtLineSpacing { get => Get<double>(); set => Set(value); }
        public unsafe double TextExtParagraphStartIntent { get => Get<double>(); set => Set(value); }
        public unsafe double TextExtSpaceAfterParagraph { get => Get<double>(); set => Set(value); }
        public unsafe double TextExtSpaceBeforeParagraph { get => Get<double>(); set => Set(value); }
        public unsafe PDF_TEXTFILEFORMAT TextFileFormat { get => Get<PDF_TEXTFILEFORMAT>(); set => Set(value); }
        public unsafe string TextFontFace { get => Get<string>(); set => Set(value); }
        public unsafe double TextFontSize { get => Get<double>(); set => Set(value); }
        public unsafe PDF_FONT_STYLE TextFontStyle { get => Get<PDF_FONT_STYLE>(); set => Set(value); }
        public unsafe string TextLineBreak { get => Get<string>(); set => Set(value); }
        public unsafe string TextSeparator { get => Get<string>(); set => Set(value); }
        public unsafe double TopMargin { get => Get<double>(); set => Set(value); }
    }


    /// <summary>
    /// Produces PDF pages by drawing. StartPage returns a Graphics or a device context to draw on,
    /// and EndPage, with optional progress, finishes the page.
    /// </summary>
    class CPDFPrinter : IPDFPrinter
    {
        private unsafe SX_PDF_LIB.IPDFPrinter* m_pNObj = null;

        internal unsafe CPDFPrinter(SX_PDF_LIB.IPDFPrinter* pNObj)
        {
            m_pNObj = pNObj;
        }

        public unsafe bool DetectLinks { get => Engine.Get<bool>(m_pNObj, "DetectLinks"); set => Engine.Set(m_pNObj, "DetectLinks", value); }
        public unsafe void EndDoc() => Engine.PrinterEndDoc(m_pNObj);

        public unsafe void EndPage(IProgress pProg) => CNPDFProgressWrapper.Run(pProg, p => Engine.PrinterEndPage(m_pNObj, p));

        public unsafe PDF_LinkDesign LinksDesign { get => Engine.Get<PDF_LinkDesign>(m_pNObj, "LinksDesign"); set => Engine.Set(m_pNObj, "LinksDesign", value); }
        public unsafe string LinksPrefix { get => Engine.Get<string>(m_pNObj, "LinksPrefix"); set => Engine.Set(m_pNObj, "LinksPrefix", value); }
        public unsafe void StartDoc() => Engine.PrinterStartDoc(m_pNObj);
        /// <summary>
        /// Builds bounds with left and bottom at 0 and the given width and height; a null reference
        /// Graphics is used.
        /// </summary>
        public unsafe Graphics StartGdiplusPage(double dWidth, double dHeight) { return StartPage(null, new PDF_Rect { dRight = dWidth, dTop = dHeight }); }
        /// <summary>
        /// Without explicit bounds, the bounds are taken from the reference Graphics through
        /// Engine.PrinterBounds.
        /// </summary>
        public unsafe Graphics StartPage(Graphics pgrRef) => StartPage(pgrRef, Engine.PrinterBounds(pgrRef));
        public unsafe Graphics StartPage(Graphics pgrRef, PDF_Rect bounds) => Engine.PrinterStartPage(m_pNObj, bounds);
        /// <summary>
        /// The HDC version works the same way, with the bounds derived from the reference device
        /// context.
        /// </summary>
        public unsafe IntPtr StartPage(IntPtr hdcRef) => StartPage(hdcRef, Engine.PrinterBounds(hdcRef));
        public unsafe IntPtr StartPage(IntPtr hdcRef, PDF_Rect bounds) => Engine.PrinterStartHdcPage(m_pNObj, bounds);
        /// <summary>
        /// Passes a zero HDC with bounds from the origin to the given size, as StartGdiplusPage
        /// does for Graphics.
        /// </summary>
        public unsafe IntPtr StartPage(double dWidth, double dHeight) { return StartPage(IntPtr.Zero, new PDF_Rect { dRight = dWidth, dTop = dHeight }); }
    }


    /// <summary>
    /// An ordered list of quads. Every edit calls Engine.SetQuads(start, removeCount, newQuads),
    /// which removes removeCount quads at start and inserts the new ones there.
    /// </summary>
    class CSelection : ISelection
    {
        internal unsafe SX_PDF_LIB.ISelection* m_pNObj;

        internal unsafe CSelection(SX_PDF_LIB.ISelection* pNObj)
        {
            m_pNObj = pNObj;
        }

        /// <summary>
        /// Removes all quads from 0 to QuadCount, leaving the color and opacity settings as they
        /// are.
        /// </summary>
        public unsafe void Clear() => RemoveSelection(0, QuadCount);
        /// <summary>
        /// Fetches one quad starting at index and writes it into the ref parameter.
        /// </summary>
        public unsafe void GetQuad(UInt64 index, ref PDF_Quad pquad) => pquad = Engine.GetQuads(m_pNObj, index, 1)[0];
        /// <summary>
        /// The box is the bounding rectangle of every quad, computed with Engine.Bounds.
        /// </summary>
        public unsafe PDF_Rect GetSelectionBox() => Engine.Bounds(Engine.Quads(m_pNObj, 0));
        /// <summary>
        /// Removes 0 and inserts one quad, so later quads shift up by one. SetQuad instead removes
        /// 1, which replaces the quad.
        /// </summary>
        public unsafe void InsertQuad(UInt64 index, PDF_Quad quad) { Engine.SetQuads(m_pNObj, index, 0, new[] { quad }); }
        /// <summary>
        /// Copies count quads from another selection, starting at start, and inserts them at index
        /// here; the source selection is unchanged.
        /// </summary>
        public unsafe void InsertSelection(UInt64 index, ISelection pSel, UInt64 start, UInt64 count) => Engine.SetQuads(m_pNObj, index, 0, Engine.GetQuads(((CSelection)pSel).m_pNObj, start, count));
        public unsafe Boolean PtInSelection(Double dX, Double dY) => Engine.PtInSelection(m_pNObj, dX, dY);
        public unsafe UInt64 QuadCount => (UInt64)Engine.Quads(m_pNObj, 0).Count;
        public unsafe void RemoveQuad(UInt64 index) => RemoveSelection(index, 1);
        public unsafe void RemoveSelection(UInt64 start, UInt64 count) => Engine.SetQuads(m_pNObj, start, count, new PDF_Quad[0]);
        public unsafe PDF_Color SColor { get => Engine.Get<PDF_Color>(m_pNObj, "SColor"); set => Engine.Set(m_pNObj, "SColor", value); }
        public unsafe UInt64 SOpacity { get => Engine.Get<UInt64>(m_pNObj, "SOpacity"); set => Engine.Set(m_pNObj, "SOpacity", value); }
        public unsafe void SetQuad(UInt64 index, PDF_Quad quad) { Engine.SetQuads(m_pNObj, index, 1, new[] { quad }); }
        /// <summary>
        /// Replaces every quad with count quads copied from pSel starting at start. Example: with 5
        /// quads here and start 2, count 3, the result is pSel's quads 2, 3 and 4.
        /// </summary>
        public unsafe void SetSelection(ISelection pSel, UInt64 start, UInt64 count) => Engine.SetQuads(m_pNObj, 0, QuadCount, Engine.GetQuads(((CSelection)pSel).m_pNObj, start, count));
    }
}
