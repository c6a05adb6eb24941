// Stand-in for the native engine SX_PDF_LIB: RichEdit objects are ReObjects keeping values in their Bag under the
// wrapper's names; y runs down from the page's top. Plain painting: a brush is one colour, clip and mask clip.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;
using SX_PDF_LIB_NET;
using SX_PDF_LIB_NET.RichEdit;
using static SX_PDF_LIB_NET.RichEdit.PDF_RE_OBJECT_TYPE;
using static UglyToad.PdfPig.Core.PdfSubpath;
using Pig = UglyToad.PdfPig;

namespace SX_PDF_LIB;

using SX_PDF_LIB.RichEdit;

internal static unsafe partial class Engine
{
    private static ReObject Re(void* p)
    {
        return Obj<ReObject>(p);
    }

    private static T Value<T>(ReObject o, string sKey)
    {
        return o != null && Bag(o).TryGetValue(sKey, out object v) && v is T t ? t : default(T);
    }

    private static Matrix MatrixCopy(ReObject o, string sKey)
    {
        return Value<Matrix>(o, sKey)?.Clone() ?? new Matrix();
    }

    private static List<ReObject> Kids(ReObject o)
    {
        return Value<List<ReObject>>(o, "Children");
    }

    private static ReObject Put(ReObject o, params object[] values)
    {
        for (int i = 0; i < values.Length; i += 2)
        {
            Bag(o)[(string)values[i]] = values[i + 1];
        }
        return o;
    }

    private static ReObject Make(object eKind)
    {
        ReObject o = Put(new ReObject(), "Type", eKind, "ObjectName", "", "Transform", new Matrix(), "Children", new List<ReObject>());
        switch (eKind)
        {
            case "Page":
                return Put(o, "UserUnit", 1.0, "AnnotationsOpacity", 1.0);
            case PathObject:
                return Put(o, "Geometry", new GraphicsPath());
            case TextObject:
                return Put(o, "Chars", new List<char>(), "Styles", new List<ReObject>(), "Kernings", new List<double>(), "TextTransform", new Matrix());
            case BitmapImageObject:
            case PDF_RE_BRUSH_TYPE _:
                return Put(o, "Opacity", 1.0, "Color", Color.Black);
            case PDF_RE_GRADIENT_TYPE.Linear:
            case PDF_RE_GRADIENT_TYPE.Radial:
                return Put(o, "StartColor", Color.Black, "EndColor", Color.White, "Exponent", 1.0);
            case PDF_RE_GRADIENT_TYPE _:
                throw Fail(PDFExceptionType.PDF_INVALIDUSE, eKind + " is not supported");
            case "Pen":
                return Put(o, "Width", 1.0, "MiterLimit", 10.0, "DashPattern", new double[0]);
            case "TextStyle":
                return Put(o, "FaceName", "Arial", "FontSize", 12.0, "Weight", 400L, "HorizontalScale", 100.0);
            case "Tag":
                return Put(o, "Name", "");
        }
        return o;
    }

    private static object Copy(object v, Dictionary<ReObject, ReObject> pDone)
    {
        switch (v)
        {
            case ReObject o:
                if (!pDone.TryGetValue(o, out ReObject pNew))
                {
                    pDone[o] = pNew = new ReObject();
                    Fill(pNew, o, pDone);
                }
                return pNew;
            case Matrix m:
                return m.Clone();
            case List<ReObject> pList:
                return pList.Select(x => (ReObject)Copy(x, pDone)).ToList();
            case IList pList when !(pList is Array):
                return Activator.CreateInstance(pList.GetType(), pList);
            case ICloneable c:
                return c.Clone();
        }
        return v;
    }

    private static void Fill(ReObject o, ReObject pFrom, Dictionary<ReObject, ReObject> pDone)
    {
        foreach (var e in Bag(pFrom).ToList())
        {
            Bag(o)[e.Key] = Copy(e.Value, pDone);
        }
        Kids(o).ForEach(k => k.Owner = o);
    }

