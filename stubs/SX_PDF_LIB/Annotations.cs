// Stand-in for the native engine SX_PDF_LIB: annotations and their canvas.
// An annotation is its raw dictionary in the page's /Annots; a page's annotation collections are the PdfPage.
// A canvas is its owner dictionary: it paints the owner's normal appearance (/AP /N) with PDFsharp's XGraphics.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using PdfSharp.Drawing;
using PdfSharp.Drawing.Layout;
using PdfSharp.Pdf;
using SX_PDF_LIB_NET;

namespace SX_PDF_LIB;

internal static unsafe partial class Engine
{
    // By the bit of each PDF_ANNOTATION_TYPE: its /Subtype and the engine type of its page collection.
    private static readonly string[] s_Subtypes = "Link Text Stamp Widget Watermark FileAttachment Sound Movie 3D FreeText Line Square Circle Polygon PolyLine Highlight Underline Squiggly StrikeOut Caret Ink Popup Screen PrinterMark TrapNet Redact".Split(' ');
    private static readonly string[] s_Collections = "ILinks IComments IStamps - IWatermarks IAttachments ISounds IMovies I3DArtworks IFreeTexts ILines ISquares ICircles IPolygons IPolyLines IHighlights IUnderlines ISquigglies IStrikeOuts ICarets IInks - IScreens".Split(' ');

    // The PDF names of an enum's values, by value ("": the entry is absent).
    private static readonly Dictionary<Type, string> s_Names = new Dictionary<Type, string>
    {
        { typeof(PDF_COMMENT_TYPE), " Comment Key Note Help NewParagraph Paragraph Insert Check Circle Cross Star RightArrow UpArrow UpLeftArrow RightPointer" },
        { typeof(PDF_STAMP_TYPE), " Approved AsIs Completed Confidential Departmental Draft Experimental Expired Final ForComment ForPublicRelease InformationOnly NotApproved NotForPublicRelease PreliminaryResults Sold TopSecret Void" },
        { typeof(PDF_ATTACHMENT_TYPE), " Graph PushPin Paperclip Tag" },
        { typeof(PDF_SOUND_TYPE), " Speaker Mic Ear" },
        { typeof(PDF_LINE_ENDING_STYLE), "None Square Circle Diamond OpenArrow ClosedArrow Butt ROpenArrow RClosedArrow Slash" },
        { typeof(PDF_HIGHLIGHT_MODE), "N I O P" },
        { typeof(PDF_BORDER_STYLE), "S D B I U" },
        { typeof(PDF_BORDER_EFFECT_STYLE), "S C" },
        { typeof(PDF_CARET_SYMBOL), "None P" },
        { typeof(PDF_3DVIEW_CAMERA_TRANSFORM_TYPE), " M U3D" },
        { typeof(PDF_3DVIEW_PROJECTION_TYPE), "O P" },
        { typeof(PDF_3DVIEW_RENDER_MODE), "Solid SolidWireframe Transparent TransparentWireframe BoundingBox TransparentBoundingBox TransparentBoundingBoxOutline Wireframe ShadedWireframe HiddenWireframe Vertices ShadedVertices Illustration SolidOutline ShadedIllustration" },
        { typeof(PDF_3DVIEW_LIGHTING_SCHEME), "Artwork None White Day Night Hard Primary Blue Red Cube CAD Headlamp" },
    };

    // The PDF_ANNOTATION_TYPE of the name at its bit in the names, else eNone.
    private static PDF_ANNOTATION_TYPE Bit(string[] names, string sName, PDF_ANNOTATION_TYPE eNone)
    {
        int i = System.Array.IndexOf(names, sName);
        return i < 0 ? eNone : (PDF_ANNOTATION_TYPE)(1 << i);
    }

    internal static PDF_ANNOTATION_TYPE AnnotType(void* pAnnot)
    {
        return Bit(s_Subtypes, Get<string>(pAnnot, "/Subtype"), PDF_ANNOTATION_TYPE.PDF_ANNOTATION_UNKNOWN);
    }

    // The annotations of the kind that the page collection T holds (IAnnotations: all of them).
    private static List<PdfDictionary> Annots<T>(T* pPage) where T : unmanaged
    {
        PDF_ANNOTATION_TYPE eKind = Bit(s_Collections, typeof(T).Name, 0);
        return List(pPage, "/Annots", -1, false).Elements.Select(Deref).OfType<PdfDictionary>().Where(a => eKind == 0 || AnnotType(Ptr<IAnnotation>(a)) == eKind).ToList();
    }

