using System;
using System.IO;
using System.Threading;

using PdfSharpCore.Pdf;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace PDFProtector.Tests
{
    /// <summary>
    /// Test helpers: scratch folders, small PDFs, and a thread for the forms.
    /// </summary>
    static class TestFiles
    {
        public static string NewFolder()
        {
            string szFolder = Path.Combine(Path.GetTempPath(), "pdfprotector-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(szFolder);
            return szFolder;
        }

        public static string MakePdf(string szFolder, string szName)
        {
            Directory.CreateDirectory(szFolder);
            string szFile = Path.Combine(szFolder, szName);
            PdfDocument pDoc = new PdfDocument();
            pDoc.AddPage();
            pDoc.Save(szFile);
            return szFile;
        }

        /// <summary>
        /// Runs pAction on an STA thread of its own, as the program's Main does.
        /// </summary>
        public static void RunSta(Action pAction)
        {
            Exception pError = null;
            Thread pThread = new Thread(() =>
            {
                try { pAction(); }
                catch (Exception pEx) { pError = pEx; }
            });
            pThread.SetApartmentState(ApartmentState.STA);
            pThread.Start();
            pThread.Join();
            if (pError != null)
                throw new Exception("Failed on the STA thread", pError);
        }
    }
}