    private static string State(object v, int iDepth)
    {
        switch (v)
        {
            case ReObject o when iDepth > 0: return "{" + string.Join(";", Bag(o).OrderBy(e => e.Key).Select(e => e.Key + "=" + State(e.Value, iDepth - 1))) + "}";
            case ReObject _:
            case Image _:
            case GraphicsPath _: return "#" + v.GetHashCode();
            case Matrix m: return string.Join(",", m.Elements);
            case IEnumerable pList: return "[" + string.Join(",", pList.Cast<object>().Select(x => State(x, iDepth))) + "]";
        }
        return Convert.ToString(v);
    }

    private static List<ReObject> Parts(ReObject o)
    {
        return Bag(o).Values.SelectMany(v => v as IEnumerable<object> ?? new[] { v }).OfType<ReObject>().Distinct().ToList();
    }

    private static void Rebase(ReObject o)
    {
        o.Baseline = State(o, 1);
        Parts(o).ForEach(Rebase);
    }

    private static bool Within(ReObject a, ReObject o, Func<ReObject, ReObject> pNext)
    {
        return a != null && (a == o || Within(pNext(a), o, pNext));
    }

    private static ulong Last(ReObject pOwner, ReObject o)
    {
        return (ulong)(Kids(pOwner).Count - (o.Owner == pOwner ? 1 : 0));
    }

    private static void Detach(ReObject o)
    {
        Kids(o.Owner)?.Remove(o);
        o.Owner = null;
    }

    private static ulong Insert(ReObject pOwner, ulong iIndex, ReObject o)
    {
        if (Within(pOwner, o, a => a.Owner))
        {
            throw Fail(PDFExceptionType.PDF_INVALIDUSE, "an object cannot hold itself");
        }
        if (iIndex > Last(pOwner, o))
        {
            throw OutOfRange(iIndex);
        }
        Detach(o);
        Kids(pOwner).Insert((int)iIndex, o);
        o.Owner = pOwner;
        return iIndex;
    }

    private static Color SolidColor(ReObject b)
    {
        IBaseObject* g = Ptr<IBaseObject>(Value<ReObject>(b, "Gradient"));
        Color c = g != null ? GradientColor(g, 0.5) : Value<Color>(b, "Color");
        return b == null ? Color.Black : Color.FromArgb((int)(c.A * Value<double>(b, "Opacity")), c);
    }

    private static XFont Font(ReObject s)
    {
        return new XFont(Value<string>(s, "FaceName"), Value<double>(s, "FontSize"), (XFontStyleEx)((Value<long>(s, "Weight") >= 600 ? 1 : 0) | (Value<bool>(s, "Italic") ? 2 : 0)));
    }

    private static double Metric(ReObject s, int iWhich)
    {
        XFont f = Font(s);
        return f.Size * new[] { f.CellAscent, f.CellDescent, f.CellSpace }[iWhich] / f.Metrics.UnitsPerEm;
    }

    private static double Width(char ch, ReObject s)
    {
        return XGraphics.CreateMeasureContext(new XSize(1, 1), XGraphicsUnit.Point, XPageDirection.Downwards, null).MeasureString(ch.ToString(), Font(s)).Width;
    }

    private static IEnumerable<ReObject> Layout(ReObject t)
    {
        double x = 0, y = 0;
        for (int i = 0; i < Value<List<char>>(t, "Chars").Count; i++)
        {
            char ch = Value<List<char>>(t, "Chars")[i];
            ReObject s = Value<List<ReObject>>(t, "Styles")[i];
            if (ch == '\n')
            {
                x = 0;
                y += Value<double>(s, "Leading") > 0 ? Value<double>(s, "Leading") : Metric(s, 2);
                continue;
            }
            Matrix m = MatrixCopy(s, "Transform");
            m.Translate((float)x, (float)(y - Value<double>(s, "Rise")), MatrixOrder.Append);
            m.Scale((float)Value<double>(s, "HorizontalScale") / 100, 1);
            yield return Put(Put(new ReObject(), Bag(s).SelectMany(e => new[] { e.Key, e.Value }).ToArray()), "Type", ch, "Transform", m);
            x += (Width(ch, s) + Value<double>(s, "Kerning") + (ch == ' ' ? Value<double>(s, "SpKerning") : 0)) * Value<double>(s, "HorizontalScale") / 100 + Value<List<double>>(t, "Kernings")[i];
        }
    }

