/*
 * Declares the contract for a page collection. Pages are addressed by a UInt64 index and can be
 * added from a Metafile, a raw EMF handle or a width and height, and then inserted, copied, moved,
 * merged, removed and drawn. Long-running calls take an IProgress that is handed a completion
 * value. Each Boolean crosses as a single byte through MarshalAs(UnmanagedType.I1) rather than as
 * a four-byte Win32 BOOL. The draw-related switches sit on the collection as properties rather
 * than being passed per call.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Drawing.Imaging;

using SX_PDF_LIB_NET.Native;

namespace SX_PDF_LIB_NET
{
    public interface IPages
    {
        UInt64 Add(Metafile pMetafile, IProgress pProg);
        UInt64 Add(Double dWidth, Double dHeight);
        UInt64 Add(IntPtr hEMF, IProgress pProg);
        /// <summary>
        /// Both Draw overloads take the same position, zoom, rotation and annotation arguments and
        /// differ only in the target: a System.Drawing Graphics object or a raw device-context
        /// handle. sPos is passed by ref.
        /// </summary>
        void Draw(UInt64 iPageIndex, Graphics pgrDraw, ref PDF_Pos sPos, Double dZoom, PDF_ROTATION_ANGLE eRotation, PDF_ANNOTATION_TYPE eType);
        void Draw(UInt64 iPageIndex, IntPtr hdcDraw, ref PDF_Pos sPos, Double dZoom, PDF_ROTATION_ANGLE eRotation, PDF_ANNOTATION_TYPE eType);
        PDF_ROTATION_ANGLE GetOrientation(UInt64 iIndex);
        PDF_PageLabel GetLabelInfo(UInt64 iIndex, out UInt64 iFromPage);
        /// <summary>
        /// SetLabelInfo and SetThumbInfo apply one info value, passed by ref, over a range bounded
        /// by two UInt64 page numbers. The matching getters take a single index and also return a
        /// page number through an out parameter.
        /// </summary>
        void SetLabelInfo(UInt64 iFromPage, UInt64 iToPage, ref PDF_PageLabel Info);
        PDF_PageThumb GetThumbInfo(UInt64 iIndex, out UInt64 iFromPage);
        void SetThumbInfo(UInt64 iFromPage, UInt64 iToPage, ref PDF_PageThumb Info);
        IPage GetItem(UInt64 iIndex);
        PDF_Size GetSize(UInt64 iIndex);
        UInt64 IndexOf(IPage pPage);
        void Insert(UInt64 iBeforePage, IntPtr hEMF, IProgress pProg);
        void InsertEnh(UInt64 iBeforePage, IntPtr hEMF, IProgress pProg);
        void Copy(UInt64 iBeforePage, IPage pSourcePage, PDF_ANNOTATION_TYPE eOptions, IProgress pProg);
        UInt64 Move(UInt64 iMovePage, UInt64 iBeforePage);
        void Remove(UInt64 iIndex);
        void PrepareCopy();
        String GetLabel(UInt64 iIndex);
        /// <summary>
        /// bUpdate is marshalled as a one-byte Boolean, like the properties below.
        /// </summary>
        Bitmap GetThumb(UInt64 iIndex, [MarshalAs(UnmanagedType.I1)] Boolean bUpdate);
        /// <summary>
        /// Merge and MergeToBack share one signature. The background page is an index into this
        /// collection, while the foreground is an IPage object, so it can come from elsewhere.
        /// </summary>
        void Merge(UInt64 iBackgroundPage, IPage pForegroundPage, ref PDF_Pos Pos, Double dZoom, PDF_ROTATION_ANGLE eRotation, PDF_ANNOTATION_TYPE eCopyAnn, IProgress pProg, ILayerGroup pLayerGroup);
        void MergeToBack(UInt64 iBackgroundPage, IPage pForegroundPage, ref PDF_Pos Pos, Double dZoom, PDF_ROTATION_ANGLE eRotation, PDF_ANNOTATION_TYPE eCopyAnn, IProgress pProg, ILayerGroup pLayerGroup);
        ISelection GetNamedSelection(String name);
        UInt64 Count { get; }
        Boolean ForceTextOnDraw { [return: MarshalAs(UnmanagedType.I1)] get;[param: MarshalAs(UnmanagedType.I1)] set; }
        Boolean ForceRasterOnDraw { [return: MarshalAs(UnmanagedType.I1)] get;[param: MarshalAs(UnmanagedType.I1)] set; }
        Boolean MetaCompatibleOnDraw { [return: MarshalAs(UnmanagedType.I1)] get;[param: MarshalAs(UnmanagedType.I1)] set; }
        Boolean PSCompatibleOnDraw { [return: MarshalAs(UnmanagedType.I1)] get;[param: MarshalAs(UnmanagedType.I1)] set; }
        Boolean SafeMetaImport { [return: MarshalAs(UnmanagedType.I1)] get;[param: MarshalAs(UnmanagedType.I1)] set; }
        Boolean ExportEmbFontsOnDraw { [return: MarshalAs(UnmanagedType.I1)] get;[param: MarshalAs(UnmanagedType.I1)] set; }
        PDF_IMAGE_INTERPOLATION ImageInterpolation { get; set; }
        Boolean ForceTextPlusOnDraw { [return: MarshalAs(UnmanagedType.I1)] get;[param: MarshalAs(UnmanagedType.I1)] set; }
        PDF_TEXT_RENDERING_MODE TextRenderingMode { get; set; }
        Boolean EnableEMFPlus { [return: MarshalAs(UnmanagedType.I1)] get;[param: MarshalAs(UnmanagedType.I1)] set; }
    }
}
