using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using Xunit;
using static SX_PDF_LIB_NET.PDF_ANNOTATION_TYPE;
using static SX_PDF_LIB_NET.PDFExceptionType;

namespace SX_PDF_LIB_NET.Tests
{
    public class AnnotationsTests : Library
    {
        private static PDF_Pos Pos(double x, double y) { return new PDF_Pos { dX = x, dY = y }; }

        private static PDF_Quad Quad(double l, double b, double r, double t) { return new PDF_Quad { sP1 = Pos(l, t), sP2 = Pos(r, t), sP3 = Pos(l, b), sP4 = Pos(r, b) }; }

        private static void Throws(PDFExceptionType eType, Action pAction) { Assert.Equal(eType, Assert.Throws<PDFException>(pAction).Type); }

        [Fact]
        public void EachKindKeepsItsValuesAndPaintsItsAppearance()
        {
            IDocument pDoc = NewDocument();
            IPage p = pDoc.Pages.GetItem(pDoc.Pages.Add(612, 792));
            p.Comments.GetItem(p.Comments.Add()).IconType = PDF_COMMENT_TYPE.PDF_COMMENT_TYPE_KEY;
            p.Lines.GetItem(p.Lines.Add()).EndLineEndingStyle = PDF_LINE_ENDING_STYLE.PDF_LINE_ENDING_STYLE_OPENARROW;
            IInk k = p.Inks.GetItem(p.Inks.Add());
            k.InsertStroke(0);
            k.InsertStroke(0);
            k.InsertPoint(1, 0, Pos(3, 4));
            Throws(PDF_OUTOFRANGE, () => k.InsertPoint(1, 2, Pos(1, 1)));
            IPolygon g = p.Polygons.GetItem(p.Polygons.Add());
            g.InsertVertex(0, Pos(50, 0));
            g.InsertVertex(0, Pos(25, 40));
            ITextMarkupAnnotation h = (ITextMarkupAnnotation)p.Highlights.GetItem(p.Highlights.Add());
            h.GetMarkupArea().InsertQuad(0, Quad(10, 10, 50, 20));
            h.GetMarkupArea().InsertQuad(1, Quad(30, 30, 80, 40));
            h.Refresh(false);
            PDF_Rect r = ((IAnnotation)h).RectArea;
            Assert.Equal((10.0, 10.0, 80.0, 40.0), (r.dLeft, r.dBottom, r.dRight, r.dTop));
            h.Refresh(true);
            p.Attachments.GetItem(p.Attachments.Add()).SetData(new MemoryStream(new byte[] { 1, 250 }));

            pDoc = Reload(pDoc);
            p = pDoc.Pages.GetItem(0);
            k = p.Inks.GetItem(0);
            g = p.Polygons.GetItem(0);
            MemoryStream pData = new MemoryStream();
            p.Attachments.GetItem(0).GetData(pData);
            Assert.Equal(("Key", PDF_LINE_ENDING_STYLE.PDF_LINE_ENDING_STYLE_OPENARROW, 2ul, 0ul, 4.0), (p.Comments.GetItem(0).Name, p.Lines.GetItem(0).EndLineEndingStyle, k.StrokeCount, k.GetPointCount(0), k.GetPoint(1, 0).dY));
            Assert.Equal((2ul, 40.0, 2ul, "1 250"), (g.VertexCount, g.GetVertex(0).dY, ((ITextMarkupAnnotation)p.Highlights.GetItem(0)).GetMarkupArea().QuadCount, string.Join(" ", pData.ToArray())));
            IAnnotations a = p.Annotations;
            p.Inks.Remove(0);
            Assert.Equal((PDF_ANNOTATION_POLYGON, 5ul, 2ul), (a.GetItemType(2), a.Count, a.IndexOf((IAnnotation)g)));
            string[] kinds = "Link Comment Stamp Widget Watermark Attachment Sound Movie 3DArtwork FreeText Line Square Circle Polygon PolyLine Highlight Underline Squiggly StrikeOut Caret Ink Annotation Screen".Split(' ');
            for (int i = 0; i < kinds.Length; i++)
            {
                Type t = typeof(IAnnotation).Assembly.GetType("SX_PDF_LIB_NET.I" + kinds[i]);
                Assert.True(t == null || t.IsInstanceOfType(a.GetItem(a.Add((PDF_ANNOTATION_TYPE)(1 << i)))));
            }
            Throws(PDF_INVALIDUSE, () => a.Add(PDF_ANNOTATION_CONTROL));
            Throws(PDF_OUTOFRANGE, () => a.GetItemByHandle(new IntPtr(64)));
            IPDFCanvas pCanvas = a.GetItem(a.Add(PDF_ANNOTATION_SQUARE)).GetCanvas();
            Throws(PDF_INVALIDUSE, () => pCanvas.ReleaseContext(null));
            pCanvas.PaintClipArt(PDF_STAMP_TYPE.PDF_STAMP_TYPE_APPROVED);
            using (Graphics c = Graphics.FromHdc(pCanvas.GetContext(20, 20)))
            {
                c.FillRectangle(Brushes.Red, 0, 0, 20, 20);
            }
            pCanvas.ReleaseContext(null);
            string sPath = TempFile(".pdf");
            pDoc.Save(sPath, null, null);
            Process.Start("pdftoppm", "-r 72 -singlefile -x 150 -y 640 -W 1 -H 1 " + sPath + " " + sPath).WaitForExit();
            Assert.EndsWith("\xff\0\0", File.ReadAllText(sPath + ".ppm", System.Text.Encoding.GetEncoding(28591)));
            Assert.Single(UglyToad.PdfPig.PdfDocument.Open(sPath).GetPage(1).GetAnnotations(), n => n.HasNormalAppearance);
        }
    }
}
