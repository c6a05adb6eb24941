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
    }


    class CFieldsList : IFieldsList
    {
        internal unsafe SX_PDF_LIB.IFieldsList* m_pNObj;

        internal unsafe CFieldsList(SX_PDF_LIB.IFieldsList* pNObj)
        {
            m_pNObj = pNObj;
        }
    }


    class CLayerGroupsList : ILayerGroupsList
    {
        internal unsafe SX_PDF_LIB.ILayerGroupsList* m_pNObj;

        internal unsafe CLayerGroupsList(SX_PDF_LIB.ILayerGroupsList* pNObj)
        {
            m_pNObj = pNObj;
        }
    }

    class CAnnotations : IAnnotations
    {
        private unsafe SX_PDF_LIB.IAnnotations* m_pNObj;

        internal unsafe CAnnotations(SX_PDF_LIB.IAnnotations* pNObj)
        {
            m_pNObj = pNObj;
        }
    }
    class CMarkupAnnotation : CAnnotation, IMarkupAnnotation
    {
        internal unsafe CMarkupAnnotation(SX_PDF_LIB.IAnnotation *pNObj)
            : base(pNObj)
        {
        }
    }
    
    class CTextInfo : CFormControl, ITextInfo
    {
        internal unsafe CTextInfo(SX_PDF_LIB.IFormControl* pNObj)
            : base((SX_PDF_LIB.IAnnotation*)pNObj)
        {
        }
    }

    class CSignatureInfo : CFormControl, ISignatureInfo
    {
        internal unsafe CSignatureInfo(SX_PDF_LIB.IFormControl* pNObj)
            : base((SX_PDF_LIB.IAnnotation*)pNObj)
        {
        }
    }

    class CButtonInfo : CFormControl, IButtonInfo
    {
        internal unsafe CButtonInfo(SX_PDF_LIB.IFormControl* pNObj)
            : base((SX_PDF_LIB.IAnnotation*)pNObj)
        {
        }
    }

    class CChoiceInfo : CFormControl, IChoiceInfo
    {
        internal unsafe CChoiceInfo(SX_PDF_LIB.IFormControl* pNObj)
            : base((SX_PDF_LIB.IAnnotation*)pNObj)
        {
        }
    }

    class CControlConstructor
    {
        private CControlConstructor()
        {
        }
    }

    class CControls : IControls
    {
        private unsafe SX_PDF_LIB.IControls* m_pNObj;

        internal unsafe CControls(SX_PDF_LIB.IControls* pNObj)
        {
            m_pNObj = pNObj;
        }
    }

    class CLink : CAnnotation, ILink
    {
        internal unsafe CLink(SX_PDF_LIB.IAnnotation *pNObj)
            : base(pNObj)
        {
        }
    }

    class CComment : CMarkupAnnotation, IComment
    {
        internal unsafe CComment(SX_PDF_LIB.IAnnotation *pNObj)
            : base(pNObj)
        {
        }
    }

    class CStamp : CMarkupAnnotation, IStamp
    {
        internal unsafe CStamp(SX_PDF_LIB.IAnnotation *pNObj)
            : base(pNObj)
        {
        }
    }

    class CWatermark : CAnnotation, IWatermark
    {
        internal unsafe CWatermark(SX_PDF_LIB.IAnnotation* pNObj)
            : base(pNObj)
        {
        }
    }

    class CAttachment : CMarkupAnnotation, IAttachment
    {
        internal unsafe CAttachment(SX_PDF_LIB.IAnnotation *pNObj)
            : base(pNObj)
        {
        }
    }

    class CSound : CMarkupAnnotation, ISound
    {
        internal unsafe CSound(SX_PDF_LIB.IAnnotation *pNObj)
            : base(pNObj)
        {
        }
    }

    class CMovie : CAnnotation, IMovie
    {
        internal unsafe CMovie(SX_PDF_LIB.IAnnotation *pNObj)
            : base(pNObj)
        {
        }
    }

    class CTextMarkupAnnotation : CMarkupAnnotation, ITextMarkupAnnotation
    {
        internal unsafe CTextMarkupAnnotation(SX_PDF_LIB.IAnnotation *pNObj)
            : base(pNObj)
        {
        }
    }

    class CAttachments : IAttachments
    {
        private unsafe SX_PDF_LIB.IAttachments* m_pNObj;

        internal unsafe CAttachments(SX_PDF_LIB.IAttachments* pNObj)
        {
            m_pNObj = pNObj;
        }
    }

    class CWatermarks : IWatermarks
    {
        private unsafe SX_PDF_LIB.IWatermarks* m_pNObj;

        internal unsafe CWatermarks(SX_PDF_LIB.IWatermarks* pNObj)
        {
            m_pNObj = pNObj;
        }
    }

    class CSounds : ISounds
    {
        private unsafe SX_PDF_LIB.ISounds* m_pNObj;

        internal unsafe CSounds(SX_PDF_LIB.ISounds* pNObj)
        {
            m_pNObj = pNObj;
        }
    }

    class CStamps : IStamps
    {
        private unsafe SX_PDF_LIB.IStamps* m_pNObj;

        internal unsafe CStamps(SX_PDF_LIB.IStamps* pNObj)
        {
            m_pNObj = pNObj;
        }
    }

    class CMovies : IMovies
    {
        private unsafe SX_PDF_LIB.IMovies* m_pNObj;

        internal unsafe CMovies(SX_PDF_LIB.IMovies* pNObj)
        {
            m_pNObj = pNObj;
        }
    }

    class CComments : IComments
    {
        private unsafe SX_PDF_LIB.IComments* m_pNObj;

        internal unsafe CComments(SX_PDF_LIB.IComments* pNObj)
        {
            m_pNObj = pNObj;
        }
    }

    class CLinks : ILinks
    {
        private unsafe SX_PDF_LIB.ILinks* m_pNObj;

        internal unsafe CLinks(SX_PDF_LIB.ILinks* pNObj)
        {
            m_pNObj = pNObj;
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
    }

    class CCaret : CMarkupAnnotation, ICaret
    {
        internal unsafe CCaret(SX_PDF_LIB.IAnnotation *pNObj)
            : base(pNObj)
        {
        }
    }

    class CCarets : ICarets
    {
        private unsafe SX_PDF_LIB.ICarets* m_pNObj;

        internal unsafe CCarets(SX_PDF_LIB.ICarets* pNObj)
        {
            m_pNObj = pNObj;
        }
    }

    class CLine : CMarkupAnnotation, ILine
    {
        internal unsafe CLine(SX_PDF_LIB.IAnnotation* pNObj)
            : base(pNObj)
        {
        }
    }

    class CLines : ILines
    {
        unsafe private SX_PDF_LIB.ILines* m_pNObj;

        unsafe internal CLines(SX_PDF_LIB.ILines* pNObj)
        {
            m_pNObj = pNObj;
        }
    }

    class CSquare : CMarkupAnnotation, ISquare
    {
        internal unsafe CSquare(SX_PDF_LIB.IAnnotation* pNObj)
            : base(pNObj)
        {
        }
    }

    class CSquares : ISquares
    {
        unsafe private SX_PDF_LIB.ISquares* m_pNObj;

        unsafe internal CSquares(SX_PDF_LIB.ISquares* pNObj)
        {
            m_pNObj = pNObj;
        }
    }

    class CCircle : CMarkupAnnotation, ICircle
    {
        internal unsafe CCircle(SX_PDF_LIB.IAnnotation* pNObj)
            : base(pNObj)
        {
        }
    }

    class CCircles : ICircles
    {
        private unsafe SX_PDF_LIB.ICircles* m_pNObj;

        internal unsafe CCircles(SX_PDF_LIB.ICircles* pNObj)
        {
            m_pNObj = pNObj;
        }
    }

    class CPolygon : CMarkupAnnotation, IPolygon
    {
        internal unsafe CPolygon(SX_PDF_LIB.IAnnotation *pNObj)
            : base(pNObj)
        {
        }
    }

    class CPolygons : IPolygons
    {
        private unsafe SX_PDF_LIB.IPolygons* m_pNObj;

        internal unsafe CPolygons(SX_PDF_LIB.IPolygons* pNObj)
        {
            m_pNObj = pNObj;
        }
    }

    class CPolyLine : CMarkupAnnotation, IPolyLine
    {
        internal unsafe CPolyLine(SX_PDF_LIB.IAnnotation *pNObj)
            : base(pNObj)
        {
        }
    }

    class CPolyLines : IPolyLines
    {
        private unsafe SX_PDF_LIB.IPolyLines* m_pNObj;

        internal unsafe CPolyLines(SX_PDF_LIB.IPolyLines* pNObj)
        {
            m_pNObj = pNObj;
        }
    }

    class CFreeText : CMarkupAnnotation, IFreeText
    {
        internal unsafe CFreeText(SX_PDF_LIB.IAnnotation *pNObj)
            : base(pNObj)
        {
        }
    }

    class CFreeTexts : IFreeTexts
    {
        private unsafe SX_PDF_LIB.IFreeTexts* m_pNObj;

        internal unsafe CFreeTexts(SX_PDF_LIB.IFreeTexts* pNObj)
        {
            m_pNObj = pNObj;
        }
    }

    class CInk : CMarkupAnnotation, IInk
    {
        internal unsafe CInk(SX_PDF_LIB.IAnnotation *pNObj)
            : base(pNObj)
        {
        }
    }

    class CInks : IInks
    {
        private unsafe SX_PDF_LIB.IInks* m_pNObj;

        internal unsafe CInks(SX_PDF_LIB.IInks* pNObj)
        {
            m_pNObj = pNObj;
        }
    }

    class CScreen : CMarkupAnnotation, IScreen
    {
        internal unsafe CScreen(SX_PDF_LIB.IAnnotation *pNObj)
            : base(pNObj)
        {
        }
    }

    class CScreens : IScreens
    {
        private unsafe SX_PDF_LIB.IScreens* m_pNObj;

        internal unsafe CScreens(SX_PDF_LIB.IScreens* pNObj)
        {
            m_pNObj = pNObj;
        }
    }

    class C3DView : I3DView
    {
        internal unsafe SX_PDF_LIB.I3DView* m_pNObj;

        internal unsafe C3DView(SX_PDF_LIB.I3DView* pNObj)
        {
            m_pNObj = pNObj;
        }

    }

    class C3DArtwork : CMarkupAnnotation, I3DArtwork
    {
        internal unsafe C3DArtwork(SX_PDF_LIB.IAnnotation *pNObj)
            : base(pNObj)
        {
        }
    }

    class C3DArtworks : I3DArtworks
    {
        private unsafe SX_PDF_LIB.I3DArtworks* m_pNObj;

        internal unsafe C3DArtworks(SX_PDF_LIB.I3DArtworks* pNObj)
        {
            m_pNObj = pNObj;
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
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                AutoRefresh = value;
            }
        }
    }

    class CImageItem : IImageItem
    {
        private unsafe SX_PDF_LIB.IImageItem* m_pNObj;

        internal unsafe CImageItem(SX_PDF_LIB.IImageItem* pNObj)
        {
            m_pNObj = pNObj;
        }
    }

    class CPicture : IPicture
    {
        internal unsafe SX_PDF_LIB.IPicture* m_pNObj;

        internal unsafe CPicture(SX_PDF_LIB.IPicture* pNObj)
        {
            m_pNObj = pNObj;
        }
    }

    class CPictures : IPictures
    {
        private unsafe SX_PDF_LIB.IPictures* m_pNObj;

        internal unsafe CPictures(SX_PDF_LIB.IPictures* pNObj)
        {
            m_pNObj = pNObj;
        }
    }

    class CLayers : ILayers
    {
        internal unsafe SX_PDF_LIB.ILayers* m_pNObj;

        internal unsafe CLayers(SX_PDF_LIB.ILayers* pNObj)
        {
            m_pNObj = pNObj;
        }
    }

    class CPage : IPage
    {
        internal unsafe SX_PDF_LIB.IPage* m_pNObj;

        internal unsafe CPage(SX_PDF_LIB.IPage* pNObj)
        {
            m_pNObj = pNObj;
        }
    }

    class CLayerGroup : ILayerGroup
    {
        internal unsafe SX_PDF_LIB.ILayerGroup* m_pNObj;

        internal unsafe CLayerGroup(SX_PDF_LIB.ILayerGroup* pNObj)
        {
            m_pNObj = pNObj;
        }
    }

    class CPages : IPages
    {
        private unsafe SX_PDF_LIB.IPages* m_pNObj;

        internal unsafe CPages(SX_PDF_LIB.IPages* pNObj)
        {
            m_pNObj = pNObj;
        }
    }

    class CDocumentInfo : IDocumentInfo
    {
        private unsafe SX_PDF_LIB.IDocumentInfo* m_pNObj;

        internal unsafe CDocumentInfo(SX_PDF_LIB.IDocumentInfo* pNObj)
        {
            m_pNObj = pNObj;
        }
    }

    class CSecurityInfo : ISecurityInfo
    {
        private unsafe SX_PDF_LIB.ISecurityInfo* m_pNObj;

        internal unsafe CSecurityInfo(SX_PDF_LIB.ISecurityInfo* pNObj)
        {
            m_pNObj = pNObj;
        }
    }

    class CBookmarks : IBookmarks
    {
        private unsafe SX_PDF_LIB.IBookmarks* m_pNObj;

        internal unsafe CBookmarks(SX_PDF_LIB.IBookmarks* pNObj)
        {
            m_pNObj = pNObj;
        }
    }
   

    class CImages : IImages
    {
        private unsafe SX_PDF_LIB.IImages* m_pNObj;

        internal unsafe CImages(SX_PDF_LIB.IImages* pNObj)
        {
            m_pNObj = pNObj;
        }
    }


    class CFontItem : IFontItem
    {
        private unsafe SX_PDF_LIB.IFontItem* m_pNObj;

        internal unsafe CFontItem(SX_PDF_LIB.IFontItem* pFontItem)
        {
            m_pNObj = pFontItem;
        }
    }

    class CFonts : IFonts
    {
        private unsafe SX_PDF_LIB.IFonts* m_pNObj;

        internal unsafe CFonts(SX_PDF_LIB.IFonts* pFonts)
        {
            m_pNObj = pFonts;
        }
    }


    class CLayerGroups : ILayerGroups
    {
        private unsafe SX_PDF_LIB.ILayerGroups* m_pNObj;

        internal unsafe CLayerGroups(SX_PDF_LIB.ILayerGroups* pNObj)
        {
            m_pNObj = pNObj;
        }
    }
    

    class CEmbFile : IEmbFile
    {
        internal unsafe SX_PDF_LIB.IEmbFile* m_pNObj;

        internal unsafe CEmbFile(SX_PDF_LIB.IEmbFile* pNObj)
        {
            m_pNObj = pNObj;
        }
    }

    class CEmbFiles : IEmbFiles
    {
        private unsafe SX_PDF_LIB.IEmbFiles* m_pNObj;

        internal unsafe CEmbFiles(SX_PDF_LIB.IEmbFiles* pNObj)
        {
            m_pNObj = pNObj;
        }
    }

  
    class CDocument : IDocument
    {
        internal unsafe SX_PDF_LIB.IDocument* m_pNObj = null;

        internal unsafe CDocument(SX_PDF_LIB.IDocument* pDoc)
        {
            m_pNObj = pDoc;
        }
    }    

    class CLayer : ILayer
    {
        internal unsafe SX_PDF_LIB.ILayer* m_pNObj;

        internal unsafe CLayer(SX_PDF_LIB.ILayer* pNObj)
        {
            m_pNObj = pNObj;
        }
    }

    class CDocuments : IDocuments
    {
        internal unsafe SX_PDF_LIB.IDocuments* m_pNObj;

        internal unsafe CDocuments(SX_PDF_LIB.IDocuments* pDoc)
        {
            m_pNObj = pDoc;
        }
    }

}
