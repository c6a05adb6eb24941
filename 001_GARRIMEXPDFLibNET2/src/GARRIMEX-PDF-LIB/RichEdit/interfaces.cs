using System;
using System.Drawing;
using System.Drawing.Drawing2D;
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

        public void Free()
        {
            throw new System.NotImplementedException();
        }

        public bool IsChildrenModified()
        {
            throw new System.NotImplementedException();
        }

        public bool IsModified()
        {
            throw new System.NotImplementedException();
        }

        public string ObjectName
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }
    }

    class CBitmap : CBaseObject, IBitmap
    {
        unsafe public CBitmap(SX_PDF_LIB.RichEdit.IBitmap* pNObj)
            :
                base ((SX_PDF_LIB.RichEdit.IBaseObject*) pNObj)
        {
        }       

        public override IBaseObject Clone()
        {
            throw new System.NotImplementedException();
        }

        public System.Drawing.Bitmap Bitmap
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public bool Interpolate
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }
    }
    
    abstract class CContentObject : CBaseObject, IContentObject
    {
        unsafe public CContentObject(SX_PDF_LIB.RichEdit.IContentObject* pNObj)
            :
                base ((SX_PDF_LIB.RichEdit.IBaseObject*) pNObj)
        {
        }       

        public bool AddNestedTag(ITag pTag)
        {
            throw new System.NotImplementedException();
        }

        public IContentObject Clip
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public void Draw(System.Drawing.Graphics graphics)
        {
            throw new System.NotImplementedException();
        }

        public ulong Flags
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public IDrawing Mask
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public PDF_RE_MASK_TYPE MaskType
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public IContentObject Parent
        {
            get { throw new System.NotImplementedException(); }
        }

        public RectangleF RectArea
        {
            get { throw new System.NotImplementedException(); }
        }

        public bool RemoveNestedTag()
        {
            throw new System.NotImplementedException();
        }

        public ITag Tag
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public Matrix Transform
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public PDF_RE_OBJECT_TYPE Type
        {
            get { throw new System.NotImplementedException(); }
        }
    }



    class CBitmapImage : CContentObject, IBitmapImage
    {
        unsafe public CBitmapImage(SX_PDF_LIB.RichEdit.IBitmapImage* pNObj)
            :
                base ((SX_PDF_LIB.RichEdit.IContentObject*) pNObj)
        {
        }       

        public override IBaseObject Clone()
        {
            throw new System.NotImplementedException();
        }

        public RectangleF BBox
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public IBitmap Bitmap
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public IBrush Brush
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public double Opacity
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }
    }

    abstract class CBrush : CBaseObject, IBrush
    {
        unsafe public CBrush(SX_PDF_LIB.RichEdit.IBrush* pNObj)
            :
                base ((SX_PDF_LIB.RichEdit.IBaseObject*) pNObj)
        {
        }        

        public double Opacity
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public PDF_RE_BRUSH_TYPE Type
        {
            get { throw new System.NotImplementedException(); }
        }
    }

    class CSolidBrush : CBrush, ISolidBrush
    {
        unsafe public CSolidBrush(SX_PDF_LIB.RichEdit.ISolidBrush* pNObj)
            :
                base ((SX_PDF_LIB.RichEdit.IBrush*) pNObj)
        {
        }        

        public override IBaseObject Clone()
        {
            throw new System.NotImplementedException();
        }

        public Color Color
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }
    }
    
    class CPatternBrush : CBrush, IPatternBrush
    {
        unsafe public CPatternBrush(SX_PDF_LIB.RichEdit.IPatternBrush* pNObj)
            :
                base ((SX_PDF_LIB.RichEdit.IBrush*) pNObj)
        {
        }        

        public override IBaseObject Clone()
        {
            throw new System.NotImplementedException();
        }

        public IDrawing Pattern
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public double XStep
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public double YStep
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }
    }

    class CGradientBrush : CBrush, IGradientBrush
    {
        unsafe public CGradientBrush(SX_PDF_LIB.RichEdit.IGradientBrush* pNObj)
            :
                base ((SX_PDF_LIB.RichEdit.IBrush*) pNObj)
        {
        }        

        public override IBaseObject Clone()
        {
            throw new System.NotImplementedException();
        }

        public IGradient Gradient
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public Matrix Transform
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }
    }

    class CDrawing : CBaseObject, IDrawing
    {
        unsafe public CDrawing(SX_PDF_LIB.RichEdit.IDrawing* pNObj)
            :
                base ((SX_PDF_LIB.RichEdit.IBaseObject*) pNObj)
        {
        }

        public override IBaseObject Clone()
        {
            throw new System.NotImplementedException();
        }

        public IContentObjectCollection Children
        {
            get { throw new System.NotImplementedException(); }
        }

        public void Draw(System.Drawing.Graphics graphics)
        {
            throw new System.NotImplementedException();
        }

        public void Export(IntPtr hPDFObject)
        {
            throw new System.NotImplementedException();
        }

        public IntPtr GetPrivateData(string sAppName)
        {
            throw new System.NotImplementedException();
        }

        public void Import(IntPtr hPDFObject)
        {
            throw new System.NotImplementedException();
        }

        public RectangleF RectArea
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public void SetPrivateData(string sAppName, IntPtr hData)
        {
            throw new System.NotImplementedException();
        }

        public Matrix Transform
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }
    }

    class CTag : CBaseObject, ITag
    {
        unsafe public CTag(SX_PDF_LIB.RichEdit.ITag* pNObj)
            :
                base ((SX_PDF_LIB.RichEdit.IBaseObject*) pNObj)
        {
        }

        public override IBaseObject Clone()
        {
            throw new System.NotImplementedException();
        }

        public ITag CoveringTag
        {
            get { throw new System.NotImplementedException(); }
        }

        public string Name
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }
    }

    class CContentObjectCollection : IContentObjectCollection
    {
        unsafe internal SX_PDF_LIB.RichEdit.IContentObjectCollection* m_pNObj;

        unsafe public CContentObjectCollection(SX_PDF_LIB.RichEdit.IContentObjectCollection* pNObj)
        {
            m_pNObj = pNObj;
        }        

        public ulong Add(IContentObject pItem)
        {
            throw new System.NotImplementedException();
        }

        public void Clear()
        {
            throw new System.NotImplementedException();
        }

        public bool Contains(IContentObject pItem)
        {
            throw new System.NotImplementedException();
        }

        public ulong Count
        {
            get { throw new System.NotImplementedException(); }
        }

        public IContentObject GetItem(ulong index)
        {
            throw new System.NotImplementedException();
        }

        public ulong IndexOf(IContentObject pItem)
        {
            throw new System.NotImplementedException();
        }

        public ulong Insert(ulong index, IContentObject pItem)
        {
            throw new System.NotImplementedException();
        }

        public ulong Move(ulong from, ulong to)
        {
            throw new System.NotImplementedException();
        }

        public void Remove(IContentObject pItem)
        {
            throw new System.NotImplementedException();
        }

        public void Remove(ulong index)
        {
            throw new System.NotImplementedException();
        }
    }

    class CDocument : IDocument
    {
        unsafe internal SX_PDF_LIB.RichEdit.IDocument* m_pNObj;

        unsafe public CDocument(SX_PDF_LIB.RichEdit.IDocument* pNObj)
        {
            m_pNObj = pNObj;
        }

        public void Free()
        {
            throw new System.NotImplementedException();
        }

        public IPage GetPage(ulong uPageIndex)
        {
            throw new System.NotImplementedException();
        }

        public void InsertPage(ulong iBeforePage, IPage pPage)
        {
            throw new System.NotImplementedException();
        }

        public void RemovePage(ulong uPageIndex)
        {
            throw new System.NotImplementedException();
        }
    }

    class CPage : CDrawing, IPage
    {
        unsafe public CPage(SX_PDF_LIB.RichEdit.IPage* pNObj)
            :
                base ((SX_PDF_LIB.RichEdit.IDrawing*) pNObj)
        {
        }               

        public double AnnotationsOpacity
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public void ImportAnnotations(SX_PDF_LIB_NET.IDocument pDocument, ulong iPageIndex, PDF_ANNOTATION_TYPE eAnnotationsOverlay)
        {
            throw new System.NotImplementedException();
        }

        public void ImportAnnotations(IntPtr hDocument, ulong iPageIndex, PDF_ANNOTATION_TYPE eAnnotationsOverlay)
        {
            throw new System.NotImplementedException();
        }

        public PDF_ROTATION_ANGLE Orientation
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public double UserUnit
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }
    }

    class CDrawingImage : CContentObject, IDrawingImage
    {
        unsafe public CDrawingImage(SX_PDF_LIB.RichEdit.IDrawingImage* pNObj)
            :
                base ((SX_PDF_LIB.RichEdit.IContentObject*) pNObj)
        {
        }

        public override IBaseObject Clone()
        {
            throw new System.NotImplementedException();
        }

        public IDrawing Drawing
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public void RegenerateModified()
        {
            throw new System.NotImplementedException();
        }
    }

    class CGroup : CContentObject, IGroup
    {
        unsafe public CGroup(SX_PDF_LIB.RichEdit.IGroup* pNObj)
            :
                base ((SX_PDF_LIB.RichEdit.IContentObject*) pNObj)
        {
        }

        public override IBaseObject Clone()
        {
            throw new System.NotImplementedException();
        }

        public IContentObjectCollection Children
        {
            get { throw new System.NotImplementedException(); }
        }

        public bool Ungroup(IContentObjectCollection pCollection, ulong index, bool bCheckOnly)
        {
            throw new System.NotImplementedException();
        }
    }

    class CPath : CContentObject, IPath
    {
        unsafe public CPath(SX_PDF_LIB.RichEdit.IPath* pNObj)
            :
                base ((SX_PDF_LIB.RichEdit.IContentObject*) pNObj)
        {
        }

        public override IBaseObject Clone()
        {
            throw new System.NotImplementedException();
        }

        public IBrush Brush
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public GraphicsPath Geometry
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public IPen Pen
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }
    }


    class CText : CContentObject, IText
    {
        unsafe public CText(SX_PDF_LIB.RichEdit.IText* pNObj)
            :
                base ((SX_PDF_LIB.RichEdit.IContentObject*) pNObj)
        {
        }

        public override IBaseObject Clone()
        {
            throw new System.NotImplementedException();
        }

        public bool AppendText(string text, ITextStyle pStyle)
        {
            throw new System.NotImplementedException();
        }

        public void Clear()
        {
            throw new System.NotImplementedException();
        }

        public bool InsertLineBreak(ulong index)
        {
            throw new System.NotImplementedException();
        }

        public bool InsertText(ulong index, string text, ITextStyle pStyle)
        {
            throw new System.NotImplementedException();
        }

        public ulong Length
        {
            get { throw new System.NotImplementedException(); }
        }

        public ulong LinesCount
        {
            get { throw new System.NotImplementedException(); }
        }

        public PointF Position
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public void RemoveText(ulong index, ulong len)
        {
            throw new System.NotImplementedException();
        }

        public string Text
        {
            get { throw new System.NotImplementedException(); }
        }

        public Matrix TextTransform
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public char get_Char(ulong index)
        {
            throw new System.NotImplementedException();
        }

        public double get_CharKerning(ulong index)
        {
            throw new System.NotImplementedException();
        }

        public ITextStyle get_Style(ulong index)
        {
            throw new System.NotImplementedException();
        }

        public void set_Char(ulong index, char ch)
        {
            throw new System.NotImplementedException();
        }

        public void set_CharKerning(ulong index, double dKerning)
        {
            throw new System.NotImplementedException();
        }

        public void set_Style(ulong index, ulong len, ITextStyle pStyle)
        {
            throw new System.NotImplementedException();
        }

        public ulong this[ulong lineIndex]
        {
            get { throw new System.NotImplementedException(); }
        }
    }

    abstract class CGradient : CBaseObject, IGradient
    {
        unsafe public CGradient(SX_PDF_LIB.RichEdit.IGradient* pNObj)
            :
                base ((SX_PDF_LIB.RichEdit.IBaseObject*) pNObj)
        {
        }        

        public PDF_RE_GRADIENT_TYPE Type
        {
            get { throw new System.NotImplementedException(); }
        }
    }

    class CLinearGradient : CGradient, ILinearGradient
    {
        unsafe public CLinearGradient(SX_PDF_LIB.RichEdit.ILinearGradient* pNObj)
            :
                base ((SX_PDF_LIB.RichEdit.IGradient*) pNObj)
        {
        }        

        public override IBaseObject Clone()
        {
            throw new System.NotImplementedException();
        }

        public PointF EndPoint
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public bool ExtendEnd
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public bool ExtendStart
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public Color GetColor(double offset)
        {
            throw new System.NotImplementedException();
        }

        public void SetColors(Color startColor, Color endColor, double interpolationExponent)
        {
            throw new System.NotImplementedException();
        }

        public PointF StartPoint
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }
    }

    class CRadialGradient : CGradient, IRadialGradient
    {
        unsafe public CRadialGradient(SX_PDF_LIB.RichEdit.IRadialGradient* pNObj)
            :
                base ((SX_PDF_LIB.RichEdit.IGradient*) pNObj)
        {
        }        

        public override IBaseObject Clone()
        {
            throw new System.NotImplementedException();
        }

        public PointF EndCenter
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public double EndRadius
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public bool ExtendEnd
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public bool ExtendStart
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public Color GetColor(double offset)
        {
            throw new System.NotImplementedException();
        }

        public void SetColors(Color startColor, Color endColor, double interpolationExponent)
        {
            throw new System.NotImplementedException();
        }

        public PointF StartCenter
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public double StartRadius
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }
    }

    class CPen : CBaseObject, IPen
    {
        unsafe public CPen(SX_PDF_LIB.RichEdit.IPen* pNObj)
            :
                base ((SX_PDF_LIB.RichEdit.IBaseObject*) pNObj)
        {
        }

        public override IBaseObject Clone()
        {
            throw new System.NotImplementedException();
        }

        public IBrush Brush
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public PDF_RE_LINECAP_STYLE CapStyle
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public double DashOffset
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public double[] DashPattern
        {
            get { throw new System.NotImplementedException(); }
        }

        public ulong DashPatternCount
        {
            get { throw new System.NotImplementedException(); }
        }

        public PDF_RE_LINEJOIN_STYLE JoinStyle
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public double MiterLimit
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public double Width
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public ulong this[double[] pPattern]
        {
            set { throw new System.NotImplementedException(); }
        }
    }

    class CTextStyle : CBaseObject, ITextStyle
    {
        unsafe public CTextStyle(SX_PDF_LIB.RichEdit.ITextStyle* pNObj)
            :
                base ((SX_PDF_LIB.RichEdit.IBaseObject*) pNObj)
        {
        }

        public override IBaseObject Clone()
        {
            throw new System.NotImplementedException();
        }

        public double Ascent
        {
            get { throw new System.NotImplementedException(); }
        }

        public IBrush Brush
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public bool CanEncodeChar( char ch)
        {
            throw new System.NotImplementedException();
        }

        public bool CanEncodeString(string @string)
        {
            throw new System.NotImplementedException();
        }

        public double Descent
        {
            get { throw new System.NotImplementedException(); }
        }

        public bool Equal(ITextStyle pStyle)
        {
            throw new System.NotImplementedException();
        }

        public string FaceName
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public string FontFamily
        {
            get { throw new System.NotImplementedException(); }
        }

        public double FontSize
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public double HorizontalScale
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public bool Italic
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public double Kerning
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public double Leading
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public IPen Pen
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public double Rise
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public double SpKerning
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public Matrix Transform
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public long Weight
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }
    }
}
