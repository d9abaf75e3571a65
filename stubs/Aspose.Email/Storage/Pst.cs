// Stand-in for Aspose.Email's PST storage (a paid library that no registry serves; no served package
// writes PST). It is not a real PST file: it keeps the folder tree and its messages in a zip archive at
// the given path, a folder per folder and an .eml per message, and reads such an archive back.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Aspose.Email.Mapi;

namespace Aspose.Email.Storage.Pst {
	public enum FileFormatVersion {
		Ansi,
		Unicode
	}

	public enum StandardIpmFolder {
		Inbox,
		DeletedItems,
		Outbox,
		SentItems,
		Drafts,
		Journal,
		Contacts,
		Tasks,
		Notes
	}

	public class FolderInfo {
		private readonly FolderInfo parent;
		private readonly List<FolderInfo> folders = new List<FolderInfo>();
		internal readonly List<byte[]> Messages = new List<byte[]>();

		internal FolderInfo(FolderInfo parent, string name) {
			this.parent = parent;
			DisplayName = name;
		}

		public string DisplayName { get; private set; }

		public void ChangeDisplayName(string name) {
			DisplayName = name;
		}

		public IEnumerable<FolderInfo> EnumerateFolders() {
			return folders.ToArray();
		}

		public FolderInfo AddSubFolder(string name) {
			FolderInfo folder = new FolderInfo(this, name);
			folders.Add(folder);
			return folder;
		}

		/// <summary>
		/// The archive keeps no folder classes, so the class is not stored.
		/// </summary>
		public FolderInfo AddSubFolder(string name, string folderClass) {
			return AddSubFolder(name);
		}

		public void AddMessage(MapiMessage message) {
			Messages.Add(SaveOptions.ToBytes(message.Mime));
		}

		/// <summary>
		/// The names from the store root down to this folder, each after a backslash; empty for the root.
		/// </summary>
		public string RetrieveFullPath() {
			return parent == null ? "" : parent.RetrieveFullPath() + "\\" + DisplayName;
		}

		internal string EntryPath() {
			return parent == null ? "" : parent.EntryPath() + DisplayName + "/";
		}

		internal IEnumerable<FolderInfo> Tree() {
			return new[] { this }.Concat(folders.SelectMany(folder => folder.Tree()));
		}

		internal FolderInfo Find(string name) {
			return folders.LastOrDefault(folder => folder.DisplayName == name) ?? AddSubFolder(name);
		}
	}

	public class PersonalStorage : IDisposable {
		private readonly string path;

		private PersonalStorage(string path) {
			this.path = path;
			RootFolder = new FolderInfo(null, Path.GetFileNameWithoutExtension(path));
		}

		public FolderInfo RootFolder { get; private set; }

		/// <summary>
		/// The store's own properties; here only its display name, which the root folder carries.
		/// </summary>
		public FolderInfo Store {
			get { return RootFolder; }
		}

		/// <summary>
		/// Creates the file at once, so a path that cannot be written fails here, as a real store does.
		/// </summary>
		public static PersonalStorage Create(string path, FileFormatVersion version) {
			File.Create(path).Dispose();
			return new PersonalStorage(path);
		}

		/// <summary>
		/// Reads the folders and messages back from an archive written by Dispose.
		/// </summary>
		public static PersonalStorage FromFile(string path, bool writable) {
			PersonalStorage storage = new PersonalStorage(path);
			using (ZipArchive archive = ZipFile.OpenRead(path)) {
				foreach (ZipArchiveEntry entry in archive.Entries) {
					string[] parts = entry.FullName.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
					bool isMessage = entry.Name.Length > 0;
					FolderInfo folder = storage.RootFolder;
					foreach (string part in parts.Take(isMessage ? parts.Length - 1 : parts.Length)) {
						folder = folder.Find(part);
					}
					if (isMessage) {
						using (MemoryStream content = new MemoryStream()) {
							entry.Open().CopyTo(content);
							folder.Messages.Add(content.ToArray());
						}
					}
				}
			}
			return storage;
		}

		public FolderInfo CreatePredefinedFolder(string name, StandardIpmFolder folderType) {
			return RootFolder.Find(name);
		}

		/// <summary>
		/// Writes the whole store to its file: an entry for each folder and an .eml entry for each
		/// message in it.
		/// </summary>
		public void Dispose() {
			File.Delete(path);
			using (ZipArchive archive = ZipFile.Open(path, ZipArchiveMode.Create)) {
				foreach (FolderInfo folder in RootFolder.Tree()) {
					if (folder != RootFolder) {
						archive.CreateEntry(folder.EntryPath());
					}
					for (int i = 0; i < folder.Messages.Count; i++) {
						using (Stream entry = archive.CreateEntry(folder.EntryPath() + (i + 1) + ".eml").Open()) {
							entry.Write(folder.Messages[i], 0, folder.Messages[i].Length);
						}
					}
				}
			}
		}
	}
}
