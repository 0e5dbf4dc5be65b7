/*
 * UI tests that build small solution trees (a .sln file, a project XML file and source files) in a
 * fresh temp folder, open one of two Form1 versions, type paths into its text boxes by control
 * name, click its buttons, and check what PSInfoBox and ErrorMessageBox show and what the saved
 * XML holds. The constructor creates the folder, and Dispose disposes the form, puts back the
 * working directory and deletes the folder. Open must run before Find or Click, since both read
 * the form field it sets. The extern alias lets both programs' same-named CSSTRUCT.Form1 types be
 * used side by side.
 */
extern alias v002;
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using Xunit;

// The scan changes the process's current directory, so no two tests run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CSSTRUCT.Tests
{
	/// <summary>
	/// Drives each program's Form1 through its own controls, over solution trees made in a temp
	/// folder: 001 is CSSTRUCT.Form1, 002 is v002::CSSTRUCT.Form1.
	/// </summary>
	public class FormTests : IDisposable
	{
		/// <summary>
		/// One solution, one project and one file whose size 12 and date D are shown as written, so
		/// the expected Display text can be built from them.
		/// </summary>
		private const string SavedXml = "<Project_Structure><Solution name=\"S\" path=\"P\"><Project name=\"J\">"
			+ "<File name=\"F.cs\" size=\"12\" date=\"D\" /></Project></Solution></Project_Structure>";
		/// <summary>
		/// Captured at construction so Dispose can undo the directory change the scan makes.
		/// </summary>
		private readonly string cwd = Directory.GetCurrentDirectory();
		/// <summary>
		/// The "N" format gives 32 hex digits with no hyphens, so each test instance gets its own
		/// folder name.
		/// </summary>
		private readonly string dir = Path.Combine(Path.GetTempPath(), "csstruct-" + Guid.NewGuid().ToString("N"));
		private Form form;

		public FormTests()
		{
			Directory.CreateDirectory(dir);
		}

		public void Dispose()
		{
			if (form != null)
				form.Dispose();
			// Done before the delete so that dir is no longer the process's current directory when
			// it is removed.
			Directory.SetCurrentDirectory(cwd);
			Directory.Delete(dir, true);
		}

		private string Write(string relpath, string text)
		{
			// Turning backslashes into '/' lets callers pass project-style paths such as
			// Lib\Lib.csproj.
			string file = Path.Combine(dir, relpath.Replace('\\', '/'));
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			File.WriteAllText(file, text);
			return file;
		}

		/// <summary>
		/// Writes folder/name.sln listing one project at projpath, that project file listing the
		/// given files, and each file holding its own name, so its size is the name's length.
		/// </summary>
		private void Solution(string folder, string name, string project, string projpath, params string[] files)
		{
			Write(folder + "/" + name + ".sln", "Project(\"{FAE04EC0-301F-11D3-BF4B-00C04F79EFBC}\") = \"" + project
				+ "\", \"" + projpath + "\", \"{11111111-1111-1111-1111-111111111111}\"\r\nEndProject\r\n");
			// Example: folder root/Sub and projpath Lib\Lib.csproj give root/Sub/Lib, where each
			// listed file is written.
			string projdir = Path.GetDirectoryName(folder + "/" + projpath.Replace('\\', '/'));
			string entries = "";
			foreach (string file in files)
			{
				entries += "<File RelPath=\"" + file + "\" />";
				// Example: Forms\Main.cs holds its 13-character name and lands in
				// projdir/Forms/Main.cs.
				Write(projdir + "/" + file, file);
			}
			Write(folder + "/" + projpath, "<VisualStudioProject><CSHARP><Files><Include>" + entries
				+ "</Include></Files></CSHARP></VisualStudioProject>");
		}

		private void Open(Form opened)
		{
			form = opened;
			form.Show();
		}

		private Control Find(string name)
		{
			// Searches nested controls too; if no control has this name, indexing [0] throws and
			// the test fails.
			return form.Controls.Find(name, true)[0];
		}

		private void Click(string name)
		{
			((Button)Find(name)).PerformClick();
		}

		private static void Listed(string display, string file, int size)
		{
			// Escaping matters for the dot and backslash in names. Example: Form1.cs and 8 match
			// "Form1.cs", then padding, then ", 8 ".
			Assert.Matches(Regex.Escape(file) + @"\s*, " + size + " ", display);
		}

		/// <summary>
		/// Read/Display of the "root" folder into out.xml; returns what the PSI box shows.
		/// </summary>
		private string ReadDisplay(Form opened)
		{
			Open(opened);
			Find("ReadDirectoryBox").Text = Path.Combine(dir, "root");
			Find("XMLWriteFileBox").Text = Path.Combine(dir, "out.xml");
			Click("ReadDisplayButton");
			return Find("PSInfoBox").Text;
		}

		/// <summary>
		/// Display of a hand-written saved file; returns what the PSI box shows.
		/// </summary>
		private string Display(Form opened)
		{
			Open(opened);
			Find("XMLReadFileBox").Text = Write("saved.xml", SavedXml);
			Click("DisplayButton");
			return Find("PSInfoBox").Text;
		}

		private string SavedSize(string file)
		{
			XmlDocument doc = new XmlDocument();
			doc.Load(Path.Combine(dir, "out.xml"));
			// The name is placed inside single quotes in the XPath; if no File element matches,
			// the cast gives null and GetAttribute throws.
			return ((XmlElement)doc.SelectSingleNode("//File[@name='" + file + "']")).GetAttribute("size");
		}

		[Fact]
		public void ReadDisplay001_ScansRootAndSubfoldersShowsAndSaves()
		{
			Solution("root", "App", "App", "App.csproj", "Form1.cs");
			Solution("root/Sub", "Sub", "Lib", "Lib\\Lib.csproj", "Util.cs");
			string display = ReadDisplay(new Form1());
			Assert.Equal("", Find("ErrorMessageBox").Text);
			Assert.Contains("Solution App, Path " + Path.Combine(dir, "root") + "\r\n\tProject App\r\n", display);
			Assert.Contains("Solution Sub, Path " + Path.Combine(dir, "root", "Sub") + "\r\n\tProject Lib\r\n", display);
			Listed(display, "Form1.cs", 8);
			// Version 001 is expected to list the file with its project folder, Lib\Util.cs; 7 is
			// the length of "Util.cs".
			Listed(display, "Lib\\Util.cs", 7);
			Assert.Equal("7", SavedSize("Lib\\Util.cs"));
		}

		[Fact]
		public void Display001_ShowsSavedFile()
		{
			// Version 001 layout: name padded to 40, a tab and comma, size padded to 10, the date,
			// and a blank line after the solution.
			Assert.Equal("Solution S, Path P\r\n\tProject J\r\n\t\t" + "F.cs".PadRight(40) + "\t, " + "12".PadRight(10)
				+ ", D\r\n\r\n", Display(new Form1()));
		}

		/// <summary>
		/// Read/Display of a missing folder, then Display of a missing file: each empties the PSI
		/// box and reports its message, and the form stays.
		/// </summary>
		private void FailedRunsReportErrors(Form opened)
		{
			string missing = Path.Combine(dir, "missing");
			Open(opened);
			Find("ReadDirectoryBox").Text = missing;
			Find("XMLWriteFileBox").Text = Path.Combine(dir, "out.xml");
			// Presetting "old" shows that a failed run clears the box rather than leaving it as it
			// was.
			Find("PSInfoBox").Text = "old";
			Click("ReadDisplayButton");
			Assert.Equal("", Find("PSInfoBox").Text);
			Assert.Contains(missing, Find("ErrorMessageBox").Text);

			Find("XMLReadFileBox").Text = missing + ".xml";
			Find("PSInfoBox").Text = "old";
			Click("DisplayButton");
			Assert.Equal("", Find("PSInfoBox").Text);
			Assert.Contains(missing + ".xml", Find("ErrorMessageBox").Text);
			Assert.False(form.IsDisposed);
		}

		[Fact]
		public void Errors001_EmptyPSIAndReportMessage()
		{
			FailedRunsReportErrors(new Form1());
		}

		[Fact]
		public void Errors002_EmptyPSIAndReportMessage()
		{
			FailedRunsReportErrors(new v002::CSSTRUCT.Form1());
		}

		[Fact]
		public void Clear001_EmptiesPSIAndErrorText()
		{
			Open(new Form1());
			Find("PSInfoBox").Text = "psi";
			Find("ErrorMessageBox").Text = "error";
			Click("ClearPSIErrorButton");
			Assert.Equal("", Find("PSInfoBox").Text);
			Assert.Equal("", Find("ErrorMessageBox").Text);
		}

		[Fact]
		public void Defaults001_PutBackDefaultPaths()
		{
			Open(new Form1());
			// A chained assignment sets all three boxes to "x".
			Find("ReadDirectoryBox").Text = Find("XMLWriteFileBox").Text = Find("XMLReadFileBox").Text = "x";
			Click("DefRSDFileDirButton");
			Assert.Equal("c:\\temp", Find("ReadDirectoryBox").Text);
			Assert.Equal("c:\\temp\\test.xml", Find("XMLWriteFileBox").Text);
			// The read-side defaults button leaves the display file box untouched.
			Assert.Equal("x", Find("XMLReadFileBox").Text);
			Click("DefDisplayFileButton");
			Assert.Equal("c:\\temp\\test.xml", Find("XMLReadFileBox").Text);
		}

		[Fact]
		public void ReadDisplay002_ScansOneFolderShowsAndSaves()
		{
			Solution("root", "App", "App", "App.csproj", "Form1.cs", "Forms\\Main.cs");
			Solution("root/Sub", "Sub", "Other", "Other.csproj", "Other.cs");
			string display = ReadDisplay(new v002::CSSTRUCT.Form1());
			// Version 002 names the project by its file, App.csproj, and the root solution must
			// come first.
			Assert.StartsWith("Solution App, Path " + Path.Combine(dir, "root") + "\r\n\tProject App.csproj\r\n", display);
			Listed(display, "Form1.cs", 8);
			Listed(display, "Forms\\Main.cs", 13);
			// The Sub folder's solution must not be scanned at all.
			Assert.DoesNotContain("Other", display);
			Assert.Equal("8", SavedSize("Form1.cs"));
		}

		[Fact]
		public void Display002_ShowsSavedFile()
		{
			// Version 002 pads to 30 and 15 and adds no blank line after the solution.
			Assert.Equal("Solution S, Path P\r\n\tProject J\r\n\t\t" + "F.cs".PadRight(30) + "\t, " + "12".PadRight(15)
				+ ", D\r\n", Display(new v002::CSSTRUCT.Form1()));
		}
	}
}
