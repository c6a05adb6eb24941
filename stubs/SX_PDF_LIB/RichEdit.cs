// Stand-in for the native engine SX_PDF_LIB: the RichEdit objects, an editable model of page content.
// Each RichEdit object is a small class below whose values are kept in Engine.Bag under the names of the
// wrapper's properties ("Width", "FontSize", "Children", "Glyphs"...). Draw paints objects with System.Drawing,
// Export paints them onto a PDF page through PDFsharp's XGraphics, Import reads a PDF page with PdfPig.
// Coordinates: drawing coordinates are PDF points with the origin at the top-left corner of the page and
// y pointing down, as in System.Drawing and XGraphics. Import turns PDF's y-up coordinates into them
// (PdfPig gives them from the MediaBox's lower-left corner: y = its height - y); Export lets XGraphics turn
// them back.
// Masks are painted as clips to the mask drawing's shapes, and Export writes text filled (not stroked),
// linear gradients with exponent 1, radial ones as their middle colour and no marked-content tags: what
// PDFsharp's XGraphics can write.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;
using SX_PDF_LIB_NET;
using SX_PDF_LIB_NET.RichEdit;
using UglyToad.PdfPig.Content;
using UglyToad.PdfPig.Core;
using UglyToad.PdfPig.Graphics;
using static SX_PDF_LIB.Engine;
using R = SX_PDF_LIB.RichEdit.ReModel;

namespace SX_PDF_LIB.RichEdit
{
    internal sealed class Factory
    {
    }

    // A RichEdit object. Owner: the drawing, group or document whose "Children" hold it; Baseline: its values when
    // it was last imported, exported or regenerated (null for a new object, which counts as modified).
    internal class ReObject
    {
        internal ReObject Owner;
        internal string Baseline;
    }

    internal sealed class ReDocument : ReObject { }
    internal class ReDrawing : ReObject { }
    internal sealed class RePage : ReDrawing { }
    internal sealed class ReGroup : ReObject { }
    internal sealed class RePath : ReObject { }
    internal sealed class ReText : ReObject { }
    internal sealed class ReBitmapImage : ReObject { }
    internal sealed class ReDrawingImage : ReObject { }
    internal sealed class ReBitmap : ReObject { }
    internal sealed class RePen : ReObject { }
    internal sealed class ReTextStyle : ReObject { }
    internal sealed class ReTag : ReObject { }
    internal sealed class ReSolidBrush : ReObject { }
    internal sealed class RePatternBrush : ReObject { }
    internal sealed class ReGradientBrush : ReObject { }
    internal sealed class ReLinearGradient : ReObject { }
    internal sealed class ReRadialGradient : ReObject { }

    // A character of a text: a line break is '\n'; Kerning is space added after it, in text space units.
    internal sealed class ReGlyph
    {
        internal char Char;
        internal ReObject Style;
        internal double Kerning;
    }

    // The model: making, copying and comparing objects, their children, text layout and shapes.
    internal static class ReModel
    {
        private static XGraphics s_Measure;
        private static readonly Dictionary<string, FontFamily> s_Families = new Dictionary<string, FontFamily>(StringComparer.OrdinalIgnoreCase);

        internal static T V<T>(ReObject o, string sKey)
        {
            object v;
            return o != null && Bag(o).TryGetValue(sKey, out v) && v != null ? (T)v : default(T);
        }

        internal static Matrix M(ReObject o, string sKey)
        {
            return V<Matrix>(o, sKey)?.Clone() ?? new Matrix();
        }

        internal static List<ReObject> Kids(ReObject o)
        {
            return V<List<ReObject>>(o, "Children") ?? new List<ReObject>();
        }

        internal static List<ReGlyph> Glyphs(ReObject o)
        {
            return V<List<ReGlyph>>(o, "Glyphs");
        }

        internal static ReObject Make(object eKind)
        {
            switch (eKind)
            {
                case PDF_RE_OBJECT_TYPE.GroupObject: return Init(new ReGroup(), eKind, "Children", new List<ReObject>());
                case PDF_RE_OBJECT_TYPE.PathObject: return Init(new RePath(), eKind, "Geometry", new GraphicsPath());
                case PDF_RE_OBJECT_TYPE.TextObject: return Init(new ReText(), eKind, "Glyphs", new List<ReGlyph>(), "TextTransform", new Matrix());
                case PDF_RE_OBJECT_TYPE.BitmapImageObject: return Init(new ReBitmapImage(), eKind, "Opacity", 1.0);
                case PDF_RE_OBJECT_TYPE.DrawingImageObject: return Init(new ReDrawingImage(), eKind);
                case PDF_RE_BRUSH_TYPE.Solid: return Init(new ReSolidBrush(), eKind, "Color", Color.Black, "Opacity", 1.0);
                case PDF_RE_BRUSH_TYPE.Pattern: return Init(new RePatternBrush(), eKind, "Opacity", 1.0);
                case PDF_RE_BRUSH_TYPE.Gradient: return Init(new ReGradientBrush(), eKind, "Opacity", 1.0, "Transform", new Matrix());
                case PDF_RE_GRADIENT_TYPE.Linear: return Init(new ReLinearGradient(), eKind, "EndPoint", new PointF(1, 0), "StartColor", Color.Black, "EndColor", Color.White, "Exponent", 1.0);
                case PDF_RE_GRADIENT_TYPE.Radial: return Init(new ReRadialGradient(), eKind, "EndRadius", 1.0, "StartColor", Color.Black, "EndColor", Color.White, "Exponent", 1.0);
                case "Document": return Init(new ReDocument(), eKind, "Children", new List<ReObject>());
                case "Drawing": return Init(new ReDrawing(), eKind, "Children", new List<ReObject>(), "Transform", new Matrix());
                case "Page": return Init(new RePage(), eKind, "Children", new List<ReObject>(), "Transform", new Matrix(), "UserUnit", 1.0, "AnnotationsOpacity", 1.0, "Orientation", PDF_ROTATION_ANGLE.PDF_ROTATION_ANGLE_0);
                case "Pen": return Init(new RePen(), eKind, "Width", 1.0, "MiterLimit", 10.0, "DashPattern", new double[0]);
                case "TextStyle": return Init(new ReTextStyle(), eKind, "FaceName", "Arial", "FontSize", 12.0, "Weight", 400L, "HorizontalScale", 100.0, "Transform", new Matrix());
                case "Bitmap": return Init(new ReBitmap(), eKind, "Interpolate", true);
                case "Tag": return Init(new ReTag(), eKind, "Name", "");
            }
            throw Fail(PDFExceptionType.PDF_INVALIDUSE, eKind + " objects are not supported");
        }

        private static ReObject Init(ReObject o, object eKind, params object[] values)
        {
            Dictionary<string, object> pBag = Bag(o);
            pBag["Type"] = eKind;
            pBag["ObjectName"] = "";
            if (eKind is PDF_RE_OBJECT_TYPE)
            {
                pBag["Transform"] = new Matrix();
            }
            for (int i = 0; i < values.Length; i += 2)
            {
                pBag[(string)values[i]] = values[i + 1];
            }
            return o;
        }

        // A deep copy; objects that the original shares stay shared in the copy.
        internal static object Copy(object v, Dictionary<object, object> pDone)
        {
            object pCopy = null;
            if (v == null || pDone.TryGetValue(v, out pCopy))
            {
                return pCopy;
            }
            switch (v)
            {
                case ReObject o:
                    ReObject pNew = (ReObject)Activator.CreateInstance(o.GetType(), true);
                    pDone[o] = pNew;
                    Bag(pNew)["Type"] = Bag(o)["Type"];
                    Fill(pNew, o, pDone);
                    return pNew;
                case ReGlyph g:
                    return new ReGlyph { Char = g.Char, Style = (ReObject)Copy(g.Style, pDone), Kerning = g.Kerning };
                case Matrix m:
                    return m.Clone();
                case IList pList when !(pList is Array):
                    IList pNewList = (IList)Activator.CreateInstance(pList.GetType());
                    foreach (object x in pList)
                    {
                        pNewList.Add(Copy(x, pDone));
                    }
                    return pNewList;
                case ICloneable c:
                    return c.Clone();
            }
            return v;
        }

