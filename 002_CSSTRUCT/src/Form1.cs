/*
 * Scans one directory for .sln files, follows each solution's project entries into their project
 * files, and records each listed file's size and last-write time in an XML report, which it then
 * shows as indented text. Form1 takes paths from its text boxes. Process drives the scan and feeds
 * XMLWrite, which builds a Solution/Project/File tree by appending to the last node added, so its
 * calls must come in that nesting order. XMLRead loads a report and walks the same three levels.
 * The button handlers catch errors from any step and show their message.
 */
namespace CSSTRUCT
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;
    using System.Xml;

public class Form1 : System.Windows.Forms.Form
{
    private System.Windows.Forms.GroupBox groupBox1;
    private System.Windows.Forms.GroupBox groupBox2;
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

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components = null;

    public Form1()
    {
        //
        // Required for Windows Form Designer support
        //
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

    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.groupBox1 = new System.Windows.Forms.GroupBox();
        this.groupBox2 = new System.Windows.Forms.GroupBox();
        this.ReadDirectoryBox = new System.Windows.Forms.TextBox();
        this.XMLWriteFileBox = new System.Windows.Forms.TextBox();
        this.XMLReadFileBox = new System.Windows.Forms.TextBox();
        this.DirBrowseButton = new System.Windows.Forms.Button();
        this.XMLWriteFileBrowseButton = new System.Windows.Forms.Button();
        this.XMLReadFileBrowseButton = new System.Windows.Forms.Button();
        this.ReadDisplayButton = new System.Windows.Forms.Button();
        this.DisplayButton = new System.Windows.Forms.Button();
        this.label2 = new System.Windows.Forms.Label();
        this.label3 = new System.Windows.Forms.Label();
        this.label4 = new System.Windows.Forms.Label();
        this.label1 = new System.Windows.Forms.Label();
        this.PSInfoBox = new System.Windows.Forms.TextBox();
        this.label5 = new System.Windows.Forms.Label();
        this.ErrorMessageBox = new System.Windows.Forms.TextBox();
        this.groupBox1.SuspendLayout();
        this.groupBox2.SuspendLayout();
        this.SuspendLayout();
        //
        // groupBox1
        //
        this.groupBox1.Controls.Add(this.ReadDisplayButton);
        this.groupBox1.Controls.Add(this.XMLWriteFileBrowseButton);
        this.groupBox1.Controls.Add(this.DirBrowseButton);
        this.groupBox1.Controls.Add(this.ReadDirectoryBox);
        this.groupBox1.Controls.Add(this.XMLWriteFileBox);
        this.groupBox1.Controls.Add(this.label2);
        this.groupBox1.Controls.Add(this.label3);
        this.groupBox1.Location = new System.Drawing.Point(8, 8);
        this.groupBox1.Name = "groupBox1";
        this.groupBox1.Size = new System.Drawing.Size(336, 136);
        this.groupBox1.TabIndex = 1;
        this.groupBox1.TabStop = false;
        this.groupBox1.Text = "Read/Display Process Structure Information";
        //
        // groupBox2
        //
        this.groupBox2.Controls.Add(this.DisplayButton);
        this.groupBox2.Controls.Add(this.XMLReadFileBrowseButton);
        this.groupBox2.Controls.Add(this.XMLReadFileBox);
        this.groupBox2.Controls.Add(this.label4);
        this.groupBox2.Location = new System.Drawing.Point(8, 152);
        this.groupBox2.Name = "groupBox2";
        this.groupBox2.Size = new System.Drawing.Size(336, 96);
        this.groupBox2.TabIndex = 2;
        this.groupBox2.TabStop = false;
        this.groupBox2.Text = "Display Process Structure Information";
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
        // XMLReadFileBox
        //
        this.XMLReadFileBox.AutoSize = false;
        this.XMLReadFileBox.Location = new System.Drawing.Point(8, 32);
        this.XMLReadFileBox.Name = "XMLReadFileBox";
        this.XMLReadFileBox.Size = new System.Drawing.Size(256, 20);
        this.XMLReadFileBox.TabIndex = 0;
        this.XMLReadFileBox.Text = "c:\\temp\\test.xml";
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
        // XMLWriteFileBrowseButton
        //
        this.XMLWriteFileBrowseButton.Location = new System.Drawing.Point(272, 72);
        this.XMLWriteFileBrowseButton.Name = "XMLWriteFileBrowseButton";
        this.XMLWriteFileBrowseButton.Size = new System.Drawing.Size(56, 23);
        this.XMLWriteFileBrowseButton.TabIndex = 5;
        this.XMLWriteFileBrowseButton.Text = "Browse";
        this.XMLWriteFileBrowseButton.Click += new System.EventHandler(this.XMLWriteFileBrowseButton_Click);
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
        // ReadDisplayButton
        //
        this.ReadDisplayButton.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
        this.ReadDisplayButton.Location = new System.Drawing.Point(128, 104);
        this.ReadDisplayButton.Name = "ReadDisplayButton";
        this.ReadDisplayButton.Size = new System.Drawing.Size(88, 23);
        this.ReadDisplayButton.TabIndex = 6;
        this.ReadDisplayButton.Text = "Read/Display";
        this.ReadDisplayButton.Click += new System.EventHandler(this.ReadDisplayButton_Click);
        //
        // DisplayButton
        //
        this.DisplayButton.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
        this.DisplayButton.Location = new System.Drawing.Point(136, 64);
        this.DisplayButton.Name = "DisplayButton";
        this.DisplayButton.TabIndex = 2;
        this.DisplayButton.Text = "Display";
        this.DisplayButton.Click += new System.EventHandler(this.DisplayButton_Click);
        //
        // label2
        //
        this.label2.Location = new System.Drawing.Point(8, 16);
        this.label2.Name = "label2";
        this.label2.Size = new System.Drawing.Size(100, 16);
        this.label2.TabIndex = 3;
        this.label2.Text = "Directory Sub-Tree";
        //
        // label3
        //
        this.label3.Location = new System.Drawing.Point(8, 56);
        this.label3.Name = "label3";
        this.label3.Size = new System.Drawing.Size(100, 16);
        this.label3.TabIndex = 4;
        this.label3.Text = "XML Write File";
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
        this.label1.Size = new System.Drawing.Size(160, 16);
        this.label1.TabIndex = 3;
        this.label1.Text = "Process Structure Information";
        //
        // PSInfoBox
        //
        this.PSInfoBox.AcceptsReturn = true;
        this.PSInfoBox.AcceptsTab = true;
        this.PSInfoBox.AutoSize = false;
        this.PSInfoBox.Location = new System.Drawing.Point(352, 24);
        this.PSInfoBox.Multiline = true;
        this.PSInfoBox.Name = "PSInfoBox";
        this.PSInfoBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
        this.PSInfoBox.Size = new System.Drawing.Size(528, 288);
        this.PSInfoBox.TabIndex = 4;
        this.PSInfoBox.Text = "";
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
        this.ErrorMessageBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
        this.ErrorMessageBox.Size = new System.Drawing.Size(336, 40);
        this.ErrorMessageBox.TabIndex = 6;
        this.ErrorMessageBox.Text = "";
        //
        // Form1
        //
        this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
        this.ClientSize = new System.Drawing.Size(888, 326);
        this.Controls.Add(this.ErrorMessageBox);
        this.Controls.Add(this.label5);
        this.Controls.Add(this.PSInfoBox);
        this.Controls.Add(this.label1);
        this.Controls.Add(this.groupBox2);
        this.Controls.Add(this.groupBox1);
        this.Name = "Form1";
        this.Text = "CSSTRUCT";
        this.groupBox1.ResumeLayout(false);
        this.groupBox2.ResumeLayout(false);
        this.ResumeLayout(false);
    }
    #endregion

