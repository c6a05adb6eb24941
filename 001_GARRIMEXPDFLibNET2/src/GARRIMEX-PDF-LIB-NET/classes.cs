using System;
using System.Drawing;
using System.IO;
using System.Drawing.Imaging;
using SX_PDF_LIB_NET.Native;
using System.Runtime.InteropServices;

namespace SX_PDF_LIB_NET
{
    class CAnnotationsList : IAnnotationsList
    {
        internal unsafe SX_PDF_LIB.IAnnotationsList* m_pNObj;

        internal unsafe CAnnotationsList(SX_PDF_LIB.IAnnotationsList* pNObj)
        {
            m_pNObj = pNObj;
        }

        public void Attach(IAnnotation pItem)
        {
            throw new System.NotImplementedException();
        }

        public void Detach(IAnnotation pItem)
        {
            throw new System.NotImplementedException();
        }

        public bool InList(IAnnotation pItem)
        {
            throw new System.NotImplementedException();
        }
    }


    class CFieldsList : IFieldsList
    {
        internal unsafe SX_PDF_LIB.IFieldsList* m_pNObj;

        internal unsafe CFieldsList(SX_PDF_LIB.IFieldsList* pNObj)
        {
            m_pNObj = pNObj;
        }

        public void Attach(IFieldItem pItem)
        {
            throw new System.NotImplementedException();
        }

        public void Detach(IFieldItem pItem)
        {
            throw new System.NotImplementedException();
        }

        public bool InList(IFieldItem pItem)
        {
            throw new System.NotImplementedException();
        }
    }


    class CLayerGroupsList : ILayerGroupsList
    {
        internal unsafe SX_PDF_LIB.ILayerGroupsList* m_pNObj;

        internal unsafe CLayerGroupsList(SX_PDF_LIB.ILayerGroupsList* pNObj)
        {
            m_pNObj = pNObj;
        }

        public void Attach(ILayerGroup pItem)
        {
            throw new System.NotImplementedException();
        }

        public void Detach(ILayerGroup pItem)
        {
            throw new System.NotImplementedException();
        }

        public bool InList(ILayerGroup pItem)
        {
            throw new System.NotImplementedException();
        }
    }

    class CAnnotations : IAnnotations
    {
        private unsafe SX_PDF_LIB.IAnnotations* m_pNObj;

        internal unsafe CAnnotations(SX_PDF_LIB.IAnnotations* pNObj)
        {
            m_pNObj = pNObj;
        }

        public ulong Add(PDF_ANNOTATION_TYPE eType)
        {
            throw new System.NotImplementedException();
        }

        public ulong AddControl(string sFieldName, PDF_CONTROL_TYPE eType)
        {
            throw new System.NotImplementedException();
        }

        public ulong Count
        {
            get { throw new System.NotImplementedException(); }
        }

        public IAnnotation GetItem(ulong iIndex)
        {
            throw new System.NotImplementedException();
        }

        public IAnnotation GetItemByHandle(IntPtr hAnnotation)
        {
            throw new System.NotImplementedException();
        }

        public PDF_ANNOTATION_TYPE GetItemType(ulong iIndex)
        {
            throw new System.NotImplementedException();
        }

        public ulong IndexOf(IAnnotation pAction)
        {
            throw new System.NotImplementedException();
        }

        public void Remove(ulong iIndex)
        {
            throw new System.NotImplementedException();
        }
    }
    class CMarkupAnnotation : CAnnotation, IMarkupAnnotation
    {
        internal unsafe CMarkupAnnotation(SX_PDF_LIB.IAnnotation *pNObj)
            : base(pNObj)
        {
        }

