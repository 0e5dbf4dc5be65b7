using System;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using System.Text.RegularExpressions;   // Regular expression support.


namespace CSSTRUCT
{
  public class PSI_Process
   {
    private string readbuffer="";
    private StreamReader reader = null;   
    private PSI_XML_Write xmlwriter;
	 
    public PSI_Process()
     {
      ;
     }
 
    public PSI_Process(string writefile)
     {
      XMLNew(writefile);
     }	
	 
	
    public void XMLNew(string writefile)
     {
      xmlwriter = new PSI_XML_Write(writefile);
     }
		
     public void scansave(string path)
       {
        // The current directory is changed to every visited folder, so relative project paths from
        // a .sln resolve against that folder.
        Directory.SetCurrentDirectory(path);  // sets root directory!
	    // This saves after every directory, so the file holds partial results if a later directory
	    // fails.
	    scandirsave(path, xmlwriter);        // scans P & S files, process & saves into xmlwriter
        string[] directories = Directory.GetDirectories(path); //--> Scan sub-directories.
        
        // Recursion is depth-first with no depth limit; an inaccessible subfolder throws and stops
        // the whole scan.
        for (int i=0; i<directories.Length; i++)
         {     
	      scansave(directories[i]);
         }
       }  // end of scansave method
	 
     private void scandirsave(string path, PSI_XML_Write xmlwriter)
       {
        // process files first and save immediately into xmlwriter object.
        process_sln_files(path);      // scan files and process -> writing into xmlwriter and save.
		xmlwriter.XMLSave();
       }

     private void process_sln_files(string path)
      {
	   string solutionname="";
	   string projectname="";
	   string relpath="";
	   
	   // Group 1 is the project name, group 2 the relative project path; names or paths with
	   // characters outside these classes, such as '_', do not match and are skipped.
	   Regex r = new Regex("Project\\(\"\\{[0-9a-zA-Z-]*}\"\\) = \"([0-9a-zA-Z ]*)\", \"([0-9a-zA-Z. \\\\]*)\"");
	   string[] Files = Directory.GetFiles(path, "*.sln"); //--> Get solution files in current directory
	   
	   for (int i=0; i < Files.Length; i++)
 	   { 
 	    //--> Get content of .sln file into StreamReader object.
	    reader = new StreamReader(Files[i]);
        readbuffer = reader.ReadToEnd();
        reader.Close();
       //--> Scan directory and process .sln files in the current directory only.
       solutionname = Path.GetFileNameWithoutExtension(Files[i]);
	   xmlwriter.XMLWriteSolPath(solutionname, path);  
       MatchCollection m = r.Matches(readbuffer);
       foreach (Match mat in m) 
        {
	     projectname = mat.Groups[1].Value; // extract csproj name w/o extension (C# Projects only)
	     xmlwriter.XMLWriteProj(projectname);  
	     relpath = mat.Groups[2].Value;   // extract relative path of csproj file.
	     // Relies on the current directory set in scansave, because relpath is relative to the
	     // solution folder.
	     process_csproj_file(relpath);    // process csproj file to extract source files, etc.
        }
 	   }
      }  // end of process_sln_files method
	  
	  
	private void process_csproj_file(string csproj) 
     {
      //--> Load csproj into XML model.  
	  Regex regpath = new Regex(@"[0-9a-zA-Z. \\]*\\");
      XmlDocument doc = new XmlDocument();
      doc.XmlResolver = null;
      doc.Load(csproj);      
   
       //--> Get all file elements in csproj (csproj is an XML document)
       XmlNodeList filelist = doc.GetElementsByTagName("File");
  
       //--> Get path of csproj file to add to partial path included as relPath attribute of file element
     string source ="";
     Match m;     
      foreach(XmlNode i in filelist)
       {
        source = i.Attributes.GetNamedItem("RelPath").Value;
        m = regpath.Match(csproj);
		// For example "Lib\\Lib.csproj" plus "Util.cs" gives "Lib\\Util.cs", relative to the
		// current directory.
		source = m.Value + source;  // concatenate to obtain full source file name.

        System.IO.FileInfo file = new System.IO.FileInfo(source.Replace('\\', Path.DirectorySeparatorChar));
        // Length throws if the listed source file does not exist, ending the whole scan.
        string filesize = Convert.ToString(file.Length);
        string lastaccess = Convert.ToString(file.LastWriteTime); 
        xmlwriter.XMLWriteFileInfo(source, filesize, lastaccess); 
       }

	} // end of process_csproj_file

  } // end of PSI_Process class

}  // end of CSSTRUCT namespace
