// Stand-in for the native engine SX_PDF_LIB: annotations and their canvas.
// An annotation is its raw dictionary in the page's /Annots; a page's annotation collections are the PdfPage,
// filtered by /Subtype. A canvas paints its owner's normal appearance (/AP /N) with PDFsharp's XGraphics.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using PdfSharp.Drawing;
using PdfSharp.Drawing.Layout;
using PdfSharp.Pdf;
using SX_PDF_LIB_NET;

namespace SX_PDF_LIB
{
    // What a canvas paints with next; GetContext's bitmap until ReleaseContext.
    internal sealed class CanvasState
    {
        internal PdfDictionary Owner;
        internal ulong Opacity { get; set; } = 100;
        internal ulong Rotation { get; set; }
        internal PDF_Color TextColor { get; set; }
        internal PDF_FONT_STYLE TextStyle { get; set; }
        internal Bitmap Context;
        internal Graphics ContextGraphics;
        internal IntPtr Hdc;
    }

    internal static unsafe partial class Engine
    {
        // The /Subtype of each PDF_ANNOTATION_TYPE, by its bit.
        private static readonly string[] s_Subtypes = { "Link", "Text", "Stamp", "Widget", "Watermark", "FileAttachment", "Sound", "Movie", "3D", "FreeText", "Line", "Square", "Circle", "Polygon", "PolyLine", "Highlight", "Underline", "Squiggly", "StrikeOut", "Caret", "Ink", "Popup", "Screen", "PrinterMark", "TrapNet", "Redact" };

        // The PDF names of an enum's values, by value (null: the entry is absent).
        private static readonly Dictionary<Type, string[]> s_Names = new Dictionary<Type, string[]>
        {
            { typeof(PDF_COMMENT_TYPE), new[] { null, "Comment", "Key", "Note", "Help", "NewParagraph", "Paragraph", "Insert", "Check", "Circle", "Cross", "Star", "RightArrow", "UpArrow", "UpLeftArrow", "RightPointer" } },
            { typeof(PDF_STAMP_TYPE), new[] { null, "Approved", "AsIs", "Completed", "Confidential", "Departmental", "Draft", "Experimental", "Expired", "Final", "ForComment", "ForPublicRelease", "InformationOnly", "NotApproved", "NotForPublicRelease", "PreliminaryResults", "Sold", "TopSecret", "Void" } },
            { typeof(PDF_ATTACHMENT_TYPE), new[] { null, "Graph", "PushPin", "Paperclip", "Tag" } },
            { typeof(PDF_SOUND_TYPE), new[] { null, "Speaker", "Mic", "Ear" } },
            { typeof(PDF_LINE_ENDING_STYLE), new[] { "None", "Square", "Circle", "Diamond", "OpenArrow", "ClosedArrow", "Butt", "ROpenArrow", "RClosedArrow", "Slash" } },
            { typeof(PDF_HIGHLIGHT_MODE), new[] { "N", "I", "O", "P" } },
            { typeof(PDF_BORDER_STYLE), new[] { "S", "D", "B", "I", "U" } },
            { typeof(PDF_BORDER_EFFECT_STYLE), new[] { "S", "C" } },
            { typeof(PDF_CARET_SYMBOL), new[] { "None", "P" } },
            { typeof(PDF_3DVIEW_CAMERA_TRANSFORM_TYPE), new[] { null, "M", "U3D" } },
            { typeof(PDF_3DVIEW_PROJECTION_TYPE), new[] { "O", "P" } },
            { typeof(PDF_3DVIEW_RENDER_MODE), new[] { "Solid", "SolidWireframe", "Transparent", "TransparentWireframe", "BoundingBox", "TransparentBoundingBox", "TransparentBoundingBoxOutline", "Wireframe", "ShadedWireframe", "HiddenWireframe", "Vertices", "ShadedVertices", "Illustration", "SolidOutline", "ShadedIllustration" } },
            { typeof(PDF_3DVIEW_LIGHTING_SCHEME), new[] { "Artwork", "None", "White", "Day", "Night", "Hard", "Primary", "Blue", "Red", "Cube", "CAD", "Headlamp" } },
        };

