/*
 * Drives the wizard exactly as Program builds it, on an STA thread, filling the pages' controls by
 * name and clicking Next. After each click it pumps messages until the expected page is visible,
 * then checks the shared WizardData, the report list box and the PDFs written. The first Next
 * reaches PageProtection; the second passes through PageProcess to PageReport.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using PdfSharpCore.Pdf;
using PdfSharpCore.Pdf.IO;
using Xunit;

using PDFProtector.Wizard;

namespace PDFProtector.Tests
{
    /// <summary>
    /// Runs the wizard as Program builds it, through the pages' own controls.
    /// </summary>
    public class WizardTests
    {
        /// <summary>
        /// Searches nested controls too and takes the first match; a missing name throws on the
        /// empty array.
        /// </summary>
        static T Find<T>(Form pForm, string szName) where T : Control
        {
            return (T)pForm.Controls.Find(szName, true)[0];
        }

        /// <summary>
        /// Clicks Next and pumps messages until pDone says the wizard got there.
        /// </summary>
        static void Next(WizardForm pWizard, Func<bool> pDone)
        {
            Find<Button>(pWizard, "btnNext").PerformClick();
            // The move can complete only as later messages are handled, so messages are pumped
            // with DoEvents; after 60 seconds the Assert fails instead of the test hanging.
            DateTime dtEnd = DateTime.Now.AddSeconds(60);
            while (!pDone() && DateTime.Now < dtEnd)
                Application.DoEvents();
            Assert.True(pDone());
        }

        /// <summary>
        /// pFiles fills PageFile, pChoose PageProtection; the run is followed to the report page.
        /// Returns the shared WizardData and the report's lines.
        /// </summary>
        static (WizardData, string[]) Run(Action<WizardForm> pFiles, Action<WizardForm> pChoose)
        {
            WizardData pData = null;
            string[] rgReport = null;
            TestFiles.RunSta(() =>
            {
                WizardForm pWizard = Program.CreateWizard();
                // Show rather than ShowDialog keeps control in the test; showing the form loads
                // it, and loading activates the first page.
                pWizard.Show();
                // Captured inside the STA thread and read only after RunSta has joined it.
                pData = pWizard.WizardData;

                pFiles(pWizard);
                Next(pWizard, () => Find<WizardPage>(pWizard, "PageProtection").Visible);
                pChoose(pWizard);
                Next(pWizard, () => Find<WizardPage>(pWizard, "PageReport").Visible);

                // Read before Close, while the controls still exist.
                rgReport = Find<ListBox>(pWizard, "lbResults").Items.Cast<string>().ToArray();
                pWizard.Close();
            });
            return (pData, rgReport);
        }

        /// <summary>
        /// One PDF, with a title, through PageFile's file mode.
        /// </summary>
        static string RunFile(Action<WizardForm> pChoose, out WizardData pData)
        {
            string szIn = TestFiles.NewFolder();
            string szOut = TestFiles.NewFolder();
            PdfDocument pDoc = new PdfDocument();
            pDoc.AddPage();
            pDoc.Info.Title = "Quarterly Report";
            pDoc.Save(Path.Combine(szIn, "doc.pdf"));

            (pData, _) = Run(pWizard =>
            {
                Find<TextBox>(pWizard, "txtSourceFile").Text = Path.Combine(szIn, "doc.pdf");
                Find<TextBox>(pWizard, "txtDestinationFolder").Text = szOut;
            }, pChoose);
            // The output is expected under the same file name in the destination folder.
            return Path.Combine(szOut, "doc.pdf");
        }

        [Fact]
        public void FolderRunMirrorsSubfoldersAndReportsBadFile()
        {
            string szIn = TestFiles.NewFolder();
            // Not created here: the run is expected to create it, along with the mirrored sub and
            // deeper folders.
            string szOut = Path.Combine(TestFiles.NewFolder(), "out");
            TestFiles.MakePdf(szIn, "a.pdf");
            TestFiles.MakePdf(Path.Combine(szIn, "sub"), "b.pdf");
            TestFiles.MakePdf(Path.Combine(szIn, "sub", "deeper"), "c.pdf");
            string szBad = Path.Combine(szIn, "bad.pdf");
            File.WriteAllText(szBad, "not a pdf");

            (WizardData pData, string[] rgReport) = Run(pWizard =>
            {
                Find<RadioButton>(pWizard, "rbFolder").Checked = true;
                Find<TextBox>(pWizard, "txtSourceFolder").Text = szIn;
                Find<CheckBox>(pWizard, "cbSubfolders").Checked = true;
                Find<CheckBox>(pWizard, "cbPreserveFolders").Checked = true;
                Find<TextBox>(pWizard, "txtDestinationFolder").Text = szOut;
            }, pWizard => { });

            // The results list holds each input path, and a failure line is followed by an
            // indented message line.
            List<string> rgResults = pData.GetValue<List<string>>("Results", null);
            foreach (string szFile in new[] { "a.pdf", Path.Combine("sub", "b.pdf"), Path.Combine("sub", "deeper", "c.pdf") })
            {
                Assert.Contains(Path.Combine(szIn, szFile), rgResults);
                PdfDocument pDoc = PdfReader.Open(Path.Combine(szOut, szFile), PdfDocumentOpenMode.Import);
                Assert.False(pDoc.SecuritySettings.PermitPrint);
            }
            int intFailed = rgResults.IndexOf("Failed: " + szBad);
            Assert.True(intFailed >= 0);
            Assert.Equal("   There was a problem reading the PDF", rgResults[intFailed + 1]);
            // A file that fails leaves no output behind.
            Assert.False(File.Exists(Path.Combine(szOut, "bad.pdf")));
            // The report page shows the same lines as the shared results.
            Assert.Equal(rgResults, rgReport);
        }

        [Fact]
        public void DrmAndDomainLockCarryTheirChoice()
        {
            string szDRM = RunFile(pWizard =>
            {
                Find<RadioButton>(pWizard, "rbDRM").Checked = true;
                Find<TextBox>(pWizard, "txtDocumentURL").Text = "http://localhost/rights";
            }, out _);
            PdfDocument pDoc = PdfReader.Open(szDRM, PdfDocumentOpenMode.Import);
            Assert.Equal("http://localhost/rights", pDoc.Info.Elements.GetString("/DocumentURL"));
            Assert.False(pDoc.SecuritySettings.PermitPrint || pDoc.SecuritySettings.PermitExtractContent);

            string szDomain = RunFile(pWizard =>
            {
                Find<RadioButton>(pWizard, "rbDomain").Checked = true;
                // The second box is left untouched, and the expected value "5,7" holds only the
                // two boxes set here.
                Find<NumericUpDown>(pWizard, "nudDomain1").Value = 5;
                Find<NumericUpDown>(pWizard, "nudDomain3").Value = 7;
            }, out _);
            pDoc = PdfReader.Open(szDomain, PdfDocumentOpenMode.Import);
            Assert.Equal("5,7", pDoc.Info.Elements.GetString("/Domains"));
            Assert.False(pDoc.SecuritySettings.PermitPrint || pDoc.SecuritySettings.PermitExtractContent);
        }

        [Fact]
        public void StandardWithPasswordHiResPrintAndExpiry()
        {
            string szFile = RunFile(pWizard =>
            {
                Find<TextBox>(pWizard, "txtPassword").Text = "secret";
                // Index 2 is the highest print level, which should allow full-quality printing.
                Find<ComboBox>(pWizard, "cbPrint").SelectedIndex = 2;
                Find<CheckBox>(pWizard, "cbHideName").Checked = true;
                Find<CheckBox>(pWizard, "cbExpiry").Checked = true;
                Find<DateTimePicker>(pWizard, "dtpExpiry").Value = new DateTime(2030, 1, 31);
                Find<TextBox>(pWizard, "txtExpiryMessage").Text = "Expired";
            }, out _);

            // Without a password, or with a wrong one, the output does not open; only the password
            // typed in the form opens it.
            Assert.Throws<PdfReaderException>(() => PdfReader.Open(szFile, PdfDocumentOpenMode.Import));
            Assert.Throws<PdfReaderException>(() => PdfReader.Open(szFile, "wrong", PdfDocumentOpenMode.Import));
            PdfDocument pDoc = PdfReader.Open(szFile, "secret", PdfDocumentOpenMode.Import);
            Assert.True(pDoc.SecuritySettings.PermitFullQualityPrint);
            Assert.False(pDoc.SecuritySettings.PermitExtractContent);
            Assert.True(pDoc.ViewerPreferences.DisplayDocTitle);
            // The expiry date is stored in the document info as year-month-day.
            Assert.Equal("2030-01-31", pDoc.Info.Elements.GetString("/ExpiryDate"));
            Assert.Equal("Expired", pDoc.Info.Elements.GetString("/ExpiryMessage"));
            // Closes from the first moment of 1 February (JavaScript months count from 0)
            string szScript = pDoc.Internals.Catalog.Elements.GetDictionary("/OpenAction").Elements.GetString("/JS");
            Assert.Contains("new Date(2030, 1, 1)", szScript);
            // The title stays readable for other readers: no Unicode mark left unencrypted
            Assert.DoesNotContain("<FEFF", File.ReadAllText(szFile));
        }

        [Fact]
        public void UntickedExpiryLeavesNoExpiryDate()
        {
            WizardData pData;
            string szFile = RunFile(pWizard =>
            {
                string szPage = null;
                Find<CheckBox>(pWizard, "cbExpiry").Checked = true;
                // Calling OnWizardNext while the box is ticked stores an expiry date in
                // WizardData; unticking afterwards checks that the real Next removes it again.
                Find<WizardPage>(pWizard, "PageProtection").OnWizardNext(ref szPage);
                Find<CheckBox>(pWizard, "cbExpiry").Checked = false;
            }, out pData);

            // Both the shared data and the written PDF must be free of any expiry date.
            Assert.False(pData.ContainsKey("ExpiryDate"));
            Assert.Null(PdfReader.Open(szFile, PdfDocumentOpenMode.Import).Info.Elements["/ExpiryDate"]);
        }
    }
}
