/*
 * Keeps one process-wide native library handle in static fields and hands out managed wrappers
 * over it. OpenLibrary must run first; until then GetDocuments and GetRichEdit both return null.
 * CloseLibrary releases the handle and drops both wrappers, and a later OpenLibrary builds a fresh
 * set.
 */
using SX_PDF_LIB_NET.RichEdit;

namespace SX_PDF_LIB_NET
{
    public class IPDFLibrary
    {
        private static unsafe CNPDFLibrary *m_pNPDFLibrary = null;

        private static CDocuments m_pDocs = null;

        private static IRichEdit m_pRichEdit = null;

        public static unsafe void CloseLibrary()
        {
            if (m_pNPDFLibrary != null)
            {
                CNPDFLibrary.Close(m_pNPDFLibrary);

                // Free takes the pointer by reference, so a local copy is passed to it, and the
                // static field is cleared explicitly afterwards.
                CNPDFLibrary* pLib = m_pNPDFLibrary;

                CNPDFLibrary.Free(ref pLib);

                m_pNPDFLibrary = null;
            }
            m_pDocs = null;
            m_pRichEdit = null;
        }

        public static unsafe void OpenLibrary()
        {
            if (m_pNPDFLibrary == null)
            {
                m_pNPDFLibrary = CNPDFLibrary.Create();
                m_pDocs = new CDocuments(CNPDFLibrary.GetDocuments(m_pNPDFLibrary));
            }
        }

        public static IDocuments GetDocuments()
        {
            return m_pDocs;
        }

        public static unsafe IRichEdit GetRichEdit()
        {
            // The rich-edit wrapper is created lazily on first request and then reused until
            // CloseLibrary clears it.
            if (m_pRichEdit == null && m_pNPDFLibrary != null)
            {
                m_pRichEdit = new CRichEdit(CNPDFLibrary.GetRichEdit(m_pNPDFLibrary));
            }

            return m_pRichEdit;
        }

        protected IPDFLibrary()
        {
        }
    }
}