    private static Matrix Place(ReObject o)
    {
        Matrix m = MatrixCopy(o, "Transform");
        m.Translate(Value<PointF>(o, "Position").X, Value<PointF>(o, "Position").Y);
        m.Multiply(MatrixCopy(o, "TextTransform"));
        return m;
    }

    private static GraphicsPath Shape(ReObject o)
    {
        GraphicsPath p = new GraphicsPath();
        switch (Bag(o)["Type"])
        {
            case PathObject:
                p.AddPath(Value<GraphicsPath>(o, "Geometry"), false);
                break;
            case TextObject:
                Layout(o).ToList().ForEach(c => p.AddPath(Shape(c), false));
                break;
            case char ch:
                p.AddRectangle(new RectangleF(0, -(float)Metric(o, 0), (float)Width(ch, o), (float)(Metric(o, 0) + Metric(o, 1))));
                break;
            case BitmapImageObject:
                p.AddRectangle(Value<RectangleF>(o, "BBox"));
                break;
            default:
                Kids(o).Append(Value<ReObject>(o, "Drawing")).OfType<ReObject>().ToList().ForEach(k => p.AddPath(Shape(k), false));
                break;
        }
        p.Transform(Place(o));
        return p;
    }

    private static void Paint(ReObject o, Graphics g, XGraphics x)
    {
        if ((Value<ulong>(o, "Flags") & (ulong)PDF_RE_OBJECT_FLAGS.DisableDrawing) != 0)
        {
            return;
        }
        GraphicsState pState = g?.Save();
        x?.Save();
        foreach (ReObject c in new[] { Value<ReObject>(o, "Clip"), Value<ReObject>(o, "Mask") }.OfType<ReObject>())
        {
            g?.SetClip(Shape(c), CombineMode.Intersect);
            x?.IntersectClip(XPath(Shape(c)));
        }
        float[] e = Place(o).Elements;
        g?.MultiplyTransform(Place(o));
        x?.MultiplyTransform(new XMatrix(e[0], e[1], e[2], e[3], e[4], e[5]));
        ReObject pPen = Value<ReObject>(o, "Pen"), pBrush = Value<ReObject>(o, "Brush");
        Color cFill = pBrush == null ? Color.Empty : SolidColor(pBrush), cLine = pPen == null ? Color.Empty : SolidColor(Value<ReObject>(pPen, "Brush"));
        Image pImage = Value<Image>(Value<ReObject>(o, "Bitmap"), "Bitmap");
        GraphicsPath pPath = Value<GraphicsPath>(o, "Geometry");
        switch (Bag(o)["Type"])
        {
            case PathObject:
                g?.FillPath(new SolidBrush(cFill), pPath);
                g?.DrawPath(new Pen(cLine, (float)Value<double>(pPen, "Width")), pPath);
                x?.DrawPath(new XPen(XColor.FromArgb(cLine.ToArgb()), Value<double>(pPen, "Width")), new XSolidBrush(XColor.FromArgb(cFill.ToArgb())), XPath(pPath));
                break;
            case TextObject:
                Layout(o).ToList().ForEach(c => Paint(c, g, x));
                break;
            case char ch:
                XFont f = Font(o);
                Color cText = SolidColor(pBrush ?? Value<ReObject>(pPen, "Brush"));
                g?.DrawString(ch.ToString(), new Font(f.FontFamily.Name, (float)f.Size, (FontStyle)f.Style, GraphicsUnit.Pixel), new SolidBrush(cText), 0, -(float)Metric(o, 0), StringFormat.GenericTypographic);
                x?.DrawString(ch.ToString(), f, new XSolidBrush(XColor.FromArgb(cText.ToArgb())), 0, 0, XStringFormats.BaseLineLeft);
                break;
            case BitmapImageObject when pImage != null:
                MemoryStream pPng = new MemoryStream();
                RectangleF r = Value<RectangleF>(o, "BBox");
                pImage.Save(pPng, System.Drawing.Imaging.ImageFormat.Png);
                g?.DrawImage(pImage, r);
                x?.DrawImage(XImage.FromStream(pPng), r.X, r.Y, r.Width, r.Height);
                break;
            default:
                Kids(o).Append(Value<ReObject>(o, "Drawing")).OfType<ReObject>().ToList().ForEach(k => Paint(k, g, x));
                break;
        }
        g?.Restore(pState);
        x?.Restore();
    }

