using System;
using System.Drawing;
using System.IO;
using System.Drawing.Imaging;
using SX_PDF_LIB_NET.Native;
using System.Runtime.InteropServices;
using Engine = SX_PDF_LIB.Engine;

namespace SX_PDF_LIB_NET
{
    class CAnnotationsList : IAnnotationsList
    {
        internal unsafe SX_PDF_LIB.IAnnotationsList* m_pNObj;

        internal unsafe CAnnotationsList(SX_PDF_LIB.IAnnotationsList* pNObj)
        {
            m_pNObj = pNObj;
        }

        public unsafe void Attach(IAnnotation pItem) { Engine.ListAttach(m_pNObj, ((CAnnotation)pItem).m_pNObj); }

        public unsafe void Detach(IAnnotation pItem) { Engine.ListDetach(m_pNObj, ((CAnnotation)pItem).m_pNObj); }

        public unsafe bool InList(IAnnotation pItem) { return Engine.ListInList(m_pNObj, ((CAnnotation)pItem).m_pNObj); }
    }


    class CFieldsList : IFieldsList
    {
        internal unsafe SX_PDF_LIB.IFieldsList* m_pNObj;

        internal unsafe CFieldsList(SX_PDF_LIB.IFieldsList* pNObj)
        {
            m_pNObj = pNObj;
        }

        public unsafe void Attach(IFieldItem pItem) { Engine.ListAttach(m_pNObj, ((CFieldItem)pItem).m_pNObj); }

        public unsafe void Detach(IFieldItem pItem) { Engine.ListDetach(m_pNObj, ((CFieldItem)pItem).m_pNObj); }

        public unsafe bool InList(IFieldItem pItem) { return Engine.ListInList(m_pNObj, ((CFieldItem)pItem).m_pNObj); }
    }


    class CLayerGroupsList : ILayerGroupsList
    {
        internal unsafe SX_PDF_LIB.ILayerGroupsList* m_pNObj;

        internal unsafe CLayerGroupsList(SX_PDF_LIB.ILayerGroupsList* pNObj)
        {
            m_pNObj = pNObj;
        }

        public unsafe void Attach(ILayerGroup pItem) { Engine.ListAttach(m_pNObj, ((CLayerGroup)pItem).m_pNObj); }

        public unsafe void Detach(ILayerGroup pItem) { Engine.ListDetach(m_pNObj, ((CLayerGroup)pItem).m_pNObj); }

        public unsafe bool InList(ILayerGroup pItem) { return Engine.ListInList(m_pNObj, ((CLayerGroup)pItem).m_pNObj); }
    }

    class CAnnotations : IAnnotations
    {
        private unsafe SX_PDF_LIB.IAnnotations* m_pNObj;

        internal unsafe CAnnotations(SX_PDF_LIB.IAnnotations* pNObj)
        {
            m_pNObj = pNObj;
        }

        public unsafe ulong Add(PDF_ANNOTATION_TYPE eType) { return Engine.AnnotIndexOf(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_NONE, Engine.AnnotAdd(m_pNObj, eType)); }

        public unsafe ulong AddControl(string sFieldName, PDF_CONTROL_TYPE eType) { return Engine.AddControl(m_pNObj, sFieldName, eType); }

        public unsafe ulong Count { get { return Engine.AnnotCount(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_NONE); } }

        // An object of the wrapper class of the annotation's kind.
        public unsafe IAnnotation GetItem(ulong iIndex)
        {
            SX_PDF_LIB.IAnnotation* p = Engine.AnnotItem(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_NONE, iIndex);
            switch (Engine.AnnotType(p))
            {
                case PDF_ANNOTATION_TYPE.PDF_ANNOTATION_LINK: return new CLink(p);
                case PDF_ANNOTATION_TYPE.PDF_ANNOTATION_COMMENT: return new CComment(p);
                case PDF_ANNOTATION_TYPE.PDF_ANNOTATION_STAMP: return new CStamp(p);
                case PDF_ANNOTATION_TYPE.PDF_ANNOTATION_CONTROL: return CControlConstructor.Create(p);
                case PDF_ANNOTATION_TYPE.PDF_ANNOTATION_WATERMARK: return new CWatermark(p);
                case PDF_ANNOTATION_TYPE.PDF_ANNOTATION_ATTACHMENT: return new CAttachment(p);
                case PDF_ANNOTATION_TYPE.PDF_ANNOTATION_SOUND: return new CSound(p);
                case PDF_ANNOTATION_TYPE.PDF_ANNOTATION_MOVIE: return new CMovie(p);
                case PDF_ANNOTATION_TYPE.PDF_ANNOTATION_3D: return new C3DArtwork(p);
                case PDF_ANNOTATION_TYPE.PDF_ANNOTATION_FREETEXT: return new CFreeText(p);
                case PDF_ANNOTATION_TYPE.PDF_ANNOTATION_LINE: return new CLine(p);
                case PDF_ANNOTATION_TYPE.PDF_ANNOTATION_SQUARE: return new CSquare(p);
                case PDF_ANNOTATION_TYPE.PDF_ANNOTATION_CIRCLE: return new CCircle(p);
                case PDF_ANNOTATION_TYPE.PDF_ANNOTATION_POLYGON: return new CPolygon(p);
                case PDF_ANNOTATION_TYPE.PDF_ANNOTATION_POLYLINE: return new CPolyLine(p);
                case PDF_ANNOTATION_TYPE.PDF_ANNOTATION_HIGHLIGHT: return new CHighlight(p);
                case PDF_ANNOTATION_TYPE.PDF_ANNOTATION_UNDERLINE: return new CUnderline(p);
                case PDF_ANNOTATION_TYPE.PDF_ANNOTATION_SQUIGGLY: return new CSquiggly(p);
                case PDF_ANNOTATION_TYPE.PDF_ANNOTATION_STRIKEOUT: return new CStrikeOut(p);
                case PDF_ANNOTATION_TYPE.PDF_ANNOTATION_CARET: return new CCaret(p);
                case PDF_ANNOTATION_TYPE.PDF_ANNOTATION_INK: return new CInk(p);
                case PDF_ANNOTATION_TYPE.PDF_ANNOTATION_SCREEN: return new CScreen(p);
                case PDF_ANNOTATION_TYPE.PDF_ANNOTATION_REDACT: return new CMarkupAnnotation(p);
                default: return new CAnnotation(p);
            }
        }

        // The handle must be one of this page's annotations: else PDF_OUTOFRANGE.
        public unsafe IAnnotation GetItemByHandle(IntPtr hAnnotation) { return GetItem(Engine.AnnotIndexOf(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_NONE, (SX_PDF_LIB.IAnnotation*)hAnnotation)); }

        public unsafe PDF_ANNOTATION_TYPE GetItemType(ulong iIndex) { return Engine.AnnotType(Engine.AnnotItem(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_NONE, iIndex)); }

        public unsafe ulong IndexOf(IAnnotation pAction) { return Engine.AnnotIndexOf(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_NONE, ((CAnnotation)pAction).m_pNObj); }

        public unsafe void Remove(ulong iIndex) { Engine.AnnotRemove(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_NONE, iIndex); }
    }
    class CMarkupAnnotation : CAnnotation, IMarkupAnnotation
    {
        internal unsafe CMarkupAnnotation(SX_PDF_LIB.IAnnotation *pNObj)
            : base(pNObj)
        {
        }

        public unsafe string Author { get { return Engine.Get<string>(m_pNObj, "/T"); } set { Engine.Set(m_pNObj, "/T", value); } }

        public unsafe PDF_Color Color { get { return Engine.Get<PDF_Color>(m_pNObj, "/C"); } set { Engine.Set(m_pNObj, "/C", value); } }

        // Percent; /CA is 0..1 and 1 when absent.
        public unsafe ulong Opacity { get { return Engine.Get<string>(m_pNObj, "/CA") == null ? 100 : (ulong)Math.Round(Engine.Get<double>(m_pNObj, "/CA") * 100); } set { Engine.Set(m_pNObj, "/CA", value / 100.0); } }

        public unsafe PDF_Rect PopupRectArea { get { return Engine.Get<PDF_Rect>(m_pNObj, "/Popup/Rect"); } set { Engine.Set(Engine.Popup(m_pNObj), "/Rect", value); } }

        public unsafe string Subject { get { return Engine.Get<string>(m_pNObj, "/Subj"); } set { Engine.Set(m_pNObj, "/Subj", value); } }
    }
    
    class CTextInfo : CFormControl, ITextInfo
    {
        internal unsafe CTextInfo(SX_PDF_LIB.IFormControl* pNObj)
            : base((SX_PDF_LIB.IAnnotation*)pNObj)
        {
        }

        // Text field flags (/Ff): Multiline 4096, Password 8192, FileSelect 1 << 20, DoNotSpellCheck 1 << 22,
        // DoNotScroll 1 << 23, Comb 1 << 24, RichText 1 << 25.
        public unsafe Boolean Comb { get { return Engine.GetFlag(Engine.FieldOf(m_pNObj), "/Ff", 1 << 24); } set { Engine.SetFlag(Engine.FieldOf(m_pNObj), "/Ff", 1 << 24, value); } }

        public unsafe Boolean FileSelect { get { return Engine.GetFlag(Engine.FieldOf(m_pNObj), "/Ff", 1 << 20); } set { Engine.SetFlag(Engine.FieldOf(m_pNObj), "/Ff", 1 << 20, value); } }

        public unsafe UInt64 MaxLen { get { return Engine.Get<UInt64>(Engine.FieldOf(m_pNObj), "/MaxLen"); } set { Engine.Set(Engine.FieldOf(m_pNObj), "/MaxLen", value); } }

        public unsafe Boolean Multiline { get { return Engine.GetFlag(Engine.FieldOf(m_pNObj), "/Ff", 4096); } set { Engine.SetFlag(Engine.FieldOf(m_pNObj), "/Ff", 4096, value); } }

        public unsafe Boolean Password { get { return Engine.GetFlag(Engine.FieldOf(m_pNObj), "/Ff", 8192); } set { Engine.SetFlag(Engine.FieldOf(m_pNObj), "/Ff", 8192, value); } }

        public unsafe Boolean RichText { get { return Engine.GetFlag(Engine.FieldOf(m_pNObj), "/Ff", 1 << 25); } set { Engine.SetFlag(Engine.FieldOf(m_pNObj), "/Ff", 1 << 25, value); } }

        public unsafe Boolean Scroll { get { return !Engine.GetFlag(Engine.FieldOf(m_pNObj), "/Ff", 1 << 23); } set { Engine.SetFlag(Engine.FieldOf(m_pNObj), "/Ff", 1 << 23, !value); } }

        public unsafe Boolean SpellCheck { get { return !Engine.GetFlag(Engine.FieldOf(m_pNObj), "/Ff", 1 << 22); } set { Engine.SetFlag(Engine.FieldOf(m_pNObj), "/Ff", 1 << 22, !value); } }

        public unsafe String Value { get { return Engine.Get<string>(Engine.FieldOf(m_pNObj), "/V"); } set { Engine.SetValue(m_pNObj, value); } }
    }

    class CSignatureInfo : CFormControl, ISignatureInfo
    {
        internal unsafe CSignatureInfo(SX_PDF_LIB.IFormControl* pNObj)
            : base((SX_PDF_LIB.IAnnotation*)pNObj)
        {
        }

        // Signing is a stand-in: the certificate store behind CertContext is Windows', so the context is
        // only kept, nothing is signed, and a signature that is there (/V /Contents) cannot be verified.
        public unsafe IntPtr CertContext { get { return Engine.Get<IntPtr>(m_pNObj, "CertContext"); } set { Engine.Set(m_pNObj, "CertContext", value); } }

        public unsafe PDF_CERT_STATUS CertStatus { get { return Status == PDF_SIGN_STATUS.PDF_SIGN_STATUS_UNSIGNED ? PDF_CERT_STATUS.PDF_CERT_STATUS_UNDEFINED : PDF_CERT_STATUS.PDF_CERT_STATUS_INVALID; } }

        public unsafe String ContactInfo { get { return Engine.Get<string>(Engine.FieldOf(m_pNObj), "/V/ContactInfo"); } set { Engine.Set(Engine.FieldOf(m_pNObj), "/V/ContactInfo", value); } }

        public unsafe String Location { get { return Engine.Get<string>(Engine.FieldOf(m_pNObj), "/V/Location"); } set { Engine.Set(Engine.FieldOf(m_pNObj), "/V/Location", value); } }

        public unsafe String Name { get { return Engine.Get<string>(Engine.FieldOf(m_pNObj), "/V/Name") ?? FieldName; } }

        public unsafe String Reason { get { return Engine.Get<string>(Engine.FieldOf(m_pNObj), "/V/Reason"); } set { Engine.Set(Engine.FieldOf(m_pNObj), "/V/Reason", value); } }

        public unsafe PDF_SIGN_TYPE SignType { get { return Engine.SignType(m_pNObj); } set { Engine.SetSignType(m_pNObj, value); } }

        public unsafe DateTime SigningTime { get { return Engine.Get<DateTime>(Engine.FieldOf(m_pNObj), "/V/M"); } }

        public unsafe PDF_SIGN_STATUS Status { get { return Engine.Get<string>(Engine.FieldOf(m_pNObj), "/V/Contents") == null ? PDF_SIGN_STATUS.PDF_SIGN_STATUS_UNSIGNED : PDF_SIGN_STATUS.PDF_SIGN_STATUS_INVALID; } }
    }

    class CButtonInfo : CFormControl, IButtonInfo
    {
        internal unsafe CButtonInfo(SX_PDF_LIB.IFormControl* pNObj)
            : base((SX_PDF_LIB.IAnnotation*)pNObj)
        {
        }

        public unsafe bool Checked { get { return Engine.Get<string>(m_pNObj, "/AS") == ExportValue; } set { Engine.SetValue(m_pNObj, value ? ExportValue : "Off"); } }