        // Copies the values of pFrom (its type excepted) into o, whose children they become.
        internal static void Fill(ReObject o, ReObject pFrom, Dictionary<object, object> pDone)
        {
            foreach (KeyValuePair<string, object> e in Bag(pFrom).Where(e => e.Key != "Type").ToList())
            {
                Bag(o)[e.Key] = Copy(e.Value, pDone);
            }
            foreach (ReObject k in Kids(o))
            {
                k.Owner = o;
            }
        }

        // The values of an object as text: the objects it holds by identity, or (bDeep) by their values.
        internal static string Describe(ReObject o, bool bDeep)
        {
            return string.Join(";", Bag(o).Where(e => e.Key != "ObjectName").OrderBy(e => e.Key, StringComparer.Ordinal).Select(e => e.Key + "=" + State(e.Value, bDeep)));
        }

        private static string State(object v, bool bDeep)
        {
            switch (v)
            {
                case null: return "";
                case ReObject o: return bDeep ? "{" + Describe(o, true) + "}" : "#" + RuntimeHelpers.GetHashCode(o);
                case ReGlyph g: return g.Char + State(g.Style, bDeep) + g.Kerning.ToString("R");
                case Matrix m: return string.Join(",", m.Elements);
                case GraphicsPath p: return p.PointCount == 0 ? "" : string.Join(",", p.PathPoints) + string.Join(",", p.PathTypes) + p.FillMode;
                case Color c: return c.ToArgb().ToString();
                case string s: return s;
                case IEnumerable pList: return "[" + string.Join(",", pList.Cast<object>().Select(x => State(x, bDeep))) + "]";
                case System.Drawing.Image _: return "#" + RuntimeHelpers.GetHashCode(v);
            }
            return Convert.ToString(v, CultureInfo.InvariantCulture);
        }

        // The objects that an object holds: its children, pen, brush, styles, tag...
        internal static IEnumerable<ReObject> Parts(ReObject o)
        {
            foreach (object v in Bag(o).Values.ToList())
            {
                IEnumerable<ReObject> parts = v is ReObject ? new[] { (ReObject)v } : v is List<ReObject> ? (List<ReObject>)v : v is List<ReGlyph> ? ((List<ReGlyph>)v).Select(g => g.Style).Distinct() : Enumerable.Empty<ReObject>();
                foreach (ReObject x in parts)
                {
                    yield return x;
                }
            }
        }

        internal static bool Modified(ReObject o)
        {
            return o.Baseline != Describe(o, false);
        }

        internal static bool ChildrenModified(ReObject o)
        {
            return Parts(o).Any(x => Modified(x) || ChildrenModified(x));
        }

        internal static void Rebase(ReObject o)
        {
            o.Baseline = Describe(o, false);
            foreach (ReObject x in Parts(o))
            {
                Rebase(x);
            }
        }

        internal static void Detach(ReObject o)
        {
            if (o.Owner != null)
            {
                Kids(o.Owner).Remove(o);
                o.Owner = null;
            }
        }

        // Puts an object into an owner's children at an index; an object has one owner and never holds itself.
        internal static ulong Insert(ReObject pOwner, ulong iIndex, ReObject o)
        {
            for (ReObject a = pOwner; a != null; a = a.Owner)
            {
                if (a == o)
                {
                    throw Fail(PDFExceptionType.PDF_INVALIDUSE, "an object cannot hold itself");
                }
            }
            List<ReObject> kids = Kids(pOwner);
            if (iIndex > (ulong)(kids.Count - (o.Owner == pOwner ? 1 : 0)))
            {
                throw OutOfRange(iIndex);
            }
            Detach(o);
            kids.Insert((int)iIndex, o);
            o.Owner = pOwner;
            return iIndex;
        }

        internal static Color GradientColor(ReObject g, double dOffset)
        {
            if ((dOffset < 0 && !V<bool>(g, "ExtendStart")) || (dOffset > 1 && !V<bool>(g, "ExtendEnd")))
            {
                return Color.Transparent;
            }
            double f = Math.Pow(Math.Min(1, Math.Max(0, dOffset)), V<double>(g, "Exponent"));
            Color a = V<Color>(g, "StartColor"), b = V<Color>(g, "EndColor");
            Func<int, int, int> mix = (x, y) => (int)Math.Round(x + (y - x) * f);
            return Color.FromArgb(mix(a.A, b.A), mix(a.R, b.R), mix(a.G, b.G), mix(a.B, b.B));
        }

        // The one colour of a brush (a gradient's middle colour), with the brush's opacity.
        internal static Color SolidColor(ReObject b)
        {
            Color c = b is ReSolidBrush ? V<Color>(b, "Color") : b is ReGradientBrush && V<ReObject>(b, "Gradient") != null ? GradientColor(V<ReObject>(b, "Gradient"), 0.5) : Color.Black;
            return Color.FromArgb((int)(c.A * (b == null ? 1 : V<double>(b, "Opacity"))), c);
        }

        internal static XFont Font(ReObject s)
        {
            return new XFont(V<string>(s, "FaceName"), V<double>(s, "FontSize"), (XFontStyleEx)((V<long>(s, "Weight") >= 600 ? 1 : 0) | (V<bool>(s, "Italic") ? 2 : 0)));
        }

        internal static FontFamily Family(ReObject s)
        {
            string sFace = V<string>(s, "FaceName") ?? "";
            FontFamily pFamily;
            if (!s_Families.TryGetValue(sFace, out pFamily))
            {
                s_Families[sFace] = pFamily = FontFamily.Families.FirstOrDefault(f => string.Equals(f.Name, sFace, StringComparison.OrdinalIgnoreCase)) ?? FontFamily.GenericSansSerif;
            }
            return pFamily;
        }

        internal static FontStyle Style(ReObject s)
        {
            return (V<long>(s, "Weight") >= 600 ? FontStyle.Bold : FontStyle.Regular) | (V<bool>(s, "Italic") ? FontStyle.Italic : FontStyle.Regular);
        }

        // A metric of a style's font from its System.Drawing family: 0 ascent, 1 descent, 2 line spacing.
        internal static double Metric(ReObject s, int iWhich)
        {
            FontFamily f = Family(s);
            FontStyle e = Style(s);
            double dCell = iWhich == 0 ? f.GetCellAscent(e) : iWhich == 1 ? f.GetCellDescent(e) : f.GetLineSpacing(e);
            return V<double>(s, "FontSize") * dCell / f.GetEmHeight(e);
        }

        internal static bool CanEncode(ReObject s, string sText)
        {
            XFont pFont = Font(s);
            return sText.All(ch => ch == '\n' || GlyphHelper.GlyphIndexFromCodePoint(ch, pFont) != 0);
        }

        private static double Width(char ch, ReObject s)
        {
            s_Measure = s_Measure ?? XGraphics.CreateMeasureContext(new XSize(1000, 1000), XGraphicsUnit.Point, XPageDirection.Downwards, null);
            return s_Measure.MeasureString(ch.ToString(), Font(s)).Width;
        }

        internal static double Advance(ReGlyph g)
        {
            return Width(g.Char, g.Style) * V<double>(g.Style, "HorizontalScale") / 100 + V<double>(g.Style, "Kerning") + (g.Char == ' ' ? V<double>(g.Style, "SpKerning") : 0) + g.Kerning;
        }

