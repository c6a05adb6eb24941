/*
 * Managed wrappers over a native PDF object model. Each class keeps a raw native pointer in
 * m_pNObj and turns every property or method into a call on the static Engine, usually naming a
 * PDF dictionary path such as "/BS/W", or an engine key without a slash. Wrappers hold no state of
 * their own, so a new wrapper is built on each property read, and two wrappers over one pointer
 * see the same data. CDocument is the root: its Pages and resource collections reinterpret the
 * document pointer, and CPage reinterprets the page pointer as every typed annotation collection.
 * Collection GetItem calls pick the concrete wrapper for each item. Methods that take another
 * wrapper cast it back to its concrete class to reach its pointer, while streams pass through
 * CIStreamWrapper and progress callbacks through CNPDFProgressWrapper.Run.
 */
using System;
using System.Drawing;
using System.IO;
using System.Drawing.Imaging;
using SX_PDF_LIB_NET.Native;
using System.Runtime.InteropServices;
using Engine = SX_PDF_LIB.Engine;

namespace SX_PDF_LIB_NET
{
    /// <summary>
    /// Forwards list membership calls to the engine with the list pointer and the annotation's own
    /// pointer. The argument must be a CAnnotation or a subclass, or the cast throws
    /// InvalidCastException; a null argument throws NullReferenceException when its m_pNObj is
    /// read.
    /// </summary>
    class CAnnotationsList : IAnnotationsList
    {
        internal unsafe SX_PDF_LIB.IAnnotationsList* m_pNObj;

        internal unsafe CAnnotationsList(SX_PDF_LIB.IAnnotationsList* pNObj)
        {
            m_pNObj = pNObj;
        }

        public unsafe void Attach(IAnnotation pItem) => Engine.ListAttach(m_pNObj, ((CAnnotation)pItem).m_pNObj);
        public unsafe void Detach(IAnnotation pItem) => Engine.ListDetach(m_pNObj, ((CAnnotation)pItem).m_pNObj);
        public unsafe bool InList(IAnnotation pItem) => Engine.ListInList(m_pNObj, ((CAnnotation)pItem).m_pNObj);
    }

    /// <summary>
    /// Same membership pattern as CAnnotationsList, for form fields; the argument must be a
    /// CFieldItem. CFormFields.GetList creates these and passes them as the pReserved argument of
    /// its import and export calls.
    /// </summary>
    class CFieldsList : IFieldsList
    {
        internal unsafe SX_PDF_LIB.IFieldsList* m_pNObj;

        internal unsafe CFieldsList(SX_PDF_LIB.IFieldsList* pNObj)
        {
            m_pNObj = pNObj;
        }

        public unsafe void Attach(IFieldItem pItem) => Engine.ListAttach(m_pNObj, ((CFieldItem)pItem).m_pNObj);
        public unsafe void Detach(IFieldItem pItem) => Engine.ListDetach(m_pNObj, ((CFieldItem)pItem).m_pNObj);
        public unsafe bool InList(IFieldItem pItem) => Engine.ListInList(m_pNObj, ((CFieldItem)pItem).m_pNObj);
    }

    /// <summary>
    /// Same membership pattern for layer groups; the argument must be a CLayerGroup, whose pointer
    /// is what the engine compares.
    /// </summary>
    class CLayerGroupsList : ILayerGroupsList
    {
        internal unsafe SX_PDF_LIB.ILayerGroupsList* m_pNObj;

        internal unsafe CLayerGroupsList(SX_PDF_LIB.ILayerGroupsList* pNObj)
        {
            m_pNObj = pNObj;
        }

        public unsafe void Attach(ILayerGroup pItem) => Engine.ListAttach(m_pNObj, ((CLayerGroup)pItem).m_pNObj);
        public unsafe void Detach(ILayerGroup pItem) => Engine.ListDetach(m_pNObj, ((CLayerGroup)pItem).m_pNObj);
        public unsafe bool InList(ILayerGroup pItem) => Engine.ListInList(m_pNObj, ((CLayerGroup)pItem).m_pNObj);
    }

    /// <summary>
    /// Annotation collection of one page; CPage.Annotations builds it from the page pointer
    /// reinterpreted as this type, so adding or removing here changes that page.
    /// </summary>
    class CAnnotations : IAnnotations
    {
        private unsafe SX_PDF_LIB.IAnnotations* m_pNObj;

        internal unsafe CAnnotations(SX_PDF_LIB.IAnnotations* pNObj)
        {
            m_pNObj = pNObj;
        }

        /// <summary>
        /// Add takes the annotation type from the caller, unlike the typed collections further
        /// down, whose Add has no argument.
        /// </summary>
        public unsafe ulong Add(PDF_ANNOTATION_TYPE eType) => Engine.AnnotAdd(m_pNObj, eType);
        /// <summary>
        /// AddControl creates a widget annotation for the named form field and returns the engine's
        /// result unchanged; CControls.Add calls the same engine method but reports the last index
        /// instead.
        /// </summary>
        public unsafe ulong AddControl(string sFieldName, PDF_CONTROL_TYPE eType) => Engine.AddControl(m_pNObj, sFieldName, eType);
        public unsafe ulong Count => Engine.AnnotCount(m_pNObj);

        /// <summary>
        /// Chooses the wrapper class by the /Subtype name stored in the annotation dictionary, so
        /// the returned object exposes that subtype's own properties. "Widget" goes to
        /// CControlConstructor for a second choice by control type. "Redact" gets only the shared
        /// markup properties, and any other or missing subtype falls back to a bare CAnnotation.
        /// The match is exact and case-sensitive: "polygon" would not match "Polygon".
        /// </summary>
        public unsafe IAnnotation GetItem(ulong iIndex)
        {
            SX_PDF_LIB.IAnnotation* p = Engine.AnnotItem(m_pNObj, iIndex);
            switch (Engine.Get<string>(p, "/Subtype"))
            {
                case "Link": return new CLink(p);
                case "Text": return new CComment(p);
                case "Stamp": return new CStamp(p);
                case "Widget": return CControlConstructor.Create(p);
                case "Watermark": return new CWatermark(p);
                case "FileAttachment": return new CAttachment(p);
                case "Sound": return new CSound(p);
                case "Movie": return new CMovie(p);
                case "3D": return new C3DArtwork(p);
                case "FreeText": return new CFreeText(p);
                case "Line": return new CLine(p);
                case "Square": return new CSquare(p);
                case "Circle": return new CCircle(p);
                case "Polygon": return new CPolygon(p);
                case "PolyLine": return new CPolyLine(p);
                case "Highlight": return new CHighlight(p);
                case "Underline": return new CUnderline(p);
                case "Squiggly": return new CSquiggly(p);
                case "StrikeOut": return new CStrikeOut(p);
                case "Caret": return new CCaret(p);
                case "Ink": return new CInk(p);
                case "Screen": return new CScreen(p);
                case "Redact": return new CMarkupAnnotation(p);
                default: return new CAnnotation(p);
            }
        }

        /// <summary>
        /// Turns the handle into an index with AnnotIndexOf and then calls GetItem, so the result
        /// is typed by subtype rather than being a plain CAnnotation.
        /// </summary>
        public unsafe IAnnotation GetItemByHandle(IntPtr hAnnotation) => GetItem(Engine.AnnotIndexOf(m_pNObj, (SX_PDF_LIB.IAnnotation*)hAnnotation));
        /// <summary>
        /// Reads the type without building a wrapper, which is cheaper than calling GetItem and
        /// testing the returned class.
        /// </summary>
        public unsafe PDF_ANNOTATION_TYPE GetItemType(ulong iIndex) => Engine.AnnotType(Engine.AnnotItem(m_pNObj, iIndex));
        /// <summary>
        /// Looks the annotation up by its native pointer; any annotation wrapper is accepted
        /// because the cast is to the common base CAnnotation.
        /// </summary>
        public unsafe ulong IndexOf(IAnnotation pAction) => Engine.AnnotIndexOf(m_pNObj, ((CAnnotation)pAction).m_pNObj);
        public unsafe void Remove(ulong iIndex) => Engine.AnnotRemove(m_pNObj, iIndex);
    }
    /// <summary>
    /// Base for annotations that carry author, color, opacity, popup and subject entries.
    /// Subclasses add their own subtype keys and use the m_pNObj field inherited from CAnnotation.
    /// </summary>
    class CMarkupAnnotation : CAnnotation, IMarkupAnnotation
    {
        internal unsafe CMarkupAnnotation(SX_PDF_LIB.IAnnotation *pNObj)
            : base(pNObj)
        {
        }

        public unsafe string Author { get => Engine.Get<string>(m_pNObj, "/T"); set => Engine.Set(m_pNObj, "/T", value); }
        public unsafe PDF_Color Color { get => Engine.Get<PDF_Color>(m_pNObj, "/C"); set => Engine.Set(m_pNObj, "/C", value); }
        /// <summary>
        /// Opacity is a whole percentage over /CA, which holds a fraction: /CA 0.35 reads as 35,
        /// and writing 35 stores 0.35. The first read, as a string, only tests whether /CA exists;
        /// when it is absent the getter reports 100. Rounding keeps float noise out, so 0.349999
        /// still reads 35. The setter does not clamp, so 150 is stored as 1.5.
        /// </summary>
        public unsafe ulong Opacity { get => Engine.Get<string>(m_pNObj, "/CA") == null ? 100 : (ulong)Math.Round(Engine.Get<double>(m_pNObj, "/CA") * 100); set => Engine.Set(m_pNObj, "/CA", value / 100.0); }
        /// <summary>
        /// The getter reads straight through the path /Popup/Rect. The setter first gets the popup
        /// object from Engine.Popup and writes /Rect on that object, rather than writing the nested
        /// path on the annotation.
        /// </summary>
        public unsafe PDF_Rect PopupRectArea { get => Engine.Get<PDF_Rect>(m_pNObj, "/Popup/Rect"); set => Engine.Set(Engine.Popup(m_pNObj), "/Rect", value); }
        public unsafe string Subject { get => Engine.Get<string>(m_pNObj, "/Subj"); set => Engine.Set(m_pNObj, "/Subj", value); }
    }
    
    /// <summary>
    /// Text edit field, built by CControlConstructor for PDF_CONTROL_TYPE_EDIT. The boolean
    /// properties each read or write one bit of the field flags through FieldFlag and SetFieldFlag
    /// from CFormControl.
    /// </summary>
    class CTextInfo : CFormControl, ITextInfo
    {
        internal unsafe CTextInfo(SX_PDF_LIB.IFormControl* pNObj)
            : base((SX_PDF_LIB.IAnnotation*)pNObj)
        {
        }

        /// <summary>
        /// The masks are written as shifts: 1 &lt;&lt; 24 is 16777216, 1 &lt;&lt; 20 is 1048576 and
        /// 1 &lt;&lt; 12 is 4096, so each property names a single bit.
        /// </summary>
        public unsafe bool Comb { get => FieldFlag(1 << 24); set => SetFieldFlag(1 << 24, value); }
        public unsafe bool FileSelect { get => FieldFlag(1 << 20); set => SetFieldFlag(1 << 20, value); }
        /// <summary>
        /// MaxLen and Value are read from the parent field object (Field), not from the widget
        /// pointer m_pNObj.
        /// </summary>
        public unsafe ulong MaxLen { get => Engine.Get<ulong>(Field, "/MaxLen"); set => Engine.Set(Field, "/MaxLen", value); }
        public unsafe bool Multiline { get => FieldFlag(1 << 12); set => SetFieldFlag(1 << 12, value); }
        public unsafe bool Password { get => FieldFlag(1 << 13); set => SetFieldFlag(1 << 13, value); }
        public unsafe bool RichText { get => FieldFlag(1 << 25); set => SetFieldFlag(1 << 25, value); }
        /// <summary>
        /// Scroll is stored inverted: a set 1 &lt;&lt; 23 bit means scrolling is off. The getter
        /// negates the bit, and setting Scroll to true clears it.
        /// </summary>
        public unsafe bool Scroll { get => !FieldFlag(1 << 23); set => SetFieldFlag(1 << 23, !value); }
        /// <summary>
        /// Value is read from the field's /V, but it is written through Engine.SetValue on the
        /// widget pointer, the same route CButtonInfo.Checked uses.
        /// </summary>
        public unsafe string Value { get => Engine.Get<string>(Field, "/V"); set => Engine.SetValue(m_pNObj, value); }
    }

    /// <summary>
    /// Signature form field, built by CControlConstructor for PDF_CONTROL_TYPE_SIGNATURE. Its
    /// descriptive entries live in the signature value dictionary /V of the parent field.
    /// </summary>
    class CSignatureInfo : CFormControl, ISignatureInfo
    {
        internal unsafe CSignatureInfo(SX_PDF_LIB.IFormControl* pNObj)
            : base((SX_PDF_LIB.IAnnotation*)pNObj)
        {
        }

        // Stand-in: CertContext is only kept; a signature (/V /Contents) cannot be verified: INVALID in both enums.
        public unsafe IntPtr CertContext { get => Engine.Get<IntPtr>(m_pNObj, "CertContext"); set => Engine.Set(m_pNObj, "CertContext", value); }
        public unsafe PDF_CERT_STATUS CertStatus => (PDF_CERT_STATUS)Status;
        /// <summary>
        /// ContactInfo, Location and Reason each address one key under Field's /V. They are
        /// independent of each other and of SignType.
        /// </summary>
        public unsafe string ContactInfo { get => Engine.Get<string>(Field, "/V/ContactInfo"); set => Engine.Set(Field, "/V/ContactInfo", value); }
        public unsafe string Location { get => Engine.Get<string>(Field, "/V/Location"); set => Engine.Set(Field, "/V/Location", value); }
        /// <summary>
        /// Falls back to the form field's name when the signature value has no /V/Name entry, so
        /// Name is only null when both are missing.
        /// </summary>
        public unsafe string Name => Engine.Get<string>(Field, "/V/Name") ?? FieldName;
        public unsafe string Reason { get => Engine.Get<string>(Field, "/V/Reason"); set => Engine.Set(Field, "/V/Reason", value); }
        public unsafe PDF_SIGN_TYPE SignType { get => Engine.SignType(m_pNObj); set => Engine.SetSignType(m_pNObj, value); }
        /// <summary>
        /// SigningTime has no setter; it only converts the /V/M entry to a DateTime through
        /// Engine.Get.
        /// </summary>
        public unsafe DateTime SigningTime => Engine.Get<DateTime>(Field, "/V/M");
        public unsafe PDF_SIGN_STATUS Status => Engine.Get<string>(Field, "/V/Contents") == null ? PDF_SIGN_STATUS.PDF_SIGN_STATUS_UNSIGNED : PDF_SIGN_STATUS.PDF_SIGN_STATUS_INVALID;
    }

    /// <summary>
    /// Wrapper for every control type that CControlConstructor does not map elsewhere. Its state is
    /// the widget's appearance state and its on-state name.
    /// </summary>
    class CButtonInfo : CFormControl, IButtonInfo
    {
        internal unsafe CButtonInfo(SX_PDF_LIB.IFormControl* pNObj)
            : base((SX_PDF_LIB.IAnnotation*)pNObj)
        {
        }

        /// <summary>
        /// A button counts as checked when its appearance state /AS equals the on-state name from
        /// ExportValue. Setting true writes that name through SetValue, and setting false writes
        /// "Off". If both /AS and ExportValue read as null, the comparison is null == null, so
        /// Checked reads true.
        /// </summary>
        public unsafe bool Checked { get => Engine.Get<string>(m_pNObj, "/AS") == ExportValue; set => Engine.SetValue(m_pNObj, value ? ExportValue : "Off"); }
        public unsafe string ExportValue { get => Engine.OnState(m_pNObj); set => Engine.SetOnState(m_pNObj, value); }
        /// <summary>
        /// InUnison uses the same bit value, 1 &lt;&lt; 25, as RichText on text fields; the meaning
        /// of a flag bit depends on the field's type.
        /// </summary>
        public unsafe bool InUnison { get => FieldFlag(1 << 25); set => SetFieldFlag(1 << 25, value); }
        public unsafe bool NoToggleToOff { get => FieldFlag(1 << 14); set => SetFieldFlag(1 << 14, value); }
        public unsafe string TextLabel { get => Engine.Get<string>(m_pNObj, "/MK/CA"); set => Engine.Set(m_pNObj, "/MK/CA", value); }
    }