        // Clip art in a 10 x 10 box, y down: M x y move, L x y line, Z close, O x y r circle, F a frame; |text centred.
        private static readonly Dictionary<string, string> s_ClipArt = new Dictionary<string, string>
        {
            { "PDF_COMMENT_TYPE_COMMENT", "M1 2 L9 2 L9 7 L4 7 L2 9 L2 7 L1 7 Z" },
            { "PDF_COMMENT_TYPE_KEY", "O3 5 2 M5 5 L9 5 L9 7 M7.5 5 L7.5 6.5" },
            { "PDF_COMMENT_TYPE_NOTE", "M2 1 L8 1 L8 9 L2 9 Z M3 3 L7 3 M3 5 L7 5 M3 7 L6 7" },
            { "PDF_COMMENT_TYPE_HELP", "O5 5 4.5|?" },
            { "PDF_COMMENT_TYPE_NEWPARAGRAPH", "M3 2.5 L5 0.5 L7 2.5 Z|NP" },
            { "PDF_COMMENT_TYPE_PARAGRAPH", "|\u00b6" },
            { "PDF_COMMENT_TYPE_INSERT", "M1 9 L5 1 L9 9" },
            { "PDF_COMMENT_TYPE_CHECK", "M1 5 L4 8.5 L9 1.5" },
            { "PDF_COMMENT_TYPE_CIRCLE", "O5 5 4" },
            { "PDF_COMMENT_TYPE_CROSS", "M1.5 1.5 L8.5 8.5 M8.5 1.5 L1.5 8.5" },
            { "PDF_COMMENT_TYPE_STAR", "M5 0.5 L6.2 3.8 L9.5 3.9 L6.9 6 L7.8 9.3 L5 7.4 L2.2 9.3 L3.1 6 L0.5 3.9 L3.8 3.8 Z" },
            { "PDF_COMMENT_TYPE_RIGHTARROW", "M1 5 L9 5 M6 2 L9 5 L6 8" },
            { "PDF_COMMENT_TYPE_UPARROW", "M5 9 L5 1 M2 4 L5 1 L8 4" },
            { "PDF_COMMENT_TYPE_UPLEFTARROW", "M9 9 L1 1 M1 5.5 L1 1 L5.5 1" },
            { "PDF_COMMENT_TYPE_RIGHTPOINTER", "M1 2 L9 5 L1 8 L3 5 Z" },
            { "PDF_ATTACHMENT_TYPE_GRAPH", "M1 1 L1 9 L9 9 M3 8 L3 6 M5 8 L5 4 M7 8 L7 2" },
            { "PDF_ATTACHMENT_TYPE_PUSHPIN", "O5 3 2 M5 5 L5 9.5 M3 5 L7 5" },
            { "PDF_ATTACHMENT_TYPE_PAPERCLIP", "M6 3 L6 7 L4 7 L4 1.5 L8 1.5 L8 8.5 L2 8.5 L2 3" },
            { "PDF_ATTACHMENT_TYPE_TAG", "M1 5 L4 2 L9 2 L9 8 L4 8 Z O3.5 5 0.7" },
            { "PDF_SOUND_TYPE_SPEAKER", "M1 4 L3 4 L6 1 L6 9 L3 6 L1 6 Z M7.5 3 L9 1.5 M7.5 5 L9.5 5 M7.5 7 L9 8.5" },
            { "PDF_SOUND_TYPE_MIC", "O5 3 2 M2.5 4 L2.5 5 L5 7.5 L7.5 5 L7.5 4 M5 7.5 L5 9 M3 9 L7 9" },
            { "PDF_SOUND_TYPE_EAR", "M3 4 L5 1 L8 2.5 L8 5 L6 7 L6 8.5 L4 9.5 L3 8.5 O5.5 4 1" },
        };

        private static PDF_ANNOTATION_TYPE AnnotType(PdfDictionary pAnnot)
        {
            int i = System.Array.IndexOf(s_Subtypes, pAnnot.Elements.GetName("/Subtype").TrimStart('/'));
            return i < 0 ? PDF_ANNOTATION_TYPE.PDF_ANNOTATION_UNKNOWN : (PDF_ANNOTATION_TYPE)(1 << i);
        }

        internal static PDF_ANNOTATION_TYPE AnnotType(IAnnotation* pAnnot)
        {
            return AnnotType(Obj<PdfDictionary>(pAnnot));
        }

        // The annotations of a page whose type is in eTypes (NONE: all of them), in the order of its /Annots.
        internal static List<PdfDictionary> Annots(PdfPage pPage, PDF_ANNOTATION_TYPE eTypes)
        {
            PdfArray pAnnots = Deref(pPage.Elements["/Annots"]) as PdfArray;
            IEnumerable<PdfDictionary> annots = pAnnots == null ? Enumerable.Empty<PdfDictionary>() : pAnnots.Elements.Select(Deref).OfType<PdfDictionary>();
            return annots.Where(a => eTypes == PDF_ANNOTATION_TYPE.PDF_ANNOTATION_NONE || (AnnotType(a) & eTypes) != 0).ToList();
        }

