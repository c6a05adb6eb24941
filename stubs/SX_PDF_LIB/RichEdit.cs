// Stand-in for the native engine SX_PDF_LIB: RichEdit objects, an editable model of page content. Each is a ReObject
// whose values live in Engine.Bag under the wrapper's names; a text keeps its characters ('\n' a line break), styles
// and kernings in the lists "Chars", "Styles", "Kernings". Coordinates: PDF points from the page's top-left, y down.
// Painting is plain: a brush paints one colour (a gradient its middle one, a pattern black), a pen its width, clip and
// mask clip to their shapes. Export writes paths and text onto a PDF page, Import reads a page's text.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;
using SX_PDF_LIB_NET;
using SX_PDF_LIB_NET.RichEdit;
using UglyToad.PdfPig.Content;
using static SX_PDF_LIB_NET.RichEdit.PDF_RE_OBJECT_TYPE;

namespace SX_PDF_LIB;

using SX_PDF_LIB.RichEdit;

internal static unsafe partial class Engine
{
    private static XGraphics s_Measure;

    private static ReObject Re(void* p)
    {
        return Obj<ReObject>(p);
    }

    private static T V<T>(ReObject o, string sKey)
    {
        return o != null && Bag(o).TryGetValue(sKey, out object v) && v != null ? (T)v : default(T);
    }

    private static Matrix M(ReObject o, string sKey)
    {
        return V<Matrix>(o, sKey)?.Clone() ?? new Matrix();
    }

    private static List<ReObject> Kids(ReObject o)
    {
        return V<List<ReObject>>(o, "Children") ?? new List<ReObject>();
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
        ReObject o = Put(new ReObject(), "Type", eKind, "ObjectName", "", "Transform", new Matrix());
        switch (eKind)
        {
            case GroupObject:
            case "Document":
            case "Drawing":
                return Put(o, "Children", new List<ReObject>());
            case "Page":
                return Put(o, "Children", new List<ReObject>(), "UserUnit", 1.0, "AnnotationsOpacity", 1.0);
            case PathObject:
                return Put(o, "Geometry", new GraphicsPath());
            case TextObject:
                return Put(o, "Chars", new List<char>(), "Styles", new List<ReObject>(), "Kernings", new List<double>(), "TextTransform", new Matrix());
            case DrawingImageObject:
            case "Bitmap":
                return o;
            case BitmapImageObject:
            case PDF_RE_BRUSH_TYPE.Solid:
            case PDF_RE_BRUSH_TYPE.Pattern:
            case PDF_RE_BRUSH_TYPE.Gradient:
                return Put(o, "Opacity", 1.0, "Color", Color.Black);
            case PDF_RE_GRADIENT_TYPE.Linear:
            case PDF_RE_GRADIENT_TYPE.Radial:
                return Put(o, "StartColor", Color.Black, "EndColor", Color.White, "Exponent", 1.0);
            case "Pen":
                return Put(o, "Width", 1.0, "MiterLimit", 10.0, "DashPattern", new double[0]);
            case "TextStyle":
                return Put(o, "FaceName", "Arial", "FontSize", 12.0, "Weight", 400L, "HorizontalScale", 100.0);
            case "Tag":
                return Put(o, "Name", "");
        }
        throw Fail(PDFExceptionType.PDF_INVALIDUSE, eKind + " objects are not supported");
    }

