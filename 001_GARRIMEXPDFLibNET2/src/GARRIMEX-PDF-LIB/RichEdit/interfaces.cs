using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using SX_PDF_LIB_NET;
using Engine = SX_PDF_LIB.Engine;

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

        public unsafe void Free() { Engine.Free(m_pNObj); }

        public unsafe bool IsChildrenModified() { return Engine.IsChildrenModified(m_pNObj); }

        public unsafe bool IsModified() { return Engine.IsModified(m_pNObj); }

        public unsafe string ObjectName { get { return Engine.Get<string>(m_pNObj, "ObjectName"); } set { Engine.Set(m_pNObj, "ObjectName", value); } }
    }

    class CBitmap : CBaseObject, IBitmap
    {
        unsafe public CBitmap(SX_PDF_LIB.RichEdit.IBitmap* pNObj)
            :
                base ((SX_PDF_LIB.RichEdit.IBaseObject*) pNObj)
        {
        }

        public override unsafe IBaseObject Clone() { return new CBitmap((SX_PDF_LIB.RichEdit.IBitmap*)Engine.Copy(m_pNObj)); }

        public unsafe System.Drawing.Bitmap Bitmap { get { return Engine.Get<System.Drawing.Bitmap>(m_pNObj, "Bitmap"); } set { Engine.Set(m_pNObj, "Bitmap", value); } }

        public unsafe bool Interpolate { get { return Engine.Get<bool>(m_pNObj, "Interpolate"); } set { Engine.Set(m_pNObj, "Interpolate", value); } }
    }
    
    abstract class CContentObject : CBaseObject, IContentObject
    {
        unsafe public CContentObject(SX_PDF_LIB.RichEdit.IContentObject* pNObj)
            :
                base ((SX_PDF_LIB.RichEdit.IBaseObject*) pNObj)
        {
        }

        public unsafe bool AddNestedTag(ITag pTag) { return Engine.AddNestedTag(m_pNObj, CObjects.Ptr(pTag)); }

        public unsafe IContentObject Clip { get { return (IContentObject)CObjects.Create(Engine.Ref(m_pNObj, "Clip")); } set { Engine.SetRef(m_pNObj, "Clip", CObjects.Ptr(value)); } }

        public unsafe void Draw(System.Drawing.Graphics graphics) { Engine.Draw(m_pNObj, graphics); }

        public unsafe ulong Flags { get { return Engine.Get<ulong>(m_pNObj, "Flags"); } set { Engine.Set(m_pNObj, "Flags", value); } }

        public unsafe IDrawing Mask { get { return (IDrawing)CObjects.Create(Engine.Ref(m_pNObj, "Mask")); } set { Engine.SetRef(m_pNObj, "Mask", CObjects.Ptr(value)); } }

        public unsafe PDF_RE_MASK_TYPE MaskType { get { return Engine.Get<PDF_RE_MASK_TYPE>(m_pNObj, "MaskType"); } set { Engine.Set(m_pNObj, "MaskType", value); } }

        public unsafe IContentObject Parent { get { return (IContentObject)CObjects.Create(Engine.Parent(m_pNObj)); } }

        public unsafe RectangleF RectArea { get { return Engine.RectArea(m_pNObj); } }

        public unsafe bool RemoveNestedTag() { return Engine.RemoveNestedTag(m_pNObj); }

        public unsafe ITag Tag { get { return (ITag)CObjects.Create(Engine.Ref(m_pNObj, "Tag")); } set { Engine.SetRef(m_pNObj, "Tag", CObjects.Ptr(value)); } }

        public unsafe Matrix Transform { get { return (Matrix)Engine.Get<Matrix>(m_pNObj, "Transform").Clone(); } set { Engine.Set(m_pNObj, "Transform", (Matrix)value.Clone()); } }

        public unsafe PDF_RE_OBJECT_TYPE Type { get { return Engine.Get<PDF_RE_OBJECT_TYPE>(m_pNObj, "Type"); } }
    }



    class CBitmapImage : CContentObject, IBitmapImage
    {
        unsafe public CBitmapImage(SX_PDF_LIB.RichEdit.IBitmapImage* pNObj)
            :
                base ((SX_PDF_LIB.RichEdit.IContentObject*) pNObj)
        {
        }

        public override unsafe IBaseObject Clone() { return new CBitmapImage((SX_PDF_LIB.RichEdit.IBitmapImage*)Engine.Copy(m_pNObj)); }

        public unsafe RectangleF BBox { get { return Engine.Get<RectangleF>(m_pNObj, "BBox"); } set { Engine.Set(m_pNObj, "BBox", value); } }

        public unsafe IBitmap Bitmap { get { return (IBitmap)CObjects.Create(Engine.Ref(m_pNObj, "Bitmap")); } set { Engine.SetRef(m_pNObj, "Bitmap", CObjects.Ptr(value)); } }

        public unsafe IBrush Brush { get { return (IBrush)CObjects.Create(Engine.Ref(m_pNObj, "Brush")); } set { Engine.SetRef(m_pNObj, "Brush", CObjects.Ptr(value)); } }

        public unsafe double Opacity { get { return Engine.Get<double>(m_pNObj, "Opacity"); } set { Engine.Set(m_pNObj, "Opacity", value); } }
    }

    abstract class CBrush : CBaseObject, IBrush
    {
        unsafe public CBrush(SX_PDF_LIB.RichEdit.IBrush* pNObj)
            :
                base ((SX_PDF_LIB.RichEdit.IBaseObject*) pNObj)
        {
        }

        public unsafe double Opacity { get { return Engine.Get<double>(m_pNObj, "Opacity"); } set { Engine.Set(m_pNObj, "Opacity", value); } }

        public unsafe PDF_RE_BRUSH_TYPE Type { get { return Engine.Get<PDF_RE_BRUSH_TYPE>(m_pNObj, "Type"); } }
    }

    class CSolidBrush : CBrush, ISolidBrush
    {
        unsafe public CSolidBrush(SX_PDF_LIB.RichEdit.ISolidBrush* pNObj)
            :
                base ((SX_PDF_LIB.RichEdit.IBrush*) pNObj)
        {
        }

        public override unsafe IBaseObject Clone() { return new CSolidBrush((SX_PDF_LIB.RichEdit.ISolidBrush*)Engine.Copy(m_pNObj)); }

        public unsafe Color Color { get { return Engine.Get<Color>(m_pNObj, "Color"); } set { Engine.Set(m_pNObj, "Color", value); } }
    }
    
    class CPatternBrush : CBrush, IPatternBrush
    {
        unsafe public CPatternBrush(SX_PDF_LIB.RichEdit.IPatternBrush* pNObj)
            :
                base ((SX_PDF_LIB.RichEdit.IBrush*) pNObj)
        {
        }

        public override unsafe IBaseObject Clone() { return new CPatternBrush((SX_PDF_LIB.RichEdit.IPatternBrush*)Engine.Copy(m_pNObj)); }

        public unsafe IDrawing Pattern { get { return (IDrawing)CObjects.Create(Engine.Ref(m_pNObj, "Pattern")); } set { Engine.SetRef(m_pNObj, "Pattern", CObjects.Ptr(value)); } }

        public unsafe double XStep { get { return Engine.Get<double>(m_pNObj, "XStep"); } set { Engine.Set(m_pNObj, "XStep", value); } }

        public unsafe double YStep { get { return Engine.Get<double>(m_pNObj, "YStep"); } set { Engine.Set(m_pNObj, "YStep", value); } }
    }

    class CGradientBrush : CBrush, IGradientBrush
    {
        unsafe public CGradientBrush(SX_PDF_LIB.RichEdit.IGradientBrush* pNObj)
            :
                base ((SX_PDF_LIB.RichEdit.IBrush*) pNObj)
        {
        }

        public override unsafe IBaseObject Clone() { return new CGradientBrush((SX_PDF_LIB.RichEdit.IGradientBrush*)Engine.Copy(m_pNObj)); }

        public unsafe IGradient Gradient { get { return (IGradient)CObjects.Create(Engine.Ref(m_pNObj, "Gradient")); } set { Engine.SetRef(m_pNObj, "Gradient", CObjects.Ptr(value)); } }

        public unsafe Matrix Transform { get { return (Matrix)Engine.Get<Matrix>(m_pNObj, "Transform").Clone(); } set { Engine.Set(m_pNObj, "Transform", (Matrix)value.Clone()); } }
    }

    class CDrawing : CBaseObject, IDrawing
    {
        unsafe public CDrawing(SX_PDF_LIB.RichEdit.IDrawing* pNObj)
            :
                base ((SX_PDF_LIB.RichEdit.IBaseObject*) pNObj)
        {
        }

        public override unsafe IBaseObject Clone() { return CObjects.Create(Engine.Copy(m_pNObj)); }

        public unsafe IContentObjectCollection Children { get { return new CContentObjectCollection((SX_PDF_LIB.RichEdit.IContentObjectCollection*)m_pNObj); } }

        public unsafe void Draw(System.Drawing.Graphics graphics) { Engine.Draw(m_pNObj, graphics); }

        public unsafe void Export(IntPtr hPDFObject) { Engine.Export(m_pNObj, hPDFObject); }

        public unsafe IntPtr GetPrivateData(string sAppName) { return Engine.Get<IntPtr>(m_pNObj, "Private:" + sAppName); }

        public unsafe void Import(IntPtr hPDFObject) { Engine.Import(m_pNObj, hPDFObject); }

        public unsafe RectangleF RectArea { get { return Engine.Get<RectangleF>(m_pNObj, "RectArea"); } set { Engine.Set(m_pNObj, "RectArea", value); } }

        public unsafe void SetPrivateData(string sAppName, IntPtr hData) { Engine.Set(m_pNObj, "Private:" + sAppName, hData); }

        public unsafe Matrix Transform { get { return (Matrix)Engine.Get<Matrix>(m_pNObj, "Transform").Clone(); } set { Engine.Set(m_pNObj, "Transform", (Matrix)value.Clone()); } }
    }

    class CTag : CBaseObject, ITag
    {
        unsafe public CTag(SX_PDF_LIB.RichEdit.ITag* pNObj)
            :
                base ((SX_PDF_LIB.RichEdit.IBaseObject*) pNObj)
        {
        }

        public override unsafe IBaseObject Clone() { return new CTag((SX_PDF_LIB.RichEdit.ITag*)Engine.Copy(m_pNObj)); }

        public unsafe ITag CoveringTag { get { return (ITag)CObjects.Create(Engine.Ref(m_pNObj, "CoveringTag")); } }

        public unsafe string Name { get { return Engine.Get<string>(m_pNObj, "Name"); } set { Engine.Set(m_pNObj, "Name", value); } }
    }

    class CContentObjectCollection : IContentObjectCollection
    {
        unsafe internal SX_PDF_LIB.RichEdit.IContentObjectCollection* m_pNObj;

        unsafe public CContentObjectCollection(SX_PDF_LIB.RichEdit.IContentObjectCollection* pNObj)
        {
            m_pNObj = pNObj;
        }

        public unsafe ulong Add(IContentObject pItem) { return Engine.KidAdd(m_pNObj, CObjects.Ptr(pItem)); }

        public unsafe void Clear() { Engine.KidsClear(m_pNObj); }

        public unsafe bool Contains(IContentObject pItem) { return Engine.KidIndex(m_pNObj, CObjects.Ptr(pItem)) != ulong.MaxValue; }

        public unsafe ulong Count { get { return Engine.KidCount(m_pNObj); } }

        public unsafe IContentObject GetItem(ulong index) { return (IContentObject)CObjects.Create(Engine.KidAt<SX_PDF_LIB.RichEdit.IBaseObject>(m_pNObj, index)); }

        public unsafe ulong IndexOf(IContentObject pItem) { return Engine.KidIndex(m_pNObj, CObjects.Ptr(pItem)); }

        public unsafe ulong Insert(ulong index, IContentObject pItem) { return Engine.KidInsert(m_pNObj, index, CObjects.Ptr(pItem)); }

        public unsafe ulong Move(ulong from, ulong to) { return Engine.KidMove(m_pNObj, from, to); }

        public void Remove(IContentObject pItem) { Remove(IndexOf(pItem)); }

        public unsafe void Remove(ulong index) { Engine.KidRemove(m_pNObj, index); }
    }

    class CDocument : IDocument
    {
        unsafe internal SX_PDF_LIB.RichEdit.IDocument* m_pNObj;

        unsafe public CDocument(SX_PDF_LIB.RichEdit.IDocument* pNObj)
        {
            m_pNObj = pNObj;
        }

        public unsafe void Free() { Engine.Free((SX_PDF_LIB.RichEdit.IBaseObject*)m_pNObj); }

        public unsafe IPage GetPage(ulong uPageIndex) { return new CPage(Engine.KidAt<SX_PDF_LIB.RichEdit.IPage>(m_pNObj, uPageIndex)); }

        public unsafe void InsertPage(ulong iBeforePage, IPage pPage) { Engine.KidInsert(m_pNObj, iBeforePage, CObjects.Ptr(pPage)); }

        public unsafe void RemovePage(ulong uPageIndex) { Engine.KidRemove(m_pNObj, uPageIndex); }
    }

    class CPage : CDrawing, IPage
    {
        unsafe public CPage(SX_PDF_LIB.RichEdit.IPage* pNObj)
            :
                base ((SX_PDF_LIB.RichEdit.IDrawing*) pNObj)
        {
        }

        public unsafe double AnnotationsOpacity { get { return Engine.Get<double>(m_pNObj, "AnnotationsOpacity"); } set { Engine.Set(m_pNObj, "AnnotationsOpacity", value); } }

        public unsafe void ImportAnnotations(SX_PDF_LIB_NET.IDocument pDocument, ulong iPageIndex, PDF_ANNOTATION_TYPE eAnnotationsOverlay) { ImportAnnotations((IntPtr)((SX_PDF_LIB_NET.CDocument)pDocument).m_pNObj, iPageIndex, eAnnotationsOverlay); }

        public unsafe void ImportAnnotations(IntPtr hDocument, ulong iPageIndex, PDF_ANNOTATION_TYPE eAnnotationsOverlay) { Engine.ImportAnnotations(m_pNObj, hDocument, iPageIndex, eAnnotationsOverlay); }

        public unsafe PDF_ROTATION_ANGLE Orientation { get { return Engine.Get<PDF_ROTATION_ANGLE>(m_pNObj, "Orientation"); } set { Engine.Set(m_pNObj, "Orientation", value); } }

        public unsafe double UserUnit { get { return Engine.Get<double>(m_pNObj, "UserUnit"); } set { Engine.Set(m_pNObj, "UserUnit", value); } }
    }

    class CDrawingImage : CContentObject, IDrawingImage
    {
        unsafe public CDrawingImage(SX_PDF_LIB.RichEdit.IDrawingImage* pNObj)
            :
                base ((SX_PDF_LIB.RichEdit.IContentObject*) pNObj)
        {
        }

        public override unsafe IBaseObject Clone() { return new CDrawingImage((SX_PDF_LIB.RichEdit.IDrawingImage*)Engine.Copy(m_pNObj)); }

        public unsafe IDrawing Drawing { get { return (IDrawing)CObjects.Create(Engine.Ref(m_pNObj, "Drawing")); } set { Engine.SetRef(m_pNObj, "Drawing", CObjects.Ptr(value)); } }

        public unsafe void RegenerateModified() { Engine.Regenerate(m_pNObj); }
    }

    class CGroup : CContentObject, IGroup
    {
        unsafe public CGroup(SX_PDF_LIB.RichEdit.IGroup* pNObj)
            :
                base ((SX_PDF_LIB.RichEdit.IContentObject*) pNObj)
        {
        }

        public override unsafe IBaseObject Clone() { return new CGroup((SX_PDF_LIB.RichEdit.IGroup*)Engine.Copy(m_pNObj)); }

        public unsafe IContentObjectCollection Children { get { return new CContentObjectCollection((SX_PDF_LIB.RichEdit.IContentObjectCollection*)m_pNObj); } }

        public unsafe bool Ungroup(IContentObjectCollection pCollection, ulong index, bool bCheckOnly) { return Engine.Ungroup(m_pNObj, ((CContentObjectCollection)pCollection).m_pNObj, index, bCheckOnly); }
    }

    class CPath : CContentObject, IPath
    {
        unsafe public CPath(SX_PDF_LIB.RichEdit.IPath* pNObj)
            :
                base ((SX_PDF_LIB.RichEdit.IContentObject*) pNObj)
        {
        }

        public override unsafe IBaseObject Clone() { return new CPath((SX_PDF_LIB.RichEdit.IPath*)Engine.Copy(m_pNObj)); }

        public unsafe IBrush Brush { get { return (IBrush)CObjects.Create(Engine.Ref(m_pNObj, "Brush")); } set { Engine.SetRef(m_pNObj, "Brush", CObjects.Ptr(value)); } }

        public unsafe GraphicsPath Geometry { get { return (GraphicsPath)Engine.Get<GraphicsPath>(m_pNObj, "Geometry").Clone(); } set { Engine.Set(m_pNObj, "Geometry", (GraphicsPath)value.Clone()); } }

        public unsafe IPen Pen { get { return (IPen)CObjects.Create(Engine.Ref(m_pNObj, "Pen")); } set { Engine.SetRef(m_pNObj, "Pen", CObjects.Ptr(value)); } }
    }


    class CText : CContentObject, IText
    {
        unsafe public CText(SX_PDF_LIB.RichEdit.IText* pNObj)
            :
                base ((SX_PDF_LIB.RichEdit.IContentObject*) pNObj)
        {
        }

        public override unsafe IBaseObject Clone() { return new CText((SX_PDF_LIB.RichEdit.IText*)Engine.Copy(m_pNObj)); }

        public bool AppendText(string text, ITextStyle pStyle) { return InsertText(Length, text, pStyle); }

        public void Clear() { RemoveText(0, Length); }

        public unsafe bool InsertLineBreak(ulong index) { return Engine.InsertText(m_pNObj, index, "\n", null); }

        public unsafe bool InsertText(ulong index, string text, ITextStyle pStyle) { return Engine.InsertText(m_pNObj, index, text, CObjects.Ptr(pStyle)); }

        public ulong Length { get { return (ulong)Text.Length; } }

        public unsafe ulong LinesCount { get { return Engine.LineStart(m_pNObj, 0, true); } }

        public unsafe PointF Position { get { return Engine.Get<PointF>(m_pNObj, "Position"); } set { Engine.Set(m_pNObj, "Position", value); } }

        public unsafe void RemoveText(ulong index, ulong len) { Engine.RemoveText(m_pNObj, index, len); }

        public unsafe string Text { get { return Engine.TextOf(m_pNObj); } }

        public unsafe Matrix TextTransform { get { return (Matrix)Engine.Get<Matrix>(m_pNObj, "TextTransform").Clone(); } set { Engine.Set(m_pNObj, "TextTransform", (Matrix)value.Clone()); } }

        public unsafe char get_Char(ulong index) { return Engine.GlyphChar(m_pNObj, index); }

        public unsafe double get_CharKerning(ulong index) { return Engine.GlyphKerning(m_pNObj, index); }

        public unsafe ITextStyle get_Style(ulong index) { return (ITextStyle)CObjects.Create(Engine.StyleAt(m_pNObj, index)); }

        public unsafe void set_Char(ulong index, char ch) { Engine.SetGlyphChar(m_pNObj, index, ch); }

        public unsafe void set_CharKerning(ulong index, double dKerning) { Engine.SetGlyphKerning(m_pNObj, index, dKerning); }

        public unsafe void set_Style(ulong index, ulong len, ITextStyle pStyle) { Engine.SetStyle(m_pNObj, index, len, CObjects.Ptr(pStyle)); }

        public unsafe ulong this[ulong lineIndex] { get { return Engine.LineStart(m_pNObj, lineIndex, false); } }
    }

    abstract class CGradient : CBaseObject, IGradient
    {
        unsafe public CGradient(SX_PDF_LIB.RichEdit.IGradient* pNObj)
            :
                base ((SX_PDF_LIB.RichEdit.IBaseObject*) pNObj)
        {
        }

        public unsafe PDF_RE_GRADIENT_TYPE Type { get { return Engine.Get<PDF_RE_GRADIENT_TYPE>(m_pNObj, "Type"); } }
    }

    class CLinearGradient : CGradient, ILinearGradient
    {
        unsafe public CLinearGradient(SX_PDF_LIB.RichEdit.ILinearGradient* pNObj)
            :
                base ((SX_PDF_LIB.RichEdit.IGradient*) pNObj)
        {
        }

        public override unsafe IBaseObject Clone() { return new CLinearGradient((SX_PDF_LIB.RichEdit.ILinearGradient*)Engine.Copy(m_pNObj)); }

        public unsafe PointF StartPoint { get { return Engine.Get<PointF>(m_pNObj, "StartPoint"); } set { Engine.Set(m_pNObj, "StartPoint", value); } }

        public unsafe PointF EndPoint { get { return Engine.Get<PointF>(m_pNObj, "EndPoint"); } set { Engine.Set(m_pNObj, "EndPoint", value); } }

        public unsafe bool ExtendStart { get { return Engine.Get<bool>(m_pNObj, "ExtendStart"); } set { Engine.Set(m_pNObj, "ExtendStart", value); } }

        public unsafe bool ExtendEnd { get { return Engine.Get<bool>(m_pNObj, "ExtendEnd"); } set { Engine.Set(m_pNObj, "ExtendEnd", value); } }

        public unsafe Color GetColor(double offset) { return Engine.GradientColor(m_pNObj, offset); }

        public unsafe void SetColors(Color startColor, Color endColor, double interpolationExponent)
        {
            Engine.Set(m_pNObj, "StartColor", startColor);
            Engine.Set(m_pNObj, "EndColor", endColor);
            Engine.Set(m_pNObj, "Exponent", interpolationExponent);
        }
    }

    class CRadialGradient : CGradient, IRadialGradient
    {
        unsafe public CRadialGradient(SX_PDF_LIB.RichEdit.IRadialGradient* pNObj)
            :
                base ((SX_PDF_LIB.RichEdit.IGradient*) pNObj)
        {
        }

        public override unsafe IBaseObject Clone() { return new CRadialGradient((SX_PDF_LIB.RichEdit.IRadialGradient*)Engine.Copy(m_pNObj)); }

        public unsafe PointF StartCenter { get { return Engine.Get<PointF>(m_pNObj, "StartCenter"); } set { Engine.Set(m_pNObj, "StartCenter", value); } }

        public unsafe PointF EndCenter { get { return Engine.Get<PointF>(m_pNObj, "EndCenter"); } set { Engine.Set(m_pNObj, "EndCenter", value); } }

        public unsafe double StartRadius { get { return Engine.Get<double>(m_pNObj, "StartRadius"); } set { Engine.Set(m_pNObj, "StartRadius", value); } }

        public unsafe double EndRadius { get { return Engine.Get<double>(m_pNObj, "EndRadius"); } set { Engine.Set(m_pNObj, "EndRadius", value); } }

        public unsafe bool ExtendStart { get { return Engine.Get<bool>(m_pNObj, "ExtendStart"); } set { Engine.Set(m_pNObj, "ExtendStart", value); } }

        public unsafe bool ExtendEnd { get { return Engine.Get<bool>(m_pNObj, "ExtendEnd"); } set { Engine.Set(m_pNObj, "ExtendEnd", value); } }

        public unsafe Color GetColor(double offset) { return Engine.GradientColor(m_pNObj, offset); }

        public unsafe void SetColors(Color startColor, Color endColor, double interpolationExponent)
        {
            Engine.Set(m_pNObj, "StartColor", startColor);
            Engine.Set(m_pNObj, "EndColor", endColor);
            Engine.Set(m_pNObj, "Exponent", interpolationExponent);
        }
    }

    class CPen : CBaseObject, IPen
    {
        unsafe public CPen(SX_PDF_LIB.RichEdit.IPen* pNObj)
            :
                base ((SX_PDF_LIB.RichEdit.IBaseObject*) pNObj)
        {
        }

        public override unsafe IBaseObject Clone() { return new CPen((SX_PDF_LIB.RichEdit.IPen*)Engine.Copy(m_pNObj)); }

        public unsafe IBrush Brush { get { return (IBrush)CObjects.Create(Engine.Ref(m_pNObj, "Brush")); } set { Engine.SetRef(m_pNObj, "Brush", CObjects.Ptr(value)); } }

        public unsafe PDF_RE_LINECAP_STYLE CapStyle { get { return Engine.Get<PDF_RE_LINECAP_STYLE>(m_pNObj, "CapStyle"); } set { Engine.Set(m_pNObj, "CapStyle", value); } }

        public unsafe double DashOffset { get { return Engine.Get<double>(m_pNObj, "DashOffset"); } set { Engine.Set(m_pNObj, "DashOffset", value); } }

        public unsafe double[] DashPattern { get { return (double[])Engine.Get<double[]>(m_pNObj, "DashPattern").Clone(); } }

        public unsafe ulong DashPatternCount { get { return (ulong)Engine.Get<double[]>(m_pNObj, "DashPattern").Length; } }

        public unsafe PDF_RE_LINEJOIN_STYLE JoinStyle { get { return Engine.Get<PDF_RE_LINEJOIN_STYLE>(m_pNObj, "JoinStyle"); } set { Engine.Set(m_pNObj, "JoinStyle", value); } }

        public unsafe double MiterLimit { get { return Engine.Get<double>(m_pNObj, "MiterLimit"); } set { Engine.Set(m_pNObj, "MiterLimit", value); } }

        public unsafe double Width { get { return Engine.Get<double>(m_pNObj, "Width"); } set { Engine.Set(m_pNObj, "Width", value); } }

        public unsafe ulong this[double[] pPattern] { set { Engine.SetDash(m_pNObj, pPattern, value); } }
    }

    class CTextStyle : CBaseObject, ITextStyle
    {
        unsafe public CTextStyle(SX_PDF_LIB.RichEdit.ITextStyle* pNObj)
            :
                base ((SX_PDF_LIB.RichEdit.IBaseObject*) pNObj)
        {
        }

        public override unsafe IBaseObject Clone() { return new CTextStyle((SX_PDF_LIB.RichEdit.ITextStyle*)Engine.Copy(m_pNObj)); }

        public unsafe double Ascent { get { return Engine.FontMetric(m_pNObj, 0); } }

        public unsafe IBrush Brush { get { return (IBrush)CObjects.Create(Engine.Ref(m_pNObj, "Brush")); } set { Engine.SetRef(m_pNObj, "Brush", CObjects.Ptr(value)); } }

        public unsafe bool CanEncodeChar(char ch) { return Engine.CanEncode(m_pNObj, ch.ToString()); }

        public unsafe bool CanEncodeString(string @string) { return Engine.CanEncode(m_pNObj, @string); }

        public unsafe double Descent { get { return Engine.FontMetric(m_pNObj, 1); } }

        public unsafe bool Equal(ITextStyle pStyle) { return Engine.Equal(m_pNObj, CObjects.Ptr(pStyle)); }

        public unsafe string FaceName { get { return Engine.Get<string>(m_pNObj, "FaceName"); } set { Engine.Set(m_pNObj, "FaceName", value); } }

        public unsafe string FontFamily { get { return Engine.FontFamilyName(m_pNObj); } }

        public unsafe double FontSize { get { return Engine.Get<double>(m_pNObj, "FontSize"); } set { Engine.Set(m_pNObj, "FontSize", value); } }

        public unsafe double HorizontalScale { get { return Engine.Get<double>(m_pNObj, "HorizontalScale"); } set { Engine.Set(m_pNObj, "HorizontalScale", value); } }

        public unsafe bool Italic { get { return Engine.Get<bool>(m_pNObj, "Italic"); } set { Engine.Set(m_pNObj, "Italic", value); } }

        public unsafe double Kerning { get { return Engine.Get<double>(m_pNObj, "Kerning"); } set { Engine.Set(m_pNObj, "Kerning", value); } }

        public unsafe double Leading { get { return Engine.Get<double>(m_pNObj, "Leading"); } set { Engine.Set(m_pNObj, "Leading", value); } }

        public unsafe IPen Pen { get { return (IPen)CObjects.Create(Engine.Ref(m_pNObj, "Pen")); } set { Engine.SetRef(m_pNObj, "Pen", CObjects.Ptr(value)); } }

        public unsafe double Rise { get { return Engine.Get<double>(m_pNObj, "Rise"); } set { Engine.Set(m_pNObj, "Rise", value); } }

        public unsafe double SpKerning { get { return Engine.Get<double>(m_pNObj, "SpKerning"); } set { Engine.Set(m_pNObj, "SpKerning", value); } }

        public unsafe Matrix Transform { get { return (Matrix)Engine.Get<Matrix>(m_pNObj, "Transform").Clone(); } set { Engine.Set(m_pNObj, "Transform", (Matrix)value.Clone()); } }

        public unsafe long Weight { get { return Engine.Get<long>(m_pNObj, "Weight"); } set { Engine.Set(m_pNObj, "Weight", value); } }
    }

    // The wrapper of a RichEdit engine object, made by its type: a content object's by PDF_RE_OBJECT_TYPE, a
    // brush's by PDF_RE_BRUSH_TYPE, a gradient's by PDF_RE_GRADIENT_TYPE, the others' by their kind.
    static class CObjects
    {
        internal static unsafe IBaseObject Create(SX_PDF_LIB.RichEdit.IBaseObject* p)
        {
            switch (p == null ? null : Engine.Get<object>(p, "Type"))
            {
                case PDF_RE_OBJECT_TYPE.GroupObject: return new CGroup((SX_PDF_LIB.RichEdit.IGroup*)p);
                case PDF_RE_OBJECT_TYPE.PathObject: return new CPath((SX_PDF_LIB.RichEdit.IPath*)p);
                case PDF_RE_OBJECT_TYPE.TextObject: return new CText((SX_PDF_LIB.RichEdit.IText*)p);
                case PDF_RE_OBJECT_TYPE.BitmapImageObject: return new CBitmapImage((SX_PDF_LIB.RichEdit.IBitmapImage*)p);
                case PDF_RE_OBJECT_TYPE.DrawingImageObject: return new CDrawingImage((SX_PDF_LIB.RichEdit.IDrawingImage*)p);
                case PDF_RE_BRUSH_TYPE.Solid: return new CSolidBrush((SX_PDF_LIB.RichEdit.ISolidBrush*)p);
                case PDF_RE_BRUSH_TYPE.Pattern: return new CPatternBrush((SX_PDF_LIB.RichEdit.IPatternBrush*)p);
                case PDF_RE_BRUSH_TYPE.Gradient: return new CGradientBrush((SX_PDF_LIB.RichEdit.IGradientBrush*)p);
                case PDF_RE_GRADIENT_TYPE.Linear: return new CLinearGradient((SX_PDF_LIB.RichEdit.ILinearGradient*)p);
                case PDF_RE_GRADIENT_TYPE.Radial: return new CRadialGradient((SX_PDF_LIB.RichEdit.IRadialGradient*)p);
                case "Drawing": return new CDrawing((SX_PDF_LIB.RichEdit.IDrawing*)p);
                case "Page": return new CPage((SX_PDF_LIB.RichEdit.IPage*)p);
                case "Pen": return new CPen((SX_PDF_LIB.RichEdit.IPen*)p);
                case "TextStyle": return new CTextStyle((SX_PDF_LIB.RichEdit.ITextStyle*)p);
                case "Bitmap": return new CBitmap((SX_PDF_LIB.RichEdit.IBitmap*)p);
                case "Tag": return new CTag((SX_PDF_LIB.RichEdit.ITag*)p);
            }
            return null;
        }

        internal static unsafe SX_PDF_LIB.RichEdit.IBaseObject* Ptr(IBaseObject o)
        {
            return o == null ? null : ((CBaseObject)o).m_pNObj;
        }
    }

}
