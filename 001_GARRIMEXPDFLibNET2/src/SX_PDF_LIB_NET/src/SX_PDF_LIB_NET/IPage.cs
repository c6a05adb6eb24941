/*
 * Defines the contract for a single PDF page. It covers page geometry (size, orientation, user
 * unit and origin shift), typed collections for each kind of page object, plain-text and metadata
 * exchange, event actions, content scaling and clipping, and text selection.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing.Imaging;

using SX_PDF_LIB_NET.Native;

namespace SX_PDF_LIB_NET
{
    public interface IPage
    {
        /// <summary>
        /// The shift is given as a PDF_Size, so it is a width and height distance rather than a
        /// target point.
        /// </summary>
        void MoveOrigin(PDF_Size Distance);
        Double Height { get; set; }
        Double Width { get; set; }
        PDF_ROTATION_ANGLE Orientation { get; set; }
        IPictures Pictures{ get; }
        ILayers Layers { get; }
        IAnnotations Annotations { get; }
        ILinks Links { get; }
        IStamps Stamps { get; }
        IComments Comments { get; }
        IWatermarks Watermarks { get; }
        IControls Controls { get; }
        ISounds Sounds { get; }
        IMovies Movies { get; }
        IAttachments Attachments { get; }
        IHighlights Highlights { get; }
        IUnderlines Underlines { get; }
        ISquigglies Squigglies { get; }
        IStrikeOuts StrikeOuts { get; }
        ICarets Carets { get; }
        ILines Lines { get; }
        ISquares Squares { get; }
        ICircles Circles { get; }
        IPolygons Polygons { get; }
        IPolyLines PolyLines { get; }
        IFreeTexts FreeTexts { get; }
        I3DArtworks Artworks3D { get; }
        IInks Inks { get; }
        IScreens Screens { get; }
        Double UserUnit { get; set; }
        /// <summary>
        /// Text comes out in two ways: pushed into a caller-supplied IPlainText, or returned as one
        /// string joined with sDelimiter.
        /// </summary>
        void GetPlainText(IPlainText pParser);
        String GetPlainText(String sDelimiter);
        /// <summary>
        /// Metadata is read and written through caller-provided streams.
        /// </summary>
        void GetMetaData(System.IO.Stream pMetaData);
        void SetMetaData(System.IO.Stream pMetaData);
        IActions GetActions(PDF_EVENT_TYPE eType);
        void ScaleContent(PDF_Size Scale);
        void ClipContent(PDF_Rect Clip);
        /// <summary>
        /// MarshalAs I1 sends the Boolean to native code as a single byte.
        /// </summary>
        void Compact([MarshalAs(UnmanagedType.I1)] Boolean bPictures);
        /// <summary>
        /// The text range is given by 64-bit begin and end indices, and bMergeQuads is marshalled
        /// as one byte like Compact's flag.
        /// </summary>
        void GetTextSelection(ISelection pSelection, UInt64 uBeginTextIndex, UInt64 uEndTextIndex, [MarshalAs(UnmanagedType.I1)] Boolean bMergeQuads);
        ISelection GetSelection(String name);
    }
}