    internal static ulong AnnotCount<T>(T* pPage) where T : unmanaged
    {
        return (ulong)Annots(pPage).Count;
    }

    internal static IAnnotation* AnnotItem<T>(T* pPage, ulong iIndex) where T : unmanaged
    {
        return Ptr<IAnnotation>(At(Annots(pPage), iIndex));
    }

    // Compares pointers only, so any handle may be asked about.
    internal static ulong AnnotIndexOf<T>(T* pPage, IAnnotation* pAnnot) where T : unmanaged
    {
        return (ulong)Annots(pPage).FindIndex(a => Ptr<IAnnotation>(a) == pAnnot);
    }

    // Takes the annotation and its popup off the page.
    internal static void AnnotRemove<T>(T* pPage, ulong iIndex) where T : unmanaged
    {
        PdfDictionary pAnnot = At(Annots(pPage), iIndex);
        List(pPage, "/Annots", -1, true).Elements.Remove(pAnnot.Reference);
        List(pPage, "/Annots", -1, true).Elements.Remove(pAnnot.Elements["/Popup"]);
    }

    // A new annotation of the kind of the collection T (of eType for IAnnotations): its index in the collection.
    internal static ulong AnnotAdd<T>(T* pPage, PDF_ANNOTATION_TYPE eType = 0) where T : unmanaged
    {
        eType |= Bit(s_Collections, typeof(T).Name, 0);
        string sSubtype = s_Subtypes.Where((s, i) => (int)eType == 1 << i && s != "Widget").FirstOrDefault();
        if (sSubtype == null)
        {
            throw Fail(PDFExceptionType.PDF_INVALIDUSE, eType + " is no annotation type");
        }
        PdfDictionary pAnnot = NewAnnot(Obj<PdfPage>(pPage), sSubtype);
        if (sSubtype == "Line")
        {
            pAnnot.Elements["/L"] = Array(100, 100, 200, 200);
        }
        if (sSubtype == "Screen")
        {
            SetName(Ptr<IAnnotation>(pAnnot), "/A/S", "Rendition");
        }
        return AnnotCount(pPage) - 1;
    }

    private static PdfDictionary NewAnnot(PdfPage pPage, string sSubtype)
    {
        PdfDictionary pAnnot = NewIndirect(DocumentOf(pPage));
        pAnnot.Elements.SetName("/Subtype", "/" + sSubtype);
        pAnnot.Elements["/Rect"] = Array(100, 100, 200, 200);
        pAnnot.Elements["/P"] = pPage.Reference;
        List(Ptr<IPage>(pPage), "/Annots", -1, true).Elements.Add(pAnnot.Reference);
        return pAnnot;
    }

    private static PdfPage PageOf(PdfDictionary pAnnot)
    {
        return DocumentOf(pAnnot).Pages.Cast<PdfPage>().First(p => Annots(Ptr<IAnnotations>(p)).Contains(pAnnot));
    }

    // The annotation's popup; a new one on its page when it has none.
    internal static IAnnotation* Popup(IAnnotation* pAnnot)
    {
        PdfDictionary pParent = Obj<PdfDictionary>(pAnnot);
        if (!(Deref(pParent.Elements["/Popup"]) is PdfDictionary))
        {
            PdfDictionary pPopup = NewAnnot(PageOf(pParent), "Popup");
            pPopup.Elements["/Parent"] = pParent.Reference;
            pParent.Elements["/Popup"] = pPopup.Reference;
        }
        return Ptr<IAnnotation>(Deref(pParent.Elements["/Popup"]));
    }

    // The dictionary at the key path, made when missing.
    internal static T* Child<T>(void* p, string sKey) where T : unmanaged
    {
        string sLast;
        return Ptr<T>(Walk(Obj(p), sKey + "/Child", true, out sLast));
    }

