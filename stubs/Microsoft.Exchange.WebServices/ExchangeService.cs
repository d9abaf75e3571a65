// Stand-in for the Exchange Web Services managed API (not served by any registry) together with the
// Exchange server it talks to: an in-process mailbox. The mailbox of the user named in the credentials
// for the host of Url is a folder tree under <temp>/exchange-standin/<host>/<user>/ (the message root);
// each message is an .eml file of its MIME content.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Microsoft.Exchange.WebServices.Data {
	public enum ExchangeVersion {
		Exchange2007_SP1,
		Exchange2010,
		Exchange2010_SP1,
		Exchange2010_SP2,
		Exchange2013,
		Exchange2013_SP1
	}

	public enum WellKnownFolderName {
		MsgFolderRoot,
		Inbox
	}

	public enum MapiPropertyType {
		Integer,
		SystemTime
	}

	public class WebCredentials {
		public WebCredentials(string user, string password) {
			User = user;
			Password = password;
		}

		public string User { get; private set; }
		public string Password { get; private set; }
	}

	public class FolderView {
		public FolderView(int pageSize) {
			PageSize = pageSize;
		}

		public int PageSize { get; private set; }
	}

	public class FolderId {
		internal FolderId(string path) {
			Path = path;
		}

		internal string Path { get; private set; }
	}

	public class ExchangeService {
		public ExchangeService() : this(ExchangeVersion.Exchange2013_SP1) {
		}

		public ExchangeService(ExchangeVersion version) {
			RequestedServerVersion = version;
		}

		public ExchangeVersion RequestedServerVersion { get; private set; }
		public WebCredentials Credentials { get; set; }
		public Uri Url { get; set; }
		public bool UseDefaultCredentials { get; set; }

		/// <summary>
		/// The folder of a well-known name, created on first use: the message root, or a folder
		/// of that name under it.
		/// </summary>
		internal FolderId Resolve(WellKnownFolderName name) {
			if (Url == null || Credentials == null || string.IsNullOrEmpty(Credentials.User)) {
				throw new InvalidOperationException("The service has no URL or credentials.");
			}
			string root = Path.Combine(Path.GetTempPath(), "exchange-standin", Url.Host, Credentials.User);
			return new FolderId(Directory.CreateDirectory(name == WellKnownFolderName.MsgFolderRoot ? root : Path.Combine(root, name.ToString())).FullName);
		}

		public IEnumerable<Folder> FindFolders(WellKnownFolderName parent, FolderView view) {
			return FindFolders(Resolve(parent), view);
		}

		public IEnumerable<Folder> FindFolders(FolderId parent, FolderView view) {
			return Directory.GetDirectories(parent.Path).OrderBy(path => path).Take(view.PageSize).Select(path => new Folder(this, new FolderId(path))).ToList();
		}
	}

	public class Folder {
		private readonly ExchangeService service;

		public Folder(ExchangeService service) {
			this.service = service;
		}

		internal Folder(ExchangeService service, FolderId id) : this(service) {
			Id = id;
			DisplayName = Path.GetFileName(id.Path);
		}

		public FolderId Id { get; private set; }
		public string DisplayName { get; set; }
		public string FolderClass { get; set; }

		public static Folder Bind(ExchangeService service, WellKnownFolderName name) {
			return new Folder(service, service.Resolve(name));
		}

		/// <summary>
		/// Creates the folder under the parent folder.
		/// </summary>
		public void Save(FolderId parent) {
			Id = new FolderId(Directory.CreateDirectory(Path.Combine(parent.Path, DisplayName)).FullName);
		}
	}

	public class MimeContent {
		public MimeContent(string characterSet, byte[] content) {
			CharacterSet = characterSet;
			Content = content;
		}

		public string CharacterSet { get; private set; }
		public byte[] Content { get; private set; }
	}

	public class ExtendedPropertyDefinition {
		public ExtendedPropertyDefinition(int tag, MapiPropertyType type) {
			Tag = tag;
			Type = type;
		}

		public int Tag { get; private set; }
		public MapiPropertyType Type { get; private set; }
	}

	public class EmailMessage {
		private readonly Dictionary<ExtendedPropertyDefinition, object> properties = new Dictionary<ExtendedPropertyDefinition, object>();

		public EmailMessage(ExchangeService service) {
		}

		public MimeContent MimeContent { get; set; }

		public void SetExtendedProperty(ExtendedPropertyDefinition definition, object value) {
			properties[definition] = value;
		}

		/// <summary>
		/// Writes the MIME content as a new .eml file in the folder.
		/// </summary>
		public void Save(FolderId folder) {
			File.WriteAllBytes(Path.Combine(folder.Path, Guid.NewGuid().ToString("N") + ".eml"), MimeContent.Content);
		}
	}
}
