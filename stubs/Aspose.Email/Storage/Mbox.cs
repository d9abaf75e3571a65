// Stand-in for Aspose.Email (a paid library that no registry serves): an mbox file writer in the mboxrd format.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using MimeKit;

namespace Aspose.Email.Storage.Mbox {
	public abstract class MboxStorageWriter : IDisposable {
		protected Stream Stream;

		public abstract void WriteMessage(MailMessage message);

		public void Dispose() {
			Stream.Dispose();
		}
	}

	public class MboxrdStorageWriter : MboxStorageWriter {
		// Latin-1 maps every byte to one character and back, so the message bytes pass unchanged.
		private static readonly Encoding Bytes = Encoding.GetEncoding(28591);
		private static readonly Regex FromLine = new Regex("^(>*From )", RegexOptions.Multiline);

		public MboxrdStorageWriter(string path, bool append) {
			Stream = new FileStream(path, append ? FileMode.Append : FileMode.Create, FileAccess.Write);
		}

		/// <summary>
		/// Writes a "From " separator line, then the message with LF line ends, where each line
		/// that starts with any number of '>' and "From " gets one more '>', then an empty line.
		/// </summary>
		public override void WriteMessage(MailMessage message) {
			MimeMessage mime = message.Mime;
			MailboxAddress sender = mime.From.Mailboxes.FirstOrDefault();
			DateTimeOffset date = mime.Date.ToUniversalTime();
			StringBuilder text = new StringBuilder("From ");
			text.Append(sender == null ? "MAILER-DAEMON" : sender.Address).Append(' ');
			text.Append(date.ToString("ddd MMM ", CultureInfo.InvariantCulture)).Append(date.Day.ToString().PadLeft(2));
			text.Append(date.ToString(" HH:mm:ss yyyy", CultureInfo.InvariantCulture)).Append('\n');
			using (MemoryStream body = new MemoryStream()) {
				mime.WriteTo(new FormatOptions { NewLineFormat = NewLineFormat.Unix }, body);
				string content = FromLine.Replace(Bytes.GetString(body.ToArray()), ">$1");
				text.Append(content.EndsWith("\n") ? content : content + "\n").Append('\n');
			}
			byte[] bytes = Bytes.GetBytes(text.ToString());
			Stream.Write(bytes, 0, bytes.Length);
		}
	}
}
