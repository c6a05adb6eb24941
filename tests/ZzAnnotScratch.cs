using System;
using System.Drawing;
using Xunit;
namespace SX_PDF_LIB_NET.Tests
{
    public class ZzAnnotScratch : Library
    {
        [Fact]
        public void Render()
        {
            IDocument pDoc = NewDocument();
            pDoc.Pages.Add(612, 792);
            IPage pPage = pDoc.Pages.GetItem(0);
            int i = 0;
            Action<Action<IPDFCanvas>> add = f => {
                IAnnotation a = pPage.Annotations.GetItem(pPage.Annotations.Add(PDF_ANNOTATION_TYPE.PDF_ANNOTATION_SQUARE));
                double x = 20 + (i % 8) * 72, y = 720 - (i / 8) * 60; i++;
                a.RectArea = new PDF_Rect { dLeft = x, dBottom = y, dRight = x + 64, dTop = y + 52 };
                f(a.GetCanvas());
            };
            foreach (PDF_COMMENT_TYPE e in Enum.GetValues(typeof(PDF_COMMENT_TYPE))) if (e != 0) add(c => c.PaintClipArt(e));
            foreach (PDF_ATTACHMENT_TYPE e in Enum.GetValues(typeof(PDF_ATTACHMENT_TYPE))) if (e != 0) add(c => c.PaintClipArt(e));
            foreach (PDF_SOUND_TYPE e in Enum.GetValues(typeof(PDF_SOUND_TYPE))) if (e != 0) add(c => c.PaintClipArt(e));
            foreach (PDF_STAMP_TYPE e in Enum.GetValues(typeof(PDF_STAMP_TYPE))) if (e != 0) add(c => { c.SetTextColor(new PDF_Color { dC0 = 0.8 }); c.PaintClipArt(e); });
            add(c => { c.SetTextStyle(PDF_FONT_STYLE.PDF_FONT_STYLE_BOLD | PDF_FONT_STYLE.PDF_FONT_STYLE_UNDERLINE); c.SetTextColor(new PDF_Color { dC2 = 1 }); c.PaintText("Hello wrapped text here", "DejaVu Sans", 10); });
            add(c => { c.SetOpacity(50); c.SetRotation(30); c.PaintText("Rotated half", "DejaVu Serif", 10); });
            add(c => { Bitmap b = new Bitmap(30, 30); using (Graphics g = Graphics.FromImage(b)) { g.Clear(Color.Green); g.FillEllipse(Brushes.Yellow, 5, 5, 20, 20); } c.PaintImage(b); });
            IHighlight h = pPage.Highlights.GetItem(pPage.Highlights.Add());
            ((ITextMarkupAnnotation)h).GetMarkupArea().InsertQuad(0, new PDF_Quad { sP1 = new PDF_Pos { dX = 20, dY = 120 }, sP2 = new PDF_Pos { dX = 200, dY = 120 }, sP3 = new PDF_Pos { dX = 20, dY = 100 }, sP4 = new PDF_Pos { dX = 200, dY = 100 } });
            ((ITextMarkupAnnotation)h).Refresh(false);
            foreach (var t in new[] { PDF_ANNOTATION_TYPE.PDF_ANNOTATION_SQUIGGLY, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_UNDERLINE, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_STRIKEOUT }) {
                ITextMarkupAnnotation m = (ITextMarkupAnnotation)pPage.Annotations.GetItem(pPage.Annotations.Add(t));
                double y = 60 + (int)t / 0x10000 * 10;
                m.GetMarkupArea().InsertQuad(0, new PDF_Quad { sP1 = new PDF_Pos { dX = 250, dY = y + 12 }, sP2 = new PDF_Pos { dX = 400, dY = y + 12 }, sP3 = new PDF_Pos { dX = 250, dY = y }, sP4 = new PDF_Pos { dX = 400, dY = y } });
                m.Refresh(false);
            }
            pDoc.Save("/tmp/ann/a.pdf", null, null);
        }
    }
}