    /// <summary>
    /// List box or combo box field, built for the LISTBOX and COMBOBOX control types. Items are
    /// addressed by position in the list that Engine.Choices returns.
    /// </summary>
    class CChoiceInfo : CFormControl, IChoiceInfo
    {
        internal unsafe CChoiceInfo(SX_PDF_LIB.IFormControl* pNObj)
            : base((SX_PDF_LIB.IAnnotation*)pNObj)
        {
        }

        /// <summary>
        /// Adds an item with a display title and an export value, and returns the engine's result.
        /// </summary>
        public unsafe ulong Add(string sTitle, string sExportValue) => Engine.ChoiceAdd(m_pNObj, sTitle, sExportValue);
        public unsafe bool CommitOnSelChange { get => FieldFlag(1 << 26); set => SetFieldFlag(1 << 26, value); }
        public unsafe bool Editable { get => FieldFlag(1 << 18); set => SetFieldFlag(1 << 18, value); }
        /// <summary>
        /// Each entry from Engine.Choices is a pair: element 0 is the export value and element 1
        /// the display title. GetItemExportValue and GetItemTitle read the same entry, and
        /// ItemsCount is the number of pairs.
        /// </summary>
        public unsafe string GetItemExportValue(ulong iItem) => Engine.At(Engine.Choices(m_pNObj), iItem)[0];
        public unsafe bool GetItemSelState(ulong iItem) => Engine.At(Engine.ChoiceSelection(m_pNObj), iItem);
        public unsafe string GetItemTitle(ulong iItem) => Engine.At(Engine.Choices(m_pNObj), iItem)[1];
        public unsafe ulong ItemsCount => (ulong)Engine.Choices(m_pNObj).Count;
        /// <summary>
        /// Move and Remove share Engine.ChoiceMove. Move passes false as the final flag with a
        /// target position; Remove passes true, with 0 as the second position.
        /// </summary>
        public unsafe void Move(ulong iMoveItem, ulong iBeforeItem) => Engine.ChoiceMove(m_pNObj, iMoveItem, iBeforeItem, false);
        public unsafe bool MultiSelect { get => FieldFlag(1 << 21); set => SetFieldFlag(1 << 21, value); }
        public unsafe void Remove(ulong iIndex) => Engine.ChoiceMove(m_pNObj, iIndex, 0, true);
        /// <summary>
        /// SelectedItem is the position of the first true entry in the selection list. With nothing
        /// selected, IndexOf returns -1, and in the default unchecked context the cast turns that
        /// into 18446744073709551615 (ulong.MaxValue). The setter passes true for both trailing
        /// flags.
        /// </summary>
        public unsafe ulong SelectedItem { get => (ulong)Engine.ChoiceSelection(m_pNObj).IndexOf(true); set => Engine.ChoiceSelect(m_pNObj, value, true, true); }
        /// <summary>
        /// The last flag is the negation of MultiSelect, so a single-select list and a multi-select
        /// list reach the engine with different flags for the same call.
        /// </summary>
        public unsafe void SetItemSelState(ulong iItem, bool bSelected) => Engine.ChoiceSelect(m_pNObj, iItem, bSelected, !MultiSelect);
        public unsafe bool Sort { get => FieldFlag(1 << 19); set => SetFieldFlag(1 << 19, value); }
    }

    /// <summary>
    /// Static factory only; the private constructor keeps it from being instantiated.
    /// </summary>
    class CControlConstructor
    {
        private CControlConstructor()
        {
        }

        /// <summary>
        /// Maps the engine's control type to a wrapper: EDIT to CTextInfo, LISTBOX and COMBOBOX to
        /// CChoiceInfo, SIGNATURE to CSignatureInfo. Every other value falls through the switch to
        /// CButtonInfo. The annotation pointer is reinterpreted as a form-control pointer, and each
        /// wrapper's constructor casts it back to an annotation pointer for CFormControl.
        /// </summary>
        internal static unsafe CFormControl Create(SX_PDF_LIB.IAnnotation* pNObj)
        {
            SX_PDF_LIB.IFormControl* pControl = (SX_PDF_LIB.IFormControl*)pNObj;
            switch (Engine.ControlType(pNObj))
            {
                case PDF_CONTROL_TYPE.PDF_CONTROL_TYPE_EDIT:
                    return new CTextInfo(pControl);
                case PDF_CONTROL_TYPE.PDF_CONTROL_TYPE_LISTBOX:
                case PDF_CONTROL_TYPE.PDF_CONTROL_TYPE_COMBOBOX:
                    return new CChoiceInfo(pControl);
                case PDF_CONTROL_TYPE.PDF_CONTROL_TYPE_SIGNATURE:
                    return new CSignatureInfo(pControl);
            }
            return new CButtonInfo(pControl);
        }
    }

    /// <summary>
    /// Form-control collection of one page, backed by the pointer list that Engine.Controls
    /// returns; CPage.Controls builds it from the reinterpreted page pointer.
    /// </summary>
    class CControls : IControls
    {
        private unsafe SX_PDF_LIB.IControls* m_pNObj;

        internal unsafe CControls(SX_PDF_LIB.IControls* pNObj)
        {
            m_pNObj = pNObj;
        }

        /// <summary>
        /// Discards the engine's result and reports Count - 1, the last position. This relies on
        /// the new control being appended at the end of Engine.Controls; had nothing been appended
        /// to an empty list, 0 - 1 would wrap to ulong.MaxValue.
        /// </summary>
        public unsafe ulong Add(string sFieldName, PDF_CONTROL_TYPE eType)
        {
            Engine.AddControl(m_pNObj, sFieldName, eType);
            return Count - 1;
        }

        /// <summary>
        /// Count asks Engine.Controls for a fresh list on every read; nothing is cached between
        /// calls.
        /// </summary>
        public unsafe ulong Count => (ulong)Engine.Controls(m_pNObj).Count;
        /// <summary>
        /// Takes the stored pointer at iIndex and routes it through CControlConstructor, so the
        /// result is typed by control type.
        /// </summary>
        public unsafe IFormControl GetItem(ulong iIndex) => CControlConstructor.Create((SX_PDF_LIB.IAnnotation*)Engine.At(Engine.Controls(m_pNObj), iIndex));
        /// <summary>
        /// Searches the pointer list for the control's own pointer. A control from another page is
        /// not found and gives -1, which becomes ulong.MaxValue after the cast.
        /// </summary>
        public unsafe ulong IndexOf(IFormControl pControl) => (ulong)Engine.Controls(m_pNObj).IndexOf((IntPtr)((CFormControl)pControl).m_pNObj);
        public unsafe void Remove(ulong iIndex) => Engine.RemoveControl(m_pNObj, iIndex);
    }

    /// <summary>
    /// Link annotation; its destination and its quad area are both read from the same annotation
    /// pointer.
    /// </summary>
    class CLink : CAnnotation, ILink
    {
        internal unsafe CLink(SX_PDF_LIB.IAnnotation *pNObj)
            : base(pNObj)
        {
        }

        public unsafe PDF_LinkDesign Design
        {
            // Reads the highlight mode name /H, the border style name /BS/S, the width /BS/W and
            // the color /C into one struct.
            get { return new PDF_LinkDesign { eHighlightMode = Engine.GetName<PDF_HIGHLIGHT_MODE>(m_pNObj, "/H"), eBorderStyle = Engine.GetName<PDF_BORDER_STYLE>(m_pNObj, "/BS/S"), dBorderWidth = Engine.Get<double>(m_pNObj, "/BS/W"), sBorderColor = Engine.Get<PDF_Color>(m_pNObj, "/C") }; }
            // The setter writes all four entries, so a struct with only some fields filled
            // overwrites the other entries with its default values. Read Design, change one field,
            // then assign it back.
            set { Engine.SetName(m_pNObj, "/H", value.eHighlightMode); Engine.SetName(m_pNObj, "/BS/S", value.eBorderStyle); Engine.Set(m_pNObj, "/BS/W", value.dBorderWidth); Engine.Set(m_pNObj, "/C", value.sBorderColor); }
        }

        /// <summary>
        /// The link pointer itself is reinterpreted as the destination, so edits through
        /// Destination change this annotation.
        /// </summary>
        public unsafe ILinkDest Destination => new CLinkDest((SX_PDF_LIB.ILinkDest*)m_pNObj);
        /// <summary>
        /// Wraps the annotation's quad points as a selection, built from Engine.QuadSelection at
        /// the time of the call.
        /// </summary>
        public unsafe ISelection GetNonRectArea() => new CSelection(Engine.QuadSelection(m_pNObj));
    }

    class CComment : CMarkupAnnotation, IComment
    {
        internal unsafe CComment(SX_PDF_LIB.IAnnotation *pNObj)
            : base(pNObj)
        {
        }

        /// <summary>
        /// IconType and Name both map to /Name, one as an enum through GetName and the other as a
        /// raw name string, so writing either replaces what the other returns.
        /// </summary>
        public unsafe PDF_COMMENT_TYPE IconType { get => Engine.GetName<PDF_COMMENT_TYPE>(m_pNObj, "/Name"); set => Engine.SetName(m_pNObj, "/Name", value); }
        public unsafe string Name { get => Engine.Get<string>(m_pNObj, "/Name"); set => Engine.SetPdfName(m_pNObj, "/Name", value); }
    }

    class CStamp : CMarkupAnnotation, IStamp
    {
        internal unsafe CStamp(SX_PDF_LIB.IAnnotation *pNObj)
            : base(pNObj)
        {
        }

        /// <summary>
        /// AppearanceType and Name share /Name in the same way as CComment.
        /// </summary>
        public unsafe PDF_STAMP_TYPE AppearanceType { get => Engine.GetName<PDF_STAMP_TYPE>(m_pNObj, "/Name"); set => Engine.SetName(m_pNObj, "/Name", value); }
        public unsafe string Name { get => Engine.Get<string>(m_pNObj, "/Name"); set => Engine.SetPdfName(m_pNObj, "/Name", value); }
    }

    class CWatermark : CAnnotation, IWatermark
    {
        internal unsafe CWatermark(SX_PDF_LIB.IAnnotation* pNObj)
            : base(pNObj)
        {
        }

        /// <summary>
        /// Align reports whether a /FixedPrint dictionary exists. Setting true writes the name
        /// "FixedPrint" as its /Type, which creates the dictionary; setting false writes null at
        /// /FixedPrint itself.
        /// </summary>
        public unsafe bool Align { get => Engine.Get<string>(m_pNObj, "/FixedPrint") != null; set => Engine.SetPdfName(m_pNObj, value ? "/FixedPrint/Type" : "/FixedPrint", value ? "FixedPrint" : null); }
        /// <summary>
        /// HAlign and VAlign set Align first so that /FixedPrint exists with its /Type before H or
        /// V is written. As a result, assigning an offset also turns alignment on.
        /// </summary>
        public unsafe double HAlign { get { return Engine.Get<double>(m_pNObj, "/FixedPrint/H"); } set { Align = true; Engine.Set(m_pNObj, "/FixedPrint/H", value); } }
        public unsafe double VAlign { get { return Engine.Get<double>(m_pNObj, "/FixedPrint/V"); } set { Align = true; Engine.Set(m_pNObj, "/FixedPrint/V", value); } }
    }

    class CAttachment : CMarkupAnnotation, IAttachment
    {
        internal unsafe CAttachment(SX_PDF_LIB.IAnnotation *pNObj)
            : base(pNObj)
        {
        }

        /// <summary>
        /// FilePath is the name in the file specification /FS/F; the embedded bytes sit under
        /// /FS/EF/F, so changing the name does not touch the data.
        /// </summary>
        public unsafe string FilePath { get => Engine.Get<string>(m_pNObj, "/FS/F"); set => Engine.Set(m_pNObj, "/FS/F", value); }
        /// <summary>
        /// Both data methods wrap the caller's stream with CIStreamWrapper.Create and let the
        /// engine read or write the embedded stream at /FS/EF/F.
        /// </summary>
        public unsafe void GetData(Stream pData) => Engine.GetData(m_pNObj, "/FS/EF/F", CIStreamWrapper.Create(pData));
        public unsafe PDF_ATTACHMENT_TYPE IconType { get => Engine.GetName<PDF_ATTACHMENT_TYPE>(m_pNObj, "/Name"); set => Engine.SetName(m_pNObj, "/Name", value); }
        public unsafe string Name { get => Engine.Get<string>(m_pNObj, "/Name"); set => Engine.SetPdfName(m_pNObj, "/Name", value); }
        public unsafe void SetData(Stream pData) => Engine.SetData(m_pNObj, "/FS/EF/F", CIStreamWrapper.Create(pData));
    }

    class CSound : CMarkupAnnotation, ISound
    {
        internal unsafe CSound(SX_PDF_LIB.IAnnotation *pNObj)
            : base(pNObj)
        {
        }

        /// <summary>
        /// FilePath is stored under /Sound/SXFile and Rate under /Sound/R, both inside the sound
        /// object that SetData replaces.
        /// </summary>
        public unsafe string FilePath { get => Engine.Get<string>(m_pNObj, "/Sound/SXFile"); set => Engine.Set(m_pNObj, "/Sound/SXFile", value); }
        public unsafe void GetData(Stream pData) => Engine.GetData(m_pNObj, "/Sound", CIStreamWrapper.Create(pData));
        public unsafe PDF_SOUND_TYPE IconType { get => Engine.GetName<PDF_SOUND_TYPE>(m_pNObj, "/Name"); set => Engine.SetName(m_pNObj, "/Name", value); }
        public unsafe string Name { get => Engine.Get<string>(m_pNObj, "/Name"); set => Engine.SetPdfName(m_pNObj, "/Name", value); }
        public unsafe double Rate { get => Engine.Get<double>(m_pNObj, "/Sound/R"); set => Engine.Set(m_pNObj, "/Sound/R", value); }

        /// <summary>
        /// Saves Rate and FilePath, replaces the /Sound data, then writes both back. Both entries
        /// live inside /Sound, which SetData rewrites, and they would otherwise be lost. The order
        /// matters: reading them after SetData would return the new object's values.
        /// </summary>
        public unsafe void SetData(Stream pData)
        {
            double dRate = Rate;
            string sPath = FilePath;
            Engine.SetData(m_pNObj, "/Sound", CIStreamWrapper.Create(pData));
            Rate = dRate;
            FilePath = sPath;
        }
    }

    class CMovie : CAnnotation, IMovie
    {
        internal unsafe CMovie(SX_PDF_LIB.IAnnotation *pNObj)
            : base(pNObj)
        {
        }

        /// <summary>
        /// The file name and the embedded data are both nested under the /Movie/F file
        /// specification: the name at /F, the bytes at /EF/F.
        /// </summary>
        public unsafe string FilePath { get => Engine.Get<string>(m_pNObj, "/Movie/F/F"); set => Engine.Set(m_pNObj, "/Movie/F/F", value); }
        public unsafe void GetData(Stream pData) => Engine.GetData(m_pNObj, "/Movie/F/EF/F", CIStreamWrapper.Create(pData));
        public unsafe void SetData(Stream pData) => Engine.SetData(m_pNObj, "/Movie/F/EF/F", CIStreamWrapper.Create(pData));
    }

    /// <summary>
    /// Shared base for highlight, underline, squiggly and strike-out annotations, which differ only
    /// in their interface type. Their marked area is a set of quads.
    /// </summary>
    class CTextMarkupAnnotation : CMarkupAnnotation, ITextMarkupAnnotation
    {
        internal unsafe CTextMarkupAnnotation(SX_PDF_LIB.IAnnotation *pNObj)
            : base(pNObj)
        {
        }

        public unsafe ISelection GetMarkupArea() => new CSelection(Engine.QuadSelection(m_pNObj));
        /// <summary>
        /// Refresh asks the engine to rebuild the markup; bClearOnly is passed through unchanged.
        /// </summary>
        public unsafe void Refresh(bool bClearOnly) => Engine.RefreshMarkup(m_pNObj, bClearOnly);
    }

