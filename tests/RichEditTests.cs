/*
 * Tests the rich-edit object model. Pages built from path, text and bitmap objects are drawn to
 * bitmaps, exported into PDF pages and imported back, and the tree rules for parents, grouping,
 * text lines, pens, tags and gradients are checked. RE fetches the library's rich-edit factory
 * each time it is read. The helpers build a 24-point blue "Hello" at (20, 80) and a 200 by 100
 * page holding a red rectangle, that text and a small bitmap.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using SX_PDF_LIB_NET.RichEdit;
using Xunit;
using static SX_PDF_LIB_NET.RichEdit.PDF_RE_OBJECT_TYPE;

namespace SX_PDF_LIB_NET.Tests;

public class RichEditTests : Library
{
    private static IRichEdit RE => IPDFLibrary.GetRichEdit();

    private static IText Hello()
    {
        var t = (IText)RE.CreateContentObject(TextObject);
        var s = RE.CreateTextStyle();
        s.FontSize = 24;
        s.Brush = RE.CreateBrush(PDF_RE_BRUSH_TYPE.Solid);
        ((ISolidBrush)s.Brush).Color = Color.Blue;
        t.AppendText("Hello", s);
        t.Position = new PointF(20, 80);
        return t;
    }

    private static IDrawing HelloPage()
    {
        var p = RE.CreatePage(200, 100);
        var r = (IPath)RE.CreateContentObject(PathObject);
        GraphicsPath g = new();
        g.AddRectangle(new RectangleF(10, 10, 80, 40));
        r.Geometry = g;
        r.Brush = RE.CreateBrush(PDF_RE_BRUSH_TYPE.Solid);
        ((ISolidBrush)r.Brush).Color = Color.Red;
        p.Children.Add(r);
        p.Children.Add(Hello());
        var i = (IBitmapImage)RE.CreateContentObject(BitmapImageObject);
        i.Bitmap = RE.CreateBitmap();
        i.Bitmap.Bitmap = new Bitmap(8, 4);
        i.BBox = new RectangleF(120, 10, 40, 20);
        p.Children.Add(i);
        return p;
    }

    [Fact]
    public void PageDrawsOntoABitmap()
    {
        Bitmap b = new(200, 100);
        HelloPage().Draw(Graphics.FromImage(b));
        Assert.Equal(Color.Red.ToArgb(), b.GetPixel(50, 30).ToArgb());
        // The baseline is at y 80, so row 75 crosses the glyphs somewhere between x 20 and 79.
        Assert.Contains(Enumerable.Range(20, 60), x => b.GetPixel(x, 75).A > 128);
    }

    [Fact]
    public void HorizontalScaleAndRisePlaceCharacters()
    {
        IDocument d = NewDocument();
        d.Pages.Add(200, 100);
        var p = RE.CreatePage(200, 100);
        var t = Hello();
        t.get_Style(0).HorizontalScale = 200;
        t.get_Style(0).Rise = 10;
        p.Children.Add(t);
        Bitmap b = new(200, 100);
        p.Draw(Graphics.FromImage(b));
        var ink = Enumerable.Range(0, 20000).Where(k => b.GetPixel(k % 200, k / 200).A > 128).ToList();
        // Doubled width pushes the ink past x 130, and the rise of 10 lifts the glyphs so no ink
        // reaches row 72.
        Assert.True(ink.Max(k => k % 200) > 130 && ink.Max(k => k / 200) < 72);
        p.Export(d.GetHandle(0));
        var l = UglyToad.PdfPig.PdfDocument.Open(Bytes(d)).GetPage(1).Letters;
        // The exported text spans twice the unscaled width, and its baseline sits at 100 - 80 + 10
        // = 30 in PDF coordinates, which count up from the bottom.
        Assert.Equal((Math.Round(2 * Hello().RectArea.Width), 30.0), (Math.Round(l.Last().EndBaseLine.X - l[0].StartBaseLine.X), Math.Round(l[0].StartBaseLine.Y)));
    }

    [Fact]
    public void CloneIsEqualAndChangesAlone()
    {
        IText t = Hello(), c = (IText)t.Clone();
        Assert.True(c.get_Style(0).Equal(t.get_Style(4)));
        c.get_Style(0).FontSize = 10;
        // The change shows at character 4 of the clone, so the clone's characters share one style,
        // while the original is untouched.
        Assert.False(c.get_Style(4).Equal(t.get_Style(0)));
    }

    [Fact]
    public void PageExportsAndImportsTextAndAnnotations()
    {
        IDocument d = NewDocument();
        d.Pages.GetItem(d.Pages.Add(200, 100)).Comments.Add();
        HelloPage().Export(d.GetHandle(0));
        Assert.Equal("Hello", UglyToad.PdfPig.PdfDocument.Open(Bytes(d)).GetPage(1).Text);
        // Imports page 0 keeping only link annotations. The page has none, so only the three
        // exported objects come back, in the order path, bitmap, text.
        var p = RE.CreatePage(d, 0, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_LINK);
        var (r, i, t) = ((IPath)p.Children.GetItem(0), (IBitmapImage)p.Children.GetItem(1), (IText)p.Children.GetItem(2));
        Assert.Equal((Color.Red.ToArgb(), 40f, "Hello", 80.0, Color.Blue.ToArgb()), (((ISolidBrush)r.Brush).Color.ToArgb(), i.BBox.Width, t.Text, Math.Round(t.Position.Y), ((ISolidBrush)t.get_Style(0).Brush).Color.ToArgb()));
        t.get_Style(0).FontSize = 9;
        // Editing a child's style marks the children as modified but not the page itself.
        Assert.True(p.IsChildrenModified() && !p.IsModified());
        p.AnnotationsOpacity = 0.5;
        p.ImportAnnotations(d, 0, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_COMMENT);
        // The imported comment is appended as the fourth child, a path tagged "Text" whose pen
        // takes the opacity set just before.
        var a = (IPath)p.Children.GetItem(3);
        Assert.Equal(("Text", 0.5), (a.Tag.Name, a.Pen.Brush.Opacity));
    }

    [Fact]
    public void ObjectRules()
    {
        var c = RE.CreateDrawing().Children;
        var g = (IGroup)RE.CreateContentObject(GroupObject);
        var t = Hello();
        c.Add(t);
        c.Add(g);
        // Adding t to the group moves it out of c, leaving only the group there.
        g.Children.Add(t);
        Assert.Equal((GroupObject, 1ul), (t.Parent.Type, c.Count));
        Assert.Throws<PDFException>(() => g.Children.Add(g));
        g.Transform = new Matrix(1, 0, 0, 1, 5, 5);
        Assert.False(g.Ungroup(g.Children, 0, false));
        // Ungrouping into the group's own children fails. Ungrouping into c at 0 replaces the
        // group with t, whose left edge moves from 20 to 25 by the group's translation.
        Assert.True(g.Ungroup(c, 0, false));
        Assert.Equal((25, 1ul), (c.GetItem(0).RectArea.Left, c.Count));
        // A break at index 2 splits "Hello" into two lines, and the second line starts at 3.
        Assert.Equal((true, 2ul, 3ul), (t.InsertLineBreak(2), t.LinesCount, t[1]));
        Assert.Throws<PDFException>(() => t.RemoveText(4, 9));
        var p = RE.CreatePen();
        // Sets a dash pattern of 2 entries taken from the array; asking for 2 entries from a
        // one-element array throws.
        p[new double[] { 3, 1, 2 }] = 2;
        Assert.Equal(2ul, p.DashPatternCount);
        Assert.Throws<PDFException>(() => p[new double[] { 1 }] = 2);
        ITag o = RE.CreateTag();
        // A tag already nested cannot be added again, and each remove pops one tag until none are
        // left.
        Assert.True(t.AddNestedTag(o) && t.AddNestedTag(RE.CreateTag()) && !t.AddNestedTag(o));
        Assert.True(t.RemoveNestedTag() && t.RemoveNestedTag() && !t.RemoveNestedTag());
        var l = (ILinearGradient)RE.CreateGradient(PDF_RE_GRADIENT_TYPE.Linear);
        l.SetColors(Color.Black, Color.White, 2);
        // The midpoint red is 64 rather than about 128, consistent with 255 × 0.5² when the third
        // argument is 2.
        Assert.Equal(64, l.GetColor(0.5).R);
    }
}
