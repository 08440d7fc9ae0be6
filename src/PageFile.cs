/*
 * Collects and validates the wizard's input and output locations: one PDF file, or a folder with
 * optional subfolder and folder-structure options, plus a destination folder. The constructor
 * pre-fills the text boxes from the saved application settings, and the checkbox handlers keep
 * only the controls relevant to the chosen mode enabled. OnWizardNext validates the choices before
 * the wizard moves on. It then writes them into the shared WizardData for later pages and persists
 * the paths back to settings.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using PDFProtector.Wizard;
using PDFProtector.Properties;


namespace PDFProtector
{
    [ToolboxItem(false)]
    [DesignTimeVisible(false)]

    class PageFile : WizardPage
    {
        public PageFile()
        {
            InitializeComponent();
            // Checking rbFile raises rbFile_CheckedChanged, which was wired in
            // InitializeComponent, so the page always opens in file mode with the folder controls
            // disabled.
            rbFile.Checked = true;
            // Preserve-folders stays disabled until folder mode is chosen and cbSubfolders is
            // checked; both handlers below keep that rule.
            cbPreserveFolders.Enabled = false;
            txtSourceFile.Text = Settings.Default.InFile;
            txtSourceFolder.Text = Settings.Default.InFolder;
            txtDestinationFolder.Text = Settings.Default.OutFolder;
        }
  
        public override bool OnQueryActive()
        {
        	return true;
        }

		public override void OnSetActive()
        {

        }

        public override bool OnWizardBack(ref string szPage)
        {
            return true;
        }
        
        /// <summary>
        /// Returning false keeps the wizard on this page after the error box. The destination is
        /// checked first, so with both fields empty only the destination message appears. Nothing
        /// is written to WizardData or settings until every check passes.
        /// </summary>
        public override bool OnWizardNext(ref string szPage)
        {
        	//
			//	Make sure the user has selected a destination folder
			//
			if (String.IsNullOrEmpty(txtDestinationFolder.Text))
    		{
    			MessageBox.Show("Please select the target folder!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
    			return false;
    		}

        	//
			//	Make sure the user has selected a source file/folder as
			//	appropriate.
			//
			if (rbFile.Checked)
    		{
    			if (String.IsNullOrEmpty(txtSourceFile.Text))
	    		{
	    			MessageBox.Show("Please select the source file!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
	    			return false;
	    		}
	    		
	    		// File mode clears the folder keys, so values left from an earlier pass in folder
	    		// mode cannot leak into processing.
	    		WizardData["SourceIsFile"] = true;
	    		WizardData["SourceFile"] = txtSourceFile.Text;
	    		WizardData["SourceFolder"] = "";
	    		WizardData["SubFolders"] = false;
    		}
        else
    		{
    			if (String.IsNullOrEmpty(txtSourceFolder.Text))
	    		{
	    			MessageBox.Show("Please select the source folder!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
	    			return false;
	    		}
	
	    		WizardData["SourceIsFile"] = false;
	    		WizardData["SourceFile"] = "";
	    		WizardData["SourceFolder"] = txtSourceFolder.Text;
	    		WizardData["SubFolders"] = cbSubfolders.Checked;
				// PreserveFolders is written only in folder mode; PageProcess reads it only on
				// that path.
				WizardData["PreserveFolders"] = cbPreserveFolders.Checked;
    		}

    		WizardData["DestinationFolder"] = txtDestinationFolder.Text;
			
			
			//	Save the settings
			Settings.Default.InFile = txtSourceFile.Text;
			// Both source paths are saved whichever mode is active, so switching modes next time
			// still finds the other path filled in.
			Settings.Default.InFolder = txtSourceFolder.Text;
			Settings.Default.OutFolder = txtDestinationFolder.Text;
			Settings.Default.Save();
    		
			return true;
        }

		//
		//	Event Handlers
		//

		private void rbFile_CheckedChanged(object sender, EventArgs e)
		{
			//
			//	Deal with mutual exclusion on the entry
			//
			if (rbFile.Checked)
			{
				//	Enable the file pickers
				txtSourceFolder.Enabled = false;
				btnSourceFolder.Enabled = false;
				cbSubfolders.Enabled = false;
				cbPreserveFolders.Enabled = false;
				txtSourceFile.Enabled = true;
				btnSourceFile.Enabled = true;
			}
			else
			{
        //	Enable the folder pickers
        txtSourceFile.Enabled = false;
        btnSourceFile.Enabled = false;
        txtSourceFolder.Enabled = true;
        btnSourceFolder.Enabled = true;
        cbSubfolders.Enabled = true;
				// Preserve-folders only matters when recursing, so it follows the subfolder box
				// rather than becoming enabled outright.
				cbPreserveFolders.Enabled = (cbSubfolders.Checked);
			}
			
		}

		private void btnSourceFile_Click(object sender, EventArgs e)
		{
			//
			//	Create the dialog and popup
			//
			OpenFileDialog pFileDlg = new OpenFileDialog();
			// Only existing files can be picked. FilterIndex is 1-based, so 1 selects the PDF
			// filter first. Cancelling leaves the text box unchanged.
			pFileDlg.CheckFileExists = true;
			pFileDlg.CheckPathExists = true;
			pFileDlg.AddExtension = false;
			pFileDlg.DefaultExt = "pdf";
			pFileDlg.Filter = "PDF Files (*.pdf)|*.pdf|All files (*.*)|*.*";
			pFileDlg.FilterIndex = 1;
			pFileDlg.Multiselect = false;
			
			if (pFileDlg.ShowDialog() != DialogResult.OK)
				return;
				
			txtSourceFile.Text = pFileDlg.FileName;
		}

		private void btnSourceFolder_Click(object sender, EventArgs e)
		{
			//
			//	Create the dialog and popup
			//
			FolderBrowserDialog pFolderDlg = new FolderBrowserDialog();
			pFolderDlg.Description = "Select the folder containing the PDFs to be protected";
			pFolderDlg.ShowNewFolderButton = false;
			if (pFolderDlg.ShowDialog() != DialogResult.OK)
				return;
				
			txtSourceFolder.Text = pFolderDlg.SelectedPath;
			
		}

		private void btnDestinationFolder_Click(object sender, EventArgs e)
		{
			//
			//	Create the dialog and popup
			//
			FolderBrowserDialog pFolderDlg = new FolderBrowserDialog();
			pFolderDlg.Description = "Select which folder to store the protected PDFs";
			// The destination dialog allows new folders; ProcessFile also creates the output
			// folder when it is missing.
			pFolderDlg.ShowNewFolderButton = true;
			if (pFolderDlg.ShowDialog() != DialogResult.OK)
				return;
				
			txtDestinationFolder.Text = pFolderDlg.SelectedPath;
			
		}

		private void cbSubfolders_CheckedChanged(object sender, EventArgs e)
		{
			cbPreserveFolders.Enabled = cbSubfolders.Checked;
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
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.cbSubfolders = new System.Windows.Forms.CheckBox();
			this.btnSourceFolder = new System.Windows.Forms.Button();
			this.btnSourceFile = new System.Windows.Forms.Button();
			this.txtSourceFolder = new System.Windows.Forms.TextBox();
			this.txtSourceFile = new System.Windows.Forms.TextBox();
			this.rbFolder = new System.Windows.Forms.RadioButton();
			this.rbFile = new System.Windows.Forms.RadioButton();
			this.panel5 = new System.Windows.Forms.Panel();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.btnDestinationFolder = new System.Windows.Forms.Button();
			this.txtDestinationFolder = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.panel7 = new System.Windows.Forms.Panel();
			this.panel6 = new System.Windows.Forms.Panel();
			this.cbPreserveFolders = new System.Windows.Forms.CheckBox();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel4
			// 
			this.panel4.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel4.Location = new System.Drawing.Point(20, 270);
			this.panel4.Name = "panel4";
			this.panel4.Size = new System.Drawing.Size(590, 20);
			this.panel4.TabIndex = 7;
			// 
			// panel3
			// 
			this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel3.Location = new System.Drawing.Point(20, 0);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(590, 20);
			this.panel3.TabIndex = 5;
			// 
			// panel2
			// 
			this.panel2.Dock = System.Windows.Forms.DockStyle.Right;
			this.panel2.Location = new System.Drawing.Point(610, 0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(20, 290);
			this.panel2.TabIndex = 6;
			// 
			// panel1
			// 
			this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(20, 290);
			this.panel1.TabIndex = 4;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.panel7);
			this.groupBox1.Controls.Add(this.cbSubfolders);
			this.groupBox1.Controls.Add(this.btnSourceFolder);
			this.groupBox1.Controls.Add(this.btnSourceFile);
			this.groupBox1.Controls.Add(this.txtSourceFolder);
			this.groupBox1.Controls.Add(this.txtSourceFile);
			this.groupBox1.Controls.Add(this.rbFolder);
			this.groupBox1.Controls.Add(this.rbFile);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox1.Location = new System.Drawing.Point(20, 20);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(590, 134);
			this.groupBox1.TabIndex = 8;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Source PDFs";
			// 
			// cbSubfolders
			// 
			this.cbSubfolders.AutoSize = true;
			this.cbSubfolders.Location = new System.Drawing.Point(207, 103);
			this.cbSubfolders.Name = "cbSubfolders";
			this.cbSubfolders.Size = new System.Drawing.Size(118, 17);
			this.cbSubfolders.TabIndex = 6;
			this.cbSubfolders.Text = "Include subfolders?";
			this.cbSubfolders.UseVisualStyleBackColor = true;
			this.cbSubfolders.CheckedChanged += new System.EventHandler(this.cbSubfolders_CheckedChanged);
			// 
			// btnSourceFolder
			// 
			this.btnSourceFolder.BackColor = System.Drawing.SystemColors.Control;
			this.btnSourceFolder.Location = new System.Drawing.Point(517, 70);
			this.btnSourceFolder.Name = "btnSourceFolder";
			this.btnSourceFolder.Size = new System.Drawing.Size(50, 23);
			this.btnSourceFolder.TabIndex = 5;
			this.btnSourceFolder.Text = "...";
			this.btnSourceFolder.UseVisualStyleBackColor = false;
			this.btnSourceFolder.Click += new System.EventHandler(this.btnSourceFolder_Click);
			// 
			// btnSourceFile
			// 
			this.btnSourceFile.BackColor = System.Drawing.SystemColors.Control;
			this.btnSourceFile.Location = new System.Drawing.Point(517, 30);
			this.btnSourceFile.Name = "btnSourceFile";
			this.btnSourceFile.Size = new System.Drawing.Size(50, 23);
			this.btnSourceFile.TabIndex = 4;
			this.btnSourceFile.Text = "...";
			this.btnSourceFile.UseVisualStyleBackColor = false;
			this.btnSourceFile.Click += new System.EventHandler(this.btnSourceFile_Click);
			// 
			// txtSourceFolder
			// 
			this.txtSourceFolder.Location = new System.Drawing.Point(207, 72);
			this.txtSourceFolder.Name = "txtSourceFolder";
			this.txtSourceFolder.Size = new System.Drawing.Size(300, 20);
			this.txtSourceFolder.TabIndex = 3;
			// 
			// txtSourceFile
			// 
			this.txtSourceFile.Location = new System.Drawing.Point(207, 32);
			this.txtSourceFile.Name = "txtSourceFile";
			this.txtSourceFile.Size = new System.Drawing.Size(300, 20);
			this.txtSourceFile.TabIndex = 2;
			// 
			// rbFolder
			// 
			this.rbFolder.AutoSize = true;
			this.rbFolder.Location = new System.Drawing.Point(127, 73);
			this.rbFolder.Name = "rbFolder";
			this.rbFolder.Size = new System.Drawing.Size(57, 17);
			this.rbFolder.TabIndex = 1;
			this.rbFolder.TabStop = true;
			this.rbFolder.Text = "Folder:";
			this.rbFolder.UseVisualStyleBackColor = true;
			// 
			// rbFile
			// 
			this.rbFile.AutoSize = true;
			this.rbFile.Location = new System.Drawing.Point(127, 33);
			this.rbFile.Name = "rbFile";
			this.rbFile.Size = new System.Drawing.Size(44, 17);
			this.rbFile.TabIndex = 0;
			this.rbFile.TabStop = true;
			this.rbFile.Text = "File:";
			this.rbFile.UseVisualStyleBackColor = true;
			this.rbFile.CheckedChanged += new System.EventHandler(this.rbFile_CheckedChanged);
			// 
			// panel5
			// 
			this.panel5.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel5.Location = new System.Drawing.Point(20, 154);
			this.panel5.Name = "panel5";
			this.panel5.Size = new System.Drawing.Size(590, 20);
			this.panel5.TabIndex = 9;
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.cbPreserveFolders);
			this.groupBox2.Controls.Add(this.panel6);
			this.groupBox2.Controls.Add(this.btnDestinationFolder);
			this.groupBox2.Controls.Add(this.txtDestinationFolder);
			this.groupBox2.Controls.Add(this.label1);
			this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox2.Location = new System.Drawing.Point(20, 174);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(590, 96);
			this.groupBox2.TabIndex = 10;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Protected PDFs Folder";
			// 
			// btnDestinationFolder
			// 
			this.btnDestinationFolder.BackColor = System.Drawing.SystemColors.Control;
			this.btnDestinationFolder.Location = new System.Drawing.Point(517, 35);
			this.btnDestinationFolder.Name = "btnDestinationFolder";
			this.btnDestinationFolder.Size = new System.Drawing.Size(50, 23);
			this.btnDestinationFolder.TabIndex = 6;
			this.btnDestinationFolder.Text = "...";
			this.btnDestinationFolder.UseVisualStyleBackColor = false;
			this.btnDestinationFolder.Click += new System.EventHandler(this.btnDestinationFolder_Click);
			// 
			// txtDestinationFolder
			// 
			this.txtDestinationFolder.Location = new System.Drawing.Point(207, 37);
			this.txtDestinationFolder.Name = "txtDestinationFolder";
			this.txtDestinationFolder.Size = new System.Drawing.Size(300, 20);
			this.txtDestinationFolder.TabIndex = 3;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(124, 40);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(39, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Folder:";
			// 
			// panel7
			// 
			this.panel7.BackgroundImage = Images48.folder_full;
			this.panel7.BackgroundImageLayout = ImageLayout.Center;
			this.panel7.Location = new System.Drawing.Point(40, 30);
			this.panel7.Name = "panel7";
			this.panel7.Size = new System.Drawing.Size(61, 56);
			this.panel7.TabIndex = 7;
			// 
			// panel6
			// 
			this.panel6.BackgroundImage = Images48.folder_previous;
			this.panel6.BackgroundImageLayout = ImageLayout.Center;
			this.panel6.Location = new System.Drawing.Point(40, 30);
			this.panel6.Name = "panel6";
			this.panel6.Size = new System.Drawing.Size(61, 56);
			this.panel6.TabIndex = 8;
			// 
			// cbPreserveFolders
			// 
			this.cbPreserveFolders.AutoSize = true;
			this.cbPreserveFolders.Location = new System.Drawing.Point(207, 68);
			this.cbPreserveFolders.Name = "cbPreserveFolders";
			this.cbPreserveFolders.Size = new System.Drawing.Size(152, 17);
			this.cbPreserveFolders.TabIndex = 9;
			this.cbPreserveFolders.Text = "Preserve Folder Structure?";
			this.cbPreserveFolders.UseVisualStyleBackColor = true;
			// 
			// PageFile
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.panel5);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.panel4);
			this.Controls.Add(this.panel3);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Description = "Select the source PDF or folder, and the destination folder for the protected PDF(" +
				"s)";
			this.MiddlePage = true;
			this.Name = "PageFile";
			this.Size = new System.Drawing.Size(630, 290);
			this.Title = "Files";
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.ResumeLayout(false);
			
		}
		/// <summary>
		/// components is never assigned in InitializeComponent, so the null check skips it and only
		/// base disposal runs.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
        #endregion
        private System.ComponentModel.IContainer components;
		private Panel panel4;
		private Panel panel3;
		private Panel panel2;
		private Panel panel1;
		private GroupBox groupBox1;
		private RadioButton rbFolder;
		private RadioButton rbFile;
		private TextBox txtSourceFolder;
		private TextBox txtSourceFile;
		private Button btnSourceFile;
		private Button btnSourceFolder;
		private CheckBox cbSubfolders;
		private Panel panel5;
		private GroupBox groupBox2;
		private TextBox txtDestinationFolder;
		private Label label1;
		private Button btnDestinationFolder;
		private Panel panel7;
		private Panel panel6;
		private CheckBox cbPreserveFolders;
    }
}