        // The glyphs of a text, each with the matrix that places its origin (on the baseline). The first line's
        // baseline starts at Position; a line break moves down by the line's leading (the style's Leading, or
        // else its font's line spacing). Glyph space: Rise, then the style's Transform and HorizontalScale.
        internal static IEnumerable<KeyValuePair<ReGlyph, Matrix>> Layout(ReObject t)
        {
            PointF sPosition = V<PointF>(t, "Position");
            double x = 0, y = 0, dLeading = 0;
            foreach (ReGlyph g in Glyphs(t).ToList())
            {
                double dStyleLeading = V<double>(g.Style, "Leading");
                dLeading = Math.Max(dLeading, dStyleLeading > 0 ? dStyleLeading : Metric(g.Style, 2));
                if (g.Char == '\n')
                {
                    x = 0;
                    y += dLeading;
                    dLeading = 0;
                    continue;
                }
                Matrix m = new Matrix();
                m.Translate(sPosition.X, sPosition.Y);
                m.Multiply(M(t, "TextTransform"));
                m.Translate((float)x, (float)(y - V<double>(g.Style, "Rise")));
                m.Multiply(M(g.Style, "Transform"));
                m.Scale((float)(V<double>(g.Style, "HorizontalScale") / 100), 1);
                yield return new KeyValuePair<ReGlyph, Matrix>(g, m);
                x += Advance(g);
            }
        }

        // A glyph's outline (bCells false) or its cell, in glyph space.
        internal static GraphicsPath Glyph(ReGlyph g, bool bCells)
        {
            GraphicsPath p = new GraphicsPath();
            float dAscent = (float)Metric(g.Style, 0);
            if (bCells)
            {
                p.AddRectangle(new RectangleF(0, -dAscent, (float)Width(g.Char, g.Style), dAscent + (float)Metric(g.Style, 1)));
            }
            else
            {
                p.AddString(g.Char.ToString(), Family(g.Style), (int)Style(g.Style), (float)V<double>(g.Style, "FontSize"), new PointF(0, -dAscent), StringFormat.GenericTypographic);
            }
            return p;
        }

        // The area of a content object in its parent's space: glyph cells (bCells) or outlines for text.
        internal static GraphicsPath Shape(ReObject o, bool bCells)
        {
            GraphicsPath p = new GraphicsPath();
            switch (o)
            {
                case RePath _:
                    p = (GraphicsPath)V<GraphicsPath>(o, "Geometry").Clone();
                    break;
                case ReText _:
                    foreach (KeyValuePair<ReGlyph, Matrix> g in Layout(o))
                    {
                        GraphicsPath q = Glyph(g.Key, bCells);
                        q.Transform(g.Value);
                        p.AddPath(q, false);
                    }
                    break;
                case ReBitmapImage _:
                    p.AddRectangle(V<RectangleF>(o, "BBox"));
                    break;
                case ReDrawingImage _:
                case ReDrawing _:
                    ReObject d = o is ReDrawing ? o : V<ReObject>(o, "Drawing");
                    if (o is ReDrawingImage && !V<RectangleF>(d, "RectArea").IsEmpty)
                    {
                        p.AddRectangle(V<RectangleF>(d, "RectArea"));
                    }
                    else
                    {
                        Kids(d).ForEach(k => p.AddPath(Shape(k, bCells), false));
                    }
                    p.Transform(o is ReDrawing ? new Matrix() : M(d, "Transform"));
                    break;
                case ReGroup _:
                    Kids(o).ForEach(k => p.AddPath(Shape(k, bCells), false));
                    break;
            }
            p.Transform(M(o, "Transform"));
            return p;
        }

        internal static void Paint(ReObject o, ReCanvas c)
        {
            if ((V<ulong>(o, "Flags") & (ulong)PDF_RE_OBJECT_FLAGS.DisableDrawing) != 0)
            {
                return;
            }
            c.Save();
            if (V<ReObject>(o, "Clip") != null)
            {
                c.Clip(Shape(V<ReObject>(o, "Clip"), false));
            }
            if (V<ReObject>(o, "Mask") != null)
            {
                c.Clip(Shape(V<ReObject>(o, "Mask"), false));
            }
            if (!(o is ReDrawing))
            {
                c.Transform(M(o, "Transform"));
            }
            switch (o)
            {
                case RePath _:
                    Fill(c, V<GraphicsPath>(o, "Geometry"), V<ReObject>(o, "Brush"));
                    c.Stroke(V<GraphicsPath>(o, "Geometry"), V<ReObject>(o, "Pen"));
                    break;
                case ReText _:
                    foreach (KeyValuePair<ReGlyph, Matrix> g in Layout(o))
                    {
                        ReObject s = g.Key.Style, pBrush = V<ReObject>(s, "Brush"), pPen = V<ReObject>(s, "Pen");
                        pBrush = pBrush ?? (pPen == null ? Make(PDF_RE_BRUSH_TYPE.Solid) : null);
                        if (c.X != null)
                        {
                            c.Glyph(g.Key.Char.ToString(), s, pBrush ?? V<ReObject>(pPen, "Brush"), g.Value);
                            continue;
                        }
                        GraphicsPath q = Glyph(g.Key, false);
                        q.Transform(g.Value);
                        Fill(c, q, pBrush);
                        c.Stroke(q, pPen);
                    }
                    break;
                case ReBitmapImage _:
                    c.Picture(Baked(o), V<RectangleF>(o, "BBox"), V<bool>(V<ReObject>(o, "Bitmap"), "Interpolate"));
                    break;
                case ReDrawingImage _:
                    ReObject d = V<ReObject>(o, "Drawing");
                    if (d != null)
                    {
                        c.Transform(M(d, "Transform"));
                        if (!V<RectangleF>(d, "RectArea").IsEmpty)
                        {
                            GraphicsPath pBox = new GraphicsPath();
                            pBox.AddRectangle(V<RectangleF>(d, "RectArea"));
                            c.Clip(pBox);
                        }
                        Kids(d).ForEach(k => Paint(k, c));
                    }
                    break;
                case ReDrawing _:
                    c.Transform(M(o, "Transform"));
                    Kids(o).ForEach(k => Paint(k, c));
                    break;
                case ReGroup _:
                    Kids(o).ForEach(k => Paint(k, c));
                    break;
            }
            c.Restore();
        }

        // Fills a shape; a pattern brush paints its drawing in tiles of XStep x YStep clipped to the shape.
        private static void Fill(ReCanvas c, GraphicsPath p, ReObject b)
        {
            ReObject d = V<ReObject>(b, "Pattern");
            if (!(b is RePatternBrush))
            {
                if (b != null)
                {
                    c.Fill(p, b);
                }
                return;
            }
            if (d == null)
            {
                return;
            }
            RectangleF r = p.GetBounds(), rCell = V<RectangleF>(d, "RectArea");
            double dx = Math.Max(V<double>(b, "XStep") > 0 ? V<double>(b, "XStep") : rCell.Width, r.Width / 100 + 0.01);
            double dy = Math.Max(V<double>(b, "YStep") > 0 ? V<double>(b, "YStep") : rCell.Height, r.Height / 100 + 0.01);
            c.Save();
            c.Clip(p);
            for (double y = Math.Floor(r.Top / dy) * dy; y < r.Bottom; y += dy)
            {
                for (double x = Math.Floor(r.Left / dx) * dx; x < r.Right; x += dx)
                {
                    c.Save();
                    c.Transform(new Matrix(1, 0, 0, 1, (float)x, (float)y));
                    Paint(d, c);
                    c.Restore();
                }
            }
            c.Restore();
        }

