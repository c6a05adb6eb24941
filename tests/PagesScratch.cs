using Xunit;
namespace SX_PDF_LIB_NET.Tests
{
    public unsafe class PagesScratch : Library
    {
        [Fact]
        public void Show()
        {
            IDocument doc = NewDocument();
            doc.Pages.Add(200, 100);
            doc.Pages.GetItem(0).Width = 300;
            doc.Pages.Copy(1, doc.Pages.GetItem(0), PDF_ANNOTATION_TYPE.PDF_ANNOTATION_NONE, null);
            for (ulong i = 0; i < 2; i++) {
            var page = (PdfSharp.Pdf.PdfPage)SX_PDF_LIB.Engine.Obj((void*)doc.GetHandle(i));
            System.Console.WriteLine("H " + page.Height.Point + " W " + page.Width.Point + " mb " + page.MediaBox + " " + page.Elements["/MediaBox"].GetType()); }
        }
    }
}