    private static XGraphicsPath XPath(GraphicsPath p)
    {
        XGraphicsPath x = new XGraphicsPath { FillMode = (XFillMode)p.FillMode };
        var pFigures = new GraphicsPathIterator(p);
        var q = new GraphicsPath();
        while (pFigures.NextSubpath(q, out bool bClosed) > 0)
        {
            q.Flatten();
            x.StartFigure();
            x.AddLines(q.PathPoints.Select(a => new XPoint(a.X, a.Y)).ToArray());
            if (bClosed)
            {
                x.CloseFigure();
            }
        }
        return x;
    }

    private static PdfPage PdfPageOf(IntPtr hObject, ulong iPageIndex)
    {
        object o = Obj((void*)hObject);
        return o as PdfPage ?? At(((PdfDocument)o).Pages, iPageIndex);
    }

    internal static IBaseObject* NewObject(RichEdit.IRichEdit* pRichEdit, object eKind, IBaseObject* pFrom, params object[] values)
    {
        ReObject o = Make(eKind);
        if (pFrom != null)
        {
            Fill(o, Re(pFrom), new Dictionary<ReObject, ReObject>());
        }
        return Ptr<IBaseObject>(Put(Put(o, values), "Type", eKind));
    }

    internal static IBaseObject* Copy(IBaseObject* p)
    {
        return Ptr<IBaseObject>(Copy(Obj(p), new Dictionary<ReObject, ReObject>()));
    }

    internal static void Free(IBaseObject* p)
    {
        Detach(Re(p));
        lock (s_Ptrs)
        {
            s_Ptrs.Remove(Re(p));
            System.Runtime.InteropServices.GCHandle.FromIntPtr(*(IntPtr*)p).Free();
            *(IntPtr*)p = IntPtr.Zero;
        }
    }

    internal static bool Modified(IBaseObject* p, bool bChildren)
    {
        ReObject o = Re(p);
        return bChildren ? Parts(o).Any(x => x.Baseline != State(x, 1) || Modified(Ptr<IBaseObject>(x), true)) : o.Baseline != State(o, 1);
    }

    internal static IBaseObject* Ref(IBaseObject* p, string sKey)
    {
        return Ptr<IBaseObject>(Value<ReObject>(Re(p), sKey));
    }

    internal static void SetRef(IBaseObject* p, string sKey, IBaseObject* pValue)
    {
        Set(p, sKey, Re(pValue));
    }

    internal static IBaseObject* KidAt(void* pOwner, ulong iIndex)
    {
        return Ptr<IBaseObject>(At(Kids(Re(pOwner)), iIndex));
    }

    internal static ulong KidIndex(void* pOwner, IBaseObject* pItem)
    {
        return (ulong)(long)Kids(Re(pOwner)).IndexOf(Re(pItem));
    }

    internal static ulong KidInsert(void* pOwner, ulong iIndex, IBaseObject* pItem)
    {
        ReObject pParent = Re(pOwner), o = Re(pItem);
        return Insert(pParent, iIndex == ulong.MaxValue ? Last(pParent, o) : iIndex, o);
    }

    internal static void KidRemove(void* pOwner, ulong iIndex)
    {
        Detach(At(Kids(Re(pOwner)), iIndex));
    }

    internal static void KidsClear(void* pOwner)
    {
        Kids(Re(pOwner)).ToList().ForEach(Detach);
    }