    // An enum value kept as a PDF name (item iItem of the pair of names at the key path when iItem >= 0: /LE); an
    // absent or unknown name is the value named "", else UNDEFINED (-1) if the enum has it, else 0.
    internal static T GetName<T>(void* p, string sKey, int iItem = -1) where T : struct
    {
        string sName = iItem < 0 ? Get<string>(p, sKey) : (string)FromPdf(List(p, sKey, -1, false).Elements.ElementAtOrDefault(iItem), typeof(string));
        int i = System.Array.IndexOf(s_Names[typeof(T)].Split(' '), sName ?? "");
        return (T)Enum.ToObject(typeof(T), i < 0 && !Enum.IsDefined(typeof(T), -1) ? 0 : i);
    }

    internal static void SetName<T>(void* p, string sKey, T eValue, int iItem = -1) where T : struct
    {
        string sName = s_Names[typeof(T)].Split(' ').ElementAtOrDefault(Convert.ToInt32(eValue)) ?? "";
        if (iItem < 0)
        {
            SetPdfName(p, sKey, sName);
            return;
        }
        PdfArray pList = List(p, sKey, -1, true);
        while (pList.Elements.Count < 2)
        {
            pList.Elements.Add(new PdfName("/None"));
        }
        pList.Elements[iItem] = new PdfName("/" + (sName == "" ? "None" : sName));
    }

    // A PDF name at the key path; null or "" removes it.
    internal static void SetPdfName(void* p, string sKey, string sName)
    {
        if (string.IsNullOrEmpty(sName))
        {
            Set<string>(p, sKey, null);
        }
        else
        {
            SetName(p, sKey, sName);
        }
    }

    // The array at the key path, or its array iStroke when iStroke >= 0 (/InkList); made when bCreate, else an
    // empty one when missing.
    private static PdfArray List(void* p, string sKey, long iStroke, bool bCreate)
    {
        string sLast;
        PdfDictionary pDict = Walk(Obj(p), sKey, bCreate, out sLast);
        PdfArray pList = pDict == null ? null : Deref(pDict.Elements[sLast]) as PdfArray;
        if (pList == null && bCreate)
        {
            pDict.Elements[sLast] = pList = new PdfArray();
        }
        pList = pList ?? new PdfArray();
        return iStroke < 0 ? pList : (PdfArray)Deref(At(pList.Elements, (ulong)iStroke));
    }

    // A point is two numbers (x y) of a list; setting one past the end pads the list with zeros.
    internal static ulong PointCount(void* p, string sKey, long iStroke)
    {
        return (ulong)List(p, sKey, iStroke, false).Elements.Count / 2;
    }

    internal static PDF_Pos GetPoint(void* p, string sKey, long iStroke, ulong iIndex)
    {
        PdfArray pList = List(p, sKey, iStroke, false);
        At(pList.Elements, iIndex * 2 + 1);
        return new PDF_Pos { dX = Number(pList.Elements[(int)iIndex * 2]), dY = Number(pList.Elements[(int)iIndex * 2 + 1]) };
    }

    internal static void SetPoint(void* p, string sKey, long iStroke, ulong iIndex, PDF_Pos sPos, bool bInsert)
    {
        PdfArray pList = List(p, sKey, iStroke, true);
        int i = (int)iIndex * 2;
        if (bInsert && i > pList.Elements.Count)
        {
            throw OutOfRange(iIndex);
        }
        for (int n = bInsert ? 2 : i + 2 - pList.Elements.Count; n > 0; n--)
        {
            pList.Elements.Insert(Math.Min(i, pList.Elements.Count), new PdfReal(0));
        }
        pList.Elements[i] = new PdfReal(sPos.dX);
        pList.Elements[i + 1] = new PdfReal(sPos.dY);
    }

    internal static void RemovePoint(void* p, string sKey, long iStroke, ulong iIndex)
    {
        PdfArray pList = List(p, sKey, iStroke, true);
        At(pList.Elements, iIndex * 2 + 1);
        pList.Elements.RemoveAt((int)iIndex * 2);
        pList.Elements.RemoveAt((int)iIndex * 2);
    }

    internal static ulong StrokeCount(IAnnotation* pInk)
    {
        return (ulong)List(pInk, "/InkList", -1, false).Elements.Count;
    }

