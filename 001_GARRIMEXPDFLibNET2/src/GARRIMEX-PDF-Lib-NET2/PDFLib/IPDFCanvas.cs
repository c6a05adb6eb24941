/*
 * Drawing surface for annotations. It sets opacity, rotation, text colour and style, then paints
 * images, text, or built-in clip art chosen by sound, attachment, stamp or comment type.
 */
using System;
namespace SX_PDF_LIB_NET;

public interface IPDFCanvas
{
    void SetOpacity(ulong uValue);
    void SetRotation(ulong uValue);
    void SetTextColor(PDF_Color Color);
    void SetTextStyle(PDF_FONT_STYLE Style);
    void PaintImage(System.Drawing.Imaging.Metafile pMetafile);
    /// <summary>
    /// The EMF overload takes its handle as a uint, unlike the IntPtr returned by GetContext.
    /// </summary>
    void PaintImage(uint hEMF);
    void PaintImage(System.Drawing.Bitmap Bitmap);
    void PaintText(string sText, string sFontFace, double dFontSize);
    void PaintClipArt(PDF_SOUND_TYPE eType);
    void PaintClipArt(PDF_ATTACHMENT_TYPE eType);
    void PaintClipArt(PDF_STAMP_TYPE eType);
    void PaintClipArt(PDF_COMMENT_TYPE eType);

    /// <summary>
    /// GetContext takes a width and height and returns an IntPtr; ReleaseContext takes a progress
    /// callback.
    /// </summary>
    IntPtr GetContext(double dWidth, double dHeight);
    void ReleaseContext(IProgress pProg);
}
