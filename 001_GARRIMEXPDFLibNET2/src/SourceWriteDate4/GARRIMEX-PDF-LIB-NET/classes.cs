using System;
using System.Drawing;
using System.IO;
using SX_PDF_LIB_NET.Native;
using Engine = SX_PDF_LIB.Engine;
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

        public unsafe IActions GetActions(PDF_EVENT_TYPE eType) { return new CActions(Engine.Actions(m_pNObj, eType)); }

        public unsafe string Title { get { return Engine.Get<string>(m_pNObj, "/Title"); } set { Engine.Set(m_pNObj, "/Title", value); } }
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

        public unsafe int BackColor { get { return Engine.Get<int>(m_pNObj, "BackColor"); } set { Engine.Set(m_pNObj, "BackColor", value); } }

        public unsafe double BottomMargin { get { return Engine.Get<double>(m_pNObj, "BottomMargin"); } set { Engine.Set(m_pNObj, "BottomMargin", value); } }

        public unsafe void ExportImage(System.IO.Stream pStream, ulong iPageIndex, ulong iPages, IProgress pProg) { Run(pProg, p => { Engine.ExportImage(m_pNObj, null, CIStreamWrapper.Create(pStream), iPageIndex, iPages, p); return 0; }); }

        public unsafe void ExportImage(string sPath, ulong iPageIndex, ulong iPages, IProgress pProg) { Run(pProg, p => { Engine.ExportImage(m_pNObj, sPath, null, iPageIndex, iPages, p); return 0; }); }

        public unsafe void ExportText(System.IO.Stream pStream, ulong iPageIndex, ulong iPages, IProgress pProg) { Run(pProg, p => { Engine.ExportText(m_pNObj, null, CIStreamWrapper.Create(pStream), iPageIndex, iPages, p); return 0; }); }

        public unsafe void ExportText(string sPath, ulong iPageIndex, ulong iPages, IProgress pProg) { Run(pProg, p => { Engine.ExportText(m_pNObj, sPath, null, iPageIndex, iPages, p); return 0; }); }

        public unsafe PDF_HTML_FLAGS HTMLFlags { get { return Engine.Get<PDF_HTML_FLAGS>(m_pNObj, "HTMLFlags"); } set { Engine.Set(m_pNObj, "HTMLFlags", value); } }

        public unsafe double HTMLOverlap { get { return Engine.Get<double>(m_pNObj, "HTMLOverlap"); } set { Engine.Set(m_pNObj, "HTMLOverlap", value); } }

        public unsafe int ImageBackColor { get { return Engine.Get<int>(m_pNObj, "ImageBackColor"); } set { Engine.Set(m_pNObj, "ImageBackColor", value); } }

        public unsafe ulong ImageCropHeight { get { return Engine.Get<ulong>(m_pNObj, "ImageCropHeight"); } set { Engine.Set(m_pNObj, "ImageCropHeight", value); } }

        public unsafe ulong ImageCropWidth { get { return Engine.Get<ulong>(m_pNObj, "ImageCropWidth"); } set { Engine.Set(m_pNObj, "ImageCropWidth", value); } }

        public unsafe ulong ImageCropX { get { return Engine.Get<ulong>(m_pNObj, "ImageCropX"); } set { Engine.Set(m_pNObj, "ImageCropX", value); } }

        public unsafe ulong ImageCropY { get { return Engine.Get<ulong>(m_pNObj, "ImageCropY"); } set { Engine.Set(m_pNObj, "ImageCropY", value); } }

        public unsafe bool ImageEnableCrop { get { return Engine.Get<bool>(m_pNObj, "ImageEnableCrop"); } set { Engine.Set(m_pNObj, "ImageEnableCrop", value); } }

        public unsafe PDF_IMAGEFILEFORMAT ImageFileFormat { get { return Engine.Get<PDF_IMAGEFILEFORMAT>(m_pNObj, "ImageFileFormat"); } set { Engine.Set(m_pNObj, "ImageFileFormat", value); } }

        public unsafe PDF_IMAGE_FLAGS ImageFlags { get { return Engine.Get<PDF_IMAGE_FLAGS>(m_pNObj, "ImageFlags"); } set { Engine.Set(m_pNObj, "ImageFlags", value); } }

        public unsafe PDF_HALIGN ImageHAlign { get { return Engine.Get<PDF_HALIGN>(m_pNObj, "ImageHAlign"); } set { Engine.Set(m_pNObj, "ImageHAlign", value); } }

        public unsafe double ImageHDPI { get { return Engine.Get<double>(m_pNObj, "ImageHDPI"); } set { Engine.Set(m_pNObj, "ImageHDPI", value); } }

        public unsafe PDF_IMAGEIMPORTMODE ImageImportMode { get { return Engine.Get<PDF_IMAGEIMPORTMODE>(m_pNObj, "ImageImportMode"); } set { Engine.Set(m_pNObj, "ImageImportMode", value); } }

        public unsafe ulong ImageQuality { get { return Engine.Get<ulong>(m_pNObj, "ImageQuality"); } set { Engine.Set(m_pNObj, "ImageQuality", value); } }

        public unsafe PDF_VALIGN ImageVAlign { get { return Engine.Get<PDF_VALIGN>(m_pNObj, "ImageVAlign"); } set { Engine.Set(m_pNObj, "ImageVAlign", value); } }

        public unsafe double ImageVDPI { get { return Engine.Get<double>(m_pNObj, "ImageVDPI"); } set { Engine.Set(m_pNObj, "ImageVDPI", value); } }

        public unsafe ulong ImportHTML(string sURL, ulong iBeforePage, string sRefPrinterName, IProgress pProg) { return Run(pProg, p => Engine.ImportHTML(m_pNObj, sURL, iBeforePage, p)); }

        public unsafe ulong ImportImage(System.IO.Stream pStream, ulong iBeforePage, IProgress pProg) { return Run(pProg, p => Engine.ImportImage(m_pNObj, null, CIStreamWrapper.Create(pStream), iBeforePage, p)); }

        public unsafe ulong ImportImage(string sPath, ulong iBeforePage, IProgress pProg) { return Run(pProg, p => Engine.ImportImage(m_pNObj, sPath, null, iBeforePage, p)); }

        public unsafe ulong ImportText(System.IO.Stream pStream, ulong iBeforePage, IProgress pProg) { return Run(pProg, p => Engine.ImportText(m_pNObj, null, CIStreamWrapper.Create(pStream), iBeforePage, p)); }

        public unsafe ulong ImportText(string sPath, ulong iBeforePage, IProgress pProg) { return Run(pProg, p => Engine.ImportText(m_pNObj, sPath, null, iBeforePage, p)); }

        public unsafe double LeftMargin { get { return Engine.Get<double>(m_pNObj, "LeftMargin"); } set { Engine.Set(m_pNObj, "LeftMargin", value); } }

        public unsafe PDF_ImageFormat PDFImageFormat { get { return Engine.Get<PDF_ImageFormat>(m_pNObj, "PDFImageFormat"); } set { Engine.Set(m_pNObj, "PDFImageFormat", value); } }

        public unsafe double PageHeight { get { return Engine.Get<double>(m_pNObj, "PageHeight"); } set { Engine.Set(m_pNObj, "PageHeight", value); } }

        public unsafe double PageWidth { get { return Engine.Get<double>(m_pNObj, "PageWidth"); } set { Engine.Set(m_pNObj, "PageWidth", value); } }

        public unsafe double RightMargin { get { return Engine.Get<double>(m_pNObj, "RightMargin"); } set { Engine.Set(m_pNObj, "RightMargin", value); } }

        public unsafe PDF_TEXTALIGN TextAlignment { get { return Engine.Get<PDF_TEXTALIGN>(m_pNObj, "TextAlignment"); } set { Engine.Set(m_pNObj, "TextAlignment", value); } }

        public unsafe UInt16 TextCodePage { get { return Engine.Get<UInt16>(m_pNObj, "TextCodePage"); } set { Engine.Set(m_pNObj, "TextCodePage", value); } }

        public unsafe int TextColor { get { return Engine.Get<int>(m_pNObj, "TextColor"); } set { Engine.Set(m_pNObj, "TextColor", value); } }

        public unsafe double TextExtColumnMargin { get { return Engine.Get<double>(m_pNObj, "TextExtColumnMargin"); } set { Engine.Set(m_pNObj, "TextExtColumnMargin", value); } }

        public unsafe ulong TextExtColumns { get { return Engine.Get<ulong>(m_pNObj, "TextExtColumns"); } set { Engine.Set(m_pNObj, "TextExtColumns", value); } }

        public unsafe bool TextExtEnable { get { return Engine.Get<bool>(m_pNObj, "TextExtEnable"); } set { Engine.Set(m_pNObj, "TextExtEnable", value); } }

        public unsafe double TextExtLineSpacing { get { return Engine.Get<double>(m_pNObj, "TextExtLineSpacing"); } set { Engine.Set(m_pNObj, "TextExtLineSpacing", value); } }

        public unsafe double TextExtParagraphStartIntent { get { return Engine.Get<double>(m_pNObj, "TextExtParagraphStartIntent"); } set { Engine.Set(m_pNObj, "TextExtParagraphStartIntent", value); } }

        public unsafe double TextExtSpaceAfterParagraph { get { return Engine.Get<double>(m_pNObj, "TextExtSpaceAfterParagraph"); } set { Engine.Set(m_pNObj, "TextExtSpaceAfterParagraph", value); } }

        public unsafe double TextExtSpaceBeforeParagraph { get { return Engine.Get<double>(m_pNObj, "TextExtSpaceBeforeParagraph"); } set { Engine.Set(m_pNObj, "TextExtSpaceBeforeParagraph", value); } }

        public unsafe PDF_TEXTFILEFORMAT TextFileFormat { get { return Engine.Get<PDF_TEXTFILEFORMAT>(m_pNObj, "TextFileFormat"); } set { Engine.Set(m_pNObj, "TextFileFormat", value); } }

        public unsafe string TextFontFace { get { return Engine.Get<string>(m_pNObj, "TextFontFace"); } set { Engine.Set(m_pNObj, "TextFontFace", value); } }

        public unsafe double TextFontSize { get { return Engine.Get<double>(m_pNObj, "TextFontSize"); } set { Engine.Set(m_pNObj, "TextFontSize", value); } }

        public unsafe PDF_FONT_STYLE TextFontStyle { get { return Engine.Get<PDF_FONT_STYLE>(m_pNObj, "TextFontStyle"); } set { Engine.Set(m_pNObj, "TextFontStyle", value); } }

        public unsafe string TextLineBreak { get { return Engine.Get<string>(m_pNObj, "TextLineBreak"); } set { Engine.Set(m_pNObj, "TextLineBreak", value); } }

        public unsafe string TextSeparator { get { return Engine.Get<string>(m_pNObj, "TextSeparator"); } set { Engine.Set(m_pNObj, "TextSeparator", value); } }

        public unsafe double TopMargin { get { return Engine.Get<double>(m_pNObj, "TopMargin"); } set { Engine.Set(m_pNObj, "TopMargin", value); } }
    }


    class CPDFPrinter : IPDFPrinter
    {
        private unsafe SX_PDF_LIB.IPDFPrinter* m_pNObj = null;

        internal unsafe CPDFPrinter(SX_PDF_LIB.IPDFPrinter* pNObj)
        {
            m_pNObj = pNObj;
        }

        public unsafe bool DetectLinks { get { return Engine.Get<bool>(m_pNObj, "DetectLinks"); } set { Engine.Set(m_pNObj, "DetectLinks", value); } }

        public unsafe void EndDoc() { Engine.PrinterEndDoc(m_pNObj); }

        public unsafe void EndPage(IProgress pProg)
        {
            CNPDFProgressWrapper* pProgress = CNPDFProgressWrapper.Create(pProg);
            try
            {
                Engine.PrinterEndPage(m_pNObj, pProgress);
            }
            finally
            {
                CNPDFProgressWrapper.Free(pProgress);
            }
        }

        public unsafe PDF_LinkDesign LinksDesign { get { return Engine.Get<PDF_LinkDesign>(m_pNObj, "LinksDesign"); } set { Engine.Set(m_pNObj, "LinksDesign", value); } }

        public unsafe string LinksPrefix { get { return Engine.Get<string>(m_pNObj, "LinksPrefix"); } set { Engine.Set(m_pNObj, "LinksPrefix", value); } }

        public unsafe void StartDoc() { Engine.PrinterStartDoc(m_pNObj); }

        public unsafe System.Drawing.Graphics StartGdiplusPage(double dWidth, double dHeight) { return Engine.PrinterStartPage(m_pNObj, new PDF_Rect { dRight = dWidth, dTop = dHeight }); }

        public unsafe System.Drawing.Graphics StartPage(System.Drawing.Graphics pgrRef) { return Engine.PrinterStartPage(m_pNObj, Engine.PrinterBounds(pgrRef)); }

        public unsafe System.Drawing.Graphics StartPage(System.Drawing.Graphics pgrRef, PDF_Rect bounds) { return Engine.PrinterStartPage(m_pNObj, bounds); }

        public unsafe IntPtr StartPage(IntPtr hdcRef) { return Engine.PrinterStartHdcPage(m_pNObj, Engine.PrinterBounds(hdcRef)); }

        public unsafe IntPtr StartPage(IntPtr hdcRef, PDF_Rect bounds) { return Engine.PrinterStartHdcPage(m_pNObj, bounds); }

        public unsafe IntPtr StartPage(double dWidth, double dHeight) { return Engine.PrinterStartHdcPage(m_pNObj, new PDF_Rect { dRight = dWidth, dTop = dHeight }); }
    }


    class CSelection : ISelection
    {
        internal unsafe SX_PDF_LIB.ISelection* m_pNObj;

        internal unsafe CSelection(SX_PDF_LIB.ISelection* pNObj)
        {
            m_pNObj = pNObj;
        }

        public unsafe void Clear() { Engine.SetQuads(m_pNObj, 0, QuadCount, new PDF_Quad[0]); }

        public unsafe void GetQuad(UInt64 index, ref PDF_Quad pquad) { pquad = Engine.GetQuads(m_pNObj, index, 1)[0]; }

        public unsafe PDF_Rect GetSelectionBox() { return Engine.SelectionBox(m_pNObj); }

        public unsafe void InsertQuad(UInt64 index, PDF_Quad quad) { Engine.SetQuads(m_pNObj, index, 0, new[] { quad }); }

        public unsafe void InsertSelection(UInt64 index, ISelection pSel, UInt64 start, UInt64 count) { Engine.SetQuads(m_pNObj, index, 0, Engine.GetQuads(((CSelection)pSel).m_pNObj, start, count)); }

        public unsafe Boolean PtInSelection(Double dX, Double dY) { return Engine.PtInSelection(m_pNObj, dX, dY); }

        public unsafe UInt64 QuadCount { get { return Engine.QuadCount(m_pNObj); } }

        public unsafe void RemoveQuad(UInt64 index) { Engine.SetQuads(m_pNObj, index, 1, new PDF_Quad[0]); }

        public unsafe void RemoveSelection(UInt64 start, UInt64 count) { Engine.SetQuads(m_pNObj, start, count, new PDF_Quad[0]); }

        public unsafe PDF_Color SColor { get { return Engine.Get<PDF_Color>(m_pNObj, "SColor"); } set { Engine.Set(m_pNObj, "SColor", value); } }

        public unsafe UInt64 SOpacity { get { return Engine.Get<UInt64>(m_pNObj, "SOpacity"); } set { Engine.Set(m_pNObj, "SOpacity", value); } }

        public unsafe void SetQuad(UInt64 index, PDF_Quad quad) { Engine.SetQuads(m_pNObj, index, 1, new[] { quad }); }

        public unsafe void SetSelection(ISelection pSel, UInt64 start, UInt64 count) { Engine.SetQuads(m_pNObj, 0, QuadCount, Engine.GetQuads(((CSelection)pSel).m_pNObj, start, count)); }
    }
}
