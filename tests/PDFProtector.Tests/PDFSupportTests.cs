/*
 * Calls the PDF engine's static methods on small PDFs in scratch folders, checking the permissions
 * stored in the output and the return codes. The output is reopened to read back its security
 * settings.
 */
using System;
using System.IO;

using PdfSharpCore.Pdf;
using PdfSharpCore.Pdf.IO;
using PdfSharpCore.Pdf.Security;
using Xunit;

namespace PDFProtector.Tests
{
    /// <summary>
    /// The rules of the PDF engine: permissions and return codes.
    /// </summary>
    public class PDFSupportTests
    {
        /// <summary>
        /// Fixes every argument except the source, the output folder, the password and the four
        /// permission flags; the rest are passed as false, 0 or an empty string.
        /// </summary>
        static int Protect(string szFile, string szOutFolder, string szPassword, bool blPrint, bool blHiRes, bool blCapture, bool blAccessible)
        {
            return PDFSupport.Protect(szFile, szOutFolder, false, false, 0, 0, 0, false, "",
                szPassword, blPrint, blHiRes, blCapture, blAccessible, false);
        }

        // Print and Capture levels 0, 1 and 2, as PageProcess turns them into flags
        [Theory]
        [InlineData(false, false)]
        [InlineData(true, false)]
        [InlineData(true, true)]
        public void PermissionsFollowTheLevels(bool blEnabled, bool blLevel2)
        {
            string szFile = TestFiles.MakePdf(TestFiles.NewFolder(), "doc.pdf");
            string szOut = TestFiles.NewFolder();

            // An empty password, so the output can be reopened below without one. For (true,
            // false), print and extract are allowed while full-quality print and accessibility
            // extraction are not.
            Assert.Equal(0, Protect(szFile, szOut, "", blEnabled, blLevel2, blEnabled, blLevel2));

            PdfSecuritySettings pSecurity = PdfReader.Open(Path.Combine(szOut, "doc.pdf"), PdfDocumentOpenMode.Import).SecuritySettings;
            Assert.Equal(blEnabled, pSecurity.PermitPrint);
            Assert.Equal(blLevel2, pSecurity.PermitFullQualityPrint);
            Assert.Equal(blEnabled, pSecurity.PermitExtractContent);
            Assert.Equal(blLevel2, pSecurity.PermitAccessibilityExtractContent);
            // The editing permissions stay off at every level.
            Assert.False(pSecurity.PermitModifyDocument || pSecurity.PermitAnnotations || pSecurity.PermitFormsFill || pSecurity.PermitAssembleDocument);
        }

        [Fact]
        public void UnreadableSourceGivesOneAndUnwritableTargetGivesTwo()
        {
            string szFolder = TestFiles.NewFolder();
            string szBad = Path.Combine(szFolder, "bad.pdf");
            File.WriteAllText(szBad, "not a pdf");
            string szGood = TestFiles.MakePdf(szFolder, "good.pdf");
            string szMissing = Path.Combine(szFolder, "missing");

            // 1 means the source is not a readable PDF; 2 means the output cannot be written, here
            // because the missing folder is never created.
            Assert.Equal(1, Protect(szBad, szFolder, "", false, false, false, false));
            Assert.Equal(2, Protect(szGood, szMissing, "", false, false, false, false));
            Assert.Equal(1, PDFSupport.ProtectDRM(szBad, szFolder, false, "http://localhost/rights"));
            Assert.Equal(2, PDFSupport.ProtectDomain(szGood, szMissing, false, 1, -1, -1));
        }
    }
}
