using System;
using System.Drawing;
using System.IO;
using SX_PDF_LIB_NET.Native;
namespace SX_PDF_LIB_NET
{
    class CBookmark : IBookmark
    {
        internal unsafe SX_PDF_LIB.IBookmark* m_pNObj;

        internal unsafe CBookmark(SX_PDF_LIB.IBookmark* pNObj)
        {
            m_pNObj = pNObj;
        }



        public unsafe IBookmarks Childs { get { return new CBookmarks((SX_PDF_LIB.IBookmarks*)m_pNObj); } }

        public unsafe ILinkDest Destination { get { return new CLinkDest((SX_PDF_LIB.ILinkDest*)m_pNObj); } }

        public unsafe IActions GetActions(PDF_EVENT_TYPE eType) { return new CActions(SX_PDF_LIB.Engine.Actions(m_pNObj, eType)); }

        public unsafe string Title { get { return SX_PDF_LIB.Engine.Get<string>(m_pNObj, "/Title"); } set { SX_PDF_LIB.Engine.Set(m_pNObj, "/Title", value); } }
    }


    class CPDFConverter : IPDFConverter
    {
        private unsafe SX_PDF_LIB.IPDFConverter* m_pNObj = null;

        internal unsafe CPDFConverter(SX_PDF_LIB.IPDFConverter* pNObj)
        {
            m_pNObj = pNObj;
        }

        private unsafe delegate ulong Job(CNPDFProgressWrapper* pProgress);

        private unsafe ulong Run(IProgress pProg, Job pJob)
        {
            CNPDFProgressWrapper* pProgress = CNPDFProgressWrapper.Create(pProg);
            try
            {
                return pJob(pProgress);
            }
            finally
            {
                CNPDFProgressWrapper.Free(pProgress);
            }
        }

        public unsafe int BackColor { get { return SX_PDF_LIB.Engine.Get<int>(m_pNObj, "BackColor"); } set { SX_PDF_LIB.Engine.Set(m_pNObj, "BackColor", value); } }

        public unsafe double BottomMargin { get { return SX_PDF_LIB.Engine.Get<double>(m_pNObj, "BottomMargin"); } set { SX_PDF_LIB.Engine.Set(m_pNObj, "BottomMargin", value); } }

        public unsafe void ExportImage(System.IO.Stream pStream, ulong iPageIndex, ulong iPages, IProgress pProg) { Run(pProg, p => { SX_PDF_LIB.Engine.ExportImage(m_pNObj, null, CIStreamWrapper.Create(pStream), iPageIndex, iPages, p); return 0; }); }

        public unsafe void ExportImage(string sPath, ulong iPageIndex, ulong iPages, IProgress pProg) { Run(pProg, p => { SX_PDF_LIB.Engine.ExportImage(m_pNObj, sPath, null, iPageIndex, iPages, p); return 0; }); }

        public unsafe void ExportText(System.IO.Stream pStream, ulong iPageIndex, ulong iPages, IProgress pProg) { Run(pProg, p => { SX_PDF_LIB.Engine.ExportText(m_pNObj, null, CIStreamWrapper.Create(pStream), iPageIndex, iPages, p); return 0; }); }

        public unsafe void ExportText(string sPath, ulong iPageIndex, ulong iPages, IProgress pProg) { Run(pProg, p => { SX_PDF_LIB.Engine.ExportText(m_pNObj, sPath, null, iPageIndex, iPages, p); return 0; }); }

        public unsafe PDF_HTML_FLAGS HTMLFlags { get { return SX_PDF_LIB.Engine.Get<PDF_HTML_FLAGS>(m_pNObj, "HTMLFlags"); } set { SX_PDF_LIB.Engine.Set(m_pNObj, "HTMLFlags", value); } }

        public unsafe double HTMLOverlap { get { return SX_PDF_LIB.Engine.Get<double>(m_pNObj, "HTMLOverlap"); } set { SX_PDF_LIB.Engine.Set(m_pNObj, "HTMLOverlap", value); } }

        public unsafe int ImageBackColor { get { return SX_PDF_LIB.Engine.Get<int>(m_pNObj, "ImageBackColor"); } set { SX_PDF_LIB.Engine.Set(m_pNObj, "ImageBackColor", value); } }

