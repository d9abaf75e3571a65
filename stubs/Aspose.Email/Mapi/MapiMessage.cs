// Stand-in for Aspose.Email (a paid library that no registry serves): a message to save or store.
using System;

namespace Aspose.Email.Mapi {
	public class MapiMessage {
		internal MimeKit.MimeMessage Mime;

		public string Subject {
			get { return Mime.Subject; }
		}

		public DateTime DeliveryTime {
			get { return Mime.Date.LocalDateTime; }
		}

		public static MapiMessage FromMailMessage(MailMessage message) {
			return new MapiMessage { Mime = message.Mime };
		}

		public void Save(string path, SaveOptions options) {
			options.Save(Mime, path);
		}
	}
}