    internal static IBaseObject* Parent(IBaseObject* p)
    {
        ReObject pOwner = Re(p).Owner;
        return Ptr<IBaseObject>(Value<object>(pOwner, "Type") is PDF_RE_OBJECT_TYPE ? pOwner : null);
    }

    internal static RectangleF RectArea(IBaseObject* p)
    {
        return Shape(Re(p)).GetBounds();
    }

    internal static void Draw(IBaseObject* p, Graphics graphics)
    {
        Paint(Re(p), graphics, null);
    }

    internal static void Export(IBaseObject* p, IntPtr hPDFObject)
    {
        PdfPage pPage = PdfPageOf(hPDFObject, 0);
        using (XGraphics x = XGraphics.FromPdfPage(pPage, XGraphicsPdfPageOptions.Append))
        {
            // XGraphics flips y by its page height and ignores the MediaBox origin.
            x.TranslateTransform(pPage.MediaBox.X1, pPage.Height.Point - pPage.MediaBox.Y2);
            Paint(Re(p), null, x);
        }
        Rebase(Re(p));
    }

    internal static void Import(IBaseObject* p, IntPtr hPDFObject)
    {
        ReObject d = Re(p);
        PdfPage pPage = PdfPageOf(hPDFObject, 0);
        var pPig = PigPage(pPage);
        Func<Pig.Core.PdfPoint, PointF> at = q => new PointF((float)(q.X - pPage.MediaBox.X1), (float)(pPage.MediaBox.Y2 - q.Y));
        Func<Pig.Graphics.Colors.IColor, ReObject> solid = c =>
        {
            var (r, g, b) = c?.ToRGBValues() ?? default;
            return Put(Make(PDF_RE_BRUSH_TYPE.Solid), "Color", Color.FromArgb((int)(r * 255), (int)(g * 255), (int)(b * 255)));
        };
        foreach (var q in pPig.Paths.Where(q => q.IsFilled || q.IsStroked))
        {
            ReObject o = Put(Make(PathObject), "Brush", q.IsFilled ? solid(q.FillColor) : null, "Pen", q.IsStroked ? Put(Make("Pen"), "Width", q.LineWidth, "Brush", solid(q.StrokeColor)) : null);
            GraphicsPath pPath = Value<GraphicsPath>(o, "Geometry");
            foreach (var f in q)
            {
                pPath.StartFigure();
                pPath.AddLines(f.Commands.SelectMany(c => c is BezierCurve b ? b.ToLines(8).Select(l => l.To) : new[] { (c as Move)?.Location ?? (c as Line)?.To }.OfType<Pig.Core.PdfPoint>()).Select(at).ToArray());
                if (f.IsClosed())
                {
                    pPath.CloseFigure();
                }
            }
            Insert(d, Last(d, o), o);
        }
        foreach (var i in pPig.GetImages())
        {
            ReObject o = Put(Make(BitmapImageObject), "BBox", new RectangleF(at(i.BoundingBox.TopLeft), new SizeF((float)i.BoundingBox.Width, (float)i.BoundingBox.Height)), "Bitmap", Put(Make("Bitmap"), "Bitmap", new Bitmap(new MemoryStream(i.TryGetPng(out byte[] png) ? png : i.RawBytes.ToArray()))));
            Insert(d, Last(d, o), o);
        }
        foreach (var w in pPig.GetWords())
        {
            var l = w.Letters[0];
            ReObject s = Put(Make("TextStyle"), "FaceName", l.FontName.Split('+').Last().Split('-', ',')[0], "FontSize", l.PointSize, "Brush", solid(l.Color));
            ReObject t = Put(Make(TextObject), "Position", at(l.StartBaseLine), "Chars", w.Text.ToList(), "Styles", w.Text.Select(ch => s).ToList(), "Kernings", w.Text.Select(ch => 0.0).ToList());
            Insert(d, Last(d, t), t);
        }
        Rebase(d);
    }