        internal static ulong AnnotCount(void* pPage, PDF_ANNOTATION_TYPE eTypes)
        {
            return (ulong)Annots(Obj<PdfPage>(pPage), eTypes).Count;
        }

        internal static IAnnotation* AnnotItem(void* pPage, PDF_ANNOTATION_TYPE eTypes, ulong iIndex)
        {
            return Ptr<IAnnotation>(At(Annots(Obj<PdfPage>(pPage), eTypes), iIndex));
        }

        // Compares pointers only, so any handle may be asked about.
        internal static ulong AnnotIndexOf(void* pPage, PDF_ANNOTATION_TYPE eTypes, IAnnotation* pAnnot)
        {
            return (ulong)Annots(Obj<PdfPage>(pPage), eTypes).FindIndex(a => Ptr<IAnnotation>(a) == pAnnot);
        }

        // Takes the annotation and its popup off the page.
        internal static void AnnotRemove(void* pPage, PDF_ANNOTATION_TYPE eTypes, ulong iIndex)
        {
            PdfPage pPdfPage = Obj<PdfPage>(pPage);
            PdfDictionary pAnnot = At(Annots(pPdfPage, eTypes), iIndex);
            PdfItem pPopup = Deref(pAnnot.Elements["/Popup"]);
            PdfArray pAnnots = (PdfArray)Deref(pPdfPage.Elements["/Annots"]);
            foreach (PdfItem pItem in pAnnots.Elements.Where(a => Deref(a) == pAnnot || (pPopup != null && Deref(a) == pPopup)).ToList())
            {
                pAnnots.Elements.Remove(pItem);
            }
        }

        // A new annotation of the type, with a default /Rect and the entries its type requires.
        internal static IAnnotation* AnnotAdd(void* pPage, PDF_ANNOTATION_TYPE eType)
        {
            int iBit = Enumerable.Range(0, s_Subtypes.Length).Where(i => (int)eType == 1 << i).DefaultIfEmpty(-1).First();
            if (iBit < 0 || eType == PDF_ANNOTATION_TYPE.PDF_ANNOTATION_CONTROL)
            {
                throw Fail(PDFExceptionType.PDF_INVALIDUSE, eType + " cannot be added as an annotation");
            }
            PdfPage pPdfPage = Obj<PdfPage>(pPage);
            PdfDictionary pAnnot = NewAnnot(pPdfPage, s_Subtypes[iBit], -1);
            IAnnotation* p = Ptr<IAnnotation>(pAnnot);
            switch (eType)
            {
                case PDF_ANNOTATION_TYPE.PDF_ANNOTATION_LINE:
                    pAnnot.Elements["/L"] = Array(100, 100, 200, 200);
                    break;
                case PDF_ANNOTATION_TYPE.PDF_ANNOTATION_POLYGON:
                case PDF_ANNOTATION_TYPE.PDF_ANNOTATION_POLYLINE:
                    pAnnot.Elements["/Vertices"] = new PdfArray();
                    break;
                case PDF_ANNOTATION_TYPE.PDF_ANNOTATION_INK:
                    pAnnot.Elements["/InkList"] = new PdfArray();
                    break;
                case PDF_ANNOTATION_TYPE.PDF_ANNOTATION_HIGHLIGHT:
                case PDF_ANNOTATION_TYPE.PDF_ANNOTATION_UNDERLINE:
                case PDF_ANNOTATION_TYPE.PDF_ANNOTATION_SQUIGGLY:
                case PDF_ANNOTATION_TYPE.PDF_ANNOTATION_STRIKEOUT:
                    pAnnot.Elements["/QuadPoints"] = new PdfArray();
                    pAnnot.Elements["/C"] = eType == PDF_ANNOTATION_TYPE.PDF_ANNOTATION_HIGHLIGHT ? Array(1, 1, 0) : Array(1, 0, 0);
                    break;
                case PDF_ANNOTATION_TYPE.PDF_ANNOTATION_ATTACHMENT:
                    SetPdfName(p, "/FS/Type", "Filespec");
                    break;
                case PDF_ANNOTATION_TYPE.PDF_ANNOTATION_MOVIE:
                    SetPdfName(p, "/Movie/F/Type", "Filespec");
                    break;
                case PDF_ANNOTATION_TYPE.PDF_ANNOTATION_SCREEN:
                    SetPdfName(p, "/A/S", "Rendition");
                    Set(p, "/A/OP", 0);
                    SetPdfName(p, "/A/R/S", "MR");
                    SetPdfName(p, "/A/R/C/S", "MCD");
                    SetPdfName(p, "/A/R/C/D/Type", "Filespec");
                    ((PdfDictionary)pAnnot.Elements["/A"]).Elements["/AN"] = pAnnot.Reference;
                    break;
            }
            return p;
        }

