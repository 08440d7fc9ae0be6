/*
 * Hosts an ordered list of wizard pages in one panel, shows one at a time and moves between them
 * on Back and Next. Moving forward skips every page whose OnQueryActive returns false, and each
 * page left by Next is pushed on a history stack that Back pops. A page can refuse a move or name
 * the page to go to by its control Name. Pages must be added with AddPage before the form loads,
 * because OnLoad activates the first willing page. All pages share the one WizardData this form
 * owns.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PDFProtector.Wizard
{
    /// <summary>
    /// The wizard host: a header with the active page's Title and Description, the page area and
    /// the Back, Next and Cancel buttons. The pages share one WizardData.
    /// </summary>
    class WizardForm : Form
    {
        //
        //  The pages in order, the pages visited and the page shown
        //
        private List<WizardPage> m_rgPages = new List<WizardPage>();
        /// <summary>
        /// Pushed on every Next move and popped by Back when the page names no target; Back is
        /// enabled only while it holds a page.
        /// </summary>
        private Stack<WizardPage> m_rgHistory = new Stack<WizardPage>();
        /// <summary>
        /// Null until OnLoad finds a page to show.
        /// </summary>
        private WizardPage m_pActive;
        /// <summary>
        /// Created once for the form's lifetime; AddPage hands this same instance to each page, so
        /// a value a page writes is seen by the pages after it.
        /// </summary>
        private WizardData m_pData = new WizardData();

        public WizardForm()
        {
            InitializeComponent();
        }

        public WizardData WizardData
        {
            get { return m_pData; }
        }

        /// <summary>
        /// Appends a page, handing it this host and the shared WizardData.
        /// </summary>
        public void AddPage(WizardPage pPage)
        {
            pPage.Wizard = this;
            pPage.WizardData = m_pData;
            pPage.Dock = DockStyle.Fill;
            // Hidden until ActivatePage shows it; Dock Fill makes each page take the whole page
            // area.
            pPage.Visible = false;
            pnlPage.Controls.Add(pPage);
            m_rgPages.Add(pPage);
        }

        public void EnableBack(bool blEnable)
        {
            btnBack.Enabled = blEnable;
        }

        public void EnableNext(bool blEnable)
        {
            btnNext.Enabled = blEnable;
        }

        public void EnableCancel(bool blEnable)
        {
            btnCancel.Enabled = blEnable;
        }

        //
        //  Navigation
        //

        /// <summary>
        /// The first page after intIndex whose OnQueryActive is true, or null.
        /// </summary>
        private WizardPage NextPage(int intIndex)
        {
            // Searching starts after intIndex, so passing -1 searches from the first page, as
            // OnLoad does.
            for (int i = intIndex + 1; i < m_rgPages.Count; i++)
            {
                if (m_rgPages[i].OnQueryActive())
                    return m_rgPages[i];
            }
            return null;
        }

        /// <summary>
        /// Shows pPage and sets the header and the buttons before calling its OnSetActive, so the
        /// page can change them.
        /// </summary>
        private void ActivatePage(WizardPage pPage)
        {
            if (m_pActive != null)
                m_pActive.Visible = false;
            m_pActive = pPage;

            // A page that is not a middle page hides the header, and the page area, docked Fill,
            // grows into that space.
            pnlHeader.Visible = pPage.MiddlePage;
            lblTitle.Text = pPage.Title;
            lblDescription.Text = pPage.Description;
            pPage.Visible = true;

            // On the first page the history is empty, so Back starts disabled.
            EnableBack(m_rgHistory.Count > 0);
            EnableNext(true);
            EnableCancel(true);
            // With the pages File, Protection, Process and Report, activating Report finds no
            // willing page after it and labels the button Finish. Later pages' OnQueryActive is
            // asked again on every activation.
            btnNext.Text = (NextPage(m_rgPages.IndexOf(pPage)) == null) ? "Finish" : "Next >";

            // Called last so a page's own EnableBack, EnableNext or EnableCancel calls override
            // the defaults set above.
            pPage.OnSetActive();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            WizardPage pFirst = NextPage(-1);
            if (pFirst != null)
                ActivatePage(pFirst);
        }

        /// <summary>
        /// Next's click handler. On the last page it finishes and closes the wizard.
        /// </summary>
        public void OnNextClick(object sender, EventArgs e)
        {
            string szPage = null;
            // The page can veto the move or leave a page name in szPage.
            if (!m_pActive.OnWizardNext(ref szPage))
                return;

            WizardPage pNext = String.IsNullOrEmpty(szPage)
                ? NextPage(m_rgPages.IndexOf(m_pActive))
                : m_rgPages.Find(p => p.Name == szPage);
            // No page to go to is the Finish path: the wizard closes.
            if (pNext == null)
            {
                Close();
                return;
            }

            // Pushed before activating so ActivatePage sees a non-empty history and enables Back.
            m_rgHistory.Push(m_pActive);
            ActivatePage(pNext);
        }

        /// <summary>
        /// Back's click handler: returns to the page this one was reached from.
        /// </summary>
        public void OnBackClick(object sender, EventArgs e)
        {
            string szPage = null;
            if (!m_pActive.OnWizardBack(ref szPage))
                return;

            WizardPage pBack = null;
            // A page name wins over the history, and the history is then left as it is.
            if (!String.IsNullOrEmpty(szPage))
                pBack = m_rgPages.Find(p => p.Name == szPage);
            else if (m_rgHistory.Count > 0)
                pBack = m_rgHistory.Pop();

            if (pBack != null)
                ActivatePage(pBack);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlHeader = new System.Windows.Forms.Panel();
            this.lblDescription = new System.Windows.Forms.Label();
            this.lblTitle = new System.Windows.Forms.Label();
            this.pnlPage = new System.Windows.Forms.Panel();
            this.pnlButtons = new System.Windows.Forms.Panel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnNext = new System.Windows.Forms.Button();
            this.btnBack = new System.Windows.Forms.Button();
            this.pnlHeader.SuspendLayout();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlHeader
            // 
            this.pnlHeader.BackColor = System.Drawing.SystemColors.Window;
            this.pnlHeader.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlHeader.Controls.Add(this.lblDescription);
            this.pnlHeader.Controls.Add(this.lblTitle);
            this.pnlHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlHeader.Location = new System.Drawing.Point(0, 0);
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.Size = new System.Drawing.Size(630, 60);
            this.pnlHeader.TabIndex = 0;
            // 
            // lblDescription
            // 
            this.lblDescription.Location = new System.Drawing.Point(40, 30);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(570, 20);
            this.lblDescription.TabIndex = 1;
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblTitle.Location = new System.Drawing.Point(20, 10);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(0, 13);
            this.lblTitle.TabIndex = 0;
            // 
            // pnlPage
            // 
            this.pnlPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlPage.Location = new System.Drawing.Point(0, 60);
            this.pnlPage.Name = "pnlPage";
            this.pnlPage.Size = new System.Drawing.Size(630, 290);
            this.pnlPage.TabIndex = 1;
            // 
            // pnlButtons
            // 
            this.pnlButtons.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlButtons.Controls.Add(this.btnCancel);
            this.pnlButtons.Controls.Add(this.btnNext);
            this.pnlButtons.Controls.Add(this.btnBack);
            this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlButtons.Location = new System.Drawing.Point(0, 350);
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new System.Drawing.Size(630, 46);
            this.pnlButtons.TabIndex = 2;
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(535, 11);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnNext
            // 
            this.btnNext.Location = new System.Drawing.Point(445, 11);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(75, 23);
            this.btnNext.TabIndex = 1;
            this.btnNext.Text = "Next >";
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new System.EventHandler(this.OnNextClick);
            // 
            // btnBack
            // 
            this.btnBack.Location = new System.Drawing.Point(365, 11);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(75, 23);
            this.btnBack.TabIndex = 0;
            this.btnBack.Text = "< Back";
            this.btnBack.UseVisualStyleBackColor = true;
            this.btnBack.Click += new System.EventHandler(this.OnBackClick);
            // 
            // WizardForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(630, 396);
            this.Controls.Add(this.pnlPage);
            this.Controls.Add(this.pnlButtons);
            this.Controls.Add(this.pnlHeader);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "WizardForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "PDF Protector";
            this.pnlHeader.ResumeLayout(false);
            this.pnlHeader.PerformLayout();
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private Panel pnlHeader;
        private Label lblDescription;
        private Label lblTitle;
        private Panel pnlPage;
        private Panel pnlButtons;
        private Button btnCancel;
        private Button btnNext;
        private Button btnBack;
    }
}
