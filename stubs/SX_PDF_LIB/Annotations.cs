// Stand-in for the native engine SX_PDF_LIB: annotations (dictionaries in the page's /Annots; a page's
// collections are the PdfPage) and their canvas (the owner dictionary).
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
    private static readonly string[] s_Subtypes = "Link Text Stamp Widget Watermark FileAttachment Sound Movie 3D FreeText Line Square Circle Polygon PolyLine Highlight Underline Squiggly StrikeOut Caret Ink Popup Screen PrinterMark TrapNet Redact".Split(' ');
    private static readonly string[] s_Collections = "ILinks IComments IStamps IControls IWatermarks IAttachments ISounds IMovies I3DArtworks IFreeTexts ILines ISquares ICircles IPolygons IPolyLines IHighlights IUnderlines ISquigglies IStrikeOuts ICarets IInks - IScreens".Split(' ');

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
        { typeof(PDF_SIGN_TYPE), "adbe.x509.rsa_sha1 adbe.pkcs7.sha1 adbe.pkcs7.detached" },
    };

    private static PDF_ANNOTATION_TYPE Bit(string[] names, string sName, PDF_ANNOTATION_TYPE eNone)
    {
        int i = System.Array.IndexOf(names, sName);
        return i < 0 ? eNone : (PDF_ANNOTATION_TYPE)(1 << i);
    }

    internal static PDF_ANNOTATION_TYPE AnnotType(void* pAnnot)
    {
        return Bit(s_Subtypes, Get<string>(pAnnot, "/Subtype"), PDF_ANNOTATION_TYPE.PDF_ANNOTATION_UNKNOWN);
    }

    private static List<PdfDictionary> Annots<T>(T* pPage) where T : unmanaged
    {
        PDF_ANNOTATION_TYPE eKind = Bit(s_Collections, typeof(T).Name, 0);
        return Dicts(Obj<PdfDictionary>(pPage).Elements["/Annots"]).Where(a => eKind == 0 || AnnotType(Ptr<IAnnotation>(a)) == eKind).ToList();
    }

    internal static ulong AnnotCount<T>(T* pPage) where T : unmanaged
    {
        return (ulong)Annots(pPage).Count;
    }

    internal static IAnnotation* AnnotItem<T>(T* pPage, ulong iIndex) where T : unmanaged
    {
        return Ptr<IAnnotation>(At(Annots(pPage), iIndex));
    }

    internal static ulong AnnotIndexOf<T>(T* pPage, IAnnotation* pAnnot) where T : unmanaged
    {
        return (ulong)Annots(pPage).FindIndex(a => Ptr<IAnnotation>(a) == pAnnot);
    }

    internal static void AnnotRemove<T>(T* pPage, ulong iIndex) where T : unmanaged
    {
        PdfDictionary pAnnot = At(Annots(pPage), iIndex);
        PdfArray pAnnots = ArrayAt(pPage, "/Annots");
        pAnnots.Elements.Remove(pAnnot.Reference);
        pAnnots.Elements.Remove(pAnnot.Elements["/Popup"]);
    }

    internal static ulong AnnotAdd<T>(T* pPage, PDF_ANNOTATION_TYPE eType = 0) where T : unmanaged
    {
        eType |= Bit(s_Collections, typeof(T).Name, 0);
        string sSubtype = s_Subtypes.Where((s, i) => (int)eType == 1 << i && s != "Widget").FirstOrDefault() ?? throw Fail(PDFExceptionType.PDF_INVALIDUSE, eType + " is no annotation type");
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
        PdfDictionary pAnnot = NewIndirect(pPage.Owner);
        pAnnot.Elements.SetName("/Subtype", "/" + sSubtype);
        pAnnot.Elements["/Rect"] = Array(100, 100, 200, 200);
        pAnnot.Elements["/P"] = pPage.Reference;
        ArrayAt(Ptr<IPage>(pPage), "/Annots").Elements.Add(pAnnot.Reference);
        return pAnnot;
    }

    private static PdfPage PageOf(PdfDictionary pAnnot)
    {
        return DocumentOf(pAnnot).Pages.Cast<PdfPage>().First(p => Annots(Ptr<IAnnotations>(p)).Contains(pAnnot));
    }

    internal static IAnnotation* Popup(IAnnotation* pAnnot)
    {
        PdfDictionary pParent = Obj<PdfDictionary>(pAnnot);
        if (pParent.Elements["/Popup"] == null)
        {
            PdfDictionary pPopup = NewAnnot(PageOf(pParent), "Popup");
            pPopup.Elements["/Parent"] = pParent.Reference;
            pParent.Elements["/Popup"] = pPopup.Reference;
        }
        return Ptr<IAnnotation>(Deref(pParent.Elements["/Popup"]));
    }

    internal static T* Child<T>(void* p, string sKey) where T : unmanaged
    {
        return Ptr<T>(Walk(Obj(p), sKey + "/Child", true, out _));
    }

    internal static T GetName<T>(void* p, string sKey, int iItem = -1) where T : struct
    {
        string sName = iItem < 0 ? Get<string>(p, sKey) : Text(List(p, sKey, -1, false).Elements.ElementAtOrDefault(iItem));
        int i = System.Array.IndexOf(s_Names[typeof(T)].Split(' '), sName ?? "");
        return (T)Enum.ToObject(typeof(T), i < 0 && !Enum.IsDefined(typeof(T), -1) ? 0 : i);
    }

    internal static void SetName<T>(void* p, string sKey, T eValue, int iItem = -1) where T : struct
    {
        string sName = s_Names[typeof(T)].Split(' ').ElementAtOrDefault(Convert.ToInt32(eValue));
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
        pList.Elements[iItem] = new PdfName("/" + sName);
    }

    internal static void SetPdfName(void* p, string sKey, string sName)
    {
        Set<string>(p, sKey, null);
        if (!string.IsNullOrEmpty(sName))
        {
            SetName(p, sKey, sName);
        }
    }

    private static PdfArray List(void* p, string sKey, long iStroke, bool bCreate)
    {
        PdfArray pList = bCreate ? ArrayAt(p, sKey) : Deref(Walk(Obj(p), sKey, false, out string sLast)?.Elements[sLast]) as PdfArray ?? new PdfArray();
        return iStroke < 0 ? pList : (PdfArray)Deref(At(pList.Elements, (ulong)iStroke));
    }

    internal static ulong PointCount(void* p, string sKey, long iStroke)
    {
        return (ulong)List(p, sKey, iStroke, false).Elements.Count / 2;
    }

    internal static PDF_Pos GetPoint(void* p, string sKey, long iStroke, ulong iIndex)
    {
        PdfArray pList = List(p, sKey, iStroke, false);
        return new PDF_Pos { dX = Number(At(pList.Elements, iIndex * 2)), dY = Number(At(pList.Elements, iIndex * 2 + 1)) };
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

    internal static void Stroke(IAnnotation* pInk, ulong iIndex, bool bInsert)
    {
        PdfArray pList = List(pInk, "/InkList", -1, true);
        if (bInsert && iIndex <= (ulong)pList.Elements.Count)
        {
            pList.Elements.Insert((int)iIndex, new PdfArray());
        }
        else
        {
            pList.Elements.Remove(At(pList.Elements, iIndex));
        }
    }

    internal static PDF_Rect Margins(PDF_Rect sRect)
    {
        return new PDF_Rect { dLeft = sRect.dLeft, dTop = sRect.dBottom, dRight = sRect.dRight, dBottom = sRect.dTop };
    }

    internal static void RefreshMarkup(IAnnotation* pAnnot, bool bClearOnly)
    {
        List<PDF_Quad> quads = Quads(QuadSelection(pAnnot), 0);
        string sType = Get<string>(pAnnot, "/Subtype");
        Set<string>(pAnnot, "/AP", null);
        if (bClearOnly || quads.Count == 0)
        {
            return;
        }
        PDF_Rect sBox = Bounds(quads);
        Set(pAnnot, "/Rect", sBox);
        XPen pPen = new XPen(XColor.FromArgb(sType == "Highlight" ? 100 : 255, ColorOf(pAnnot, "/C"))) { DashStyle = sType == "Squiggly" ? XDashStyle.Dot : XDashStyle.Solid };
        Paint(pAnnot, (g, r) =>
        {
            foreach (PDF_Quad q in quads)
            {
                double h = q.sP1.dY - q.sP4.dY;
                double y = sBox.dTop - q.sP1.dY + (sType is "Underline" or "Squiggly" ? h * 0.9 : h / 2);
                pPen.Width = sType == "Highlight" ? h : h / 14;
                g.DrawLine(pPen, q.sP1.dX - sBox.dLeft, y, q.sP4.dX - sBox.dLeft, y);
            }
        });
    }

    internal static void CaretTextPos(IAnnotation* pCaret, ulong uPos)
    {
        TextSelection(Ptr<IPage>(PageOf(Obj<PdfDictionary>(pCaret))), QuadSelection(pCaret), uPos, uPos + 1, false);
        Set(pCaret, "/Rect", Bounds(Quads(QuadSelection(pCaret), 1)));
        Set<string>(pCaret, "/QuadPoints", null);
    }

    internal static IPDFCanvas* Canvas(void* pOwner)
    {
        return (IPDFCanvas*)pOwner;
    }

    private static XColor ColorOf(void* p, string sKey)
    {
        PDF_Color c = Get<PDF_Color>(p, sKey);
        return c.eColorSpace == PDF_COLOR_SPACE.PDF_COLOR_SPACE_CMYK ? XColor.FromCmyk(c.dC0, c.dC1, c.dC2, c.dC3) : XColor.FromArgb((int)(c.dC0 * 255), (int)(c.dC1 * 255), (int)(c.dC2 * 255));
    }

    private static void Paint(void* pCanvas, Action<XGraphics, XRect> pDraw)
    {
        PdfDictionary pOwner = Obj<PdfDictionary>(pCanvas);
        XRect sBox = new XRect(pOwner.Elements.GetRectangle("/Rect").Size);
        PdfDictionary pAPs = Walk(pOwner, "/AP/N", true, out string sLast);
        if (pAPs.Elements[sLast] == null)
        {
            pAPs.Elements[sLast] = NewForm(pOwner, sBox, null).Reference;
        }
        PdfDictionary pAP = (PdfDictionary)Deref(pAPs.Elements[sLast]);
        PdfDictionary pForms = Walk(pAP, "/Resources/XObject/X", true, out sLast);
        string sName = "/SX" + pForms.Elements.Count;
        pForms.Elements[sName] = NewForm(pOwner, sBox, g =>
        {
            g.RotateAtTransform(Get<ulong>(pCanvas, "Rotation"), sBox.Center);
            pDraw(g, sBox);
        }).Reference;
        PdfDictionary pState = Walk(pAP, "/Resources/ExtGState" + sName + "/CA", true, out sLast);
        pState.Elements["/CA"] = pState.Elements["/ca"] = new PdfReal((Get<ulong?>(pCanvas, "Opacity") ?? 100) / 100.0);
        pAP.Stream.Value = pAP.Stream.UnfilteredValue.Concat(Encoding.ASCII.GetBytes("q " + sName + " gs " + sName + " Do Q\n")).ToArray();
        pAP.Elements.Remove("/Filter");
    }

    private static PdfDictionary NewForm(PdfDictionary pOwner, XRect sBox, Action<XGraphics> pDraw)
    {
        XForm pForm = new XForm(DocumentOf(pOwner), sBox);
        using (XGraphics g = XGraphics.FromForm(pForm))
        {
            pDraw?.Invoke(g);
        }
        PdfDictionary pDict = (PdfDictionary)typeof(XForm).GetProperty("PdfForm", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(pForm);
        Walk(pDict, "/Group/S", true, out string sLast).Elements.SetName(sLast, "/Transparency");
        return pDict;
    }

    internal static void CanvasText(IPDFCanvas* pCanvas, string sText, string sFontFace, double dFontSize)
    {
        Paint(pCanvas, (g, r) => new XTextFormatter(g).DrawString(sText, new XFont(sFontFace, dFontSize, (XFontStyleEx)Get<PDF_FONT_STYLE>(pCanvas, "TextStyle")), new XSolidBrush(ColorOf(pCanvas, "TextColor")), r));
    }

    internal static void CanvasImage(IPDFCanvas* pCanvas, Image pImage)
    {
        MemoryStream pPng = new MemoryStream();
        new Bitmap(pImage).Save(pPng, System.Drawing.Imaging.ImageFormat.Png);
        Paint(pCanvas, (g, r) => g.DrawImage(XImage.FromStream(pPng), r));
    }

    internal static IntPtr CanvasContext(IPDFCanvas* pCanvas, double dWidth, double dHeight)
    {
        Bitmap pBitmap = new Bitmap((int)Math.Ceiling(dWidth), (int)Math.Ceiling(dHeight));
        Set(pCanvas, "Context", pBitmap);
        Set(pCanvas, "Graphics", Graphics.FromImage(pBitmap));
        return Get<Graphics>(pCanvas, "Graphics").GetHdc();
    }

    internal static void CanvasRelease(IPDFCanvas* pCanvas, CNPDFProgressWrapper* pProg)
    {
        Graphics g = Get<Graphics>(pCanvas, "Graphics") ?? throw Fail(PDFExceptionType.PDF_INVALIDUSE, "no context to release");
        Set<Graphics>(pCanvas, "Graphics", null);
        g.ReleaseHdc();
        g.Dispose();
        CanvasImage(pCanvas, Get<Bitmap>(pCanvas, "Context"));
        Progress(pProg, 100);
    }

    // A clip art stand-in: the icon's name as text.
    internal static void CanvasClipArt(IPDFCanvas* pCanvas, Enum eType)
    {
        CanvasText(pCanvas, s_Names[eType.GetType()].Split(' ')[Convert.ToInt32(eType)], "DejaVu Sans", 12);
    }
}
