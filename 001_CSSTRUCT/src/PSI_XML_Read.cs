/*
 * Loads a structure XML file and turns it into an indented plain-text report. XMLOpen reads the
 * whole file into an XmlDocument. XMLDisplay then walks exactly three levels under the root:
 * solutions with name and path, projects with name, and files with name, size and date, the same
 * names PSI_XML_Write produces. The parameterless constructor leaves root null, so XMLOpen must
 * run before XMLDisplay.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Xml;

namespace CSSTRUCT
	{
        // this class encapsulates reading and processing of PSI XML files	
	class PSI_XML_Read
    {
     public  string file ="";
	 private XmlDocument doc = new XmlDocument();
	 private XmlElement root = null;   
	
     public PSI_XML_Read()
	   {
	    ;
	   }
		
	 public PSI_XML_Read(string readfile)
     {
      XMLOpen(readfile);
     }


	 public void XMLOpen(string readfile)
	 {
	  file = readfile;
	  // With no resolver, loading does not fetch external resources such as a referenced DTD.
	  doc.XmlResolver = null;
 	  doc.Load(file);
	  root = doc.DocumentElement;
	 }
	 
  	 public string XMLDisplay()
     {
 	  string displaytext = "";	
  	  string solution_name="";
  	  string solution_path="";
  	  string proj_name="";
  	  string filename="";
	  string filesize="";
	  string filedate="";
	  
  	   // A node missing one of the expected attributes makes GetNamedItem return null and the
  	   // Value access throw, which aborts the whole report.
  	   foreach(XmlNode index in root.ChildNodes)
        {
         solution_name = index.Attributes.GetNamedItem("name").Value;  
         solution_path = index.Attributes.GetNamedItem("path").Value;
         displaytext = displaytext +  "Solution "+solution_name +", Path " +
   			  solution_path + "\r\n";
          foreach(XmlNode indexProj in index.ChildNodes)
           {
	        proj_name = indexProj.Attributes.GetNamedItem("name").Value;
            displaytext = displaytext + "\tProject " + proj_name +"\r\n";
             foreach(XmlNode indexFile in indexProj.ChildNodes)
              {
               filename = indexFile.Attributes.GetNamedItem("name").Value;
               filesize = indexFile.Attributes.GetNamedItem("size").Value;
               filedate = indexFile.Attributes.GetNamedItem("date").Value;

               //--> Padding: left-> negative values, right -> positive values
               displaytext += String.Format("\t\t{0,-40}\t, {1,-10}, {2}\r\n", filename, filesize, filedate);
              }              
             
           }
         displaytext = displaytext + "\r\n";
 	    } 
	    return displaytext;
	} // end of XMLDisplay
		
   }  // end of PSI_XML_Read	

}  // end of CSSTRUCT namespace