    /// <summary>
    /// The main entry point for the application.
    /// </summary>
    [STAThread]
    static void Main()
    {
        Application.Run(new Form1());
    }

    /// <summary>
    /// Writes the report for the chosen directory, then reads that same file back from disk to
    /// display it, so the text shows what was saved. On any exception the display is cleared and
    /// the message goes to the error box.
    /// </summary>
    private void ReadDisplayButton_Click(object sender, System.EventArgs e)
    {
        string path = ReadDirectoryBox.Text;
        string xmlwritefile = XMLWriteFileBox.Text;

        try
        {
            Process p = new Process();

            p.scansave(path, xmlwritefile);
            XMLRead dotnetRead = new XMLRead(xmlwritefile);
            PSInfoBox.Text = dotnetRead.XMLDisplay();
        }
        catch (Exception xcp)
        {
            PSInfoBox.Text = "";
            ErrorMessageBox.Text = xcp.Message;
        }
    }

    /// <summary>
    /// Displays an existing report without scanning; a node lacking one of the attributes
    /// XMLDisplay reads makes GetNamedItem return null and the display fails.
    /// </summary>
    private void DisplayButton_Click(object sender, System.EventArgs e)
    {
        string xmlreadfile = XMLReadFileBox.Text;
        try
        {
            XMLRead dotnetRead = new XMLRead(xmlreadfile);
            PSInfoBox.Text = dotnetRead.XMLDisplay();
        }
        catch (Exception xcp)
        {
            PSInfoBox.Text = "";
            ErrorMessageBox.Text = xcp.Message;
        }
    }