        private static PdfDictionary NewAnnot(PdfPage pPage, string sSubtype, int iAt)
        {
            PdfDictionary pAnnot = NewIndirect(DocumentOf(pPage));
            pAnnot.Elements.SetName("/Type", "/Annot");
            pAnnot.Elements.SetName("/Subtype", "/" + sSubtype);
            pAnnot.Elements["/Rect"] = Array(100, 100, 200, 200);
            pAnnot.Elements["/P"] = pPage.Reference;
            pAnnot.Elements.SetInteger("/F", 4);
            PdfArray pAnnots = Deref(pPage.Elements["/Annots"]) as PdfArray;
            if (pAnnots == null)
            {
                pPage.Elements["/Annots"] = pAnnots = new PdfArray();
            }
            pAnnots.Elements.Insert(iAt < 0 ? pAnnots.Elements.Count : iAt, pAnnot.Reference);
            return pAnnot;
        }

        private static PdfPage PageOf(PdfDictionary pAnnot)
        {
            foreach (PdfPage pPage in DocumentOf(pAnnot).Pages)
            {
                if (Annots(pPage, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_NONE).Contains(pAnnot))
                {
                    return pPage;
                }
            }
            throw Fail(PDFExceptionType.PDF_INVALIDUSE, "the annotation is on no page");
        }

        // The annotation's popup; a new one after it on its page when it has none.
        internal static IAnnotation* Popup(IAnnotation* pAnnot)
        {
            PdfDictionary pParent = Obj<PdfDictionary>(pAnnot);
            PdfDictionary pPopup = Deref(pParent.Elements["/Popup"]) as PdfDictionary;
            if (pPopup == null)
            {
                PdfPage pPage = PageOf(pParent);
                pPopup = NewAnnot(pPage, "Popup", Annots(pPage, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_NONE).IndexOf(pParent) + 1);
                pPopup.Elements["/Parent"] = pParent.Reference;
                pParent.Elements["/Popup"] = pPopup.Reference;
            }
            return Ptr<IAnnotation>(pPopup);
        }

        // The dictionary at the key path (made when missing): a 3D artwork's default view...
        internal static T* Child<T>(void* p, string sKey) where T : unmanaged
        {
            string sLast;
            return Ptr<T>(Walk(Obj(p), sKey + "/Child", true, out sLast));
        }

        // An enum value kept as a PDF name (in item iItem of the array at the key path when iItem >= 0):
        // an absent or unknown name reads as the value whose name is absent, else -1 (UNDEFINED) if the enum has it, else 0.
        internal static T GetName<T>(void* p, string sKey, int iItem = -1) where T : struct
        {
            string[] names = s_Names[typeof(T)];
            PdfArray pList = iItem < 0 ? null : List(p, sKey, false);
            string sName = iItem < 0 ? Get<string>(p, sKey) : iItem < pList.Elements.Count ? (string)FromPdf(pList.Elements[iItem], typeof(string)) : null;
            int i = System.Array.IndexOf(names, sName);
            return (T)Enum.ToObject(typeof(T), i >= 0 || Enum.IsDefined(typeof(T), -1) ? i : 0);
        }

        internal static void SetName<T>(void* p, string sKey, T eValue, int iItem = -1) where T : struct
        {
            string[] names = s_Names[typeof(T)];
            int i = Convert.ToInt32(eValue);
            SetPdfName(p, sKey, i >= 0 && i < names.Length ? names[i] : null, iItem);
        }

        // A PDF name at the key path (null removes it); in an array of names (/LE) when iItem >= 0.
        internal static void SetPdfName(void* p, string sKey, string sName, int iItem = -1)
        {
            PdfName pName = sName == null ? null : new PdfName("/" + sName);
            if (iItem >= 0)
            {
                PdfArray pList = List(p, sKey, true);
                while (pList.Elements.Count <= iItem)
                {
                    pList.Elements.Add(new PdfName("/None"));
                }
                pList.Elements[iItem] = pName ?? new PdfName("/None");
                return;
            }
            string sLast;
            PdfDictionary pDict = Walk(Obj(p), sKey, true, out sLast);
            if (pName == null)
            {
                pDict.Elements.Remove(sLast);
            }
            else
            {
                pDict.Elements[sLast] = pName;
            }
        }