        public unsafe ulong ImageCropHeight { get { return SX_PDF_LIB.Engine.Get<ulong>(m_pNObj, "ImageCropHeight"); } set { SX_PDF_LIB.Engine.Set(m_pNObj, "ImageCropHeight", value); } }

        public unsafe ulong ImageCropWidth { get { return SX_PDF_LIB.Engine.Get<ulong>(m_pNObj, "ImageCropWidth"); } set { SX_PDF_LIB.Engine.Set(m_pNObj, "ImageCropWidth", value); } }

        public unsafe ulong ImageCropX { get { return SX_PDF_LIB.Engine.Get<ulong>(m_pNObj, "ImageCropX"); } set { SX_PDF_LIB.Engine.Set(m_pNObj, "ImageCropX", value); } }

        public unsafe ulong ImageCropY { get { return SX_PDF_LIB.Engine.Get<ulong>(m_pNObj, "ImageCropY"); } set { SX_PDF_LIB.Engine.Set(m_pNObj, "ImageCropY", value); } }

        public unsafe bool ImageEnableCrop { get { return SX_PDF_LIB.Engine.Get<bool>(m_pNObj, "ImageEnableCrop"); } set { SX_PDF_LIB.Engine.Set(m_pNObj, "ImageEnableCrop", value); } }

        public unsafe PDF_IMAGEFILEFORMAT ImageFileFormat { get { return SX_PDF_LIB.Engine.Get<PDF_IMAGEFILEFORMAT>(m_pNObj, "ImageFileFormat"); } set { SX_PDF_LIB.Engine.Set(m_pNObj, "ImageFileFormat", value); } }

        public unsafe PDF_IMAGE_FLAGS ImageFlags { get { return SX_PDF_LIB.Engine.Get<PDF_IMAGE_FLAGS>(m_pNObj, "ImageFlags"); } set { SX_PDF_LIB.Engine.Set(m_pNObj, "ImageFlags", value); } }

        public unsafe PDF_HALIGN ImageHAlign { get { return SX_PDF_LIB.Engine.Get<PDF_HALIGN>(m_pNObj, "ImageHAlign"); } set { SX_PDF_LIB.Engine.Set(m_pNObj, "ImageHAlign", value); } }

        public unsafe double ImageHDPI { get { return SX_PDF_LIB.Engine.Get<double>(m_pNObj, "ImageHDPI"); } set { SX_PDF_LIB.Engine.Set(m_pNObj, "ImageHDPI", value); } }

        public unsafe PDF_IMAGEIMPORTMODE ImageImportMode { get { return SX_PDF_LIB.Engine.Get<PDF_IMAGEIMPORTMODE>(m_pNObj, "ImageImportMode"); } set { SX_PDF_LIB.Engine.Set(m_pNObj, "ImageImportMode", value); } }

        public unsafe ulong ImageQuality { get { return SX_PDF_LIB.Engine.Get<ulong>(m_pNObj, "ImageQuality"); } set { SX_PDF_LIB.Engine.Set(m_pNObj, "ImageQuality", value); } }

        public unsafe PDF_VALIGN ImageVAlign { get { return SX_PDF_LIB.Engine.Get<PDF_VALIGN>(m_pNObj, "ImageVAlign"); } set { SX_PDF_LIB.Engine.Set(m_pNObj, "ImageVAlign", value); } }

        public unsafe double ImageVDPI { get { return SX_PDF_LIB.Engine.Get<double>(m_pNObj, "ImageVDPI"); } set { SX_PDF_LIB.Engine.Set(m_pNObj, "ImageVDPI", value); } }

        public unsafe ulong ImportHTML(string sURL, ulong iBeforePage, string sRefPrinterName, IProgress pProg) { return Run(pProg, p => SX_PDF_LIB.Engine.ImportHTML(m_pNObj, sURL, iBeforePage, p)); }

        public unsafe ulong ImportImage(System.IO.Stream pStream, ulong iBeforePage, IProgress pProg) { return Run(pProg, p => SX_PDF_LIB.Engine.ImportImage(m_pNObj, null, CIStreamWrapper.Create(pStream), iBeforePage, p)); }