        public string Author
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public PDF_Color Color
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public ulong Opacity
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public PDF_Rect PopupRectArea
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public string Subject
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }
    }
    
    class CTextInfo : CFormControl, ITextInfo
    {
        internal unsafe CTextInfo(SX_PDF_LIB.IFormControl* pNObj)
            : base((SX_PDF_LIB.IAnnotation*)pNObj)
        {
        }

        public Boolean Comb
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public Boolean FileSelect
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public UInt64 MaxLen
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public Boolean Multiline
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public Boolean Password
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public Boolean RichText
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public Boolean Scroll
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public Boolean SpellCheck
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public String Value
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }
    }

    class CSignatureInfo : CFormControl, ISignatureInfo
    {
        internal unsafe CSignatureInfo(SX_PDF_LIB.IFormControl* pNObj)
            : base((SX_PDF_LIB.IAnnotation*)pNObj)
        {
        }

        public IntPtr CertContext
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public PDF_CERT_STATUS CertStatus
        {
            get { throw new System.NotImplementedException(); }
        }

        public String ContactInfo
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public String Location
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public String Name
        {
            get { throw new System.NotImplementedException(); }
        }

        public String Reason
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public PDF_SIGN_TYPE SignType
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public DateTime SigningTime
        {
            get { throw new System.NotImplementedException(); }
        }

        public PDF_SIGN_STATUS Status
        {
            get { throw new System.NotImplementedException(); }
        }
    }

    class CButtonInfo : CFormControl, IButtonInfo
    {
        internal unsafe CButtonInfo(SX_PDF_LIB.IFormControl* pNObj)
            : base((SX_PDF_LIB.IAnnotation*)pNObj)
        {
        }

        public bool Checked
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public string ExportValue
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public bool InUnison
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public bool NoToggleToOff
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public string TextLabel
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }
    }

    class CChoiceInfo : CFormControl, IChoiceInfo
    {
        internal unsafe CChoiceInfo(SX_PDF_LIB.IFormControl* pNObj)
            : base((SX_PDF_LIB.IAnnotation*)pNObj)
        {
        }

        public ulong Add(string sTitle, string sExportValue)
        {
            throw new System.NotImplementedException();
        }

        public bool CommitOnSelChange
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public bool Editable
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public string GetItemExportValue(ulong iItem)
        {
            throw new System.NotImplementedException();
        }

        public bool GetItemSelState(ulong iItem)
        {
            throw new System.NotImplementedException();
        }

        public string GetItemTitle(ulong iItem)
        {
            throw new System.NotImplementedException();
        }

        public ulong ItemsCount
        {
            get { throw new System.NotImplementedException(); }
        }

        public void Move(ulong iMoveItem, ulong iBeforeItem)
        {
            throw new System.NotImplementedException();
        }

        public bool MultiSelect
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public void Remove(ulong iIndex)
        {
            throw new System.NotImplementedException();
        }

        public ulong SelectedItem
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public void SetItemSelState(ulong iItem, bool bSelected)
        {
            throw new System.NotImplementedException();
        }

        public bool Sort
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public bool SpellCheck
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }
    }

    class CControlConstructor
    {
        private CControlConstructor()
        {
        }

        internal static unsafe CFormControl Create(SX_PDF_LIB.IAnnotation* pNObj)
        {
            throw new System.NotImplementedException();
        }
    }

    class CControls : IControls
    {
        private unsafe SX_PDF_LIB.IControls* m_pNObj;

        internal unsafe CControls(SX_PDF_LIB.IControls* pNObj)
        {
            m_pNObj = pNObj;
        }

        public ulong Add(string sFieldName, PDF_CONTROL_TYPE eType)
        {
            throw new System.NotImplementedException();
        }

        public ulong Count
        {
            get { throw new System.NotImplementedException(); }
        }

        public IFormControl GetItem(ulong iIndex)
        {
            throw new System.NotImplementedException();
        }

        public ulong IndexOf(IFormControl pControl)
        {
            throw new System.NotImplementedException();
        }

        public void Remove(ulong iIndex)
        {
            throw new System.NotImplementedException();
        }
    }

    class CLink : CAnnotation, ILink
    {
        internal unsafe CLink(SX_PDF_LIB.IAnnotation *pNObj)
            : base(pNObj)
        {
        }

        public PDF_LinkDesign Design
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public ILinkDest Destination
        {
            get { throw new System.NotImplementedException(); }
        }

        public ISelection GetNonRectArea()
        {
            throw new System.NotImplementedException();
        }
    }

    class CComment : CMarkupAnnotation, IComment
    {
        internal unsafe CComment(SX_PDF_LIB.IAnnotation *pNObj)
            : base(pNObj)
        {
        }

        public PDF_COMMENT_TYPE IconType
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public string Name
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }
    }

    class CStamp : CMarkupAnnotation, IStamp
    {
        internal unsafe CStamp(SX_PDF_LIB.IAnnotation *pNObj)
            : base(pNObj)
        {
        }

        public PDF_STAMP_TYPE AppearanceType
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public String Name
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }
    }

    class CWatermark : CAnnotation, IWatermark
    {
        internal unsafe CWatermark(SX_PDF_LIB.IAnnotation* pNObj)
            : base(pNObj)
        {
        }

        public Boolean Align
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public Double HAlign
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public Double VAlign
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }
    }

    class CAttachment : CMarkupAnnotation, IAttachment
    {
        internal unsafe CAttachment(SX_PDF_LIB.IAnnotation *pNObj)
            : base(pNObj)
        {
        }

        public string FilePath
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public void GetData(System.IO.Stream pData)
        {
            throw new System.NotImplementedException();
        }

        public PDF_ATTACHMENT_TYPE IconType
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public string Name
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public void SetData(System.IO.Stream pData)
        {
            throw new System.NotImplementedException();
        }
    }

    class CSound : CMarkupAnnotation, ISound
    {
        internal unsafe CSound(SX_PDF_LIB.IAnnotation *pNObj)
            : base(pNObj)
        {
        }

        public String FilePath
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public void GetData(System.IO.Stream pData)
        {
            throw new System.NotImplementedException();
        }

        public PDF_SOUND_TYPE IconType
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public String Name
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public Double Rate
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public void SetData(System.IO.Stream pData)
        {
            throw new System.NotImplementedException();
        }
    }

    class CMovie : CAnnotation, IMovie
    {
        internal unsafe CMovie(SX_PDF_LIB.IAnnotation *pNObj)
            : base(pNObj)
        {
        }

        public string FilePath
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public void GetData(System.IO.Stream pData)
        {
            throw new System.NotImplementedException();
        }

        public void SetData(System.IO.Stream pData)
        {
            throw new System.NotImplementedException();
        }
    }

    class CTextMarkupAnnotation : CMarkupAnnotation, ITextMarkupAnnotation
    {
        internal unsafe CTextMarkupAnnotation(SX_PDF_LIB.IAnnotation *pNObj)
            : base(pNObj)
        {
        }

        public ISelection GetMarkupArea()
        {
            throw new System.NotImplementedException();
        }

        public void Refresh( Boolean bClearOnly)
        {
            throw new System.NotImplementedException();
        }
    }

    class CAttachments : IAttachments
    {
        private unsafe SX_PDF_LIB.IAttachments* m_pNObj;

        internal unsafe CAttachments(SX_PDF_LIB.IAttachments* pNObj)
        {
            m_pNObj = pNObj;
        }

        public ulong Add()
        {
            throw new System.NotImplementedException();
        }

        public ulong Count
        {
            get { throw new System.NotImplementedException(); }
        }

        public IAttachment GetItem(ulong iIndex)
        {
            throw new System.NotImplementedException();
        }

        public ulong IndexOf(IAttachment pAttachment)
        {
            throw new System.NotImplementedException();
        }

        public void Remove(ulong iIndex)
        {
            throw new System.NotImplementedException();
        }
    }

    class CWatermarks : IWatermarks
    {
        private unsafe SX_PDF_LIB.IWatermarks* m_pNObj;

        internal unsafe CWatermarks(SX_PDF_LIB.IWatermarks* pNObj)
        {
            m_pNObj = pNObj;
        }

        public UInt64 Add()
        {
            throw new System.NotImplementedException();
        }

        public UInt64 Count
        {
            get { throw new System.NotImplementedException(); }
        }

        public IWatermark GetItem(UInt64 iIndex)
        {
            throw new System.NotImplementedException();
        }

        public UInt64 IndexOf(IWatermark pWatermark)
        {
            throw new System.NotImplementedException();
        }

        public void Remove(UInt64 iIndex)
        {
            throw new System.NotImplementedException();
        }
    }

    class CSounds : ISounds
    {
        private unsafe SX_PDF_LIB.ISounds* m_pNObj;

        internal unsafe CSounds(SX_PDF_LIB.ISounds* pNObj)
        {
            m_pNObj = pNObj;
        }

        public UInt64 Add()
        {
            throw new System.NotImplementedException();
        }

        public UInt64 Count
        {
            get { throw new System.NotImplementedException(); }
        }

        public ISound GetItem(UInt64 iIndex)
        {
            throw new System.NotImplementedException();
        }

        public UInt64 IndexOf(ISound pSound)
        {
            throw new System.NotImplementedException();
        }

        public void Remove(UInt64 iIndex)
        {
            throw new System.NotImplementedException();
        }
    }

    class CStamps : IStamps
    {
        private unsafe SX_PDF_LIB.IStamps* m_pNObj;

        internal unsafe CStamps(SX_PDF_LIB.IStamps* pNObj)
        {
            m_pNObj = pNObj;
        }

        public UInt64 Add()
        {
            throw new System.NotImplementedException();
        }

        public UInt64 Count
        {
            get { throw new System.NotImplementedException(); }
        }

        public IStamp GetItem(UInt64 iIndex)
        {
            throw new System.NotImplementedException();
        }

        public UInt64 IndexOf(IStamp pStamp)
        {
            throw new System.NotImplementedException();
        }

        public void Remove(UInt64 iIndex)
        {
            throw new System.NotImplementedException();
        }
    }

    class CMovies : IMovies
    {
        private unsafe SX_PDF_LIB.IMovies* m_pNObj;

        internal unsafe CMovies(SX_PDF_LIB.IMovies* pNObj)
        {
            m_pNObj = pNObj;
        }

        public ulong Add()
        {
            throw new System.NotImplementedException();
        }

        public ulong Count
        {
            get { throw new System.NotImplementedException(); }
        }

        public IMovie GetItem(ulong iIndex)
        {
            throw new System.NotImplementedException();
        }

        public ulong IndexOf(IMovie pMovie)
        {
            throw new System.NotImplementedException();
        }

        public void Remove(ulong iIndex)
        {
            throw new System.NotImplementedException();
        }
    }

    class CComments : IComments
    {
        private unsafe SX_PDF_LIB.IComments* m_pNObj;

        internal unsafe CComments(SX_PDF_LIB.IComments* pNObj)
        {
            m_pNObj = pNObj;
        }

        public ulong Add()
        {
            throw new System.NotImplementedException();
        }

        public ulong Count
        {
            get { throw new System.NotImplementedException(); }
        }

        public IComment GetItem(ulong iIndex)
        {
            throw new System.NotImplementedException();
        }

        public ulong IndexOf(IComment pComment)
        {
            throw new System.NotImplementedException();
        }

        public void Remove(ulong iIndex)
        {
            throw new System.NotImplementedException();
        }
    }

    class CLinks : ILinks
    {
        private unsafe SX_PDF_LIB.ILinks* m_pNObj;

        internal unsafe CLinks(SX_PDF_LIB.ILinks* pNObj)
        {
            m_pNObj = pNObj;
        }

        public ulong Add()
        {
            throw new System.NotImplementedException();
        }

        public ulong Count
        {
            get { throw new System.NotImplementedException(); }
        }

        public ILink GetItem(ulong iIndex)
        {
            throw new System.NotImplementedException();
        }

        public ulong IndexOf(ILink pLink)
        {
            throw new System.NotImplementedException();
        }

        public void Remove(ulong iIndex)
        {
            throw new System.NotImplementedException();
        }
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

        public ulong Add()
        {
            throw new System.NotImplementedException();
        }

        public ulong Count
        {
            get { throw new System.NotImplementedException(); }
        }

        public IHighlight GetItem(ulong iIndex)
        {
            throw new System.NotImplementedException();
        }

        public ulong IndexOf(IHighlight pHighlight)
        {
            throw new System.NotImplementedException();
        }

        public void Remove(ulong iIndex)
        {
            throw new System.NotImplementedException();
        }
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

        public UInt64 Add()
        {
            throw new System.NotImplementedException();
        }

        public UInt64 Count
        {
            get { throw new System.NotImplementedException(); }
        }

        public IUnderline GetItem(UInt64 iIndex)
        {
            throw new System.NotImplementedException();
        }

        public UInt64 IndexOf(IUnderline pUnderline)
        {
            throw new System.NotImplementedException();
        }

        public void Remove(UInt64 iIndex)
        {
            throw new System.NotImplementedException();
        }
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

        public UInt64 Add()
        {
            throw new System.NotImplementedException();
        }

        public UInt64 Count
        {
            get { throw new System.NotImplementedException(); }
        }

        public ISquiggly GetItem(UInt64 iIndex)
        {
            throw new System.NotImplementedException();
        }

        public UInt64 IndexOf(ISquiggly pSquiggly)
        {
            throw new System.NotImplementedException();
        }

        public void Remove(UInt64 iIndex)
        {
            throw new System.NotImplementedException();
        }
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

        public UInt64 Add()
        {
            throw new System.NotImplementedException();
        }

        public UInt64 Count
        {
            get { throw new System.NotImplementedException(); }
        }

        public IStrikeOut GetItem(UInt64 iIndex)
        {
            throw new System.NotImplementedException();
        }

        public UInt64 IndexOf(IStrikeOut pStrikeOut)
        {
            throw new System.NotImplementedException();
        }

        public void Remove(UInt64 iIndex)
        {
            throw new System.NotImplementedException();
        }
    }

    class CCaret : CMarkupAnnotation, ICaret
    {
        internal unsafe CCaret(SX_PDF_LIB.IAnnotation *pNObj)
            : base(pNObj)
        {
        }

        public PDF_CARET_SYMBOL CaretSymbol
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public PDF_Rect Margins
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public void SetTextPos(ulong uPos)
        {
            throw new System.NotImplementedException();
        }
    }

    class CCarets : ICarets
    {
        private unsafe SX_PDF_LIB.ICarets* m_pNObj;

        internal unsafe CCarets(SX_PDF_LIB.ICarets* pNObj)
        {
            m_pNObj = pNObj;
        }

        public ulong Add()
        {
            throw new System.NotImplementedException();
        }

        public ulong Count
        {
            get { throw new System.NotImplementedException(); }
        }

        public ICaret GetItem(ulong iIndex)
        {
            throw new System.NotImplementedException();
        }

        public ulong IndexOf(ICaret pCaret)
        {
            throw new System.NotImplementedException();
        }

        public void Remove(ulong iIndex)
        {
            throw new System.NotImplementedException();
        }
    }

    class CLine : CMarkupAnnotation, ILine
    {
        internal unsafe CLine(SX_PDF_LIB.IAnnotation* pNObj)
            : base(pNObj)
        {
        }

        public PDF_LINE_ENDING_STYLE EndLineEndingStyle
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public PDF_Pos EndPoint
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public bool HasInterior
        {
            get { throw new System.NotImplementedException(); }
        }

        public PDF_Color InteriorColor
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public PDF_LINE_ENDING_STYLE StartLineEndingStyle
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public PDF_Pos StartPoint
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public double Width
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }
    }

    class CLines : ILines
    {
        unsafe private SX_PDF_LIB.ILines* m_pNObj;

        unsafe internal CLines(SX_PDF_LIB.ILines* pNObj)
        {
            m_pNObj = pNObj;
        }

        public ulong Add()
        {
            throw new System.NotImplementedException();
        }

        public ulong Count
        {
            get { throw new System.NotImplementedException(); }
        }

        public ILine GetItem(ulong iIndex)
        {
            throw new System.NotImplementedException();
        }

        public ulong IndexOf(ILine pLine)
        {
            throw new System.NotImplementedException();
        }

        public void Remove(ulong iIndex)
        {
            throw new System.NotImplementedException();
        }
    }

    class CSquare : CMarkupAnnotation, ISquare
    {
        internal unsafe CSquare(SX_PDF_LIB.IAnnotation* pNObj)
            : base(pNObj)
        {
        }

        public Double BorderEffectIntensity
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public PDF_BORDER_EFFECT_STYLE BorderEffectStyle
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public Double BorderWidth
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public Boolean HasInterior
        {
            get { throw new System.NotImplementedException(); }
        }

        public PDF_Color InteriorColor
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public PDF_Rect Margins
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }
    }

    class CSquares : ISquares
    {
        unsafe private SX_PDF_LIB.ISquares* m_pNObj;

        unsafe internal CSquares(SX_PDF_LIB.ISquares* pNObj)
        {
            m_pNObj = pNObj;
        }

        public UInt64 Add()
        {
            throw new System.NotImplementedException();
        }

        public UInt64 Count
        {
            get { throw new System.NotImplementedException(); }
        }

        public ISquare GetItem(UInt64 iIndex)
        {
            throw new System.NotImplementedException();
        }

        public UInt64 IndexOf(ISquare pSquare)
        {
            throw new System.NotImplementedException();
        }

        public void Remove(UInt64 iIndex)
        {
            throw new System.NotImplementedException();
        }
    }

    class CCircle : CMarkupAnnotation, ICircle
    {
        internal unsafe CCircle(SX_PDF_LIB.IAnnotation* pNObj)
            : base(pNObj)
        {
        }

        public double BorderEffectIntensity
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public PDF_BORDER_EFFECT_STYLE BorderEffectStyle
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public double BorderWidth
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public bool HasInterior
        {
            get { throw new System.NotImplementedException(); }
        }

        public PDF_Color InteriorColor
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public PDF_Rect Margins
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }
    }

    class CCircles : ICircles
    {
        private unsafe SX_PDF_LIB.ICircles* m_pNObj;

        internal unsafe CCircles(SX_PDF_LIB.ICircles* pNObj)
        {
            m_pNObj = pNObj;
        }

        public ulong Add()
        {
            throw new System.NotImplementedException();
        }

        public ulong Count
        {
            get { throw new System.NotImplementedException(); }
        }

        public ICircle GetItem(ulong iIndex)
        {
            throw new System.NotImplementedException();
        }

        public ulong IndexOf(ICircle pCircle)
        {
            throw new System.NotImplementedException();
        }

        public void Remove(ulong iIndex)
        {
            throw new System.NotImplementedException();
        }
    }

    class CPolygon : CMarkupAnnotation, IPolygon
    {
        internal unsafe CPolygon(SX_PDF_LIB.IAnnotation *pNObj)
            : base(pNObj)
        {
        }

        public Double BorderEffectIntensity
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public PDF_BORDER_EFFECT_STYLE BorderEffectStyle
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public Double BorderWidth
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public PDF_Pos GetVertex(UInt64 uIndex)
        {
            throw new System.NotImplementedException();
        }

        public Boolean HasInterior
        {
            get { throw new System.NotImplementedException(); }
        }

        public void InsertVertex(UInt64 uIndex, PDF_Pos vertex)
        {
            throw new System.NotImplementedException();
        }

        public PDF_Color InteriorColor
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public void RemoveVertex(UInt64 uIndex)
        {
            throw new System.NotImplementedException();
        }

        public void SetVertex(UInt64 uIndex, PDF_Pos vertex)
        {
            throw new System.NotImplementedException();
        }

        public UInt64 VertexCount
        {
            get { throw new System.NotImplementedException(); }
        }
    }

    class CPolygons : IPolygons
    {
        private unsafe SX_PDF_LIB.IPolygons* m_pNObj;

        internal unsafe CPolygons(SX_PDF_LIB.IPolygons* pNObj)
        {
            m_pNObj = pNObj;
        }

        public UInt64 Add()
        {
            throw new System.NotImplementedException();
        }

        public UInt64 Count
        {
            get { throw new System.NotImplementedException(); }
        }

        public IPolygon GetItem(UInt64 iIndex)
        {
            throw new System.NotImplementedException();
        }

        public UInt64 IndexOf(IPolygon pPolygon)
        {
            throw new System.NotImplementedException();
        }

        public void Remove(UInt64 iIndex)
        {
            throw new System.NotImplementedException();
        }
    }

    class CPolyLine : CMarkupAnnotation, IPolyLine
    {
        internal unsafe CPolyLine(SX_PDF_LIB.IAnnotation *pNObj)
            : base(pNObj)
        {
        }

        public Double BorderWidth
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public PDF_LINE_ENDING_STYLE EndLineEndingStyle
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public PDF_Pos GetVertex(UInt64 uIndex)
        {
            throw new System.NotImplementedException();
        }

        public Boolean HasInterior
        {
            get { throw new System.NotImplementedException(); }
        }

        public void InsertVertex(UInt64 uIndex, ref PDF_Pos vertex)
        {
            throw new System.NotImplementedException();
        }

        public PDF_Color InteriorColor
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public void RemoveVertex(UInt64 uIndex)
        {
            throw new System.NotImplementedException();
        }

        public void SetVertex(UInt64 uIndex, ref PDF_Pos vertex)
        {
            throw new System.NotImplementedException();
        }

        public PDF_LINE_ENDING_STYLE StartLineEndingStyle
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public UInt64 VertexCount
        {
            get { throw new System.NotImplementedException(); }
        }
    }

    class CPolyLines : IPolyLines
    {
        private unsafe SX_PDF_LIB.IPolyLines* m_pNObj;

        internal unsafe CPolyLines(SX_PDF_LIB.IPolyLines* pNObj)
        {
            m_pNObj = pNObj;
        }

        public UInt64 Add()
        {
            throw new System.NotImplementedException();
        }

        public UInt64 Count
        {
            get { throw new System.NotImplementedException(); }
        }

        public IPolyLine GetItem(UInt64 iIndex)
        {
            throw new System.NotImplementedException();
        }

        public UInt64 IndexOf(IPolyLine pPolyLine)
        {
            throw new System.NotImplementedException();
        }

        public void Remove(UInt64 iIndex)
        {
            throw new System.NotImplementedException();
        }
    }

    class CFreeText : CMarkupAnnotation, IFreeText
    {
        internal unsafe CFreeText(SX_PDF_LIB.IAnnotation *pNObj)
            : base(pNObj)
        {
        }

        public double BorderEffectIntensity
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public PDF_BORDER_EFFECT_STYLE BorderEffectStyle
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public double BorderWidth
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public PDF_Pos CalloutEndPoint
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public PDF_Pos CalloutKneePoint
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public PDF_Pos CalloutStartPoint
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public GdiInterop.LOGFONT Font
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public bool HasInterior
        {
            get { throw new System.NotImplementedException(); }
        }

        public PDF_Color InteriorColor
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public PDF_LINE_ENDING_STYLE LineEndingStyle
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public PDF_Rect Margins
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public PDF_HALIGN TextAlignment
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }
    }

    class CFreeTexts : IFreeTexts
    {
        private unsafe SX_PDF_LIB.IFreeTexts* m_pNObj;

        internal unsafe CFreeTexts(SX_PDF_LIB.IFreeTexts* pNObj)
        {
            m_pNObj = pNObj;
        }

        public ulong Add()
        {
            throw new System.NotImplementedException();
        }

        public ulong Count
        {
            get { throw new System.NotImplementedException(); }
        }

        public IFreeText GetItem(ulong iIndex)
        {
            throw new System.NotImplementedException();
        }

        public ulong IndexOf(IFreeText pFreeText)
        {
            throw new System.NotImplementedException();
        }

        public void Remove(ulong iIndex)
        {
            throw new System.NotImplementedException();
        }
    }

    class CInk : CMarkupAnnotation, IInk
    {
        internal unsafe CInk(SX_PDF_LIB.IAnnotation *pNObj)
            : base(pNObj)
        {
        }

        public PDF_Pos GetPoint(ulong uStrokeIndex, ulong uPointIndex)
        {
            throw new System.NotImplementedException();
        }

        public ulong GetPointCount(ulong uStrokeIndex)
        {
            throw new System.NotImplementedException();
        }

        public void InsertPoint(ulong uStrokeIndex, ulong uPointIndex, PDF_Pos point)
        {
            throw new System.NotImplementedException();
        }

        public void InsertStroke(ulong uStrokeIndex)
        {
            throw new System.NotImplementedException();
        }

        public void RemovePoint(ulong uStrokeIndex, ulong uPointIndex)
        {
            throw new System.NotImplementedException();
        }

        public void RemoveStroke(ulong uStrokeIndex)
        {
            throw new System.NotImplementedException();
        }

        public void SetPoint(ulong uStrokeIndex, ulong uPointIndex, PDF_Pos point)
        {
            throw new System.NotImplementedException();
        }

        public ulong StrokeCount
        {
            get { throw new System.NotImplementedException(); }
        }

        public double StrokeWidth
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }
    }

    class CInks : IInks
    {
        private unsafe SX_PDF_LIB.IInks* m_pNObj;

        internal unsafe CInks(SX_PDF_LIB.IInks* pNObj)
        {
            m_pNObj = pNObj;
        }

        public ulong Add()
        {
            throw new System.NotImplementedException();
        }

        public ulong Count
        {
            get { throw new System.NotImplementedException(); }
        }

        public IInk GetItem(ulong iIndex)
        {
            throw new System.NotImplementedException();
        }

        public ulong IndexOf(IInk pInk)
        {
            throw new System.NotImplementedException();
        }

        public void Remove(ulong iIndex)
        {
            throw new System.NotImplementedException();
        }
    }

    class CScreen : CMarkupAnnotation, IScreen
    {
        internal unsafe CScreen(SX_PDF_LIB.IAnnotation *pNObj)
            : base(pNObj)
        {
        }

        public String FilePath
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public void GetData(System.IO.Stream pData)
        {
            throw new System.NotImplementedException();
        }

        public String MediaType
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public void SetData(System.IO.Stream pData)
        {
            throw new System.NotImplementedException();
        }

        public String Title
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }
    }

    class CScreens : IScreens
    {
        private unsafe SX_PDF_LIB.IScreens* m_pNObj;

        internal unsafe CScreens(SX_PDF_LIB.IScreens* pNObj)
        {
            m_pNObj = pNObj;
        }

        public UInt64 Add()
        {
            throw new System.NotImplementedException();
        }

        public UInt64 Count
        {
            get { throw new System.NotImplementedException(); }
        }

        public IScreen GetItem(UInt64 iIndex)
        {
            throw new System.NotImplementedException();
        }

        public UInt64 IndexOf(IScreen pScreen)
        {
            throw new System.NotImplementedException();
        }

        public void Remove(UInt64 iIndex)
        {
            throw new System.NotImplementedException();
        }
    }

    class C3DView : I3DView
    {
        internal unsafe SX_PDF_LIB.I3DView* m_pNObj;

        internal unsafe C3DView(SX_PDF_LIB.I3DView* pNObj)
        {
            m_pNObj = pNObj;
        }


        public PDF_Color BackgroundColor
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public PDF_3DMatrix CameraTransformMatrix
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public string CameraTransformNodePath
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public PDF_3DVIEW_CAMERA_TRANSFORM_TYPE CameraTransformType
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public string ExternalName
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public double FieldOfView
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public PDF_3DVIEW_LIGHTING_SCHEME LightingScheme
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public PDF_3DVIEW_PROJECTION_TYPE ProjectionType
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public PDF_3DVIEW_RENDER_MODE RenderMode
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }
    }

    class C3DArtwork : CMarkupAnnotation, I3DArtwork
    {
        internal unsafe C3DArtwork(SX_PDF_LIB.IAnnotation *pNObj)
            : base(pNObj)
        {
        }

        public I3DView DefaultView
        {
            get { throw new System.NotImplementedException(); }
        }

        public void GetData(Stream pData)
        {
            throw new System.NotImplementedException();
        }

        public void SetData(Stream pData)
        {
            throw new System.NotImplementedException();
        }

        public PDF_Rect ViewBox
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }
    }

    class C3DArtworks : I3DArtworks
    {
        private unsafe SX_PDF_LIB.I3DArtworks* m_pNObj;

        internal unsafe C3DArtworks(SX_PDF_LIB.I3DArtworks* pNObj)
        {
            m_pNObj = pNObj;
        }

        public UInt64 Add()
        {
            throw new System.NotImplementedException();
        }

        public UInt64 Count
        {
            get { throw new System.NotImplementedException(); }
        }

        public I3DArtwork GetItem(UInt64 iIndex)
        {
            throw new System.NotImplementedException();
        }

        public UInt64 IndexOf(I3DArtwork p3DArtwork)
        {
            throw new System.NotImplementedException();
        }

        public void Remove(UInt64 iIndex)
        {
            throw new System.NotImplementedException();
        }
    }

    class CFormFields : IFormFields
    {
        private unsafe SX_PDF_LIB.IFormFields* m_pNObj;

        internal unsafe CFormFields(SX_PDF_LIB.IFormFields* pNObj)
        {
            m_pNObj = pNObj;
        }

        public virtual bool AutoRefresh
        {
            get { throw new System.NotImplementedException(); }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                AutoRefresh = value;
            }
        }

        public ulong Count
        {
            get { throw new System.NotImplementedException(); }
        }

        public void ExportFDF(System.IO.Stream pStream, PDF_FDF_OPTIONS eOptions, IFieldsList pReserved)
        {
            throw new System.NotImplementedException();
        }

        public void ExportFDF(string sPath, PDF_FDF_OPTIONS eOptions, IFieldsList pReserved)
        {
            throw new System.NotImplementedException();
        }

        public string ExportForSubmit(PDF_SUBMIT_OPTIONS eOptions)
        {
            throw new System.NotImplementedException();
        }

        public void ExportHTML(System.IO.Stream pStream, PDF_FDF_OPTIONS eOptions, IFieldsList pReserved)
        {
            throw new System.NotImplementedException();
        }

        public void ExportHTML(string sPath, PDF_FDF_OPTIONS eOptions, IFieldsList pReserved)
        {
            throw new System.NotImplementedException();
        }

        public void ExportXFDF(System.IO.Stream pStream, PDF_FDF_OPTIONS eOptions, IFieldsList pReserved)
        {
            throw new System.NotImplementedException();
        }

        public void ExportXFDF(string sPath, PDF_FDF_OPTIONS eOptions, IFieldsList pReserved)
        {
            throw new System.NotImplementedException();
        }

        public IFieldItem GetItem(ulong iIndex)
        {
            throw new System.NotImplementedException();
        }

        public IFieldItem GetItemByHandle(IntPtr hFormField)
        {
            throw new System.NotImplementedException();
        }

        public IFieldsList GetList()
        {
            throw new System.NotImplementedException();
        }

        public void ImportFDF(System.IO.Stream pStream, PDF_FDF_OPTIONS eOptions, IFieldsList pReserved)
        {
            throw new System.NotImplementedException();
        }

        public void ImportFDF(string sPath, PDF_FDF_OPTIONS eOptions, IFieldsList pReserved)
        {
            throw new System.NotImplementedException();
        }

        public void Refresh()
        {
            throw new System.NotImplementedException();
        }

        public void Reset()
        {
            throw new System.NotImplementedException();
        }
    }

    class CImageItem : IImageItem
    {
        private unsafe SX_PDF_LIB.IImageItem* m_pNObj;

        internal unsafe CImageItem(SX_PDF_LIB.IImageItem* pNObj)
        {
            m_pNObj = pNObj;
        }

        public System.Drawing.Bitmap Bitmap
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public PDF_ImageFormat Format
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public ulong Height
        {
            get { throw new System.NotImplementedException(); }
        }

        public ulong Width
        {
            get { throw new System.NotImplementedException(); }
        }
    }

    class CPicture : IPicture
    {
        internal unsafe SX_PDF_LIB.IPicture* m_pNObj;

        internal unsafe CPicture(SX_PDF_LIB.IPicture* pNObj)
        {
            m_pNObj = pNObj;
        }

        public IImageItem Image
        {
            get { throw new System.NotImplementedException(); }
        }

        public PDF_Rect RectArea
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public void get_QuadArea(ref PDF_Quad pquad)
        {
            throw new System.NotImplementedException();
        }
    }

    class CPictures : IPictures
    {
        private unsafe SX_PDF_LIB.IPictures* m_pNObj;

        internal unsafe CPictures(SX_PDF_LIB.IPictures* pNObj)
        {
            m_pNObj = pNObj;
        }

        public UInt64 Add(Bitmap Bitmap)
        {
            throw new System.NotImplementedException();
        }

        public UInt64 Count
        {
            get { throw new System.NotImplementedException(); }
        }

        public IPicture GetItem(UInt64 iIndex)
        {
            throw new System.NotImplementedException();
        }

        public UInt64 IndexOf(IPicture pPicture)
        {
            throw new System.NotImplementedException();
        }

        public void Remove(UInt64 iIndex)
        {
            throw new System.NotImplementedException();
        }
    }

    class CLayers : ILayers
    {
        internal unsafe SX_PDF_LIB.ILayers* m_pNObj;

        internal unsafe CLayers(SX_PDF_LIB.ILayers* pNObj)
        {
            m_pNObj = pNObj;
        }

        public ILayer AddLayer()
        {
            throw new System.NotImplementedException();
        }
    }

    class CPage : IPage
    {
        internal unsafe SX_PDF_LIB.IPage* m_pNObj;

        internal unsafe CPage(SX_PDF_LIB.IPage* pNObj)
        {
            m_pNObj = pNObj;
        }

        public IAnnotations Annotations
        {
            get { throw new System.NotImplementedException(); }
        }

        public IAttachments Attachments
        {
            get { throw new System.NotImplementedException(); }
        }

        public ICarets Carets
        {
            get { throw new System.NotImplementedException(); }
        }

        public ICircles Circles
        {
            get { throw new System.NotImplementedException(); }
        }

        public void ClipContent(PDF_Rect Clip)
        {
            throw new System.NotImplementedException();
        }

        public IComments Comments
        {
            get { throw new System.NotImplementedException(); }
        }

        public void Compact( Boolean bPictures)
        {
            throw new System.NotImplementedException();
        }

        public IControls Controls
        {
            get { throw new System.NotImplementedException(); }
        }

        public IFreeTexts FreeTexts
        {
            get { throw new System.NotImplementedException(); }
        }

        public IActions GetActions(PDF_EVENT_TYPE eType)
        {
            throw new System.NotImplementedException();
        }

        public void GetMetaData(System.IO.Stream pMetaData)
        {
            throw new System.NotImplementedException();
        }

        public void GetPlainText(IPlainText pParser)
        {
            throw new System.NotImplementedException();
        }

        public String GetPlainText(String sDelimiter)
        {
            throw new System.NotImplementedException();
        }

        public ISelection GetSelection(String name)
        {
            throw new System.NotImplementedException();
        }

        public void GetTextSelection(ISelection pSelection, UInt64 uBeginTextIndex, UInt64 uEndTextIndex, Boolean bMergeQuads)
        {
            throw new System.NotImplementedException();
        }

        public Double Height
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public IHighlights Highlights
        {
            get { throw new System.NotImplementedException(); }
        }

        public IInks Inks
        {
            get { throw new System.NotImplementedException(); }
        }

        public ILayers Layers
        {
            get { throw new System.NotImplementedException(); }
        }

        public ILines Lines
        {
            get { throw new System.NotImplementedException(); }
        }

        public ILinks Links
        {
            get { throw new System.NotImplementedException(); }
        }

        public void MoveOrigin(PDF_Size Distance)
        {
            throw new System.NotImplementedException();
        }

        public IMovies Movies
        {
            get { throw new System.NotImplementedException(); }
        }

        public PDF_ROTATION_ANGLE Orientation
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public IPictures Pictures
        {
            get { throw new System.NotImplementedException(); }
        }

        public IPolyLines PolyLines
        {
            get { throw new System.NotImplementedException(); }
        }

        public IPolygons Polygons
        {
            get { throw new System.NotImplementedException(); }
        }

        public void ScaleContent(PDF_Size Scale)
        {
            throw new System.NotImplementedException();
        }

        public IScreens Screens
        {
            get { throw new System.NotImplementedException(); }
        }

        public void SetMetaData(System.IO.Stream pMetaData)
        {
            throw new System.NotImplementedException();
        }

        public ISounds Sounds
        {
            get { throw new System.NotImplementedException(); }
        }

        public ISquares Squares
        {
            get { throw new System.NotImplementedException(); }
        }

        public ISquigglies Squigglies
        {
            get { throw new System.NotImplementedException(); }
        }

        public IStamps Stamps
        {
            get { throw new System.NotImplementedException(); }
        }

        public IStrikeOuts StrikeOuts
        {
            get { throw new System.NotImplementedException(); }
        }

        public IUnderlines Underlines
        {
            get { throw new System.NotImplementedException(); }
        }

        public double UserUnit
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public IWatermarks Watermarks
        {
            get { throw new System.NotImplementedException(); }
        }

        public Double Width
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public I3DArtworks wd
        {
            get { throw new System.NotImplementedException(); }
        }
    }

    class CLayerGroup : ILayerGroup
    {
        internal unsafe SX_PDF_LIB.ILayerGroup* m_pNObj;

        internal unsafe CLayerGroup(SX_PDF_LIB.ILayerGroup* pNObj)
        {
            m_pNObj = pNObj;
        }

        public bool Locked
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public string Name
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public bool Visible
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }
    }

    class CPages : IPages
    {
        private unsafe SX_PDF_LIB.IPages* m_pNObj;

        internal unsafe CPages(SX_PDF_LIB.IPages* pNObj)
        {
            m_pNObj = pNObj;
        }

        public UInt64 Add(IntPtr hEMF, IProgress pProg)
        {
            throw new System.NotImplementedException();
        }

        public UInt64 Add(Metafile pMetafile, IProgress pProg)
        {
            throw new System.NotImplementedException();
        }

        public UInt64 Add(Double dWidth, Double dHeight)
        {
            throw new System.NotImplementedException();
        }

        public void Copy(UInt64 iBeforePage, IPage pSourcePage, PDF_ANNOTATION_TYPE eOptions, IProgress pProg)
        {
            throw new System.NotImplementedException();
        }

        public UInt64 Count
        {
            get { throw new System.NotImplementedException(); }
        }

        public void Draw(UInt64 iPageIndex, Graphics pgrDraw, ref PDF_Pos sPos, Double dZoom, PDF_ROTATION_ANGLE eRotation, PDF_ANNOTATION_TYPE eType)
        {
            throw new System.NotImplementedException();
        }

        public void Draw(UInt64 iPageIndex, IntPtr hdcDraw, ref PDF_Pos sPos, Double dZoom, PDF_ROTATION_ANGLE eRotation, PDF_ANNOTATION_TYPE eType)
        {
            throw new System.NotImplementedException();
        }

        public Boolean EnableEMFPlus
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public Boolean ExportEmbFontsOnDraw
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public Boolean ForceRasterOnDraw
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public Boolean ForceTextOnDraw
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public Boolean ForceTextPlusOnDraw
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public IPage GetItem(UInt64 iIndex)
        {
            throw new System.NotImplementedException();
        }

        public String GetLabel(UInt64 iIndex)
        {
            throw new System.NotImplementedException();
        }

        public PDF_PageLabel GetLabelInfo(UInt64 iIndex, out UInt64 iFromPage)
        {
            iFromPage = default; throw new System.NotImplementedException();
        }

        public ISelection GetNamedSelection(String name)
        {
            throw new System.NotImplementedException();
        }

        public PDF_ROTATION_ANGLE GetOrientation(UInt64 iIndex)
        {
            throw new System.NotImplementedException();
        }

        public PDF_Size GetSize(UInt64 iIndex)
        {
            throw new System.NotImplementedException();
        }

        public Bitmap GetThumb(UInt64 iIndex, Boolean bUpdate)
        {
            throw new System.NotImplementedException();
        }

        public PDF_PageThumb GetThumbInfo(UInt64 iIndex, out UInt64 iFromPage)
        {
            iFromPage = default; throw new System.NotImplementedException();
        }

        public PDF_IMAGE_INTERPOLATION ImageInterpolation
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public UInt64 IndexOf(IPage pPage)
        {
            throw new System.NotImplementedException();
        }

        public void Insert(UInt64 iBeforePage, IntPtr hEMF, IProgress pProg)
        {
            throw new System.NotImplementedException();
        }

        public void InsertEnh(UInt64 iBeforePage, IntPtr hEMF, IProgress pProg)
        {
            throw new System.NotImplementedException();
        }

        public void Merge(UInt64 iBackgroundPage, IPage pForegroundPage, ref PDF_Pos Pos, Double dZoom, PDF_ROTATION_ANGLE eRotation, PDF_ANNOTATION_TYPE eCopyAnn, IProgress pProg, ILayerGroup pLayerGroup)
        {
            throw new System.NotImplementedException();
        }

        public void MergeToBack(UInt64 iBackgroundPage, IPage pForegroundPage, ref PDF_Pos Pos, Double dZoom, PDF_ROTATION_ANGLE eRotation, PDF_ANNOTATION_TYPE eCopyAnn, IProgress pProg, ILayerGroup pLayerGroup)
        {
            throw new System.NotImplementedException();
        }

        public Boolean MetaCompatibleOnDraw
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public UInt64 Move(UInt64 iMovePage, UInt64 iBeforePage)
        {
            throw new System.NotImplementedException();
        }

        public Boolean PSCompatibleOnDraw
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public void PrepareCopy()
        {
            throw new System.NotImplementedException();
        }

        public void Remove(UInt64 iIndex)
        {
            throw new System.NotImplementedException();
        }

        public Boolean SafeMetaImport
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public void SetLabelInfo(UInt64 iFromPage, UInt64 iToPage, ref PDF_PageLabel Info)
        {
            throw new System.NotImplementedException();
        }

        public void SetThumbInfo(UInt64 iFromPage, UInt64 iToPage, ref PDF_PageThumb Info)
        {
            throw new System.NotImplementedException();
        }

        public PDF_TEXT_RENDERING_MODE TextRenderingMode
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }
    }

    class CDocumentInfo : IDocumentInfo
    {
        private unsafe SX_PDF_LIB.IDocumentInfo* m_pNObj;

        internal unsafe CDocumentInfo(SX_PDF_LIB.IDocumentInfo* pNObj)
        {
            m_pNObj = pNObj;
        }

        public unsafe string Title { get { return SX_PDF_LIB.Engine.Get<string>(m_pNObj, "/Title"); } set { SX_PDF_LIB.Engine.Set(m_pNObj, "/Title", value); } }

        public unsafe string Author { get { return SX_PDF_LIB.Engine.Get<string>(m_pNObj, "/Author"); } set { SX_PDF_LIB.Engine.Set(m_pNObj, "/Author", value); } }

        public unsafe string Subject { get { return SX_PDF_LIB.Engine.Get<string>(m_pNObj, "/Subject"); } set { SX_PDF_LIB.Engine.Set(m_pNObj, "/Subject", value); } }

        public unsafe string Keywords { get { return SX_PDF_LIB.Engine.Get<string>(m_pNObj, "/Keywords"); } set { SX_PDF_LIB.Engine.Set(m_pNObj, "/Keywords", value); } }

        public unsafe string Creator { get { return SX_PDF_LIB.Engine.Get<string>(m_pNObj, "/Creator"); } set { SX_PDF_LIB.Engine.Set(m_pNObj, "/Creator", value); } }

        public unsafe string Producer { get { return SX_PDF_LIB.Engine.Get<string>(m_pNObj, "/Producer"); } }

        public unsafe PDF_Version PDFVersion { get { return SX_PDF_LIB.Engine.GetVersion(m_pNObj); } set { SX_PDF_LIB.Engine.SetVersion(m_pNObj, value); } }
    }

    class CSecurityInfo : ISecurityInfo
    {
        private unsafe SX_PDF_LIB.ISecurityInfo* m_pNObj;

        internal unsafe CSecurityInfo(SX_PDF_LIB.ISecurityInfo* pNObj)
        {
            m_pNObj = pNObj;
        }

        public unsafe bool PermAssemble_Document { get { return SX_PDF_LIB.Engine.Get<bool>(m_pNObj, "PermitAssembleDocument"); } set { SX_PDF_LIB.Engine.Set(m_pNObj, "PermitAssembleDocument", value); } }

        public unsafe bool PermExtract_All { get { return SX_PDF_LIB.Engine.Get<bool>(m_pNObj, "PermitExtractContent"); } set { SX_PDF_LIB.Engine.Set(m_pNObj, "PermitExtractContent", value); } }

        public unsafe bool PermExtract_Accessibility { get { return SX_PDF_LIB.Engine.Get<bool>(m_pNObj, "PermitAccessibilityExtractContent"); } set { SX_PDF_LIB.Engine.Set(m_pNObj, "PermitAccessibilityExtractContent", value); } }

        public unsafe bool PermFill_Fields { get { return SX_PDF_LIB.Engine.Get<bool>(m_pNObj, "PermitFormsFill"); } set { SX_PDF_LIB.Engine.Set(m_pNObj, "PermitFormsFill", value); } }

        public unsafe bool PermModify_All { get { return SX_PDF_LIB.Engine.Get<bool>(m_pNObj, "PermitModifyDocument"); } set { SX_PDF_LIB.Engine.Set(m_pNObj, "PermitModifyDocument", value); } }

        public unsafe bool PermModify_Comments { get { return SX_PDF_LIB.Engine.Get<bool>(m_pNObj, "PermitAnnotations"); } set { SX_PDF_LIB.Engine.Set(m_pNObj, "PermitAnnotations", value); } }

        public unsafe bool PermPrint_All { get { return SX_PDF_LIB.Engine.Get<bool>(m_pNObj, "PermitPrint"); } set { SX_PDF_LIB.Engine.Set(m_pNObj, "PermitPrint", value); } }

        public unsafe bool PermPrint_Quality { get { return SX_PDF_LIB.Engine.Get<bool>(m_pNObj, "PermitFullQualityPrint"); } set { SX_PDF_LIB.Engine.Set(m_pNObj, "PermitFullQualityPrint", value); } }

        public unsafe string UserPassword { get { return SX_PDF_LIB.Engine.Get<string>(m_pNObj, "UserPassword"); } set { SX_PDF_LIB.Engine.Set(m_pNObj, "UserPassword", value); } }

        public unsafe string OwnerPassword { get { return SX_PDF_LIB.Engine.Get<string>(m_pNObj, "OwnerPassword"); } set { SX_PDF_LIB.Engine.Set(m_pNObj, "OwnerPassword", value); } }

        public unsafe bool Encryption { get { return SX_PDF_LIB.Engine.Get<bool>(m_pNObj, "Encryption"); } set { SX_PDF_LIB.Engine.Set(m_pNObj, "Encryption", value); } }

        public unsafe PDF_ENCRYPTION_KEY EncKeyLength { get { return SX_PDF_LIB.Engine.Security<PDF_ENCRYPTION_KEY>(m_pNObj, "EncKeyLength"); } set { SX_PDF_LIB.Engine.Set(m_pNObj, "EncKeyLength", value); } }

        public unsafe PDF_ENCRYPTION_ALGORITHM EncAlgorithm { get { return SX_PDF_LIB.Engine.Security<PDF_ENCRYPTION_ALGORITHM>(m_pNObj, "EncAlgorithm"); } set { SX_PDF_LIB.Engine.Set(m_pNObj, "EncAlgorithm", value); } }
    }

    class CBookmarks : IBookmarks
    {
        private unsafe SX_PDF_LIB.IBookmarks* m_pNObj;

        internal unsafe CBookmarks(SX_PDF_LIB.IBookmarks* pNObj)
        {
            m_pNObj = pNObj;
        }

        public ulong Add()
        {
            throw new System.NotImplementedException();
        }

        public IBookmark GetItem(ulong iIndex)
        {
            throw new System.NotImplementedException();
        }

        public IBookmark GetItemByHandle(IntPtr hBookmark)
        {
            throw new System.NotImplementedException();
        }

        public ulong IndexOf(IBookmark pBM)
        {
            throw new System.NotImplementedException();
        }

        public void Insert(ulong iBeforeBM)
        {
            throw new System.NotImplementedException();
        }

        public ulong Move(ulong iMoveBM, ulong iBeforeBM)
        {
            throw new System.NotImplementedException();
        }

        public void Remove(ulong iIndex)
        {
            throw new System.NotImplementedException();
        }
    }
   

    class CImages : IImages
    {
        private unsafe SX_PDF_LIB.IImages* m_pNObj;

        internal unsafe CImages(SX_PDF_LIB.IImages* pNObj)
        {
            m_pNObj = pNObj;
        }

        public ulong Count
        {
            get { throw new System.NotImplementedException(); }
        }

        public PDF_ImageFormat Format
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public IImageItem GetItem(ulong iIndex)
        {
            throw new System.NotImplementedException();
        }

        public void Refresh()
        {
            throw new System.NotImplementedException();
        }
    }


    class CFontItem : IFontItem
    {
        private unsafe SX_PDF_LIB.IFontItem* m_pNObj;

        internal unsafe CFontItem(SX_PDF_LIB.IFontItem* pFontItem)
        {
            m_pNObj = pFontItem;
        }

        public string CharsetOrdering
        {
            get { throw new System.NotImplementedException(); }
        }

        public string CharsetRegistry
        {
            get { throw new System.NotImplementedException(); }
        }

        public double ConformityLevel
        {
            get { throw new System.NotImplementedException(); }
        }

        public bool Embedded
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public bool EmbeddedOnly
        {
            get { throw new System.NotImplementedException(); }
        }

        public string FontFace
        {
            get { throw new System.NotImplementedException(); }
        }

        public GdiInterop.LOGFONT GetWinLogFont()
        {
            throw new System.NotImplementedException();
        }

        public void SetFontFile(string sFontFile)
        {
            throw new System.NotImplementedException();
        }

        public void SetWinLogFont(GdiInterop.LOGFONT logFont)
        {
            throw new System.NotImplementedException();
        }

        public PDF_FONT_TYPE Type
        {
            get { throw new System.NotImplementedException(); }
        }
    }

    class CFonts : IFonts
    {
        private unsafe SX_PDF_LIB.IFonts* m_pNObj;

        internal unsafe CFonts(SX_PDF_LIB.IFonts* pFonts)
        {
            m_pNObj = pFonts;
        }

        public ulong Count
        {
            get { throw new System.NotImplementedException(); }
        }

        public PDF_FONT_EMB Embedding
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public IFontItem GetItem(ulong iIndex)
        {
            throw new System.NotImplementedException();
        }

        public void Refresh()
        {
            throw new System.NotImplementedException();
        }
    }


    class CLayerGroups : ILayerGroups
    {
        private unsafe SX_PDF_LIB.ILayerGroups* m_pNObj;

        internal unsafe CLayerGroups(SX_PDF_LIB.ILayerGroups* pNObj)
        {
            m_pNObj = pNObj;
        }

        public ulong Add(string sName, bool bVisible)
        {
            throw new System.NotImplementedException();
        }

        public ILayerGroup GetItem(ulong iIndex)
        {
            throw new System.NotImplementedException();
        }

        public ILayerGroup GetItemByHandle(IntPtr hLayerGroup)
        {
            throw new System.NotImplementedException();
        }

        public ulong IndexOf(ILayerGroup pLayerGroup)
        {
            throw new System.NotImplementedException();
        }

        public void Remove(ulong iIndex, bool bRemoveContent)
        {
            throw new System.NotImplementedException();
        }
    }
    

    class CEmbFile : IEmbFile
    {
        internal unsafe SX_PDF_LIB.IEmbFile* m_pNObj;

        internal unsafe CEmbFile(SX_PDF_LIB.IEmbFile* pNObj)
        {
            m_pNObj = pNObj;
        }

        public void GetData(System.IO.Stream pData)
        {
            throw new System.NotImplementedException();
        }

        public string Name
        {
            set { throw new System.NotImplementedException(); }
            get { throw new System.NotImplementedException(); }
        }

        public void SetData(System.IO.Stream pData)
        {
            throw new System.NotImplementedException();
        }

        public ulong Size
        {
            get { throw new System.NotImplementedException(); }
        }

        public DateTime Time
        {
            get { throw new System.NotImplementedException(); }
        }
    }

    class CEmbFiles : IEmbFiles
    {
        private unsafe SX_PDF_LIB.IEmbFiles* m_pNObj;

        internal unsafe CEmbFiles(SX_PDF_LIB.IEmbFiles* pNObj)
        {
            m_pNObj = pNObj;
        }

        public ulong Add()
        {
            throw new System.NotImplementedException();
        }

        public IEmbFile GetItem(ulong iIndex)
        {
            throw new System.NotImplementedException();
        }

        public ulong IndexOf(IEmbFile pEF)
        {
            throw new System.NotImplementedException();
        }

        public void Remove(ulong iIndex)
        {
            throw new System.NotImplementedException();
        }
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
                    SX_PDF_LIB.Engine.Load(m_pNObj, sPath, sPass, pPassRoot, pProgress);
                }
                else
                {
                    SX_PDF_LIB.Engine.Load(m_pNObj, CIStreamWrapper.Create(pStream), sPass, pPassRoot, pProgress);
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
                    SX_PDF_LIB.Engine.Save(m_pNObj, sPath, pProgress, pSignature, bPDFA);
                }
                else
                {
                    SX_PDF_LIB.Engine.Save(m_pNObj, CIStreamWrapper.Create(pStream), pProgress, pSignature, bPDFA);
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

        public unsafe void Clear() { SX_PDF_LIB.Engine.Clear(m_pNObj); }

        public unsafe void GetMetaData(Stream pMetaData) { SX_PDF_LIB.Engine.GetData(m_pNObj, "/Metadata", CIStreamWrapper.Create(pMetaData)); }

        public unsafe void SetMetaData(Stream pMetaData) { SX_PDF_LIB.Engine.SetData(m_pNObj, "/Metadata", CIStreamWrapper.Create(pMetaData)); }

        public unsafe void GetXFA(Stream pXFA) { SX_PDF_LIB.Engine.GetData(m_pNObj, "/AcroForm/XFA", CIStreamWrapper.Create(pXFA)); }

        public unsafe void SetXFA(Stream pXFA) { SX_PDF_LIB.Engine.SetData(m_pNObj, "/AcroForm/XFA", CIStreamWrapper.Create(pXFA)); }

        public unsafe IPages Pages { get { return new CPages((SX_PDF_LIB.IPages*)m_pNObj); } }

        public unsafe IPDFPrinter PDFPrinter { get { return new CPDFPrinter(SX_PDF_LIB.Engine.Printer(m_pNObj)); } }

        public unsafe IDocumentInfo DocumentInfo { get { return new CDocumentInfo(SX_PDF_LIB.Engine.Part<SX_PDF_LIB.IDocumentInfo>(m_pNObj, "Info")); } }

        public unsafe ISecurityInfo SecurityInfo { get { return new CSecurityInfo(SX_PDF_LIB.Engine.SecurityInfo(m_pNObj)); } }

        public unsafe string JScript { get { return SX_PDF_LIB.Engine.GetJScript(m_pNObj); } set { SX_PDF_LIB.Engine.SetJScript(m_pNObj, value); } }

        public unsafe IBookmarks Bookmarks { get { return new CBookmarks(SX_PDF_LIB.Engine.Bookmarks(m_pNObj)); } }

        public unsafe IFormFields FormFields { get { return new CFormFields(SX_PDF_LIB.Engine.FormFields(m_pNObj)); } }

        public unsafe IImages Images { get { return new CImages(SX_PDF_LIB.Engine.Images(m_pNObj)); } }

        public unsafe IFonts Fonts { get { return new CFonts(SX_PDF_LIB.Engine.Fonts(m_pNObj)); } }

        public unsafe ILayerGroups LayerGroups { get { return new CLayerGroups(SX_PDF_LIB.Engine.LayerGroups(m_pNObj)); } }

        public unsafe IEmbFiles EmbFiles { get { return new CEmbFiles(SX_PDF_LIB.Engine.EmbFiles(m_pNObj)); } }

        public unsafe IPDFConverter PDFConverter { get { return new CPDFConverter(SX_PDF_LIB.Engine.Converter(m_pNObj)); } }

        public unsafe IActions GetActions(PDF_EVENT_TYPE eType) { return new CActions(SX_PDF_LIB.Engine.Actions(m_pNObj, eType)); }

        public unsafe void PrepareCombine() { SX_PDF_LIB.Engine.PrepareCombine(m_pNObj); }

        public unsafe void Combine(IDocument pSourceDocument, int eFlags) { SX_PDF_LIB.Engine.Combine(m_pNObj, ((CDocument)pSourceDocument).m_pNObj, eFlags); }

        public unsafe IntPtr GetHandle(ulong iNum) { return SX_PDF_LIB.Engine.GetHandle(m_pNObj, iNum); }

        public unsafe bool EnableCompressedSave { get { return SX_PDF_LIB.Engine.Get<bool>(m_pNObj, "EnableCompressedSave"); } set { SX_PDF_LIB.Engine.Set(m_pNObj, "EnableCompressedSave", value); } }

        public unsafe bool EnableQuickLoad { get { return SX_PDF_LIB.Engine.Get<bool>(m_pNObj, "EnableQuickLoad"); } set { SX_PDF_LIB.Engine.Set(m_pNObj, "EnableQuickLoad", value); } }

        public unsafe bool LockSource { get { return SX_PDF_LIB.Engine.Get<bool>(m_pNObj, "LockSource"); } set { SX_PDF_LIB.Engine.Set(m_pNObj, "LockSource", value); } }
    }

    class CDocuments : IDocuments
    {
        internal unsafe SX_PDF_LIB.IDocuments* m_pNObj;

        internal unsafe CDocuments(SX_PDF_LIB.IDocuments* pDoc)
        {
            m_pNObj = pDoc;
        }

        public unsafe ulong Count { get { return SX_PDF_LIB.Engine.DocCount(m_pNObj); } }

        public unsafe ulong Add() { return SX_PDF_LIB.Engine.DocAdd(m_pNObj); }

        public unsafe IDocument AddDocument() { return GetItem(Add()); }

        public unsafe IDocument GetItem(ulong iIndex) { return new CDocument(SX_PDF_LIB.Engine.DocItem(m_pNObj, iIndex)); }

        public unsafe ulong IndexOf(IDocument pDoc) { return SX_PDF_LIB.Engine.DocIndexOf(m_pNObj, ((CDocument)pDoc).m_pNObj); }

        public unsafe void Remove(ulong iIndex) { SX_PDF_LIB.Engine.DocRemove(m_pNObj, iIndex); }

        public unsafe void RemoveDocument(IDocument pDocument) { Remove(IndexOf(pDocument)); }

        public unsafe void SetResDirectory(string sResDirectory) { SX_PDF_LIB.Engine.SetResDirectory(m_pNObj, sResDirectory); }
    }

}
