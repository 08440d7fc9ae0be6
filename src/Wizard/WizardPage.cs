using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace PDFProtector.Wizard
{
    /// <summary>
    /// One step of the wizard. WizardForm shows the Title and Description in its header for middle
    /// pages, and calls the On... methods as the user moves through the pages.
    /// </summary>
    [ToolboxItem(false)]
    class WizardPage : UserControl
    {
        public string Title { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Middle pages show the header; the others fill the wizard without it.
        /// </summary>
        public bool MiddlePage { get; set; }

        /// <summary>
        /// The host, set when the page is added to it.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public WizardForm Wizard { get; set; }

        /// <summary>
        /// The values shared by all the pages of the host.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public WizardData WizardData { get; set; }

        //
        //  Overridables
        //

        /// <summary>
        /// A page that returns false is skipped.
        /// </summary>
        public virtual bool OnQueryActive()
        {
            return true;
        }

        /// <summary>
        /// Called once the page is shown and the buttons are set.
        /// </summary>
        public virtual void OnSetActive()
        {
        }

        /// <summary>
        /// Returning false stays on the page; a page name left in szPage is the page to go to.
        /// </summary>
        public virtual bool OnWizardBack(ref string szPage)
        {
            return true;
        }

        /// <summary>
        /// Returning false stays on the page; a page name left in szPage is the page to go to.
        /// </summary>
        public virtual bool OnWizardNext(ref string szPage)
        {
            return true;
        }
    }
}