        public unsafe ulong ImportImage(string sPath, ulong iBeforePage, IProgress pProg) { return Run(pProg, p => SX_PDF_LIB.Engine.ImportImage(m_pNObj, sPath, null, iBeforePage, p)); }

        public unsafe ulong ImportText(System.IO.Stream pStream, ulong iBeforePage, IProgress pProg) { return Run(pProg, p => SX_PDF_LIB.Engine.ImportText(m_pNObj, null, CIStreamWrapper.Create(pStream), iBeforePage, p)); }

        public unsafe ulong ImportText(string sPath, ulong iBeforePage, IProgress pProg) { return Run(pProg, p => SX_PDF_LIB.Engine.ImportText(m_pNObj, sPath, null, iBeforePage, p)); }

        public unsafe double LeftMargin { get { return SX_PDF_LIB.Engine.Get<double>(m_pNObj, "LeftMargin"); } set { SX_PDF_LIB.Engine.Set(m_pNObj, "LeftMargin", value); } }

        public unsafe PDF_ImageFormat PDFImageFormat { get { return SX_PDF_LIB.Engine.Get<PDF_ImageFormat>(m_pNObj, "PDFImageFormat"); } set { SX_PDF_LIB.Engine.Set(m_pNObj, "PDFImageFormat", value); } }

        public unsafe double PageHeight { get { return SX_PDF_LIB.Engine.Get<double>(m_pNObj, "PageHeight"); } set { SX_PDF_LIB.Engine.Set(m_pNObj, "PageHeight", value); } }

        public unsafe double PageWidth { get { return SX_PDF_LIB.Engine.Get<double>(m_pNObj, "PageWidth"); } set { SX_PDF_LIB.Engine.Set(m_pNObj, "PageWidth", value); } }

        public unsafe double RightMargin { get { return SX_PDF_LIB.Engine.Get<double>(m_pNObj, "RightMargin"); } set { SX_PDF_LIB.Engine.Set(m_pNObj, "RightMargin", value); } }

        public unsafe PDF_TEXTALIGN TextAlignment { get { return SX_PDF_LIB.Engine.Get<PDF_TEXTALIGN>(m_pNObj, "TextAlignment"); } set { SX_PDF_LIB.Engine.Set(m_pNObj, "TextAlignment", value); } }

        public unsafe UInt16 TextCodePage { get { return SX_PDF_LIB.Engine.Get<UInt16>(m_pNObj, "TextCodePage"); } set { SX_PDF_LIB.Engine.Set(m_pNObj, "TextCodePage", value); } }

        public unsafe int TextColor { get { return SX_PDF_LIB.Engine.Get<int>(m_pNObj, "TextColor"); } set { SX_PDF_LIB.Engine.Set(m_pNObj, "TextColor", value); } }

        public unsafe double TextExtColumnMargin { get { return SX_PDF_LIB.Engine.Get<double>(m_pNObj, "TextExtColumnMargin"); } set { SX_PDF_LIB.Engine.Set(m_pNObj, "TextExtColumnMargin", value); } }

        public unsafe ulong TextExtColumns { get { return SX_PDF_LIB.Engine.Get<ulong>(m_pNObj, "TextExtColumns"); } set { SX_PDF_LIB.Engine.Set(m_pNObj, "TextExtColumns", value); } }

        public unsafe bool TextExtEnable { get { return SX_PDF_LIB.Engine.Get<bool>(m_pNObj, "TextExtEnable"); } set { SX_PDF_LIB.Engine.Set(m_pNObj, "TextExtEnable", value); } }

        public unsafe double TextExtLineSpacing { get { return SX_PDF_LIB.Engine.Get<double>(m_pNObj, "TextExtLineSpacing"); } set { SX_PDF_LIB.Engine.Set(m_pNObj, "TextExtLineSpacing", value); } }

        public unsafe double TextExtParagraphStartIntent { get { return SX_PDF_LIB.Engine.Get<double>(m_pNObj, "TextExtParagraphStartIntent"); } set { SX_PDF_LIB.Engine.Set(m_pNObj, "TextExtParagraphStartIntent", value); } }