        // An image object's bitmap with its opacity; with a brush the bitmap is a stencil painted where it is dark.
        private static System.Drawing.Bitmap Baked(ReObject o)
        {
            System.Drawing.Bitmap pSource = V<System.Drawing.Bitmap>(V<ReObject>(o, "Bitmap"), "Bitmap");
            if (pSource == null)
            {
                return null;
            }
            float f = (float)V<double>(o, "Opacity");
            ReObject b = V<ReObject>(o, "Brush");
            Color c = SolidColor(b);
            float[][] m = b == null
                ? new[] { new float[] { 1, 0, 0, 0, 0 }, new float[] { 0, 1, 0, 0, 0 }, new float[] { 0, 0, 1, 0, 0 }, new float[] { 0, 0, 0, f, 0 }, new float[] { 0, 0, 0, 0, 1 } }
                : new[] { new float[] { 0, 0, 0, -0.3f * f, 0 }, new float[] { 0, 0, 0, -0.59f * f, 0 }, new float[] { 0, 0, 0, -0.11f * f, 0 }, new float[5], new float[] { c.R / 255f, c.G / 255f, c.B / 255f, f * c.A / 255f, 1 } };
            System.Drawing.Bitmap pBaked = new System.Drawing.Bitmap(pSource.Width, pSource.Height, PixelFormat.Format32bppArgb);
            using (Graphics g = Graphics.FromImage(pBaked))
            using (ImageAttributes pAttributes = new ImageAttributes())
            {
                pAttributes.SetColorMatrix(new ColorMatrix(m));
                g.DrawImage(pSource, new Rectangle(0, 0, pSource.Width, pSource.Height), 0, 0, pSource.Width, pSource.Height, GraphicsUnit.Pixel, pAttributes);
            }
            return pBaked;
        }

        // A page that a handle names: a document's (IDocument.GetHandle, a document pointer) or a page pointer.
        internal static unsafe PdfPage PdfPageOf(IntPtr hObject, ulong iPageIndex)
        {
            object o = Obj((void*)hObject);
            PdfPage pPage = o is PdfDocument ? At(((PdfDocument)o).Pages, iPageIndex) : o as PdfPage;
            if (pPage == null)
            {
                throw Fail(PDFExceptionType.PDF_INVALIDUSE, "the handle is not a PDF document or page");
            }
            return pPage;
        }

        internal static void Export(ReObject d, PdfPage pPage)
        {
            using (XGraphics x = XGraphics.FromPdfPage(pPage, XGraphicsPdfPageOptions.Append))
            {
                // XGraphics flips y with its own idea of the page height and ignores the MediaBox origin.
                ReCanvas c = new ReCanvas { X = x };
                c.Transform(new Matrix(1, 0, 0, 1, (float)pPage.MediaBox.X1, (float)(pPage.Height.Point - pPage.MediaBox.Y2)));
                Paint(d, c);
            }
            if (d is RePage)
            {
                pPage.Rotate = (int)V<PDF_ROTATION_ANGLE>(d, "Orientation");
                if (V<double>(d, "UserUnit") != 1)
                {
                    pPage.Elements["/UserUnit"] = new PdfReal(V<double>(d, "UserUnit"));
                }
            }
            Rebase(d);
        }

        // Reads a page's paths, images and text into a drawing: a text object for each run of letters along a
        // baseline, turned by TextTransform to the baseline's angle, its letters kept in place by glyph kerning.
        internal static void Import(ReObject d, PdfPage pPage)
        {
            double dHeight = pPage.MediaBox.Height;
            Func<PdfPoint, PointF> at = p => new PointF((float)p.X, (float)(dHeight - p.Y));
            PdfDocument pDoc = DocumentOf(pPage);
            using (UglyToad.PdfPig.PdfDocument pPig = UglyToad.PdfPig.PdfDocument.Open(SaveCopy(pDoc)))
            {
                Page pRead = pPig.GetPage(pDoc.Pages.Cast<PdfPage>().ToList().IndexOf(pPage) + 1);
                foreach (PdfPath pPath in pRead.ExperimentalAccess.Paths.Where(p => p.IsFilled || p.IsStroked))
                {
                    GraphicsPath g = new GraphicsPath(pPath.FillingRule == FillingRule.EvenOdd ? FillMode.Alternate : FillMode.Winding);
                    foreach (PdfSubpath pSub in pPath)
                    {
                        g.StartFigure();
                        foreach (PdfSubpath.IPathCommand pCommand in pSub.Commands)
                        {
                            if (pCommand is PdfSubpath.Line l)
                            {
                                g.AddLine(at(l.From), at(l.To));
                            }
                            else if (pCommand is PdfSubpath.CubicBezierCurve b)
                            {
                                g.AddBezier(at(b.StartPoint), at(b.FirstControlPoint), at(b.SecondControlPoint), at(b.EndPoint));
                            }
                            else if (pCommand is PdfSubpath.Close)
                            {
                                g.CloseFigure();
                            }
                        }
                    }
                    AddPath(d, g, pPath.IsFilled ? Rgb(pPath.FillColor) : (Color?)null, pPath.IsStroked ? Rgb(pPath.StrokeColor) : (Color?)null, pPath.LineWidth);
                }
                foreach (IPdfImage pImage in pRead.GetImages())
                {
                    byte[] png;
                    if (pImage.TryGetPng(out png))
                    {
                        ReObject o = Make(PDF_RE_OBJECT_TYPE.BitmapImageObject), pBitmap = Make("Bitmap");
                        Bag(pBitmap)["Bitmap"] = new System.Drawing.Bitmap(new MemoryStream(png));
                        Bag(pBitmap)["Interpolate"] = pImage.Interpolate;
                        Bag(o)["Bitmap"] = pBitmap;
                        PointF sTopLeft = at(pImage.Bounds.TopLeft);
                        Bag(o)["BBox"] = new RectangleF(sTopLeft.X, sTopLeft.Y, (float)pImage.Bounds.Width, (float)pImage.Bounds.Height);
                        Insert(d, (ulong)Kids(d).Count, o);
                    }
                }
                Dictionary<string, ReObject> styles = new Dictionary<string, ReObject>();
                ReObject t = null;
                Letter pLast = null;
                double dAngle = 0;
                foreach (Letter l in pRead.Letters)
                {
                    string sKey = l.FontName + "|" + l.PointSize + "|" + Rgb(l.Color).ToArgb();
                    ReObject s;
                    if (!styles.TryGetValue(sKey, out s))
                    {
                        styles[sKey] = s = Make("TextStyle");
                        string sName = (l.FontName ?? "").Substring((l.FontName ?? "").IndexOf('+') + 1);
                        Bag(s)["FaceName"] = sName.Split('-', ',')[0];
                        Bag(s)["FontSize"] = l.PointSize;
                        Bag(s)["Weight"] = sName.Contains("Bold") ? 700L : 400L;
                        Bag(s)["Italic"] = sName.Contains("Italic") || sName.Contains("Oblique");
                        Bag(s)["Brush"] = Make(PDF_RE_BRUSH_TYPE.Solid);
                        Bag((ReObject)Bag(s)["Brush"])["Color"] = Rgb(l.Color);
                    }
                    double dGap = pLast == null ? double.MaxValue : Math.Sqrt(Math.Pow(l.StartBaseLine.X - pLast.EndBaseLine.X, 2) + Math.Pow(l.StartBaseLine.Y - pLast.EndBaseLine.Y, 2));
                    if (t == null || dGap > l.PointSize / 2 || Glyphs(t).Count == 0)
                    {
                        t = Make(PDF_RE_OBJECT_TYPE.TextObject);
                        Bag(t)["Position"] = at(l.StartBaseLine);
                        dAngle = Math.Atan2(l.EndBaseLine.Y - l.StartBaseLine.Y, l.EndBaseLine.X - l.StartBaseLine.X);
                        ((Matrix)Bag(t)["TextTransform"]).Rotate((float)(-dAngle * 180 / Math.PI));
                        Insert(d, (ulong)Kids(d).Count, t);
                    }
                    else
                    {
                        ReGlyph g = Glyphs(t).Last();
                        g.Kerning = (l.StartBaseLine.X - pLast.StartBaseLine.X) * Math.Cos(dAngle) + (l.StartBaseLine.Y - pLast.StartBaseLine.Y) * Math.Sin(dAngle) - Advance(g);
                    }
                    Glyphs(t).AddRange(l.Value.Select(ch => new ReGlyph { Char = ch, Style = s }));
                    pLast = l;
                }
            }
            Rebase(d);
        }

