namespace SX_PDF_LIB_NET
{
    class CBookmark : IBookmark
    {
        internal unsafe SX_PDF_LIB.IBookmark* m_pNObj;

        internal unsafe CBookmark(SX_PDF_LIB.IBookmark* pNObj)
        {
            m_pNObj = pNObj;
        }


    }


    class CPDFConverter : IPDFConverter
    {
        private unsafe SX_PDF_LIB.IPDFConverter* m_pNObj = null;

        internal unsafe CPDFConverter(SX_PDF_LIB.IPDFConverter* pNObj)
        {
            m_pNObj = pNObj;
        }
    }


    class CPDFPrinter : IPDFPrinter
    {
        private unsafe SX_PDF_LIB.IPDFPrinter* m_pNObj = null;

        internal unsafe CPDFPrinter(SX_PDF_LIB.IPDFPrinter* pNObj)
        {
            m_pNObj = pNObj;
        }
    }


    class CSelection : ISelection
    {
        internal unsafe SX_PDF_LIB.ISelection* m_pNObj;

        internal unsafe CSelection(SX_PDF_LIB.ISelection* pNObj)
        {
            m_pNObj = pNObj;
        }
    }
}