    /// <summary>
    /// Typed view of a page's file-attachment annotations. Like the other typed collections below,
    /// it holds the page pointer reinterpreted as its own type, and the pointer type passed to
    /// Engine is the only thing that differs between them.
    /// </summary>
    class CAttachments : IAttachments
    {
        private unsafe SX_PDF_LIB.IAttachments* m_pNObj;

        internal unsafe CAttachments(SX_PDF_LIB.IAttachments* pNObj)
        {
            m_pNObj = pNObj;
        }

        /// <summary>
        /// Add takes no annotation type; the type comes from the collection's pointer type in the
        /// call to Engine.AnnotAdd.
        /// </summary>
        public unsafe ulong Add() => Engine.AnnotAdd(m_pNObj);
        public unsafe ulong Count => Engine.AnnotCount(m_pNObj);
        /// <summary>
        /// Always wraps the item as CAttachment, without reading /Subtype as CAnnotations.GetItem
        /// does.
        /// </summary>
        public unsafe IAttachment GetItem(ulong iIndex) => new CAttachment(Engine.AnnotItem(m_pNObj, iIndex));
        /// <summary>
        /// Casts to CAnnotation, so any annotation wrapper compiles here; the engine decides
        /// whether its pointer belongs to this collection.
        /// </summary>
        public unsafe ulong IndexOf(IAttachment pAttachment) => Engine.AnnotIndexOf(m_pNObj, ((CAnnotation)pAttachment).m_pNObj);
        public unsafe void Remove(ulong iIndex) => Engine.AnnotRemove(m_pNObj, iIndex);
    }

    /// <summary>
    /// Typed collection of watermark annotations, using the same pattern as CAttachments.
    /// </summary>
    class CWatermarks : IWatermarks
    {
        private unsafe SX_PDF_LIB.IWatermarks* m_pNObj;

        internal unsafe CWatermarks(SX_PDF_LIB.IWatermarks* pNObj)
        {
            m_pNObj = pNObj;
        }

        public unsafe ulong Add() => Engine.AnnotAdd(m_pNObj);
        public unsafe ulong Count => Engine.AnnotCount(m_pNObj);
        public unsafe IWatermark GetItem(ulong iIndex) => new CWatermark(Engine.AnnotItem(m_pNObj, iIndex));
        public unsafe ulong IndexOf(IWatermark pWatermark) => Engine.AnnotIndexOf(m_pNObj, ((CAnnotation)pWatermark).m_pNObj);
        public unsafe void Remove(ulong iIndex) => Engine.AnnotRemove(m_pNObj, iIndex);
    }

    /// <summary>
    /// Typed collection of sound annotations; GetItem always returns CSound.
    /// </summary>
    class CSounds : ISounds
    {
        private unsafe SX_PDF_LIB.ISounds* m_pNObj;

        internal unsafe CSounds(SX_PDF_LIB.ISounds* pNObj)
        {
            m_pNObj = pNObj;
        }

        public unsafe ulong Add() => Engine.AnnotAdd(m_pNObj);
        public unsafe ulong Count => Engine.AnnotCount(m_pNObj);
        public unsafe ISound GetItem(ulong iIndex) => new CSound(Engine.AnnotItem(m_pNObj, iIndex));
        public unsafe ulong IndexOf(ISound pSound) => Engine.AnnotIndexOf(m_pNObj, ((CAnnotation)pSound).m_pNObj);
        public unsafe void Remove(ulong iIndex) => Engine.AnnotRemove(m_pNObj, iIndex);
    }

    /// <summary>
    /// Typed collection of stamp annotations; GetItem always returns CStamp.
    /// </summary>
    class CStamps : IStamps
    {
        private unsafe SX_PDF_LIB.IStamps* m_pNObj;

        internal unsafe CStamps(SX_PDF_LIB.IStamps* pNObj)
        {
            m_pNObj = pNObj;
        }

        public unsafe ulong Add() => Engine.AnnotAdd(m_pNObj);
        public unsafe ulong Count => Engine.AnnotCount(m_pNObj);
        public unsafe IStamp GetItem(ulong iIndex) => new CStamp(Engine.AnnotItem(m_pNObj, iIndex));
        public unsafe ulong IndexOf(IStamp pStamp) => Engine.AnnotIndexOf(m_pNObj, ((CAnnotation)pStamp).m_pNObj);
        public unsafe void Remove(ulong iIndex) => Engine.AnnotRemove(m_pNObj, iIndex);
    }

    /// <summary>
    /// Typed collection of movie annotations; GetItem always returns CMovie.
    /// </summary>
    class CMovies : IMovies
    {
        private unsafe SX_PDF_LIB.IMovies* m_pNObj;

        internal unsafe CMovies(SX_PDF_LIB.IMovies* pNObj)
        {
            m_pNObj = pNObj;
        }

        public unsafe ulong Add() => Engine.AnnotAdd(m_pNObj);
        public unsafe ulong Count => Engine.AnnotCount(m_pNObj);
        public unsafe IMovie GetItem(ulong iIndex) => new CMovie(Engine.AnnotItem(m_pNObj, iIndex));
        public unsafe ulong IndexOf(IMovie pMovie) => Engine.AnnotIndexOf(m_pNObj, ((CAnnotation)pMovie).m_pNObj);
        public unsafe void Remove(ulong iIndex) => Engine.AnnotRemove(m_pNObj, iIndex);
    }

    /// <summary>
    /// Typed collection of text comment annotations; GetItem always returns CComment.
    /// </summary>
    class CComments : IComments
    {
        private unsafe SX_PDF_LIB.IComments* m_pNObj;

        internal unsafe CComments(SX_PDF_LIB.IComments* pNObj)
        {
            m_pNObj = pNObj;
        }

        public unsafe ulong Add() => Engine.AnnotAdd(m_pNObj);
        public unsafe ulong Count => Engine.AnnotCount(m_pNObj);
        public unsafe IComment GetItem(ulong iIndex) => new CComment(Engine.AnnotItem(m_pNObj, iIndex));
        public unsafe ulong IndexOf(IComment pComment) => Engine.AnnotIndexOf(m_pNObj, ((CAnnotation)pComment).m_pNObj);
        public unsafe void Remove(ulong iIndex) => Engine.AnnotRemove(m_pNObj, iIndex);
    }

    /// <summary>
    /// Typed collection of link annotations; GetItem always returns CLink.
    /// </summary>
    class CLinks : ILinks
    {
        private unsafe SX_PDF_LIB.ILinks* m_pNObj;

        internal unsafe CLinks(SX_PDF_LIB.ILinks* pNObj)
        {
            m_pNObj = pNObj;
        }

        public unsafe ulong Add() => Engine.AnnotAdd(m_pNObj);
        public unsafe ulong Count => Engine.AnnotCount(m_pNObj);
        public unsafe ILink GetItem(ulong iIndex) => new CLink(Engine.AnnotItem(m_pNObj, iIndex));
        public unsafe ulong IndexOf(ILink pLink) => Engine.AnnotIndexOf(m_pNObj, ((CAnnotation)pLink).m_pNObj);
        public unsafe void Remove(ulong iIndex) => Engine.AnnotRemove(m_pNObj, iIndex);
    }

    /// <summary>
    /// Adds no members; it exists so GetItem can return a value typed as IHighlight.
    /// </summary>
    class CHighlight : CTextMarkupAnnotation, IHighlight
    {
        internal unsafe CHighlight(SX_PDF_LIB.IAnnotation *pNObj)
            : base(pNObj)
        {
        }
    }

    /// <summary>
    /// Typed collection of highlight annotations; GetItem always returns CHighlight.
    /// </summary>
    class CHighlights : IHighlights
    {
        private unsafe SX_PDF_LIB.IHighlights* m_pNObj;

        internal unsafe CHighlights(SX_PDF_LIB.IHighlights* pNObj)
        {
            m_pNObj = pNObj;
        }

        public unsafe ulong Add() => Engine.AnnotAdd(m_pNObj);
        public unsafe ulong Count => Engine.AnnotCount(m_pNObj);
        public unsafe IHighlight GetItem(ulong iIndex) => new CHighlight(Engine.AnnotItem(m_pNObj, iIndex));
        public unsafe ulong IndexOf(IHighlight pHighlight) => Engine.AnnotIndexOf(m_pNObj, ((CAnnotation)pHighlight).m_pNObj);
        public unsafe void Remove(ulong iIndex) => Engine.AnnotRemove(m_pNObj, iIndex);
    }

    class CUnderline : CTextMarkupAnnotation, IUnderline
    {
        internal unsafe CUnderline(SX_PDF_LIB.IAnnotation *pNObj)
            : base(pNObj)
        {
        }
    }

    /// <summary>
    /// Typed collection of underline annotations; GetItem always returns CUnderline.
    /// </summary>
    class CUnderlines : IUnderlines
    {
        private unsafe SX_PDF_LIB.IUnderlines* m_pNObj;

        internal unsafe CUnderlines(SX_PDF_LIB.IUnderlines* pNObj)
        {
            m_pNObj = pNObj;
        }

        public unsafe ulong Add() => Engine.AnnotAdd(m_pNObj);
        public unsafe ulong Count => Engine.AnnotCount(m_pNObj);
        public unsafe IUnderline GetItem(ulong iIndex) => new CUnderline(Engine.AnnotItem(m_pNObj, iIndex));
        public unsafe ulong IndexOf(IUnderline pUnderline) => Engine.AnnotIndexOf(m_pNObj, ((CAnnotation)pUnderline).m_pNObj);
        public unsafe void Remove(ulong iIndex) => Engine.AnnotRemove(m_pNObj, iIndex);
    }

    class CSquiggly : CTextMarkupAnnotation, ISquiggly
    {
        internal unsafe CSquiggly(SX_PDF_LIB.IAnnotation *pNObj)
            : base(pNObj)
        {
        }
    }

    /// <summary>
    /// Typed collection of squiggly annotations; GetItem always returns CSquiggly.
    /// </summary>
    class CSquigglies : ISquigglies
    {
        private unsafe SX_PDF_LIB.ISquigglies* m_pNObj;

        internal unsafe CSquigglies(SX_PDF_LIB.ISquigglies* pNObj)
        {
            m_pNObj = pNObj;
        }

        public unsafe ulong Add() => Engine.AnnotAdd(m_pNObj);
        public unsafe ulong Count => Engine.AnnotCount(m_pNObj);
        public unsafe ISquiggly GetItem(ulong iIndex) => new CSquiggly(Engine.AnnotItem(m_pNObj, iIndex));
        public unsafe ulong IndexOf(ISquiggly pSquiggly) => Engine.AnnotIndexOf(m_pNObj, ((CAnnotation)pSquiggly).m_pNObj);
        public unsafe void Remove(ulong iIndex) => Engine.AnnotRemove(m_pNObj, iIndex);
    }

    class CStrikeOut : CTextMarkupAnnotation, IStrikeOut
    {
        internal unsafe CStrikeOut(SX_PDF_LIB.IAnnotation *pNObj)
            : base(pNObj)
        {
        }
    }

    /// <summary>
    /// Typed collection of strike-out annotations; GetItem always returns CStrikeOut.
    /// </summary>
    class CStrikeOuts : IStrikeOuts
    {
        private unsafe SX_PDF_LIB.IStrikeOuts* m_pNObj;

        internal unsafe CStrikeOuts(SX_PDF_LIB.IStrikeOuts* pNObj)
        {
            m_pNObj = pNObj;
        }

        public unsafe ulong Add() => Engine.AnnotAdd(m_pNObj);
        public unsafe ulong Count => Engine.AnnotCount(m_pNObj);
        public unsafe IStrikeOut GetItem(ulong iIndex) => new CStrikeOut(Engine.AnnotItem(m_pNObj, iIndex));
        public unsafe ulong IndexOf(IStrikeOut pStrikeOut) => Engine.AnnotIndexOf(m_pNObj, ((CAnnotation)pStrikeOut).m_pNObj);
        public unsafe void Remove(ulong iIndex) => Engine.AnnotRemove(m_pNObj, iIndex);
    }

    /// <summary>
    /// Caret annotation holding a symbol name /Sy and the margins in /RD.
    /// </summary>
    class CCaret : CMarkupAnnotation, ICaret
    {
        internal unsafe CCaret(SX_PDF_LIB.IAnnotation *pNObj)
            : base(pNObj)
        {
        }

        public unsafe PDF_CARET_SYMBOL CaretSymbol { get => Engine.GetName<PDF_CARET_SYMBOL>(m_pNObj, "/Sy"); set => Engine.SetName(m_pNObj, "/Sy", value); }
        /// <summary>
        /// Both the value read from /RD and the value being written pass through Engine.Margins, so
        /// the PDF_Rect callers see is converted in each direction rather than stored as it is.
        /// </summary>
        public unsafe PDF_Rect Margins { get => Engine.Margins(Engine.Get<PDF_Rect>(m_pNObj, "/RD")); set => Engine.Set(m_pNObj, "/RD", Engine.Margins(value)); }
        /// <summary>
        /// Places the caret at a text position on the page, given as a ulong index.
        /// </summary>
        public unsafe void SetTextPos(ulong uPos) => Engine.CaretTextPos(m_pNObj, uPos);
    }

    class CCarets : ICarets
    {
        private unsafe SX_PDF_LIB.ICarets* m_pNObj;

        internal unsafe CCarets(SX_PDF_LIB.ICarets* pNObj)
        {
            m_pNObj = pNObj;
        }

        public unsafe ulong Add() => Engine.AnnotAdd(m_pNObj);
        public unsafe ulong Count => Engine.AnnotCount(m_pNObj);
        public unsafe ICaret GetItem(ulong iIndex) => new CCaret(Engine.AnnotItem(m_pNObj, iIndex));
        public unsafe ulong IndexOf(ICaret pCaret) => Engine.AnnotIndexOf(m_pNObj, ((CAnnotation)pCaret).m_pNObj);
        public unsafe void Remove(ulong iIndex) => Engine.AnnotRemove(m_pNObj, iIndex);
    }

    /// <summary>
    /// Line annotation. /L holds the two end points and /LE the two ending styles, with index 0 for
    /// the start and 1 for the end. The stroke index -1 addresses a flat point array, in contrast
    /// to CInk, which passes a real stroke index.
    /// </summary>
    class CLine : CMarkupAnnotation, ILine
    {
        internal unsafe CLine(SX_PDF_LIB.IAnnotation* pNObj)
            : base(pNObj)
        {
        }

        public unsafe PDF_LINE_ENDING_STYLE EndLineEndingStyle { get => Engine.GetName<PDF_LINE_ENDING_STYLE>(m_pNObj, "/LE", 1); set => Engine.SetName(m_pNObj, "/LE", value, 1); }
        /// <summary>
        /// The final false overwrites the point at that index; the vertex methods below pass true
        /// to insert a new point instead.
        /// </summary>
        public unsafe PDF_Pos EndPoint { get => Engine.GetPoint(m_pNObj, "/L", -1, 1); set => Engine.SetPoint(m_pNObj, "/L", -1, 1, value, false); }
        /// <summary>
        /// HasInterior only tests whether /IC exists; assigning InteriorColor creates the entry and
        /// makes it true.
        /// </summary>
        public unsafe bool HasInterior => Engine.Get<string>(m_pNObj, "/IC") != null;
        public unsafe PDF_Color InteriorColor { get => Engine.Get<PDF_Color>(m_pNObj, "/IC"); set => Engine.Set(m_pNObj, "/IC", value); }
        public unsafe PDF_LINE_ENDING_STYLE StartLineEndingStyle { get => Engine.GetName<PDF_LINE_ENDING_STYLE>(m_pNObj, "/LE", 0); set => Engine.SetName(m_pNObj, "/LE", value, 0); }
        public unsafe PDF_Pos StartPoint { get => Engine.GetPoint(m_pNObj, "/L", -1, 0); set => Engine.SetPoint(m_pNObj, "/L", -1, 0, value, false); }
        public unsafe double Width { get => Engine.Get<double>(m_pNObj, "/BS/W"); set => Engine.Set(m_pNObj, "/BS/W", value); }
    }

