namespace SX_PDF_LIB_NET.RichEdit
{
    class CRichEdit : IRichEdit
    {
        internal unsafe SX_PDF_LIB.RichEdit.IRichEdit* m_pNObj;

        public unsafe CRichEdit(SX_PDF_LIB.RichEdit.IRichEdit* pRichEdit)
        {
            m_pNObj = pRichEdit; 
        }
    }
}
