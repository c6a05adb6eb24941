using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using SX_PDF_LIB_NET.RichEdit;
using Xunit;
using static SX_PDF_LIB_NET.PDFExceptionType;

namespace SX_PDF_LIB_NET.Tests
{
    public class RichEditTests : Library
    {
        private static IRichEdit RE { get { return IPDFLibrary.GetRichEdit(); } }

        private static void Throws(PDFExceptionType eType, Action a)
        {
            Assert.Equal(eType, Assert.Throws<PDFException>(a).Type);
        }

        private static IPath Rect(RectangleF r, Color c)
        {
            IPath p = (IPath)RE.CreateContentObject(PDF_RE_OBJECT_TYPE.PathObject);
            GraphicsPath g = new GraphicsPath();
            g.AddRectangle(r);
            p.Geometry = g;
            ISolidBrush b = (ISolidBrush)RE.CreateBrush(PDF_RE_BRUSH_TYPE.Solid);
            b.Color = c;
            p.Brush = b;
            return p;
        }

        private static IText Hello()
        {
            IText t = (IText)RE.CreateContentObject(PDF_RE_OBJECT_TYPE.TextObject);
            ITextStyle s = RE.CreateTextStyle();
            s.FontSize = 24;
            Assert.True(t.AppendText("Hello", s));
            t.Position = new PointF(20, 80);
            return t;
        }

        private static RichEdit.IPage HelloPage()
        {
            RichEdit.IPage p = RE.CreatePage(200, 100);
            p.Children.Add(Rect(new RectangleF(10, 10, 80, 40), Color.Red));
            p.Children.Add(Hello());
            return p;
        }

        [Fact]
        public void PageDrawsItsPathAndTextOntoABitmap()
        {
            RichEdit.IPage p = HelloPage();
            Bitmap b = new Bitmap(200, 100);
            using (Graphics g = Graphics.FromImage(b))
            {
                g.Clear(Color.White);
                p.Draw(g);
            }
            Assert.Equal(Color.Red.ToArgb(), b.GetPixel(50, 30).ToArgb());
            RectangleF r = p.Children.GetItem(1).RectArea;
            Assert.True(r.Left <= 20 && r.Bottom >= 80 && r.Top < 70 && r.Width > 40);
            Assert.Contains(Enumerable.Range(20, 60), x => b.GetPixel(x, 75).GetBrightness() < 0.5);
        }

        [Fact]
        public void ClonedTextIsEqualAndChangesOnItsOwn()
        {
            IText t = Hello();
            IText c = (IText)t.Clone();
            Assert.Equal(t.Text, c.Text);
            Assert.True(c.get_Style(0).Equal(t.get_Style(0)));
            c.get_Style(0).FontSize = 10;
            c.AppendText(" World", null);
            Assert.Equal("Hello", t.Text);
            Assert.Equal(24, t.get_Style(4).FontSize);
            Assert.False(c.get_Style(0).Equal(t.get_Style(0)));
        }

        [Fact]
        public void ExportedPageReadsBackAsTextAndImportsAsObjects()
        {
            IDocument doc = NewDocument();
            doc.Pages.Add(200, 100);
            RichEdit.IPage p = HelloPage();
            p.Export(doc.GetHandle(0));
            using (var pig = UglyToad.PdfPig.PdfDocument.Open(Bytes(doc)))
            {
                Assert.Equal("Hello", pig.GetPage(1).Text);
            }
            RichEdit.IPage q = RE.CreatePage(Reload(doc), 0, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_NONE);
            Assert.Equal(200, q.RectArea.Width, 1);
            IText t = (IText)q.Children.GetItem(1);
            Assert.Equal("Hello", t.Text);
            Assert.Equal(80, t.Position.Y, 1);
            IPath r = (IPath)q.Children.GetItem(0);
            Assert.Equal(Color.Red.ToArgb(), ((ISolidBrush)r.Brush).Color.ToArgb());
            Assert.Equal(10, r.RectArea.Top, 1);
        }

        [Fact]
        public void CollectionInsertsMovesRemovesAndKeepsOneOwner()
        {
            IContentObjectCollection c = RE.CreateDrawing().Children;
            IContentObject a = Rect(RectangleF.Empty, Color.Red), b = Hello(), d = Hello();
            c.Add(a);
            c.Add(b);
            Assert.Equal(1ul, c.Insert(1, d));
            Assert.Equal(2ul, c.IndexOf(b));
            c.Move(0, 2);
            Assert.Equal(new ulong[] { 0, 1, 2 }, new[] { d, b, a }.Select(c.IndexOf));
            IGroup g = (IGroup)RE.CreateContentObject(PDF_RE_OBJECT_TYPE.GroupObject);
            c.Add(g);
            g.Children.Add(a);
            Assert.False(c.Contains(a));
            Assert.IsAssignableFrom<IGroup>(a.Parent);
            Throws(PDF_INVALIDUSE, () => g.Children.Add(g));
            Throws(PDF_OUTOFRANGE, () => c.Insert(9, b));
            c.Remove(b);
            Throws(PDF_OUTOFRANGE, () => c.Remove(b));
            Assert.Equal(2ul, c.Count);
        }

