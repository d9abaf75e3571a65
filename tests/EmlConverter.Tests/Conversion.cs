using System;
using System.IO;
using System.Linq;
using System.Text;
using Gtk;
using Action = System.Action;
using MimeKit;
using Xunit;

namespace EmlConverter.Tests {
	/// <summary>
	/// A folder tree of messages opened in the main window, with an output folder chosen, to
	/// convert from the Convert button through ExportDialog as MainWindow joins it.
	/// </summary>
	public abstract class Conversion : IDisposable {
		protected readonly miveVan.MainWindow window = Ui.MainWindow();
		protected readonly string source = Ui.Temp("source");
		protected readonly string output = Ui.Temp("output");

		protected Conversion() {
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
			Ui.Choose(source, () => Ui.Get<Gtk.Action>(window, "_openFolder").Activate());
			Ui.Choose(output, () => Ui.Get<Button>(window, "folderPathSelectButton").Click());
		}

		protected readonly System.Collections.Generic.List<string> messages = new System.Collections.Generic.List<string>();

		public void Dispose() {
			window.Destroy();
		}

		/// <summary>
		/// Picks the option and presses Convert. Each tick, step answers the dialogs shown before
		/// the export; the export dialog is closed once it offers Close. Returns whether the
		/// export ran.
		/// </summary>
		protected bool Convert(int option, Action step = null) {
			bool exported = false;
			Ui.Get<ComboBox>(window, "_comboBoxOptions").Active = option;
			Ui.Drive(() => Ui.Get<Button>(window, "_okButton").Click(), () => {
				step?.Invoke();
				miveVan.ExportDialog dialog = Ui.Visible<miveVan.ExportDialog>();
				if (dialog != null && Ui.Get<Button>(dialog, "actionButton").Label == Lang.Strings.CloseCaption()) {
					exported = true;
					Ui.Get<Button>(dialog, "actionButton").Click();
				}
			});
			return exported;
		}

		/// <summary>
		/// Converts with the option, answering its messages and its login dialog (see Ui.Answer).
		/// </summary>
		protected bool Convert<T>(int option, params Action<T>[] answers) where T : Window {
			return Convert(option, Ui.Answer(messages, answers));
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

		public static readonly FormatOptions Mime = new FormatOptions { NewLineFormat = NewLineFormat.Dos };

		public static void Write(string path, string subject, string text) {
			Message(subject, text).WriteTo(Mime, path);
		}

		public static void WriteEmlx(string path, string subject, string text) {
			MemoryStream mime = new MemoryStream();
			Message(subject, text).WriteTo(mime);
			File.WriteAllBytes(path, Encoding.ASCII.GetBytes(mime.Length + "\n").Concat(mime.ToArray()).Concat(Encoding.ASCII.GetBytes("<?xml version=\"1.0\"?><plist version=\"1.0\"><dict/></plist>")).ToArray());
		}
	}
}