    /// <summary>
    /// Typed collection of line annotations; GetItem always returns CLine.
    /// </summary>
    class CLines : ILines
    {
        unsafe private SX_PDF_LIB.ILines* m_pNObj;

        unsafe internal CLines(SX_PDF_LIB.ILines* pNObj)
        {
            m_pNObj = pNObj;
        }

        public unsafe ulong Add() => Engine.AnnotAdd(m_pNObj);
        public unsafe ulong Count => Engine.AnnotCount(m_pNObj);
        public unsafe ILine GetItem(ulong iIndex) => new CLine(Engine.AnnotItem(m_pNObj, iIndex));
        public unsafe ulong IndexOf(ILine pLine) => Engine.AnnotIndexOf(m_pNObj, ((CAnnotation)pLine).m_pNObj);
        public unsafe void Remove(ulong iIndex) => Engine.AnnotRemove(m_pNObj, iIndex);
    }

    /// <summary>
    /// Rectangle annotation. Its border effect, border width, interior color and /RD margins use
    /// the same keys as CCircle and CPolygon.
    /// </summary>
    class CSquare : CMarkupAnnotation, ISquare
    {
        internal unsafe CSquare(SX_PDF_LIB.IAnnotation* pNObj)
            : base(pNObj)
        {
        }

        public unsafe double BorderEffectIntensity { get => Engine.Get<double>(m_pNObj, "/BE/I"); set => Engine.Set(m_pNObj, "/BE/I", value); }
        public unsafe PDF_BORDER_EFFECT_STYLE BorderEffectStyle { get => Engine.GetName<PDF_BORDER_EFFECT_STYLE>(m_pNObj, "/BE/S"); set => Engine.SetName(m_pNObj, "/BE/S", value); }
        public unsafe double BorderWidth { get => Engine.Get<double>(m_pNObj, "/BS/W"); set => Engine.Set(m_pNObj, "/BS/W", value); }
        public unsafe bool HasInterior => Engine.Get<string>(m_pNObj, "/IC") != null;
        public unsafe PDF_Color InteriorColor { get => Engine.Get<PDF_Color>(m_pNObj, "/IC"); set => Engine.Set(m_pNObj, "/IC", value); }
        public unsafe PDF_Rect Margins { get => Engine.Margins(Engine.Get<PDF_Rect>(m_pNObj, "/RD")); set => Engine.Set(m_pNObj, "/RD", Engine.Margins(value)); }
    }

    /// <summary>
    /// Typed collection of square annotations; GetItem always returns CSquare.
    /// </summary>
    class CSquares : ISquares
    {
        unsafe private SX_PDF_LIB.ISquares* m_pNObj;

        unsafe internal CSquares(SX_PDF_LIB.ISquares* pNObj)
        {
            m_pNObj = pNObj;
        }

        public unsafe ulong Add() => Engine.AnnotAdd(m_pNObj);
        public unsafe ulong Count => Engine.AnnotCount(m_pNObj);
        public unsafe ISquare GetItem(ulong iIndex) => new CSquare(Engine.AnnotItem(m_pNObj, iIndex));
        public unsafe ulong IndexOf(ISquare pSquare) => Engine.AnnotIndexOf(m_pNObj, ((CAnnotation)pSquare).m_pNObj);
        public unsafe void Remove(ulong iIndex) => Engine.AnnotRemove(m_pNObj, iIndex);
    }

    /// <summary>
    /// Ellipse annotation, with members key for key the same as CSquare.
    /// </summary>
    class CCircle : CMarkupAnnotation, ICircle
    {
        internal unsafe CCircle(SX_PDF_LIB.IAnnotation* pNObj)
            : base(pNObj)
        {
        }

        public unsafe double BorderEffectIntensity { get => Engine.Get<double>(m_pNObj, "/BE/I"); set => Engine.Set(m_pNObj, "/BE/I", value); }
        public unsafe PDF_BORDER_EFFECT_STYLE BorderEffectStyle { get => Engine.GetName<PDF_BORDER_EFFECT_STYLE>(m_pNObj, "/BE/S"); set => Engine.SetName(m_pNObj, "/BE/S", value); }
        public unsafe double BorderWidth { get => Engine.Get<double>(m_pNObj, "/BS/W"); set => Engine.Set(m_pNObj, "/BS/W", value); }
        public unsafe bool HasInterior => Engine.Get<string>(m_pNObj, "/IC") != null;
        public unsafe PDF_Color InteriorColor { get => Engine.Get<PDF_Color>(m_pNObj, "/IC"); set => Engine.Set(m_pNObj, "/IC", value); }
        public unsafe PDF_Rect Margins { get => Engine.Margins(Engine.Get<PDF_Rect>(m_pNObj, "/RD")); set => Engine.Set(m_pNObj, "/RD", Engine.Margins(value)); }
    }

    /// <summary>
    /// Typed collection of circle annotations; GetItem always returns CCircle.
    /// </summary>
    class CCircles : ICircles
    {
        private unsafe SX_PDF_LIB.ICircles* m_pNObj;

        internal unsafe CCircles(SX_PDF_LIB.ICircles* pNObj)
        {
            m_pNObj = pNObj;
        }

        public unsafe ulong Add() => Engine.AnnotAdd(m_pNObj);
        public unsafe ulong Count => Engine.AnnotCount(m_pNObj);
        public unsafe ICircle GetItem(ulong iIndex) => new CCircle(Engine.AnnotItem(m_pNObj, iIndex));
        public unsafe ulong IndexOf(ICircle pCircle) => Engine.AnnotIndexOf(m_pNObj, ((CAnnotation)pCircle).m_pNObj);
        public unsafe void Remove(ulong iIndex) => Engine.AnnotRemove(m_pNObj, iIndex);
    }

    /// <summary>
    /// Polygon annotation whose corners are the flat /Vertices point list (stroke index -1).
    /// </summary>
    class CPolygon : CMarkupAnnotation, IPolygon
    {
        internal unsafe CPolygon(SX_PDF_LIB.IAnnotation *pNObj)
            : base(pNObj)
        {
        }

        public unsafe double BorderEffectIntensity { get => Engine.Get<double>(m_pNObj, "/BE/I"); set => Engine.Set(m_pNObj, "/BE/I", value); }
        public unsafe PDF_BORDER_EFFECT_STYLE BorderEffectStyle { get => Engine.GetName<PDF_BORDER_EFFECT_STYLE>(m_pNObj, "/BE/S"); set => Engine.SetName(m_pNObj, "/BE/S", value); }
        public unsafe double BorderWidth { get => Engine.Get<double>(m_pNObj, "/BS/W"); set => Engine.Set(m_pNObj, "/BS/W", value); }
        public unsafe PDF_Pos GetVertex(ulong uIndex) => Engine.GetPoint(m_pNObj, "/Vertices", -1, uIndex);
        public unsafe bool HasInterior => Engine.Get<string>(m_pNObj, "/IC") != null;
        /// <summary>
        /// InsertVertex passes true, which inserts before uIndex; SetVertex passes false, which
        /// overwrites. Both go through Engine.SetPoint with the same other arguments.
        /// </summary>
        public unsafe void InsertVertex(ulong uIndex, PDF_Pos vertex) => Engine.SetPoint(m_pNObj, "/Vertices", -1, uIndex, vertex, true);
        public unsafe PDF_Color InteriorColor { get => Engine.Get<PDF_Color>(m_pNObj, "/IC"); set => Engine.Set(m_pNObj, "/IC", value); }
        public unsafe void RemoveVertex(ulong uIndex) => Engine.RemovePoint(m_pNObj, "/Vertices", -1, uIndex);
        public unsafe void SetVertex(ulong uIndex, PDF_Pos vertex) => Engine.SetPoint(m_pNObj, "/Vertices", -1, uIndex, vertex, false);
        /// <summary>
        /// VertexCount is the number of points in /Vertices, not the number of numbers in the
        /// array.
        /// </summary>
        public unsafe ulong VertexCount => Engine.PointCount(m_pNObj, "/Vertices", -1);
    }

    /// <summary>
    /// Typed collection of polygon annotations; GetItem always returns CPolygon.
    /// </summary>
    class CPolygons : IPolygons
    {
        private unsafe SX_PDF_LIB.IPolygons* m_pNObj;

        internal unsafe CPolygons(SX_PDF_LIB.IPolygons* pNObj)
        {
            m_pNObj = pNObj;
        }

        public unsafe ulong Add() => Engine.AnnotAdd(m_pNObj);
        public unsafe ulong Count => Engine.AnnotCount(m_pNObj);
        public unsafe IPolygon GetItem(ulong iIndex) => new CPolygon(Engine.AnnotItem(m_pNObj, iIndex));
        public unsafe ulong IndexOf(IPolygon pPolygon) => Engine.AnnotIndexOf(m_pNObj, ((CAnnotation)pPolygon).m_pNObj);
        public unsafe void Remove(ulong iIndex) => Engine.AnnotRemove(m_pNObj, iIndex);
    }

    /// <summary>
    /// Open polyline annotation. It combines the flat /Vertices list of CPolygon with the start and
    /// end ending styles of CLine.
    /// </summary>
    class CPolyLine : CMarkupAnnotation, IPolyLine
    {
        internal unsafe CPolyLine(SX_PDF_LIB.IAnnotation *pNObj)
            : base(pNObj)
        {
        }

        public unsafe double BorderWidth { get => Engine.Get<double>(m_pNObj, "/BS/W"); set => Engine.Set(m_pNObj, "/BS/W", value); }
        public unsafe PDF_LINE_ENDING_STYLE EndLineEndingStyle { get => Engine.GetName<PDF_LINE_ENDING_STYLE>(m_pNObj, "/LE", 1); set => Engine.SetName(m_pNObj, "/LE", value, 1); }
        public unsafe PDF_Pos GetVertex(ulong uIndex) => Engine.GetPoint(m_pNObj, "/Vertices", -1, uIndex);
        public unsafe bool HasInterior => Engine.Get<string>(m_pNObj, "/IC") != null;
        /// <summary>
        /// The vertex is taken by ref but only read; nothing is written back to the caller's
        /// variable.
        /// </summary>
        public unsafe void InsertVertex(ulong uIndex, ref PDF_Pos vertex) => Engine.SetPoint(m_pNObj, "/Vertices", -1, uIndex, vertex, true);
        public unsafe PDF_Color InteriorColor { get => Engine.Get<PDF_Color>(m_pNObj, "/IC"); set => Engine.Set(m_pNObj, "/IC", value); }
        public unsafe void RemoveVertex(ulong uIndex) => Engine.RemovePoint(m_pNObj, "/Vertices", -1, uIndex);
        public unsafe void SetVertex(ulong uIndex, ref PDF_Pos vertex) => Engine.SetPoint(m_pNObj, "/Vertices", -1, uIndex, vertex, false);
        public unsafe PDF_LINE_ENDING_STYLE StartLineEndingStyle { get => Engine.GetName<PDF_LINE_ENDING_STYLE>(m_pNObj, "/LE", 0); set => Engine.SetName(m_pNObj, "/LE", value, 0); }
        public unsafe ulong VertexCount => Engine.PointCount(m_pNObj, "/Vertices", -1);
    }

    /// <summary>
    /// Typed collection of polyline annotations; GetItem always returns CPolyLine.
    /// </summary>
    class CPolyLines : IPolyLines
    {
        private unsafe SX_PDF_LIB.IPolyLines* m_pNObj;

        internal unsafe CPolyLines(SX_PDF_LIB.IPolyLines* pNObj)
        {
            m_pNObj = pNObj;
        }

        public unsafe ulong Add() => Engine.AnnotAdd(m_pNObj);
        public unsafe ulong Count => Engine.AnnotCount(m_pNObj);
        public unsafe IPolyLine GetItem(ulong iIndex) => new CPolyLine(Engine.AnnotItem(m_pNObj, iIndex));
        public unsafe ulong IndexOf(IPolyLine pPolyLine) => Engine.AnnotIndexOf(m_pNObj, ((CAnnotation)pPolyLine).m_pNObj);
        public unsafe void Remove(ulong iIndex) => Engine.AnnotRemove(m_pNObj, iIndex);
    }

    /// <summary>
    /// Free-text annotation. Its callout line /CL holds two points (start, end) or three (start,
    /// knee, end), and its font is kept both as a LOGFONT and as a /DA default appearance string.
    /// </summary>
    class CFreeText : CMarkupAnnotation, IFreeText
    {
        internal unsafe CFreeText(SX_PDF_LIB.IAnnotation *pNObj)
            : base(pNObj)
        {
        }

        public unsafe double BorderEffectIntensity { get => Engine.Get<double>(m_pNObj, "/BE/I"); set => Engine.Set(m_pNObj, "/BE/I", value); }
        public unsafe PDF_BORDER_EFFECT_STYLE BorderEffectStyle { get => Engine.GetName<PDF_BORDER_EFFECT_STYLE>(m_pNObj, "/BE/S"); set => Engine.SetName(m_pNObj, "/BE/S", value); }
        public unsafe double BorderWidth { get => Engine.Get<double>(m_pNObj, "/BS/W"); set => Engine.Set(m_pNObj, "/BS/W", value); }

        public unsafe PDF_Pos CalloutEndPoint
        {
            // The end point is the last point of /CL. With fewer than two points there is no
            // callout, and a default PDF_Pos is returned.
            get { ulong n = Engine.PointCount(m_pNObj, "/CL", -1); return n > 1 ? Engine.GetPoint(m_pNObj, "/CL", -1, n - 1) : new PDF_Pos(); }
            // Writes at index max(count, 2) - 1. With 0 or 2 points that is index 1; with 3 points
            // it is index 2. The knee is therefore kept when a three-point callout gets a new end.
            set { Engine.SetPoint(m_pNObj, "/CL", -1, Math.Max(Engine.PointCount(m_pNObj, "/CL", -1), 2) - 1, value, false); }
        }

        /// <summary>
        /// The knee exists only when /CL has three points. The setter first copies the current end
        /// point to index 2 and then writes the knee at index 1. Example: [s, e] becomes [s, e, e],
        /// then [s, k, e]. Reversing the two calls would lose the end point.
        /// </summary>
        public unsafe PDF_Pos CalloutKneePoint { get => Engine.PointCount(m_pNObj, "/CL", -1) > 2 ? Engine.GetPoint(m_pNObj, "/CL", -1, 1) : new PDF_Pos(); set { Engine.SetPoint(m_pNObj, "/CL", -1, 2, CalloutEndPoint, false); Engine.SetPoint(m_pNObj, "/CL", -1, 1, value, false); } }
        public unsafe PDF_Pos CalloutStartPoint { get => Engine.Get<PDF_Pos>(m_pNObj, "/CL"); set => Engine.SetPoint(m_pNObj, "/CL", -1, 0, value, false); }
        /// <summary>
        /// The setter stores the whole LOGFONT under /SXFont and builds /DA from it: the face name
        /// without spaces, then the absolute height. Example: "Times New Roman" with lfHeight -12
        /// gives "/TimesNewRoman 12 Tf 0 g". A null face name leaves just "/" before the size.
        /// </summary>
        public unsafe GdiInterop.LOGFONT Font { get => Engine.Get<GdiInterop.LOGFONT>(m_pNObj, "/SXFont"); set { Engine.Set(m_pNObj, "/SXFont", value); Engine.SetBytes(m_pNObj, "/DA", "/" + value.lfFaceName?.Replace(" ", "") + " " + Math.Abs(value.lfHeight) + " Tf 0 g"); } }
        public unsafe bool HasInterior => Engine.Get<string>(m_pNObj, "/IC") != null;
        public unsafe PDF_Color InteriorColor { get => Engine.Get<PDF_Color>(m_pNObj, "/IC"); set => Engine.Set(m_pNObj, "/IC", value); }
        /// <summary>
        /// Unlike CLine and CPolyLine, no index is passed for /LE, because a free-text callout has
        /// only one ending style.
        /// </summary>
        public unsafe PDF_LINE_ENDING_STYLE LineEndingStyle { get => Engine.GetName<PDF_LINE_ENDING_STYLE>(m_pNObj, "/LE"); set => Engine.SetName(m_pNObj, "/LE", value); }
        public unsafe PDF_Rect Margins { get => Engine.Margins(Engine.Get<PDF_Rect>(m_pNObj, "/RD")); set => Engine.Set(m_pNObj, "/RD", Engine.Margins(value)); }
        public unsafe PDF_HALIGN TextAlignment { get => Engine.Get<PDF_HALIGN>(m_pNObj, "/Q"); set => Engine.Set(m_pNObj, "/Q", value); }
    }