        public unsafe string ExportValue { get { return Engine.OnState(m_pNObj); } set { Engine.SetOnState(m_pNObj, value); } }

        public unsafe bool InUnison { get { return Engine.GetFlag(Engine.FieldOf(m_pNObj), "/Ff", 1 << 25); } set { Engine.SetFlag(Engine.FieldOf(m_pNObj), "/Ff", 1 << 25, value); } }

        public unsafe bool NoToggleToOff { get { return Engine.GetFlag(Engine.FieldOf(m_pNObj), "/Ff", 16384); } set { Engine.SetFlag(Engine.FieldOf(m_pNObj), "/Ff", 16384, value); } }

        public unsafe string TextLabel { get { return Engine.Get<string>(m_pNObj, "/MK/CA"); } set { Engine.Set(m_pNObj, "/MK/CA", value); } }
    }

    class CChoiceInfo : CFormControl, IChoiceInfo
    {
        internal unsafe CChoiceInfo(SX_PDF_LIB.IFormControl* pNObj)
            : base((SX_PDF_LIB.IAnnotation*)pNObj)
        {
        }

        // Items are the field's /Opt [export title] pairs; choice flags (/Ff): Edit 1 << 18, Sort 1 << 19,
        // MultiSelect 1 << 21, DoNotSpellCheck 1 << 22, CommitOnSelChange 1 << 26.
        public unsafe ulong Add(string sTitle, string sExportValue) { return Engine.ChoiceAdd(m_pNObj, sTitle, sExportValue); }

        public unsafe bool CommitOnSelChange { get { return Engine.GetFlag(Engine.FieldOf(m_pNObj), "/Ff", 1 << 26); } set { Engine.SetFlag(Engine.FieldOf(m_pNObj), "/Ff", 1 << 26, value); } }

        public unsafe bool Editable { get { return Engine.GetFlag(Engine.FieldOf(m_pNObj), "/Ff", 1 << 18); } set { Engine.SetFlag(Engine.FieldOf(m_pNObj), "/Ff", 1 << 18, value); } }

        public unsafe string GetItemExportValue(ulong iItem) { return Engine.ChoiceItem(m_pNObj, iItem, 0); }

        public unsafe bool GetItemSelState(ulong iItem) { return Engine.ChoiceSelected(m_pNObj, iItem); }

        public unsafe string GetItemTitle(ulong iItem) { return Engine.ChoiceItem(m_pNObj, iItem, 1); }

        public unsafe ulong ItemsCount { get { return Engine.ChoiceCount(m_pNObj); } }

        public unsafe void Move(ulong iMoveItem, ulong iBeforeItem) { Engine.ChoiceMove(m_pNObj, iMoveItem, iBeforeItem, false); }

        public unsafe bool MultiSelect { get { return Engine.GetFlag(Engine.FieldOf(m_pNObj), "/Ff", 1 << 21); } set { Engine.SetFlag(Engine.FieldOf(m_pNObj), "/Ff", 1 << 21, value); } }

        public unsafe void Remove(ulong iIndex) { Engine.ChoiceMove(m_pNObj, iIndex, 0, true); }

        public unsafe ulong SelectedItem { get { return Engine.ChoiceSelectedItem(m_pNObj); } set { Engine.ChoiceSelect(m_pNObj, value, true, true); } }

        public unsafe void SetItemSelState(ulong iItem, bool bSelected) { Engine.ChoiceSelect(m_pNObj, iItem, bSelected, !MultiSelect); }

        public unsafe bool Sort { get { return Engine.GetFlag(Engine.FieldOf(m_pNObj), "/Ff", 1 << 19); } set { Engine.SetFlag(Engine.FieldOf(m_pNObj), "/Ff", 1 << 19, value); } }

        public unsafe bool SpellCheck { get { return !Engine.GetFlag(Engine.FieldOf(m_pNObj), "/Ff", 1 << 22); } set { Engine.SetFlag(Engine.FieldOf(m_pNObj), "/Ff", 1 << 22, !value); } }
    }

    class CControlConstructor
    {
        private CControlConstructor()
        {
        }

        internal static unsafe CFormControl Create(SX_PDF_LIB.IAnnotation* pNObj)
        {
            switch (Engine.ControlType(pNObj))
            {
                case PDF_CONTROL_TYPE.PDF_CONTROL_TYPE_EDIT:
                    return new CTextInfo((SX_PDF_LIB.IFormControl*)pNObj);
                case PDF_CONTROL_TYPE.PDF_CONTROL_TYPE_LISTBOX:
                case PDF_CONTROL_TYPE.PDF_CONTROL_TYPE_COMBOBOX:
                    return new CChoiceInfo((SX_PDF_LIB.IFormControl*)pNObj);
                case PDF_CONTROL_TYPE.PDF_CONTROL_TYPE_SIGNATURE:
                    return new CSignatureInfo((SX_PDF_LIB.IFormControl*)pNObj);
            }
            return new CButtonInfo((SX_PDF_LIB.IFormControl*)pNObj);
        }
    }

    class CControls : IControls
    {
        private unsafe SX_PDF_LIB.IControls* m_pNObj;

        internal unsafe CControls(SX_PDF_LIB.IControls* pNObj)
        {
            m_pNObj = pNObj;
        }

        // The new widget is the page's last one.
        public unsafe ulong Add(string sFieldName, PDF_CONTROL_TYPE eType)
        {
            Engine.AddControl(m_pNObj, sFieldName, eType);
            return Count - 1;
        }

        public unsafe ulong Count { get { return (ulong)Engine.Controls(m_pNObj).Count; } }

        public unsafe IFormControl GetItem(ulong iIndex) { return CControlConstructor.Create((SX_PDF_LIB.IAnnotation*)Engine.At(Engine.Controls(m_pNObj), iIndex)); }

        public unsafe ulong IndexOf(IFormControl pControl) { return (ulong)Engine.Controls(m_pNObj).IndexOf((IntPtr)((CFormControl)pControl).m_pNObj); }

        public unsafe void Remove(ulong iIndex) { Engine.RemoveControl(m_pNObj, iIndex); }
    }

    class CLink : CAnnotation, ILink
    {
        internal unsafe CLink(SX_PDF_LIB.IAnnotation *pNObj)
            : base(pNObj)
        {
        }

        // /H highlight mode, /BS border style and width, /C colour.
        public unsafe PDF_LinkDesign Design
        {
            get { return new PDF_LinkDesign { eHighlightMode = Engine.GetName<PDF_HIGHLIGHT_MODE>(m_pNObj, "/H"), eBorderStyle = Engine.GetName<PDF_BORDER_STYLE>(m_pNObj, "/BS/S"), dBorderWidth = Engine.Get<double>(m_pNObj, "/BS/W"), sBorderColor = Engine.Get<PDF_Color>(m_pNObj, "/C") }; }
            set { Engine.SetName(m_pNObj, "/H", value.eHighlightMode); Engine.SetName(m_pNObj, "/BS/S", value.eBorderStyle); Engine.Set(m_pNObj, "/BS/W", value.dBorderWidth); Engine.Set(m_pNObj, "/C", value.sBorderColor); }
        }

        public unsafe ILinkDest Destination { get { return new CLinkDest((SX_PDF_LIB.ILinkDest*)m_pNObj); } }

        public unsafe ISelection GetNonRectArea() { return new CSelection(Engine.QuadSelection(m_pNObj)); }
    }

    class CComment : CMarkupAnnotation, IComment
    {
        internal unsafe CComment(SX_PDF_LIB.IAnnotation *pNObj)
            : base(pNObj)
        {
        }

        public unsafe PDF_COMMENT_TYPE IconType { get { return Engine.GetName<PDF_COMMENT_TYPE>(m_pNObj, "/Name"); } set { Engine.SetName(m_pNObj, "/Name", value); } }

        // The icon's name as it stands in /Name (IconType is UNDEFINED for a name of no icon type).
        public unsafe string Name { get { return Engine.Get<string>(m_pNObj, "/Name"); } set { Engine.SetPdfName(m_pNObj, "/Name", value); } }
    }

    class CStamp : CMarkupAnnotation, IStamp
    {
        internal unsafe CStamp(SX_PDF_LIB.IAnnotation *pNObj)
            : base(pNObj)
        {
        }

        public unsafe PDF_STAMP_TYPE AppearanceType { get { return Engine.GetName<PDF_STAMP_TYPE>(m_pNObj, "/Name"); } set { Engine.SetName(m_pNObj, "/Name", value); } }

        public unsafe String Name { get { return Engine.Get<string>(m_pNObj, "/Name"); } set { Engine.SetPdfName(m_pNObj, "/Name", value); } }
    }

    class CWatermark : CAnnotation, IWatermark
    {
        internal unsafe CWatermark(SX_PDF_LIB.IAnnotation* pNObj)
            : base(pNObj)
        {
        }

        // Placed on the page by /FixedPrint, at HAlign and VAlign (fractions of the page's width and height): setting one aligns.
        public unsafe Boolean Align { get { return Engine.Get<string>(m_pNObj, "/FixedPrint") != null; } set { Engine.SetPdfName(m_pNObj, value ? "/FixedPrint/Type" : "/FixedPrint", value ? "FixedPrint" : null); } }

        public unsafe Double HAlign { get { return Engine.Get<double>(m_pNObj, "/FixedPrint/H"); } set { Align = true; Engine.Set(m_pNObj, "/FixedPrint/H", value); } }

        public unsafe Double VAlign { get { return Engine.Get<double>(m_pNObj, "/FixedPrint/V"); } set { Align = true; Engine.Set(m_pNObj, "/FixedPrint/V", value); } }
    }

    class CAttachment : CMarkupAnnotation, IAttachment
    {
        internal unsafe CAttachment(SX_PDF_LIB.IAnnotation *pNObj)
            : base(pNObj)
        {
        }

        // The file specification /FS: its /F path and its embedded file /EF /F.
        public unsafe string FilePath { get { return Engine.Get<string>(m_pNObj, "/FS/F"); } set { Engine.Set(m_pNObj, "/FS/F", value); } }

        public unsafe void GetData(System.IO.Stream pData) { Engine.GetData(m_pNObj, "/FS/EF/F", CIStreamWrapper.Create(pData)); }

        public unsafe PDF_ATTACHMENT_TYPE IconType { get { return Engine.GetName<PDF_ATTACHMENT_TYPE>(m_pNObj, "/Name"); } set { Engine.SetName(m_pNObj, "/Name", value); } }

        public unsafe string Name { get { return Engine.Get<string>(m_pNObj, "/Name"); } set { Engine.SetPdfName(m_pNObj, "/Name", value); } }

        public unsafe void SetData(System.IO.Stream pData) { Engine.SetData(m_pNObj, "/FS/EF/F", CIStreamWrapper.Create(pData)); }
    }

    class CSound : CMarkupAnnotation, ISound
    {
        internal unsafe CSound(SX_PDF_LIB.IAnnotation *pNObj)
            : base(pNObj)
        {
        }

        // The sound stream /Sound: its samples, /R rate and /F external file.
        public unsafe String FilePath { get { return Engine.Get<string>(m_pNObj, "/Sound/F"); } set { Engine.Set(m_pNObj, "/Sound/F", value); } }

        public unsafe void GetData(System.IO.Stream pData) { Engine.GetData(m_pNObj, "/Sound", CIStreamWrapper.Create(pData)); }

        public unsafe PDF_SOUND_TYPE IconType { get { return Engine.GetName<PDF_SOUND_TYPE>(m_pNObj, "/Name"); } set { Engine.SetName(m_pNObj, "/Name", value); } }

        public unsafe String Name { get { return Engine.Get<string>(m_pNObj, "/Name"); } set { Engine.SetPdfName(m_pNObj, "/Name", value); } }

        public unsafe Double Rate { get { return Engine.Get<double>(m_pNObj, "/Sound/R"); } set { Engine.Set(m_pNObj, "/Sound/R", value); } }

        // A new stream: the rate and file path are carried over to it.
        public unsafe void SetData(System.IO.Stream pData)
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

        // The movie's file specification /Movie /F: its path and embedded file.
        public unsafe string FilePath { get { return Engine.Get<string>(m_pNObj, "/Movie/F/F"); } set { Engine.Set(m_pNObj, "/Movie/F/F", value); } }

        public unsafe void GetData(System.IO.Stream pData) { Engine.GetData(m_pNObj, "/Movie/F/EF/F", CIStreamWrapper.Create(pData)); }

        public unsafe void SetData(System.IO.Stream pData) { Engine.SetData(m_pNObj, "/Movie/F/EF/F", CIStreamWrapper.Create(pData)); }
    }

    class CTextMarkupAnnotation : CMarkupAnnotation, ITextMarkupAnnotation
    {
        internal unsafe CTextMarkupAnnotation(SX_PDF_LIB.IAnnotation *pNObj)
            : base(pNObj)
        {
        }

        public unsafe ISelection GetMarkupArea() { return new CSelection(Engine.QuadSelection(m_pNObj)); }

        public unsafe void Refresh( Boolean bClearOnly) { Engine.RefreshMarkup(m_pNObj, bClearOnly); }
    }

    class CAttachments : IAttachments
    {
        private unsafe SX_PDF_LIB.IAttachments* m_pNObj;

        internal unsafe CAttachments(SX_PDF_LIB.IAttachments* pNObj)
        {
            m_pNObj = pNObj;
        }

        public unsafe ulong Add() { return Engine.AnnotIndexOf(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_ATTACHMENT, Engine.AnnotAdd(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_ATTACHMENT)); }

        public unsafe ulong Count { get { return Engine.AnnotCount(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_ATTACHMENT); } }

        public unsafe IAttachment GetItem(ulong iIndex) { return new CAttachment(Engine.AnnotItem(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_ATTACHMENT, iIndex)); }

        public unsafe ulong IndexOf(IAttachment pAttachment) { return Engine.AnnotIndexOf(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_ATTACHMENT, ((CAnnotation)pAttachment).m_pNObj); }