    internal static RichEdit.IPage* CreatePage(RichEdit.IRichEdit* pRichEdit, IntPtr hDocument, ulong iPageIndex, PDF_ANNOTATION_TYPE eAnnotationsOverlay)
    {
        PdfPage pPage = PdfPageOf(hDocument, iPageIndex);
        IBaseObject* p = NewObject(pRichEdit, "Page", null, "RectArea", new RectangleF(0, 0, (float)pPage.MediaBox.Width, (float)pPage.MediaBox.Height), "Orientation", (PDF_ROTATION_ANGLE)((pPage.Rotate % 360 + 360) % 360), "UserUnit", FromPdf(pPage.Elements["/UserUnit"], typeof(double)) ?? 1.0);
        Import(p, (IntPtr)Ptr<IPage>(pPage));
        ImportAnnotations(p, hDocument, iPageIndex, eAnnotationsOverlay);
        Regenerate(p);
        return (RichEdit.IPage*)p;
    }

    internal static void ImportAnnotations(IBaseObject* p, IntPtr hDocument, ulong iPageIndex, PDF_ANNOTATION_TYPE eAnnotationsOverlay)
    {
        ReObject d = Re(p);
        PdfPage pPage = PdfPageOf(hDocument, iPageIndex);
        foreach (PdfDictionary a in Dicts(pPage.Elements["/Annots"]).Where(a => (AnnotType(Ptr<IAnnotation>(a)) & eAnnotationsOverlay) != 0))
        {
            PdfRectangle r = a.Elements.GetRectangle("/Rect"), m = pPage.MediaBox;
            ReObject o = Put(Make(PathObject), "Pen", Put(Make("Pen"), "Brush", Put(Make(PDF_RE_BRUSH_TYPE.Solid), "Opacity", (double)(FromPdf(a.Elements["/CA"], typeof(double)) ?? 1.0) * Value<double>(d, "AnnotationsOpacity"))), "Tag", Put(Make("Tag"), "Name", a.Elements.GetName("/Subtype").TrimStart('/')));
            Value<GraphicsPath>(o, "Geometry").AddRectangle(new RectangleF((float)(r.X1 - m.X1), (float)(m.Y2 - r.Y2), (float)r.Width, (float)r.Height));
            Insert(d, Last(d, o), o);
        }
    }

    internal static bool Ungroup(IBaseObject* p, void* pCollection, ulong iIndex, bool bCheckOnly)
    {
        ReObject g = Re(p), pTarget = Re(pCollection);
        bool bOk = !Within(pTarget, g, a => a.Owner) && iIndex <= Last(pTarget, g);
        if (bOk && !bCheckOnly)
        {
            Detach(g);
            foreach (ReObject k in Kids(g).ToList())
            {
                Matrix m = MatrixCopy(k, "Transform");
                m.Multiply(MatrixCopy(g, "Transform"), MatrixOrder.Append);
                Insert(pTarget, iIndex++, Put(k, "Transform", m));
            }
        }
        return bOk;
    }

    internal static void Regenerate(IBaseObject* p)
    {
        Rebase(Re(p));
    }

    internal static bool AddNestedTag(IBaseObject* p, IBaseObject* pTag)
    {
        ReObject o = Re(p), t = Re(pTag);
        bool bOk = !Within(Value<ReObject>(o, "Tag"), t, a => Value<ReObject>(a, "CoveringTag")) && Value<ReObject>(t, "CoveringTag") == null;
        if (bOk)
        {
            Put(t, "CoveringTag", Value<ReObject>(o, "Tag"));
            Put(o, "Tag", t);
        }
        return bOk;
    }

    internal static bool RemoveNestedTag(IBaseObject* p)
    {
        ReObject o = Re(p), t = Value<ReObject>(o, "Tag");
        if (t != null)
        {
            Put(o, "Tag", Value<ReObject>(t, "CoveringTag"));
            Put(t, "CoveringTag", null);
        }
        return t != null;
    }