        // Overlays a page's annotations of the types asked: each a group tagged with its subtype holding its
        // rectangle (stroked in /C, filled in /IC, at /CA times AnnotationsOpacity) and a FreeText's text.
        internal static void ImportAnnotations(ReObject d, PdfPage pPage, PDF_ANNOTATION_TYPE eTypes)
        {
            string[] names = "Link Text Stamp Widget Watermark FileAttachment Sound Movie 3D FreeText Line Square Circle Polygon PolyLine Highlight Underline Squiggly StrikeOut Caret Ink Popup Screen PrinterMark TrapNet Redact".Split(' ');
            PdfArray pAnnots = Deref(pPage.Elements["/Annots"]) as PdfArray;
            foreach (PdfDictionary a in pAnnots == null ? new PdfDictionary[0] : pAnnots.Elements.Select(Deref).OfType<PdfDictionary>().ToArray())
            {
                string sType = a.Elements.GetName("/Subtype").TrimStart('/');
                int i = System.Array.IndexOf(names, sType);
                long iBit = i < 0 ? (long)PDF_ANNOTATION_TYPE.PDF_ANNOTATION_UNKNOWN : 1L << i;
                if (((long)eTypes & iBit) == 0 || (a.Elements.GetInteger("/F") & 2) != 0 || !(Deref(a.Elements["/Rect"]) is PdfArray))
                {
                    continue;
                }
                PDF_Rect r = (PDF_Rect)FromPdf(a.Elements["/Rect"], typeof(PDF_Rect));
                RectangleF rArea = RectangleF.FromLTRB((float)(Math.Min(r.dLeft, r.dRight) - pPage.MediaBox.X1), (float)(pPage.MediaBox.Y2 - Math.Max(r.dTop, r.dBottom)), (float)(Math.Max(r.dLeft, r.dRight) - pPage.MediaBox.X1), (float)(pPage.MediaBox.Y2 - Math.Min(r.dTop, r.dBottom)));
                double dOpacity = (a.Elements.ContainsKey("/CA") ? a.Elements.GetReal("/CA") : 1) * V<double>(d, "AnnotationsOpacity");
                ReObject pGroup = Make(PDF_RE_OBJECT_TYPE.GroupObject), pTag = Make("Tag");
                Bag(pTag)["Name"] = sType;
                Bag(pGroup)["Tag"] = pTag;
                GraphicsPath g = new GraphicsPath();
                g.AddRectangle(rArea);
                PdfArray pBorder = Deref(a.Elements["/Border"]) as PdfArray;
                double dWidth = Deref(a.Elements["/BS"]) is PdfDictionary pStyle && pStyle.Elements.ContainsKey("/W") ? pStyle.Elements.GetReal("/W") : pBorder != null && pBorder.Elements.Count > 2 ? (double)FromPdf(pBorder.Elements[2], typeof(double)) : 1;
                AddPath(pGroup, g, PdfColor(a.Elements["/IC"], dOpacity), PdfColor(a.Elements["/C"], dOpacity), dWidth);
                if (sType == "FreeText" && a.Elements.ContainsKey("/Contents"))
                {
                    ReObject t = Make(PDF_RE_OBJECT_TYPE.TextObject), s = Make("TextStyle");
                    Bag(t)["Position"] = new PointF(rArea.Left + 2, rArea.Top + 12);
                    Glyphs(t).AddRange(((string)FromPdf(a.Elements["/Contents"], typeof(string))).Replace("\r\n", "\n").Replace('\r', '\n').Select(ch => new ReGlyph { Char = ch, Style = s }));
                    Insert(pGroup, 1, t);
                }
                Insert(d, (ulong)Kids(d).Count, pGroup);
            }
        }

        private static void AddPath(ReObject d, GraphicsPath g, Color? cFill, Color? cStroke, double dWidth)
        {
            ReObject o = Make(PDF_RE_OBJECT_TYPE.PathObject);
            Bag(o)["Geometry"] = g;
            if (cFill != null)
            {
                Bag(o)["Brush"] = Make(PDF_RE_BRUSH_TYPE.Solid);
                Bag((ReObject)Bag(o)["Brush"])["Color"] = cFill.Value;
            }
            if (cStroke != null)
            {
                ReObject pPen = Make("Pen"), b = Make(PDF_RE_BRUSH_TYPE.Solid);
                Bag(b)["Color"] = cStroke.Value;
                Bag(pPen)["Brush"] = b;
                Bag(pPen)["Width"] = dWidth;
                Bag(o)["Pen"] = pPen;
            }
            Insert(d, (ulong)Kids(d).Count, o);
        }

        private static Color Rgb(UglyToad.PdfPig.Graphics.Colors.IColor c)
        {
            if (c == null || c.ColorSpace == UglyToad.PdfPig.Graphics.Colors.ColorSpace.Pattern)
            {
                return Color.Black;
            }
            var v = c.ToRGBValues();
            return Color.FromArgb((int)Math.Round(v.Item1 * 255), (int)Math.Round(v.Item2 * 255), (int)Math.Round(v.Item3 * 255));
        }

        private static Color? PdfColor(PdfItem pItem, double dOpacity)
        {
            PdfArray pArray = Deref(pItem) as PdfArray;
            if (pArray == null || pArray.Elements.Count == 0)
            {
                return null;
            }
            PDF_Color s = (PDF_Color)FromPdf(pArray, typeof(PDF_Color));
            double k = 1 - s.dC3;
            Func<double, int> channel = v => (int)Math.Round(255 * (s.eColorSpace == PDF_COLOR_SPACE.PDF_COLOR_SPACE_CMYK ? (1 - v) * k : v));
            return Color.FromArgb((int)Math.Round(255 * dOpacity), channel(s.dC0), channel(s.dC1), channel(s.dC2));
        }
    }

    // Where objects are painted: a System.Drawing Graphics (Draw) or PDFsharp's XGraphics on a PDF page (Export).
    internal sealed class ReCanvas
    {
        internal Graphics G;
        internal XGraphics X;
        private readonly Stack<GraphicsState> m_States = new Stack<GraphicsState>();

        internal void Save()
        {
            if (G != null)
            {
                m_States.Push(G.Save());
            }
            else
            {
                X.Save();
            }
        }

        internal void Restore()
        {
            if (G != null)
            {
                G.Restore(m_States.Pop());
            }
            else
            {
                X.Restore();
            }
        }

        internal void Transform(Matrix m)
        {
            if (G != null)
            {
                G.MultiplyTransform(m);
            }
            else
            {
                X.MultiplyTransform(XM(m));
            }
        }

        internal void Clip(GraphicsPath p)
        {
            if (G != null)
            {
                G.SetClip(p, CombineMode.Intersect);
            }
            else
            {
                X.IntersectClip(XPath(p));
            }
        }

        internal void Fill(GraphicsPath p, ReObject b)
        {
            if (G != null)
            {
                using (Brush pBrush = GBrush(b))
                {
                    G.FillPath(pBrush, p);
                }
            }
            else
            {
                X.DrawPath(XBrushOf(b), XPath(p));
            }
        }