    /// <summary>
    /// Typed collection of free-text annotations; GetItem always returns CFreeText.
    /// </summary>
    class CFreeTexts : IFreeTexts
    {
        private unsafe SX_PDF_LIB.IFreeTexts* m_pNObj;

        internal unsafe CFreeTexts(SX_PDF_LIB.IFreeTexts* pNObj)
        {
            m_pNObj = pNObj;
        }

        public unsafe ulong Add() => Engine.AnnotAdd(m_pNObj);
        public unsafe ulong Count => Engine.AnnotCount(m_pNObj);
        public unsafe IFreeText GetItem(ulong iIndex) => new CFreeText(Engine.AnnotItem(m_pNObj, iIndex));
        public unsafe ulong IndexOf(IFreeText pFreeText) => Engine.AnnotIndexOf(m_pNObj, ((CAnnotation)pFreeText).m_pNObj);
        public unsafe void Remove(ulong iIndex) => Engine.AnnotRemove(m_pNObj, iIndex);
    }

    /// <summary>
    /// Ink annotation. /InkList is a list of strokes, each a list of points, so every point call
    /// names a stroke index and a point index.
    /// </summary>
    class CInk : CMarkupAnnotation, IInk
    {
        internal unsafe CInk(SX_PDF_LIB.IAnnotation *pNObj)
            : base(pNObj)
        {
        }

        /// <summary>
        /// uStrokeIndex is cast to long. In the default unchecked context ulong.MaxValue becomes
        /// -1, the value the flat-array annotations pass for "no stroke".
        /// </summary>
        public unsafe PDF_Pos GetPoint(ulong uStrokeIndex, ulong uPointIndex) => Engine.GetPoint(m_pNObj, "/InkList", (long)uStrokeIndex, uPointIndex);
        public unsafe ulong GetPointCount(ulong uStrokeIndex) => Engine.PointCount(m_pNObj, "/InkList", (long)uStrokeIndex);
        public unsafe void InsertPoint(ulong uStrokeIndex, ulong uPointIndex, PDF_Pos point) => Engine.SetPoint(m_pNObj, "/InkList", (long)uStrokeIndex, uPointIndex, point, true);
        /// <summary>
        /// InsertStroke and RemoveStroke share Engine.Stroke: true inserts an empty stroke before
        /// uStrokeIndex, and false removes that stroke.
        /// </summary>
        public unsafe void InsertStroke(ulong uStrokeIndex) => Engine.Stroke(m_pNObj, uStrokeIndex, true);
        public unsafe void RemovePoint(ulong uStrokeIndex, ulong uPointIndex) => Engine.RemovePoint(m_pNObj, "/InkList", (long)uStrokeIndex, uPointIndex);
        public unsafe void RemoveStroke(ulong uStrokeIndex) => Engine.Stroke(m_pNObj, uStrokeIndex, false);
        public unsafe void SetPoint(ulong uStrokeIndex, ulong uPointIndex, PDF_Pos point) => Engine.SetPoint(m_pNObj, "/InkList", (long)uStrokeIndex, uPointIndex, point, false);
        public unsafe ulong StrokeCount => Engine.StrokeCount(m_pNObj);
        public unsafe double StrokeWidth { get => Engine.Get<double>(m_pNObj, "/BS/W"); set => Engine.Set(m_pNObj, "/BS/W", value); }
    }

    /// <summary>
    /// Typed collection of ink annotations; GetItem always returns CInk.
    /// </summary>
    class CInks : IInks
    {
        private unsafe SX_PDF_LIB.IInks* m_pNObj;

        internal unsafe CInks(SX_PDF_LIB.IInks* pNObj)
        {
            m_pNObj = pNObj;
        }

        public unsafe ulong Add() => Engine.AnnotAdd(m_pNObj);
        public unsafe ulong Count => Engine.AnnotCount(m_pNObj);
        public unsafe IInk GetItem(ulong iIndex) => new CInk(Engine.AnnotItem(m_pNObj, iIndex));
        public unsafe ulong IndexOf(IInk pInk) => Engine.AnnotIndexOf(m_pNObj, ((CAnnotation)pInk).m_pNObj);
        public unsafe void Remove(ulong iIndex) => Engine.AnnotRemove(m_pNObj, iIndex);
    }

    /// <summary>
    /// Screen annotation whose media lives in its rendition action: /A/R/C is the media clip, CT
    /// its content type and D its file specification.
    /// </summary>
    class CScreen : CMarkupAnnotation, IScreen
    {
        internal unsafe CScreen(SX_PDF_LIB.IAnnotation *pNObj)
            : base(pNObj)
        {
        }

        /// <summary>
        /// FilePath and the embedded data are both under /A/R/C/D, the name at /F and the bytes at
        /// /EF/F.
        /// </summary>
        public unsafe string FilePath { get => Engine.Get<string>(m_pNObj, "/A/R/C/D/F"); set => Engine.Set(m_pNObj, "/A/R/C/D/F", value); }
        public unsafe void GetData(Stream pData) => Engine.GetData(m_pNObj, "/A/R/C/D/EF/F", CIStreamWrapper.Create(pData));
        public unsafe string MediaType { get => Engine.Get<string>(m_pNObj, "/A/R/C/CT"); set => Engine.Set(m_pNObj, "/A/R/C/CT", value); }
        public unsafe void SetData(Stream pData) => Engine.SetData(m_pNObj, "/A/R/C/D/EF/F", CIStreamWrapper.Create(pData));
        public unsafe string Title { get => Engine.Get<string>(m_pNObj, "/T"); set => Engine.Set(m_pNObj, "/T", value); }
    }

    /// <summary>
    /// Typed collection of screen annotations; GetItem always returns CScreen.
    /// </summary>
    class CScreens : IScreens
    {
        private unsafe SX_PDF_LIB.IScreens* m_pNObj;

        internal unsafe CScreens(SX_PDF_LIB.IScreens* pNObj)
        {
            m_pNObj = pNObj;
        }

        public unsafe ulong Add() => Engine.AnnotAdd(m_pNObj);
        public unsafe ulong Count => Engine.AnnotCount(m_pNObj);
        public unsafe IScreen GetItem(ulong iIndex) => new CScreen(Engine.AnnotItem(m_pNObj, iIndex));
        public unsafe ulong IndexOf(IScreen pScreen) => Engine.AnnotIndexOf(m_pNObj, ((CAnnotation)pScreen).m_pNObj);
        public unsafe void Remove(ulong iIndex) => Engine.AnnotRemove(m_pNObj, iIndex);
    }

    /// <summary>
    /// One view of a 3D annotation. Each property maps to one key of the view dictionary, such as
    /// /C2W for the camera matrix or /P for the projection.
    /// </summary>
    class C3DView : I3DView
    {
        internal unsafe SX_PDF_LIB.I3DView* m_pNObj;

        internal unsafe C3DView(SX_PDF_LIB.I3DView* pNObj)
        {
            m_pNObj = pNObj;
        }

        public unsafe PDF_Color BackgroundColor { get => Engine.Get<PDF_Color>(m_pNObj, "/BG/C"); set => Engine.Set(m_pNObj, "/BG/C", value); }
        public unsafe PDF_3DMatrix CameraTransformMatrix { get => Engine.Get<PDF_3DMatrix>(m_pNObj, "/C2W"); set => Engine.Set(m_pNObj, "/C2W", value); }
        public unsafe string CameraTransformNodePath { get => Engine.Get<string>(m_pNObj, "/U3DPath"); set => Engine.Set(m_pNObj, "/U3DPath", value); }
        public unsafe PDF_3DVIEW_CAMERA_TRANSFORM_TYPE CameraTransformType { get => Engine.GetName<PDF_3DVIEW_CAMERA_TRANSFORM_TYPE>(m_pNObj, "/MS"); set => Engine.SetName(m_pNObj, "/MS", value); }
        public unsafe string ExternalName { get => Engine.Get<string>(m_pNObj, "/XN"); set => Engine.Set(m_pNObj, "/XN", value); }
        /// <summary>
        /// FieldOfView and ProjectionType both live in the projection dictionary /P, so they belong
        /// to the same sub-object.
        /// </summary>
        public unsafe double FieldOfView { get => Engine.Get<double>(m_pNObj, "/P/FOV"); set => Engine.Set(m_pNObj, "/P/FOV", value); }
        public unsafe PDF_3DVIEW_LIGHTING_SCHEME LightingScheme { get => Engine.GetName<PDF_3DVIEW_LIGHTING_SCHEME>(m_pNObj, "/LS/Subtype"); set => Engine.SetName(m_pNObj, "/LS/Subtype", value); }
        public unsafe PDF_3DVIEW_PROJECTION_TYPE ProjectionType { get => Engine.GetName<PDF_3DVIEW_PROJECTION_TYPE>(m_pNObj, "/P/Subtype"); set => Engine.SetName(m_pNObj, "/P/Subtype", value); }
        public unsafe PDF_3DVIEW_RENDER_MODE RenderMode { get => Engine.GetName<PDF_3DVIEW_RENDER_MODE>(m_pNObj, "/RM/Subtype"); set => Engine.SetName(m_pNObj, "/RM/Subtype", value); }
    }

    /// <summary>
    /// 3D annotation: the model data is the /3DD stream, the view box is /3DB and the default view
    /// is the /3DV child object.
    /// </summary>
    class C3DArtwork : CMarkupAnnotation, I3DArtwork
    {
        internal unsafe C3DArtwork(SX_PDF_LIB.IAnnotation *pNObj)
            : base(pNObj)
        {
        }

        /// <summary>
        /// Engine.Child returns the /3DV object, and a new C3DView wraps it on each read.
        /// </summary>
        public unsafe I3DView DefaultView => new C3DView(Engine.Child<SX_PDF_LIB.I3DView>(m_pNObj, "/3DV"));
        public unsafe void GetData(Stream pData) => Engine.GetData(m_pNObj, "/3DD", CIStreamWrapper.Create(pData));
        public unsafe void SetData(Stream pData) => Engine.SetData(m_pNObj, "/3DD", CIStreamWrapper.Create(pData));
        public unsafe PDF_Rect ViewBox { get => Engine.Get<PDF_Rect>(m_pNObj, "/3DB"); set => Engine.Set(m_pNObj, "/3DB", value); }
    }

    /// <summary>
    /// Typed collection of 3D annotations; GetItem always returns C3DArtwork.
    /// </summary>
    class C3DArtworks : I3DArtworks
    {
        private unsafe SX_PDF_LIB.I3DArtworks* m_pNObj;

        internal unsafe C3DArtworks(SX_PDF_LIB.I3DArtworks* pNObj)
        {
            m_pNObj = pNObj;
        }

        public unsafe ulong Add() => Engine.AnnotAdd(m_pNObj);
        public unsafe ulong Count => Engine.AnnotCount(m_pNObj);
        public unsafe I3DArtwork GetItem(ulong iIndex) => new C3DArtwork(Engine.AnnotItem(m_pNObj, iIndex));
        public unsafe ulong IndexOf(I3DArtwork p3DArtwork) => Engine.AnnotIndexOf(m_pNObj, ((CAnnotation)p3DArtwork).m_pNObj);
        public unsafe void Remove(ulong iIndex) => Engine.AnnotRemove(m_pNObj, iIndex);
    }

    /// <summary>
    /// The document's interactive form. Fields are addressed by position in the list that
    /// Engine.Fields returns, and every import and export can be narrowed with an IFieldsList from
    /// GetList.
    /// </summary>
    class CFormFields : IFormFields
    {
        private unsafe SX_PDF_LIB.IFormFields* m_pNObj;

        internal unsafe CFormFields(SX_PDF_LIB.IFormFields* pNObj)
        {
            m_pNObj = pNObj;
        }

        /// <summary>
        /// Maps an optional field list to its native pointer; null stays null. Any other
        /// IFieldsList implementation fails the cast to CFieldsList.
        /// </summary>
        private static unsafe SX_PDF_LIB.IFieldsList* List(IFieldsList pReserved) => pReserved == null ? null : ((CFieldsList)pReserved).m_pNObj;
        /// <summary>
        /// The setter's bool is marked for one-byte interop marshaling. The value is stored under
        /// the engine key "AutoRefresh", which has no leading slash, unlike the PDF path keys.
        /// </summary>
        public virtual unsafe bool AutoRefresh { get { return Engine.Get<bool>(m_pNObj, "AutoRefresh"); } [param: MarshalAs(UnmanagedType.U1)] set { Engine.Set(m_pNObj, "AutoRefresh", value); } }
        public unsafe ulong Count => (ulong)Engine.Fields(m_pNObj).Count;
        /// <summary>
        /// Each export passes a format name ("FDF", "HTML", "XFDF") plus either a wrapped stream or
        /// a path, never both. The other one is null, which is how the engine tells the overloads
        /// apart.
        /// </summary>
        public unsafe void ExportFDF(Stream pStream, PDF_FDF_OPTIONS eOptions, IFieldsList pReserved) => Engine.ExportForm(m_pNObj, "FDF", CIStreamWrapper.Create(pStream), null, eOptions, List(pReserved));
        public unsafe void ExportFDF(string sPath, PDF_FDF_OPTIONS eOptions, IFieldsList pReserved) => Engine.ExportForm(m_pNObj, "FDF", null, sPath, eOptions, List(pReserved));
        /// <summary>
        /// Uses the "URL" format with no stream or path and returns the text. The submit options
        /// are cast numerically to the FDF options type, so their values must line up.
        /// </summary>
        public unsafe string ExportForSubmit(PDF_SUBMIT_OPTIONS eOptions) => Engine.ExportForm(m_pNObj, "URL", null, null, (PDF_FDF_OPTIONS)eOptions, null);
        public unsafe void ExportHTML(Stream pStream, PDF_FDF_OPTIONS eOptions, IFieldsList pReserved) => Engine.ExportForm(m_pNObj, "HTML", CIStreamWrapper.Create(pStream), null, eOptions, List(pReserved));
        public unsafe void ExportHTML(string sPath, PDF_FDF_OPTIONS eOptions, IFieldsList pReserved) => Engine.ExportForm(m_pNObj, "HTML", null, sPath, eOptions, List(pReserved));
        public unsafe void ExportXFDF(Stream pStream, PDF_FDF_OPTIONS eOptions, IFieldsList pReserved) => Engine.ExportForm(m_pNObj, "XFDF", CIStreamWrapper.Create(pStream), null, eOptions, List(pReserved));
        public unsafe void ExportXFDF(string sPath, PDF_FDF_OPTIONS eOptions, IFieldsList pReserved) => Engine.ExportForm(m_pNObj, "XFDF", null, sPath, eOptions, List(pReserved));
        /// <summary>
        /// Reads the pointer at iIndex from the field list and reinterprets it as a field item.
        /// </summary>
        public unsafe IFieldItem GetItem(ulong iIndex) => new CFieldItem((SX_PDF_LIB.IFieldItem*)Engine.At(Engine.Fields(m_pNObj), iIndex));
        /// <summary>
        /// Casts the handle directly without any lookup, so it must already be a native field-item
        /// pointer.
        /// </summary>
        public unsafe IFieldItem GetItemByHandle(IntPtr hFormField) => new CFieldItem((SX_PDF_LIB.IFieldItem*)hFormField);
        /// <summary>
        /// Creates an empty native list for the caller to fill through Attach before passing it as
        /// pReserved.
        /// </summary>
        public unsafe IFieldsList GetList() => new CFieldsList((SX_PDF_LIB.IFieldsList*)Engine.NewList());
        /// <summary>
        /// Exactly one of stream and path is non-null, as in the export calls.
        /// </summary>
        public unsafe void ImportFDF(Stream pStream, PDF_FDF_OPTIONS eOptions, IFieldsList pReserved) => Engine.ImportFDF(m_pNObj, CIStreamWrapper.Create(pStream), null, List(pReserved));
        public unsafe void ImportFDF(string sPath, PDF_FDF_OPTIONS eOptions, IFieldsList pReserved) => Engine.ImportFDF(m_pNObj, null, sPath, List(pReserved));
        /// <summary>
        /// Refresh passes false as the second argument to Engine.RefreshControls.
        /// </summary>
        public unsafe void Refresh() => Engine.RefreshControls(m_pNObj, false);
        public unsafe void Reset() => Engine.ResetFields(m_pNObj);
    }