        public unsafe void Remove(ulong iIndex) { Engine.AnnotRemove(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_ATTACHMENT, iIndex); }
    }

    class CWatermarks : IWatermarks
    {
        private unsafe SX_PDF_LIB.IWatermarks* m_pNObj;

        internal unsafe CWatermarks(SX_PDF_LIB.IWatermarks* pNObj)
        {
            m_pNObj = pNObj;
        }

        public unsafe UInt64 Add() { return Engine.AnnotIndexOf(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_WATERMARK, Engine.AnnotAdd(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_WATERMARK)); }

        public unsafe UInt64 Count { get { return Engine.AnnotCount(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_WATERMARK); } }

        public unsafe IWatermark GetItem(UInt64 iIndex) { return new CWatermark(Engine.AnnotItem(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_WATERMARK, iIndex)); }

        public unsafe UInt64 IndexOf(IWatermark pWatermark) { return Engine.AnnotIndexOf(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_WATERMARK, ((CAnnotation)pWatermark).m_pNObj); }

        public unsafe void Remove(UInt64 iIndex) { Engine.AnnotRemove(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_WATERMARK, iIndex); }
    }

    class CSounds : ISounds
    {
        private unsafe SX_PDF_LIB.ISounds* m_pNObj;

        internal unsafe CSounds(SX_PDF_LIB.ISounds* pNObj)
        {
            m_pNObj = pNObj;
        }

        public unsafe UInt64 Add() { return Engine.AnnotIndexOf(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_SOUND, Engine.AnnotAdd(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_SOUND)); }

        public unsafe UInt64 Count { get { return Engine.AnnotCount(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_SOUND); } }

        public unsafe ISound GetItem(UInt64 iIndex) { return new CSound(Engine.AnnotItem(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_SOUND, iIndex)); }

        public unsafe UInt64 IndexOf(ISound pSound) { return Engine.AnnotIndexOf(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_SOUND, ((CAnnotation)pSound).m_pNObj); }

        public unsafe void Remove(UInt64 iIndex) { Engine.AnnotRemove(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_SOUND, iIndex); }
    }

    class CStamps : IStamps
    {
        private unsafe SX_PDF_LIB.IStamps* m_pNObj;

        internal unsafe CStamps(SX_PDF_LIB.IStamps* pNObj)
        {
            m_pNObj = pNObj;
        }

        public unsafe UInt64 Add() { return Engine.AnnotIndexOf(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_STAMP, Engine.AnnotAdd(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_STAMP)); }

        public unsafe UInt64 Count { get { return Engine.AnnotCount(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_STAMP); } }

        public unsafe IStamp GetItem(UInt64 iIndex) { return new CStamp(Engine.AnnotItem(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_STAMP, iIndex)); }

        public unsafe UInt64 IndexOf(IStamp pStamp) { return Engine.AnnotIndexOf(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_STAMP, ((CAnnotation)pStamp).m_pNObj); }

        public unsafe void Remove(UInt64 iIndex) { Engine.AnnotRemove(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_STAMP, iIndex); }
    }

    class CMovies : IMovies
    {
        private unsafe SX_PDF_LIB.IMovies* m_pNObj;

        internal unsafe CMovies(SX_PDF_LIB.IMovies* pNObj)
        {
            m_pNObj = pNObj;
        }

        public unsafe ulong Add() { return Engine.AnnotIndexOf(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_MOVIE, Engine.AnnotAdd(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_MOVIE)); }

        public unsafe ulong Count { get { return Engine.AnnotCount(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_MOVIE); } }

        public unsafe IMovie GetItem(ulong iIndex) { return new CMovie(Engine.AnnotItem(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_MOVIE, iIndex)); }

        public unsafe ulong IndexOf(IMovie pMovie) { return Engine.AnnotIndexOf(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_MOVIE, ((CAnnotation)pMovie).m_pNObj); }

        public unsafe void Remove(ulong iIndex) { Engine.AnnotRemove(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_MOVIE, iIndex); }
    }

    class CComments : IComments
    {
        private unsafe SX_PDF_LIB.IComments* m_pNObj;

        internal unsafe CComments(SX_PDF_LIB.IComments* pNObj)
        {
            m_pNObj = pNObj;
        }

        public unsafe ulong Add() { return Engine.AnnotIndexOf(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_COMMENT, Engine.AnnotAdd(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_COMMENT)); }

        public unsafe ulong Count { get { return Engine.AnnotCount(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_COMMENT); } }

        public unsafe IComment GetItem(ulong iIndex) { return new CComment(Engine.AnnotItem(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_COMMENT, iIndex)); }

        public unsafe ulong IndexOf(IComment pComment) { return Engine.AnnotIndexOf(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_COMMENT, ((CAnnotation)pComment).m_pNObj); }

        public unsafe void Remove(ulong iIndex) { Engine.AnnotRemove(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_COMMENT, iIndex); }
    }

    class CLinks : ILinks
    {
        private unsafe SX_PDF_LIB.ILinks* m_pNObj;

        internal unsafe CLinks(SX_PDF_LIB.ILinks* pNObj)
        {
            m_pNObj = pNObj;
        }

        public unsafe ulong Add() { return Engine.AnnotIndexOf(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_LINK, Engine.AnnotAdd(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_LINK)); }

        public unsafe ulong Count { get { return Engine.AnnotCount(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_LINK); } }

        public unsafe ILink GetItem(ulong iIndex) { return new CLink(Engine.AnnotItem(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_LINK, iIndex)); }

        public unsafe ulong IndexOf(ILink pLink) { return Engine.AnnotIndexOf(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_LINK, ((CAnnotation)pLink).m_pNObj); }

        public unsafe void Remove(ulong iIndex) { Engine.AnnotRemove(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_LINK, iIndex); }
    }

    class CHighlight : CTextMarkupAnnotation, IHighlight
    {
        internal unsafe CHighlight(SX_PDF_LIB.IAnnotation *pNObj)
            : base(pNObj)
        {
        }
    }

    class CHighlights : IHighlights
    {
        private unsafe SX_PDF_LIB.IHighlights* m_pNObj;

        internal unsafe CHighlights(SX_PDF_LIB.IHighlights* pNObj)
        {
            m_pNObj = pNObj;
        }

        public unsafe ulong Add() { return Engine.AnnotIndexOf(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_HIGHLIGHT, Engine.AnnotAdd(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_HIGHLIGHT)); }

        public unsafe ulong Count { get { return Engine.AnnotCount(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_HIGHLIGHT); } }

        public unsafe IHighlight GetItem(ulong iIndex) { return new CHighlight(Engine.AnnotItem(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_HIGHLIGHT, iIndex)); }

        public unsafe ulong IndexOf(IHighlight pHighlight) { return Engine.AnnotIndexOf(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_HIGHLIGHT, ((CAnnotation)pHighlight).m_pNObj); }

        public unsafe void Remove(ulong iIndex) { Engine.AnnotRemove(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_HIGHLIGHT, iIndex); }
    }

    class CUnderline : CTextMarkupAnnotation, IUnderline
    {
        internal unsafe CUnderline(SX_PDF_LIB.IAnnotation *pNObj)
            : base(pNObj)
        {
        }
    }

    class CUnderlines : IUnderlines
    {
        private unsafe SX_PDF_LIB.IUnderlines* m_pNObj;

        internal unsafe CUnderlines(SX_PDF_LIB.IUnderlines* pNObj)
        {
            m_pNObj = pNObj;
        }

        public unsafe UInt64 Add() { return Engine.AnnotIndexOf(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_UNDERLINE, Engine.AnnotAdd(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_UNDERLINE)); }

        public unsafe UInt64 Count { get { return Engine.AnnotCount(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_UNDERLINE); } }

        public unsafe IUnderline GetItem(UInt64 iIndex) { return new CUnderline(Engine.AnnotItem(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_UNDERLINE, iIndex)); }

        public unsafe UInt64 IndexOf(IUnderline pUnderline) { return Engine.AnnotIndexOf(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_UNDERLINE, ((CAnnotation)pUnderline).m_pNObj); }

        public unsafe void Remove(UInt64 iIndex) { Engine.AnnotRemove(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_UNDERLINE, iIndex); }
    }

    class CSquiggly : CTextMarkupAnnotation, ISquiggly
    {
        internal unsafe CSquiggly(SX_PDF_LIB.IAnnotation *pNObj)
            : base(pNObj)
        {
        }
    }

    class CSquigglies : ISquigglies
    {
        private unsafe SX_PDF_LIB.ISquigglies* m_pNObj;

        internal unsafe CSquigglies(SX_PDF_LIB.ISquigglies* pNObj)
        {
            m_pNObj = pNObj;
        }

        public unsafe UInt64 Add() { return Engine.AnnotIndexOf(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_SQUIGGLY, Engine.AnnotAdd(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_SQUIGGLY)); }

        public unsafe UInt64 Count { get { return Engine.AnnotCount(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_SQUIGGLY); } }

        public unsafe ISquiggly GetItem(UInt64 iIndex) { return new CSquiggly(Engine.AnnotItem(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_SQUIGGLY, iIndex)); }

        public unsafe UInt64 IndexOf(ISquiggly pSquiggly) { return Engine.AnnotIndexOf(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_SQUIGGLY, ((CAnnotation)pSquiggly).m_pNObj); }

        public unsafe void Remove(UInt64 iIndex) { Engine.AnnotRemove(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_SQUIGGLY, iIndex); }
    }

    class CStrikeOut : CTextMarkupAnnotation, IStrikeOut
    {
        internal unsafe CStrikeOut(SX_PDF_LIB.IAnnotation *pNObj)
            : base(pNObj)
        {
        }
    }

    class CStrikeOuts : IStrikeOuts
    {
        private unsafe SX_PDF_LIB.IStrikeOuts* m_pNObj;

        internal unsafe CStrikeOuts(SX_PDF_LIB.IStrikeOuts* pNObj)
        {
            m_pNObj = pNObj;
        }

        public unsafe UInt64 Add() { return Engine.AnnotIndexOf(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_STRIKEOUT, Engine.AnnotAdd(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_STRIKEOUT)); }

        public unsafe UInt64 Count { get { return Engine.AnnotCount(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_STRIKEOUT); } }

        public unsafe IStrikeOut GetItem(UInt64 iIndex) { return new CStrikeOut(Engine.AnnotItem(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_STRIKEOUT, iIndex)); }

        public unsafe UInt64 IndexOf(IStrikeOut pStrikeOut) { return Engine.AnnotIndexOf(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_STRIKEOUT, ((CAnnotation)pStrikeOut).m_pNObj); }

        public unsafe void Remove(UInt64 iIndex) { Engine.AnnotRemove(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_STRIKEOUT, iIndex); }
    }

    class CCaret : CMarkupAnnotation, ICaret
    {
        internal unsafe CCaret(SX_PDF_LIB.IAnnotation *pNObj)
            : base(pNObj)
        {
        }

        public unsafe PDF_CARET_SYMBOL CaretSymbol { get { return Engine.GetName<PDF_CARET_SYMBOL>(m_pNObj, "/Sy"); } set { Engine.SetName(m_pNObj, "/Sy", value); } }

        public unsafe PDF_Rect Margins { get { return Engine.Margins(Engine.Get<PDF_Rect>(m_pNObj, "/RD")); } set { Engine.Set(m_pNObj, "/RD", Engine.Margins(value)); } }

        public unsafe void SetTextPos(ulong uPos) { Engine.CaretTextPos(m_pNObj, uPos); }
    }

    class CCarets : ICarets
    {
        private unsafe SX_PDF_LIB.ICarets* m_pNObj;

        internal unsafe CCarets(SX_PDF_LIB.ICarets* pNObj)
        {
            m_pNObj = pNObj;
        }

        public unsafe ulong Add() { return Engine.AnnotIndexOf(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_CARET, Engine.AnnotAdd(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_CARET)); }

        public unsafe ulong Count { get { return Engine.AnnotCount(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_CARET); } }

        public unsafe ICaret GetItem(ulong iIndex) { return new CCaret(Engine.AnnotItem(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_CARET, iIndex)); }

        public unsafe ulong IndexOf(ICaret pCaret) { return Engine.AnnotIndexOf(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_CARET, ((CAnnotation)pCaret).m_pNObj); }

        public unsafe void Remove(ulong iIndex) { Engine.AnnotRemove(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_CARET, iIndex); }
    }

    class CLine : CMarkupAnnotation, ILine
    {
        internal unsafe CLine(SX_PDF_LIB.IAnnotation* pNObj)
            : base(pNObj)
        {
        }

        public unsafe PDF_LINE_ENDING_STYLE EndLineEndingStyle { get { return Engine.GetName<PDF_LINE_ENDING_STYLE>(m_pNObj, "/LE", 1); } set { Engine.SetName(m_pNObj, "/LE", value, 1); } }

        public unsafe PDF_Pos EndPoint { get { return Engine.GetPoint(m_pNObj, "/L", -1, 1); } set { Engine.SetPoint(m_pNObj, "/L", -1, 1, value, false); } }

        public unsafe bool HasInterior { get { return Engine.Get<string>(m_pNObj, "/IC") != null; } }

        public unsafe PDF_Color InteriorColor { get { return Engine.Get<PDF_Color>(m_pNObj, "/IC"); } set { Engine.Set(m_pNObj, "/IC", value); } }

        public unsafe PDF_LINE_ENDING_STYLE StartLineEndingStyle { get { return Engine.GetName<PDF_LINE_ENDING_STYLE>(m_pNObj, "/LE", 0); } set { Engine.SetName(m_pNObj, "/LE", value, 0); } }

        public unsafe PDF_Pos StartPoint { get { return Engine.GetPoint(m_pNObj, "/L", -1, 0); } set { Engine.SetPoint(m_pNObj, "/L", -1, 0, value, false); } }

