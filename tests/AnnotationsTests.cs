using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using UglyToad.PdfPig;
using Xunit;
using static SX_PDF_LIB_NET.PDF_ANNOTATION_TYPE;
using static SX_PDF_LIB_NET.PDFExceptionType;

namespace SX_PDF_LIB_NET.Tests
{
    public class AnnotationsTests : Library
    {
        private static PDF_Pos Pos(double x, double y) { return new PDF_Pos { dX = x, dY = y }; }

        private static PDF_Quad Quad(double l, double b, double r, double t) { return new PDF_Quad { sP1 = Pos(l, t), sP2 = Pos(r, t), sP3 = Pos(l, b), sP4 = Pos(r, b) }; }

        private static IAnnotation A(object o) { return (IAnnotation)o; }

        private static IMarkupAnnotation M(object o) { return (IMarkupAnnotation)o; }

        private static IPage NewPage(IDocument pDoc) { return pDoc.Pages.GetItem(pDoc.Pages.Add(612, 792)); }

        private static void Throws(PDFExceptionType eType, Action pAction) { Assert.Equal(eType, Assert.Throws<PDFException>(pAction).Type); }

        [Fact]
        public void ValuesOfEachKindSurviveSaveAndLoad()
        {
            IDocument pDoc = NewDocument();
            IPage pPage = NewPage(pDoc);
            IComment pComment = pPage.Comments.GetItem(pPage.Comments.Add());
            A(pComment).Text = "Look here";
            M(pComment).Author = "Ann";
            M(pComment).Opacity = 40;
            pComment.IconType = PDF_COMMENT_TYPE.PDF_COMMENT_TYPE_KEY;
            M(pComment).PopupRectArea = new PDF_Rect { dBottom = 600 };
            ILine pLine = pPage.Lines.GetItem(pPage.Lines.Add());
            pLine.StartPoint = Pos(10, 20);
            pLine.EndPoint = Pos(110, 220);
            pLine.EndLineEndingStyle = PDF_LINE_ENDING_STYLE.PDF_LINE_ENDING_STYLE_OPENARROW;
            IInk pInk = pPage.Inks.GetItem(pPage.Inks.Add());
            pInk.InsertStroke(0);
            pInk.InsertStroke(0);
            pInk.InsertPoint(1, 0, Pos(3, 4));
            Throws(PDF_OUTOFRANGE, () => pInk.InsertPoint(1, 2, Pos(1, 1)));
            pInk.SetPoint(0, 1, Pos(5, 6));
            IPolygon pPolygon = pPage.Polygons.GetItem(pPage.Polygons.Add());
            pPolygon.InsertVertex(0, Pos(50, 0));
            pPolygon.InsertVertex(0, Pos(25, 40));
            ISelection pArea = ((ITextMarkupAnnotation)pPage.Highlights.GetItem(pPage.Highlights.Add())).GetMarkupArea();
            pArea.InsertQuad(0, Quad(10, 10, 50, 20));
            pArea.InsertQuad(1, Quad(10, 30, 80, 40));
            IAttachment pAttachment = pPage.Attachments.GetItem(pPage.Attachments.Add());
            pAttachment.FilePath = "data.bin";
            pAttachment.SetData(new MemoryStream(new byte[] { 1, 2, 3, 250 }));

            IPage pCopy = Reload(pDoc).Pages.GetItem(0);
            IComment c = pCopy.Comments.GetItem(0);
            Assert.Equal(("Look here", "Ann", 40ul, PDF_COMMENT_TYPE.PDF_COMMENT_TYPE_KEY, "Key"), (A(c).Text, M(c).Author, M(c).Opacity, c.IconType, c.Name));
            Assert.Equal(600.0, M(c).PopupRectArea.dBottom);
            ILine l = pCopy.Lines.GetItem(0);
            Assert.Equal((20.0, 110.0, 100ul), (l.StartPoint.dY, l.EndPoint.dX, M(l).Opacity));
            Assert.Equal(PDF_LINE_ENDING_STYLE.PDF_LINE_ENDING_STYLE_OPENARROW, l.EndLineEndingStyle);
            IInk k = pCopy.Inks.GetItem(0);
            Assert.Equal((2ul, 2ul, 4.0, 0.0, 5.0), (k.StrokeCount, k.GetPointCount(0), k.GetPoint(1, 0).dY, k.GetPoint(0, 0).dX, k.GetPoint(0, 1).dX));
            IPolygon g = pCopy.Polygons.GetItem(0);
            Assert.Equal((2ul, 40.0, 50.0), (g.VertexCount, g.GetVertex(0).dY, g.GetVertex(1).dX));
            ISelection q = ((ITextMarkupAnnotation)pCopy.Highlights.GetItem(0)).GetMarkupArea();
            PDF_Quad sQuad = new PDF_Quad();
            q.GetQuad(1, ref sQuad);
            Assert.Equal((2ul, 80.0, 30.0), (q.QuadCount, sQuad.sP2.dX, sQuad.sP3.dY));
            IAttachment a = pCopy.Attachments.GetItem(0);
            MemoryStream pData = new MemoryStream();
            a.GetData(pData);
            Assert.Equal(new byte[] { 1, 2, 3, 250 }, pData.ToArray());
            Assert.Equal("data.bin", a.FilePath);
        }

