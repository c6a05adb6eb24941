/*
 * Checks document-level behaviour: loading encrypted input through a password callback with
 * progress reports, and the exception type of each failed load. It also checks that permissions
 * and encryption settings survive a save made with the owner password. Other tests round-trip
 * document info, JavaScript and XMP metadata, and cover compressed saving, PDF/A saving and Clear.
 * Encrypted() builds the shared AES sample, and most tests load it, or the bytes of a saved
 * document, into a fresh NewDocument.
 */
using System.IO;
using System.Text;
using SX_PDF_LIB_NET;
using Xunit;

namespace SX_PDF_LIB_NET.Tests
{
    public class DocumentTests : Library
    {
        /// <summary>
        /// One object serves as both password source and progress sink; it counts password requests
        /// and keeps only the last progress value reported.
        /// </summary>
        private class Callbacks : IPassword, IProgress
        {
            public int iAsked;
            public string sAnswer;
            public ulong iLast;
            public string PasswordRequest() { iAsked++; return sAnswer; }
            public void Status(ulong iComplete) { iLast = iComplete; }
        }

        /// <summary>
        /// User password "user", owner password "owner", with printing and accessibility extraction
        /// denied; other permissions keep their defaults, which the owner test reads back as
        /// PermModify_Comments true.
        /// </summary>
        private static byte[] Encrypted()
        {
            IDocument pDoc = NewDocument();
            pDoc.Pages.Add(200, 200);
            ISecurityInfo pSecurity = pDoc.SecurityInfo;
            pSecurity.Encryption = true;
            pSecurity.UserPassword = "user";
            pSecurity.OwnerPassword = "owner";
            pSecurity.PermPrint_All = false;
            pSecurity.PermExtract_Accessibility = false;
            pSecurity.EncAlgorithm = PDF_ENCRYPTION_ALGORITHM.PDF_ENCRYPTION_ALGORITHM_AES;
            return Bytes(pDoc);
        }

        /// <summary>
        /// Returns an empty string when GetMetaData writes nothing, which the Clear check adds into
        /// its zero total.
        /// </summary>
        private static string MetaData(IDocument pDoc)
        {
            MemoryStream pMeta = new MemoryStream();
            pDoc.GetMetaData(pMeta);
            return Encoding.UTF8.GetString(pMeta.ToArray());
        }

        /// <summary>
        /// Loads with no progress callback and returns only the type of the expected PDFException.
        /// </summary>
        private static PDFExceptionType LoadFails(Stream pStream, string sPass, IPassword pPass)
        {
            return Assert.Throws<PDFException>(() => NewDocument().Load(pStream, sPass, pPass, null)).Type;
        }

        [Fact]
        public void EncryptedDocumentAsksThePasswordAndReportsProgress()
        {
            Callbacks pCallbacks = new Callbacks { sAnswer = "user" };
            IDocument pDoc = NewDocument();
            // With no password passed in, the engine must ask the IPassword callback; its answer
            // "user" opens the file.
            pDoc.Load(new MemoryStream(Encrypted()), null, pCallbacks, pCallbacks);
            Assert.Equal(1, pCallbacks.iAsked);
            // The last progress report is expected to be 100 once loading finishes.
            Assert.Equal(100ul, pCallbacks.iLast);
            Assert.Equal(1ul, pDoc.Pages.Count);
            Assert.True(pDoc.SecurityInfo.Encryption);
        }

        [Fact]
        public void LoadFailuresCarryTheirType()
        {
            byte[] data = Encrypted();
            // A wrong answer from the callback surfaces as PDF_BADPASS.
            Assert.Equal(PDFExceptionType.PDF_BADPASS, LoadFails(new MemoryStream(data), null, new Callbacks { sAnswer = "wrong" }));
            // Bytes that are not a PDF give PDF_BADFORMAT, a different type from a bad password or
            // a bad path.
            Assert.Equal(PDFExceptionType.PDF_BADFORMAT, LoadFails(new MemoryStream(Encoding.ASCII.GetBytes("not a pdf")), null, null));
            Assert.Equal(PDFExceptionType.PDF_BADPATH, Assert.Throws<PDFException>(() => NewDocument().Load(TempFile(".pdf"), null, null, null)).Type);
        }