    // Inserts a new stroke at the index of /InkList (bInsert), or removes the stroke there.
    internal static void Stroke(IAnnotation* pInk, ulong iIndex, bool bInsert)
    {
        PdfArray pList = List(pInk, "/InkList", -1, true);
        if (iIndex >= (ulong)pList.Elements.Count + (bInsert ? 1ul : 0))
        {
            throw OutOfRange(iIndex);
        }
        if (bInsert)
        {
            pList.Elements.Insert((int)iIndex, new PdfArray());
        }
        else
        {
            pList.Elements.RemoveAt((int)iIndex);
        }
    }

    // /RD is [left top right bottom]: swaps a PDF_Rect read or written in /Rect order to and from it.
    internal static PDF_Rect Margins(PDF_Rect sRect)
    {
        return new PDF_Rect { dLeft = sRect.dLeft, dTop = sRect.dBottom, dRight = sRect.dRight, dBottom = sRect.dTop };
    }

    // A text markup's appearance drawn anew from its quads (bClearOnly: only taken away); its /Rect encloses them.
    internal static void RefreshMarkup(IAnnotation* pAnnot, bool bClearOnly)
    {
        List<PDF_Quad> quads = Quads(QuadSelection(pAnnot), 0);
        PDF_Rect sBox = Bounds(quads);
        string sType = Get<string>(pAnnot, "/Subtype");
        XColor sColor = ColorOf(Get<PDF_Color>(pAnnot, "/C"));
        Set<string>(pAnnot, "/AP", null);
        if (bClearOnly || quads.Count == 0)
        {
            return;
        }
        Set(pAnnot, "/Rect", sBox);
        Paint(pAnnot, (g, r) =>
        {
            foreach (PDF_Quad q in quads)
            {
                XRect b = new XRect(q.sP1.dX - sBox.dLeft, sBox.dTop - q.sP1.dY, q.sP4.dX - q.sP1.dX, q.sP1.dY - q.sP4.dY);
                double y = sType == "StrikeOut" ? b.Y + b.Height / 2 : b.Bottom - b.Height / 10;
                if (sType == "Highlight")
                {
                    g.DrawRectangle(new XSolidBrush(XColor.FromArgb(100, sColor)), b);
                }
                else
                {
                    g.DrawLine(new XPen(sColor, b.Height / 14) { DashStyle = sType == "Squiggly" ? XDashStyle.Dot : XDashStyle.Solid }, b.X, y, b.Right, y);
                }
            }
        });
    }

    // Puts the caret over the character at the page's text index, by the Text area's selection of it.
    internal static void CaretTextPos(IAnnotation* pCaret, ulong uPos)
    {
        TextSelection(Ptr<IPage>(PageOf(Obj<PdfDictionary>(pCaret))), QuadSelection(pCaret), uPos, uPos + 1, false);
        Set(pCaret, "/Rect", Bounds(Quads(QuadSelection(pCaret), 1)));
        Set<string>(pCaret, "/QuadPoints", null);
    }

    // The canvas of a dictionary with a /Rect (an annotation, a layer) is that dictionary.
    internal static IPDFCanvas* Canvas(void* pOwner)
    {
        return (IPDFCanvas*)pOwner;
    }

    private static XColor ColorOf(PDF_Color c)
    {
        return c.eColorSpace == PDF_COLOR_SPACE.PDF_COLOR_SPACE_CMYK ? XColor.FromCmyk(c.dC0, c.dC1, c.dC2, c.dC3) : XColor.FromArgb((int)(c.dC0 * 255), (int)(c.dC1 * 255), (int)(c.dC2 * 255));
    }