        internal void Stroke(GraphicsPath p, ReObject pPen)
        {
            if (pPen == null)
            {
                return;
            }
            double w = R.V<double>(pPen, "Width"), w1 = w > 0 ? w : 1;
            double[] dashes = R.V<double[]>(pPen, "DashPattern") ?? new double[0];
            dashes = dashes.Length % 2 == 1 ? dashes.Concat(dashes).ToArray() : dashes;
            int iCap = (int)R.V<PDF_RE_LINECAP_STYLE>(pPen, "CapStyle"), iJoin = (int)R.V<PDF_RE_LINEJOIN_STYLE>(pPen, "JoinStyle");
            if (G != null)
            {
                using (Pen pGPen = new Pen(GBrush(R.V<ReObject>(pPen, "Brush")), (float)w))
                {
                    pGPen.StartCap = pGPen.EndCap = (LineCap)iCap;
                    pGPen.LineJoin = (LineJoin)iJoin;
                    pGPen.MiterLimit = (float)R.V<double>(pPen, "MiterLimit");
                    if (dashes.Length > 0)
                    {
                        pGPen.DashPattern = dashes.Select(x => (float)Math.Max(x / w1, 0.01)).ToArray();
                        pGPen.DashOffset = (float)(R.V<double>(pPen, "DashOffset") / w1);
                    }
                    G.DrawPath(pGPen, p);
                }
                return;
            }
            XPen pXPen = new XPen(XC(R.SolidColor(R.V<ReObject>(pPen, "Brush"))), w);
            pXPen.LineCap = new[] { XLineCap.Flat, XLineCap.Square, XLineCap.Round }[iCap];
            pXPen.LineJoin = new[] { XLineJoin.Miter, XLineJoin.Bevel, XLineJoin.Round }[iJoin];
            pXPen.MiterLimit = R.V<double>(pPen, "MiterLimit");
            if (dashes.Length > 0)
            {
                pXPen.DashPattern = dashes.Select(x => x / w1).ToArray();
                pXPen.DashOffset = R.V<double>(pPen, "DashOffset") / w1;
            }
            X.DrawPath(pXPen, XPath(p));
        }

        // One glyph on XGraphics, as text that PDF readers extract.
        internal void Glyph(string s, ReObject pStyle, ReObject b, Matrix m)
        {
            X.Save();
            X.MultiplyTransform(XM(m));
            X.DrawString(s, R.Font(pStyle), XBrushOf(b), 0, 0, XStringFormats.BaseLineLeft);
            X.Restore();
        }

        internal void Picture(System.Drawing.Bitmap b, RectangleF r, bool bInterpolate)
        {
            if (b == null)
            {
                return;
            }
            if (G != null)
            {
                InterpolationMode eMode = G.InterpolationMode;
                G.InterpolationMode = bInterpolate ? InterpolationMode.HighQualityBilinear : InterpolationMode.NearestNeighbor;
                G.DrawImage(b, r);
                G.InterpolationMode = eMode;
                return;
            }
            MemoryStream pStream = new MemoryStream();
            b.Save(pStream, ImageFormat.Png);
            pStream.Position = 0;
            XImage pImage = XImage.FromStream(pStream);
            pImage.Interpolate = bInterpolate;
            X.DrawImage(pImage, r.X, r.Y, r.Width, r.Height);
        }

        // A gradient's geometry in user space: its points (linear) or centres and radii (radial) through the
        // brush's Transform.
        private static void Geometry(ReObject b, out ReObject g, out PointF[] points, out double[] radii)
        {
            g = R.V<ReObject>(b, "Gradient");
            bool bLinear = g is ReLinearGradient;
            points = new[] { R.V<PointF>(g, bLinear ? "StartPoint" : "StartCenter"), R.V<PointF>(g, bLinear ? "EndPoint" : "EndCenter") };
            Matrix m = R.M(b, "Transform");
            m.TransformPoints(points);
            double dScale = Math.Sqrt(Math.Abs(m.Elements[0] * m.Elements[3] - m.Elements[1] * m.Elements[2]));
            radii = new[] { R.V<double>(g, "StartRadius") * dScale, R.V<double>(g, "EndRadius") * dScale };
        }

        private static Brush GBrush(ReObject b)
        {
            if (!(b is ReGradientBrush) || R.V<ReObject>(b, "Gradient") == null)
            {
                return new SolidBrush(b == null ? Color.Black : R.SolidColor(b));
            }
            ReObject g;
            PointF[] points;
            double[] radii;
            Geometry(b, out g, out points, out radii);
            double dOpacity = R.V<double>(b, "Opacity");
            Func<double, Color> color = t => { Color c = R.GradientColor(g, t); return Color.FromArgb((int)(c.A * dOpacity), c); };
            if (g is ReLinearGradient && points[0] != points[1])
            {
                // The span runs 9 gradient lengths beyond both ends, where the colour is extended or transparent.
                float[] offsets = { -9, -0.0001f, 0, 0.1f, 0.2f, 0.3f, 0.4f, 0.5f, 0.6f, 0.7f, 0.8f, 0.9f, 1, 1.0001f, 10 };
                PointF d = new PointF(points[1].X - points[0].X, points[1].Y - points[0].Y);
                LinearGradientBrush pLinear = new LinearGradientBrush(new PointF(points[0].X - 9 * d.X, points[0].Y - 9 * d.Y), new PointF(points[0].X + 10 * d.X, points[0].Y + 10 * d.Y), Color.Black, Color.Black);
                pLinear.InterpolationColors = new ColorBlend { Colors = offsets.Select(t => color(t)).ToArray(), Positions = offsets.Select(t => (t + 9) / 19).ToArray() };
                return pLinear;
            }
            if (g is ReRadialGradient && radii[1] > 0)
            {
                GraphicsPath pCircle = new GraphicsPath();
                pCircle.AddEllipse((float)(points[1].X - radii[1]), (float)(points[1].Y - radii[1]), (float)(2 * radii[1]), (float)(2 * radii[1]));
                float[] offsets = Enumerable.Range(0, 11).Select(i => i / 10f).ToArray();
                return new PathGradientBrush(pCircle) { CenterPoint = points[0], InterpolationColors = new ColorBlend { Colors = offsets.Select(t => color(1 - t)).ToArray(), Positions = offsets } };
            }
            return new SolidBrush(R.SolidColor(b));
        }

        // PDFsharp fills with linear gradients only: a radial one is filled with its middle colour.
        private static XBrush XBrushOf(ReObject b)
        {
            ReObject g = R.V<ReObject>(b, "Gradient");
            if (!(b is ReGradientBrush) || !(g is ReLinearGradient))
            {
                return new XSolidBrush(XC(R.SolidColor(b)));
            }
            PointF[] points;
            double[] radii;
            Geometry(b, out g, out points, out radii);
            Func<string, XColor> color = k => XC(Color.FromArgb((int)(R.V<Color>(g, k).A * R.V<double>(b, "Opacity")), R.V<Color>(g, k)));
            return new XLinearGradientBrush(new XPoint(points[0].X, points[0].Y), new XPoint(points[1].X, points[1].Y), color("StartColor"), color("EndColor"))
            {
                ExtendLeft = R.V<bool>(g, "ExtendStart"),
                ExtendRight = R.V<bool>(g, "ExtendEnd")
            };
        }

        private static XColor XC(Color c)
        {
            return XColor.FromArgb(c.A, c.R, c.G, c.B);
        }

        private static XMatrix XM(Matrix m)
        {
            float[] e = m.Elements;
            return new XMatrix(e[0], e[1], e[2], e[3], e[4], e[5]);
        }