        public unsafe double TextExtSpaceAfterParagraph { get { return SX_PDF_LIB.Engine.Get<double>(m_pNObj, "TextExtSpaceAfterParagraph"); } set { SX_PDF_LIB.Engine.Set(m_pNObj, "TextExtSpaceAfterParagraph", value); } }

        public unsafe double TextExtSpaceBeforeParagraph { get { return SX_PDF_LIB.Engine.Get<double>(m_pNObj, "TextExtSpaceBeforeParagraph"); } set { SX_PDF_LIB.Engine.Set(m_pNObj, "TextExtSpaceBeforeParagraph", value); } }

        public unsafe PDF_TEXTFILEFORMAT TextFileFormat { get { return SX_PDF_LIB.Engine.Get<PDF_TEXTFILEFORMAT>(m_pNObj, "TextFileFormat"); } set { SX_PDF_LIB.Engine.Set(m_pNObj, "TextFileFormat", value); } }

        public unsafe string TextFontFace { get { return SX_PDF_LIB.Engine.Get<string>(m_pNObj, "TextFontFace"); } set { SX_PDF_LIB.Engine.Set(m_pNObj, "TextFontFace", value); } }

        public unsafe double TextFontSize { get { return SX_PDF_LIB.Engine.Get<double>(m_pNObj, "TextFontSize"); } set { SX_PDF_LIB.Engine.Set(m_pNObj, "TextFontSize", value); } }

        public unsafe PDF_FONT_STYLE TextFontStyle { get { return SX_PDF_LIB.Engine.Get<PDF_FONT_STYLE>(m_pNObj, "TextFontStyle"); } set { SX_PDF_LIB.Engine.Set(m_pNObj, "TextFontStyle", value); } }

        public unsafe string TextLineBreak { get { return SX_PDF_LIB.Engine.Get<string>(m_pNObj, "TextLineBreak"); } set { SX_PDF_LIB.Engine.Set(m_pNObj, "TextLineBreak", value); } }

        public unsafe string TextSeparator { get { return SX_PDF_LIB.Engine.Get<string>(m_pNObj, "TextSeparator"); } set { SX_PDF_LIB.Engine.Set(m_pNObj, "TextSeparator", value); } }

        public unsafe double TopMargin { get { return SX_PDF_LIB.Engine.Get<double>(m_pNObj, "TopMargin"); } set { SX_PDF_LIB.Engine.Set(m_pNObj, "TopMargin", value); } }
    }


    class CPDFPrinter : IPDFPrinter
    {
        private unsafe SX_PDF_LIB.IPDFPrinter* m_pNObj = null;

        internal unsafe CPDFPrinter(SX_PDF_LIB.IPDFPrinter* pNObj)
        {
            m_pNObj = pNObj;
        }

        public unsafe bool DetectLinks { get { return SX_PDF_LIB.Engine.Get<bool>(m_pNObj, "DetectLinks"); } set { SX_PDF_LIB.Engine.Set(m_pNObj, "DetectLinks", value); } }

        public unsafe void EndDoc() { SX_PDF_LIB.Engine.PrinterEndDoc(m_pNObj); }

        public unsafe void EndPage(IProgress pProg)
        {
            CNPDFProgressWrapper* pProgress = CNPDFProgressWrapper.Create(pProg);
            try
            {
                SX_PDF_LIB.Engine.PrinterEndPage(m_pNObj, pProgress);
            }
            finally
            {
                CNPDFProgressWrapper.Free(pProgress);
            }
        }

        public unsafe PDF_LinkDesign LinksDesign { get { return SX_PDF_LIB.Engine.Get<PDF_LinkDesign>(m_pNObj, "LinksDesign"); } set { SX_PDF_LIB.Engine.Set(m_pNObj, "LinksDesign", value); } }

        public unsafe string LinksPrefix { get { return SX_PDF_LIB.Engine.Get<string>(m_pNObj, "LinksPrefix"); } set { SX_PDF_LIB.Engine.Set(m_pNObj, "LinksPrefix", value); } }

        public unsafe void StartDoc() { SX_PDF_LIB.Engine.PrinterStartDoc(m_pNObj); }

