/*
 * Builds a structure XML document in memory under a Project_Structure root and saves it to a file.
 * Each append goes under the most recent node one level up: a Solution under the root, a Project
 * under the last Solution, a File under that Solution's last Project. Calls must therefore come in
 * that order.
 */
using System.Windows.Forms;
using System.IO;
using System.Xml;

namespace CSSTRUCT
	{
    // this class encapsulates the writing and saving of PSI XML files	
	class PSI_XML_Write
    {
     public  string file ="";
	 private XmlDocument doc = new XmlDocument();
	 private XmlElement root = null;   


     public PSI_XML_Write()
	   {
	     ;
	   }
		
	 public PSI_XML_Write(string writefile)
     {
      XMLNew(writefile);
     }


	 public void XMLNew(string writefile)
	 {
	  file = writefile;
	  doc.AppendChild(doc.CreateElement("Project_Structure"));
	  root = doc.DocumentElement;
	 }
	 
  	 public void XMLWriteSolPath(string solution, string path)
     {
 	 XmlElement element = doc.CreateElement("Solution");
     element.SetAttribute("name",solution);  
     element.SetAttribute("path",path);
     root.AppendChild(element);	
	 }

  	 public void XMLWriteProj(string csproj)
     {
 	 XmlElement element = doc.CreateElement("Project");
     element.SetAttribute("name",csproj); 
     root.LastChild.AppendChild(element);	
	 }

  	 public void XMLWriteFileInfo(string filename, string size, string date)
     {
 	 XmlElement element = doc.CreateElement("File");
     element.SetAttribute("name",filename);  
     element.SetAttribute("size",size);  
     element.SetAttribute("date",date);  
 	 
     // If there is no Solution, or the last one has no Project yet, a LastChild is null and this
     // throws.
     root.LastChild.LastChild.AppendChild(element);	
	 }

     public void XMLSave()
     {
      // Each save writes the whole document, replacing the file's earlier contents.
      doc.Save(file);
     }

   }  // end of PSI_XML_Write class	

  }  // end of CSSTRUCT namespace