        // The array at the key path; made when bCreate, else an empty one when missing.
        private static PdfArray List(void* p, string sKey, bool bCreate)
        {
            string sLast;
            PdfDictionary pDict = Walk(Obj(p), sKey, bCreate, out sLast);
            PdfArray pList = pDict == null ? null : Deref(pDict.Elements[sLast]) as PdfArray;
            if (pList == null && bCreate)
            {
                pDict.Elements[sLast] = pList = new PdfArray();
            }
            return pList ?? new PdfArray();
        }

        // A list of points: the x y numbers of the array at the key path or, when iStroke >= 0, of its
        // array iStroke (/InkList). Setting a point past the end extends the list with (0, 0) points.
        private static PdfArray Points(void* p, string sKey, long iStroke, bool bCreate)
        {
            PdfArray pList = List(p, sKey, bCreate);
            return iStroke < 0 ? pList : (PdfArray)Deref(At(pList.Elements, (ulong)iStroke));
        }

        internal static ulong PointCount(void* p, string sKey, long iStroke)
        {
            return (ulong)Points(p, sKey, iStroke, false).Elements.Count / 2;
        }

        internal static PDF_Pos GetPoint(void* p, string sKey, long iStroke, ulong iIndex)
        {
            PdfArray pList = Points(p, sKey, iStroke, false);
            if (iIndex >= (ulong)pList.Elements.Count / 2)
            {
                throw OutOfRange(iIndex);
            }
            return new PDF_Pos { dX = Number(pList.Elements[(int)iIndex * 2]), dY = Number(pList.Elements[(int)iIndex * 2 + 1]) };
        }

        internal static void SetPoint(void* p, string sKey, long iStroke, ulong iIndex, PDF_Pos sPos, bool bInsert)
        {
            PdfArray pList = Points(p, sKey, iStroke, true);
            int i = (int)iIndex * 2;
            if (bInsert && iIndex > (ulong)pList.Elements.Count / 2)
            {
                throw OutOfRange(iIndex);
            }
            if (bInsert)
            {
                pList.Elements.Insert(i, new PdfReal(sPos.dY));
                pList.Elements.Insert(i, new PdfReal(sPos.dX));
                return;
            }
            while (pList.Elements.Count < i + 2)
            {
                pList.Elements.Add(new PdfReal(0));
            }
            pList.Elements[i] = new PdfReal(sPos.dX);
            pList.Elements[i + 1] = new PdfReal(sPos.dY);
        }

        internal static void RemovePoint(void* p, string sKey, long iStroke, ulong iIndex)
        {
            GetPoint(p, sKey, iStroke, iIndex);
            PdfArray pList = Points(p, sKey, iStroke, true);
            pList.Elements.RemoveAt((int)iIndex * 2);
            pList.Elements.RemoveAt((int)iIndex * 2);
        }

        internal static ulong StrokeCount(IAnnotation* pInk)
        {
            return (ulong)List(pInk, "/InkList", false).Elements.Count;
        }

        internal static void InsertStroke(IAnnotation* pInk, ulong iIndex)
        {
            PdfArray pList = List(pInk, "/InkList", true);
            if (iIndex > (ulong)pList.Elements.Count)
            {
                throw OutOfRange(iIndex);
            }
            pList.Elements.Insert((int)iIndex, new PdfArray());
        }

        internal static void RemoveStroke(IAnnotation* pInk, ulong iIndex)
        {
            PdfArray pList = List(pInk, "/InkList", true);
            At(pList.Elements, iIndex);
            pList.Elements.RemoveAt((int)iIndex);
        }

        // /RD is [left top right bottom]: swaps a PDF_Rect read or written in /Rect order to and from it.
        internal static PDF_Rect Margins(PDF_Rect sRect)
        {
            return new PDF_Rect { dLeft = sRect.dLeft, dTop = sRect.dBottom, dRight = sRect.dRight, dBottom = sRect.dTop };
        }

        private static string Num(double d)
        {
            return d.ToString("0.####", CultureInfo.InvariantCulture);
        }