    // Draws, turned by the canvas's rotation, into a new form of the owner's size, then draws that form with the
    // canvas's opacity in the owner's normal appearance (made when it has none).
    private static void Paint(void* pCanvas, Action<XGraphics, XRect> pDraw)
    {
        PdfDictionary pOwner = Obj<PdfDictionary>(pCanvas);
        PDF_Rect r = Get<PDF_Rect>(pCanvas, "/Rect");
        XRect sBox = new XRect(0, 0, Math.Abs(r.dRight - r.dLeft), Math.Abs(r.dTop - r.dBottom));
        XForm pForm = new XForm(DocumentOf(pOwner), sBox);
        using (XGraphics g = XGraphics.FromForm(pForm))
        {
            g.RotateAtTransform(Get<ulong>(pCanvas, "Rotation"), sBox.Center);
            pDraw(g, sBox);
        }
        string sLast;
        PdfDictionary pAPs = Walk(pOwner, "/AP/N", true, out sLast);
        if (!(Deref(pAPs.Elements[sLast]) is PdfDictionary))
        {
            PdfDictionary pNew = NewIndirect(DocumentOf(pOwner));
            pNew.Elements.SetName("/Subtype", "/Form");
            pNew.Elements["/BBox"] = Array(0, 0, sBox.Width, sBox.Height);
            pNew.CreateStream(new byte[0]);
            pAPs.Elements[sLast] = pNew.Reference;
        }
        PdfDictionary pAP = (PdfDictionary)Deref(pAPs.Elements[sLast]);
        PdfDictionary pForms = Walk(pAP, "/Resources/XObject/X", true, out sLast);
        string sName = "/SX" + pForms.Elements.Count;
        pForms.Elements[sName] = ((PdfDictionary)typeof(XForm).GetProperty("PdfForm", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(pForm)).Reference;
        PdfDictionary pState = Walk(pAP, "/Resources/ExtGState" + sName + "/CA", true, out sLast);
        pState.Elements["/CA"] = pState.Elements["/ca"] = new PdfReal((Bag(pOwner).ContainsKey("Opacity") ? Get<ulong>(pCanvas, "Opacity") : 100) / 100.0);
        byte[] content = pAP.Stream.UnfilteredValue.Concat(Encoding.ASCII.GetBytes("q " + sName + " gs " + sName + " Do Q\n")).ToArray();
        pAP.Elements.Remove("/Filter");
        pAP.Stream.Value = content;
    }

    internal static void CanvasText(IPDFCanvas* pCanvas, string sText, string sFontFace, double dFontSize)
    {
        XFont pFont = new XFont(sFontFace, dFontSize, (XFontStyleEx)Get<PDF_FONT_STYLE>(pCanvas, "TextStyle"));
        XBrush pBrush = new XSolidBrush(ColorOf(Get<PDF_Color>(pCanvas, "TextColor")));
        Paint(pCanvas, (g, r) => new XTextFormatter(g).DrawString(sText, pFont, pBrush, r));
    }

    // A bitmap, or a metafile drawn on a bitmap, stretched over the canvas.
    internal static void CanvasImage(IPDFCanvas* pCanvas, Image pImage)
    {
        MemoryStream pPng = new MemoryStream();
        new Bitmap(pImage).Save(pPng, System.Drawing.Imaging.ImageFormat.Png);
        Paint(pCanvas, (g, r) => g.DrawImage(XImage.FromStream(pPng), r));
    }

    // A GDI+ device context on a new transparent bitmap of that size; CanvasRelease paints the bitmap.
    internal static IntPtr CanvasContext(IPDFCanvas* pCanvas, double dWidth, double dHeight)
    {
        Bitmap pBitmap = new Bitmap((int)Math.Ceiling(dWidth), (int)Math.Ceiling(dHeight));
        Set(pCanvas, "Context", pBitmap);
        Set(pCanvas, "Graphics", Graphics.FromImage(pBitmap));
        return Get<Graphics>(pCanvas, "Graphics").GetHdc();
    }

    internal static void CanvasRelease(IPDFCanvas* pCanvas, CNPDFProgressWrapper* pProg)
    {
        Graphics g = Get<Graphics>(pCanvas, "Graphics");
        if (g == null)
        {
            throw Fail(PDFExceptionType.PDF_INVALIDUSE, "the canvas has no context to release");
        }
        Set<Graphics>(pCanvas, "Graphics", null);
        g.ReleaseHdc();
        g.Dispose();
        CanvasImage(pCanvas, Get<Bitmap>(pCanvas, "Context"));
        Progress(pProg, 100);
    }

    // A clip art: the icon's name in a rounded frame.
    internal static void CanvasClipArt(IPDFCanvas* pCanvas, Enum eType)
    {
        string sName = s_Names[eType.GetType()].Split(' ')[Convert.ToInt32(eType)];
        XColor sColor = ColorOf(Get<PDF_Color>(pCanvas, "TextColor"));
        Paint(pCanvas, (g, r) =>
        {
            g.DrawRoundedRectangle(new XPen(sColor, 2), r, new XSize(r.Height / 4, r.Height / 4));
            g.DrawString(sName, new XFont("DejaVu Sans", r.Height / 4), new XSolidBrush(sColor), r, XStringFormats.Center);
        });
    }
}
