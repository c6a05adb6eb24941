/*
 * Wraps native rich-edit objects in managed classes that expose them through interfaces. Each
 * wrapper keeps only a native pointer, and every property read or write goes through Engine by a
 * string key. Properties that hold other objects go through Ref, which fetches the referenced
 * native pointer and passes it to CObjects.Create. Create reads that object's "Type" value to pick
 * the wrapper class, so a new wrapper is built on every access. CObjects.Ptr turns a wrapper back
 * into its pointer when one is passed in, and each constructor upcasts its specific pointer to the
 * base type its parent class stores.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections;
using System.Collections.Generic;
using SX_PDF_LIB_NET;
using static SX_PDF_LIB_NET.RichEdit.PDF_RE_BRUSH_TYPE;
using static SX_PDF_LIB_NET.RichEdit.PDF_RE_GRADIENT_TYPE;
using static SX_PDF_LIB_NET.RichEdit.PDF_RE_OBJECT_TYPE;
using Engine = SX_PDF_LIB.Engine;
using NativeRE = SX_PDF_LIB.RichEdit;

namespace SX_PDF_LIB_NET.RichEdit
{
    /// <summary>
    /// Base class for every wrapper that CObjects.Ptr can unwrap; the native pointer and all of the
    /// keyed access helpers live here.
    /// </summary>
    abstract class CBaseObject : IBaseObject
    {
        /// <summary>
        /// Native object this wrapper stands for. A wrapper holds no other state, so two wrappers
        /// over the same pointer read and write the same data.
        /// </summary>
        unsafe internal SX_PDF_LIB.RichEdit.IBaseObject* m_pNObj;

        public abstract IBaseObject Clone();

        unsafe public CBaseObject(SX_PDF_LIB.RichEdit.IBaseObject* pNObj)
        {
            m_pNObj = pNObj; 
        }

        /// <summary>
        /// Engine makes the native copy, and CObjects.Create wraps it, so the class of the result
        /// follows the copy's own Type value.
        /// </summary>
        internal unsafe IBaseObject Copy() => CObjects.Create(Engine.Copy(m_pNObj));
        /// <summary>
        /// Get and Set pass a string key straight to Engine; the key names used by the properties
        /// below must match the ones the native object stores.
        /// </summary>
        internal unsafe T Get<T>(string sKey) => Engine.Get<T>(m_pNObj, sKey);
        internal unsafe void Set<T>(string sKey, T value) => Engine.Set(m_pNObj, sKey, value);
        /// <summary>
        /// Reads a referenced object by key and casts the new wrapper to T; a null pointer from
        /// Engine becomes null in Create, and the cast lets that null through.
        /// </summary>
        internal unsafe T Ref<T>(string sKey) => (T)CObjects.Create(Engine.Ref(m_pNObj, sKey));
        /// <summary>
        /// Stores a reference by key; passing null sends a null pointer through CObjects.Ptr.
        /// </summary>
        internal unsafe void Ref(string sKey, IBaseObject pValue) => Engine.SetRef(m_pNObj, sKey, CObjects.Ptr(pValue));
        public unsafe void Free() => Engine.Free(m_pNObj);
        public unsafe bool IsChildrenModified() => Engine.Modified(m_pNObj, true);
        public unsafe bool IsModified() => Engine.Modified(m_pNObj, false);
        public string ObjectName { get => Get<string>("ObjectName"); set => Set("ObjectName", value); }
    }

    class CBitmap : CBaseObject, IBitmap
    {
        unsafe public CBitmap(SX_PDF_LIB.RichEdit.IBitmap* pNObj)
            :
                base ((SX_PDF_LIB.RichEdit.IBaseObject*) pNObj)
        {
        }

        public override IBaseObject Clone() => Copy();
        public System.Drawing.Bitmap Bitmap { get => Get<System.Drawing.Bitmap>("Bitmap"); set => Set("Bitmap", value); }
        public bool Interpolate { get => Get<bool>("Interpolate"); set => Set("Interpolate", value); }
    }
    
    abstract class CContentObject : CBaseObject, IContentObject
    {
        unsafe public CContentObject(SX_PDF_LIB.RichEdit.IContentObject* pNObj)
            :
                base ((SX_PDF_LIB.RichEdit.IBaseObject*) pNObj)
        {
        }

        public override IBaseObject Clone() => Copy();
        /// <summary>
        /// The tag is handed over as its native pointer, so it must be a CBaseObject-based wrapper
        /// or null.
        /// </summary>
        public unsafe bool AddNestedTag(ITag pTag) => Engine.AddNestedTag(m_pNObj, CObjects.Ptr(pTag));
        public IContentObject Clip { get => Ref<IContentObject>("Clip"); set => Ref("Clip", value); }
        public unsafe void Draw(System.Drawing.Graphics graphics) => Engine.Draw(m_pNObj, graphics);
        public ulong Flags { get => Get<ulong>("Flags"); set => Set("Flags", value); }
        public IDrawing Mask { get => Ref<IDrawing>("Mask"); set => Ref("Mask", value); }
        public PDF_RE_MASK_TYPE MaskType { get => Get<PDF_RE_MASK_TYPE>("MaskType"); set => Set("MaskType", value); }
        /// <summary>
        /// Wraps the parent's native pointer anew on each read; a null parent pointer gives null.
        /// </summary>
        public unsafe IContentObject Parent => (IContentObject)CObjects.Create(Engine.Parent(m_pNObj));
        public unsafe RectangleF RectArea => Engine.RectArea(m_pNObj);
        public unsafe bool RemoveNestedTag() => Engine.RemoveNestedTag(m_pNObj);
        public ITag Tag { get => Ref<ITag>("Tag"); set => Ref("Tag", value); }
        /// <summary>
        /// Matrix is a reference type, so both the getter and the setter clone it. Editing a
        /// returned Matrix therefore has no effect until it is assigned back.
        /// </summary>
        public Matrix Transform { get => Get<Matrix>("Transform").Clone(); set => Set("Transform", value.Clone()); }
        public PDF_RE_OBJECT_TYPE Type => Get<PDF_RE_OBJECT_TYPE>("Type");
    }

    /// <summary>
    /// Clone is inherited from CContentObject, so a copy goes through Engine.Copy and is rewrapped
    /// by its Type value.
    /// </summary>
    class CBitmapImage : CContentObject, IBitmapImage
    {
        unsafe public CBitmapImage(SX_PDF_LIB.RichEdit.IBitmapImage* pNObj)
            :
                base ((SX_PDF_LIB.RichEdit.IContentObject*) pNObj)
        {
        }

        public RectangleF BBox { get => Get<RectangleF>("BBox"); set => Set("BBox", value); }
        public IBitmap Bitmap { get => Ref<IBitmap>("Bitmap"); set => Ref("Bitmap", value); }
        public IBrush Brush { get => Ref<IBrush>("Brush"); set => Ref("Brush", value); }
        public double Opacity { get => Get<double>("Opacity"); set => Set("Opacity", value); }
    }

    /// <summary>
    /// Common base of the three brush wrappers. Type has no setter here, and CObjects.Create reads
    /// that same value to choose the subclass.
    /// </summary>
    abstract class CBrush : CBaseObject, IBrush
    {
        unsafe public CBrush(SX_PDF_LIB.RichEdit.IBrush* pNObj)
            :
                base ((SX_PDF_LIB.RichEdit.IBaseObject*) pNObj)
        {
        }

        public override IBaseObject Clone() => Copy();
        public double Opacity { get => Get<double>("Opacity"); set => Set("Opacity", value); }
        public PDF_RE_BRUSH_TYPE Type => Get<PDF_RE_BRUSH_TYPE>("Type");
    }

    class CSolidBrush : CBrush, ISolidBrush
    {
        unsafe public CSolidBrush(SX_PDF_LIB.RichEdit.ISolidBrush* pNObj)
            :
                base ((SX_PDF_LIB.RichEdit.IBrush*) pNObj)
        {
        }

        public Color Color { get => Get<Color>("Color"); set => Set("Color", value); }
    }
    
    class CPatternBrush : CBrush, IPatternBrush
    {
        unsafe public CPatternBrush(SX_PDF_LIB.RichEdit.IPatternBrush* pNObj)
            :
                base ((SX_PDF_LIB.RichEdit.IBrush*) pNObj)
        {
        }

        public IDrawing Pattern { get => Ref<IDrawing>("Pattern"); set => Ref("Pattern", value); }
        public double XStep { get => Get<double>("XStep"); set => Set("XStep", value); }
        public double YStep { get => Get<double>("YStep"); set => Set("YStep", value); }
    }

    class CGradientBrush : CBrush, IGradientBrush
    {
        unsafe public CGradientBrush(SX_PDF_LIB.RichEdit.IGradientBrush* pNObj)
            :
                base ((SX_PDF_LIB.RichEdit.IBrush*) pNObj)
        {
        }

        public IGradient Gradient { get => Ref<IGradient>("Gradient"); set => Ref("Gradient", value); }
        public Matrix Transform { get => Get<Matrix>("Transform").Clone(); set => Set("Transform", value.Clone()); }
    }

    /// <summary>
    /// A drawing is both a keyed object and a child container: Children reinterprets the same
    /// native pointer as a collection and returns a new collection wrapper on each access.
    /// </summary>
    class CDrawing : CBaseObject, IDrawing
    {
        unsafe public CDrawing(SX_PDF_LIB.RichEdit.IDrawing* pNObj)
            :
                base ((SX_PDF_LIB.RichEdit.IBaseObject*) pNObj)
        {
        }

        public override IBaseObject Clone() => Copy();
        public unsafe IContentObjectCollection Children => new CContentObjectCollection((NativeRE.IContentObjectCollection*)m_pNObj);
        public unsafe void Draw(System.Drawing.Graphics graphics) => Engine.Draw(m_pNObj, graphics);
        public unsafe void Export(IntPtr hPDFObject) => Engine.Export(m_pNObj, hPDFObject);
        /// <summary>
        /// Private data is keyed as "Private:" followed by the application name, so each name gets
        /// its own slot; for example, sAppName "App1" reads the key "Private:App1".
        /// </summary>
        public IntPtr GetPrivateData(string sAppName) => Get<IntPtr>("Private:" + sAppName);
        public unsafe void Import(IntPtr hPDFObject) => Engine.Import(m_pNObj, hPDFObject);
        public RectangleF RectArea { get => Get<RectangleF>("RectArea"); set => Set("RectArea", value); }
        public void SetPrivateData(string sAppName, IntPtr hData) => Set("Private:" + sAppName, hData);
        public Matrix Transform { get => Get<Matrix>("Transform").Clone(); set => Set("Transform", value.Clone()); }
    }

    class CTag : CBaseObject, ITag
    {
        unsafe public CTag(SX_PDF_LIB.RichEdit.ITag* pNObj)
            :
                base ((SX_PDF_LIB.RichEdit.IBaseObject*) pNObj)
        {
        }

        public override IBaseObject Clone() => Copy();
        public ITag CoveringTag => Ref<ITag>("CoveringTag");
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
    }

    /// <summary>
    /// Indexes are unsigned 64-bit. Add passes ulong.MaxValue as the position to KidInsert, and
    /// Contains treats ulong.MaxValue from IndexOf as "not found".
    /// </summary>
    class CContentObjectCollection : IContentObjectCollection
    {
        unsafe internal SX_PDF_LIB.RichEdit.IContentObjectCollection* m_pNObj;

        unsafe public CContentObjectCollection(SX_PDF_LIB.RichEdit.IContentObjectCollection* pNObj)
        {
            m_pNObj = pNObj;
        }

        public unsafe ulong Add(IContentObject pItem) => Engine.KidInsert(m_pNObj, ulong.MaxValue, CObjects.Ptr(pItem));
        public unsafe void Clear() => Engine.KidsClear(m_pNObj);
        public bool Contains(IContentObject pItem) => IndexOf(pItem) != ulong.MaxValue;
        /// <summary>
        /// Reads the native "Children" value as a non-generic ICollection and converts its count to
        /// ulong.
        /// </summary>
        public unsafe ulong Count => (ulong)Engine.Get<ICollection>(m_pNObj, "Children").Count;
        public unsafe IContentObject GetItem(ulong index) => (IContentObject)CObjects.Create(Engine.KidAt(m_pNObj, index));
        public unsafe ulong IndexOf(IContentObject pItem) => Engine.KidIndex(m_pNObj, CObjects.Ptr(pItem));
        public unsafe ulong Insert(ulong index, IContentObject pItem) => Engine.KidInsert(m_pNObj, index, CObjects.Ptr(pItem));
        /// <summary>
        /// Builds a wrapper for the item at from, inserts it at to, and returns whatever Insert
        /// returns.
        /// </summary>
        public ulong Move(ulong from, ulong to) => Insert(to, GetItem(from));
        /// <summary>
        /// The item's index is looked up first and passed on unchecked, so for an absent item
        /// ulong.MaxValue reaches KidRemove.
        /// </summary>
        public void Remove(IContentObject pItem) => Remove(IndexOf(pItem));
        public unsafe void Remove(ulong index) => Engine.KidRemove(m_pNObj, index);
    }

    /// <summary>
    /// This wrapper is not a CBaseObject, so CObjects.Ptr cannot unwrap it, and Free casts the
    /// pointer to the base type itself. Pages are the document's children and are handled by index
    /// through the same Kid calls that the content collection uses.
    /// </summary>
    class CDocument : IDocument
    {
        unsafe internal SX_PDF_LIB.RichEdit.IDocument* m_pNObj;

        unsafe public CDocument(SX_PDF_LIB.RichEdit.IDocument* pNObj)
        {
            m_pNObj = pNObj;
        }

        public unsafe void Free() => Engine.Free((NativeRE.IBaseObject*)m_pNObj);
        /// <summary>
        /// The cast to IPage throws InvalidCastException if the child's Type value maps to a
        /// wrapper that is not a page; a null child gives null.
        /// </summary>
        public unsafe IPage GetPage(ulong uPageIndex) => (IPage)CObjects.Create(Engine.KidAt(m_pNObj, uPageIndex));
        public unsafe void InsertPage(ulong iBeforePage, IPage pPage) => Engine.KidInsert(m_pNObj, iBeforePage, CObjects.Ptr(pPage));
        public unsafe void RemovePage(ulong uPageIndex) => Engine.KidRemove(m_pNObj, uPageIndex);
    }

    class CPage : CDrawing, IPage
    {
        unsafe public CPage(SX_PDF_LIB.RichEdit.IPage* pNObj)
            :
                base ((SX_PDF_LIB.RichEdit.IDrawing*) pNObj)
        {
        }

        public double AnnotationsOpacity { get => Get<double>("AnnotationsOpacity"); set => Set("AnnotationsOpacity", value); }
        /// <summary>
        /// This overload takes the separate SX_PDF_LIB_NET.CDocument, not the rich-edit CDocument
        /// above. It casts to that class, turns its native pointer into an IntPtr and forwards to
        /// the handle-based overload, so any other IDocument implementation throws
        /// InvalidCastException.
        /// </summary>
        public unsafe void ImportAnnotations(SX_PDF_LIB_NET.IDocument pDocument, ulong iPageIndex, PDF_ANNOTATION_TYPE eAnnotationsOverlay) => ImportAnnotations((IntPtr)((SX_PDF_LIB_NET.CDocument)pDocument).m_pNObj, iPageIndex, eAnnotationsOverlay);
        public unsafe void ImportAnnotations(IntPtr hDocument, ulong iPageIndex, PDF_ANNOTATION_TYPE eAnnotationsOverlay) => Engine.ImportAnnotations(m_pNObj, hDocument, iPageIndex, eAnnotationsOverlay);
        public PDF_ROTATION_ANGLE Orientation { get => Get<PDF_ROTATION_ANGLE>("Orientation"); set => Set("Orientation", value); }
        public double UserUnit { get => Get<double>("UserUnit"); set => Set("UserUnit", value); }
    }

    class CDrawingImage : CContentObject, IDrawingImage
    {
        unsafe public CDrawingImage(SX_PDF_LIB.RichEdit.IDrawingImage* pNObj)
            :
                base ((SX_PDF_LIB.RichEdit.IContentObject*) pNObj)
        {
        }

        public IDrawing Drawing { get => Ref<IDrawing>("Drawing"); set => Ref("Drawing", value); }
        public unsafe void RegenerateModified() => Engine.Regenerate(m_pNObj);
    }

    class CGroup : CContentObject, IGroup
    {
        unsafe public CGroup(SX_PDF_LIB.RichEdit.IGroup* pNObj)
            :
                base ((SX_PDF_LIB.RichEdit.IContentObject*) pNObj)
        {
        }

        public unsafe IContentObjectCollection Children => new CContentObjectCollection((NativeRE.IContentObjectCollection*)m_pNObj);
        /// <summary>
        /// The target collection must be a CContentObjectCollection, because its native pointer is
        /// what Engine receives; index and the check-only flag pass through unchanged, and Engine's
        /// result is returned.
        /// </summary>
        public unsafe bool Ungroup(IContentObjectCollection pCollection, ulong index, bool bCheckOnly) => Engine.Ungroup(m_pNObj, ((CContentObjectCollection)pCollection).m_pNObj, index, bCheckOnly);
    }

    class CPath : CContentObject, IPath
    {
        unsafe public CPath(SX_PDF_LIB.RichEdit.IPath* pNObj)
            :
                base ((SX_PDF_LIB.RichEdit.IContentObject*) pNObj)
        {
        }

        public IBrush Brush { get => Ref<IBrush>("Brush"); set => Ref("Brush", value); }
        /// <summary>
        /// Like Transform, the geometry is cloned both ways; GraphicsPath.Clone returns object,
        /// hence the cast.
        /// </summary>
        public GraphicsPath Geometry { get => (GraphicsPath)Get<GraphicsPath>("Geometry").Clone(); set => Set("Geometry", value.Clone()); }
        public IPen Pen { get => Ref<IPen>("Pen"); set => Ref("Pen", value); }
    }

    /// <summary>
    /// Text lives in the native "Chars" and "Kernings" lists, both addressed by character index,
    /// while styles are set over ranges through Engine. Length, Text and the get accessors read
    /// those lists by key.
    /// </summary>
    class CText : CContentObject, IText
    {
        unsafe public CText(SX_PDF_LIB.RichEdit.IText* pNObj)
            :
                base ((SX_PDF_LIB.RichEdit.IContentObject*) pNObj)
        {
        }

        /// <summary>
        /// Appending is insertion at the current Length; with 5 characters present, the new text
        /// goes in at index 5.
        /// </summary>
        public bool AppendText(string text, ITextStyle pStyle) => InsertText(Length, text, pStyle);
        /// <summary>
        /// Removes the range starting at 0 with length Length, so clearing an empty text sends a
        /// zero-length removal.
        /// </summary>
        public void Clear() => RemoveText(0, Length);
        /// <summary>
        /// A line break is a "\n" character inserted with a null style pointer.
        /// </summary>
        public unsafe bool InsertLineBreak(ulong index) => Engine.InsertText(m_pNObj, index, "\n", null);
        public unsafe bool InsertText(ulong index, string text, ITextStyle pStyle) => Engine.InsertText(m_pNObj, index, text, CObjects.Ptr(pStyle));
        public ulong Length => (ulong)Get<ICollection>("Chars").Count;
        public unsafe ulong LinesCount => (ulong)Engine.LineStarts(m_pNObj).Count;
        public PointF Position { get => Get<PointF>("Position"); set => Set("Position", value); }
        public unsafe void RemoveText(ulong index, ulong len) => Engine.RemoveText(m_pNObj, index, len);
        /// <summary>
        /// Builds a new string from the character list on every read, so later edits never change a
        /// string already returned.
        /// </summary>
        public string Text => new string(Get<List<char>>("Chars").ToArray());
        public Matrix TextTransform { get => Get<Matrix>("TextTransform").Clone(); set => Set("TextTransform", value.Clone()); }
        public char get_Char(ulong index) => Engine.At(Get<List<char>>("Chars"), index);
        public double get_CharKerning(ulong index) => Engine.At(Get<List<double>>("Kernings"), index);
        public unsafe ITextStyle get_Style(ulong index) => (ITextStyle)CObjects.Create(Engine.StyleAt(m_pNObj, index));
        /// <summary>
        /// Single-element writes go through Engine.SetItem with a length of 1 on the named list,
        /// rather than through the list that Get returns.
        /// </summary>
        public unsafe void set_Char(ulong index, char ch) => Engine.SetItem(m_pNObj, "Chars", index, 1, ch);
        public unsafe void set_CharKerning(ulong index, double dKerning) => Engine.SetItem(m_pNObj, "Kernings", index, 1, dKerning);
        public unsafe void set_Style(ulong index, ulong len, ITextStyle pStyle) => Engine.SetStyle(m_pNObj, index, len, CObjects.Ptr(pStyle));
        /// <summary>
        /// Returns the start offset stored for the given line in Engine.LineStarts. LinesCount is
        /// the size of that same list, so valid line indexes run from 0 to LinesCount - 1.
        /// </summary>
        public unsafe ulong this[ulong lineIndex] => Engine.At(Engine.LineStarts(m_pNObj), lineIndex);
    }

    /// <summary>
    /// Common base of the linear and radial gradients. GetColor asks Engine for the colour at an
    /// offset instead of reading a stored key.
    /// </summary>
    abstract class CGradient : CBaseObject, IGradient
    {
        unsafe public CGradient(SX_PDF_LIB.RichEdit.IGradient* pNObj)
            :
                base ((SX_PDF_LIB.RichEdit.IBaseObject*) pNObj)
        {
        }

        public override IBaseObject Clone() => Copy();
        public PDF_RE_GRADIENT_TYPE Type => Get<PDF_RE_GRADIENT_TYPE>("Type");
        public bool ExtendStart { get => Get<bool>("ExtendStart"); set => Set("ExtendStart", value); }
        public bool ExtendEnd { get => Get<bool>("ExtendEnd"); set => Set("ExtendEnd", value); }
        public unsafe Color GetColor(double offset) => Engine.GradientColor(m_pNObj, offset);

        /// <summary>
        /// Writes the two end colours and the interpolation exponent under three separate keys in
        /// that order; there is no matching getter for them here.
        /// </summary>
        public void SetColors(Color startColor, Color endColor, double interpolationExponent)
        {
            Set("StartColor", startColor);
            Set("EndColor", endColor);
            Set("Exponent", interpolationExponent);
        }
    }

    class CLinearGradient : CGradient, ILinearGradient
    {
        unsafe public CLinearGradient(SX_PDF_LIB.RichEdit.ILinearGradient* pNObj)
            :
                base ((SX_PDF_LIB.RichEdit.IGradient*) pNObj)
        {
        }

        public PointF StartPoint { get => Get<PointF>("StartPoint"); set => Set("StartPoint", value); }
        public PointF EndPoint { get => Get<PointF>("EndPoint"); set => Set("EndPoint", value); }
    }

    class CRadialGradient : CGradient, IRadialGradient
    {
        unsafe public CRadialGradient(SX_PDF_LIB.RichEdit.IRadialGradient* pNObj)
            :
                base ((SX_PDF_LIB.RichEdit.IGradient*) pNObj)
        {
        }

        public PointF StartCenter { get => Get<PointF>("StartCenter"); set => Set("StartCenter", value); }
        public PointF EndCenter { get => Get<PointF>("EndCenter"); set => Set("EndCenter", value); }
        public double StartRadius { get => Get<double>("StartRadius"); set => Set("StartRadius", value); }
        public double EndRadius { get => Get<double>("EndRadius"); set => Set("EndRadius", value); }
    }

    class CPen : CBaseObject, IPen
    {
        unsafe public CPen(SX_PDF_LIB.RichEdit.IPen* pNObj)
            :
                base ((SX_PDF_LIB.RichEdit.IBaseObject*) pNObj)
        {
        }

        public override IBaseObject Clone() => Copy();
        public IBrush Brush { get => Ref<IBrush>("Brush"); set => Ref("Brush", value); }
        public PDF_RE_LINECAP_STYLE CapStyle { get => Get<PDF_RE_LINECAP_STYLE>("CapStyle"); set => Set("CapStyle", value); }
        public double DashOffset { get => Get<double>("DashOffset"); set => Set("DashOffset", value); }
        /// <summary>
        /// Returns a copy of the dash array so callers cannot change the stored one;
        /// DashPatternCount reads the length without copying.
        /// </summary>
        public double[] DashPattern => (double[])Get<double[]>("DashPattern").Clone();
        public ulong DashPatternCount => (ulong)Get<double[]>("DashPattern").Length;
        public PDF_RE_LINEJOIN_STYLE JoinStyle { get => Get<PDF_RE_LINEJOIN_STYLE>("JoinStyle"); set => Set("JoinStyle", value); }
        public double MiterLimit { get => Get<double>("MiterLimit"); set => Set("MiterLimit", value); }
        public double Width { get => Get<double>("Width"); set => Set("Width", value); }
        /// <summary>
        /// Write-only indexer: the pattern array serves as the index, and the assigned ulong goes
        /// to Engine.SetDash alongside it.
        /// </summary>
        public unsafe ulong this[double[] pPattern] { set { Engine.SetDash(m_pNObj, pPattern, value); } }
    }

    class CTextStyle : CBaseObject, ITextStyle
    {
        unsafe public CTextStyle(SX_PDF_LIB.RichEdit.ITextStyle* pNObj)
            :
                base ((SX_PDF_LIB.RichEdit.IBaseObject*) pNObj)
        {
        }

        public override IBaseObject Clone() => Copy();
        /// <summary>
        /// Ascent and Descent share Engine.FontMetric and differ only in the selector argument.
        /// FontFamily is computed by Engine, unlike FaceName, which is read by key.
        /// </summary>
        public unsafe double Ascent => Engine.FontMetric(m_pNObj, 0);
        public IBrush Brush { get => Ref<IBrush>("Brush"); set => Ref("Brush", value); }
        /// <summary>
        /// A single char becomes a one-character string, so it goes through the same Engine call as
        /// CanEncodeString.
        /// </summary>
        public unsafe bool CanEncodeChar(char ch) => Engine.CanEncode(m_pNObj, ch.ToString());
        public unsafe bool CanEncodeString(string @string) => Engine.CanEncode(m_pNObj, @string);
        public unsafe double Descent => Engine.FontMetric(m_pNObj, 1);
        /// <summary>
        /// The other style is passed as its native pointer, so a null style reaches Engine as a
        /// null pointer.
        /// </summary>
        public unsafe bool Equal(ITextStyle pStyle) => Engine.Equal(m_pNObj, CObjects.Ptr(pStyle));
        public string FaceName { get => Get<string>("FaceName"); set => Set("FaceName", value); }
        public unsafe string FontFamily => Engine.FontFamilyName(m_pNObj);
        public double FontSize { get => Get<double>("FontSize"); set => Set("FontSize", value); }
        public double HorizontalScale { get => Get<double>("HorizontalScale"); set => Set("HorizontalScale", value); }
        public bool Italic { get => Get<bool>("Italic"); set => Set("Italic", value); }
        public double Kerning { get => Get<double>("Kerning"); set => Set("Kerning", value); }
        public double Leading { get => Get<double>("Leading"); set => Set("Leading", value); }
        public IPen Pen { get => Ref<IPen>("Pen"); set => Ref("Pen", value); }
        public double Rise { get => Get<double>("Rise"); set => Set("Rise", value); }
        public double SpKerning { get => Get<double>("SpKerning"); set => Set("SpKerning", value); }
        public Matrix Transform { get => Get<Matrix>("Transform").Clone(); set => Set("Transform", value.Clone()); }
        public long Weight { get => Get<long>("Weight"); set => Set("Weight", value); }
    }

    /// <summary>
    /// Maps between native pointers and wrapper objects; every wrapper built by this file is
    /// created through Create.
    /// </summary>
    static class CObjects
    {
        internal static unsafe IBaseObject Create(SX_PDF_LIB.RichEdit.IBaseObject* p)
        {
            // A null pointer matches no case, so Create returns null. The Type value arrives
            // boxed: the enum cases match only a boxed value of that enum type and member, and the
            // remaining kinds are recognised by string. Any other value also falls through to
            // null.
            switch (p == null ? null : Engine.Get<object>(p, "Type"))
            {
                // These enum members come from the using static imports of the object, brush and
                // gradient type enums.
                case GroupObject: return new CGroup((NativeRE.IGroup*)p);
                case PathObject: return new CPath((NativeRE.IPath*)p);
                case TextObject: return new CText((NativeRE.IText*)p);
                case BitmapImageObject: return new CBitmapImage((NativeRE.IBitmapImage*)p);
                case DrawingImageObject: return new CDrawingImage((NativeRE.IDrawingImage*)p);
                case Solid: return new CSolidBrush((NativeRE.ISolidBrush*)p);
                case Pattern: return new CPatternBrush((NativeRE.IPatternBrush*)p);
                case Gradient: return new CGradientBrush((NativeRE.IGradientBrush*)p);
                case Linear: return new CLinearGradient((NativeRE.ILinearGradient*)p);
                case Radial: return new CRadialGradient((NativeRE.IRadialGradient*)p);
                case "Drawing": return new CDrawing((NativeRE.IDrawing*)p);
                case "Page": return new CPage((NativeRE.IPage*)p);
                case "Pen": return new CPen((NativeRE.IPen*)p);
                case "TextStyle": return new CTextStyle((NativeRE.ITextStyle*)p);
                case "Bitmap": return new CBitmap((NativeRE.IBitmap*)p);
                case "Tag": return new CTag((NativeRE.ITag*)p);
            }
            return null;
        }

        internal static unsafe SX_PDF_LIB.RichEdit.IBaseObject* Ptr(IBaseObject o)
        {
            // Throws InvalidCastException for an IBaseObject that is not a CBaseObject; null maps
            // to a null pointer.
            return o == null ? null : ((CBaseObject)o).m_pNObj;
        }
    }
}