        [Fact]
        public void GetItemGivesEachAnnotationItsOwnKindAndRemovingOneLeavesTheOthers()
        {
            IPage pPage = NewPage(NewDocument());
            // Bit 3: widgets.
            string[] kinds = "Link Comment Stamp - Watermark Attachment Sound Movie 3DArtwork FreeText Line Square Circle Polygon PolyLine Highlight Underline Squiggly StrikeOut Caret Ink Annotation Screen".Split(' ');
            IAnnotations pAnnots = pPage.Annotations;
            for (int i = 0; i < kinds.Length; i++)
            {
                if (i != 3)
                {
                    IAnnotation pItem = pAnnots.GetItem(pAnnots.Add((PDF_ANNOTATION_TYPE)(1 << i)));
                    Assert.IsAssignableFrom(typeof(IAnnotation).Assembly.GetType("SX_PDF_LIB_NET.I" + kinds[i]), pItem);
                    Assert.Equal((PDF_ANNOTATION_TYPE)(1 << i), pItem.AnnotationType);
                }
            }
            Assert.Equal((9ul, 0ul), (pAnnots.IndexOf(pAnnots.GetItem(9)), pPage.Lines.IndexOf((ILine)pAnnots.GetItem(9))));
            Assert.Equal((true, false), (pAnnots.GetItem(1).IsMarkup, pAnnots.GetItem(0).IsMarkup));
            M(pPage.Comments.GetItem(0)).PopupRectArea = new PDF_Rect { dTop = 10, dRight = 10 };
            Assert.Equal((PDF_ANNOTATION_POPUP, 23ul), (pAnnots.GetItemType(2), pAnnots.Count));
            pPage.Comments.Remove(0);
            pAnnots.Remove(0);
            Assert.Equal((PDF_ANNOTATION_STAMP, PDF_ANNOTATION_LINE, 20ul), (pAnnots.GetItemType(0), pAnnots.GetItemType(7), pAnnots.Count));
            Throws(PDF_INVALIDUSE, () => pAnnots.Add(PDF_ANNOTATION_CONTROL));
            Throws(PDF_OUTOFRANGE, () => pAnnots.GetItemByHandle(new IntPtr(64)));
        }

        [Fact]
        public void TextMarkupRefreshDrawsItsQuadsAndClearOnlyTakesThemAway()
        {
            IDocument pDoc = NewDocument();
            IPage pPage = NewPage(pDoc);
            ITextMarkupAnnotation pMarkup = (ITextMarkupAnnotation)pPage.Underlines.GetItem(pPage.Underlines.Add());
            pMarkup.GetMarkupArea().InsertQuad(0, Quad(30, 30, 80, 45));
            pMarkup.GetMarkupArea().InsertQuad(0, Quad(10, 10, 50, 20));
            pMarkup.Refresh(false);
            PDF_Rect sRect = A(pMarkup).RectArea;
            Assert.Equal((10.0, 10.0, 80.0, 45.0), (sRect.dLeft, sRect.dBottom, sRect.dRight, sRect.dTop));
            Func<bool> pHasAppearance = () => PdfDocument.Open(Bytes(pDoc)).GetPage(1).GetAnnotations().Single().HasNormalAppearance;
            Assert.True(pHasAppearance());
            pMarkup.Refresh(true);
            Assert.False(pHasAppearance());
        }

        [Fact]
        public void CanvasPaintsIntoTheAppearance()
        {
            IDocument pDoc = NewDocument();
            IPage pPage = NewPage(pDoc);
            IAnnotation pSquare = pPage.Annotations.GetItem(pPage.Annotations.Add(PDF_ANNOTATION_SQUARE));
            pSquare.RectArea = new PDF_Rect { dLeft = 100, dBottom = 100, dRight = 200, dTop = 200 };
            IPDFCanvas pCanvas = pSquare.GetCanvas();
            Throws(PDF_INVALIDUSE, () => pCanvas.ReleaseContext(null));
            pCanvas.PaintClipArt(PDF_STAMP_TYPE.PDF_STAMP_TYPE_APPROVED);
            pCanvas.PaintText("Hi", "DejaVu Sans", 12);
            using (Graphics g = Graphics.FromHdc(pCanvas.GetContext(20, 20)))
            {
                g.FillRectangle(Brushes.Red, 0, 0, 20, 20);
            }
            pCanvas.ReleaseContext(null);
            string sPath = TempFile(".pdf");
            pDoc.Save(sPath, null, null);
            Process.Start("pdftoppm", "-r 72 -singlefile -x 150 -y 640 -W 1 -H 1 " + sPath + " " + sPath).WaitForExit();
            byte[] ppm = File.ReadAllBytes(sPath + ".ppm");
            Assert.Equal(new byte[] { 255, 0, 0 }, ppm.Skip(ppm.Length - 3).ToArray());
        }
    }
}
