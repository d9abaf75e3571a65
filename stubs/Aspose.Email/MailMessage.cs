// Stand-in for Aspose.Email (a paid library that no registry serves): a mail message read with MimeKit.
using System;
using System.IO;
using System.Text;
using MimeKit;

namespace Aspose.Email {
	public class MailMessage {
		internal MimeMessage Mime;

		public string Subject {
			get { return Mime.Subject; }
		}

		/// <summary>
		/// Reads an .eml file, or an .emlx file: a line with the byte count of the MIME message
		/// that follows it, then the message, then a property list.
		/// </summary>
		public static MailMessage Load(string path) {
			byte[] data = File.ReadAllBytes(path);
			int start = 0, count = data.Length;
			if (path.EndsWith(".emlx", StringComparison.OrdinalIgnoreCase)) {
				start = Array.IndexOf(data, (byte)'\n') + 1;
				count = int.Parse(Encoding.ASCII.GetString(data, 0, start).Trim());
			}
			return new MailMessage { Mime = MimeMessage.Load(new MemoryStream(data, start, count)) };
		}
	}
}
