/*
 * Windows Forms front end that takes paths from text boxes and passes them to PSI_Process and
 * PSI_XML_Read. Read/Display scans a directory tree and writes the result to the chosen XML file,
 * then reads that same file back and shows its text report. Display only reads and shows an
 * existing XML file. Browse buttons fill the path boxes from dialogs, and the Default buttons
 * restore the startup paths. Any exception from scanning or reading blanks the report box and puts
 * its message in the error box, which only the Clear button empties.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace CSSTRUCT
{
/// <summary>
/// Summary description for Form1.
/// </summary>
public class Form1 : System.Windows.Forms.Form
{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		/// <summary>
		/// ReadDirectoryBox and XMLWriteFileBox supply the inputs to ReadDisplayButton_Click, while
		/// XMLReadFileBox alone feeds DisplayButton_Click.
		/// </summary>
		private System.Windows.Forms.TextBox ReadDirectoryBox;
		private System.Windows.Forms.TextBox XMLWriteFileBox;
		private System.Windows.Forms.TextBox XMLReadFileBox;
		private System.Windows.Forms.Button DirBrowseButton;
		private System.Windows.Forms.Button XMLWriteFileBrowseButton;
		private System.Windows.Forms.Button XMLReadFileBrowseButton;
		private System.Windows.Forms.Button ReadDisplayButton;
		private System.Windows.Forms.Button DisplayButton;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox PSInfoBox;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox ErrorMessageBox;
		private System.Windows.Forms.Button ClearPSIErrorButton;
		private System.Windows.Forms.Button DefRSDFileDirButton;
		private System.Windows.Forms.Button DefDisplayFileButton;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Form1()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Builds and places every control and wires each button's Click to its handler. The
		/// starting text of the three path boxes matches what the two Default handlers write back.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.ReadDisplayButton = new System.Windows.Forms.Button();
			this.XMLWriteFileBrowseButton = new System.Windows.Forms.Button();
			this.DirBrowseButton = new System.Windows.Forms.Button();
			this.ReadDirectoryBox = new System.Windows.Forms.TextBox();
			this.XMLWriteFileBox = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.ClearPSIErrorButton = new System.Windows.Forms.Button();
			this.DisplayButton = new System.Windows.Forms.Button();
			this.XMLReadFileBrowseButton = new System.Windows.Forms.Button();
			this.XMLReadFileBox = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.PSInfoBox = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.ErrorMessageBox = new System.Windows.Forms.TextBox();
			this.DefRSDFileDirButton = new System.Windows.Forms.Button();
			this.DefDisplayFileButton = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.DefRSDFileDirButton,
																					this.ReadDisplayButton,
																					this.XMLWriteFileBrowseButton,
																					this.DirBrowseButton,
																					this.ReadDirectoryBox,
																					this.XMLWriteFileBox,
																					this.label2,
																					this.label3});
			this.groupBox1.Location = new System.Drawing.Point(8, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(336, 136);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Read/Save/Display PSI From Directory Sub-Tree";
			// 
			// ReadDisplayButton
			// 
			this.ReadDisplayButton.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
			this.ReadDisplayButton.Location = new System.Drawing.Point(8, 104);
			this.ReadDisplayButton.Name = "ReadDisplayButton";
			this.ReadDisplayButton.Size = new System.Drawing.Size(88, 23);
			this.ReadDisplayButton.TabIndex = 6;
			this.ReadDisplayButton.Text = "Read/Display";
			this.ReadDisplayButton.Click += new System.EventHandler(this.ReadDisplayButton_Click);
			// 
			// XMLWriteFileBrowseButton
			// 
			this.XMLWriteFileBrowseButton.Location = new System.Drawing.Point(272, 72);
			this.XMLWriteFileBrowseButton.Name = "XMLWriteFileBrowseButton";
			this.XMLWriteFileBrowseButton.Size = new System.Drawing.Size(56, 23);
			this.XMLWriteFileBrowseButton.TabIndex = 5;
			this.XMLWriteFileBrowseButton.Text = "Browse";
			this.XMLWriteFileBrowseButton.Click += new System.EventHandler(this.XMLWriteFileBrowseButton_Click);
			// 
			// DirBrowseButton
			// 
			this.DirBrowseButton.Location = new System.Drawing.Point(272, 32);
			this.DirBrowseButton.Name = "DirBrowseButton";
			this.DirBrowseButton.Size = new System.Drawing.Size(56, 23);
			this.DirBrowseButton.TabIndex = 4;
			this.DirBrowseButton.Text = "Browse";
			this.DirBrowseButton.Click += new System.EventHandler(this.DirBrowseButton_Click);
			// 
			// ReadDirectoryBox
			// 
			this.ReadDirectoryBox.AutoSize = false;
			this.ReadDirectoryBox.Location = new System.Drawing.Point(8, 32);
			this.ReadDirectoryBox.Name = "ReadDirectoryBox";
			this.ReadDirectoryBox.Size = new System.Drawing.Size(256, 20);
			this.ReadDirectoryBox.TabIndex = 0;
			this.ReadDirectoryBox.Text = "c:\\temp";
			// 
			// XMLWriteFileBox
			// 
			this.XMLWriteFileBox.AutoSize = false;
			this.XMLWriteFileBox.Location = new System.Drawing.Point(8, 72);
			this.XMLWriteFileBox.Name = "XMLWriteFileBox";
			this.XMLWriteFileBox.Size = new System.Drawing.Size(256, 20);
			this.XMLWriteFileBox.TabIndex = 3;
			this.XMLWriteFileBox.Text = "c:\\temp\\test.xml";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 16);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(100, 16);
			this.label2.TabIndex = 3;
			this.label2.Text = "Root Directory";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 56);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(100, 16);
			this.label3.TabIndex = 4;
			this.label3.Text = "XML Write File";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.DefDisplayFileButton,
																					this.ClearPSIErrorButton,
																					this.DisplayButton,
																					this.XMLReadFileBrowseButton,
																					this.XMLReadFileBox,
																					this.label4});
			this.groupBox2.Location = new System.Drawing.Point(8, 152);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(336, 96);
			this.groupBox2.TabIndex = 2;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Display Project Structure Information";
			// 
			// ClearPSIErrorButton
			// 
			this.ClearPSIErrorButton.BackColor = System.Drawing.SystemColors.Control;
			this.ClearPSIErrorButton.Location = new System.Drawing.Point(192, 64);
			this.ClearPSIErrorButton.Name = "ClearPSIErrorButton";
			this.ClearPSIErrorButton.Size = new System.Drawing.Size(136, 23);
			this.ClearPSIErrorButton.TabIndex = 6;
			this.ClearPSIErrorButton.Text = "Clear PSI and Error Text";
			this.ClearPSIErrorButton.Click += new System.EventHandler(this.ClearPSIButton_Click);
			// 
			// DisplayButton
			// 
			this.DisplayButton.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
			this.DisplayButton.Location = new System.Drawing.Point(8, 64);
			this.DisplayButton.Name = "DisplayButton";
			this.DisplayButton.Size = new System.Drawing.Size(88, 23);
			this.DisplayButton.TabIndex = 2;
			this.DisplayButton.Text = "Display";
			this.DisplayButton.Click += new System.EventHandler(this.DisplayButton_Click);
			// 
			// XMLReadFileBrowseButton
			// 
			this.XMLReadFileBrowseButton.Location = new System.Drawing.Point(272, 32);
			this.XMLReadFileBrowseButton.Name = "XMLReadFileBrowseButton";
			this.XMLReadFileBrowseButton.Size = new System.Drawing.Size(56, 23);
			this.XMLReadFileBrowseButton.TabIndex = 1;
			this.XMLReadFileBrowseButton.Text = "Browse";
			this.XMLReadFileBrowseButton.Click += new System.EventHandler(this.XMLReadFileBrowseButton_Click);
			// 
			// XMLReadFileBox
			// 
			this.XMLReadFileBox.AutoSize = false;
			this.XMLReadFileBox.Location = new System.Drawing.Point(8, 32);
			this.XMLReadFileBox.Name = "XMLReadFileBox";
			this.XMLReadFileBox.Size = new System.Drawing.Size(256, 20);
			this.XMLReadFileBox.TabIndex = 0;
			this.XMLReadFileBox.Text = "c:\\temp\\test.xml";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 16);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(100, 16);
			this.label4.TabIndex = 5;
			this.label4.Text = "XML Read File";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(352, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(184, 16);
			this.label1.TabIndex = 3;
			this.label1.Text = "Project Structure Information (PSI)";
			// 
			// PSInfoBox
			// 
			this.PSInfoBox.AcceptsReturn = true;
			this.PSInfoBox.AcceptsTab = true;
			this.PSInfoBox.AutoSize = false;
			this.PSInfoBox.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.PSInfoBox.Location = new System.Drawing.Point(352, 24);
			this.PSInfoBox.Multiline = true;
			this.PSInfoBox.Name = "PSInfoBox";
			this.PSInfoBox.ReadOnly = true;
			this.PSInfoBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.PSInfoBox.Size = new System.Drawing.Size(528, 288);
			this.PSInfoBox.TabIndex = 4;
			this.PSInfoBox.Text = "";
			this.PSInfoBox.WordWrap = false;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(8, 256);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(80, 16);
			this.label5.TabIndex = 5;
			this.label5.Text = "Error Report";
			// 
			// ErrorMessageBox
			// 
			this.ErrorMessageBox.AutoSize = false;
			this.ErrorMessageBox.Location = new System.Drawing.Point(8, 272);
			this.ErrorMessageBox.Multiline = true;
			this.ErrorMessageBox.Name = "ErrorMessageBox";
			this.ErrorMessageBox.ReadOnly = true;
			this.ErrorMessageBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.ErrorMessageBox.Size = new System.Drawing.Size(336, 40);
			this.ErrorMessageBox.TabIndex = 6;
			this.ErrorMessageBox.Text = "";
			// 
			// DefRSDFileDirButton
			// 
			this.DefRSDFileDirButton.Location = new System.Drawing.Point(104, 104);
			this.DefRSDFileDirButton.Name = "DefRSDFileDirButton";
			this.DefRSDFileDirButton.Size = new System.Drawing.Size(120, 23);
			this.DefRSDFileDirButton.TabIndex = 7;
			this.DefRSDFileDirButton.Text = "Default File/Directory";
			this.DefRSDFileDirButton.Click += new System.EventHandler(this.DefRSDFileDirButton_Click);
			// 
			// DefDisplayFileButton
			// 
			this.DefDisplayFileButton.Location = new System.Drawing.Point(104, 64);
			this.DefDisplayFileButton.Name = "DefDisplayFileButton";
			this.DefDisplayFileButton.Size = new System.Drawing.Size(80, 23);
			this.DefDisplayFileButton.TabIndex = 8;
			this.DefDisplayFileButton.Text = "Default File";
			this.DefDisplayFileButton.Click += new System.EventHandler(this.DefDisplayFileButton_Click);
			// 
			// Form1
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(888, 326);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.ErrorMessageBox,
																		  this.label5,
																		  this.PSInfoBox,
																		  this.label1,
																		  this.groupBox2,
																		  this.groupBox1});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Name = "Form1";
			this.Text = "Project Structure Analyzer";
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			Application.Run(new Form1());
		}



		private void ReadDisplayButton_Click(object sender, System.EventArgs e)
		{
		 string path = ReadDirectoryBox.Text;
 		 string writefile = XMLWriteFileBox.Text;
         try
  		  {
   	   	   // The writer is created before scanning so scansave can append solution, project and
   	   	   // file entries to one document. scansave also saves after each directory and sets the
   	   	   // process current directory to each directory it visits.
   	   	   PSI_Process directory = new PSI_Process(writefile);
   		   directory.scansave(path);
		   PSI_XML_Read  structreader = new PSI_XML_Read(writefile);
		   // Reading the saved file back, rather than the writer's in-memory document, makes the
		   // report show what actually reached disk.
		   PSInfoBox.Text = structreader.XMLDisplay();
		  }
         
         catch(Exception xcp)     
         {
	      PSInfoBox.Text = "";
	      ErrorMessageBox.Text = xcp.Message;
	     }
		}

		private void DisplayButton_Click(object sender, System.EventArgs e)
		{
		 string readfile = XMLReadFileBox.Text;
  		  try
  		  {
   		   PSI_XML_Read  reader = new PSI_XML_Read(readfile); 
		   PSInfoBox.Text = reader.XMLDisplay();
		  }
         
         catch(Exception xcp)     
         {
		  PSInfoBox.Text = "";
		  ErrorMessageBox.Text = xcp.Message;
		 }

		}

		private void DirBrowseButton_Click(object sender, System.EventArgs e)
		{
		  FolderBrowserDialog FolderDlg = new FolderBrowserDialog();
          FolderDlg.ShowNewFolderButton = false;  //---> disable folder creation button.
		  FolderDlg.RootFolder = System.Environment.SpecialFolder.Desktop;
		  FolderDlg.ShowDialog();
		  
		    // A new dialog starts with an empty SelectedPath, so after Cancel this check leaves
		    // the box unchanged.
		    if (FolderDlg.SelectedPath != "")
		   {
		    ReadDirectoryBox.Text = FolderDlg.SelectedPath;  
  		   }
		}

		private void XMLWriteFileBrowseButton_Click(object sender, System.EventArgs e)
		{
          SaveFileDialog FileDlg = new SaveFileDialog(); 
          FileDlg.Filter = "*.xml|*.xml";
          FileDlg.Title = "Select XML Output File";
		  // With OverwritePrompt off, picking an existing file asks nothing, and the next scan
		  // replaces that file.
		  FileDlg.OverwritePrompt = false;
          FileDlg.InitialDirectory = "";
          FileDlg.ShowDialog();
          
           if (FileDlg.FileName !="")
             {
               XMLWriteFileBox.Text = FileDlg.FileName; 
             }
		}

		private void XMLReadFileBrowseButton_Click(object sender, System.EventArgs e)
		{
		  OpenFileDialog FileDlg = new OpenFileDialog();
          FileDlg.Filter = "*.xml|*.xml";
          FileDlg.Title = "Select XML Input File";
          //--> The following line is used to guard against previous session causing invalid
		  //    directory which produced a crash of dialog-box when trying to open it later.
          FileDlg.InitialDirectory = "";
          FileDlg.ShowDialog();
          
           if (FileDlg.FileName !="")
             {
               XMLReadFileBox.Text = FileDlg.FileName; 
             }
		}

		private void ClearPSIButton_Click(object sender, System.EventArgs e)
		{
		 PSInfoBox.Text="";
		 ErrorMessageBox.Text="";
		}

		private void DefRSDFileDirButton_Click(object sender, System.EventArgs e)
		{
		 ReadDirectoryBox.Text="c:\\temp";
  		 XMLWriteFileBox.Text="c:\\temp\\test.xml";
		}

		private void DefDisplayFileButton_Click(object sender, System.EventArgs e)
		{
		 XMLReadFileBox.Text="c:\\temp\\test.xml";
		}
}
}