    private static object Copy(object v, Dictionary<ReObject, ReObject> pDone)
    {
        switch (v)
        {
            case ReObject o:
                if (!pDone.TryGetValue(o, out ReObject pNew))
                {
                    pDone[o] = pNew = Put(new ReObject(), "Type", Bag(o)["Type"]);
                    Fill(pNew, o, pDone);
                }
                return pNew;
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

    private static void Fill(ReObject o, ReObject pFrom, Dictionary<ReObject, ReObject> pDone)
    {
        foreach (KeyValuePair<string, object> e in Bag(pFrom).Where(e => e.Key != "Type").ToList())
        {
            Bag(o)[e.Key] = Copy(e.Value, pDone);
        }
        Kids(o).ForEach(k => k.Owner = o);
    }

    // Objects, paths and images count by identity, or (bDeep) objects by value.
    private static string Describe(ReObject o, bool bDeep)
    {
        return string.Join(";", Bag(o).Where(e => e.Key != "ObjectName").OrderBy(e => e.Key).Select(e => e.Key + "=" + State(e.Value, bDeep)));
    }

    private static string State(object v, bool bDeep)
    {
        switch (v)
        {
            case ReObject o when bDeep: return "{" + Describe(o, true) + "}";
            case ReObject _:
            case Image _:
            case GraphicsPath _: return "#" + RuntimeHelpers.GetHashCode(v);
            case Matrix m: return string.Join(",", m.Elements);
            case IEnumerable pList: return "[" + string.Join(",", pList.Cast<object>().Select(x => State(x, bDeep))) + "]";
        }
        return Convert.ToString(v);
    }

    private static List<ReObject> Parts(ReObject o)
    {
        return Bag(o).Values.SelectMany(v => v as IEnumerable<ReObject> ?? new[] { v as ReObject }).Where(x => x != null).Distinct().ToList();
    }

    private static bool Modified(ReObject o, bool bChildren)
    {
        return bChildren ? Parts(o).Any(x => Modified(x, false) || Modified(x, true)) : o.Baseline != Describe(o, false);
    }

    private static void Rebase(ReObject o)
    {
        o.Baseline = Describe(o, false);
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
        Kids(o.Owner).Remove(o);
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

    private static Color GradientColor(ReObject g, double dOffset)
    {
        double f = Math.Pow(Math.Min(1, Math.Max(0, dOffset)), V<double>(g, "Exponent"));
        Color a = V<Color>(g, "StartColor"), b = V<Color>(g, "EndColor");
        Func<int, int, int> mix = (x, y) => (int)Math.Round(x + (y - x) * f);
        bool bOutside = (dOffset < 0 && !V<bool>(g, "ExtendStart")) || (dOffset > 1 && !V<bool>(g, "ExtendEnd"));
        return bOutside ? Color.Transparent : Color.FromArgb(mix(a.A, b.A), mix(a.R, b.R), mix(a.G, b.G), mix(a.B, b.B));
    }

    private static Color SolidColor(ReObject b)
    {
        Color c = b == null ? Color.Black : V<ReObject>(b, "Gradient") != null ? GradientColor(V<ReObject>(b, "Gradient"), 0.5) : V<Color>(b, "Color");
        return Color.FromArgb((int)(c.A * (b == null ? 1 : V<double>(b, "Opacity"))), c);
    }

    private static XFont Font(ReObject s)
    {
        return new XFont(V<string>(s, "FaceName"), V<double>(s, "FontSize"), (XFontStyleEx)((V<long>(s, "Weight") >= 600 ? 1 : 0) | (V<bool>(s, "Italic") ? 2 : 0)));
    }

    // 0 ascent, 1 descent, 2 line spacing.
    private static double Metric(ReObject s, int iWhich)
    {
        XFont f = Font(s);
        return f.Size * new[] { f.CellAscent, f.CellDescent, f.CellSpace }[iWhich] / f.Metrics.UnitsPerEm;
    }

    private static bool CanEncode(ReObject s, string sText)
    {
        return sText.All(ch => ch == '\n' || GlyphHelper.GlyphIndexFromCodePoint(ch, Font(s)) != 0);
    }

    private static double Width(char ch, ReObject s)
    {
        s_Measure = s_Measure ?? XGraphics.CreateMeasureContext(new XSize(1, 1), XGraphicsUnit.Point, XPageDirection.Downwards, null);
        return s_Measure.MeasureString(ch.ToString(), Font(s)).Width;
    }

    private static void InsertText(ReObject t, int iIndex, string sText, ReObject s)
    {
        V<List<char>>(t, "Chars").InsertRange(iIndex, sText);
        V<List<ReObject>>(t, "Styles").InsertRange(iIndex, sText.Select(ch => s));
        V<List<double>>(t, "Kernings").InsertRange(iIndex, sText.Select(ch => 0.0));
    }

    // The characters but line breaks at their origins in text space; a line break moves down by Leading.
    private static IEnumerable<(char Char, ReObject Style, float X, float Y)> Layout(ReObject t)
    {
        double x = 0, y = 0;
        for (int i = 0; i < V<List<char>>(t, "Chars").Count; i++)
        {
            char ch = V<List<char>>(t, "Chars")[i];
            ReObject s = V<List<ReObject>>(t, "Styles")[i];
            if (ch == '\n')
            {
                x = 0;
                y += V<double>(s, "Leading") > 0 ? V<double>(s, "Leading") : Metric(s, 2);
                continue;
            }
            yield return (ch, s, (float)x, (float)y);
            x += Width(ch, s) + V<List<double>>(t, "Kernings")[i];
        }
    }

    // For a text also its Position and TextTransform.
    private static Matrix Place(ReObject o)
    {
        Matrix m = M(o, "Transform");
        m.Translate(V<PointF>(o, "Position").X, V<PointF>(o, "Position").Y);
        m.Multiply(M(o, "TextTransform"));
        return m;
    }

    private static GraphicsPath Shape(ReObject o)
    {
        GraphicsPath p = new GraphicsPath();
        switch (Bag(o)["Type"])
        {
            case PathObject:
                p = (GraphicsPath)V<GraphicsPath>(o, "Geometry").Clone();
                break;
            case TextObject:
                Layout(o).ToList().ForEach(c => p.AddRectangle(new RectangleF(c.X, c.Y - (float)Metric(c.Style, 0), (float)Width(c.Char, c.Style), (float)(Metric(c.Style, 0) + Metric(c.Style, 1)))));
                break;
            case BitmapImageObject:
                p.AddRectangle(V<RectangleF>(o, "BBox"));
                break;
            case DrawingImageObject when V<ReObject>(o, "Drawing") != null:
                p = Shape(V<ReObject>(o, "Drawing"));
                break;
            default:
                Kids(o).ForEach(k => p.AddPath(Shape(k), false));
                break;
        }
        p.Transform(Place(o));
        return p;
    }

    private static void Paint(ReObject o, Graphics g, XGraphics x)
    {
        if ((V<ulong>(o, "Flags") & (ulong)PDF_RE_OBJECT_FLAGS.DisableDrawing) != 0)
        {
            return;
        }
        GraphicsState pState = g?.Save();
        x?.Save();
        foreach (ReObject c in new[] { V<ReObject>(o, "Clip"), V<ReObject>(o, "Mask") }.Where(c => c != null))
        {
            g?.SetClip(Shape(c), CombineMode.Intersect);
            x?.IntersectClip(XPath(Shape(c)));
        }
        g?.MultiplyTransform(Place(o));
        x?.MultiplyTransform(XM(Place(o)));
        ReObject pPen = V<ReObject>(o, "Pen"), pBrush = V<ReObject>(o, "Brush");
        Color cFill = pBrush == null ? Color.Transparent : SolidColor(pBrush), cLine = pPen == null ? Color.Transparent : SolidColor(V<ReObject>(pPen, "Brush"));
        Image pImage = V<Image>(V<ReObject>(o, "Bitmap"), "Bitmap");
        switch (Bag(o)["Type"])
        {
            case PathObject:
                g?.FillPath(new SolidBrush(cFill), V<GraphicsPath>(o, "Geometry"));
                g?.DrawPath(new Pen(cLine, (float)V<double>(pPen, "Width")), V<GraphicsPath>(o, "Geometry"));
                x?.DrawPath(new XPen(XC(cLine), V<double>(pPen, "Width")), new XSolidBrush(XC(cFill)), XPath(V<GraphicsPath>(o, "Geometry")));
                break;
            case TextObject:
                foreach (var c in Layout(o))
                {
                    XFont f = Font(c.Style);
                    Color cText = SolidColor(V<ReObject>(c.Style, "Brush") ?? V<ReObject>(V<ReObject>(c.Style, "Pen"), "Brush"));
                    g?.DrawString(c.Char.ToString(), new Font(f.FontFamily.Name, (float)f.Size, (FontStyle)f.Style, GraphicsUnit.Pixel), new SolidBrush(cText), c.X, c.Y - (float)Metric(c.Style, 0), StringFormat.GenericTypographic);
                    x?.DrawString(c.Char.ToString(), f, new XSolidBrush(XC(cText)), c.X, c.Y, XStringFormats.BaseLineLeft);
                }
                break;
            case BitmapImageObject when pImage != null:
                g?.DrawImage(pImage, V<RectangleF>(o, "BBox"));
                break;
            case DrawingImageObject when V<ReObject>(o, "Drawing") != null:
                Paint(V<ReObject>(o, "Drawing"), g, x);
                break;
            default:
                Kids(o).ForEach(k => Paint(k, g, x));
                break;
        }
        g?.Restore(pState);
        x?.Restore();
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
        XGraphicsPath x = new XGraphicsPath { FillMode = (XFillMode)p.FillMode };
        GraphicsPathIterator pFigures = new GraphicsPathIterator(p);
        GraphicsPath q = new GraphicsPath();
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

    // eKind: a PDF_RE_* type, or "Document", "Drawing", "Page", "Pen", "TextStyle", "Bitmap", "Tag".
    internal static IBaseObject* NewObject(RichEdit.IRichEdit* pRichEdit, object eKind, IBaseObject* pFrom, params object[] values)
    {
        ReObject o = Put(Make(eKind), values);
        if (pFrom != null)
        {
            Fill(o, Re(pFrom), new Dictionary<ReObject, ReObject>());
        }
        return Ptr<IBaseObject>(o);
    }

    internal static IBaseObject* Copy(IBaseObject* p)
    {
        return Ptr<IBaseObject>(Copy(Obj(p), new Dictionary<ReObject, ReObject>()));
    }

    internal static void Free(IBaseObject* p)
    {
        ReObject o = Re(p);
        Detach(o);
        lock (s_Ptrs)
        {
            s_Ptrs.Remove(o);
            GCHandle.FromIntPtr(*(IntPtr*)p).Free();
            *(IntPtr*)p = IntPtr.Zero;
        }
    }

    internal static bool Modified(IBaseObject* p, bool bChildren)
    {
        return Modified(Re(p), bChildren);
    }

    internal static IBaseObject* Ref(IBaseObject* p, string sKey)
    {
        return Ptr<IBaseObject>(V<ReObject>(Re(p), sKey));
    }

    internal static void SetRef(IBaseObject* p, string sKey, IBaseObject* pValue)
    {
        Bag(Obj(p))[sKey] = Re(pValue);
    }

    internal static IBaseObject* KidAt(void* pOwner, ulong iIndex)
    {
        return Ptr<IBaseObject>(At(Kids(Re(pOwner)), iIndex));
    }

    internal static ulong KidIndex(void* pOwner, IBaseObject* pItem)
    {
        return (ulong)(long)Kids(Re(pOwner)).IndexOf(Re(pItem));
    }

    // At the index given, or at the end for ulong.MaxValue.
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
        return Ptr<IBaseObject>(V<object>(pOwner, "Type") is PDF_RE_OBJECT_TYPE ? pOwner : null);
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
            // XGraphics flips y with its own idea of the page height and ignores the MediaBox origin.
            x.TranslateTransform(pPage.MediaBox.X1, pPage.Height.Point - pPage.MediaBox.Y2);
            Paint(Re(p), null, x);
        }
        Rebase(Re(p));
    }

    // A text object for each run of letters in one font along a baseline.
    internal static void Import(IBaseObject* p, IntPtr hPDFObject)
    {
        ReObject d = Re(p), t = null, s = null;
        PdfPage pPage = PdfPageOf(hPDFObject, 0);
        Letter pLast = null;
        using (var pPig = UglyToad.PdfPig.PdfDocument.Open(SaveCopy(DocumentOf(pPage))))
        {
            foreach (Letter l in pPig.GetPage(DocumentOf(pPage).Pages.Cast<PdfPage>().ToList().IndexOf(pPage) + 1).Letters)
            {
                if (pLast == null || l.FontName != pLast.FontName || l.PointSize != pLast.PointSize || Math.Abs(l.StartBaseLine.X - pLast.EndBaseLine.X) + Math.Abs(l.StartBaseLine.Y - pLast.EndBaseLine.Y) > l.PointSize / 2)
                {
                    t = Put(Make(TextObject), "Position", new PointF((float)(l.StartBaseLine.X - pPage.MediaBox.X1), (float)(pPage.MediaBox.Y2 - l.StartBaseLine.Y)));
                    s = Put(Make("TextStyle"), "FaceName", l.FontName.Substring(l.FontName.IndexOf('+') + 1).Split('-', ',')[0], "FontSize", l.PointSize);
                    Insert(d, Last(d, t), t);
                }
                InsertText(t, V<List<char>>(t, "Chars").Count, l.Value, s);
                pLast = l;
            }
        }
        Rebase(d);
    }

    internal static RichEdit.IPage* CreatePage(RichEdit.IRichEdit* pRichEdit, IntPtr hDocument, ulong iPageIndex, PDF_ANNOTATION_TYPE eAnnotationsOverlay)
    {
        PdfPage pPage = PdfPageOf(hDocument, iPageIndex);
        IBaseObject* p = NewObject(pRichEdit, "Page", null, "RectArea", new RectangleF(0, 0, (float)pPage.MediaBox.Width, (float)pPage.MediaBox.Height), "Orientation", (PDF_ROTATION_ANGLE)((pPage.Rotate % 360 + 360) % 360), "UserUnit", FromPdf(pPage.Elements["/UserUnit"], typeof(double)) ?? 1.0);
        Import(p, (IntPtr)Ptr<IPage>(pPage));
        ImportAnnotations(p, (IntPtr)Ptr<IPage>(pPage), 0, eAnnotationsOverlay);
        Regenerate(p);
        return (RichEdit.IPage*)p;
    }

    // Each annotation of the types asked becomes a path of its rectangle tagged with its subtype.
    internal static void ImportAnnotations(IBaseObject* p, IntPtr hDocument, ulong iPageIndex, PDF_ANNOTATION_TYPE eAnnotationsOverlay)
    {
        ReObject d = Re(p);
        PdfPage pPage = PdfPageOf(hDocument, iPageIndex);
        foreach (PdfDictionary a in ((Deref(pPage.Elements["/Annots"]) as PdfArray)?.Elements.Select(Deref).OfType<PdfDictionary>() ?? new PdfDictionary[0]).Where(a => (AnnotType(Ptr<IAnnotation>(a)) & eAnnotationsOverlay) != 0))
        {
            PDF_Rect r = (PDF_Rect)FromPdf(a.Elements["/Rect"], typeof(PDF_Rect));
            ReObject b = Put(Make(PDF_RE_BRUSH_TYPE.Solid), "Opacity", (double)(FromPdf(a.Elements["/CA"], typeof(double)) ?? 1.0) * V<double>(d, "AnnotationsOpacity"));
            ReObject o = Put(Make(PathObject), "Pen", Put(Make("Pen"), "Brush", b), "Tag", Put(Make("Tag"), "Name", a.Elements.GetName("/Subtype").TrimStart('/')), "Transform", new Matrix(1, 0, 0, -1, -(float)pPage.MediaBox.X1, (float)pPage.MediaBox.Y2));
            V<GraphicsPath>(o, "Geometry").AddRectangle(RectangleF.FromLTRB((float)r.dLeft, (float)r.dBottom, (float)r.dRight, (float)r.dTop));
            Insert(d, Last(d, o), o);
        }
    }

    internal static bool Ungroup(IBaseObject* p, void* pCollection, ulong iIndex, bool bCheckOnly)
    {
        ReObject g = Re(p), pTarget = Re(pCollection);
        if (Within(pTarget, g, a => a.Owner) || iIndex > Last(pTarget, g))
        {
            return false;
        }
        if (!bCheckOnly)
        {
            Detach(g);
            foreach (ReObject k in Kids(g).ToList())
            {
                Matrix m = M(k, "Transform");
                m.Multiply(M(g, "Transform"), MatrixOrder.Append);
                Insert(pTarget, iIndex++, Put(k, "Transform", m));
            }
        }
        return true;
    }

    internal static void Regenerate(IBaseObject* p)
    {
        Rebase(Re(p));
    }

    internal static bool AddNestedTag(IBaseObject* p, IBaseObject* pTag)
    {
        ReObject o = Re(p), t = Re(pTag);
        if (Within(V<ReObject>(o, "Tag"), t, a => V<ReObject>(a, "CoveringTag")) || V<ReObject>(t, "CoveringTag") != null)
        {
            return false;
        }
        Put(t, "CoveringTag", V<ReObject>(o, "Tag"));
        Put(o, "Tag", t);
        return true;
    }

    internal static bool RemoveNestedTag(IBaseObject* p)
    {
        ReObject o = Re(p), t = V<ReObject>(o, "Tag");
        if (t == null)
        {
            return false;
        }
        Put(o, "Tag", V<ReObject>(t, "CoveringTag"));
        Put(t, "CoveringTag", null);
        return true;
    }

    internal static Color GradientColor(IBaseObject* p, double dOffset)
    {
        return GradientColor(Re(p), dOffset);
    }

    internal static void SetDash(IBaseObject* p, double[] pPattern, ulong iCount)
    {
        if (iCount > (ulong)pPattern.Length)
        {
            throw OutOfRange(iCount);
        }
        Bag(Obj(p))["DashPattern"] = pPattern.Take((int)iCount).ToArray();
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
        return CanEncode(Re(p), sText);
    }

    internal static bool Equal(IBaseObject* p, IBaseObject* pOther)
    {
        return Describe(Re(p), true) == Describe(Re(pOther), true);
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

    // A null style is the one before the index (else after it, else a new one).
    internal static bool InsertText(IBaseObject* p, ulong iIndex, string sText, IBaseObject* pStyle)
    {
        List<ReObject> styles = Get<List<ReObject>>(p, "Styles");
        ReObject s = Re(pStyle) ?? styles.ElementAtOrDefault((int)iIndex - 1) ?? styles.FirstOrDefault() ?? Make("TextStyle");
        if (iIndex > (ulong)styles.Count || !CanEncode(s, sText))
        {
            return false;
        }
        InsertText(Re(p), (int)iIndex, sText, s);
        return true;
    }

    internal static void RemoveText(IBaseObject* p, ulong iIndex, ulong iLength)
    {
        SetItem(p, "Kernings", iIndex, iLength, 0.0);    // checks the range
        Get<List<char>>(p, "Chars").RemoveRange((int)iIndex, (int)iLength);
        Get<List<ReObject>>(p, "Styles").RemoveRange((int)iIndex, (int)iLength);
        Get<List<double>>(p, "Kernings").RemoveRange((int)iIndex, (int)iLength);
    }
}