        public unsafe System.Drawing.Graphics StartGdiplusPage(double dWidth, double dHeight) { return SX_PDF_LIB.Engine.PrinterStartPage(m_pNObj, new PDF_Rect { dRight = dWidth, dTop = dHeight }); }

        public unsafe System.Drawing.Graphics StartPage(System.Drawing.Graphics pgrRef) { return SX_PDF_LIB.Engine.PrinterStartPage(m_pNObj, SX_PDF_LIB.Engine.PrinterBounds(pgrRef)); }

        public unsafe System.Drawing.Graphics StartPage(System.Drawing.Graphics pgrRef, PDF_Rect bounds) { return SX_PDF_LIB.Engine.PrinterStartPage(m_pNObj, bounds); }

        public unsafe IntPtr StartPage(IntPtr hdcRef) { return SX_PDF_LIB.Engine.PrinterStartHdcPage(m_pNObj, SX_PDF_LIB.Engine.PrinterBounds(hdcRef)); }

        public unsafe IntPtr StartPage(IntPtr hdcRef, PDF_Rect bounds) { return SX_PDF_LIB.Engine.PrinterStartHdcPage(m_pNObj, bounds); }

        public unsafe IntPtr StartPage(double dWidth, double dHeight) { return SX_PDF_LIB.Engine.PrinterStartHdcPage(m_pNObj, new PDF_Rect { dRight = dWidth, dTop = dHeight }); }
    }


    class CSelection : ISelection
    {
        internal unsafe SX_PDF_LIB.ISelection* m_pNObj;

        internal unsafe CSelection(SX_PDF_LIB.ISelection* pNObj)
        {
            m_pNObj = pNObj;
        }

        public unsafe void Clear() { SX_PDF_LIB.Engine.SetQuads(m_pNObj, 0, QuadCount, new PDF_Quad[0]); }

        public unsafe void GetQuad(UInt64 index, ref PDF_Quad pquad) { pquad = SX_PDF_LIB.Engine.GetQuads(m_pNObj, index, 1)[0]; }

        public unsafe PDF_Rect GetSelectionBox() { return SX_PDF_LIB.Engine.SelectionBox(m_pNObj); }

        public unsafe void InsertQuad(UInt64 index, PDF_Quad quad) { SX_PDF_LIB.Engine.SetQuads(m_pNObj, index, 0, new[] { quad }); }

        public unsafe void InsertSelection(UInt64 index, ISelection pSel, UInt64 start, UInt64 count) { SX_PDF_LIB.Engine.SetQuads(m_pNObj, index, 0, SX_PDF_LIB.Engine.GetQuads(((CSelection)pSel).m_pNObj, start, count)); }

        public unsafe Boolean PtInSelection(Double dX, Double dY) { return SX_PDF_LIB.Engine.PtInSelection(m_pNObj, dX, dY); }

        public unsafe UInt64 QuadCount { get { return SX_PDF_LIB.Engine.QuadCount(m_pNObj); } }

        public unsafe void RemoveQuad(UInt64 index) { SX_PDF_LIB.Engine.SetQuads(m_pNObj, index, 1, new PDF_Quad[0]); }

        public unsafe void RemoveSelection(UInt64 start, UInt64 count) { SX_PDF_LIB.Engine.SetQuads(m_pNObj, start, count, new PDF_Quad[0]); }

        public unsafe PDF_Color SColor { get { return SX_PDF_LIB.Engine.Get<PDF_Color>(m_pNObj, "SColor"); } set { SX_PDF_LIB.Engine.Set(m_pNObj, "SColor", value); } }

        public unsafe UInt64 SOpacity { get { return SX_PDF_LIB.Engine.Get<UInt64>(m_pNObj, "SOpacity"); } set { SX_PDF_LIB.Engine.Set(m_pNObj, "SOpacity", value); } }

        public unsafe void SetQuad(UInt64 index, PDF_Quad quad) { SX_PDF_LIB.Engine.SetQuads(m_pNObj, index, 1, new[] { quad }); }

        public unsafe void SetSelection(ISelection pSel, UInt64 start, UInt64 count) { SX_PDF_LIB.Engine.SetQuads(m_pNObj, 0, QuadCount, SX_PDF_LIB.Engine.GetQuads(((CSelection)pSel).m_pNObj, start, count)); }
    }
}