    internal static Color GradientColor(IBaseObject* p, double dOffset)
    {
        ReObject g = Re(p);
        double f = Math.Pow(Math.Min(1, Math.Max(0, dOffset)), Value<double>(g, "Exponent"));
        Color a = Value<Color>(g, "StartColor"), b = Value<Color>(g, "EndColor");
        Func<int, int, int> mix = (x, y) => (int)Math.Round(x + (y - x) * f);
        return (dOffset < 0 && !Value<bool>(g, "ExtendStart")) || (dOffset > 1 && !Value<bool>(g, "ExtendEnd")) ? Color.Transparent : Color.FromArgb(mix(a.A, b.A), mix(a.R, b.R), mix(a.G, b.G), mix(a.B, b.B));
    }

    internal static void SetDash(IBaseObject* p, double[] pPattern, ulong iCount)
    {
        if (iCount > (ulong)pPattern.Length)
        {
            throw OutOfRange(iCount);
        }
        Set(p, "DashPattern", pPattern.Take((int)iCount).ToArray());
    }

    internal static double FontMetric(IBaseObject* p, int iWhich)
    {
        return Metric(Re(p), iWhich);
    }

    internal static string FontFamilyName(IBaseObject* p)
    {
        return Font(Re(p)).FontFamily.Name;
    }

    internal static bool CanEncode(IBaseObject* p, string sText)
    {
        return sText.All(ch => ch == '\n' || GlyphHelper.GlyphIndexFromCodePoint(ch, Font(Re(p))) != 0);
    }

    internal static bool Equal(IBaseObject* p, IBaseObject* pOther)
    {
        return State(Re(p), int.MaxValue) == State(Re(pOther), int.MaxValue);
    }

    internal static void SetItem<T>(IBaseObject* p, string sKey, ulong iIndex, ulong iLength, T value)
    {
        List<T> items = Get<List<T>>(p, sKey);
        if (iIndex + iLength > (ulong)items.Count)
        {
            throw OutOfRange(iIndex + iLength);
        }
        items.RemoveRange((int)iIndex, (int)iLength);
        items.InsertRange((int)iIndex, Enumerable.Repeat(value, (int)iLength));
    }

    internal static IBaseObject* StyleAt(IBaseObject* p, ulong iIndex)
    {
        return Ptr<IBaseObject>(At(Get<List<ReObject>>(p, "Styles"), iIndex));
    }

    internal static void SetStyle(IBaseObject* p, ulong iIndex, ulong iLength, IBaseObject* pStyle)
    {
        SetItem(p, "Styles", iIndex, iLength, Re(pStyle));
    }

    internal static List<ulong> LineStarts(IBaseObject* p)
    {
        List<char> chars = Get<List<char>>(p, "Chars");
        return Enumerable.Range(0, chars.Count).Where(i => i == 0 || chars[i - 1] == '\n').Select(i => (ulong)i).ToList();
    }

    internal static bool InsertText(IBaseObject* p, ulong iIndex, string sText, IBaseObject* pStyle)
    {
        List<ReObject> styles = Get<List<ReObject>>(p, "Styles");
        ReObject s = Re(pStyle) ?? styles.ElementAtOrDefault((int)iIndex - 1) ?? styles.FirstOrDefault() ?? Make("TextStyle");
        if (iIndex > (ulong)styles.Count || !CanEncode(Ptr<IBaseObject>(s), sText))
        {
            return false;
        }
        Get<List<char>>(p, "Chars").InsertRange((int)iIndex, sText);
        styles.InsertRange((int)iIndex, sText.Select(ch => s));
        Get<List<double>>(p, "Kernings").InsertRange((int)iIndex, sText.Select(ch => 0.0));
        return true;
    }

    internal static void RemoveText(IBaseObject* p, ulong iIndex, ulong iLength)
    {
        SetItem(p, "Kernings", iIndex, iLength, 0.0);
        Get<List<char>>(p, "Chars").RemoveRange((int)iIndex, (int)iLength);
        Get<List<ReObject>>(p, "Styles").RemoveRange((int)iIndex, (int)iLength);
        Get<List<double>>(p, "Kernings").RemoveRange((int)iIndex, (int)iLength);
    }
}
