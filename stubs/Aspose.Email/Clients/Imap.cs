// Stand-in for Aspose.Email's IMAP client (a paid library that no registry serves). It hands on to
// MailKit, connecting and logging in on first use.
using System.Collections.Generic;
using MailKit;
using MailKit.Security;

namespace Aspose.Email.Clients {
	public enum SecurityOptions {
		Auto,
		None,
		SSLAuto,
		SSLExplicit,
		SSLImplicit
	}
}

namespace Aspose.Email.Clients.Imap {
	public class ImapFolderInfo {
		public string Name { get; internal set; }
	}

	public class ImapFolderInfoCollection : List<ImapFolderInfo> {
	}

	public class ImapClient : System.IDisposable {
		private MailKit.Net.Imap.ImapClient client;

		public string Host { get; set; }
		public int Port { get; set; }
		public string Username { get; set; }
		public string Password { get; set; }
		public SecurityOptions SecurityOptions { get; set; }
		public ImapFolderInfo CurrentFolder { get; private set; }

		private MailKit.Net.Imap.ImapClient Client {
			get {
				if (client == null) {
					MailKit.Net.Imap.ImapClient connection = new MailKit.Net.Imap.ImapClient();
					try {
						connection.Connect(Host, Port, SecurityOptions == SecurityOptions.None ? SecureSocketOptions.None
							: SecurityOptions == SecurityOptions.SSLExplicit ? SecureSocketOptions.StartTls
							: SecurityOptions == SecurityOptions.SSLImplicit ? SecureSocketOptions.SslOnConnect : SecureSocketOptions.Auto);
						connection.Authenticate(Username, Password);
					} catch {
						connection.Dispose();
						throw;
					}
					client = connection;
				}
				return client;
			}
		}

		private FolderNamespace Personal {
			get { return Client.PersonalNamespaces[0]; }
		}

		public string Delimiter {
			get { return Personal.DirectorySeparator.ToString(); }
		}

		public ImapFolderInfoCollection ListFolders() {
			ImapFolderInfoCollection folders = new ImapFolderInfoCollection();
			foreach (IMailFolder folder in Client.GetFolders(Personal)) {
				folders.Add(new ImapFolderInfo { Name = folder.FullName });
			}
			return folders;
		}

		public bool ExistFolder(string name) {
			try {
				Client.GetFolder(name);
				return true;
			} catch (FolderNotFoundException) {
				return false;
			}
		}

		/// <summary>
		/// Creates the last part of the path under the folder that the rest names, or at the top.
		/// </summary>
		public void CreateFolder(string name) {
			int split = name.LastIndexOf(Delimiter);
			IMailFolder parent = split < 0 ? Client.GetFolder(Personal) : Client.GetFolder(name.Substring(0, split));
			parent.Create(name.Substring(split + 1), true);
		}

		public ImapFolderInfo GetFolderInfo(string name) {
			return new ImapFolderInfo { Name = Client.GetFolder(name).FullName };
		}

		public void SelectFolder(string name) {
			Client.GetFolder(name).Open(FolderAccess.ReadWrite);
			CurrentFolder = GetFolderInfo(name);
		}

		public void SubscribeFolder(string name) {
			Client.GetFolder(name).Subscribe();
		}

		/// <summary>
		/// Closes the connection, if one was made.
		/// </summary>
		public void Dispose() {
			if (client != null) {
				client.Dispose();
			}
		}

		/// <summary>
		/// Appends the .eml or .emlx file at the path as a MIME message.
		/// </summary>
		public void AppendMessage(string folderName, string path) {
			Client.GetFolder(folderName).Append(MailMessage.Load(path).Mime);
		}
	}
}