        public unsafe double Width { get { return Engine.Get<double>(m_pNObj, "/BS/W"); } set { Engine.Set(m_pNObj, "/BS/W", value); } }
    }

    class CLines : ILines
    {
        unsafe private SX_PDF_LIB.ILines* m_pNObj;

        unsafe internal CLines(SX_PDF_LIB.ILines* pNObj)
        {
            m_pNObj = pNObj;
        }

        public unsafe ulong Add() { return Engine.AnnotIndexOf(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_LINE, Engine.AnnotAdd(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_LINE)); }

        public unsafe ulong Count { get { return Engine.AnnotCount(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_LINE); } }

        public unsafe ILine GetItem(ulong iIndex) { return new CLine(Engine.AnnotItem(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_LINE, iIndex)); }

        public unsafe ulong IndexOf(ILine pLine) { return Engine.AnnotIndexOf(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_LINE, ((CAnnotation)pLine).m_pNObj); }

        public unsafe void Remove(ulong iIndex) { Engine.AnnotRemove(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_LINE, iIndex); }
    }

    class CSquare : CMarkupAnnotation, ISquare
    {
        internal unsafe CSquare(SX_PDF_LIB.IAnnotation* pNObj)
            : base(pNObj)
        {
        }

        public unsafe Double BorderEffectIntensity { get { return Engine.Get<double>(m_pNObj, "/BE/I"); } set { Engine.Set(m_pNObj, "/BE/I", value); } }

        public unsafe PDF_BORDER_EFFECT_STYLE BorderEffectStyle { get { return Engine.GetName<PDF_BORDER_EFFECT_STYLE>(m_pNObj, "/BE/S"); } set { Engine.SetName(m_pNObj, "/BE/S", value); } }

        public unsafe Double BorderWidth { get { return Engine.Get<double>(m_pNObj, "/BS/W"); } set { Engine.Set(m_pNObj, "/BS/W", value); } }

        public unsafe Boolean HasInterior { get { return Engine.Get<string>(m_pNObj, "/IC") != null; } }

        public unsafe PDF_Color InteriorColor { get { return Engine.Get<PDF_Color>(m_pNObj, "/IC"); } set { Engine.Set(m_pNObj, "/IC", value); } }

        public unsafe PDF_Rect Margins { get { return Engine.Margins(Engine.Get<PDF_Rect>(m_pNObj, "/RD")); } set { Engine.Set(m_pNObj, "/RD", Engine.Margins(value)); } }
    }

    class CSquares : ISquares
    {
        unsafe private SX_PDF_LIB.ISquares* m_pNObj;

        unsafe internal CSquares(SX_PDF_LIB.ISquares* pNObj)
        {
            m_pNObj = pNObj;
        }

        public unsafe UInt64 Add() { return Engine.AnnotIndexOf(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_SQUARE, Engine.AnnotAdd(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_SQUARE)); }

        public unsafe UInt64 Count { get { return Engine.AnnotCount(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_SQUARE); } }

        public unsafe ISquare GetItem(UInt64 iIndex) { return new CSquare(Engine.AnnotItem(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_SQUARE, iIndex)); }

        public unsafe UInt64 IndexOf(ISquare pSquare) { return Engine.AnnotIndexOf(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_SQUARE, ((CAnnotation)pSquare).m_pNObj); }

        public unsafe void Remove(UInt64 iIndex) { Engine.AnnotRemove(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_SQUARE, iIndex); }
    }

    class CCircle : CMarkupAnnotation, ICircle
    {
        internal unsafe CCircle(SX_PDF_LIB.IAnnotation* pNObj)
            : base(pNObj)
        {
        }

        public unsafe double BorderEffectIntensity { get { return Engine.Get<double>(m_pNObj, "/BE/I"); } set { Engine.Set(m_pNObj, "/BE/I", value); } }

        public unsafe PDF_BORDER_EFFECT_STYLE BorderEffectStyle { get { return Engine.GetName<PDF_BORDER_EFFECT_STYLE>(m_pNObj, "/BE/S"); } set { Engine.SetName(m_pNObj, "/BE/S", value); } }

        public unsafe double BorderWidth { get { return Engine.Get<double>(m_pNObj, "/BS/W"); } set { Engine.Set(m_pNObj, "/BS/W", value); } }

        public unsafe bool HasInterior { get { return Engine.Get<string>(m_pNObj, "/IC") != null; } }

        public unsafe PDF_Color InteriorColor { get { return Engine.Get<PDF_Color>(m_pNObj, "/IC"); } set { Engine.Set(m_pNObj, "/IC", value); } }

        public unsafe PDF_Rect Margins { get { return Engine.Margins(Engine.Get<PDF_Rect>(m_pNObj, "/RD")); } set { Engine.Set(m_pNObj, "/RD", Engine.Margins(value)); } }
    }

    class CCircles : ICircles
    {
        private unsafe SX_PDF_LIB.ICircles* m_pNObj;

        internal unsafe CCircles(SX_PDF_LIB.ICircles* pNObj)
        {
            m_pNObj = pNObj;
        }

        public unsafe ulong Add() { return Engine.AnnotIndexOf(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_CIRCLE, Engine.AnnotAdd(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_CIRCLE)); }

        public unsafe ulong Count { get { return Engine.AnnotCount(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_CIRCLE); } }

        public unsafe ICircle GetItem(ulong iIndex) { return new CCircle(Engine.AnnotItem(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_CIRCLE, iIndex)); }

        public unsafe ulong IndexOf(ICircle pCircle) { return Engine.AnnotIndexOf(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_CIRCLE, ((CAnnotation)pCircle).m_pNObj); }

        public unsafe void Remove(ulong iIndex) { Engine.AnnotRemove(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_CIRCLE, iIndex); }
    }

    class CPolygon : CMarkupAnnotation, IPolygon
    {
        internal unsafe CPolygon(SX_PDF_LIB.IAnnotation *pNObj)
            : base(pNObj)
        {
        }

        public unsafe Double BorderEffectIntensity { get { return Engine.Get<double>(m_pNObj, "/BE/I"); } set { Engine.Set(m_pNObj, "/BE/I", value); } }

        public unsafe PDF_BORDER_EFFECT_STYLE BorderEffectStyle { get { return Engine.GetName<PDF_BORDER_EFFECT_STYLE>(m_pNObj, "/BE/S"); } set { Engine.SetName(m_pNObj, "/BE/S", value); } }

        public unsafe Double BorderWidth { get { return Engine.Get<double>(m_pNObj, "/BS/W"); } set { Engine.Set(m_pNObj, "/BS/W", value); } }

        public unsafe PDF_Pos GetVertex(UInt64 uIndex) { return Engine.GetPoint(m_pNObj, "/Vertices", -1, uIndex); }

        public unsafe Boolean HasInterior { get { return Engine.Get<string>(m_pNObj, "/IC") != null; } }

        public unsafe void InsertVertex(UInt64 uIndex, PDF_Pos vertex) { Engine.SetPoint(m_pNObj, "/Vertices", -1, uIndex, vertex, true); }

        public unsafe PDF_Color InteriorColor { get { return Engine.Get<PDF_Color>(m_pNObj, "/IC"); } set { Engine.Set(m_pNObj, "/IC", value); } }

        public unsafe void RemoveVertex(UInt64 uIndex) { Engine.RemovePoint(m_pNObj, "/Vertices", -1, uIndex); }

        public unsafe void SetVertex(UInt64 uIndex, PDF_Pos vertex) { Engine.SetPoint(m_pNObj, "/Vertices", -1, uIndex, vertex, false); }

        public unsafe UInt64 VertexCount { get { return Engine.PointCount(m_pNObj, "/Vertices", -1); } }
    }

    class CPolygons : IPolygons
    {
        private unsafe SX_PDF_LIB.IPolygons* m_pNObj;

        internal unsafe CPolygons(SX_PDF_LIB.IPolygons* pNObj)
        {
            m_pNObj = pNObj;
        }

        public unsafe UInt64 Add() { return Engine.AnnotIndexOf(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_POLYGON, Engine.AnnotAdd(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_POLYGON)); }

        public unsafe UInt64 Count { get { return Engine.AnnotCount(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_POLYGON); } }

        public unsafe IPolygon GetItem(UInt64 iIndex) { return new CPolygon(Engine.AnnotItem(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_POLYGON, iIndex)); }

        public unsafe UInt64 IndexOf(IPolygon pPolygon) { return Engine.AnnotIndexOf(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_POLYGON, ((CAnnotation)pPolygon).m_pNObj); }

        public unsafe void Remove(UInt64 iIndex) { Engine.AnnotRemove(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_POLYGON, iIndex); }
    }

    class CPolyLine : CMarkupAnnotation, IPolyLine
    {
        internal unsafe CPolyLine(SX_PDF_LIB.IAnnotation *pNObj)
            : base(pNObj)
        {
        }

        public unsafe Double BorderWidth { get { return Engine.Get<double>(m_pNObj, "/BS/W"); } set { Engine.Set(m_pNObj, "/BS/W", value); } }

        public unsafe PDF_LINE_ENDING_STYLE EndLineEndingStyle { get { return Engine.GetName<PDF_LINE_ENDING_STYLE>(m_pNObj, "/LE", 1); } set { Engine.SetName(m_pNObj, "/LE", value, 1); } }

        public unsafe PDF_Pos GetVertex(UInt64 uIndex) { return Engine.GetPoint(m_pNObj, "/Vertices", -1, uIndex); }

        public unsafe Boolean HasInterior { get { return Engine.Get<string>(m_pNObj, "/IC") != null; } }

        public unsafe void InsertVertex(UInt64 uIndex, ref PDF_Pos vertex) { Engine.SetPoint(m_pNObj, "/Vertices", -1, uIndex, vertex, true); }

        public unsafe PDF_Color InteriorColor { get { return Engine.Get<PDF_Color>(m_pNObj, "/IC"); } set { Engine.Set(m_pNObj, "/IC", value); } }

        public unsafe void RemoveVertex(UInt64 uIndex) { Engine.RemovePoint(m_pNObj, "/Vertices", -1, uIndex); }

        public unsafe void SetVertex(UInt64 uIndex, ref PDF_Pos vertex) { Engine.SetPoint(m_pNObj, "/Vertices", -1, uIndex, vertex, false); }

        public unsafe PDF_LINE_ENDING_STYLE StartLineEndingStyle { get { return Engine.GetName<PDF_LINE_ENDING_STYLE>(m_pNObj, "/LE", 0); } set { Engine.SetName(m_pNObj, "/LE", value, 0); } }

        public unsafe UInt64 VertexCount { get { return Engine.PointCount(m_pNObj, "/Vertices", -1); } }
    }

    class CPolyLines : IPolyLines
    {
        private unsafe SX_PDF_LIB.IPolyLines* m_pNObj;

        internal unsafe CPolyLines(SX_PDF_LIB.IPolyLines* pNObj)
        {
            m_pNObj = pNObj;
        }

        public unsafe UInt64 Add() { return Engine.AnnotIndexOf(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_POLYLINE, Engine.AnnotAdd(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_POLYLINE)); }

        public unsafe UInt64 Count { get { return Engine.AnnotCount(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_POLYLINE); } }

        public unsafe IPolyLine GetItem(UInt64 iIndex) { return new CPolyLine(Engine.AnnotItem(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_POLYLINE, iIndex)); }

        public unsafe UInt64 IndexOf(IPolyLine pPolyLine) { return Engine.AnnotIndexOf(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_POLYLINE, ((CAnnotation)pPolyLine).m_pNObj); }

        public unsafe void Remove(UInt64 iIndex) { Engine.AnnotRemove(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_POLYLINE, iIndex); }
    }

    class CFreeText : CMarkupAnnotation, IFreeText
    {
        internal unsafe CFreeText(SX_PDF_LIB.IAnnotation *pNObj)
            : base(pNObj)
        {
        }

        public unsafe double BorderEffectIntensity { get { return Engine.Get<double>(m_pNObj, "/BE/I"); } set { Engine.Set(m_pNObj, "/BE/I", value); } }

        public unsafe PDF_BORDER_EFFECT_STYLE BorderEffectStyle { get { return Engine.GetName<PDF_BORDER_EFFECT_STYLE>(m_pNObj, "/BE/S"); } set { Engine.SetName(m_pNObj, "/BE/S", value); } }

        public unsafe double BorderWidth { get { return Engine.Get<double>(m_pNObj, "/BS/W"); } set { Engine.Set(m_pNObj, "/BS/W", value); } }

        // The callout line /CL: start, knee and end points ((0, 0) when there is none; a two-point /CL has no knee).
        public unsafe PDF_Pos CalloutEndPoint
        {
            get { ulong n = Engine.PointCount(m_pNObj, "/CL", -1); return n > 1 ? Engine.GetPoint(m_pNObj, "/CL", -1, n - 1) : new PDF_Pos(); }
            set { Engine.SetPoint(m_pNObj, "/CL", -1, 2, value, false); }
        }

        public unsafe PDF_Pos CalloutKneePoint { get { return Engine.PointCount(m_pNObj, "/CL", -1) > 2 ? Engine.GetPoint(m_pNObj, "/CL", -1, 1) : new PDF_Pos(); } set { Engine.SetPoint(m_pNObj, "/CL", -1, 1, value, false); } }

        public unsafe PDF_Pos CalloutStartPoint { get { return Engine.PointCount(m_pNObj, "/CL", -1) > 0 ? Engine.GetPoint(m_pNObj, "/CL", -1, 0) : new PDF_Pos(); } set { Engine.SetPoint(m_pNObj, "/CL", -1, 0, value, false); } }

        // Kept whole in the entry /SXFont of the annotation.
        public unsafe GdiInterop.LOGFONT Font { get { return Engine.Get<GdiInterop.LOGFONT>(m_pNObj, "/SXFont"); } set { Engine.Set(m_pNObj, "/SXFont", value); } }