        private static XGraphicsPath XPath(GraphicsPath p)
        {
            XGraphicsPath x = new XGraphicsPath { FillMode = p.FillMode == FillMode.Winding ? XFillMode.Winding : XFillMode.Alternate };
            PointF[] points = p.PointCount == 0 ? new PointF[0] : p.PathPoints;
            byte[] types = p.PointCount == 0 ? new byte[0] : p.PathTypes;
            for (int i = 0; i < points.Length; i++)
            {
                int iType = types[i] & (int)PathPointType.PathTypeMask;
                if (iType == (int)PathPointType.Start)
                {
                    x.StartFigure();
                }
                else if (iType == (int)PathPointType.Line)
                {
                    x.AddLine(points[i - 1].X, points[i - 1].Y, points[i].X, points[i].Y);
                }
                else
                {
                    x.AddBezier(points[i - 1].X, points[i - 1].Y, points[i].X, points[i].Y, points[i + 1].X, points[i + 1].Y, points[i + 2].X, points[i + 2].Y);
                    i += 2;
                }
                if ((types[i] & (int)PathPointType.CloseSubpath) != 0)
                {
                    x.CloseFigure();
                }
            }
            return x;
        }
    }
}

namespace SX_PDF_LIB
{
    using SX_PDF_LIB.RichEdit;

    internal static unsafe partial class Engine
    {
        // A new RichEdit object of a kind (a PDF_RE_* type, or "Document", "Drawing", "Page", "Pen", "TextStyle",
        // "Bitmap", "Tag") with its defaults, taking the values of pFrom when given.
        internal static RichEdit.IBaseObject* NewObject(RichEdit.IRichEdit* pRichEdit, object eKind, RichEdit.IBaseObject* pFrom)
        {
            ReObject o = R.Make(eKind);
            if (pFrom != null)
            {
                R.Fill(o, Obj<ReObject>(pFrom), new Dictionary<object, object>());
            }
            return Ptr<RichEdit.IBaseObject>(o);
        }

        internal static RichEdit.IBaseObject* Copy(RichEdit.IBaseObject* p)
        {
            return Ptr<RichEdit.IBaseObject>(R.Copy(Obj(p), new Dictionary<object, object>()));
        }

        // Takes the object out of its owner and ends its pointer.
        internal static void Free(RichEdit.IBaseObject* p)
        {
            ReObject o = Obj<ReObject>(p);
            R.Detach(o);
            lock (s_Ptrs)
            {
                s_Ptrs.Remove(o);
                GCHandle.FromIntPtr(*(IntPtr*)p).Free();
                *(IntPtr*)p = IntPtr.Zero;
            }
        }

        internal static bool IsModified(RichEdit.IBaseObject* p)
        {
            return R.Modified(Obj<ReObject>(p));
        }

        internal static bool IsChildrenModified(RichEdit.IBaseObject* p)
        {
            return R.ChildrenModified(Obj<ReObject>(p));
        }

        // An object that another holds under a key (its pen, brush, tag, clip...).
        internal static RichEdit.IBaseObject* Ref(RichEdit.IBaseObject* p, string sKey)
        {
            return Ptr<RichEdit.IBaseObject>(R.V<ReObject>(Obj<ReObject>(p), sKey));
        }

        internal static void SetRef(RichEdit.IBaseObject* p, string sKey, RichEdit.IBaseObject* pValue)
        {
            Bag(Obj(p))[sKey] = pValue == null ? null : Obj(pValue);
        }

        // The children of a drawing, group or document.
        internal static ulong KidCount(void* pOwner)
        {
            return (ulong)R.Kids(Obj<ReObject>(pOwner)).Count;
        }

        internal static T* KidAt<T>(void* pOwner, ulong iIndex) where T : unmanaged
        {
            return Ptr<T>(At(R.Kids(Obj<ReObject>(pOwner)), iIndex));
        }

        internal static ulong KidIndex(void* pOwner, RichEdit.IBaseObject* pItem)
        {
            return (ulong)(long)R.Kids(Obj<ReObject>(pOwner)).IndexOf(Obj<ReObject>(pItem));
        }

        internal static ulong KidAdd(void* pOwner, RichEdit.IBaseObject* pItem)
        {
            ReObject pParent = Obj<ReObject>(pOwner), o = Obj<ReObject>(pItem);
            return R.Insert(pParent, (ulong)(R.Kids(pParent).Count - (o.Owner == pParent ? 1 : 0)), o);
        }

        internal static ulong KidInsert(void* pOwner, ulong iIndex, RichEdit.IBaseObject* pItem)
        {
            return R.Insert(Obj<ReObject>(pOwner), iIndex, Obj<ReObject>(pItem));
        }

        internal static ulong KidMove(void* pOwner, ulong iFrom, ulong iTo)
        {
            List<ReObject> kids = R.Kids(Obj<ReObject>(pOwner));
            ReObject o = At(kids, iFrom);
            At(kids, iTo);
            kids.RemoveAt((int)iFrom);
            kids.Insert((int)iTo, o);
            return iTo;
        }

        internal static void KidRemove(void* pOwner, ulong iIndex)
        {
            R.Detach(At(R.Kids(Obj<ReObject>(pOwner)), iIndex));
        }

        internal static void KidsClear(void* pOwner)
        {
            R.Kids(Obj<ReObject>(pOwner)).ToList().ForEach(R.Detach);
        }

        internal static RichEdit.IBaseObject* Parent(RichEdit.IBaseObject* p)
        {
            return Ptr<RichEdit.IBaseObject>(Obj<ReObject>(p).Owner as ReGroup);
        }

        internal static RectangleF RectArea(RichEdit.IBaseObject* p)
        {
            return R.Shape(Obj<ReObject>(p), true).GetBounds();
        }

        internal static void Draw(RichEdit.IBaseObject* p, Graphics graphics)
        {
            R.Paint(Obj<ReObject>(p), new ReCanvas { G = graphics });
        }

        // Paints the drawing onto the PDF page that the handle names, in drawing coordinates (y down from the top).
        internal static void Export(RichEdit.IBaseObject* p, IntPtr hPDFObject)
        {
            R.Export(Obj<ReObject>(p), R.PdfPageOf(hPDFObject, 0));
        }

        internal static void Import(RichEdit.IBaseObject* p, IntPtr hPDFObject)
        {
            ReObject d = Obj<ReObject>(p);
            PdfPage pPage = R.PdfPageOf(hPDFObject, 0);
            if (R.V<RectangleF>(d, "RectArea").IsEmpty)
            {
                Bag(d)["RectArea"] = new RectangleF(0, 0, (float)pPage.MediaBox.Width, (float)pPage.MediaBox.Height);
            }
            R.Import(d, pPage);
        }

        // A page of a PDF page's size and orientation holding its content and the annotations asked.
        internal static RichEdit.IPage* CreatePage(RichEdit.IRichEdit* pRichEdit, IntPtr hDocument, ulong iPageIndex, PDF_ANNOTATION_TYPE eAnnotationsOverlay)
        {
            PdfPage pPage = R.PdfPageOf(hDocument, iPageIndex);
            ReObject o = R.Make("Page");
            Bag(o)["RectArea"] = new RectangleF(0, 0, (float)pPage.MediaBox.Width, (float)pPage.MediaBox.Height);
            Bag(o)["Orientation"] = (PDF_ROTATION_ANGLE)((pPage.Rotate % 360 + 360) % 360);
            Bag(o)["UserUnit"] = pPage.Elements.ContainsKey("/UserUnit") ? pPage.Elements.GetReal("/UserUnit") : 1.0;
            R.Import(o, pPage);
            R.ImportAnnotations(o, pPage, eAnnotationsOverlay);
            R.Rebase(o);
            return Ptr<RichEdit.IPage>(o);
        }

        internal static void ImportAnnotations(RichEdit.IBaseObject* p, IntPtr hDocument, ulong iPageIndex, PDF_ANNOTATION_TYPE eAnnotationsOverlay)
        {
            R.ImportAnnotations(Obj<ReObject>(p), R.PdfPageOf(hDocument, iPageIndex), eAnnotationsOverlay);
        }

