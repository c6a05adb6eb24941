/*
 * Exercises the annotation wrappers from start to finish. Each test builds a one-page document
 * through the Library base helpers and sets properties on typed annotations. It then checks them
 * after a reload, in the saved document's bytes, or with outside tools. The first test also adds
 * every annotation kind by its bit flag, checks indexes after a removal, and renders a painted
 * square with pdftoppm. The second checks the callout and font entries written for a free-text
 * annotation.
 */
using System;
using System.Drawing;
using System.IO;
using Xunit;
using static SX_PDF_LIB_NET.PDF_ANNOTATION_TYPE;
using static SX_PDF_LIB_NET.PDFExceptionType;

namespace SX_PDF_LIB_NET.Tests
{
    public class AnnotationsTests : Library
    {
        private static PDF_Pos Pos(double x, double y) => new PDF_Pos { dX = x, dY = y };

        /// <summary>
        /// Passes only when the action throws PDFException and its Type equals eType; any other
        /// exception fails inside Assert.Throws itself.
        /// </summary>
        private static void Throws(PDFExceptionType eType, Action pAction) => Assert.Equal(eType, Assert.Throws<PDFException>(pAction).Type);

        [Fact]
        public void KindsKeepValuesAndPaintAppearances()
        {
            IDocument pDoc = NewDocument();
            IPage p = pDoc.Pages.GetItem(pDoc.Pages.Add(612, 792));
            p.Comments.GetItem(p.Comments.Add()).IconType = PDF_COMMENT_TYPE.PDF_COMMENT_TYPE_KEY;
            p.Lines.GetItem(p.Lines.Add()).EndLineEndingStyle = PDF_LINE_ENDING_STYLE.PDF_LINE_ENDING_STYLE_OPENARROW;
            IInk k = p.Inks.GetItem(p.Inks.Add());
            k.InsertStroke(0);
            k.InsertPoint(0, 0, Pos(3, 4));
            k.InsertStroke(1);
            // Stroke 0 holds one point, so position 2 is past its end and is expected to be
            // rejected.
            Throws(PDF_OUTOFRANGE, () => k.InsertPoint(0, 2, Pos(1, 1)));
            IPolygon g = p.Polygons.GetItem(p.Polygons.Add());
            g.InsertVertex(0, Pos(50, 0));
            // Inserting again at 0 pushes (50,0) to index 1, so vertex 0 is (25,40); the dY of 40
            // checked after the reload depends on this order.
            g.InsertVertex(0, Pos(25, 40));
            IHighlight h = p.Highlights.GetItem(p.Highlights.Add());
            h.GetMarkupArea().InsertQuad(0, new PDF_Quad { sP1 = Pos(10, 40), sP2 = Pos(80, 40), sP3 = Pos(10, 10), sP4 = Pos(80, 10) });
            h.GetMarkupArea().InsertQuad(1, new PDF_Quad { sP1 = Pos(10, 60), sP2 = Pos(80, 60), sP3 = Pos(10, 50), sP4 = Pos(80, 50) });
            h.Refresh(false);
            // Expected to be the bounding box of both quads: x runs from 10 to 80 and y from 10
            // (first quad) to 60 (second quad).
            Assert.Equal(new PDF_Rect { dLeft = 10, dBottom = 10, dRight = 80, dTop = 60 }, ((IAnnotation)h).RectArea);
            h.Refresh(true);
            p.Attachments.GetItem(p.Attachments.Add()).SetData(new MemoryStream(new byte[] { 1, 2, 3 }));
            // References taken before the reload are not reused; page, ink and polygon are fetched
            // again from the reloaded document.
            pDoc = Reload(pDoc);
            p = pDoc.Pages.GetItem(0);
            k = p.Inks.GetItem(0);
            g = p.Polygons.GetItem(0);
            MemoryStream pData = new MemoryStream();
            p.Attachments.GetItem(0).GetData(pData);
            Assert.Equal((3, 2ul), (pData.ToArray()[2], p.Highlights.GetItem(0).GetMarkupArea().QuadCount));
            Assert.Equal(("Key", PDF_LINE_ENDING_STYLE.PDF_LINE_ENDING_STYLE_OPENARROW, 2ul, 4.0, 2ul, 40.0), (p.Comments.GetItem(0).Name, p.Lines.GetItem(0).EndLineEndingStyle, k.StrokeCount, k.GetPoint(0, 0).dY, g.VertexCount, g.GetVertex(0).dY));
            IAnnotations a = p.Annotations;
            p.Inks.Remove(0);
            // The page held comment, line, ink, polygon, highlight and attachment (6 annotations);
            // removing the ink leaves 5 and moves the polygon from index 3 to 2.
            Assert.Equal((PDF_ANNOTATION_POLYGON, 5ul, 2ul), (a.GetItemType(2), a.Count, a.IndexOf((IAnnotation)g)));
            // Entry i names the kind for flag 1 << i, so Square at index 11 is flag 2048; a "-"
            // entry has no wrapper type, so it only has to be added without error.
            string[] kinds = "Link Comment Stamp - Watermark Attachment Sound Movie 3DArtwork FreeText Line Square Circle Polygon PolyLine Highlight Underline Squiggly StrikeOut Caret Ink - Screen".Split(' ');
            for (int i = 0; i < kinds.Length; i++)
            {
                Type t = typeof(IAnnotation).Assembly.GetType("SX_PDF_LIB_NET.I" + kinds[i]);
                // A null type covers kinds with no interface in the wrapper assembly.
                Assert.True(t == null || t.IsInstanceOfType(a.GetItem(a.Add((PDF_ANNOTATION_TYPE)(1 << i)))));
            }
            Throws(PDF_INVALIDUSE, () => a.Add(PDF_ANNOTATION_CONTROL));
            Throws(PDF_OUTOFRANGE, () => a.GetItemByHandle((IntPtr)64));
            IAnnotation pSquare = a.GetItem(a.Add(PDF_ANNOTATION_SQUARE));
            pSquare.RectArea = new PDF_Rect { dLeft = 300, dBottom = 100, dRight = 400, dTop = 200 };
            IPDFCanvas pCanvas = pSquare.GetCanvas();
            // Releasing a context before any GetContext call is expected to fail.
            Throws(PDF_INVALIDUSE, () => pCanvas.ReleaseContext(null));
            pCanvas.PaintClipArt(PDF_STAMP_TYPE.PDF_STAMP_TYPE_APPROVED);
            pCanvas.SetOpacity(50);
            using (Graphics c = Graphics.FromHdc(pCanvas.GetContext(9, 9)))
            {
                c.FillRectangle(Brushes.Red, 0, 0, 9, 9);
            }
            pCanvas.ReleaseContext(null);
            string sPath = TempFile(".pdf");
            pDoc.Save(sPath, null, null);
            // At 72 dpi one pixel is one point, so x=350 and y=640 from the top maps to PDF point
            // (350, 152), inside the square's 300..400 by 100..200 rectangle.
            System.Diagnostics.Process.Start("pdftoppm", "-r 72 -singlefile -x 350 -y 640 -W 1 -H 1 " + sPath + " " + sPath).WaitForExit();
            // Code page 28591 maps each byte to one char, so the last three chars are the pixel's
            // RGB bytes: red at 50% opacity over white.
            Assert.EndsWith("\xff\x7f\x7f", File.ReadAllText(sPath + ".ppm", System.Text.Encoding.GetEncoding(28591)));
            // Exactly one annotation on the page must carry a normal appearance stream.
            Assert.Single(UglyToad.PdfPig.PdfDocument.Open(sPath).GetPage(1).GetAnnotations(), n => n.HasNormalAppearance);
        }

        [Fact]
        public void FreeTextWritesCalloutAndFont()
        {
            IDocument pDoc = NewDocument();
            IPage p = pDoc.Pages.GetItem(pDoc.Pages.Add(612, 792));
            IFreeText f = p.FreeTexts.GetItem(p.FreeTexts.Add());
            f.CalloutStartPoint = Pos(1, 2);
            f.CalloutEndPoint = Pos(3, 4);
            f.Font = new GdiInterop.LOGFONT { lfHeight = -14, lfFaceName = "DejaVu Sans" };
            Func<string> pText = () => System.Text.Encoding.ASCII.GetString(Bytes(pDoc));
            // Without a knee point the callout line lists only start and end.
            Assert.Matches(@"/CL\[1 2 3 4\]", pText());
            f.CalloutKneePoint = Pos(5, 6);
            // The knee goes between start and end; the font name is written without its space, and
            // lfHeight -14 becomes size 14.
            Assert.Matches(@"/CL\[1 2 5 6 3 4\].*/DA\(/DejaVuSans 14 Tf", pText());
        }
    }
}
