// Stand-in for the native engine SX_PDF_LIB: the PDF printer. The native engine turns what a caller draws
// on a page's GDI or GDI+ surface into PDF content. This stand-in hands out a Graphics (or its HDC) over a
// white Bitmap of the page size at 150 dpi and, at EndPage, places that Bitmap as an image filling a new
// page of the document.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using SX_PDF_LIB_NET;

namespace SX_PDF_LIB
{
    // The printer of a document: whether a document is being printed, and the page being drawn.
    internal sealed class PdfPrinter
    {
        internal IntPtr Doc;
        internal bool Started;
        internal Bitmap Surface;
        internal Graphics Graphics;
        internal IntPtr Hdc;
        internal PDF_Rect Size;
    }

    internal static unsafe partial class Engine
    {
        private const float PrinterDpi = 150;

        internal static IPDFPrinter* Printer(IDocument* pDoc)
        {
            Dictionary<string, object> pBag = Bag(Obj(pDoc));
            object pPrinter;
            if (!pBag.TryGetValue("Printer", out pPrinter))
            {
                pBag["Printer"] = pPrinter = new PdfPrinter { Doc = (IntPtr)pDoc };
            }
            return Ptr<IPDFPrinter>(pPrinter);
        }

        internal static void PrinterStartDoc(IPDFPrinter* p)
        {
            Obj<PdfPrinter>(p).Started = true;
        }

        // A surface of the bounds' size in points, drawn on in points from the top left: a scale transform
        // over the 150 dpi pixels of a Bitmap that says 72 dpi, so that fonts sized in points come out right.
        internal static Graphics PrinterStartPage(IPDFPrinter* p, PDF_Rect sBounds)
        {
            PdfPrinter pPrinter = Obj<PdfPrinter>(p);
            if (!pPrinter.Started || pPrinter.Surface != null)
            {
                throw Fail(PDFExceptionType.PDF_INVALIDUSE, "StartPage needs StartDoc and the last page ended");
            }
            pPrinter.Size = new PDF_Rect { dRight = Math.Abs(sBounds.dRight - sBounds.dLeft), dTop = Math.Abs(sBounds.dTop - sBounds.dBottom) };
            pPrinter.Surface = new Bitmap(Math.Max(1, (int)Math.Round(pPrinter.Size.dRight * PrinterDpi / 72)), Math.Max(1, (int)Math.Round(pPrinter.Size.dTop * PrinterDpi / 72)));
            pPrinter.Surface.SetResolution(72, 72);
            pPrinter.Graphics = Graphics.FromImage(pPrinter.Surface);
            pPrinter.Graphics.Clear(Color.White);
            pPrinter.Graphics.ScaleTransform(PrinterDpi / 72, PrinterDpi / 72);
            return pPrinter.Graphics;
        }

        internal static IntPtr PrinterStartHdcPage(IPDFPrinter* p, PDF_Rect sBounds)
        {
            return Obj<PdfPrinter>(p).Hdc = PrinterStartPage(p, sBounds).GetHdc();
        }

        // The size in points of what a reference surface shows.
        internal static PDF_Rect PrinterBounds(Graphics pgrRef)
        {
            RectangleF sVisible = pgrRef.VisibleClipBounds;
            PointF[] corners = { sVisible.Location, new PointF(sVisible.Right, sVisible.Bottom) };
            pgrRef.TransformPoints(CoordinateSpace.Device, CoordinateSpace.Page, corners);
            return new PDF_Rect { dRight = (corners[1].X - corners[0].X) * 72 / pgrRef.DpiX, dTop = (corners[1].Y - corners[0].Y) * 72 / pgrRef.DpiY };
        }

        internal static PDF_Rect PrinterBounds(IntPtr hdcRef)
        {
            using (Graphics pgrRef = Graphics.FromHdc(hdcRef))
            {
                return PrinterBounds(pgrRef);
            }
        }

        // Stand-in for the engine's conversion of the drawing: a new page of the size asked, which the
        // drawing fills as an image.
        internal static void PrinterEndPage(IPDFPrinter* p, CNPDFProgressWrapper* pProg)
        {
            PdfPrinter pPrinter = Obj<PdfPrinter>(p);
            if (pPrinter.Surface == null)
            {
                throw Fail(PDFExceptionType.PDF_INVALIDUSE, "EndPage without StartPage");
            }
            Progress(pProg, 0);
            if (pPrinter.Hdc != IntPtr.Zero)
            {
                pPrinter.Graphics.ReleaseHdc(pPrinter.Hdc);
                pPrinter.Hdc = IntPtr.Zero;
            }
            pPrinter.Graphics.Dispose();
            PdfDocument pDoc = Obj<PdfDocument>((void*)pPrinter.Doc);
            PdfPage pPage = pDoc.AddPage();
            pPage.MediaBox = new PdfRectangle(new XRect(0, 0, pPrinter.Size.dRight, pPrinter.Size.dTop));
            PdfDictionary pImage = NewIndirect(pDoc);
            WriteImage(pImage, pPrinter.Surface, new PDF_ImageFormat { eFormat = PDF_IMAGE_FORMAT.PDF_IMAGE_FORMAT_ZIP });
            Progress(pProg, 50);
            AppendContent(pPage, PictureContent(pPrinter.Size, AddPageResource(pPage, "/XObject", pImage, "SxIm")));
            pPrinter.Surface.Dispose();
            pPrinter.Surface = null;
            Progress(pProg, 100);
        }

        // Ends the document, and the page being drawn if there is one.
        internal static void PrinterEndDoc(IPDFPrinter* p)
        {
            PdfPrinter pPrinter = Obj<PdfPrinter>(p);
            if (!pPrinter.Started)
            {
                throw Fail(PDFExceptionType.PDF_INVALIDUSE, "EndDoc without StartDoc");
            }
            if (pPrinter.Surface != null)
            {
                PrinterEndPage(p, null);
            }
            pPrinter.Started = false;
        }
    }
}
