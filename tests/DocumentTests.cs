using System;
using System.IO;
using System.Text;
using SX_PDF_LIB_NET;
using Xunit;

namespace SX_PDF_LIB_NET.Tests
{
    public class DocumentTests : Library
    {
        private class Password : IPassword
        {
            public int iAsked;
            public string sAnswer;
            public string PasswordRequest() { iAsked++; return sAnswer; }
        }

        private class Progress : IProgress
        {
            public ulong iLast;
            public void Status(ulong iComplete) { iLast = iComplete; }
        }

        private static IDocument Encrypted(out byte[] data)
        {
            IDocument pDoc = NewDocument();
            pDoc.Pages.Add(200, 200);
            ISecurityInfo pSecurity = pDoc.SecurityInfo;
            pSecurity.Encryption = true;
            pSecurity.UserPassword = "user";
            pSecurity.OwnerPassword = "owner";
            pSecurity.PermPrint_All = false;
            data = Bytes(pDoc);
            return pDoc;
        }

        [Fact]
        public void LoadsFromFileAndStream()
        {
            IDocument pDoc = NewDocument();
            pDoc.Pages.Add(100, 100);
            string sPath = TempFile(".pdf");
            pDoc.Save(sPath, null, null);
            IDocument pFromFile = NewDocument();
            pFromFile.Load(sPath, null, null, null);
            IDocument pFromStream = NewDocument();
            pFromStream.Load(new MemoryStream(File.ReadAllBytes(sPath)), null, null, null);
            Assert.Equal(1ul, pFromFile.Pages.Count);
            Assert.Equal(1ul, pFromStream.Pages.Count);
        }

        [Fact]
        public void EncryptedDocumentAsksThePasswordAndReportsProgress()
        {
            byte[] data;
            Encrypted(out data);
            Password pPass = new Password { sAnswer = "user" };
            Progress pProg = new Progress();
            IDocument pDoc = NewDocument();
            pDoc.Load(new MemoryStream(data), null, pPass, pProg);
            Assert.Equal(1, pPass.iAsked);
            Assert.Equal(100ul, pProg.iLast);
            Assert.Equal(1ul, pDoc.Pages.Count);
        }

        [Fact]
        public void LoadFailuresCarryTheirType()
        {
            byte[] data;
            Encrypted(out data);
            Assert.Equal(PDFExceptionType.PDF_BADPASS, Assert.Throws<PDFException>(() => NewDocument().Load(new MemoryStream(data), "wrong", null, null)).Type);
            Assert.Equal(PDFExceptionType.PDF_BADPASS, Assert.Throws<PDFException>(() => NewDocument().Load(new MemoryStream(data), null, new Password { sAnswer = "wrong" }, null)).Type);
            Assert.Equal(PDFExceptionType.PDF_BADPATH, Assert.Throws<PDFException>(() => NewDocument().Load(TempFile(".pdf"), null, null, null)).Type);
            Assert.Equal(PDFExceptionType.PDF_BADFORMAT, Assert.Throws<PDFException>(() => NewDocument().Load(new MemoryStream(Encoding.ASCII.GetBytes("not a pdf")), null, null, null)).Type);
        }

        [Fact]
        public void EncryptionOpensWithEitherPasswordAndKeepsPermissions()
        {
            byte[] data;
            Encrypted(out data);
            IDocument pUser = NewDocument();
            pUser.Load(new MemoryStream(data), "user", null, null);
            Assert.True(pUser.SecurityInfo.Encryption);
            IDocument pOwner = NewDocument();
            pOwner.Load(new MemoryStream(data), "owner", null, null);
            Assert.False(pOwner.SecurityInfo.PermPrint_All);
            Assert.True(pOwner.SecurityInfo.PermModify_Comments);
            Assert.Equal(PDF_ENCRYPTION_KEY.PDF_ENCRYPTION_KEY_128, pOwner.SecurityInfo.EncKeyLength);
        }

        [Fact]
        public void DocumentInformationSurvivesSaveAndLoad()
        {
            IDocument pDoc = NewDocument();
            pDoc.Pages.Add(100, 100);
            IDocumentInfo pInfo = pDoc.DocumentInfo;
            pInfo.Title = "Title é";
            pInfo.Author = "Author";
            pInfo.Subject = "Subject";
            pInfo.Keywords = "a, b";
            pInfo.Creator = "Creator";
            pInfo.PDFVersion = new PDF_Version { eVersion = PDF_VERSION_GEN.PDF_VERSION_GEN_16 };
            pDoc.JScript = "app.alert('hi');";
            IDocument pCopy = Reload(pDoc);
            IDocumentInfo pRead = pCopy.DocumentInfo;
            Assert.Equal(new[] { "Title é", "Author", "Subject", "a, b", "Creator" }, new[] { pRead.Title, pRead.Author, pRead.Subject, pRead.Keywords, pRead.Creator });
            Assert.False(string.IsNullOrEmpty(pRead.Producer));
            Assert.Equal(PDF_VERSION_GEN.PDF_VERSION_GEN_16, pRead.PDFVersion.eVersion);
            Assert.Equal("app.alert('hi');", pCopy.JScript);
            pCopy.SetMetaData(new MemoryStream(Encoding.UTF8.GetBytes("<x:xmpmeta/>")));
            MemoryStream pMeta = new MemoryStream();
            pCopy.GetMetaData(pMeta);
            Assert.Equal("<x:xmpmeta/>", Encoding.UTF8.GetString(pMeta.ToArray()));
        }

        [Fact]
        public void CompressedSaveDiffersAndBothLoad()
        {
            IDocument pDoc = NewDocument();
            pDoc.Pages.Add(100, 100);
            pDoc.JScript = new string('x', 2000);
            pDoc.EnableCompressedSave = false;
            byte[] plain = Bytes(pDoc);
            pDoc.EnableCompressedSave = true;
            byte[] compressed = Bytes(pDoc);
            Assert.NotEqual(plain.Length, compressed.Length);
            NewDocument().Load(new MemoryStream(plain), null, null, null);
            NewDocument().Load(new MemoryStream(compressed), null, null, null);
        }

        [Fact]
        public void SavePDFAWritesMetadataAndClearEmpties()
        {
            IDocument pDoc = NewDocument();
            pDoc.Pages.Add(100, 100);
            MemoryStream pStream = new MemoryStream();
            pDoc.SavePDFA(pStream, PDF_A_OPTIONS.PDF_A_OPTIONS_DEFAULT, null, null);
            IDocument pCopy = NewDocument();
            pCopy.Load(new MemoryStream(pStream.ToArray()), null, null, null);
            MemoryStream pMeta = new MemoryStream();
            pCopy.GetMetaData(pMeta);
            Assert.Contains("pdfaid", Encoding.UTF8.GetString(pMeta.ToArray()));
            pCopy.Clear();
            Assert.Equal(0ul, pCopy.Pages.Count);
        }
    }
}
