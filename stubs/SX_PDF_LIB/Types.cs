// Stand-in for the native engine SX_PDF_LIB: the native types that the wrapper names.
// Each is a struct whose one field is the GC handle of the engine object that stands for it
// (see Engine.Ptr / Engine.Obj), so all of them share one layout and the wrapper's casts hold.
using System;

namespace SX_PDF_LIB
{
    public struct I3DArtworks { internal IntPtr hObject; }
    public struct I3DArtwork { internal IntPtr hObject; }
    public struct I3DView { internal IntPtr hObject; }
    public struct IAction { internal IntPtr hObject; }
    public struct IActions { internal IntPtr hObject; }
    public struct IActionHide { internal IntPtr hObject; }
    public struct IActionLaunch { internal IntPtr hObject; }
    public struct IActionResetForm { internal IntPtr hObject; }
    public struct IActionSound { internal IntPtr hObject; }
    public struct IActionURI { internal IntPtr hObject; }
    public struct IAnnotation { internal IntPtr hObject; }
    public struct IAnnotations { internal IntPtr hObject; }
    public struct IAnnotationsList { internal IntPtr hObject; }
    public struct IAttachments { internal IntPtr hObject; }
    public struct IBookmark { internal IntPtr hObject; }
    public struct IBookmarks { internal IntPtr hObject; }
    public struct IButtonInfo { internal IntPtr hObject; }
    public struct ICarets { internal IntPtr hObject; }
    public struct IChoiceInfo { internal IntPtr hObject; }
    public struct ICircle { internal IntPtr hObject; }
    public struct ICircles { internal IntPtr hObject; }
    public struct IComments { internal IntPtr hObject; }
    public struct IControls { internal IntPtr hObject; }
    public struct IDocument { internal IntPtr hObject; }
    public struct IDocumentInfo { internal IntPtr hObject; }
    public struct IDocuments { internal IntPtr hObject; }
    public struct IEmbFile { internal IntPtr hObject; }
    public struct IEmbFiles { internal IntPtr hObject; }
    public struct IExceptionBadPass { internal IntPtr hObject; }
    public struct IExceptionBadPtr { internal IntPtr hObject; }
    public struct IExceptionPDF { internal IntPtr hObject; }
    public struct IFieldControls { internal IntPtr hObject; }
    public struct IFieldItem { internal IntPtr hObject; }
    public struct IFieldsList { internal IntPtr hObject; }
    public struct IFontItem { internal IntPtr hObject; }
    public struct IFonts { internal IntPtr hObject; }
    public struct IFormControl { internal IntPtr hObject; }
    public struct IFormFields { internal IntPtr hObject; }
    public struct IFreeText { internal IntPtr hObject; }
    public struct IFreeTexts { internal IntPtr hObject; }
    public struct IHighlights { internal IntPtr hObject; }
    public struct IImageItem { internal IntPtr hObject; }
    public struct IImages { internal IntPtr hObject; }
    public struct IInks { internal IntPtr hObject; }
    public struct ILayer { internal IntPtr hObject; }
    public struct ILayerGroup { internal IntPtr hObject; }
    public struct ILayerGroups { internal IntPtr hObject; }
    public struct ILayerGroupsList { internal IntPtr hObject; }
    public struct ILayers { internal IntPtr hObject; }
    public struct ILine { internal IntPtr hObject; }
    public struct ILines { internal IntPtr hObject; }
    public struct ILinkDest { internal IntPtr hObject; }
    public struct ILinks { internal IntPtr hObject; }
    public struct IMovies { internal IntPtr hObject; }
    public struct IPDFCanvas { internal IntPtr hObject; }
    public struct IPDFConverter { internal IntPtr hObject; }
    public struct IPDFLibrary { internal IntPtr hObject; }
    public struct IPDFPrinter { internal IntPtr hObject; }
    public struct IPage { internal IntPtr hObject; }
    public struct IPages { internal IntPtr hObject; }
    public struct IPicture { internal IntPtr hObject; }
    public struct IPictures { internal IntPtr hObject; }
    public struct IPolyLine { internal IntPtr hObject; }
    public struct IPolyLines { internal IntPtr hObject; }
    public struct IPolygon { internal IntPtr hObject; }
    public struct IPolygons { internal IntPtr hObject; }
    public struct IScreens { internal IntPtr hObject; }
    public struct ISecurityInfo { internal IntPtr hObject; }
    public struct ISelection { internal IntPtr hObject; }
    public struct ISounds { internal IntPtr hObject; }
    public struct ISquare { internal IntPtr hObject; }
    public struct ISquares { internal IntPtr hObject; }
    public struct ISquigglies { internal IntPtr hObject; }
    public struct IStamps { internal IntPtr hObject; }
    public struct IStrikeOuts { internal IntPtr hObject; }
    public struct ITextInfo { internal IntPtr hObject; }
    public struct IUnderlines { internal IntPtr hObject; }
    public struct IWatermark { internal IntPtr hObject; }
    public struct IWatermarks { internal IntPtr hObject; }
}

namespace SX_PDF_LIB.RichEdit
{
    public struct IBaseObject { internal IntPtr hObject; }
    public struct IBitmap { internal IntPtr hObject; }
    public struct IBitmapImage { internal IntPtr hObject; }
    public struct IBrush { internal IntPtr hObject; }
    public struct IContentObject { internal IntPtr hObject; }
    public struct IContentObjectCollection { internal IntPtr hObject; }
    public struct IDocument { internal IntPtr hObject; }
    public struct IDrawing { internal IntPtr hObject; }
    public struct IDrawingImage { internal IntPtr hObject; }
    public struct IGradient { internal IntPtr hObject; }
    public struct IGradientBrush { internal IntPtr hObject; }
    public struct IGroup { internal IntPtr hObject; }
    public struct ILinearGradient { internal IntPtr hObject; }
    public struct IPage { internal IntPtr hObject; }
    public struct IPath { internal IntPtr hObject; }
    public struct IPatternBrush { internal IntPtr hObject; }
    public struct IPen { internal IntPtr hObject; }
    public struct IRadialGradient { internal IntPtr hObject; }
    public struct IRichEdit { internal IntPtr hObject; }
    public struct ISolidBrush { internal IntPtr hObject; }
    public struct ITag { internal IntPtr hObject; }
    public struct IText { internal IntPtr hObject; }
    public struct ITextStyle { internal IntPtr hObject; }

    // The RichEdit factory and objects of the stand-in (see RichEdit.cs).
    internal sealed class Factory
    {
    }

    internal sealed class ReObject
    {
        internal ReObject Owner;
        internal string Baseline;
    }
}
