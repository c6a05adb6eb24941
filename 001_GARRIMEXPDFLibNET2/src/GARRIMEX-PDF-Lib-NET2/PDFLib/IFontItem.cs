/*
 * One document font: its face, type, charset registry and ordering, and conformity level. It can
 * be set through a Windows LOGFONT or a font file path. Embedded is settable, while EmbeddedOnly
 * is read-only.
 */
using System.Runtime.InteropServices;
namespace SX_PDF_LIB_NET;

public interface IFontItem
{
    string FontFace { get; }
    bool Embedded { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
    bool EmbeddedOnly { [return: MarshalAs(UnmanagedType.U1)] get; }
    PDF_FONT_TYPE Type { get; }
    string CharsetRegistry { get; }
    string CharsetOrdering { get; }
    double ConformityLevel { get; }

    /// <summary>
    /// LOGFONT values travel as the GdiInterop struct; SetFontFile takes a path string instead.
    /// </summary>
    GdiInterop.LOGFONT GetWinLogFont();
    void SetWinLogFont(GdiInterop.LOGFONT logFont);
    void SetFontFile(string sFontFile);
}
