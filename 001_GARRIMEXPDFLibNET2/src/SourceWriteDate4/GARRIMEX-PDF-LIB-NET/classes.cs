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



        public IBookmarks Childs
        {
            get { throw new System.NotImplementedException(); }
        }

        public ILinkDest Destination
        {
            get { throw new System.NotImplementedException(); }
        }

        public IActions GetActions(PDF_EVENT_TYPE eType)
        {
            throw new System.NotImplementedException();
        }

        public string Title
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }
    }


    class CPDFConverter : IPDFConverter
    {
        private unsafe SX_PDF_LIB.IPDFConverter* m_pNObj = null;

        internal unsafe CPDFConverter(SX_PDF_LIB.IPDFConverter* pNObj)
        {
            m_pNObj = pNObj;
        }

        public int BackColor
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public double BottomMargin
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public void ExportImage(System.IO.Stream pStream, ulong iPageIndex, ulong iPages, IProgress pProg)
        {
            throw new System.NotImplementedException();
        }

        public void ExportImage(string sPath, ulong iPageIndex, ulong iPages, IProgress pProg)
        {
            throw new System.NotImplementedException();
        }

        public void ExportText(System.IO.Stream pStream, ulong iPageIndex, ulong iPages, IProgress pProg)
        {
            throw new System.NotImplementedException();
        }

        public void ExportText(string sPath, ulong iPageIndex, ulong iPages, IProgress pProg)
        {
            throw new System.NotImplementedException();
        }

        public PDF_HTML_FLAGS HTMLFlags
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public double HTMLOverlap
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public int ImageBackColor
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public ulong ImageCropHeight
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public ulong ImageCropWidth
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public ulong ImageCropX
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public ulong ImageCropY
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public bool ImageEnableCrop
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public PDF_IMAGEFILEFORMAT ImageFileFormat
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public PDF_IMAGE_FLAGS ImageFlags
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public PDF_HALIGN ImageHAlign
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public double ImageHDPI
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public PDF_IMAGEIMPORTMODE ImageImportMode
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public ulong ImageQuality
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public PDF_VALIGN ImageVAlign
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public double ImageVDPI
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public ulong ImportHTML(string sURL, ulong iBeforePage, string sRefPrinterName, IProgress pProg)
        {
            throw new System.NotImplementedException();
        }

        public ulong ImportImage(System.IO.Stream pStream, ulong iBeforePage, IProgress pProg)
        {
            throw new System.NotImplementedException();
        }

        public ulong ImportImage(string sPath, ulong iBeforePage, IProgress pProg)
        {
            throw new System.NotImplementedException();
        }

        public ulong ImportText(System.IO.Stream pStream, ulong iBeforePage, IProgress pProg)
        {
            throw new System.NotImplementedException();
        }

        public ulong ImportText(string sPath, ulong iBeforePage, IProgress pProg)
        {
            throw new System.NotImplementedException();
        }

        public double LeftMargin
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public PDF_ImageFormat PDFImageFormat
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public double PageHeight
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public double PageWidth
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public double RightMargin
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public PDF_TEXTALIGN TextAlignment
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public UInt16 TextCodePage
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public int TextColor
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public double TextExtColumnMargin
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public ulong TextExtColumns
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public bool TextExtEnable
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public double TextExtLineSpacing
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public double TextExtParagraphStartIntent
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public double TextExtSpaceAfterParagraph
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public double TextExtSpaceBeforeParagraph
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public PDF_TEXTFILEFORMAT TextFileFormat
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public string TextFontFace
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public double TextFontSize
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public PDF_FONT_STYLE TextFontStyle
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public string TextLineBreak
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public string TextSeparator
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public double TopMargin
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }
    }


    class CPDFPrinter : IPDFPrinter
    {
        private unsafe SX_PDF_LIB.IPDFPrinter* m_pNObj = null;

        internal unsafe CPDFPrinter(SX_PDF_LIB.IPDFPrinter* pNObj)
        {
            m_pNObj = pNObj;
        }

        public bool DetectLinks
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public void EndDoc()
        {
            throw new System.NotImplementedException();
        }

        public void EndPage(IProgress pProg)
        {
            throw new System.NotImplementedException();
        }

        public PDF_LinkDesign LinksDesign
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public string LinksPrefix
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public void StartDoc()
        {
            throw new System.NotImplementedException();
        }

        public System.Drawing.Graphics StartGdiplusPage(double dWidth, double dHeight)
        {
            throw new System.NotImplementedException();
        }

        public System.Drawing.Graphics StartPage(System.Drawing.Graphics pgrRef)
        {
            throw new System.NotImplementedException();
        }

        public System.Drawing.Graphics StartPage(System.Drawing.Graphics pgrRef, PDF_Rect bounds)
        {
            throw new System.NotImplementedException();
        }

        public IntPtr StartPage(IntPtr hdcRef)
        {
            throw new System.NotImplementedException();
        }

        public IntPtr StartPage(IntPtr hdcRef, PDF_Rect bounds)
        {
            throw new System.NotImplementedException();
        }

        public IntPtr StartPage(double dWidth, double dHeight)
        {
            throw new System.NotImplementedException();
        }
    }


    class CSelection : ISelection
    {
        internal unsafe SX_PDF_LIB.ISelection* m_pNObj;

        internal unsafe CSelection(SX_PDF_LIB.ISelection* pNObj)
        {
            m_pNObj = pNObj;
        }

        public void Clear()
        {
            throw new System.NotImplementedException();
        }

        public void GetQuad(UInt64 index, ref PDF_Quad pquad)
        {
            throw new System.NotImplementedException();
        }

        public PDF_Rect GetSelectionBox()
        {
            throw new System.NotImplementedException();
        }

        public void InsertQuad(UInt64 index, PDF_Quad quad)
        {
            throw new System.NotImplementedException();
        }

        public void InsertSelection(UInt64 index, ISelection pSel, UInt64 start, UInt64 count)
        {
            throw new System.NotImplementedException();
        }

        public Boolean PtInSelection(Double dX, Double dY)
        {
            throw new System.NotImplementedException();
        }

        public UInt64 QuadCount
        {
            get { throw new System.NotImplementedException(); }
        }

        public void RemoveQuad(UInt64 index)
        {
            throw new System.NotImplementedException();
        }

        public void RemoveSelection(UInt64 start, UInt64 count)
        {
            throw new System.NotImplementedException();
        }

        public PDF_Color SColor
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public UInt64 SOpacity
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public void SetQuad(UInt64 index, PDF_Quad quad)
        {
            throw new System.NotImplementedException();
        }

        public void SetSelection(ISelection pSel, UInt64 start, UInt64 count)
        {
            throw new System.NotImplementedException();
        }
    }
}
