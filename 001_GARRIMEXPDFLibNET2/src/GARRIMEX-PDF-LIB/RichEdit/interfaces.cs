using SX_PDF_LIB_NET;

namespace SX_PDF_LIB_NET.RichEdit
{
    abstract class CBaseObject : IBaseObject
    {
        unsafe internal SX_PDF_LIB.RichEdit.IBaseObject* m_pNObj;

        public abstract IBaseObject Clone();

        unsafe public CBaseObject(SX_PDF_LIB.RichEdit.IBaseObject* pNObj)
        {
            m_pNObj = pNObj; 
        }
    }

    class CBitmap : CBaseObject, IBitmap
    {
        unsafe public CBitmap(SX_PDF_LIB.RichEdit.IBitmap* pNObj)
            :
                base ((SX_PDF_LIB.RichEdit.IBaseObject*) pNObj)
        {
        }       
    }
    
    abstract class CContentObject : CBaseObject, IContentObject
    {
        unsafe public CContentObject(SX_PDF_LIB.RichEdit.IContentObject* pNObj)
            :
                base ((SX_PDF_LIB.RichEdit.IBaseObject*) pNObj)
        {
        }       
    }



    class CBitmapImage : CContentObject, IBitmapImage
    {
        unsafe public CBitmapImage(SX_PDF_LIB.RichEdit.IBitmapImage* pNObj)
            :
                base ((SX_PDF_LIB.RichEdit.IContentObject*) pNObj)
        {
        }       
    }

    abstract class CBrush : CBaseObject, IBrush
    {
        unsafe public CBrush(SX_PDF_LIB.RichEdit.IBrush* pNObj)
            :
                base ((SX_PDF_LIB.RichEdit.IBaseObject*) pNObj)
        {
        }        
    }

    class CSolidBrush : CBrush, ISolidBrush
    {
        unsafe public CSolidBrush(SX_PDF_LIB.RichEdit.ISolidBrush* pNObj)
            :
                base ((SX_PDF_LIB.RichEdit.IBrush*) pNObj)
        {
        }        
    }
    
    class CPatternBrush : CBrush, IPatternBrush
    {
        unsafe public CPatternBrush(SX_PDF_LIB.RichEdit.IPatternBrush* pNObj)
            :
                base ((SX_PDF_LIB.RichEdit.IBrush*) pNObj)
        {
        }        
    }

    class CGradientBrush : CBrush, IGradientBrush
    {
        unsafe public CGradientBrush(SX_PDF_LIB.RichEdit.IGradientBrush* pNObj)
            :
                base ((SX_PDF_LIB.RichEdit.IBrush*) pNObj)
        {
        }        
    }

    class CDrawing : CBaseObject, IDrawing
    {
        unsafe public CDrawing(SX_PDF_LIB.RichEdit.IDrawing* pNObj)
            :
                base ((SX_PDF_LIB.RichEdit.IBaseObject*) pNObj)
        {
        }
    }

    class CTag : CBaseObject, ITag
    {
        unsafe public CTag(SX_PDF_LIB.RichEdit.ITag* pNObj)
            :
                base ((SX_PDF_LIB.RichEdit.IBaseObject*) pNObj)
        {
        }
    }

    class CContentObjectCollection : IContentObjectCollection
    {
        unsafe internal SX_PDF_LIB.RichEdit.IContentObjectCollection* m_pNObj;

        unsafe public CContentObjectCollection(SX_PDF_LIB.RichEdit.IContentObjectCollection* pNObj)
        {
            m_pNObj = pNObj;
        }        
    }

    class CDocument : IDocument
    {
        unsafe internal SX_PDF_LIB.RichEdit.IDocument* m_pNObj;

        unsafe public CDocument(SX_PDF_LIB.RichEdit.IDocument* pNObj)
        {
            m_pNObj = pNObj;
        }
    }

    class CPage : CDrawing, IPage
    {
        unsafe public CPage(SX_PDF_LIB.RichEdit.IPage* pNObj)
            :
                base ((SX_PDF_LIB.RichEdit.IDrawing*) pNObj)
        {
        }               
    }

    class CDrawingImage : CContentObject, IDrawingImage
    {
        unsafe public CDrawingImage(SX_PDF_LIB.RichEdit.IDrawingImage* pNObj)
            :
                base ((SX_PDF_LIB.RichEdit.IContentObject*) pNObj)
        {
        }
    }

    class CGroup : CContentObject, IGroup
    {
        unsafe public CGroup(SX_PDF_LIB.RichEdit.IGroup* pNObj)
            :
                base ((SX_PDF_LIB.RichEdit.IContentObject*) pNObj)
        {
        }
    }

    class CPath : CContentObject, IPath
    {
        unsafe public CPath(SX_PDF_LIB.RichEdit.IPath* pNObj)
            :
                base ((SX_PDF_LIB.RichEdit.IContentObject*) pNObj)
        {
        }
    }


    class CText : CContentObject, IText
    {
        unsafe public CText(SX_PDF_LIB.RichEdit.IText* pNObj)
            :
                base ((SX_PDF_LIB.RichEdit.IContentObject*) pNObj)
        {
        }
    }

    abstract class CGradient : CBaseObject, IGradient
    {
        unsafe public CGradient(SX_PDF_LIB.RichEdit.IGradient* pNObj)
            :
                base ((SX_PDF_LIB.RichEdit.IBaseObject*) pNObj)
        {
        }        
    }

    class CLinearGradient : CGradient, ILinearGradient
    {
        unsafe public CLinearGradient(SX_PDF_LIB.RichEdit.ILinearGradient* pNObj)
            :
                base ((SX_PDF_LIB.RichEdit.IGradient*) pNObj)
        {
        }        
    }

    class CRadialGradient : CGradient, IRadialGradient
    {
        unsafe public CRadialGradient(SX_PDF_LIB.RichEdit.IRadialGradient* pNObj)
            :
                base ((SX_PDF_LIB.RichEdit.IGradient*) pNObj)
        {
        }        
    }

    class CPen : CBaseObject, IPen
    {
        unsafe public CPen(SX_PDF_LIB.RichEdit.IPen* pNObj)
            :
                base ((SX_PDF_LIB.RichEdit.IBaseObject*) pNObj)
        {
        }
    }

    class CTextStyle : CBaseObject, ITextStyle
    {
        unsafe public CTextStyle(SX_PDF_LIB.RichEdit.ITextStyle* pNObj)
            :
                base ((SX_PDF_LIB.RichEdit.IBaseObject*) pNObj)
        {
        }
    }
}