        // The boxes (left, bottom, right, top) of the quads in /QuadPoints.
        private static List<double[]> QuadBoxes(IAnnotation* pAnnot)
        {
            PdfArray pQuads = List(pAnnot, "/QuadPoints", false);
            List<double[]> boxes = new List<double[]>();
            for (int i = 0; i + 8 <= pQuads.Elements.Count; i += 8)
            {
                double[] xs = { Number(pQuads.Elements[i]), Number(pQuads.Elements[i + 2]), Number(pQuads.Elements[i + 4]), Number(pQuads.Elements[i + 6]) };
                double[] ys = { Number(pQuads.Elements[i + 1]), Number(pQuads.Elements[i + 3]), Number(pQuads.Elements[i + 5]), Number(pQuads.Elements[i + 7]) };
                boxes.Add(new[] { xs.Min(), ys.Min(), xs.Max(), ys.Max() });
            }
            return boxes;
        }

        // A text markup's appearance drawn anew from its quads (bClearOnly: only taken away); its /Rect encloses them.
        internal static void RefreshMarkup(IAnnotation* pAnnot, bool bClearOnly)
        {
            PdfDictionary pDict = Obj<PdfDictionary>(pAnnot);
            pDict.Elements.Remove("/AP");
            List<double[]> boxes = QuadBoxes(pAnnot);
            if (bClearOnly || boxes.Count == 0)
            {
                return;
            }
            double[] sBox = { boxes.Min(b => b[0]), boxes.Min(b => b[1]), boxes.Max(b => b[2]), boxes.Max(b => b[3]) };
            PDF_Color sColor = Get<PDF_Color>(pAnnot, "/C");
            bool bCMYK = sColor.eColorSpace == PDF_COLOR_SPACE.PDF_COLOR_SPACE_CMYK;
            string sColorOp = string.Join(" ", new[] { sColor.dC0, sColor.dC1, sColor.dC2, sColor.dC3 }.Take(bCMYK ? 4 : 3).Select(Num)) + (bCMYK ? " k" : " rg");
            PDF_ANNOTATION_TYPE eType = AnnotType(pDict);
            StringBuilder sContent = new StringBuilder(eType == PDF_ANNOTATION_TYPE.PDF_ANNOTATION_HIGHLIGHT ? "/SXM gs " + sColorOp + "\n" : sColorOp.ToUpperInvariant() + "\n");
            foreach (double[] b in boxes)
            {
                double h = b[3] - b[1];
                double y = eType == PDF_ANNOTATION_TYPE.PDF_ANNOTATION_STRIKEOUT ? b[1] + h / 2 : b[1] + h / 10;
                if (eType == PDF_ANNOTATION_TYPE.PDF_ANNOTATION_HIGHLIGHT)
                {
                    sContent.Append(Num(b[0]) + " " + Num(b[1]) + " " + Num(b[2] - b[0]) + " " + Num(h) + " re f\n");
                    continue;
                }
                sContent.Append(Num(h / 14) + " w " + Num(b[0]) + " " + Num(y) + " m ");
                for (double x = b[0] + h / 6, iUp = 1; eType == PDF_ANNOTATION_TYPE.PDF_ANNOTATION_SQUIGGLY && x < b[2]; x += h / 6, iUp = 1 - iUp)
                {
                    sContent.Append(Num(x) + " " + Num(y + iUp * h / 8) + " l ");
                }
                sContent.Append(Num(b[2]) + " " + Num(y) + " l S\n");
            }
            PdfDictionary pAP = Appearance(pDict, sBox, true);
            PdfDictionary pState = new PdfDictionary();
            pState.Elements.SetName("/BM", "/Multiply");
            string sLast;
            Walk(pAP, "/Resources/ExtGState/SXM", true, out sLast).Elements[sLast] = pState;
            Append(pAP, sContent.ToString());
            pDict.Elements["/Rect"] = Array(sBox);
        }

        // The owner's normal appearance: a form XObject over the box; a new one when bNew or when it has none.
        private static PdfDictionary Appearance(PdfDictionary pOwner, double[] sBox, bool bNew)
        {
            string sLast;
            PdfDictionary pAPs = Walk(pOwner, "/AP/N", true, out sLast);
            PdfDictionary pAP = Deref(pAPs.Elements[sLast]) as PdfDictionary;
            if (bNew || pAP == null || pAP.Stream == null)
            {
                pAP = NewIndirect(DocumentOf(pOwner));
                pAP.Elements.SetName("/Type", "/XObject");
                pAP.Elements.SetName("/Subtype", "/Form");
                pAP.Elements["/BBox"] = Array(sBox);
                pAP.Elements["/Resources"] = new PdfDictionary();
                pAP.CreateStream(new byte[0]);
                pAPs.Elements[sLast] = pAP.Reference;
            }
            return pAP;
        }