    /// <summary>
    /// One image resource. Width and Height come from its /Width and /Height entries, and its
    /// pixels are reached through the engine.
    /// </summary>
    class CImageItem : IImageItem
    {
        private unsafe SX_PDF_LIB.IImageItem* m_pNObj;

        internal unsafe CImageItem(SX_PDF_LIB.IImageItem* pNObj)
        {
            m_pNObj = pNObj;
        }

        /// <summary>
        /// Assigning a bitmap passes null as the format; Format's setter instead reads the current
        /// Bitmap and stores it again in the new format.
        /// </summary>
        public unsafe Bitmap Bitmap { get => Engine.ImageBitmap(m_pNObj); set => Engine.SetImage(m_pNObj, value, null); }
        /// <summary>
        /// Changing Format therefore decodes and re-encodes the image, which costs a full Bitmap
        /// read.
        /// </summary>
        public unsafe PDF_ImageFormat Format { get => Engine.ImageFormatOf(m_pNObj); set => Engine.SetImage(m_pNObj, Bitmap, value); }
        public unsafe ulong Height => Engine.Get<ulong>(m_pNObj, "/Height");
        public unsafe ulong Width => Engine.Get<ulong>(m_pNObj, "/Width");
    }

    /// <summary>
    /// A picture placed on a page. Its image and its placement rectangle are separate: RectArea
    /// moves it, and Image reaches the pixel data.
    /// </summary>
    class CPicture : IPicture
    {
        internal unsafe SX_PDF_LIB.IPicture* m_pNObj;

        internal unsafe CPicture(SX_PDF_LIB.IPicture* pNObj)
        {
            m_pNObj = pNObj;
        }

        public unsafe IImageItem Image => new CImageItem(Engine.PictureImage(m_pNObj));
        /// <summary>
        /// Setting RectArea places the picture with a null layer group, which is where CLayer
        /// passes its own group.
        /// </summary>
        public unsafe PDF_Rect RectArea { get => Engine.Get<PDF_Rect>(m_pNObj, "/Rect"); set => Engine.Place(m_pNObj, value, null); }
        /// <summary>
        /// The quad is returned through the ref parameter; any value the caller passed in is
        /// overwritten.
        /// </summary>
        public unsafe void get_QuadArea(ref PDF_Quad pquad) => pquad = Engine.PictureQuad(m_pNObj);
    }

    /// <summary>
    /// Page picture collection; CPage.Pictures builds it from the reinterpreted page pointer.
    /// </summary>
    class CPictures : IPictures
    {
        private unsafe SX_PDF_LIB.IPictures* m_pNObj;

        internal unsafe CPictures(SX_PDF_LIB.IPictures* pNObj)
        {
            m_pNObj = pNObj;
        }

        /// <summary>
        /// Add embeds the bitmap and returns the engine's result.
        /// </summary>
        public unsafe ulong Add(Bitmap Bitmap) => Engine.PictureAdd(m_pNObj, Bitmap);
        public unsafe ulong Count => Engine.PictureCount(m_pNObj);
        public unsafe IPicture GetItem(ulong iIndex) => new CPicture(Engine.PictureItem(m_pNObj, iIndex));
        public unsafe ulong IndexOf(IPicture pPicture) => Engine.PictureIndex(m_pNObj, ((CPicture)pPicture).m_pNObj);
        public unsafe void Remove(ulong iIndex) => Engine.PictureRemove(m_pNObj, iIndex);
    }

    /// <summary>
    /// Only creates layers; AddLayer returns the new layer's wrapper rather than an index.
    /// </summary>
    class CLayers : ILayers
    {
        internal unsafe SX_PDF_LIB.ILayers* m_pNObj;

        internal unsafe CLayers(SX_PDF_LIB.ILayers* pNObj)
        {
            m_pNObj = pNObj;
        }

        public unsafe ILayer AddLayer() => new CLayer(Engine.LayerAdd(m_pNObj));
    }

    /// <summary>
    /// A layer of page content with a rectangle and an optional layer group. Both setters call
    /// Engine.Place, passing the current value of the other property.
    /// </summary>
    class CLayer : ILayer
    {
        internal unsafe SX_PDF_LIB.ILayer* m_pNObj;

        internal unsafe CLayer(SX_PDF_LIB.ILayer* pNObj)
        {
            m_pNObj = pNObj;
        }

        /// <summary>
        /// Keeps the current layer group while moving the layer.
        /// </summary>
        public unsafe PDF_Rect RectArea { get => Engine.Get<PDF_Rect>(m_pNObj, "/Rect"); set => Engine.Place(m_pNObj, value, Engine.LayerGroupOf(m_pNObj)); }
        /// <summary>
        /// The getter returns null when the layer has no group. The setter keeps the current
        /// rectangle, and null removes the group by passing a null pointer.
        /// </summary>
        public unsafe ILayerGroup LayerGroup { get => Engine.LayerGroupOf(m_pNObj) == null ? null : new CLayerGroup(Engine.LayerGroupOf(m_pNObj)); set => Engine.Place(m_pNObj, RectArea, value == null ? null : ((CLayerGroup)value).m_pNObj); }
        /// <summary>
        /// Returns a drawing canvas over the layer's content from Engine.Canvas.
        /// </summary>
        public unsafe IPDFCanvas GetCanvas() => new CPDFCanvas(Engine.Canvas(m_pNObj));
    }

    /// <summary>
    /// One page. Every typed collection property reinterprets this same page pointer, so
    /// Circles.Count and Annotations.Count are two typed views of one page.
    /// </summary>
    class CPage : IPage
    {
        internal unsafe SX_PDF_LIB.IPage* m_pNObj;

        internal unsafe CPage(SX_PDF_LIB.IPage* pNObj)
        {
            m_pNObj = pNObj;
        }

        /// <summary>
        /// Each read builds a new wrapper; callers cannot compare the results by reference.
        /// </summary>
        public unsafe IAnnotations Annotations => new CAnnotations((SX_PDF_LIB.IAnnotations*)m_pNObj);
        public unsafe IAttachments Attachments => new CAttachments((SX_PDF_LIB.IAttachments*)m_pNObj);
        public unsafe ICarets Carets => new CCarets((SX_PDF_LIB.ICarets*)m_pNObj);
        public unsafe ICircles Circles => new CCircles((SX_PDF_LIB.ICircles*)m_pNObj);
        public unsafe IComments Comments => new CComments((SX_PDF_LIB.IComments*)m_pNObj);
        public unsafe IControls Controls => new CControls((SX_PDF_LIB.IControls*)m_pNObj);
        public unsafe IFreeTexts FreeTexts => new CFreeTexts((SX_PDF_LIB.IFreeTexts*)m_pNObj);
        public unsafe IHighlights Highlights => new CHighlights((SX_PDF_LIB.IHighlights*)m_pNObj);
        public unsafe IInks Inks => new CInks((SX_PDF_LIB.IInks*)m_pNObj);
        public unsafe ILayers Layers => new CLayers((SX_PDF_LIB.ILayers*)m_pNObj);
        public unsafe ILines Lines => new CLines((SX_PDF_LIB.ILines*)m_pNObj);
        public unsafe ILinks Links => new CLinks((SX_PDF_LIB.ILinks*)m_pNObj);
        public unsafe IMovies Movies => new CMovies((SX_PDF_LIB.IMovies*)m_pNObj);
        public unsafe IPictures Pictures => new CPictures((SX_PDF_LIB.IPictures*)m_pNObj);
        public unsafe IPolyLines PolyLines => new CPolyLines((SX_PDF_LIB.IPolyLines*)m_pNObj);
        public unsafe IPolygons Polygons => new CPolygons((SX_PDF_LIB.IPolygons*)m_pNObj);
        public unsafe IScreens Screens => new CScreens((SX_PDF_LIB.IScreens*)m_pNObj);
        public unsafe ISounds Sounds => new CSounds((SX_PDF_LIB.ISounds*)m_pNObj);
        public unsafe ISquares Squares => new CSquares((SX_PDF_LIB.ISquares*)m_pNObj);
        public unsafe ISquigglies Squigglies => new CSquigglies((SX_PDF_LIB.ISquigglies*)m_pNObj);
        public unsafe IStamps Stamps => new CStamps((SX_PDF_LIB.IStamps*)m_pNObj);
        public unsafe IStrikeOuts StrikeOuts => new CStrikeOuts((SX_PDF_LIB.IStrikeOuts*)m_pNObj);
        public unsafe IUnderlines Underlines => new CUnderlines((SX_PDF_LIB.IUnderlines*)m_pNObj);
        public unsafe IWatermarks Watermarks => new CWatermarks((SX_PDF_LIB.IWatermarks*)m_pNObj);
        public unsafe I3DArtworks Artworks3D => new C3DArtworks((SX_PDF_LIB.I3DArtworks*)m_pNObj);
        /// <summary>
        /// Setting Width reads the current Height and passes both, and Height does the reverse, so
        /// one dimension never resets the other.
        /// </summary>
        public unsafe double Width { get => Engine.PageSize(m_pNObj).dWidth; set => Engine.SetPageSize(m_pNObj, value, Height); }
        public unsafe double Height { get => Engine.PageSize(m_pNObj).dHeight; set => Engine.SetPageSize(m_pNObj, Width, value); }
        /// <summary>
        /// Orientation reads and writes /Rotate as the rotation enum.
        /// </summary>
        public unsafe PDF_ROTATION_ANGLE Orientation { get => Engine.Get<PDF_ROTATION_ANGLE>(m_pNObj, "/Rotate"); set => Engine.Set(m_pNObj, "/Rotate", value); }
        /// <summary>
        /// A stored /UserUnit of 0 is reported as 1, so a page without the entry reads as 1.
        /// Writing 0 stores 0, and reading it back still gives 1.
        /// </summary>
        public unsafe double UserUnit { get { double dUnit = Engine.Get<double>(m_pNObj, "/UserUnit"); return dUnit == 0 ? 1 : dUnit; } set { Engine.Set(m_pNObj, "/UserUnit", value); } }
        /// <summary>
        /// Wraps the page content with a cm operator using the translation matrix [1 0 0 1 dx dy].
        /// Example: Distance (50, 20) moves all content 50 right and 20 up.
        /// </summary>
        public unsafe void MoveOrigin(PDF_Size Distance) => Engine.WrapContent(m_pNObj, "cm", 1, 0, 0, 1, Distance.dWidth, Distance.dHeight);
        /// <summary>
        /// Uses the matrix [sx 0 0 sy 0 0]. Example: Scale (0.5, 0.5) halves the content about the
        /// origin, so it shrinks toward the lower-left corner.
        /// </summary>
        public unsafe void ScaleContent(PDF_Size Scale) => Engine.WrapContent(m_pNObj, "cm", Scale.dWidth, 0, 0, Scale.dHeight, 0, 0);
        /// <summary>
        /// Turns the rectangle into "x y w h re W n". Example: left 10, bottom 20, right 110, top
        /// 220 becomes 10 20 100 200. A rectangle with right below left gives a negative width.
        /// </summary>
        public unsafe void ClipContent(PDF_Rect Clip) => Engine.WrapContent(m_pNObj, "re W n", Clip.dLeft, Clip.dBottom, Clip.dRight - Clip.dLeft, Clip.dTop - Clip.dBottom);
        public unsafe void Compact(bool bPictures) => Engine.Compact(m_pNObj, bPictures);
        public unsafe void GetMetaData(Stream pMetaData) => Engine.GetData(m_pNObj, "/Metadata", CIStreamWrapper.Create(pMetaData));
        public unsafe void SetMetaData(Stream pMetaData) => Engine.SetData(m_pNObj, "/Metadata", CIStreamWrapper.Create(pMetaData));
        public unsafe IActions GetActions(PDF_EVENT_TYPE eType) => new CActions(Engine.Actions(m_pNObj, eType));
        /// <summary>
        /// Returns the page's text as one string, with the caller's delimiter passed to the engine.
        /// </summary>
        public unsafe string GetPlainText(string sDelimiter) => Engine.PlainText(m_pNObj, sDelimiter);

        /// <summary>
        /// Pushes text to a caller-supplied parser through a native wrapper. The wrapper is freed
        /// in finally, so it is released even when the engine throws.
        /// </summary>
        public unsafe void GetPlainText(IPlainText pParser)
        {
            CNPDFPlainTextWrapper* pWrapper = CNPDFPlainTextWrapper.Create(pParser);
            try
            {
                Engine.PlainText(m_pNObj, pWrapper);
            }
            finally
            {
                CNPDFPlainTextWrapper.Free(pWrapper);
            }
        }

        /// <summary>
        /// Fills an existing selection rather than returning a new one. The selection must be a
        /// CSelection, and the text range is given by begin and end indices.
        /// </summary>
        public unsafe void GetTextSelection(ISelection pSelection, ulong uBeginTextIndex, ulong uEndTextIndex, bool bMergeQuads) => Engine.TextSelection(m_pNObj, ((CSelection)pSelection).m_pNObj, uBeginTextIndex, uEndTextIndex, bMergeQuads);
        public unsafe ISelection GetSelection(string name) => new CSelection(Engine.Selection(m_pNObj, name));
    }

    /// <summary>
    /// Optional-content group. Locked and Visible are not keys of the group itself; they are
    /// membership in the /Locked and /OFF lists that the engine reads and edits.
    /// </summary>
    class CLayerGroup : ILayerGroup
    {
        internal unsafe SX_PDF_LIB.ILayerGroup* m_pNObj;

        internal unsafe CLayerGroup(SX_PDF_LIB.ILayerGroup* pNObj)
        {
            m_pNObj = pNObj;
        }

        public unsafe bool Locked { get => Engine.OCGInList(m_pNObj, "/Locked"); set => Engine.OCGSetInList(m_pNObj, "/Locked", value); }
        public unsafe string Name { get => Engine.Get<string>(m_pNObj, "/Name"); set => Engine.Set(m_pNObj, "/Name", value); }
        /// <summary>
        /// Visible is stored inverted: a visible group is absent from /OFF, and setting false adds
        /// it there.
        /// </summary>
        public unsafe bool Visible { get => !Engine.OCGInList(m_pNObj, "/OFF"); set => Engine.OCGSetInList(m_pNObj, "/OFF", !value); }
    }

    /// <summary>
    /// Page collection of a document. CDocument.Pages passes the document pointer reinterpreted as
    /// this type, so the same pointer can be cast back to a document.
    /// </summary>
    class CPages : IPages
    {
        private unsafe SX_PDF_LIB.IPages* m_pNObj;

        internal unsafe CPages(SX_PDF_LIB.IPages* pNObj)
        {
            m_pNObj = pNObj;
        }

        /// <summary>
        /// With CallerMemberName the calling property's name becomes the engine key:
        /// ForceTextOnDraw reads the key "ForceTextOnDraw". Renaming a property therefore changes
        /// the key it uses.
        /// </summary>
        private unsafe T Get<T>([System.Runtime.CompilerServices.CallerMemberName] string sKey = null) => Engine.Get<T>(m_pNObj, sKey);
        private unsafe void Set<T>(T value, [System.Runtime.CompilerServices.CallerMemberName] string sKey = null) => Engine.Set(m_pNObj, sKey, value);

