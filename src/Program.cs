using System;
using System.Windows.Forms;

using PDFProtector.Wizard;


namespace PDFProtector
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(CreateWizard());
        }

        /// <summary>
        /// Builds the wizard: the PDF engine in WizardData, then the pages in order.
        /// </summary>
        internal static WizardForm CreateWizard()
        {
            WizardForm pWizard = new WizardForm();
            pWizard.WizardData["PDFLibrary"] = new PDFSupport();
            pWizard.AddPage(new PageFile());
            pWizard.AddPage(new PageProtection());
            pWizard.AddPage(new PageProcess());
            pWizard.AddPage(new PageReport());
            return pWizard;
        }
    }
}