    private void DirBrowseButton_Click(object sender, System.EventArgs e)
    {
        FolderBrowserDialog fbrowser = new FolderBrowserDialog();
        fbrowser.ShowNewFolderButton = false;
        fbrowser.RootFolder = System.Environment.SpecialFolder.Desktop;
        fbrowser.ShowDialog();
        // SelectedPath stays empty when no folder was chosen, so a cancelled dialog leaves the box
        // unchanged.
        if( fbrowser.SelectedPath != "" )
            ReadDirectoryBox.Text = fbrowser.SelectedPath;
    }

    private void XMLWriteFileBrowseButton_Click(object sender, System.EventArgs e)
    {
        SaveFileDialog fbrowser = new SaveFileDialog();
        fbrowser.Filter = "*.xml|*.xml";
        fbrowser.Title = "Select XML Output File";
        // No overwrite question is asked for an existing file; XMLSave later replaces its
        // contents.
        fbrowser.OverwritePrompt = false;
        fbrowser.InitialDirectory = "";
        fbrowser.ShowDialog();
        if( fbrowser.FileName != "" )
            XMLWriteFileBox.Text = fbrowser.FileName;
    }

    private void XMLReadFileBrowseButton_Click(object sender, System.EventArgs e)
    {
        OpenFileDialog fbrowser = new OpenFileDialog();
        fbrowser.Filter = "*.xml|*.xml";
        fbrowser.Title = "Select XML Input File";
        fbrowser.InitialDirectory = "";
        fbrowser.ShowDialog();
        if( fbrowser.FileName != "" )
            XMLReadFileBox.Text = fbrowser.FileName;
    }
}

    class XMLRead
    {
        public string file = "";
        private XmlDocument doc = new XmlDocument();
        private XmlElement root;

        public XMLRead(string readfile)
        {
            file = readfile;
            // A null resolver keeps Load from fetching external resources referenced by the file;
            // Load throws on a missing or malformed file, which the caller catches.
            doc.XmlResolver = null;
            doc.Load(file);
            root = doc.DocumentElement;
        }

        /// <summary>
        /// Builds one line per Solution, tab-indented lines per Project and double-tabbed lines per
        /// File; for example Solution name "App", path "c:\temp", Project "App.csproj", File
        /// "Form1.cs" size "1024" gives "Solution App, Path c:\temp", then "\tProject App.csproj",
        /// then the padded file line.
        /// </summary>
        public string XMLDisplay()
        {
            string buffer = "";
            foreach (XmlNode projinfo in root.ChildNodes)
            {
                string soln = projinfo.Attributes.GetNamedItem("name").Value;
                string path = projinfo.Attributes.GetNamedItem("path").Value;
                buffer = buffer + "Solution " + soln + ", Path " + path + "\r\n";
                foreach (XmlNode csproj in projinfo.ChildNodes)
                {
                    string projname = csproj.Attributes.GetNamedItem("name").Value;
                    buffer = buffer + "\tProject " + projname + "\r\n";
                    foreach (XmlNode fileinfo in csproj.ChildNodes)
                    {
                        string filename = fileinfo.Attributes.GetNamedItem("name").Value;
                        string size = fileinfo.Attributes.GetNamedItem("size").Value;
                        string date = fileinfo.Attributes.GetNamedItem("date").Value;
                        // The name is left-aligned in 30 characters and the size in 15; longer
                        // values are not cut, they just push the columns right.
                        buffer += String.Format("\t\t{0,-30}\t, {1,-15}, {2}\r\n",
                                filename,size,date);
                    }
                }
            }
            return buffer;
        }
    }

   
    	/// <summary>
    	/// Holds one XMLWrite per scan; scansave must run first, since the private helpers use the
    	/// writer it creates.
    	/// </summary>
    	public class Process
	{
		XMLWrite xmlwriter;
		string readbuffer = "";
		StreamReader reader = null;
		Save saveclass = new Save();

		public Process() {}

		public void scansave(string path, string xmlfile)
		{
			xmlwriter = new XMLWrite(xmlfile);
			// Changing the process-wide current directory makes the relative project paths and
			// RelPath values resolve against the scanned directory; it stays changed after the
			// scan.
			Directory.SetCurrentDirectory(path);
			process_sln_files(path);
			// The file is written only after the whole scan succeeds, so an exception midway
			// leaves it untouched.
			xmlwriter.XMLSave();
		}
		
		private void process_sln_files(string path)
		{
			// For a line like Project("{AB-12}") = "My App", "MyApp.csproj" group 1 is "My App"
			// and group 2 is "MyApp.csproj"; a name with digits or a path with a backslash does
			// not match, so that entry is skipped.
			Regex rsol = new Regex(@"Project\(""\{[0-9a-zA-Z-]*\}""\) = ""([a-zA-Z ]*)"", ""([a-zA-Z. ]*)""");

			// Only the top level of the directory is searched, not its subdirectories.
			string[] filearray = Directory.GetFiles(path, "*.sln");

			foreach (string sol in filearray)
			{
				reader = new StreamReader(sol);
				readbuffer = reader.ReadToEnd();
				reader.Close();

				string soln = "";
				string projsoln = "";
				MatchCollection sollines = rsol.Matches(readbuffer);
				foreach (Match sol_match in sollines)
				{
					soln = sol_match.Groups[1].Value;
					// A new Solution element is added per matched project, named after the project
					// entry rather than the .sln file, so the Project and File entries written
					// next land under it.
					xmlwriter.XMLWriteSolPath(soln, path);
					projsoln = sol_match.Groups[2].Value;
					xmlwriter.XMLWriteProj(projsoln);
					process_csproj_file(projsoln);
				}
			}
		}

		private void process_csproj_file(string csproj)
		{
			string filename;

			XmlDocument csprojdoc = new XmlDocument();
			csprojdoc.XmlResolver = null;
			csprojdoc.Load(csproj);

			// Finds File elements at any depth; each one must carry a RelPath attribute.
			XmlNodeList csprojl = csprojdoc.GetElementsByTagName("File");

			// Read Project file, compiling all associated file info
			foreach( XmlNode csprojfile in csprojl )
			{
				filename = csprojfile.Attributes.GetNamedItem("RelPath").Value;
				// get File size
				FileInfo projfile = new FileInfo(filename.Replace('\\', Path.DirectorySeparatorChar));
				string size = Convert.ToString(projfile.Length);
				// get LastModified Date
				string lwtime = Convert.ToString(projfile.LastWriteTime);
				// save File Info
				xmlwriter.XMLWriteFileInfo(filename, size, lwtime);
			}
		}
	}

    /// <summary>
    /// Keeps the whole report in memory until XMLSave writes it.
    /// </summary>
    class XMLWrite
    {
        public string file = "";
        private XmlDocument doc = new XmlDocument();
        private XmlElement root;

        public XMLWrite(string writefile)
        {
            file = writefile;

            // create base node
            XmlNode docNode = doc.CreateElement("Project_Structure");
            doc.AppendChild(docNode);
            root = doc.DocumentElement;
        }

        public void XMLWriteSolPath(string solution, string path)
        {
            XmlElement soln = doc.CreateElement("Solution");
            soln.SetAttribute("name", solution);
            soln.SetAttribute("path", path);
            root.AppendChild(soln);
        }

        public void XMLWriteProj(string csproj)
        {
            XmlElement proj = doc.CreateElement("Project");
            proj.SetAttribute("name", csproj);
            // LastChild is the most recent Solution, so XMLWriteSolPath must have been called
            // first or this throws.
            root.LastChild.AppendChild(proj);
        }

        public void XMLWriteFileInfo(string filename, string size,
                string date)
        {
            XmlElement fs = doc.CreateElement("File");
            fs.SetAttribute("name", filename);
            fs.SetAttribute("size", size);
            fs.SetAttribute("date", date);
            // Goes to the most recent Project under the most recent Solution, which needs both
            // earlier calls.
            root.LastChild.LastChild.AppendChild(fs);
        }

        public void XMLSave()
        {
            doc.Save(file);
        }
    }

	/// <summary>
	/// save replaces the file's contents with the buffer, and the finally block closes the writer
	/// even if Write throws; Process here is a plain void method, not a constructor.
	/// </summary>
	class Save
	{
    	public void Process() {}

    	public void save(string file, string buffer)
    	{
			StreamWriter writer = null;

			try
			{
				writer = new StreamWriter(file, false);
				writer.Write(buffer);
			}
			finally
			{
				if (writer != null)
					writer.Close();
			}
    	}
	}
} // namespace CSSTRUCT
