using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using Gtk;
using MimeKit;
using Xunit;

namespace EmlConverter.Tests {
	/// <summary>
	/// The six file options, each read back from the output folder.
	/// </summary>
	public class ExportTests : Conversion {
		/// <summary>
		/// Paths are made relative by cutting output plus its separator. The ordinal sort puts
		/// uppercase before lowercase, so "Level1/one.msg" comes before "apple.msg".
		/// </summary>
		private string[] Files() {
			return Directory.GetFiles(output, "*", SearchOption.AllDirectories).Select(file => file.Substring(output.Length + 1)).OrderBy(file => file, StringComparer.Ordinal).ToArray();
		}

		[Fact]
		public void PstHoldsTheTreeWithTheRootInInbox() {
			Convert(0);
			// A single file named after the default store name, rather than one file per folder.
			Assert.Equal(new[] { Lang.Strings.DefaultStoreName() + ".pst" }, Files());
			using (ZipArchive pst = ZipFile.OpenRead(Path.Combine(output, Files()[0]))) {
				string[] messages = pst.Entries.Where(entry => entry.Name.EndsWith(".eml")).Select(entry => entry.FullName + " " + MimeMessage.Load(entry.Open()).Subject).OrderBy(entry => entry).ToArray();
				// Which root message gets which number is not fixed, so INBOX entries are compared
				// only up to their 11 characters, as in "INBOX/1.eml". Their subjects, from
				// character 12 on, are checked apart from the numbers.
				Assert.Equal(new[] { "INBOX/1.eml", "INBOX/2.eml", "INBOX/3.eml", "Level1/1.eml Level one", "Level1/Level2/1.eml Level two" }, messages.Select(entry => entry.StartsWith("INBOX") ? entry.Substring(0, 11) : entry));
				Assert.Equal(new[] { "Root emlx", "Root plain", "Root rich" }, messages.Where(entry => entry.StartsWith("INBOX")).Select(entry => entry.Substring(12)).OrderBy(subject => subject));
			}
		}

		[Fact]
		public void PstIntoAFolderThatIsGoneShowsTheFailure() {
			// Removing output after it was chosen makes the export fail. Each tick keeps the
			// status label while the dialog is visible, so the last status shown is compared.
			Directory.Delete(output);
			string status = null;
			Convert(0, () => {
				miveVan.ExportDialog dialog = Ui.Visible<miveVan.ExportDialog>();
				status = dialog == null ? status : Ui.Get<Label>(dialog, "statusLabel").Text;
			});
			Assert.Equal(Lang.Strings.FailedMessage(), status);
		}

		[Fact]
		public void MsgIsAnOutlookMessagePerMail() {
			Convert(1);
			Assert.Equal(new[] { "Level1/Level2/two.msg", "Level1/one.msg", "apple.msg", "plain.msg", "rich.msg" }, Files());
			MemoryStream eml = new MemoryStream();
			MsgKit.Converter.ConvertMsgToEml(File.OpenRead(Path.Combine(output, "rich.msg")), eml);
			eml.Position = 0;
			MimeMessage read = MimeMessage.Load(eml);
			Assert.Equal("Root rich", read.Subject);
			Assert.Contains("Rich <b>HTML</b> body", read.HtmlBody);
			Assert.Contains(read.Attachments, attachment => attachment.ContentDisposition.FileName == "report.txt");
			// D0 CF 11 E0 starts the compound-file signature that MSG files use.
			Assert.Equal(new byte[] { 0xD0, 0xCF, 0x11, 0xE0 }, File.ReadAllBytes(Path.Combine(output, "plain.msg")).Take(4));
		}

		[Fact]
		public void EmlxHasItsByteCountThenTheMessage() {
			Convert(2);
			Assert.Equal(new[] { "Level1/Level2/two.emlx", "Level1/one.emlx", "apple.emlx", "plain.emlx", "rich.emlx" }, Files());
			byte[] emlx = File.ReadAllBytes(Path.Combine(output, "plain.emlx"));
			// start is just past the first newline. int.Parse accepts the trailing newline, so
			// count is the MIME length, and the bytes after start + count are the plist.
			int start = Array.IndexOf(emlx, (byte)'\n') + 1;
			int count = int.Parse(Encoding.ASCII.GetString(emlx, 0, start));
			MimeMessage read = MimeMessage.Load(new MemoryStream(emlx, start, count));
			Assert.Equal("Root plain", read.Subject);
			Assert.StartsWith("<?xml", Encoding.UTF8.GetString(emlx, start + count, emlx.Length - start - count));
		}

		[Fact]
		public void HtmlIsAPagePerMail() {
			Convert(3);
			Assert.Equal(new[] { "Level1/Level2/two.html", "Level1/one.html", "apple.html", "plain.html", "rich.html" }, Files());
			string plain = File.ReadAllText(Path.Combine(output, "plain.html"));
			Assert.Contains("<title>Root plain</title>", plain);
			Assert.Contains("From here on it is quoted.", plain);
			Assert.Contains("Rich <b>HTML</b> body", File.ReadAllText(Path.Combine(output, "rich.html")));
		}

		[Fact]
		public void MhtmlIsThePageWithItsInlineParts() {
			Convert(4);
			Assert.Equal(new[] { "Level1/Level2/two.mhtml", "Level1/one.mhtml", "apple.mhtml", "plain.mhtml", "rich.mhtml" }, Files());
			MultipartRelated page = (MultipartRelated)MimeMessage.Load(Path.Combine(output, "rich.mhtml")).Body;
			Assert.Contains("Rich <b>HTML</b> body", ((TextPart)page.Root).Text);
			Assert.Equal("logo@test", page[1].ContentId);
		}

		[Fact]
		public void MboxHoldsEachFolderInOneFile() {
			Convert(5);
			// Each folder's mbox file sits inside that folder and is named after the folder's name
			// in lowercase; the root file is named after the source directory.
			string root = new DirectoryInfo(source).Name.ToLower();
			Assert.Equal(new[] { "Level1/Level2/level2.mbox", "Level1/level1.mbox", root + ".mbox" }, Files());
			string mbox = File.ReadAllText(Path.Combine(output, root + ".mbox"));
			// Three separator lines are expected, one per root message. The body line "From here
			// on it is quoted." is written as ">From …", so it is not counted.
			Assert.Equal(3, mbox.Split('\n').Count(line => line.StartsWith("From ")));
			Assert.Contains("\n>From here on it is quoted.", mbox);
			Assert.StartsWith("From sender@test ", mbox);
		}

		[Fact]
		public void AnUncheckedFolderIsNotConverted() {
			TreeView tree = Ui.Get<TreeView>(window, "_folderTreeView");
			// Activating row 0:0, the first child of the first row, is expected to uncheck Level1;
			// per the expected list, its child Level2 is left out with it.
			tree.ActivateRow(new TreePath("0:0"), tree.Columns[0]);
			Convert(1);
			Assert.Equal(new[] { "apple.msg", "plain.msg", "rich.msg" }, Files());
		}

		[Fact]
		public void TrialConvertsThirtyMessagesAFolder() {
			// 28 extras plus the 3 root messages make 31, yet only 30 files may reach the output
			// root.
			for (int i = 0; i < 28; i++) {
				Mail.Write(Path.Combine(source, "extra" + i + ".eml"), "Extra " + i, "More");
			}
			Convert(2);
			Assert.Equal(30, Files().Count(file => !file.Contains("/")));
		}
	}
}