        private static void Append(PdfDictionary pAP, string sContent)
        {
            byte[] content = pAP.Stream.UnfilteredValue.Concat(Encoding.ASCII.GetBytes(sContent)).ToArray();
            pAP.Elements.Remove("/Filter");
            pAP.Elements.Remove("/DecodeParms");
            pAP.Stream.Value = content;
            pAP.Elements.SetInteger("/Length", content.Length);
        }

        // Places the caret before the character at the page's text index, by the Text area's selection of it.
        internal static void CaretTextPos(IAnnotation* pCaret, ulong uPos)
        {
            PdfDictionary pDict = Obj<PdfDictionary>(pCaret);
            TextSelection(Ptr<IPage>(PageOf(pDict)), QuadSelection(pCaret), uPos, uPos + 1, false);
            List<double[]> boxes = QuadBoxes(pCaret);
            pDict.Elements.Remove("/QuadPoints");
            if (boxes.Count == 0)
            {
                throw OutOfRange(uPos);
            }
            double h = boxes[0][3] - boxes[0][1];
            pDict.Elements["/Rect"] = Array(boxes[0][0] - h / 4, boxes[0][1], boxes[0][0] + h / 4, boxes[0][1] + h / 2);
        }

        // The canvas of any dictionary with a /Rect (an annotation, a layer...): one per owner.
        internal static IPDFCanvas* Canvas(void* pOwner)
        {
            PdfDictionary pDict = Obj<PdfDictionary>(pOwner);
            object pCanvas;
            if (!Bag(pDict).TryGetValue("Canvas", out pCanvas))
            {
                Bag(pDict)["Canvas"] = pCanvas = new CanvasState { Owner = pDict };
            }
            return Ptr<IPDFCanvas>(pCanvas);
        }

