using System;
using System.Collections.Generic;
using System.IO;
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
        static T Find<T>(Form pForm, string szName) where T : Control
        {
            return (T)pForm.Controls.Find(szName, true)[0];
        }

        /// <summary>
        /// Clicks Next and pumps messages until blDone says the wizard got there.
        /// </summary>
        static void Next(WizardForm pWizard, Func<bool> blDone)
        {
            Find<Button>(pWizard, "btnNext").PerformClick();
            DateTime dtEnd = DateTime.Now.AddSeconds(60);
            while (!blDone() && DateTime.Now < dtEnd)
                Application.DoEvents();
            Assert.True(blDone());
        }

        [Fact]
        public void FolderRunMirrorsSubfoldersAndReportsBadFile()
        {
            string szIn = TestFiles.NewFolder();
            string szOut = Path.Combine(TestFiles.NewFolder(), "out");
            TestFiles.MakePdf(szIn, "a.pdf");
            TestFiles.MakePdf(Path.Combine(szIn, "sub"), "b.pdf");
            TestFiles.MakePdf(Path.Combine(szIn, "sub", "deeper"), "c.pdf");
            string szBad = Path.Combine(szIn, "bad.pdf");
            File.WriteAllText(szBad, "not a pdf");

            List<string> rgResults = null;
            TestFiles.RunSta(() =>
            {
                WizardForm pWizard = Program.CreateWizard();
                pWizard.Show();
                WizardData pData = Find<WizardPage>(pWizard, "PageFile").WizardData;

                Find<RadioButton>(pWizard, "rbFolder").Checked = true;
                Find<TextBox>(pWizard, "txtSourceFolder").Text = szIn;
                Find<CheckBox>(pWizard, "cbSubfolders").Checked = true;
                Find<CheckBox>(pWizard, "cbPreserveFolders").Checked = true;
                Find<TextBox>(pWizard, "txtDestinationFolder").Text = szOut;
                Next(pWizard, () => !pWizard.Visible);

                rgResults = pData.GetValue<List<string>>("Results", null);
            });

            foreach (string szFile in new[] { "a.pdf", Path.Combine("sub", "b.pdf"), Path.Combine("sub", "deeper", "c.pdf") })
            {
                Assert.Contains(Path.Combine(szIn, szFile), rgResults);
                PdfDocument pDoc = PdfReader.Open(Path.Combine(szOut, szFile), PdfDocumentOpenMode.Import);
                Assert.False(pDoc.SecuritySettings.PermitPrint);
            }
            int intFailed = rgResults.IndexOf("Failed: " + szBad);
            Assert.True(intFailed >= 0);
            Assert.Equal("   There was a problem reading the PDF", rgResults[intFailed + 1]);
            Assert.False(File.Exists(Path.Combine(szOut, "bad.pdf")));
        }
    }
}