        [Fact]
        public void GradientColorFollowsTheExponentAndExtends()
        {
            ILinearGradient g = (ILinearGradient)RE.CreateGradient(PDF_RE_GRADIENT_TYPE.Linear);
            g.SetColors(Color.Black, Color.White, 2);
            Assert.Equal(64, g.GetColor(0.5).R);
            Assert.Equal(0, g.GetColor(-1).A);
            g.ExtendStart = true;
            Assert.Equal(Color.Black.ToArgb(), g.GetColor(-1).ToArgb());
            Assert.Equal(0, g.GetColor(2).A);
        }

        [Fact]
        public void TextLinesAndEditingRules()
        {
            IText t = Hello();
            Assert.True(t.InsertLineBreak(2));
            Assert.Equal(2ul, t.LinesCount);
            Assert.Equal(3ul, t[1]);
            Assert.False(t.InsertText(99, "x", null));
            Assert.False(t.AppendText("\u4E00", null));
            Assert.Equal("He\nllo", t.Text);
            Throws(PDF_OUTOFRANGE, () => t.RemoveText(4, 9));
            t.Clear();
            Assert.Equal(0ul, t.LinesCount);
        }

        [Fact]
        public void UngroupMovesChildrenInPlaceWithTheGroupTransform()
        {
            IDrawing d = RE.CreateDrawing();
            IGroup g = (IGroup)RE.CreateContentObject(PDF_RE_OBJECT_TYPE.GroupObject);
            g.Children.Add(Rect(new RectangleF(0, 0, 10, 10), Color.Red));
            g.Transform = new Matrix(1, 0, 0, 1, 5, 5);
            d.Children.Add(Hello());
            d.Children.Add(g);
            Assert.False(g.Ungroup(g.Children, 0, true));
            Assert.True(g.Ungroup(d.Children, 1, true));
            Assert.Equal(2ul, d.Children.Count);
            Assert.True(g.Ungroup(d.Children, 1, false));
            Assert.Equal(new RectangleF(5, 5, 10, 10), d.Children.GetItem(1).RectArea);
            Assert.False(d.Children.Contains(g));
        }

        [Fact]
        public void ModifiedTracksOwnValuesApartFromChildren()
        {
            RichEdit.IPage p = HelloPage();
            IPath r = (IPath)p.Children.GetItem(0);
            r.Pen = RE.CreatePen();
            IDocument doc = NewDocument();
            doc.Pages.Add(200, 100);
            p.Export(doc.GetHandle(0));
            Assert.False(p.IsModified() || p.IsChildrenModified());
            r.Pen.Width = 3;
            Assert.False(r.IsModified() || p.IsModified());
            Assert.True(r.IsChildrenModified() && p.IsChildrenModified());
            r.Pen = RE.CreatePen();
            Assert.True(r.IsModified());
        }

        [Fact]
        public void PenDashPatternTakesTheCountGiven()
        {
            IPen p = RE.CreatePen();
            p[new double[] { 3, 1, 2 }] = 2;
            Assert.Equal(new double[] { 3, 1 }, p.DashPattern);
            Throws(PDF_OUTOFRANGE, () => p[new double[] { 1 }] = 2);
            Throws(PDF_INVALIDUSE, () => p[new double[] { 0, 0 }] = 2);
        }

        [Fact]
        public void NestedTagsAreCoveredByTheOuterTag()
        {
            IContentObject o = Hello();
            ITag outer = RE.CreateTag(), inner = RE.CreateTag();
            inner.Name = "Span";
            Assert.True(o.AddNestedTag(outer));
            Assert.True(o.AddNestedTag(inner));
            Assert.False(o.AddNestedTag(outer));
            Assert.Equal("Span", o.Tag.Name);
            Assert.NotNull(o.Tag.CoveringTag);
            Assert.True(o.RemoveNestedTag());
            Assert.Null(o.Tag.CoveringTag);
            Assert.True(o.RemoveNestedTag());
            Assert.False(o.RemoveNestedTag());
        }
    }
}