        // Moves a group's children into a collection at an index, in place of the group, their transforms taking
        // the group's. Not possible (false) into the group itself or its descendants, for a group with a clip or
        // a mask, or at an index beyond the collection.
        internal static bool Ungroup(RichEdit.IBaseObject* p, void* pCollection, ulong iIndex, bool bCheckOnly)
        {
            ReObject g = Obj<ReObject>(p), pTarget = Obj<ReObject>(pCollection);
            for (ReObject a = pTarget; a != null; a = a.Owner)
            {
                if (a == g)
                {
                    return false;
                }
            }
            if (R.V<ReObject>(g, "Clip") != null || R.V<ReObject>(g, "Mask") != null || iIndex > (ulong)(R.Kids(pTarget).Count - (g.Owner == pTarget ? 1 : 0)))
            {
                return false;
            }
            if (!bCheckOnly)
            {
                R.Detach(g);
                foreach (ReObject k in R.Kids(g).ToList())
                {
                    Matrix m = R.M(k, "Transform");
                    m.Multiply(R.M(g, "Transform"), MatrixOrder.Append);
                    Bag(k)["Transform"] = m;
                    R.Insert(pTarget, iIndex++, k);
                }
            }
            return true;
        }

        // The drawing image takes in its drawing's changes: they count as unmodified from now on.
        internal static void Regenerate(RichEdit.IBaseObject* p)
        {
            R.Rebase(Obj<ReObject>(p));
        }

        // Nests a tag inside the object's tag (the new tag is covered by the old one).
        internal static bool AddNestedTag(RichEdit.IBaseObject* p, RichEdit.IBaseObject* pTag)
        {
            ReObject o = Obj<ReObject>(p), t = Obj<ReObject>(pTag);
            for (ReObject a = R.V<ReObject>(o, "Tag"); a != null; a = R.V<ReObject>(a, "CoveringTag"))
            {
                if (a == t)
                {
                    return false;
                }
            }
            if (R.V<ReObject>(t, "CoveringTag") != null)
            {
                return false;
            }
            Bag(t)["CoveringTag"] = R.V<ReObject>(o, "Tag");
            Bag(o)["Tag"] = t;
            return true;
        }

        internal static bool RemoveNestedTag(RichEdit.IBaseObject* p)
        {
            ReObject o = Obj<ReObject>(p), t = R.V<ReObject>(o, "Tag");
            if (t == null)
            {
                return false;
            }
            Bag(o)["Tag"] = R.V<ReObject>(t, "CoveringTag");
            Bag(t)["CoveringTag"] = null;
            return true;
        }

        internal static Color GradientColor(RichEdit.IBaseObject* p, double dOffset)
        {
            return R.GradientColor(Obj<ReObject>(p), dOffset);
        }

        // The first iCount entries of a pattern become the dash pattern: non-negative, not all zero.
        internal static void SetDash(RichEdit.IBaseObject* p, double[] pPattern, ulong iCount)
        {
            if (iCount > (ulong)pPattern.Length)
            {
                throw OutOfRange(iCount);
            }
            double[] dashes = pPattern.Take((int)iCount).ToArray();
            if (dashes.Any(d => d < 0) || (dashes.Length > 0 && dashes.All(d => d == 0)))
            {
                throw Fail(PDFExceptionType.PDF_INVALIDUSE, "dash lengths must be non-negative and not all zero");
            }
            Bag(Obj(p))["DashPattern"] = dashes;
        }

        internal static double FontMetric(RichEdit.IBaseObject* p, int iWhich)
        {
            return R.Metric(Obj<ReObject>(p), iWhich);
        }

        internal static string FontFamilyName(RichEdit.IBaseObject* p)
        {
            return R.Family(Obj<ReObject>(p)).Name;
        }

        internal static bool CanEncode(RichEdit.IBaseObject* p, string sText)
        {
            return R.CanEncode(Obj<ReObject>(p), sText);
        }

        internal static bool Equal(RichEdit.IBaseObject* p, RichEdit.IBaseObject* pOther)
        {
            return R.Describe(Obj<ReObject>(p), true) == R.Describe(Obj<ReObject>(pOther), true);
        }

        // Text: its characters, each with a style and kerning; '\n' is a line break.
        internal static string TextOf(RichEdit.IBaseObject* p)
        {
            return new string(R.Glyphs(Obj<ReObject>(p)).Select(g => g.Char).ToArray());
        }

        private static ReGlyph GlyphAt(RichEdit.IBaseObject* p, ulong iIndex)
        {
            return At(R.Glyphs(Obj<ReObject>(p)), iIndex);
        }

        internal static char GlyphChar(RichEdit.IBaseObject* p, ulong iIndex)
        {
            return GlyphAt(p, iIndex).Char;
        }

        internal static void SetGlyphChar(RichEdit.IBaseObject* p, ulong iIndex, char ch)
        {
            GlyphAt(p, iIndex).Char = ch;
        }

        internal static double GlyphKerning(RichEdit.IBaseObject* p, ulong iIndex)
        {
            return GlyphAt(p, iIndex).Kerning;
        }

        internal static void SetGlyphKerning(RichEdit.IBaseObject* p, ulong iIndex, double dKerning)
        {
            GlyphAt(p, iIndex).Kerning = dKerning;
        }

        internal static RichEdit.IBaseObject* StyleAt(RichEdit.IBaseObject* p, ulong iIndex)
        {
            return Ptr<RichEdit.IBaseObject>(GlyphAt(p, iIndex).Style);
        }

        internal static void SetStyle(RichEdit.IBaseObject* p, ulong iIndex, ulong iLength, RichEdit.IBaseObject* pStyle)
        {
            List<ReGlyph> glyphs = R.Glyphs(Obj<ReObject>(p));
            if (iIndex + iLength > (ulong)glyphs.Count)
            {
                throw OutOfRange(iIndex + iLength);
            }
            glyphs.Skip((int)iIndex).Take((int)iLength).ToList().ForEach(g => g.Style = Obj<ReObject>(pStyle));
        }

        // The index of each line's first character (none for an empty text).
        internal static ulong LineStart(RichEdit.IBaseObject* p, ulong iLine, bool bCount)
        {
            List<ReGlyph> glyphs = R.Glyphs(Obj<ReObject>(p));
            List<ulong> starts = Enumerable.Range(0, glyphs.Count).Where(i => glyphs[i].Char == '\n').Select(i => (ulong)i + 1).ToList();
            if (glyphs.Count > 0)
            {
                starts.Insert(0, 0);
            }
            return bCount ? (ulong)starts.Count : At(starts, iLine);
        }

        // Inserts text in a style (null: the style of the character before, or a new default style); false when
        // the index is beyond the text or the style's font cannot encode the text.
        internal static bool InsertText(RichEdit.IBaseObject* p, ulong iIndex, string sText, RichEdit.IBaseObject* pStyle)
        {
            List<ReGlyph> glyphs = R.Glyphs(Obj<ReObject>(p));
            if (iIndex > (ulong)glyphs.Count)
            {
                return false;
            }
            ReObject s = pStyle != null ? Obj<ReObject>(pStyle) : glyphs.Count == 0 ? R.Make("TextStyle") : glyphs[Math.Max(0, (int)iIndex - 1)].Style;
            if (!R.CanEncode(s, sText))
            {
                return false;
            }
            glyphs.InsertRange((int)iIndex, sText.Select(ch => new ReGlyph { Char = ch, Style = s }));
            return true;
        }

        internal static void RemoveText(RichEdit.IBaseObject* p, ulong iIndex, ulong iLength)
        {
            List<ReGlyph> glyphs = R.Glyphs(Obj<ReObject>(p));
            if (iIndex + iLength > (ulong)glyphs.Count)
            {
                throw OutOfRange(iIndex + iLength);
            }
            glyphs.RemoveRange((int)iIndex, (int)iLength);
        }
    }
}
