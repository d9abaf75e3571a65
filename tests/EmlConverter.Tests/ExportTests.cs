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
	/// Converts a folder tree from the main window's Convert button, through ExportDialog as
	/// MainWindow joins it.
	/// </summary>
	public class ExportTests : IDisposable {
		private readonly miveVan.MainWindow window = Ui.MainWindow();
		private readonly string source = Ui.Temp("source");
		private readonly string output = Ui.Temp("output");

		public ExportTests() {
			Mail.Write(Path.Combine(source, "plain.eml"), "Root plain", "Hello\nFrom here on it is quoted.");
			Mail.WriteEmlx(Path.Combine(source, "apple.emlx"), "Root emlx", "From an Apple mailbox");
			MimeMessage rich = Mail.Message("Root rich", "Text part");
			BodyBuilder body = new BodyBuilder { TextBody = "Text part" };
			MimeEntity logo = body.LinkedResources.Add("logo.png", new byte[] { 137, 80, 78, 71 });
			logo.ContentId = "logo@test";
			body.HtmlBody = "<p>Rich <b>HTML</b> body</p><img src=\"cid:logo@test\">";
			body.Attachments.Add("report.txt", Encoding.ASCII.GetBytes("attached report"));
			rich.Body = body.ToMessageBody();
			rich.WriteTo(Path.Combine(source, "rich.eml"));
			Mail.Write(Path.Combine(Directory.CreateDirectory(Path.Combine(source, "Level1")).FullName, "one.eml"), "Level one", "First level");
			Mail.Write(Path.Combine(Directory.CreateDirectory(Path.Combine(source, "Level1", "Level2")).FullName, "two.eml"), "Level two", "Second level");
			File.WriteAllText(Path.Combine(source, "notes.txt"), "not a message");
		}

		public void Dispose() {
			window.Destroy();
		}

		/// <summary>
		/// Opens the source tree and the output folder, picks the option and converts, closing the
		/// export dialog once it offers Close.
		/// </summary>
		private void Convert(int option, Action<TreeView> uncheck = null) {
			Ui.Choose(source, () => Ui.Get<Gtk.Action>(window, "_openFolder").Activate());
			Ui.Choose(output, () => Ui.Get<Button>(window, "folderPathSelectButton").Click());
			uncheck?.Invoke(Ui.Get<TreeView>(window, "_folderTreeView"));
			Ui.Get<ComboBox>(window, "_comboBoxOptions").Active = option;
			Ui.Drive(() => Ui.Get<Button>(window, "_okButton").Click(), () => {
				miveVan.ExportDialog dialog = Ui.Visible<miveVan.ExportDialog>();
				if (dialog != null && Ui.Get<Button>(dialog, "actionButton").Label == Lang.Strings.CloseCaption()) {
					Ui.Get<Button>(dialog, "actionButton").Click();
				}
			});
		}

		private string[] Files() {
			return Directory.GetFiles(output, "*", SearchOption.AllDirectories).Select(file => file.Substring(output.Length + 1)).OrderBy(file => file, StringComparer.Ordinal).ToArray();
		}

		[Fact]
		public void PstHoldsTheTreeWithTheRootInInbox() {
			Convert(0);
			Assert.Equal(new[] { Lang.Strings.DefaultStoreName() + ".pst" }, Files());
			using (ZipArchive pst = ZipFile.OpenRead(Path.Combine(output, Files()[0]))) {
				string[] messages = pst.Entries.Where(entry => entry.Name.EndsWith(".eml")).Select(entry => entry.FullName + " " + MimeMessage.Load(entry.Open()).Subject).OrderBy(entry => entry).ToArray();
				Assert.Equal(new[] { "INBOX/1.eml", "INBOX/2.eml", "INBOX/3.eml", "Level1/1.eml Level one", "Level1/Level2/1.eml Level two" }, messages.Select(entry => entry.StartsWith("INBOX") ? entry.Substring(0, 11) : entry));
				Assert.Equal(new[] { "Root emlx", "Root plain", "Root rich" }, messages.Where(entry => entry.StartsWith("INBOX")).Select(entry => entry.Substring(12)).OrderBy(subject => subject));
			}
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
			Assert.Equal(new byte[] { 0xD0, 0xCF, 0x11, 0xE0 }, File.ReadAllBytes(Path.Combine(output, "plain.msg")).Take(4));
		}

		[Fact]
		public void EmlxHasItsByteCountThenTheMessage() {
			Convert(2);
			Assert.Equal(new[] { "Level1/Level2/two.emlx", "Level1/one.emlx", "apple.emlx", "plain.emlx", "rich.emlx" }, Files());
			byte[] emlx = File.ReadAllBytes(Path.Combine(output, "plain.emlx"));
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
			string root = new DirectoryInfo(source).Name.ToLower();
			Assert.Equal(new[] { "Level1/Level2/level2.mbox", "Level1/level1.mbox", root + ".mbox" }, Files());
			string mbox = File.ReadAllText(Path.Combine(output, root + ".mbox"));
			Assert.Equal(3, mbox.Split('\n').Count(line => line.StartsWith("From ")));
			Assert.Contains("\n>From here on it is quoted.", mbox);
			Assert.StartsWith("From sender@test ", mbox);
		}

		[Fact]
		public void AnUncheckedFolderIsNotConverted() {
			Convert(1, tree => {
				TreeIter row;
				tree.Model.GetIterFromString(out row, "0:0");
				tree.ActivateRow(tree.Model.GetPath(row), tree.Columns[0]);
			});
			Assert.Equal(new[] { "apple.msg", "plain.msg", "rich.msg" }, Files());
		}

		[Fact]
		public void TrialConvertsThirtyMessagesAFolder() {
			for (int i = 0; i < 28; i++) {
				Mail.Write(Path.Combine(source, "extra" + i + ".eml"), "Extra " + i, "More");
			}
			Convert(2);
			Assert.Equal(30, Files().Count(file => !file.Contains("/")));
		}
	}

	internal static class Mail {
		public static MimeMessage Message(string subject, string text) {
			MimeMessage message = new MimeMessage();
			message.From.Add(new MailboxAddress("Sender", "sender@test"));
			message.To.Add(new MailboxAddress("Receiver", "receiver@test"));
			message.Subject = subject;
			message.Date = new DateTimeOffset(2026, 12, 1, 9, 30, 0, TimeSpan.Zero);
			message.Body = new TextPart("plain") { Text = text };
			return message;
		}

		public static void Write(string path, string subject, string text) {
			Message(subject, text).WriteTo(path);
		}

		public static void WriteEmlx(string path, string subject, string text) {
			MemoryStream mime = new MemoryStream();
			Message(subject, text).WriteTo(mime);
			File.WriteAllBytes(path, Encoding.ASCII.GetBytes(mime.Length + "\n").Concat(mime.ToArray()).Concat(Encoding.ASCII.GetBytes("<?xml version=\"1.0\"?><plist version=\"1.0\"><dict/></plist>")).ToArray());
		}
	}
}