        [Fact]
        public void OwnerPasswordShowsThePermissionsAndSaveKeepsThem()
        {
            IDocument pOwner = NewDocument();
            pOwner.Load(new MemoryStream(Encrypted()), "owner", null, null);
            byte[] data = Bytes(pOwner);
            // The save made under the owner password keeps encryption, so loading it with no
            // password still fails.
            Assert.Equal(PDFExceptionType.PDF_BADPASS, LoadFails(new MemoryStream(data), null, null));
            IDocument pUser = NewDocument();
            pUser.Load(new MemoryStream(data), "user", null, null);
            // The owner session and the user session must report the same flags.
            foreach (ISecurityInfo pSecurity in new[] { pOwner.SecurityInfo, pUser.SecurityInfo })
            {
                Assert.False(pSecurity.PermPrint_All || pSecurity.PermExtract_Accessibility);
                Assert.True(pSecurity.PermModify_Comments);
                // A 128-bit key is expected even though Encrypted() never sets the key length.
                Assert.Equal(PDF_ENCRYPTION_KEY.PDF_ENCRYPTION_KEY_128, pSecurity.EncKeyLength);
                Assert.Equal(PDF_ENCRYPTION_ALGORITHM.PDF_ENCRYPTION_ALGORITHM_AES, pSecurity.EncAlgorithm);
            }
            // A document opened with only the user password may not be saved.
            Assert.Equal(PDFExceptionType.PDF_DENIEDPERM, Assert.Throws<PDFException>(() => Bytes(pUser)).Type);
        }

        [Fact]
        public void DocumentInformationSurvivesSaveAndLoad()
        {
            IDocument pDoc = NewDocument();
            pDoc.Pages.Add(100, 100);
            IDocumentInfo pInfo = pDoc.DocumentInfo;
            // The non-ASCII character checks that text strings keep their encoding through save
            // and load.
            pInfo.Title = "Title é";
            pInfo.Author = "Author";
            pInfo.Subject = "Subject";
            pInfo.Keywords = "a, b";
            pInfo.Creator = "Creator";
            pInfo.PDFVersion = new PDF_Version { eVersion = PDF_VERSION_GEN.PDF_VERSION_GEN_16 };
            pDoc.JScript = "app.alert('hi');";
            pDoc.SetMetaData(new MemoryStream(Encoding.UTF8.GetBytes("<x:xmpmeta xmlns:x=\"adobe:ns:meta/\">wombat</x:xmpmeta>")));
            Bytes(pDoc);
            IDocument pCopy = Reload(pDoc);
            IDocumentInfo pRead = pCopy.DocumentInfo;
            Assert.Equal(new[] { "Title é", "Author", "Subject", "a, b", "Creator" }, new[] { pRead.Title, pRead.Author, pRead.Subject, pRead.Keywords, pRead.Creator });
            // Producer is never set, yet it is expected to be filled in after the round trip.
            Assert.NotEmpty(pRead.Producer);
            Assert.Equal(PDF_VERSION_GEN.PDF_VERSION_GEN_16, pRead.PDFVersion.eVersion);
            Assert.Equal("app.alert('hi');", pCopy.JScript);
            Assert.Contains("wombat", MetaData(pCopy));
        }

        [Fact]
        public void CompressedSaveDiffersAndBothLoad()
        {
            IDocument pDoc = NewDocument();
            // Joining 50 null strings gives 49 newlines, and Replace turns each into "same line
            // again\n", giving 49 identical lines that compress well.
            pDoc.PDFConverter.ImportText(new MemoryStream(Encoding.ASCII.GetBytes(string.Join("\n", new string[50]).Replace("\n", "same line again\n"))), 0, null);
            byte[] plain = Bytes(pDoc);
            pDoc.EnableCompressedSave = true;
            byte[] compressed = Bytes(pDoc);
            Assert.True(compressed.Length < plain.Length);
            IDocument pLoaded = NewDocument();
            pLoaded.Load(new MemoryStream(plain), null, null, null);
            // Compression also applies to a document that was loaded rather than built.
            pLoaded.EnableCompressedSave = true;
            Assert.True(Bytes(pLoaded).Length < plain.Length);
            // The compressed output must load again without throwing.
            NewDocument().Load(new MemoryStream(compressed), null, null, null);
        }

        [Fact]
        public void SavePDFAWritesItsMetadataAndClearEmpties()
        {
            IDocument pDoc = NewDocument();
            pDoc.Pages.Add(100, 100);
            string sPath = TempFile(".pdf");
            pDoc.SavePDFA(sPath, PDF_A_OPTIONS.PDF_A_OPTIONS_1B, null, null);
            Bytes(pDoc);
            IDocument pCopy = NewDocument();
            pCopy.Load(sPath, null, null, null);
            // The 1B option is expected to write conformance B into the XMP metadata.
            Assert.Contains("<pdfaid:conformance>B<", MetaData(pCopy));
            // Saving over the file the document was loaded from, with 1A, must yield conformance A
            // on reload.
            pCopy.SavePDFA(sPath, PDF_A_OPTIONS.PDF_A_OPTIONS_1A, null, null);
            pCopy.Load(sPath, null, null, null);
            Assert.Contains("<pdfaid:conformance>A<", MetaData(pCopy));
            pCopy.Clear();
            Assert.Equal(0ul, pCopy.Pages.Count);
            MemoryStream pXFA = new MemoryStream();
            pCopy.GetXFA(pXFA);
            // The sum is 0 only when both the XFA stream and the metadata are empty after Clear.
            Assert.Equal(0, pXFA.Length + MetaData(pCopy).Length);
        }
    }
}