        public unsafe bool HasInterior { get { return Engine.Get<string>(m_pNObj, "/IC") != null; } }

        public unsafe PDF_Color InteriorColor { get { return Engine.Get<PDF_Color>(m_pNObj, "/IC"); } set { Engine.Set(m_pNObj, "/IC", value); } }

        public unsafe PDF_LINE_ENDING_STYLE LineEndingStyle { get { return Engine.GetName<PDF_LINE_ENDING_STYLE>(m_pNObj, "/LE"); } set { Engine.SetName(m_pNObj, "/LE", value); } }

        public unsafe PDF_Rect Margins { get { return Engine.Margins(Engine.Get<PDF_Rect>(m_pNObj, "/RD")); } set { Engine.Set(m_pNObj, "/RD", Engine.Margins(value)); } }

        public unsafe PDF_HALIGN TextAlignment { get { return Engine.Get<PDF_HALIGN>(m_pNObj, "/Q"); } set { Engine.Set(m_pNObj, "/Q", value); } }
    }

    class CFreeTexts : IFreeTexts
    {
        private unsafe SX_PDF_LIB.IFreeTexts* m_pNObj;

        internal unsafe CFreeTexts(SX_PDF_LIB.IFreeTexts* pNObj)
        {
            m_pNObj = pNObj;
        }

        public unsafe ulong Add() { return Engine.AnnotIndexOf(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_FREETEXT, Engine.AnnotAdd(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_FREETEXT)); }

        public unsafe ulong Count { get { return Engine.AnnotCount(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_FREETEXT); } }

        public unsafe IFreeText GetItem(ulong iIndex) { return new CFreeText(Engine.AnnotItem(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_FREETEXT, iIndex)); }

        public unsafe ulong IndexOf(IFreeText pFreeText) { return Engine.AnnotIndexOf(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_FREETEXT, ((CAnnotation)pFreeText).m_pNObj); }

        public unsafe void Remove(ulong iIndex) { Engine.AnnotRemove(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_FREETEXT, iIndex); }
    }

    class CInk : CMarkupAnnotation, IInk
    {
        internal unsafe CInk(SX_PDF_LIB.IAnnotation *pNObj)
            : base(pNObj)
        {
        }

        // The strokes of /InkList, each an array of x y numbers.
        public unsafe PDF_Pos GetPoint(ulong uStrokeIndex, ulong uPointIndex) { return Engine.GetPoint(m_pNObj, "/InkList", (long)uStrokeIndex, uPointIndex); }

        public unsafe ulong GetPointCount(ulong uStrokeIndex) { return Engine.PointCount(m_pNObj, "/InkList", (long)uStrokeIndex); }

        public unsafe void InsertPoint(ulong uStrokeIndex, ulong uPointIndex, PDF_Pos point) { Engine.SetPoint(m_pNObj, "/InkList", (long)uStrokeIndex, uPointIndex, point, true); }

        public unsafe void InsertStroke(ulong uStrokeIndex) { Engine.InsertStroke(m_pNObj, uStrokeIndex); }

        public unsafe void RemovePoint(ulong uStrokeIndex, ulong uPointIndex) { Engine.RemovePoint(m_pNObj, "/InkList", (long)uStrokeIndex, uPointIndex); }

        public unsafe void RemoveStroke(ulong uStrokeIndex) { Engine.RemoveStroke(m_pNObj, uStrokeIndex); }

        public unsafe void SetPoint(ulong uStrokeIndex, ulong uPointIndex, PDF_Pos point) { Engine.SetPoint(m_pNObj, "/InkList", (long)uStrokeIndex, uPointIndex, point, false); }

        public unsafe ulong StrokeCount { get { return Engine.StrokeCount(m_pNObj); } }

        public unsafe double StrokeWidth { get { return Engine.Get<double>(m_pNObj, "/BS/W"); } set { Engine.Set(m_pNObj, "/BS/W", value); } }
    }

    class CInks : IInks
    {
        private unsafe SX_PDF_LIB.IInks* m_pNObj;

        internal unsafe CInks(SX_PDF_LIB.IInks* pNObj)
        {
            m_pNObj = pNObj;
        }

        public unsafe ulong Add() { return Engine.AnnotIndexOf(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_INK, Engine.AnnotAdd(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_INK)); }

        public unsafe ulong Count { get { return Engine.AnnotCount(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_INK); } }

        public unsafe IInk GetItem(ulong iIndex) { return new CInk(Engine.AnnotItem(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_INK, iIndex)); }

        public unsafe ulong IndexOf(IInk pInk) { return Engine.AnnotIndexOf(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_INK, ((CAnnotation)pInk).m_pNObj); }

        public unsafe void Remove(ulong iIndex) { Engine.AnnotRemove(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_INK, iIndex); }
    }

    class CScreen : CMarkupAnnotation, IScreen
    {
        internal unsafe CScreen(SX_PDF_LIB.IAnnotation *pNObj)
            : base(pNObj)
        {
        }

        // The media clip of the rendition action /A: its file specification /D and content type /CT.
        public unsafe String FilePath { get { return Engine.Get<string>(m_pNObj, "/A/R/C/D/F"); } set { Engine.Set(m_pNObj, "/A/R/C/D/F", value); } }

        public unsafe void GetData(System.IO.Stream pData) { Engine.GetData(m_pNObj, "/A/R/C/D/EF/F", CIStreamWrapper.Create(pData)); }

        public unsafe String MediaType { get { return Engine.Get<string>(m_pNObj, "/A/R/C/CT"); } set { Engine.Set(m_pNObj, "/A/R/C/CT", value); } }

        public unsafe void SetData(System.IO.Stream pData) { Engine.SetData(m_pNObj, "/A/R/C/D/EF/F", CIStreamWrapper.Create(pData)); }

        public unsafe String Title { get { return Engine.Get<string>(m_pNObj, "/T"); } set { Engine.Set(m_pNObj, "/T", value); } }
    }

    class CScreens : IScreens
    {
        private unsafe SX_PDF_LIB.IScreens* m_pNObj;

        internal unsafe CScreens(SX_PDF_LIB.IScreens* pNObj)
        {
            m_pNObj = pNObj;
        }

        public unsafe UInt64 Add() { return Engine.AnnotIndexOf(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_SCREEN, Engine.AnnotAdd(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_SCREEN)); }

        public unsafe UInt64 Count { get { return Engine.AnnotCount(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_SCREEN); } }

        public unsafe IScreen GetItem(UInt64 iIndex) { return new CScreen(Engine.AnnotItem(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_SCREEN, iIndex)); }

        public unsafe UInt64 IndexOf(IScreen pScreen) { return Engine.AnnotIndexOf(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_SCREEN, ((CAnnotation)pScreen).m_pNObj); }

        public unsafe void Remove(UInt64 iIndex) { Engine.AnnotRemove(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_SCREEN, iIndex); }
    }

    class C3DView : I3DView
    {
        internal unsafe SX_PDF_LIB.I3DView* m_pNObj;

        internal unsafe C3DView(SX_PDF_LIB.I3DView* pNObj)
        {
            m_pNObj = pNObj;
        }


        // The entries of a 3D view dictionary.
        public unsafe PDF_Color BackgroundColor { get { return Engine.Get<PDF_Color>(m_pNObj, "/BG/C"); } set { Engine.Set(m_pNObj, "/BG/C", value); } }

        public unsafe PDF_3DMatrix CameraTransformMatrix { get { return Engine.Get<PDF_3DMatrix>(m_pNObj, "/C2W"); } set { Engine.Set(m_pNObj, "/C2W", value); } }

        public unsafe string CameraTransformNodePath { get { return Engine.Get<string>(m_pNObj, "/U3DPath"); } set { Engine.Set(m_pNObj, "/U3DPath", value); } }

        public unsafe PDF_3DVIEW_CAMERA_TRANSFORM_TYPE CameraTransformType { get { return Engine.GetName<PDF_3DVIEW_CAMERA_TRANSFORM_TYPE>(m_pNObj, "/MS"); } set { Engine.SetName(m_pNObj, "/MS", value); } }

        public unsafe string ExternalName { get { return Engine.Get<string>(m_pNObj, "/XN"); } set { Engine.Set(m_pNObj, "/XN", value); } }

        public unsafe double FieldOfView { get { return Engine.Get<double>(m_pNObj, "/P/FOV"); } set { Engine.Set(m_pNObj, "/P/FOV", value); } }

        public unsafe PDF_3DVIEW_LIGHTING_SCHEME LightingScheme { get { return Engine.GetName<PDF_3DVIEW_LIGHTING_SCHEME>(m_pNObj, "/LS/Subtype"); } set { Engine.SetName(m_pNObj, "/LS/Subtype", value); } }

        public unsafe PDF_3DVIEW_PROJECTION_TYPE ProjectionType { get { return Engine.GetName<PDF_3DVIEW_PROJECTION_TYPE>(m_pNObj, "/P/Subtype"); } set { Engine.SetName(m_pNObj, "/P/Subtype", value); } }

        public unsafe PDF_3DVIEW_RENDER_MODE RenderMode { get { return Engine.GetName<PDF_3DVIEW_RENDER_MODE>(m_pNObj, "/RM/Subtype"); } set { Engine.SetName(m_pNObj, "/RM/Subtype", value); } }
    }

    class C3DArtwork : CMarkupAnnotation, I3DArtwork
    {
        internal unsafe C3DArtwork(SX_PDF_LIB.IAnnotation *pNObj)
            : base(pNObj)
        {
        }

        public unsafe I3DView DefaultView { get { return new C3DView(Engine.Child<SX_PDF_LIB.I3DView>(m_pNObj, "/3DV")); } }

        public unsafe void GetData(Stream pData) { Engine.GetData(m_pNObj, "/3DD", CIStreamWrapper.Create(pData)); }

        public unsafe void SetData(Stream pData) { Engine.SetData(m_pNObj, "/3DD", CIStreamWrapper.Create(pData)); }

        public unsafe PDF_Rect ViewBox { get { return Engine.Get<PDF_Rect>(m_pNObj, "/3DB"); } set { Engine.Set(m_pNObj, "/3DB", value); } }
    }

    class C3DArtworks : I3DArtworks
    {
        private unsafe SX_PDF_LIB.I3DArtworks* m_pNObj;

        internal unsafe C3DArtworks(SX_PDF_LIB.I3DArtworks* pNObj)
        {
            m_pNObj = pNObj;
        }

        public unsafe UInt64 Add() { return Engine.AnnotIndexOf(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_3D, Engine.AnnotAdd(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_3D)); }

        public unsafe UInt64 Count { get { return Engine.AnnotCount(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_3D); } }

        public unsafe I3DArtwork GetItem(UInt64 iIndex) { return new C3DArtwork(Engine.AnnotItem(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_3D, iIndex)); }

        public unsafe UInt64 IndexOf(I3DArtwork p3DArtwork) { return Engine.AnnotIndexOf(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_3D, ((CAnnotation)p3DArtwork).m_pNObj); }

        public unsafe void Remove(UInt64 iIndex) { Engine.AnnotRemove(m_pNObj, PDF_ANNOTATION_TYPE.PDF_ANNOTATION_3D, iIndex); }
    }

    class CFormFields : IFormFields
    {
        private unsafe SX_PDF_LIB.IFormFields* m_pNObj;

        internal unsafe CFormFields(SX_PDF_LIB.IFormFields* pNObj)
        {
            m_pNObj = pNObj;
        }

        // Kept with the document; when on, a field's value change draws its widgets' appearances again.
        public virtual unsafe bool AutoRefresh
        {
            get { return Engine.Get<bool>(m_pNObj, "AutoRefresh"); }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                Engine.Set(m_pNObj, "AutoRefresh", value);
            }
        }

        public unsafe ulong Count { get { return (ulong)Engine.Fields(m_pNObj).Count; } }

        // pReserved: the fields of the list only (a CFieldsList), else all.
        public unsafe void ExportFDF(System.IO.Stream pStream, PDF_FDF_OPTIONS eOptions, IFieldsList pReserved) { Engine.ExportForm(m_pNObj, "FDF", CIStreamWrapper.Create(pStream), null, eOptions, pReserved == null ? null : ((CFieldsList)pReserved).m_pNObj); }

        public unsafe void ExportFDF(string sPath, PDF_FDF_OPTIONS eOptions, IFieldsList pReserved) { Engine.ExportForm(m_pNObj, "FDF", null, sPath, eOptions, pReserved == null ? null : ((CFieldsList)pReserved).m_pNObj); }

        // PDF_SUBMIT_DEFAULT: the HTML form format (URL-encoded), every field; its bit is PDF_FDF_EXPORT_ALL's.
        public unsafe string ExportForSubmit(PDF_SUBMIT_OPTIONS eOptions) { return Engine.FormData(m_pNObj, "SUBMIT", (PDF_FDF_OPTIONS)eOptions, null); }

        public unsafe void ExportHTML(System.IO.Stream pStream, PDF_FDF_OPTIONS eOptions, IFieldsList pReserved) { Engine.ExportForm(m_pNObj, "HTML", CIStreamWrapper.Create(pStream), null, eOptions, pReserved == null ? null : ((CFieldsList)pReserved).m_pNObj); }

        public unsafe void ExportHTML(string sPath, PDF_FDF_OPTIONS eOptions, IFieldsList pReserved) { Engine.ExportForm(m_pNObj, "HTML", null, sPath, eOptions, pReserved == null ? null : ((CFieldsList)pReserved).m_pNObj); }

        public unsafe void ExportXFDF(System.IO.Stream pStream, PDF_FDF_OPTIONS eOptions, IFieldsList pReserved) { Engine.ExportForm(m_pNObj, "XFDF", CIStreamWrapper.Create(pStream), null, eOptions, pReserved == null ? null : ((CFieldsList)pReserved).m_pNObj); }

