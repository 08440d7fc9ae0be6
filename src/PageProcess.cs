/*
 * Runs the protection job on a worker thread and shows its progress in a list box. OnSetActive
 * locks the wizard buttons, makes sure a "Results" log exists, and starts the worker with
 * WizardData. The ThreadStarted handler walks the chosen file or folder tree. Each file goes
 * through ProcessFile, which picks the protection mode and reports success or failure. Progress
 * and finish events are marshalled back to the UI thread, where messages are appended to the list
 * box and the shared Results list. On a normal finish the wizard advances by itself.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.IO;

using PDFProtector.Wizard;
using PDFProtector.Progress;


namespace PDFProtector
{
    [ToolboxItem(false)]
    [DesignTimeVisible(false)]

    class PageProcess : WizardPage
    {
        private System.ComponentModel.IContainer components;
        private Panel panel4;
        private Panel panel3;
        private Panel panel2;
        private Panel panel1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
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
            this.panel5 = new System.Windows.Forms.Panel();
            this.lbProgress = new System.Windows.Forms.ListBox();
            this.panel5.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel4
            // 
            this.panel4.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel4.Location = new System.Drawing.Point(20, 270);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(590, 20);
            this.panel4.TabIndex = 11;
            // 
            // panel3
            // 
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(20, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(590, 20);
            this.panel3.TabIndex = 9;
            // 
            // panel2
            // 
            this.panel2.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel2.Location = new System.Drawing.Point(610, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(20, 290);
            this.panel2.TabIndex = 10;
            // 
            // panel1
            // 
            this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(20, 290);
            this.panel1.TabIndex = 8;
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.lbProgress);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel5.Location = new System.Drawing.Point(20, 20);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(590, 250);
            this.panel5.TabIndex = 12;
            // 
            // lbProgress
            // 
            this.lbProgress.FormattingEnabled = true;
            this.lbProgress.Location = new System.Drawing.Point(110, 50);
            this.lbProgress.Name = "lbProgress";
            this.lbProgress.Size = new System.Drawing.Size(370, 160);
            this.lbProgress.TabIndex = 0;
            // 
            // PageProcess
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel5);
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Description = "Please wait while the selected PDFs are processed...";
            this.MiddlePage = true;
            this.Name = "PageProcess";
            this.Size = new System.Drawing.Size(630, 290);
            this.Title = "Working";
            this.panel5.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        private Panel panel5;
        private ListBox lbProgress;

        #endregion



        //
        //  The worker thread
        //
        PDFProtector.Progress.STAThread m_theWorker;

        /// <summary>
        /// A single worker is created per page instance and its three events are hooked here. The
        /// processing, log and button handling all live in those handlers.
        /// </summary>
        public PageProcess()
        {
            InitializeComponent();

            //
            //  Create the worker thread
            //
            m_theWorker = STAThread.Create();

            //
            //  Hook into the event handlers
            //
            m_theWorker.ThreadStarted += new PDFProtector.Progress.STAThread.ThreadEventHandler(m_theWorker_ThreadStarted);
            m_theWorker.ProgressChanged += new PDFProtector.Progress.STAThread.ProgressEventHandler(m_theWorker_ProgressChanged);
            m_theWorker.ThreadFinished += new System.ComponentModel.CancelEventHandler(m_theWorker_ThreadFinished);
        }


        public override bool OnQueryActive()
        {
            return true;
        }

        /// <summary>
        /// All three buttons are disabled before the worker starts so the user cannot leave the
        /// page mid-run. m_theWorker_ThreadFinished is the only place that re-enables them.
        /// </summary>
        public override void OnSetActive()
        {
            //
            //  Disable buttons
            //
            Wizard.EnableBack(false);
            Wizard.EnableNext(false);
            Wizard.EnableCancel(false);

            // The log is created only when absent, so an existing Results list is kept and new
            // messages are appended to it.
            if (WizardData.GetValue<List<string>>("Results", null) == null)
            {
                WizardData["Results"] = new List<string>();
            }

            //
            //  Run the worker thread
            //
            m_theWorker.Thread.Start(WizardData);
        }

        public override bool OnWizardBack(ref string szPage)
        {
            return true;
        }

        public override bool OnWizardNext(ref string szPage)
        {
            return true;
        }

        #region Worker Thread Events

        /// <summary>
        /// Files are listed per level with TopDirectoryOnly and recursion is done by hand, so each
        /// subfolder can be given its own output folder. A folder with no PDFs never calls
        /// ProcessFile, and so never gets an output folder created.
        /// </summary>
        private void ProcessFolder(string szFolder, string szOutFolder, bool bSubFolders, bool bPreserveFolders)
        {
            //
            //  Iterate over all the pdfs in the folder
            //
            string[] rgFiles = Directory.GetFiles(szFolder, "*.pdf", SearchOption.TopDirectoryOnly);
            foreach (string szFile in rgFiles)
                ProcessFile(szFile, szOutFolder);


            //
            //  If required, process all the sub folders
            //
            if (bSubFolders)
            {
                string[] rgSubFolders = Directory.GetDirectories(szFolder, "*", SearchOption.TopDirectoryOnly);
                
                foreach (string szSubFolder in rgSubFolders)
                {
                    //
                    //  Calculate the output folder
                    //
                    if (bPreserveFolders)
                    {
                        // Only the last path segment is appended, so nesting builds up through the
                        // recursion. For example, with In\A\B and output Out, A maps to Out\A and
                        // then B maps to Out\A\B. Without preserving, every level writes straight
                        // into szOutFolder.
                        string[] rgParts = szSubFolder.Split(Path.DirectorySeparatorChar);

                        string szLastPart = rgParts[rgParts.GetLength(0) - 1];

                        string szOut = Path.Combine(szOutFolder, szLastPart);

                        ProcessFolder(szSubFolder, szOut, bSubFolders, bPreserveFolders);
                    }
                    else
                        ProcessFolder(szSubFolder, szOutFolder, bSubFolders, bPreserveFolders);
                }
            }
        }

        /// <summary>
        /// The try/catch keeps one bad file from stopping the batch: the failure and its message
        /// are reported and the caller's loop continues. "Protection" selects the routine: 0 or a
        /// missing key gives standard, 1 gives DRM, and any other value gives domain protection.
        /// </summary>
        private void ProcessFile(string szFile, string szOutFolder)
        {
            //
            //  Wrap the process so if an exception happens we can report it and continue
            //
            try
            {
                //
                //  Make sure the output folder exists
                //
                if (!Directory.Exists(szOutFolder))
                    Directory.CreateDirectory(szOutFolder);


                //
                //  Test if it is the standard tyle or DRM
                //
                if (WizardData.GetValue<int>("Protection", 0) == 0)
                    ProtectStandard(szFile, szOutFolder);

                else if (WizardData.GetValue<int>("Protection", 0) == 1)
                    ProtectDRM(szFile, szOutFolder);

                else
                    ProtectDomain(szFile, szOutFolder);


                //
                //  Report success
                //
                m_theWorker.ReportProgress(szFile);
            }
            catch (Exception pEx)
            {
                //
                //  Report failure
                //
                m_theWorker.ReportProgress("Failed: {0}", szFile);
                m_theWorker.ReportProgress("   {0}", pEx.Message);
            }
        }

        /// <summary>
        /// Gathers options from WizardData, calls PDFSupport.Protect, and converts a non-zero
        /// result code into an exception for ProcessFile to report.
        /// </summary>
        private void ProtectStandard(string szFile, string szOutFolder)
        {
            //
            //  Extract the PDF reader
            //
            PDFSupport pdf = WizardData.GetValue<PDFSupport>("PDFLibrary", null);


            //
            //  Get the expiry date (if any)
            //
            bool blImplementExpiry = false;
            int intYear = 0;
            int intMonth = 0;
            int intDay = 0;
            bool blUseTimeServer = false;
            string strExpiryMessage = "";
            // Expiry applies only when the ExpiryDate key exists; its time of day is dropped and
            // only year, month and day are passed on.
            if (WizardData.ContainsKey("ExpiryDate"))
            {
                blImplementExpiry = true;
                DateTime dtExpiry = WizardData.GetValue<DateTime>("ExpiryDate", DateTime.Now);
                intYear = dtExpiry.Year;
                intMonth = dtExpiry.Month;
                intDay = dtExpiry.Day;
                blUseTimeServer = WizardData.GetValue<bool>("TimeServer", false);
                strExpiryMessage = WizardData.GetValue<string>("ExpiryMessage", "");
            }



            //
            //  Get the encryption details
            //
            string szPassword = WizardData.GetValue<string>("Password", "");
            // Print and Capture are three-level values: 0 is off, 1 is on, and 2 is on plus the
            // extra flag. For example, Print = 2 gives enabled and high-resolution, while Print =
            // 1 gives enabled only.
            int intPrint = WizardData.GetValue<int>("Print", 0);
            bool blPrintEnabled = intPrint > 0;
            bool blPrintHiRes = (intPrint == 2);

            int intCapture = WizardData.GetValue<int>("Capture", 0);
            bool blCaptureEnabled = (intCapture > 0);
            bool blCaptureAccessible = (intCapture == 2);

            bool blHidename = WizardData.GetValue<bool>("HideName", false);

            //
            //  Do the processing via the PDF reader
            //
            int intResult = PDFSupport.Protect(szFile, szOutFolder, false,
                blImplementExpiry, intYear, intMonth, intDay, blUseTimeServer, strExpiryMessage,
                szPassword, blPrintEnabled, blPrintHiRes, blCaptureEnabled, blCaptureAccessible, blHidename);

            // Codes 1 to 3 name a read, write or creation failure, and any other non-zero code is
            // reported as unexpected.
            switch (intResult)
            {
                case 0: { break; } // yipee!
                case 1: { throw new Exception("There was a problem reading the PDF"); }
                case 2: { throw new Exception("There was a problem writing the protected PDF"); }
                case 3: { throw new Exception("There was a problem creating the protected PDF"); }
                default: { throw new Exception("An unexpected error as occured"); }
            }
        }

        /// <summary>
        /// Same flow as ProtectStandard, but the only option passed is DocumentURL, which defaults
        /// to an empty string.
        /// </summary>
        private void ProtectDRM(string szFile, string szOutFolder)
        {
            //
            //  Extract the PDF reader
            //
            PDFSupport pdf = WizardData.GetValue<PDFSupport>("PDFLibrary", null);


            //
            //  Get the DRM details
            //
            string szDocumentURL = WizardData.GetValue<string>("DocumentURL", "");

            //
            //  Do the processing via the PDF reader
            //
            int intResult = PDFSupport.ProtectDRM(szFile, szOutFolder, false, szDocumentURL);

            switch (intResult)
            {
                case 0: { break; } // yipee!
                case 1: { throw new Exception("There was a problem reading the PDF"); }
                case 2: { throw new Exception("There was a problem writing the protected PDF"); }
                case 3: { throw new Exception("There was a problem creating the protected PDF"); }
                default: { throw new Exception("An unexpected error as occured"); }
            }
        }

        /// <summary>
        /// The domain values default to -1 when their keys are missing, and are passed as they are.
        /// </summary>
        private void ProtectDomain(string szFile, string szOutFolder)
        {
            //
            //  Extract the PDF reader
            //
            PDFSupport pdf = WizardData.GetValue<PDFSupport>("PDFLibrary", null);


            //
            //  Get the domain details
            //
            int intDomain1 = WizardData.GetValue<int>("Domain1", -1);
            int intDomain2 = WizardData.GetValue<int>("Domain2", -1);
            int intDomain3 = WizardData.GetValue<int>("Domain3", -1);

            //
            //  Do the processing via the PDF reader
            //
            int intResult = PDFSupport.ProtectDomain(szFile, szOutFolder, false, intDomain1, intDomain2, intDomain3);

            switch (intResult)
            {
                case 0: { break; } // yipee!
                case 1: { throw new Exception("There was a problem reading the PDF"); }
                case 2: { throw new Exception("There was a problem writing the protected PDF"); }
                case 3: { throw new Exception("There was a problem creating the protected PDF"); }
                default: { throw new Exception("An unexpected error as occured"); }
            }
        }

        /// <summary>
        /// Unlike the other two handlers, this one has no InvokeRequired check, so the file work
        /// runs on whichever thread raises the event. In file mode the single file is processed
        /// directly instead of going through ProcessFolder.
        /// </summary>
        void m_theWorker_ThreadStarted(object sender, STAThread.ThreadEventArgs e)
        {
            //
            //  Extract the key values from the wizard state
            //
            string szDestinationFolder = WizardData.GetValue<string>("DestinationFolder", "");
            bool bSourceIsFile = WizardData.GetValue<bool>("SourceIsFile", false);
            if (bSourceIsFile)
            {
                //
                //  Just process the file (a bit excessive to call ProcessFolder for one file!)
                //
                string szFile = WizardData.GetValue<string>("SourceFile", "");
                ProcessFile(szFile, szDestinationFolder);
            }
            else
            {
                //
                //  Process the folder
                //
                string szFolder = WizardData.GetValue<string>("SourceFolder", "");
                bool bSubFolders = WizardData.GetValue<bool>("SubFolders", false);
                bool bPreserveFolders = WizardData.GetValue<bool>("PreserveFolders", false);
                ProcessFolder(szFolder, szDestinationFolder, bSubFolders, bPreserveFolders);
            }
        }

        void m_theWorker_ProgressChanged(object sender, STAThread.ProgressEventArgs e)
        {
            // When raised off the UI thread, the handler re-posts itself with BeginInvoke and
            // returns, so the worker does not wait for the UI. The list box and Results are then
            // touched only on the UI thread.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new STAThread.ProgressEventHandler(m_theWorker_ProgressChanged), new object[] { sender, e });
                return;
            }

            //
            //  We are only interested with string messages (ie human readable progress reports)
            //  so check for that.
            //
            if (!String.IsNullOrEmpty(e.Message))
            {
                //  
                //  Add the message to the end of the list
                //
                lbProgress.Items.Add(e.Message);
                lbProgress.Refresh();


                //
                //  Record the results
                //
                List<string> pLog = WizardData.GetValue<List<string>>("Results", null);
                if (pLog != null)
                    pLog.Add(e.Message);
            }
        }

        void m_theWorker_ThreadFinished(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new System.ComponentModel.CancelEventHandler(m_theWorker_ThreadFinished), new object[] { sender, e });
                return;
            }

            
            // On cancel the user can only go back or cancel. On success only Next is enabled, and
            // it is clicked programmatically so the wizard moves to the report without user
            // action.
            if (e.Cancel)
            {
                //
                //  Back to the main window for another go
                //
                Wizard.EnableBack(true);
                Wizard.EnableNext(false);
                Wizard.EnableCancel(true);
            }
            else
            {
                //
                //  Let us proceed to the report
                //
                Wizard.EnableBack(false);
                Wizard.EnableNext(true);
                Wizard.EnableCancel(false);

                Wizard.OnNextClick(null, null);
            }
        }


        #endregion
    }
}