        // Draws into a new form XObject of the owner's size, then places it in the owner's appearance
        // with the canvas's opacity and its rotation about the centre.
        private static void Paint(IPDFCanvas* pCanvas, Action<XGraphics, XRect, XColor> pDraw)
        {
            CanvasState pState = Obj<CanvasState>(pCanvas);
            PDF_Rect sRect = (PDF_Rect)FromPdf(pState.Owner.Elements["/Rect"], typeof(PDF_Rect));
            double w = Math.Abs(sRect.dRight - sRect.dLeft), h = Math.Abs(sRect.dTop - sRect.dBottom);
            PDF_Color c = pState.TextColor;
            XColor sColor = c.eColorSpace == PDF_COLOR_SPACE.PDF_COLOR_SPACE_CMYK ? XColor.FromCmyk(c.dC0, c.dC1, c.dC2, c.dC3) : XColor.FromArgb((int)(c.dC0 * 255), (int)(c.dC1 * 255), (int)(c.dC2 * 255));
            XForm pForm = new XForm(DocumentOf(pState.Owner), new XRect(0, 0, w, h));
            using (XGraphics g = XGraphics.FromForm(pForm))
            {
                pDraw(g, new XRect(0, 0, w, h), sColor);
            }
            PdfDictionary pPainted = (PdfDictionary)typeof(XForm).GetProperty("PdfForm", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(pForm);
            PdfDictionary pAP = Appearance(pState.Owner, new[] { 0, 0, w, h }, false);
            string sLast;
            PdfDictionary pForms = Walk(pAP, "/Resources/XObject/X", true, out sLast);
            string sName = "/SX" + pForms.Elements.Count;
            pForms.Elements[sName] = pPainted.Reference;
            PdfDictionary pGState = Walk(pAP, "/Resources/ExtGState" + sName + "/CA", true, out sLast);
            pGState.Elements["/CA"] = pGState.Elements["/ca"] = new PdfReal(pState.Opacity / 100.0);
            double a = pState.Rotation * Math.PI / 180, dCos = Math.Cos(a), dSin = Math.Sin(a);
            string sMatrix = string.Join(" ", new[] { dCos, dSin, -dSin, dCos, w / 2 - dCos * w / 2 + dSin * h / 2, h / 2 - dSin * w / 2 - dCos * h / 2 }.Select(Num));
            Append(pAP, "q " + sName + " gs " + sMatrix + " cm " + sName + " Do Q\n");
        }

        internal static void CanvasText(IPDFCanvas* pCanvas, string sText, string sFontFace, double dFontSize)
        {
            XFontStyleEx eStyle = (XFontStyleEx)Obj<CanvasState>(pCanvas).TextStyle;
            Paint(pCanvas, (g, r, c) => new XTextFormatter(g).DrawString(sText, new XFont(sFontFace, dFontSize, eStyle), new XSolidBrush(c), r));
        }

        // A bitmap, or any other image (a metafile) drawn on a bitmap first, stretched over the canvas.
        internal static void CanvasImage(IPDFCanvas* pCanvas, Image pImage)
        {
            Bitmap pBitmap = pImage as Bitmap ?? new Bitmap(pImage);
            MemoryStream pPng = new MemoryStream();
            pBitmap.Save(pPng, System.Drawing.Imaging.ImageFormat.Png);
            Paint(pCanvas, (g, r, c) => g.DrawImage(XImage.FromStream(new MemoryStream(pPng.ToArray())), r));
        }

        // A GDI+ device context on a new transparent bitmap of that size; CanvasRelease paints the bitmap.
        internal static IntPtr CanvasContext(IPDFCanvas* pCanvas, double dWidth, double dHeight)
        {
            CanvasState pState = Obj<CanvasState>(pCanvas);
            pState.Context = new Bitmap((int)Math.Ceiling(dWidth), (int)Math.Ceiling(dHeight));
            pState.ContextGraphics = Graphics.FromImage(pState.Context);
            return pState.Hdc = pState.ContextGraphics.GetHdc();
        }

        internal static void CanvasRelease(IPDFCanvas* pCanvas, CNPDFProgressWrapper* pProg)
        {
            CanvasState pState = Obj<CanvasState>(pCanvas);
            if (pState.ContextGraphics == null)
            {
                throw Fail(PDFExceptionType.PDF_INVALIDUSE, "the canvas has no context to release");
            }
            Progress(pProg, 0);
            pState.ContextGraphics.ReleaseHdc(pState.Hdc);
            pState.ContextGraphics.Dispose();
            pState.ContextGraphics = null;
            CanvasImage(pCanvas, pState.Context);
            pState.Context.Dispose();
            Progress(pProg, 100);
        }

        // Stamps: their text in a rounded frame; the other icons: a drawing of s_ClipArt.
        internal static void CanvasClipArt(IPDFCanvas* pCanvas, Enum eType)
        {
            string sArt = null;
            if (eType is PDF_STAMP_TYPE && Convert.ToInt32(eType) > 0)
            {
                sArt = "F|" + System.Text.RegularExpressions.Regex.Replace(s_Names[typeof(PDF_STAMP_TYPE)][Convert.ToInt32(eType)], "(?<=[a-z])(?=[A-Z])", " ").ToUpperInvariant();
            }
            else if (!s_ClipArt.TryGetValue(eType.ToString(), out sArt))
            {
                throw Fail(PDFExceptionType.PDF_INVALIDUSE, "no clip art for " + eType);
            }
            Paint(pCanvas, (g, r, c) => DrawArt(g, r, c, sArt));
        }

        private static void DrawArt(XGraphics g, XRect sRect, XColor sColor, string sArt)
        {
            double s = Math.Min(sRect.Width, sRect.Height) / 10, x0 = (sRect.Width - 10 * s) / 2, y0 = (sRect.Height - 10 * s) / 2;
            XPen pPen = new XPen(sColor, s * 0.6) { LineJoin = XLineJoin.Round, LineCap = XLineCap.Round };
            string[] parts = sArt.Split('|');
            XPoint sStart = new XPoint(), sAt = new XPoint();
            foreach (System.Text.RegularExpressions.Match m in System.Text.RegularExpressions.Regex.Matches(parts[0], "([MLZOF])([^MLZOF]*)"))
            {
                double[] n = m.Groups[2].Value.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(v => double.Parse(v, CultureInfo.InvariantCulture) * s).ToArray();
                XPoint sNext = n.Length < 2 ? sStart : new XPoint(x0 + n[0], y0 + n[1]);
                switch (m.Groups[1].Value[0])
                {
                    case 'M':
                        sStart = sNext;
                        break;
                    case 'L':
                    case 'Z':
                        g.DrawLine(pPen, sAt, sNext);
                        break;
                    case 'O':
                        g.DrawEllipse(pPen, sNext.X - n[2], sNext.Y - n[2], 2 * n[2], 2 * n[2]);
                        break;
                    case 'F':
                        g.DrawRoundedRectangle(pPen, s, s, sRect.Width - 2 * s, sRect.Height - 2 * s, 4 * s, 4 * s);
                        break;
                }
                sAt = sNext;
            }
            if (parts.Length > 1)
            {
                double dSize = Math.Min(sRect.Height * 0.6, sRect.Width / (parts[1].Length * 0.7 + 1));
                g.DrawString(parts[1], new XFont("DejaVu Sans", dSize, XFontStyleEx.Bold), new XSolidBrush(sColor), sRect, XStringFormats.Center);
            }
        }
    }
}