        public unsafe void ExportXFDF(string sPath, PDF_FDF_OPTIONS eOptions, IFieldsList pReserved) { Engine.ExportForm(m_pNObj, "XFDF", null, sPath, eOptions, pReserved == null ? null : ((CFieldsList)pReserved).m_pNObj); }

        public unsafe IFieldItem GetItem(ulong iIndex) { return new CFieldItem((SX_PDF_LIB.IFieldItem*)Engine.At(Engine.Fields(m_pNObj), iIndex)); }

        public unsafe IFieldItem GetItemByHandle(IntPtr hFormField) { return new CFieldItem((SX_PDF_LIB.IFieldItem*)hFormField); }

        public unsafe IFieldsList GetList() { return new CFieldsList((SX_PDF_LIB.IFieldsList*)Engine.NewList()); }

        public unsafe void ImportFDF(System.IO.Stream pStream, PDF_FDF_OPTIONS eOptions, IFieldsList pReserved) { Engine.ImportFDF(m_pNObj, CIStreamWrapper.Create(pStream), null, pReserved == null ? null : ((CFieldsList)pReserved).m_pNObj); }

        public unsafe void ImportFDF(string sPath, PDF_FDF_OPTIONS eOptions, IFieldsList pReserved) { Engine.ImportFDF(m_pNObj, null, sPath, pReserved == null ? null : ((CFieldsList)pReserved).m_pNObj); }

        public unsafe void Refresh() { Engine.RefreshFields(m_pNObj); }

