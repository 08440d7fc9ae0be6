using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using PDFProtector.Wizard;


namespace PDFProtector
{
    /// <summary>
    /// The last wizard step: lists the outcome of each file, as PageProcess left it in
    /// WizardData["Results"]. Finish closes the wizard.
    /// </summary>
    [ToolboxItem(false)]
    [DesignTimeVisible(false)]

    class PageReport : WizardPage
    {
        public PageReport()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Back stays disabled, since PageProcess's worker thread can start only once.
        /// </summary>
        public override void OnSetActive()
        {
            Wizard.EnableBack(false);

            lbResults.Items.Clear();
            List<string> pLog = WizardData.GetValue<List<string>>("Results", null);
            if (pLog != null)
                lbResults.Items.AddRange(pLog.ToArray());
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel4 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lbResults = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // panel4
            // 
            this.panel4.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel4.Location = new System.Drawing.Point(20, 270);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(590, 20);
            this.panel4.TabIndex = 3;
            // 
            // panel3
            // 
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(20, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(590, 20);
            this.panel3.TabIndex = 1;
            // 
            // panel2
            // 
            this.panel2.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel2.Location = new System.Drawing.Point(610, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(20, 290);
            this.panel2.TabIndex = 2;
            // 
            // panel1
            // 
            this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(20, 290);
            this.panel1.TabIndex = 0;
            // 
            // lbResults
            // 
            this.lbResults.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbResults.FormattingEnabled = true;
            this.lbResults.HorizontalScrollbar = true;
            this.lbResults.Location = new System.Drawing.Point(20, 20);
            this.lbResults.Name = "lbResults";
            this.lbResults.Size = new System.Drawing.Size(590, 250);
            this.lbResults.TabIndex = 4;
            // 
            // PageReport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lbResults);
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Description = "The selected PDFs have been processed";
            this.MiddlePage = true;
            this.Name = "PageReport";
            this.Size = new System.Drawing.Size(630, 290);
            this.Title = "Report";
            this.ResumeLayout(false);

        }

        #endregion

        private Panel panel4;
        private Panel panel3;
        private Panel panel2;
        private Panel panel1;
        private ListBox lbResults;
    }
}