        /// <summary>
        /// Adding passes Count as the position, so the page goes after the last one. The stream
        /// overloads and the handle overloads differ only in which of the metafile and the handle
        /// is set.
        /// </summary>
        public unsafe ulong Add(IntPtr hEMF, IProgress pProg) => CNPDFProgressWrapper.Run(pProg, p => Engine.InsertMetafile(m_pNObj, Count, null, hEMF, true, p));
        public unsafe ulong Add(Metafile pMetafile, IProgress pProg) => CNPDFProgressWrapper.Run(pProg, p => Engine.InsertMetafile(m_pNObj, Count, pMetafile, IntPtr.Zero, true, p));
        public unsafe void Insert(ulong iBeforePage, IntPtr hEMF, IProgress pProg) => CNPDFProgressWrapper.Run(pProg, p => Engine.InsertMetafile(m_pNObj, iBeforePage, null, hEMF, false, p));
        /// <summary>
        /// Insert and InsertEnh take the same arguments and differ only in the fifth argument to
        /// InsertMetafile, false or true; both Add overloads pass true.
        /// </summary>
        public unsafe void InsertEnh(ulong iBeforePage, IntPtr hEMF, IProgress pProg) => CNPDFProgressWrapper.Run(pProg, p => Engine.InsertMetafile(m_pNObj, iBeforePage, null, hEMF, true, p));
        /// <summary>
        /// Creates a blank page of the given size at the end and returns the engine's result.
        /// </summary>
        public unsafe ulong Add(double dWidth, double dHeight) => Engine.NewPage(m_pNObj, Count, dWidth, dHeight);
        public unsafe void Copy(ulong iBeforePage, IPage pSourcePage, PDF_ANNOTATION_TYPE eOptions, IProgress pProg) => CNPDFProgressWrapper.Run(pProg, p => Engine.CopyPage(m_pNObj, iBeforePage, ((CPage)pSourcePage).m_pNObj, eOptions, p));
        /// <summary>
        /// The pages pointer is cast back to a document pointer, which holds because
        /// CDocument.Pages made it from one.
        /// </summary>
        public unsafe void PrepareCopy() => Engine.PrepareCombine((SX_PDF_LIB.IDocument*)m_pNObj);
        /// <summary>
        /// Count is read from the /Pages/Count entry, so it is the count the document's page tree
        /// records.
        /// </summary>
        public unsafe ulong Count => Engine.Get<ulong>(m_pNObj, "/Pages/Count");
        public unsafe IPage GetItem(ulong iIndex) => new CPage(Engine.Page(m_pNObj, iIndex));
        public unsafe ulong IndexOf(IPage pPage) => Engine.PageIndex(m_pNObj, ((CPage)pPage).m_pNObj);
        public unsafe PDF_Size GetSize(ulong iIndex) => Engine.PageSize(Engine.Page(m_pNObj, iIndex));
        /// <summary>
        /// Builds a page wrapper just to read its /Rotate entry.
        /// </summary>
        public PDF_ROTATION_ANGLE GetOrientation(ulong iIndex) => GetItem(iIndex).Orientation;
        public unsafe ulong Move(ulong iMovePage, ulong iBeforePage) => Engine.MovePage(m_pNObj, iMovePage, iBeforePage);
        public unsafe void Remove(ulong iIndex) => Engine.RemovePage(m_pNObj, iIndex);
        public unsafe ISelection GetNamedSelection(string name) => new CSelection(Engine.NamedSelection(m_pNObj, name));
        public unsafe string GetLabel(ulong iIndex) => Engine.GetLabel(m_pNObj, iIndex);
        public unsafe PDF_PageLabel GetLabelInfo(ulong iIndex, out ulong iFromPage) => Engine.GetLabelInfo(m_pNObj, iIndex, out iFromPage);
        public unsafe void SetLabelInfo(ulong iFromPage, ulong iToPage, ref PDF_PageLabel Info) => Engine.SetLabelInfo(m_pNObj, iFromPage, iToPage, Info);
        public unsafe PDF_PageThumb GetThumbInfo(ulong iIndex, out ulong iFromPage) => Engine.GetThumbInfo(m_pNObj, iIndex, out iFromPage);
        public unsafe void SetThumbInfo(ulong iFromPage, ulong iToPage, ref PDF_PageThumb Info) => Engine.SetThumbInfo(m_pNObj, iFromPage, iToPage, Info);
        public unsafe Bitmap GetThumb(ulong iIndex, bool bUpdate) => Engine.GetThumb(m_pNObj, iIndex, bUpdate);
        /// <summary>
        /// Both public versions copy the ref Pos into the private Merge and differ only in bToBack:
        /// false for Merge, true for MergeToBack. A null layer group becomes a null native pointer.
        /// </summary>
        public void Merge(ulong iBackgroundPage, IPage pForegroundPage, ref PDF_Pos Pos, double dZoom, PDF_ROTATION_ANGLE eRotation, PDF_ANNOTATION_TYPE eCopyAnn, IProgress pProg, ILayerGroup pLayerGroup) => Merge(iBackgroundPage, pForegroundPage, Pos, dZoom, eRotation, eCopyAnn, pProg, pLayerGroup, false);
        public void MergeToBack(ulong iBackgroundPage, IPage pForegroundPage, ref PDF_Pos Pos, double dZoom, PDF_ROTATION_ANGLE eRotation, PDF_ANNOTATION_TYPE eCopyAnn, IProgress pProg, ILayerGroup pLayerGroup) => Merge(iBackgroundPage, pForegroundPage, Pos, dZoom, eRotation, eCopyAnn, pProg, pLayerGroup, true);
        private unsafe void Merge(ulong iBackgroundPage, IPage pForegroundPage, PDF_Pos Pos, double dZoom, PDF_ROTATION_ANGLE eRotation, PDF_ANNOTATION_TYPE eCopyAnn, IProgress pProg, ILayerGroup pLayerGroup, bool bToBack) => CNPDFProgressWrapper.Run(pProg, p => Engine.MergePage(m_pNObj, iBackgroundPage, ((CPage)pForegroundPage).m_pNObj, Pos, dZoom, eRotation, eCopyAnn, p, pLayerGroup == null ? null : ((CLayerGroup)pLayerGroup).m_pNObj, bToBack));
        /// <summary>
        /// sPos is taken by ref but passed on by value, so the caller's position is never changed.
        /// </summary>
        public unsafe void Draw(ulong iPageIndex, Graphics pgrDraw, ref PDF_Pos sPos, double dZoom, PDF_ROTATION_ANGLE eRotation, PDF_ANNOTATION_TYPE eType) => Engine.Draw(m_pNObj, iPageIndex, pgrDraw, sPos, dZoom, eRotation, eType);

        /// <summary>
        /// Wraps the device context in a Graphics for the duration of the call. The using block
        /// disposes that Graphics, but not the HDC the caller owns.
        /// </summary>
        public void Draw(ulong iPageIndex, IntPtr hdcDraw, ref PDF_Pos sPos, double dZoom, PDF_ROTATION_ANGLE eRotation, PDF_ANNOTATION_TYPE eType)
        {
            using (Graphics pGraphics = Graphics.FromHdc(hdcDraw))
            {
                Draw(iPageIndex, pGraphics, ref sPos, dZoom, eRotation, eType);
            }
        }

        /// <summary>
        /// Each drawing and import setting below is stored under its own property name through the
        /// CallerMemberName helpers.
        /// </summary>
        public PDF_IMAGE_INTERPOLATION ImageInterpolation { get => Get<PDF_IMAGE_INTERPOLATION>(); set => Set(value); }
        public PDF_TEXT_RENDERING_MODE TextRenderingMode { get => Get<PDF_TEXT_RENDERING_MODE>(); set => Set(value); }
        public bool ForceTextOnDraw { get => Get<bool>(); set => Set(value); }
        public bool ForceTextPlusOnDraw { get => Get<bool>(); set => Set(value); }
        public bool ForceRasterOnDraw { get => Get<bool>(); set => Set(value); }
        public bool EnableEMFPlus { get => Get<bool>(); set => Set(value); }
        public bool ExportEmbFontsOnDraw { get => Get<bool>(); set => Set(value); }
        public bool MetaCompatibleOnDraw { get => Get<bool>(); set => Set(value); }
        public bool PSCompatibleOnDraw { get => Get<bool>(); set => Set(value); }
        public bool SafeMetaImport { get => Get<bool>(); set => Set(value); }
    }

    /// <summary>
    /// Document information dictionary; each property maps to one entry of the same name.
    /// </summary>
    class CDocumentInfo : IDocumentInfo
    {
        private unsafe SX_PDF_LIB.IDocumentInfo* m_pNObj;

        internal unsafe CDocumentInfo(SX_PDF_LIB.IDocumentInfo* pNObj)
        {
            m_pNObj = pNObj;
        }

        public unsafe string Title { get => Engine.Get<string>(m_pNObj, "/Title"); set => Engine.Set(m_pNObj, "/Title", value); }

        public unsafe string Author { get => Engine.Get<string>(m_pNObj, "/Author"); set => Engine.Set(m_pNObj, "/Author", value); }

        public unsafe string Subject { get => Engine.Get<string>(m_pNObj, "/Subject"); set => Engine.Set(m_pNObj, "/Subject", value); }

        public unsafe string Keywords { get => Engine.Get<string>(m_pNObj, "/Keywords"); set => Engine.Set(m_pNObj, "/Keywords", value); }

        public unsafe string Creator { get => Engine.Get<string>(m_pNObj, "/Creator"); set => Engine.Set(m_pNObj, "/Creator", value); }

        /// <summary>
        /// Producer has no setter here, so callers can read it but not change it through this
        /// wrapper.
        /// </summary>
        public unsafe string Producer => Engine.Get<string>(m_pNObj, "/Producer");

        /// <summary>
        /// The PDF version does not go through a dictionary key; it is read and written with
        /// Engine.GetVersion and SetVersion.
        /// </summary>
        public unsafe PDF_Version PDFVersion { get => Engine.GetVersion(m_pNObj); set => Engine.SetVersion(m_pNObj, value); }
    }

    /// <summary>
    /// Security and permission settings, stored under engine keys without slashes. Property names
    /// differ from the keys (PermAssemble_Document uses "PermitAssembleDocument"), so renaming a
    /// property does not move its storage.
    /// </summary>
    class CSecurityInfo : ISecurityInfo
    {
        private unsafe SX_PDF_LIB.ISecurityInfo* m_pNObj;

        internal unsafe CSecurityInfo(SX_PDF_LIB.ISecurityInfo* pNObj)
        {
            m_pNObj = pNObj;
        }

        public unsafe bool PermAssemble_Document { get => Engine.Get<bool>(m_pNObj, "PermitAssembleDocument"); set => Engine.Set(m_pNObj, "PermitAssembleDocument", value); }

        public unsafe bool PermExtract_All { get => Engine.Get<bool>(m_pNObj, "PermitExtractContent"); set => Engine.Set(m_pNObj, "PermitExtractContent", value); }

        /// <summary>
        /// PermExtract_Accessibility, EncKeyLength and EncAlgorithm are read with Engine.Security
        /// rather than Engine.Get, though all three are written with Engine.Set.
        /// </summary>
        public unsafe bool PermExtract_Accessibility { get => Engine.Security<bool>(m_pNObj, "PermExtract_Accessibility"); set => Engine.Set(m_pNObj, "PermExtract_Accessibility", value); }

        public unsafe bool PermFill_Fields { get => Engine.Get<bool>(m_pNObj, "PermitFormsFill"); set => Engine.Set(m_pNObj, "PermitFormsFill", value); }

        public unsafe bool PermModify_All { get => Engine.Get<bool>(m_pNObj, "PermitModifyDocument"); set => Engine.Set(m_pNObj, "PermitModifyDocument", value); }

        public unsafe bool PermModify_Comments { get => Engine.Get<bool>(m_pNObj, "PermitAnnotations"); set => Engine.Set(m_pNObj, "PermitAnnotations", value); }

        public unsafe bool PermPrint_All { get => Engine.Get<bool>(m_pNObj, "PermitPrint"); set => Engine.Set(m_pNObj, "PermitPrint", value); }

        public unsafe bool PermPrint_Quality { get => Engine.Get<bool>(m_pNObj, "PermitFullQualityPrint"); set => Engine.Set(m_pNObj, "PermitFullQualityPrint", value); }

        public unsafe string UserPassword { get => Engine.Get<string>(m_pNObj, "UserPassword"); set => Engine.Set(m_pNObj, "UserPassword", value); }

        public unsafe string OwnerPassword { get => Engine.Get<string>(m_pNObj, "OwnerPassword"); set => Engine.Set(m_pNObj, "OwnerPassword", value); }

        public unsafe bool Encryption { get => Engine.Get<bool>(m_pNObj, "Encryption"); set => Engine.Set(m_pNObj, "Encryption", value); }

        public unsafe PDF_ENCRYPTION_KEY EncKeyLength { get => Engine.Security<PDF_ENCRYPTION_KEY>(m_pNObj, "EncKeyLength"); set => Engine.Set(m_pNObj, "EncKeyLength", value); }

        public unsafe PDF_ENCRYPTION_ALGORITHM EncAlgorithm { get => Engine.Security<PDF_ENCRYPTION_ALGORITHM>(m_pNObj, "EncAlgorithm"); set => Engine.Set(m_pNObj, "EncAlgorithm", value); }
    }

    /// <summary>
    /// A chain of bookmarks at one level. A bookmark's Childs reinterprets that bookmark's pointer
    /// as another CBookmarks, so the same class walks every level of the outline.
    /// </summary>
    class CBookmarks : IBookmarks
    {
        private unsafe SX_PDF_LIB.IBookmarks* m_pNObj;

        internal unsafe CBookmarks(SX_PDF_LIB.IBookmarks* pNObj)
        {
            m_pNObj = pNObj;
        }

        /// <summary>
        /// Inserts at position ChainCount, after the last item, with 0 as the third argument, and
        /// returns the engine's result.
        /// </summary>
        public unsafe ulong Add() => Engine.ChainInsert(m_pNObj, Engine.ChainCount(m_pNObj), 0);
        public unsafe IBookmark GetItem(ulong iIndex) => new CBookmark(Engine.ChainItem<SX_PDF_LIB.IBookmark>(m_pNObj, iIndex));
        /// <summary>
        /// Casts the handle directly, without checking that it belongs to this chain.
        /// </summary>
        public unsafe IBookmark GetItemByHandle(IntPtr hBookmark) => new CBookmark((SX_PDF_LIB.IBookmark*)hBookmark);
        public unsafe ulong IndexOf(IBookmark pBM) => Engine.ChainIndexOf(m_pNObj, ((CBookmark)pBM).m_pNObj);
        /// <summary>
        /// Insert passes the same 0 as Add but discards the result.
        /// </summary>
        public unsafe void Insert(ulong iBeforeBM) => Engine.ChainInsert(m_pNObj, iBeforeBM, 0);
        public unsafe ulong Move(ulong iMoveBM, ulong iBeforeBM) => Engine.ChainMove(m_pNObj, iMoveBM, iBeforeBM);
        public unsafe void Remove(ulong iIndex) => Engine.ChainRemove(m_pNObj, iIndex);
    }

    /// <summary>
    /// Image resources of the document, counted and indexed by the engine under the resource kind
    /// "Image".
    /// </summary>
    class CImages : IImages
    {
        private unsafe SX_PDF_LIB.IImages* m_pNObj;

        internal unsafe CImages(SX_PDF_LIB.IImages* pNObj)
        {
            m_pNObj = pNObj;
        }

        /// <summary>
        /// Count passes false and Refresh passes true to the same engine call. Refresh discards the
        /// count, so it is only used to rebuild the engine's list.
        /// </summary>
        public unsafe ulong Count => Engine.ResourceCount(m_pNObj, "Image", false);
        public unsafe PDF_ImageFormat Format { get => Engine.Get<PDF_ImageFormat>(m_pNObj, "ImageFormat"); set => Engine.Set(m_pNObj, "ImageFormat", value); }
        public unsafe IImageItem GetItem(ulong iIndex) => new CImageItem(Engine.ResourceItem<SX_PDF_LIB.IImageItem>(m_pNObj, "Image", iIndex));
        public unsafe void Refresh() => Engine.ResourceCount(m_pNObj, "Image", true);
    }

    /// <summary>
    /// One font resource. The CIDSystemInfo entries are read directly; everything else asks the
    /// engine.
    /// </summary>
    class CFontItem : IFontItem
    {
        private unsafe SX_PDF_LIB.IFontItem* m_pNObj;

        internal unsafe CFontItem(SX_PDF_LIB.IFontItem* pFontItem)
        {
            m_pNObj = pFontItem;
        }