        public unsafe void Reset() { Engine.ResetFields(m_pNObj); }
    }

    class CImageItem : IImageItem
    {
        private unsafe SX_PDF_LIB.IImageItem* m_pNObj;

        internal unsafe CImageItem(SX_PDF_LIB.IImageItem* pNObj)
        {
            m_pNObj = pNObj;
        }

        public unsafe System.Drawing.Bitmap Bitmap { get { return Engine.ImageBitmap(m_pNObj); } set { Engine.SetImageBitmap(m_pNObj, value); } }

        public unsafe PDF_ImageFormat Format { get { return Engine.ImageFormatOf(m_pNObj); } set { Engine.SetImageFormat(m_pNObj, value); } }

        public unsafe ulong Height { get { return Engine.Get<ulong>(m_pNObj, "/Height"); } }

        public unsafe ulong Width { get { return Engine.Get<ulong>(m_pNObj, "/Width"); } }
    }

    class CPicture : IPicture
    {
        internal unsafe SX_PDF_LIB.IPicture* m_pNObj;

        internal unsafe CPicture(SX_PDF_LIB.IPicture* pNObj)
        {
            m_pNObj = pNObj;
        }

        public unsafe IImageItem Image { get { return new CImageItem(Engine.PictureImage(m_pNObj)); } }

        public unsafe PDF_Rect RectArea { get { return Engine.PictureRect(m_pNObj); } set { Engine.SetPictureRect(m_pNObj, value); } }

        public unsafe void get_QuadArea(ref PDF_Quad pquad) { pquad = Engine.PictureQuad(m_pNObj); }
    }

    class CPictures : IPictures
    {
        private unsafe SX_PDF_LIB.IPictures* m_pNObj;

        internal unsafe CPictures(SX_PDF_LIB.IPictures* pNObj)
        {
            m_pNObj = pNObj;
        }

        public unsafe UInt64 Add(Bitmap Bitmap) { return Engine.PictureAdd(m_pNObj, Bitmap); }

        public unsafe UInt64 Count { get { return Engine.PictureCount(m_pNObj); } }

        public unsafe IPicture GetItem(UInt64 iIndex) { return new CPicture(Engine.PictureItem(m_pNObj, iIndex)); }

        public unsafe UInt64 IndexOf(IPicture pPicture) { return Engine.PictureIndex(m_pNObj, ((CPicture)pPicture).m_pNObj); }

        public unsafe void Remove(UInt64 iIndex) { Engine.PictureRemove(m_pNObj, iIndex); }
    }

    class CLayers : ILayers
    {
        internal unsafe SX_PDF_LIB.ILayers* m_pNObj;

        internal unsafe CLayers(SX_PDF_LIB.ILayers* pNObj)
        {
            m_pNObj = pNObj;
        }

        public unsafe ILayer AddLayer() { return new CLayer(Engine.LayerAdd(m_pNObj)); }
    }

    class CLayer : ILayer
    {
        internal unsafe SX_PDF_LIB.ILayer* m_pNObj;

        internal unsafe CLayer(SX_PDF_LIB.ILayer* pNObj)
        {
            m_pNObj = pNObj;
        }

        public unsafe PDF_Rect RectArea { get { return Engine.Get<PDF_Rect>(m_pNObj, "/Rect"); } set { Engine.SetLayerRect(m_pNObj, value); } }

        public unsafe ILayerGroup LayerGroup
        {
            get { SX_PDF_LIB.ILayerGroup* p = Engine.LayerGroupOf(m_pNObj); return p == null ? null : new CLayerGroup(p); }
            set { Engine.SetLayerGroupOf(m_pNObj, value == null ? null : ((CLayerGroup)value).m_pNObj); }
        }

        public unsafe IPDFCanvas GetCanvas() { return new CPDFCanvas(Engine.Canvas(m_pNObj)); }
    }

    class CPage : IPage
    {
        internal unsafe SX_PDF_LIB.IPage* m_pNObj;

        internal unsafe CPage(SX_PDF_LIB.IPage* pNObj)
        {
            m_pNObj = pNObj;
        }

        public unsafe IAnnotations Annotations { get { return new CAnnotations((SX_PDF_LIB.IAnnotations*)m_pNObj); } }

        public unsafe IAttachments Attachments { get { return new CAttachments((SX_PDF_LIB.IAttachments*)m_pNObj); } }

        public unsafe ICarets Carets { get { return new CCarets((SX_PDF_LIB.ICarets*)m_pNObj); } }

        public unsafe ICircles Circles { get { return new CCircles((SX_PDF_LIB.ICircles*)m_pNObj); } }

        public unsafe IComments Comments { get { return new CComments((SX_PDF_LIB.IComments*)m_pNObj); } }

        public unsafe IControls Controls { get { return new CControls((SX_PDF_LIB.IControls*)m_pNObj); } }

        public unsafe IFreeTexts FreeTexts { get { return new CFreeTexts((SX_PDF_LIB.IFreeTexts*)m_pNObj); } }

        public unsafe IHighlights Highlights { get { return new CHighlights((SX_PDF_LIB.IHighlights*)m_pNObj); } }

        public unsafe IInks Inks { get { return new CInks((SX_PDF_LIB.IInks*)m_pNObj); } }

        public unsafe ILayers Layers { get { return new CLayers((SX_PDF_LIB.ILayers*)m_pNObj); } }

        public unsafe ILines Lines { get { return new CLines((SX_PDF_LIB.ILines*)m_pNObj); } }

        public unsafe ILinks Links { get { return new CLinks((SX_PDF_LIB.ILinks*)m_pNObj); } }

        public unsafe IMovies Movies { get { return new CMovies((SX_PDF_LIB.IMovies*)m_pNObj); } }

        public unsafe IPictures Pictures { get { return new CPictures((SX_PDF_LIB.IPictures*)m_pNObj); } }

        public unsafe IPolyLines PolyLines { get { return new CPolyLines((SX_PDF_LIB.IPolyLines*)m_pNObj); } }

        public unsafe IPolygons Polygons { get { return new CPolygons((SX_PDF_LIB.IPolygons*)m_pNObj); } }

        public unsafe IScreens Screens { get { return new CScreens((SX_PDF_LIB.IScreens*)m_pNObj); } }

        public unsafe ISounds Sounds { get { return new CSounds((SX_PDF_LIB.ISounds*)m_pNObj); } }

        public unsafe ISquares Squares { get { return new CSquares((SX_PDF_LIB.ISquares*)m_pNObj); } }

        public unsafe ISquigglies Squigglies { get { return new CSquigglies((SX_PDF_LIB.ISquigglies*)m_pNObj); } }

        public unsafe IStamps Stamps { get { return new CStamps((SX_PDF_LIB.IStamps*)m_pNObj); } }

        public unsafe IStrikeOuts StrikeOuts { get { return new CStrikeOuts((SX_PDF_LIB.IStrikeOuts*)m_pNObj); } }

        public unsafe IUnderlines Underlines { get { return new CUnderlines((SX_PDF_LIB.IUnderlines*)m_pNObj); } }

        public unsafe IWatermarks Watermarks { get { return new CWatermarks((SX_PDF_LIB.IWatermarks*)m_pNObj); } }

        public unsafe I3DArtworks wd { get { return new C3DArtworks((SX_PDF_LIB.I3DArtworks*)m_pNObj); } }

        public unsafe Double Width { get { return Engine.PageSize(m_pNObj).dWidth; } set { Engine.SetPageSize(m_pNObj, new PDF_Size { dWidth = value, dHeight = Height }); } }

        public unsafe Double Height { get { return Engine.PageSize(m_pNObj).dHeight; } set { Engine.SetPageSize(m_pNObj, new PDF_Size { dWidth = Width, dHeight = value }); } }

        public unsafe PDF_ROTATION_ANGLE Orientation { get { return Engine.Get<PDF_ROTATION_ANGLE>(m_pNObj, "/Rotate"); } set { Engine.Set(m_pNObj, "/Rotate", value); } }

        public unsafe double UserUnit { get { double dUnit = Engine.Get<double>(m_pNObj, "/UserUnit"); return dUnit == 0 ? 1 : dUnit; } set { Engine.Set(m_pNObj, "/UserUnit", value); } }

        public unsafe void MoveOrigin(PDF_Size Distance) { Engine.WrapContent(m_pNObj, "cm", 1, 0, 0, 1, Distance.dWidth, Distance.dHeight); }

        public unsafe void ScaleContent(PDF_Size Scale) { Engine.WrapContent(m_pNObj, "cm", Scale.dWidth, 0, 0, Scale.dHeight, 0, 0); }

        public unsafe void ClipContent(PDF_Rect Clip) { Engine.WrapContent(m_pNObj, "re W n", Clip.dLeft, Clip.dBottom, Clip.dRight - Clip.dLeft, Clip.dTop - Clip.dBottom); }

        public unsafe void Compact(Boolean bPictures) { Engine.Compact(m_pNObj, bPictures); }

        public unsafe void GetMetaData(System.IO.Stream pMetaData) { Engine.GetData(m_pNObj, "/Metadata", CIStreamWrapper.Create(pMetaData)); }

        public unsafe void SetMetaData(System.IO.Stream pMetaData) { Engine.SetData(m_pNObj, "/Metadata", CIStreamWrapper.Create(pMetaData)); }

        public unsafe IActions GetActions(PDF_EVENT_TYPE eType) { return new CActions(Engine.Actions(m_pNObj, eType)); }

        public unsafe String GetPlainText(String sDelimiter) { return Engine.PlainText(m_pNObj, sDelimiter); }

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

        public unsafe void GetTextSelection(ISelection pSelection, UInt64 uBeginTextIndex, UInt64 uEndTextIndex, Boolean bMergeQuads) { Engine.TextSelection(m_pNObj, ((CSelection)pSelection).m_pNObj, uBeginTextIndex, uEndTextIndex, bMergeQuads); }

        public unsafe ISelection GetSelection(String name) { return new CSelection(Engine.Selection(m_pNObj, name)); }
    }

    class CLayerGroup : ILayerGroup
    {
        internal unsafe SX_PDF_LIB.ILayerGroup* m_pNObj;

        internal unsafe CLayerGroup(SX_PDF_LIB.ILayerGroup* pNObj)
        {
            m_pNObj = pNObj;
        }

        public unsafe bool Locked { get { return Engine.OCGInList(m_pNObj, "/Locked"); } set { Engine.OCGSetInList(m_pNObj, "/Locked", value); } }

        public unsafe string Name { get { return Engine.Get<string>(m_pNObj, "/Name"); } set { Engine.Set(m_pNObj, "/Name", value); } }

        public unsafe bool Visible { get { return !Engine.OCGInList(m_pNObj, "/OFF"); } set { Engine.OCGSetInList(m_pNObj, "/OFF", !value); } }
    }

    class CPages : IPages
    {
        private unsafe SX_PDF_LIB.IPages* m_pNObj;

        internal unsafe CPages(SX_PDF_LIB.IPages* pNObj)
        {
            m_pNObj = pNObj;
        }

        private unsafe ulong InsertMetafile(ulong iBeforePage, Metafile pMetafile, IntPtr hEMF, bool bEnhanced, IProgress pProg)
        {
            CNPDFProgressWrapper* pProgress = CNPDFProgressWrapper.Create(pProg);
            try
            {
                return Engine.InsertMetafile(m_pNObj, iBeforePage, pMetafile, hEMF, bEnhanced, pProgress);
            }
            finally
            {
                CNPDFProgressWrapper.Free(pProgress);
            }
        }

        private unsafe void Merge(ulong iBackgroundPage, IPage pForegroundPage, PDF_Pos Pos, double dZoom, PDF_ROTATION_ANGLE eRotation, PDF_ANNOTATION_TYPE eCopyAnn, IProgress pProg, ILayerGroup pLayerGroup, bool bToBack)
        {
            CNPDFProgressWrapper* pProgress = CNPDFProgressWrapper.Create(pProg);
            try
            {
                Engine.MergePage(m_pNObj, iBackgroundPage, ((CPage)pForegroundPage).m_pNObj, Pos, dZoom, eRotation, eCopyAnn, pProgress, pLayerGroup == null ? null : ((CLayerGroup)pLayerGroup).m_pNObj, bToBack);
            }
            finally
            {
                CNPDFProgressWrapper.Free(pProgress);
            }
        }

        public unsafe UInt64 Add(IntPtr hEMF, IProgress pProg) { return InsertMetafile(Count, null, hEMF, true, pProg); }

        public unsafe UInt64 Add(Metafile pMetafile, IProgress pProg) { return InsertMetafile(Count, pMetafile, IntPtr.Zero, true, pProg); }

        public unsafe void Insert(UInt64 iBeforePage, IntPtr hEMF, IProgress pProg) { InsertMetafile(iBeforePage, null, hEMF, false, pProg); }

        public unsafe void InsertEnh(UInt64 iBeforePage, IntPtr hEMF, IProgress pProg) { InsertMetafile(iBeforePage, null, hEMF, true, pProg); }

        public unsafe UInt64 Add(Double dWidth, Double dHeight) { return Engine.NewPage(m_pNObj, Count, dWidth, dHeight); }

        public unsafe void Copy(UInt64 iBeforePage, IPage pSourcePage, PDF_ANNOTATION_TYPE eOptions, IProgress pProg)
        {
            CNPDFProgressWrapper* pProgress = CNPDFProgressWrapper.Create(pProg);
            try
            {
                Engine.CopyPage(m_pNObj, iBeforePage, ((CPage)pSourcePage).m_pNObj, eOptions, pProgress);
            }
            finally
            {
                CNPDFProgressWrapper.Free(pProgress);
            }
        }

        public unsafe void PrepareCopy() { Engine.PrepareCombine((SX_PDF_LIB.IDocument*)m_pNObj); }

        public unsafe UInt64 Count { get { return Engine.Get<ulong>(m_pNObj, "/Pages/Count"); } }

        public unsafe IPage GetItem(UInt64 iIndex) { return new CPage(Engine.Page(m_pNObj, iIndex)); }

        public unsafe UInt64 IndexOf(IPage pPage) { return Engine.PageIndex(m_pNObj, ((CPage)pPage).m_pNObj); }

        public PDF_Size GetSize(UInt64 iIndex) { IPage pPage = GetItem(iIndex); return new PDF_Size { dWidth = pPage.Width, dHeight = pPage.Height }; }

        public PDF_ROTATION_ANGLE GetOrientation(UInt64 iIndex) { return GetItem(iIndex).Orientation; }

        public unsafe UInt64 Move(UInt64 iMovePage, UInt64 iBeforePage) { return Engine.MovePage(m_pNObj, iMovePage, iBeforePage); }

        public unsafe void Remove(UInt64 iIndex) { Engine.RemovePage(m_pNObj, iIndex); }

        public unsafe ISelection GetNamedSelection(String name) { return new CSelection(Engine.NamedSelection(m_pNObj, name)); }

        public unsafe String GetLabel(UInt64 iIndex) { return Engine.GetLabel(m_pNObj, iIndex); }

        public unsafe PDF_PageLabel GetLabelInfo(UInt64 iIndex, out UInt64 iFromPage) { return Engine.GetLabelInfo(m_pNObj, iIndex, out iFromPage); }

        public unsafe void SetLabelInfo(UInt64 iFromPage, UInt64 iToPage, ref PDF_PageLabel Info) { Engine.SetLabelInfo(m_pNObj, iFromPage, iToPage, Info); }

        public unsafe PDF_PageThumb GetThumbInfo(UInt64 iIndex, out UInt64 iFromPage) { return Engine.GetThumbInfo(m_pNObj, iIndex, out iFromPage); }

        public unsafe void SetThumbInfo(UInt64 iFromPage, UInt64 iToPage, ref PDF_PageThumb Info) { Engine.SetThumbInfo(m_pNObj, iFromPage, iToPage, Info); }

        public unsafe Bitmap GetThumb(UInt64 iIndex, Boolean bUpdate) { return Engine.GetThumb(m_pNObj, iIndex, bUpdate); }

        public void Merge(UInt64 iBackgroundPage, IPage pForegroundPage, ref PDF_Pos Pos, Double dZoom, PDF_ROTATION_ANGLE eRotation, PDF_ANNOTATION_TYPE eCopyAnn, IProgress pProg, ILayerGroup pLayerGroup) { Merge(iBackgroundPage, pForegroundPage, Pos, dZoom, eRotation, eCopyAnn, pProg, pLayerGroup, false); }

        public void MergeToBack(UInt64 iBackgroundPage, IPage pForegroundPage, ref PDF_Pos Pos, Double dZoom, PDF_ROTATION_ANGLE eRotation, PDF_ANNOTATION_TYPE eCopyAnn, IProgress pProg, ILayerGroup pLayerGroup) { Merge(iBackgroundPage, pForegroundPage, Pos, dZoom, eRotation, eCopyAnn, pProg, pLayerGroup, true); }

        public unsafe void Draw(UInt64 iPageIndex, Graphics pgrDraw, ref PDF_Pos sPos, Double dZoom, PDF_ROTATION_ANGLE eRotation, PDF_ANNOTATION_TYPE eType) { Engine.Draw(m_pNObj, iPageIndex, pgrDraw, sPos, dZoom, eRotation, eType); }

        public void Draw(UInt64 iPageIndex, IntPtr hdcDraw, ref PDF_Pos sPos, Double dZoom, PDF_ROTATION_ANGLE eRotation, PDF_ANNOTATION_TYPE eType)
        {
            using (Graphics pGraphics = Graphics.FromHdc(hdcDraw))
            {
                Draw(iPageIndex, pGraphics, ref sPos, dZoom, eRotation, eType);
            }
        }

        public unsafe PDF_IMAGE_INTERPOLATION ImageInterpolation { get { return Engine.Get<PDF_IMAGE_INTERPOLATION>(m_pNObj, "ImageInterpolation"); } set { Engine.Set(m_pNObj, "ImageInterpolation", value); } }

        public unsafe PDF_TEXT_RENDERING_MODE TextRenderingMode { get { return Engine.Get<PDF_TEXT_RENDERING_MODE>(m_pNObj, "TextRenderingMode"); } set { Engine.Set(m_pNObj, "TextRenderingMode", value); } }

        public unsafe Boolean ForceTextOnDraw { get { return Engine.Get<bool>(m_pNObj, "ForceTextOnDraw"); } set { Engine.Set(m_pNObj, "ForceTextOnDraw", value); } }

        public unsafe Boolean ForceTextPlusOnDraw { get { return Engine.Get<bool>(m_pNObj, "ForceTextPlusOnDraw"); } set { Engine.Set(m_pNObj, "ForceTextPlusOnDraw", value); } }

        public unsafe Boolean ForceRasterOnDraw { get { return Engine.Get<bool>(m_pNObj, "ForceRasterOnDraw"); } set { Engine.Set(m_pNObj, "ForceRasterOnDraw", value); } }

        public unsafe Boolean EnableEMFPlus { get { return Engine.Get<bool>(m_pNObj, "EnableEMFPlus"); } set { Engine.Set(m_pNObj, "EnableEMFPlus", value); } }

        public unsafe Boolean ExportEmbFontsOnDraw { get { return Engine.Get<bool>(m_pNObj, "ExportEmbFontsOnDraw"); } set { Engine.Set(m_pNObj, "ExportEmbFontsOnDraw", value); } }

        public unsafe Boolean MetaCompatibleOnDraw { get { return Engine.Get<bool>(m_pNObj, "MetaCompatibleOnDraw"); } set { Engine.Set(m_pNObj, "MetaCompatibleOnDraw", value); } }

        public unsafe Boolean PSCompatibleOnDraw { get { return Engine.Get<bool>(m_pNObj, "PSCompatibleOnDraw"); } set { Engine.Set(m_pNObj, "PSCompatibleOnDraw", value); } }

        public unsafe Boolean SafeMetaImport { get { return Engine.Get<bool>(m_pNObj, "SafeMetaImport"); } set { Engine.Set(m_pNObj, "SafeMetaImport", value); } }
    }

    class CDocumentInfo : IDocumentInfo
    {
        private unsafe SX_PDF_LIB.IDocumentInfo* m_pNObj;

        internal unsafe CDocumentInfo(SX_PDF_LIB.IDocumentInfo* pNObj)
        {
            m_pNObj = pNObj;
        }

        public unsafe string Title { get { return Engine.Get<string>(m_pNObj, "/Title"); } set { Engine.Set(m_pNObj, "/Title", value); } }

        public unsafe string Author { get { return Engine.Get<string>(m_pNObj, "/Author"); } set { Engine.Set(m_pNObj, "/Author", value); } }

        public unsafe string Subject { get { return Engine.Get<string>(m_pNObj, "/Subject"); } set { Engine.Set(m_pNObj, "/Subject", value); } }

        public unsafe string Keywords { get { return Engine.Get<string>(m_pNObj, "/Keywords"); } set { Engine.Set(m_pNObj, "/Keywords", value); } }

        public unsafe string Creator { get { return Engine.Get<string>(m_pNObj, "/Creator"); } set { Engine.Set(m_pNObj, "/Creator", value); } }

        public unsafe string Producer { get { return Engine.Get<string>(m_pNObj, "/Producer"); } }

        public unsafe PDF_Version PDFVersion { get { return Engine.GetVersion(m_pNObj); } set { Engine.SetVersion(m_pNObj, value); } }
    }

    class CSecurityInfo : ISecurityInfo
    {
        private unsafe SX_PDF_LIB.ISecurityInfo* m_pNObj;

        internal unsafe CSecurityInfo(SX_PDF_LIB.ISecurityInfo* pNObj)
        {
            m_pNObj = pNObj;
        }

        public unsafe bool PermAssemble_Document { get { return Engine.Get<bool>(m_pNObj, "PermitAssembleDocument"); } set { Engine.Set(m_pNObj, "PermitAssembleDocument", value); } }

        public unsafe bool PermExtract_All { get { return Engine.Get<bool>(m_pNObj, "PermitExtractContent"); } set { Engine.Set(m_pNObj, "PermitExtractContent", value); } }

        public unsafe bool PermExtract_Accessibility { get { return Engine.Get<bool>(m_pNObj, "PermitAccessibilityExtractContent"); } set { Engine.Set(m_pNObj, "PermitAccessibilityExtractContent", value); } }

        public unsafe bool PermFill_Fields { get { return Engine.Get<bool>(m_pNObj, "PermitFormsFill"); } set { Engine.Set(m_pNObj, "PermitFormsFill", value); } }

        public unsafe bool PermModify_All { get { return Engine.Get<bool>(m_pNObj, "PermitModifyDocument"); } set { Engine.Set(m_pNObj, "PermitModifyDocument", value); } }

        public unsafe bool PermModify_Comments { get { return Engine.Get<bool>(m_pNObj, "PermitAnnotations"); } set { Engine.Set(m_pNObj, "PermitAnnotations", value); } }

        public unsafe bool PermPrint_All { get { return Engine.Get<bool>(m_pNObj, "PermitPrint"); } set { Engine.Set(m_pNObj, "PermitPrint", value); } }

        public unsafe bool PermPrint_Quality { get { return Engine.Get<bool>(m_pNObj, "PermitFullQualityPrint"); } set { Engine.Set(m_pNObj, "PermitFullQualityPrint", value); } }

        public unsafe string UserPassword { get { return Engine.Get<string>(m_pNObj, "UserPassword"); } set { Engine.Set(m_pNObj, "UserPassword", value); } }

        public unsafe string OwnerPassword { get { return Engine.Get<string>(m_pNObj, "OwnerPassword"); } set { Engine.Set(m_pNObj, "OwnerPassword", value); } }

        public unsafe bool Encryption { get { return Engine.Get<bool>(m_pNObj, "Encryption"); } set { Engine.Set(m_pNObj, "Encryption", value); } }

        public unsafe PDF_ENCRYPTION_KEY EncKeyLength { get { return Engine.Security<PDF_ENCRYPTION_KEY>(m_pNObj, "EncKeyLength"); } set { Engine.Set(m_pNObj, "EncKeyLength", value); } }

        public unsafe PDF_ENCRYPTION_ALGORITHM EncAlgorithm { get { return Engine.Security<PDF_ENCRYPTION_ALGORITHM>(m_pNObj, "EncAlgorithm"); } set { Engine.Set(m_pNObj, "EncAlgorithm", value); } }
    }

    class CBookmarks : IBookmarks
    {
        private unsafe SX_PDF_LIB.IBookmarks* m_pNObj;

        internal unsafe CBookmarks(SX_PDF_LIB.IBookmarks* pNObj)
        {
            m_pNObj = pNObj;
        }

        public unsafe ulong Add() { return Engine.ChainInsert(m_pNObj, Engine.ChainCount(m_pNObj), 0); }

        public unsafe IBookmark GetItem(ulong iIndex) { return new CBookmark(Engine.ChainItem<SX_PDF_LIB.IBookmark>(m_pNObj, iIndex)); }

        public unsafe IBookmark GetItemByHandle(IntPtr hBookmark) { return new CBookmark((SX_PDF_LIB.IBookmark*)hBookmark); }

        public unsafe ulong IndexOf(IBookmark pBM) { return Engine.ChainIndexOf(m_pNObj, ((CBookmark)pBM).m_pNObj); }

        public unsafe void Insert(ulong iBeforeBM) { Engine.ChainInsert(m_pNObj, iBeforeBM, 0); }

        public unsafe ulong Move(ulong iMoveBM, ulong iBeforeBM) { return Engine.ChainMove(m_pNObj, iMoveBM, iBeforeBM); }

        public unsafe void Remove(ulong iIndex) { Engine.ChainRemove(m_pNObj, iIndex); }
    }
   

    class CImages : IImages
    {
        private unsafe SX_PDF_LIB.IImages* m_pNObj;

        internal unsafe CImages(SX_PDF_LIB.IImages* pNObj)
        {
            m_pNObj = pNObj;
        }

        public unsafe ulong Count { get { return Engine.ResourceCount(m_pNObj, "/XObject"); } }

        public unsafe PDF_ImageFormat Format { get { return Engine.Get<PDF_ImageFormat>(m_pNObj, "ImageFormat"); } set { Engine.Set(m_pNObj, "ImageFormat", value); } }

        public unsafe IImageItem GetItem(ulong iIndex) { return new CImageItem(Engine.ResourceItem<SX_PDF_LIB.IImageItem>(m_pNObj, "/XObject", iIndex)); }

        public unsafe void Refresh() { Engine.ResourceRefresh(m_pNObj, "/XObject"); }
    }


    class CFontItem : IFontItem
    {
        private unsafe SX_PDF_LIB.IFontItem* m_pNObj;

        internal unsafe CFontItem(SX_PDF_LIB.IFontItem* pFontItem)
        {
            m_pNObj = pFontItem;
        }

        public unsafe string CharsetOrdering { get { return Engine.Get<string>(Engine.FontPart(m_pNObj), "/CIDSystemInfo/Ordering"); } }

        public unsafe string CharsetRegistry { get { return Engine.Get<string>(Engine.FontPart(m_pNObj), "/CIDSystemInfo/Registry"); } }

        // The supplement of the character collection.
        public unsafe double ConformityLevel { get { return Engine.Get<double>(Engine.FontPart(m_pNObj), "/CIDSystemInfo/Supplement"); } }

        public unsafe bool Embedded { get { return Engine.FontEmbedded(m_pNObj); } set { Engine.SetFontEmbedded(m_pNObj, value); } }

        // Embedded as a subset: its base font name carries a subset tag.
        public unsafe bool EmbeddedOnly { get { return Embedded && Engine.Get<string>(m_pNObj, "/BaseFont") != FontFace; } }

        public unsafe string FontFace { get { return Engine.FontFace(m_pNObj); } }

        public unsafe GdiInterop.LOGFONT GetWinLogFont() { return Engine.FontLogFont(m_pNObj); }

        public unsafe void SetFontFile(string sFontFile) { Engine.SetFontFile(m_pNObj, sFontFile); }

        public unsafe void SetWinLogFont(GdiInterop.LOGFONT logFont) { Engine.SetFontLogFont(m_pNObj, logFont); }

        public unsafe PDF_FONT_TYPE Type { get { return Engine.FontType(m_pNObj); } }
    }

    class CFonts : IFonts
    {
        private unsafe SX_PDF_LIB.IFonts* m_pNObj;

        internal unsafe CFonts(SX_PDF_LIB.IFonts* pFonts)
        {
            m_pNObj = pFonts;
        }

        public unsafe ulong Count { get { return Engine.ResourceCount(m_pNObj, "/Font"); } }

        public unsafe PDF_FONT_EMB Embedding { get { return Engine.Get<PDF_FONT_EMB>(m_pNObj, "FontEmbedding"); } set { Engine.Set(m_pNObj, "FontEmbedding", value); } }

        public unsafe IFontItem GetItem(ulong iIndex) { return new CFontItem(Engine.ResourceItem<SX_PDF_LIB.IFontItem>(m_pNObj, "/Font", iIndex)); }

        public unsafe void Refresh() { Engine.ResourceRefresh(m_pNObj, "/Font"); }
    }


    class CLayerGroups : ILayerGroups
    {
        private unsafe SX_PDF_LIB.ILayerGroups* m_pNObj;

        internal unsafe CLayerGroups(SX_PDF_LIB.ILayerGroups* pNObj)
        {
            m_pNObj = pNObj;
        }

        public unsafe ulong Add(string sName, bool bVisible) { return Engine.LayerGroupAdd(m_pNObj, sName, bVisible); }

        public unsafe ILayerGroup GetItem(ulong iIndex) { return new CLayerGroup(Engine.LayerGroupItem(m_pNObj, iIndex)); }

        // The handle is the pointer of the group; one not of this document is out of range.
        public unsafe ILayerGroup GetItemByHandle(IntPtr hLayerGroup) { return GetItem(Engine.LayerGroupIndex(m_pNObj, (SX_PDF_LIB.ILayerGroup*)hLayerGroup)); }

        public unsafe ulong IndexOf(ILayerGroup pLayerGroup) { return Engine.LayerGroupIndex(m_pNObj, ((CLayerGroup)pLayerGroup).m_pNObj); }

        public unsafe void Remove(ulong iIndex, bool bRemoveContent) { Engine.LayerGroupRemove(m_pNObj, iIndex, bRemoveContent); }
    }
    

    class CEmbFile : IEmbFile
    {
        internal unsafe SX_PDF_LIB.IEmbFile* m_pNObj;

        internal unsafe CEmbFile(SX_PDF_LIB.IEmbFile* pNObj)
        {
            m_pNObj = pNObj;
        }

        public unsafe void GetData(System.IO.Stream pData) { Engine.GetData(m_pNObj, "/EF/F", CIStreamWrapper.Create(pData)); }

        public unsafe string Name { set { Engine.SetEmbFileName(m_pNObj, value); } get { return Engine.Get<string>(m_pNObj, "/UF") ?? Engine.Get<string>(m_pNObj, "/F"); } }

        public unsafe void SetData(System.IO.Stream pData) { Engine.SetEmbFileData(m_pNObj, CIStreamWrapper.Create(pData)); }

        public unsafe ulong Size { get { return Engine.Get<ulong>(m_pNObj, "/EF/F/Params/Size"); } }

        public unsafe DateTime Time { get { return Engine.Get<DateTime>(m_pNObj, "/EF/F/Params/ModDate"); } }
    }

    class CEmbFiles : IEmbFiles
    {
        private unsafe SX_PDF_LIB.IEmbFiles* m_pNObj;

        internal unsafe CEmbFiles(SX_PDF_LIB.IEmbFiles* pNObj)
        {
            m_pNObj = pNObj;
        }

        public unsafe ulong Add() { return Engine.EmbFileAdd(m_pNObj); }

        public unsafe IEmbFile GetItem(ulong iIndex) { return new CEmbFile(Engine.EmbFileItem(m_pNObj, iIndex)); }

        public unsafe ulong IndexOf(IEmbFile pEF) { return Engine.EmbFileIndex(m_pNObj, ((CEmbFile)pEF).m_pNObj); }

        public unsafe void Remove(ulong iIndex) { Engine.EmbFileRemove(m_pNObj, iIndex); }
    }

  
    class CDocument : IDocument
    {
        internal unsafe SX_PDF_LIB.IDocument* m_pNObj = null;

        internal unsafe CDocument(SX_PDF_LIB.IDocument* pDoc)
        {
            m_pNObj = pDoc;
        }

        private unsafe void Load(Stream pStream, string sPath, string sPass, IPassword pPass, IProgress pProg)
        {
            bs sPassRoot;
            bs* pPassRoot = pPass == null ? null : Module1.CreatePasswordRoot(&sPassRoot, pPass);
            CNPDFProgressWrapper* pProgress = CNPDFProgressWrapper.Create(pProg);
            try
            {
                if (sPath != null)
                {
                    Engine.Load(m_pNObj, sPath, sPass, pPassRoot, pProgress);
                }
                else
                {
                    Engine.Load(m_pNObj, CIStreamWrapper.Create(pStream), sPass, pPassRoot, pProgress);
                }
            }
            finally
            {
                CNPDFProgressWrapper.Free(pProgress);
                if (pPassRoot != null)
                {
                    Module1.FreePasswordRoot(pPassRoot);
                }
            }
        }

        private unsafe void Save(Stream pStream, string sPath, IProgress pProg, ISignature pSign, bool bPDFA)
        {
            CNPDFProgressWrapper* pProgress = CNPDFProgressWrapper.Create(pProg);
            CNPDFSignatureWrapper* pSignature = CNPDFSignatureWrapper.Create(pSign);
            try
            {
                if (sPath != null)
                {
                    Engine.Save(m_pNObj, sPath, pProgress, pSignature, bPDFA);
                }
                else
                {
                    Engine.Save(m_pNObj, CIStreamWrapper.Create(pStream), pProgress, pSignature, bPDFA);
                }
            }
            finally
            {
                CNPDFProgressWrapper.Free(pProgress);
                CNPDFSignatureWrapper.Free(pSignature);
            }
        }

        public void Load(Stream pStream, string sPass, IPassword pPass, IProgress pProg) { Load(pStream, null, sPass, pPass, pProg); }

        public void LoadForIncUpdate(Stream pStream, string sPass, IPassword pPass, IProgress pProg) { Load(pStream, null, sPass, pPass, pProg); }

        public void Load(string sPath, string sPass, IPassword pPass, IProgress pProg) { Load(null, sPath, sPass, pPass, pProg); }

        public void LoadForIncUpdate(string sPath, string sPass, IPassword pPass, IProgress pProg) { Load(null, sPath, sPass, pPass, pProg); }

        public void Save(Stream pStream, IProgress pProg, ISignature pSign) { Save(pStream, null, pProg, pSign, false); }

        public void SaveWithUpdate(Stream pStream, IProgress pProg, ISignature pSign) { Save(pStream, null, pProg, pSign, false); }

        public void Save(string sPath, IProgress pProg, ISignature pSign) { Save(null, sPath, pProg, pSign, false); }

        public void SaveWithUpdate(string sOrigPath, string sPath, IProgress pProg, ISignature pSign) { Save(null, sPath, pProg, pSign, false); }

        public void SavePDFA(Stream pStream, PDF_A_OPTIONS eOptions, IProgress pProg, ISignature pSign) { Save(pStream, null, pProg, pSign, true); }

        public void SavePDFA(string sPath, PDF_A_OPTIONS eOptions, IProgress pProg, ISignature pSign) { Save(null, sPath, pProg, pSign, true); }

        public unsafe void Clear() { Engine.Clear(m_pNObj); }

        public unsafe void GetMetaData(Stream pMetaData) { Engine.GetData(m_pNObj, "/Metadata", CIStreamWrapper.Create(pMetaData)); }

        public unsafe void SetMetaData(Stream pMetaData) { Engine.SetData(m_pNObj, "/Metadata", CIStreamWrapper.Create(pMetaData)); }

        public unsafe void GetXFA(Stream pXFA) { Engine.GetData(m_pNObj, "/AcroForm/XFA", CIStreamWrapper.Create(pXFA)); }

        public unsafe void SetXFA(Stream pXFA) { Engine.SetData(m_pNObj, "/AcroForm/XFA", CIStreamWrapper.Create(pXFA)); }

        public unsafe IPages Pages { get { return new CPages((SX_PDF_LIB.IPages*)m_pNObj); } }

        public unsafe IPDFPrinter PDFPrinter { get { return new CPDFPrinter(Engine.Printer(m_pNObj)); } }

        public unsafe IDocumentInfo DocumentInfo { get { return new CDocumentInfo(Engine.Part<SX_PDF_LIB.IDocumentInfo>(m_pNObj, "Info")); } }

        public unsafe ISecurityInfo SecurityInfo { get { return new CSecurityInfo(Engine.SecurityInfo(m_pNObj)); } }

        public unsafe string JScript { get { return Engine.GetJScript(m_pNObj); } set { Engine.SetJScript(m_pNObj, value); } }

        public unsafe IBookmarks Bookmarks { get { return new CBookmarks(Engine.Bookmarks(m_pNObj)); } }

        public unsafe IFormFields FormFields { get { return new CFormFields(Engine.FormFields(m_pNObj)); } }

        public unsafe IImages Images { get { return new CImages(Engine.Images(m_pNObj)); } }

        public unsafe IFonts Fonts { get { return new CFonts(Engine.Fonts(m_pNObj)); } }

        public unsafe ILayerGroups LayerGroups { get { return new CLayerGroups(Engine.LayerGroups(m_pNObj)); } }

        public unsafe IEmbFiles EmbFiles { get { return new CEmbFiles(Engine.EmbFiles(m_pNObj)); } }

        public unsafe IPDFConverter PDFConverter { get { return new CPDFConverter(Engine.Converter(m_pNObj)); } }

        public unsafe IActions GetActions(PDF_EVENT_TYPE eType) { return new CActions(Engine.Actions(m_pNObj, eType)); }

        public unsafe void PrepareCombine() { Engine.PrepareCombine(m_pNObj); }

        public unsafe void Combine(IDocument pSourceDocument, int eFlags) { Engine.Combine(m_pNObj, ((CDocument)pSourceDocument).m_pNObj, eFlags); }

        public unsafe IntPtr GetHandle(ulong iNum) { return Engine.GetHandle(m_pNObj, iNum); }

        public unsafe bool EnableCompressedSave { get { return Engine.Get<bool>(m_pNObj, "EnableCompressedSave"); } set { Engine.Set(m_pNObj, "EnableCompressedSave", value); } }

        public unsafe bool EnableQuickLoad { get { return Engine.Get<bool>(m_pNObj, "EnableQuickLoad"); } set { Engine.Set(m_pNObj, "EnableQuickLoad", value); } }

        public unsafe bool LockSource { get { return Engine.Get<bool>(m_pNObj, "LockSource"); } set { Engine.Set(m_pNObj, "LockSource", value); } }
    }

    class CDocuments : IDocuments
    {
        internal unsafe SX_PDF_LIB.IDocuments* m_pNObj;

        internal unsafe CDocuments(SX_PDF_LIB.IDocuments* pDoc)
        {
            m_pNObj = pDoc;
        }

        public unsafe ulong Count { get { return Engine.DocCount(m_pNObj); } }

        public unsafe ulong Add() { return Engine.DocAdd(m_pNObj); }

        public unsafe IDocument AddDocument() { return GetItem(Add()); }

        public unsafe IDocument GetItem(ulong iIndex) { return new CDocument(Engine.DocItem(m_pNObj, iIndex)); }

        public unsafe ulong IndexOf(IDocument pDoc) { return Engine.DocIndexOf(m_pNObj, ((CDocument)pDoc).m_pNObj); }

        public unsafe void Remove(ulong iIndex) { Engine.DocRemove(m_pNObj, iIndex); }

        public unsafe void RemoveDocument(IDocument pDocument) { Remove(IndexOf(pDocument)); }

        public unsafe void SetResDirectory(string sResDirectory) { Engine.SetResDirectory(m_pNObj, sResDirectory); }
    }

}