        public unsafe string CharsetOrdering => Engine.Get<string>(m_pNObj, "/CIDSystemInfo/Ordering");
        public unsafe string CharsetRegistry => Engine.Get<string>(m_pNObj, "/CIDSystemInfo/Registry");
        public unsafe double ConformityLevel => Engine.Get<double>(m_pNObj, "/CIDSystemInfo/Supplement");
        /// <summary>
        /// A font counts as embedded when Engine.FontFileKeys finds at least one font file entry.
        /// Setting the property goes through Engine.SetFontEmbedded.
        /// </summary>
        public unsafe bool Embedded { get => Engine.FontFileKeys(m_pNObj).Count > 0; set => Engine.SetFontEmbedded(m_pNObj, value); }
        /// <summary>
        /// True only for an embedded font whose /BaseFont differs from the face name the engine
        /// resolves.
        /// </summary>
        public unsafe bool EmbeddedOnly => Embedded && Engine.Get<string>(m_pNObj, "/BaseFont") != FontFace;
        public unsafe string FontFace => Engine.FontFace(m_pNObj);
        public unsafe GdiInterop.LOGFONT GetWinLogFont() => Engine.FontLogFont(m_pNObj);
        public unsafe void SetFontFile(string sFontFile) => Engine.SetFontFile(m_pNObj, sFontFile);
        public unsafe void SetWinLogFont(GdiInterop.LOGFONT logFont) => Engine.SetFontLogFont(m_pNObj, logFont);
        public unsafe PDF_FONT_TYPE Type => Engine.FontType(m_pNObj);
    }

    /// <summary>
    /// Font resources of the document, counted under "Font" with the same count and refresh pair as
    /// CImages.
    /// </summary>
    class CFonts : IFonts
    {
        private unsafe SX_PDF_LIB.IFonts* m_pNObj;

        internal unsafe CFonts(SX_PDF_LIB.IFonts* pFonts)
        {
            m_pNObj = pFonts;
        }

        public unsafe ulong Count => Engine.ResourceCount(m_pNObj, "Font", false);
        /// <summary>
        /// Reads the setting as a nullable value, so a missing "FontEmbedding" entry reports
        /// PDF_FONT_EMB_ORIGINAL.
        /// </summary>
        public unsafe PDF_FONT_EMB Embedding { get => Engine.Get<PDF_FONT_EMB?>(m_pNObj, "FontEmbedding") ?? PDF_FONT_EMB.PDF_FONT_EMB_ORIGINAL; set => Engine.Set(m_pNObj, "FontEmbedding", value); }
        public unsafe IFontItem GetItem(ulong iIndex) => new CFontItem(Engine.ResourceItem<SX_PDF_LIB.IFontItem>(m_pNObj, "Font", iIndex));
        public unsafe void Refresh() => Engine.ResourceCount(m_pNObj, "Font", true);
    }

    /// <summary>
    /// Layer groups of the document. Items are addressed by index, and handles are turned into
    /// indices first.
    /// </summary>
    class CLayerGroups : ILayerGroups
    {
        private unsafe SX_PDF_LIB.ILayerGroups* m_pNObj;

        internal unsafe CLayerGroups(SX_PDF_LIB.ILayerGroups* pNObj)
        {
            m_pNObj = pNObj;
        }

        public unsafe ulong Add(string sName, bool bVisible) => Engine.LayerGroupAdd(m_pNObj, sName, bVisible);
        public unsafe ILayerGroup GetItem(ulong iIndex) => new CLayerGroup(Engine.LayerGroupItem(m_pNObj, iIndex));
        /// <summary>
        /// Converts the handle to an index and then builds the wrapper from that index.
        /// </summary>
        public unsafe ILayerGroup GetItemByHandle(IntPtr hLayerGroup) => GetItem(Engine.LayerGroupIndex(m_pNObj, (SX_PDF_LIB.ILayerGroup*)hLayerGroup));
        public unsafe ulong IndexOf(ILayerGroup pLayerGroup) => Engine.LayerGroupIndex(m_pNObj, ((CLayerGroup)pLayerGroup).m_pNObj);
        /// <summary>
        /// bRemoveContent is passed through, to choose whether the group's content is removed along
        /// with the group.
        /// </summary>
        public unsafe void Remove(ulong iIndex, bool bRemoveContent) => Engine.LayerGroupRemove(m_pNObj, iIndex, bRemoveContent);
    }

    /// <summary>
    /// One embedded file. The name, data and parameters live in its file specification, with the
    /// bytes under /EF/F.
    /// </summary>
    class CEmbFile : IEmbFile
    {
        internal unsafe SX_PDF_LIB.IEmbFile* m_pNObj;

        internal unsafe CEmbFile(SX_PDF_LIB.IEmbFile* pNObj)
        {
            m_pNObj = pNObj;
        }

        public unsafe void GetData(Stream pData) => Engine.GetData(m_pNObj, "/EF/F", CIStreamWrapper.Create(pData));
        /// <summary>
        /// Prefers the /UF name and falls back to /F. Writing goes through Engine.SetEmbFileName.
        /// </summary>
        public unsafe string Name { set { Engine.SetEmbFileName(m_pNObj, value); } get { return Engine.Get<string>(m_pNObj, "/UF") ?? Engine.Get<string>(m_pNObj, "/F"); } }
        /// <summary>
        /// Reading uses the generic GetData on /EF/F, while writing uses Engine.SetEmbFileData.
        /// </summary>
        public unsafe void SetData(Stream pData) => Engine.SetEmbFileData(m_pNObj, CIStreamWrapper.Create(pData));
        /// <summary>
        /// Size and Time read the /Size and /ModDate entries of the embedded stream's /Params.
        /// </summary>
        public unsafe ulong Size => Engine.Get<ulong>(m_pNObj, "/EF/F/Params/Size");
        public unsafe DateTime Time => Engine.Get<DateTime>(m_pNObj, "/EF/F/Params/ModDate");
    }

    /// <summary>
    /// Embedded files of the document, addressed by index through the EmbFile engine calls.
    /// </summary>
    class CEmbFiles : IEmbFiles
    {
        private unsafe SX_PDF_LIB.IEmbFiles* m_pNObj;

        internal unsafe CEmbFiles(SX_PDF_LIB.IEmbFiles* pNObj)
        {
            m_pNObj = pNObj;
        }

        public unsafe ulong Add() => Engine.EmbFileAdd(m_pNObj);
        public unsafe IEmbFile GetItem(ulong iIndex) => new CEmbFile(Engine.EmbFileItem(m_pNObj, iIndex));
        public unsafe ulong IndexOf(IEmbFile pEF) => Engine.EmbFileIndex(m_pNObj, ((CEmbFile)pEF).m_pNObj);
        public unsafe void Remove(ulong iIndex) => Engine.EmbFileRemove(m_pNObj, iIndex);
    }

  
    /// <summary>
    /// One open document and the entry point for everything below it. Pages, Images, Fonts,
    /// LayerGroups and EmbFiles reinterpret this pointer, while the other parts are fetched through
    /// their own Engine calls.
    /// </summary>
    class CDocument : IDocument
    {
        internal unsafe SX_PDF_LIB.IDocument* m_pNObj = null;

        internal unsafe CDocument(SX_PDF_LIB.IDocument* pDoc)
        {
            m_pNObj = pDoc;
        }

        /// <summary>
        /// Shared by every Load overload. The password root is only created when an IPassword is
        /// given, and it is freed in finally even if loading throws.
        /// </summary>
        private unsafe void Load(Stream pStream, string sPath, string sPass, IPassword pPass, IProgress pProg)
        {
            PasswordRoot sPassRoot;
            // sPassRoot is a stack local, and its address is passed to the engine, so it is valid
            // only for this call.
            PasswordRoot* pPassRoot = pPass == null ? null : Module1.CreatePasswordRoot(&sPassRoot, pPass);
            try
            {
                // A path takes precedence: the stream is wrapped only when sPath is null.
                CNPDFProgressWrapper.Run(pProg, p => Engine.Load(m_pNObj, sPath, sPath == null ? CIStreamWrapper.Create(pStream) : null, sPass, pPassRoot, p));
            }
            finally
            {
                if (pPassRoot != null)
                {
                    Module1.FreePasswordRoot(pPassRoot);
                }
            }
        }

        /// <summary>
        /// Shared by every Save overload, including the PDF/A ones. The signature wrapper is
        /// created before saving and freed in finally.
        /// </summary>
        private unsafe void Save(Stream pStream, string sPath, IProgress pProg, ISignature pSign, bool bPDFA, PDF_A_OPTIONS eOptions = 0)
        {
            // PDF/A options are written to the document only for PDF/A saves; plain saves leave
            // the setting as it is.
            if (bPDFA)
            {
                Engine.Set(m_pNObj, "PDFAOptions", eOptions);
            }
            CNPDFSignatureWrapper* pSignature = CNPDFSignatureWrapper.Create(pSign);
            try
            {
                // As in Load, a stream wrapper is made only when no path is given.
                CNPDFProgressWrapper.Run(pProg, p => Engine.Save(m_pNObj, sPath, sPath == null ? CIStreamWrapper.Create(pStream) : null, p, pSignature, bPDFA));
            }
            finally
            {
                CNPDFSignatureWrapper.Free(pSignature);
            }
        }

        /// <summary>
        /// The Stream overloads pass a null path and the string overloads a null stream, which is
        /// what makes the shared methods choose their source.
        /// </summary>
        public void Load(Stream pStream, string sPass, IPassword pPass, IProgress pProg) => Load(pStream, null, sPass, pPass, pProg);
        public void LoadForIncUpdate(Stream pStream, string sPass, IPassword pPass, IProgress pProg) => Load(pStream, null, sPass, pPass, pProg);
        public void Load(string sPath, string sPass, IPassword pPass, IProgress pProg) => Load(null, sPath, sPass, pPass, pProg);
        public void LoadForIncUpdate(string sPath, string sPass, IPassword pPass, IProgress pProg) => Load(null, sPath, sPass, pPass, pProg);
        public void Save(Stream pStream, IProgress pProg, ISignature pSign) => Save(pStream, null, pProg, pSign, false);
        public void SaveWithUpdate(Stream pStream, IProgress pProg, ISignature pSign) => Save(pStream, null, pProg, pSign, false);
        public void Save(string sPath, IProgress pProg, ISignature pSign) => Save(null, sPath, pProg, pSign, false);
        public void SaveWithUpdate(string sOrigPath, string sPath, IProgress pProg, ISignature pSign) => Save(null, sPath, pProg, pSign, false);
        /// <summary>
        /// The PDF/A saves pass true and forward their options; every other public Save passes
        /// false.
        /// </summary>
        public void SavePDFA(Stream pStream, PDF_A_OPTIONS eOptions, IProgress pProg, ISignature pSign) => Save(pStream, null, pProg, pSign, true, eOptions);
        public void SavePDFA(string sPath, PDF_A_OPTIONS eOptions, IProgress pProg, ISignature pSign) => Save(null, sPath, pProg, pSign, true, eOptions);
        public unsafe void Clear() => Engine.Clear(m_pNObj);
        public unsafe void GetMetaData(Stream pMetaData) => Engine.GetData(m_pNObj, "/Metadata", CIStreamWrapper.Create(pMetaData));
        public unsafe void SetMetaData(Stream pMetaData) => Engine.SetData(m_pNObj, "/Metadata", CIStreamWrapper.Create(pMetaData));
        /// <summary>
        /// The XFA form data is read and written as the stream at /AcroForm/XFA.
        /// </summary>
        public unsafe void GetXFA(Stream pXFA) => Engine.GetData(m_pNObj, "/AcroForm/XFA", CIStreamWrapper.Create(pXFA));
        public unsafe void SetXFA(Stream pXFA) => Engine.SetData(m_pNObj, "/AcroForm/XFA", CIStreamWrapper.Create(pXFA));
        public unsafe IPages Pages => new CPages((SX_PDF_LIB.IPages*)m_pNObj);
        public unsafe IPDFPrinter PDFPrinter => new CPDFPrinter(Engine.Printer(m_pNObj));
        /// <summary>
        /// Document info is fetched as the "Info" part through Engine.Part.
        /// </summary>
        public unsafe IDocumentInfo DocumentInfo => new CDocumentInfo(Engine.Part<SX_PDF_LIB.IDocumentInfo>(m_pNObj, "Info"));
        public unsafe ISecurityInfo SecurityInfo => new CSecurityInfo(Engine.SecurityInfo(m_pNObj));

        public unsafe string JScript { get => Engine.GetJScript(m_pNObj); set => Engine.SetJScript(m_pNObj, value); }

        public unsafe IBookmarks Bookmarks => new CBookmarks(Engine.Bookmarks(m_pNObj));
        public unsafe IFormFields FormFields => new CFormFields(Engine.FormFields(m_pNObj));
        public unsafe IImages Images => new CImages((SX_PDF_LIB.IImages*)m_pNObj);
        public unsafe IFonts Fonts => new CFonts((SX_PDF_LIB.IFonts*)m_pNObj);
        public unsafe ILayerGroups LayerGroups => new CLayerGroups((SX_PDF_LIB.ILayerGroups*)m_pNObj);
        public unsafe IEmbFiles EmbFiles => new CEmbFiles((SX_PDF_LIB.IEmbFiles*)m_pNObj);
        public unsafe IPDFConverter PDFConverter => new CPDFConverter(Engine.Converter(m_pNObj));
        public unsafe IActions GetActions(PDF_EVENT_TYPE eType) => new CActions(Engine.Actions(m_pNObj, eType));
        public unsafe void PrepareCombine() => Engine.PrepareCombine(m_pNObj);
        /// <summary>
        /// The source must be a CDocument. Its native pointer and the raw integer flags go straight
        /// to Engine.Combine.
        /// </summary>
        public unsafe void Combine(IDocument pSourceDocument, int eFlags) => Engine.Combine(m_pNObj, ((CDocument)pSourceDocument).m_pNObj, eFlags);
        public unsafe IntPtr GetHandle(ulong iNum) => Engine.GetHandle(m_pNObj, iNum);

        /// <summary>
        /// These three switches are engine settings stored under their own names.
        /// </summary>
        public unsafe bool EnableCompressedSave { get => Engine.Get<bool>(m_pNObj, "EnableCompressedSave"); set => Engine.Set(m_pNObj, "EnableCompressedSave", value); }

        public unsafe bool EnableQuickLoad { get => Engine.Get<bool>(m_pNObj, "EnableQuickLoad"); set => Engine.Set(m_pNObj, "EnableQuickLoad", value); }

        public unsafe bool LockSource { get => Engine.Get<bool>(m_pNObj, "LockSource"); set => Engine.Set(m_pNObj, "LockSource", value); }
    }

    /// <summary>
    /// All open documents. Each document is addressed by index, and AddDocument and RemoveDocument
    /// convert between wrappers and indices.
    /// </summary>
    class CDocuments : IDocuments
    {
        internal unsafe SX_PDF_LIB.IDocuments* m_pNObj;

        internal unsafe CDocuments(SX_PDF_LIB.IDocuments* pDoc)
        {
            m_pNObj = pDoc;
        }

        public unsafe ulong Count => Engine.DocCount(m_pNObj);
        public unsafe ulong Add() => Engine.DocAdd(m_pNObj);
        /// <summary>
        /// Creates a document and wraps it, assuming Add returns the new document's index.
        /// </summary>
        public unsafe IDocument AddDocument() => GetItem(Add());
        public unsafe IDocument GetItem(ulong iIndex) => new CDocument(Engine.DocItem(m_pNObj, iIndex));
        public unsafe ulong IndexOf(IDocument pDoc) => Engine.DocIndexOf(m_pNObj, ((CDocument)pDoc).m_pNObj);
        public unsafe void Remove(ulong iIndex) => Engine.DocRemove(m_pNObj, iIndex);
        /// <summary>
        /// Looks up the index first, so passing a document that is not in the list gives Remove
        /// whatever index DocIndexOf returns for it.
        /// </summary>
        public unsafe void RemoveDocument(IDocument pDocument) => Remove(IndexOf(pDocument));

        public unsafe void SetResDirectory(string sResDirectory) => Engine.SetResDirectory(m_pNObj, sResDirectory);
    }

}
