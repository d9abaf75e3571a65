/*
 * Converts folders of mail files, selected as checked rows in a Gtk tree, into PST, MSG, EMLX,
 * HTML, MHTML or MBOX output on disk, or uploads them to an Exchange (EWS) or IMAP mailbox, using
 * Aspose.Email. StartExport labels the dialog, starts a BackgroundWorker whose OnDoWork calls
 * RunExport, and then pumps the Gtk main loop until the worker is done. RunExport picks one
 * ExportTo method by Mode. Each of those walks Folders, skips unchecked rows, maps the entry's
 * path below SourceRoot to a target folder, and loads, converts and writes or uploads each mail
 * file. The worker and the UI thread share statusMessage, currentFolderText and progressPercent,
 * which ReportProgress writes and the UI loop copies into widgets, plus cancelRequested, which the
 * close button sets and the exports poll between folders and messages.
 */
using System;
using System.Collections.Generic;
using Gtk;
using Aspose.Email;
using Aspose.Email.Storage.Mbox;
using Aspose.Email.Mapi;
using Aspose.Email.Clients.Imap;
using Aspose.Email.Storage.Pst;

using Microsoft.Exchange.WebServices.Data;

using System.IO;

using System.ComponentModel;

using Process = System.Diagnostics.Process;

namespace miveVan {
	public partial class ExportDialog : Dialog {
		/// <summary>
		/// Filled from the platform separator in the constructor and used when CreatePstFileName
		/// joins OutputFolder with the PST file name.
		/// </summary>
		private string directorySeparator;

		/// <summary>
		/// Every export reads column 0 of this tree's model at each entry's Iter() and compares it
		/// with CheckedValue. A null model, or any exception while reading it, counts the entry as
		/// checked.
		/// </summary>
		public Gtk.TreeView FolderTree {
			get { return folderTree; }
			set { folderTree = value; }
		}
		private Gtk.TreeView folderTree;

		/// <summary>
		/// Compared with the Lang.Strings mode values both to label the dialog and to pick the
		/// export routine. The per-file exports also use it as the output extension after
		/// ExtensionDot().
		/// </summary>
		public string Mode {
			get { return mode; }
			set { mode = value; }
		}
		private string mode;

		public string TempFolder {
			get { return tempFolder; }
			set { tempFolder = value; }
		}
		private string tempFolder;

		/// <summary>
		/// Lowercased and compared with TrialEdition. On a match, each export stops a folder once
		/// the per-folder counter passes 29, so at most 30 messages per folder are written.
		/// </summary>
		public string Edition {
			get { return edition; }
			set { edition = value; }
		}
		private string edition;

		public string OutputFolder {
			get { return outputFolder; }
			set { outputFolder = value; }
		}
		private string outputFolder;

		/// <summary>
		/// An entry whose FullPath equals this goes to the inbox or the output root. For other
		/// entries every occurrence of this string is removed from the path, leaving the relative
		/// path that is rebuilt under the target.
		/// </summary>
		public string SourceRoot {
			get { return sourceRoot; }
			set { sourceRoot = value; }
		}
		private string sourceRoot;

		/// <summary>
		/// Each entry supplies FullPath() for the source directory and Iter() for its tree row. A
		/// null or empty list makes StartExport return without starting the worker.
		/// </summary>
		public List<깬.FolderEntry> Folders {
			get { return folders; }
			set { folders = value; }
		}
		private List<깬.FolderEntry> folders;

		public ExchangeService Exchange {
			get { return exchangeService; }
			set { exchangeService = value; }
		}
		private ExchangeService exchangeService;

		public ImapClient Imap {
			get { return imapClient; }
			set { imapClient = value; }
		}
		private ImapClient imapClient;
		/// <summary>
		/// Set for each entry by ExportToImap. When it is null, that entry's files are not
		/// uploaded.
		/// </summary>
		public ImapFolderInfo CurrentImapFolder;
		private ImapFolderInfoCollection imapFolders;
		private BackgroundWorker worker;
		private bool isRunning = false;
		/// <summary>
		/// Written by ReportProgress on the worker thread and read by the polling loop in
		/// StartExport. The value is a 0 to 100 percentage.
		/// </summary>
		private int progressPercent = 0;
		public string PstFilePath;
		/// <summary>
		/// Inserted into numbered PST file names and advanced after each use, so successive names
		/// carry 0, 1, 2 and so on.
		/// </summary>
		public int FileCounter = 0;
		public PersonalStorage Pst;
		/// <summary>
		/// The PST folder that receives messages for the current entry. GetPstFolder returns
		/// whatever this held before if its lookup throws.
		/// </summary>
		private FolderInfo targetPstFolder;
		/// <summary>
		/// Receives messages from the SourceRoot entry in PST mode. It is assigned only if
		/// OpenPst's predefined-folder creation gets that far without throwing.
		/// </summary>
		private FolderInfo inboxFolder;
		private FolderInfo deletedItemsFolder;
		private FolderInfo outboxFolder;
		private FolderInfo draftsFolder;
		private FolderInfo sentItemsFolder;
		private FolderInfo journalFolder;
		private Folder exchangeFolder;
		private int bufferSize = 1024;
		/// <summary>
		/// Truncated status text that the UI loop shows. The loop updates the widgets only while
		/// this string is non-empty.
		/// </summary>
		private string statusMessage = Lang.Strings.Empty();
		private string lastCreatedNotice = Lang.Strings.Empty();
		private string currentFolderText = Lang.Strings.Empty();
		private string createdNotice = Lang.Strings.Empty();
		private string storeDisplayName = Lang.Strings.DefaultStoreName();
		/// <summary>
		/// Selects the numbered branch of CreatePstFileName, which strips more substrings and
		/// appends FileCounter.
		/// </summary>
		private bool useNumberedName = false;
		private bool optionFlag1 = false;
		private bool optionFlag2 = false;
		/// <summary>
		/// Set by the close button while the caption reads Stop and cleared at the start of
		/// RunExport. The exports check it before each folder and before each file.
		/// </summary>
		private bool cancelRequested = false;
		private bool optionFlag3 = false;
		/// <summary>
		/// Recomputed for every entry from the tree model, so the previous entry's value never
		/// carries over.
		/// </summary>
		private bool folderChecked = false;

		private Gtk.VBox mainBox;
		private Gtk.HBox modeRow;
		private Gtk.Label modeCaption;
		private Gtk.VSeparator modeSeparator;
		private Gtk.Label modeLabel;
		private Gtk.HSeparator separator1;
		private Gtk.HBox targetRow;
		private Gtk.Label targetCaption;
		private Gtk.VSeparator targetSeparator;
		private Gtk.Label targetLabel;
		private Gtk.HSeparator separator2;
		private Gtk.HBox folderRow;
		private Gtk.Label folderCaption;
		private Gtk.VSeparator folderSeparator;
		private Gtk.Label folderLabel;
		private Gtk.HSeparator separator3;
		private Gtk.HBox statusRow;
		private Gtk.Label statusLabel;
		private Gtk.HSeparator separator4;
		private Gtk.ProgressBar progressBar;
		private Gtk.Button actionButton;

		public ExportDialog(Gtk.Window parent) : base() {
			this.Build();
			this.SetPosition(Gtk.WindowPosition.CenterAlways);
			this.TransientFor = parent;
			// CreatePstFileName needs this before it builds a path.
			this.directorySeparator = System.IO.Path.DirectorySeparatorChar.ToString();
			this.Title = Lang.Strings.DialogTitle();
		}

		protected void OnCloseClicked(object sender, EventArgs e) {
			// While an export runs the button acts as Stop and only raises the cancel flag. The
			// running export sees the flag at its next folder or file and ends. Otherwise the
			// button closes the dialog.
			if (actionButton.Label.Trim() == Lang.Strings.StopCaption()) {
				cancelRequested = true;
			} else {
				OnClose();
			}
		}

		/// <summary>
		/// Does nothing unless Folders has entries. The button keeps its close caption in that
		/// case.
		/// </summary>
		public void StartExport() {
			if (this.Folders != null && this.Folders.Count > 0) {
				actionButton.Label = Lang.Strings.StopCaption();
				targetLabel.Text = OutputFolder;
				if (this.Mode == Lang.Strings.ModePst()) {
					modeLabel.Text = Lang.Strings.ModePstLabel();
				} else if (this.Mode == Lang.Strings.ModeMsg()) {
					modeLabel.Text = Lang.Strings.ModeMsgLabel();
				} else if (this.Mode == Lang.Strings.ModeMbox()) {
					modeLabel.Text = Lang.Strings.ModeMboxLabel();
				} else if (this.Mode == Lang.Strings.ModeHtml()) {
					modeLabel.Text = Lang.Strings.ModeHtmlLabel();
				} else if (this.Mode == Lang.Strings.ModeMhtml()) {
					modeLabel.Text = Lang.Strings.ModeMhtmlLabel();
				} else if (this.Mode == Lang.Strings.ModeImap()) {
					modeLabel.Text = Lang.Strings.ModeImapLabel();
				} else if (this.Mode == Lang.Strings.ModeExchange()) {
					modeLabel.Text = Lang.Strings.ModeExchangeLabel();
				} else {
					modeLabel.Text = this.Mode;
				}
				// A new worker is created on each call. DoWork runs the whole export off the UI
				// thread.
				worker = new BackgroundWorker();
				worker.DoWork += new DoWorkEventHandler(this.OnDoWork);
				// Gtk has no synchronization context, so the completion is handed to the main loop.
				worker.RunWorkerCompleted += (sender, e) => Gtk.Application.Invoke(delegate { this.OnWorkCompleted(sender, e); });
				worker.WorkerReportsProgress = true;
				worker.WorkerSupportsCancellation = true;
				if (!worker.IsBusy) {
					worker.RunWorkerAsync();
				}
				// Blocks this call until the worker finishes while keeping Gtk responsive by
				// running main-loop iterations. Each pass copies the worker's shared fields into
				// the labels and progress bar.
				while (worker.IsBusy) {
					if (!string.IsNullOrEmpty(statusMessage)) {
						// ReportProgress already caps its text at 50 characters, but statusMessage
						// is also assigned directly by the Exchange and IMAP exports. Text over
						// 100 characters is cut to its first 50 plus an ellipsis.
						if (statusMessage.Length > 100) {
							statusMessage = statusMessage.Substring(0, 50) + Lang.Strings.Ellipsis();
						}
						statusLabel.Text = statusMessage;
						folderLabel.Text = currentFolderText;
						progressBar.Adjustment.Value = progressPercent;
					}
					
					GLib.MainContext.Iteration();
				}
				// Restores the close caption and empties the bar once IsBusy turns false.
				actionButton.Label = Lang.Strings.CloseCaption();
				progressBar.Adjustment.Value = 0;
			}
		}

		/// <summary>
		/// Builds the PST output path from storeDisplayName, with some substrings removed, under
		/// OutputFolder. It stores the path in PstFilePath, which ExportToPst then passes to
		/// OpenPst.
		/// </summary>
		public string CreatePstFileName() {
			string name;
			if (useNumberedName) {
				name = storeDisplayName;
				name = name.Replace(Lang.Strings.NameStripA(), Lang.Strings.Empty());
				name = name.Replace(Lang.Strings.NameStripB(), Lang.Strings.Empty());
				name = name.Replace(Lang.Strings.NameStripC(), Lang.Strings.Empty());
				name = name.Replace(Lang.Strings.NameStripC(), Lang.Strings.Empty());
				// The numbered form appends NumberPrefix, the current counter and NumberSuffix.
				// With FileCounter at 0 the name carries 0, and the counter becomes 1 for the next
				// call.
				name = name + Lang.Strings.NumberPrefix() + FileCounter.ToString() + Lang.Strings.NumberSuffix();
				FileCounter++;
			} else {
				name = storeDisplayName;
				name = name.Replace(Lang.Strings.NameStripC(), Lang.Strings.Empty());
				name = name.Replace(Lang.Strings.NameStripD(), Lang.Strings.Empty());
			}

			string filePath = this.OutputFolder + directorySeparator + name + Lang.Strings.PstExtension();
			// If that file already exists, the current local time in string form, with some
			// separator characters removed, is appended before the extension. This gives a new
			// name instead of reopening the existing store.
			if (System.IO.File.Exists(filePath)) {
				string stamp = System.DateTime.Now.ToString();
				stamp = stamp.Replace(Lang.Strings.DateStripA(), Lang.Strings.Empty());
				stamp = stamp.Replace(Lang.Strings.SeparatorA(), Lang.Strings.Empty());
				stamp = stamp.Replace(Lang.Strings.SeparatorB(), Lang.Strings.Empty());
				stamp = stamp.Replace(Lang.Strings.DateStripB(), Lang.Strings.Empty());
				filePath = this.OutputFolder + directorySeparator + name + stamp + Lang.Strings.PstExtension();
			}
			PstFilePath = filePath;
			return filePath;
		}

		/// <summary>
		/// Creates a Unicode-format PST when the path does not exist, otherwise loads the existing
		/// file. With a non-empty display name it renames the store and adds the standard folders.
		/// </summary>
		public void OpenPst(string path) {
			if (!File.Exists(path)) {
				Pst = PersonalStorage.Create(path, FileFormatVersion.Unicode);
			} else {
				Pst = PersonalStorage.FromFile(path, true);
			}
			if (!string.IsNullOrEmpty(storeDisplayName)) {
				Pst.Store.ChangeDisplayName(storeDisplayName);
				// Any exception here stops the remaining folder creations silently. Folder fields
				// assigned after the failing call keep their earlier values, which for inboxFolder
				// on a first run is null.
				try {
					deletedItemsFolder = Pst.CreatePredefinedFolder(Lang.Strings.DeletedItemsName(), StandardIpmFolder.DeletedItems);
					outboxFolder = Pst.CreatePredefinedFolder(Lang.Strings.OutboxName(), StandardIpmFolder.Outbox);
					draftsFolder = Pst.CreatePredefinedFolder(Lang.Strings.DraftsName(), StandardIpmFolder.Drafts);
					sentItemsFolder = Pst.CreatePredefinedFolder(Lang.Strings.SentItemsName(), StandardIpmFolder.SentItems);
					Pst.CreatePredefinedFolder(Lang.Strings.JournalName(), StandardIpmFolder.Journal);
					inboxFolder = Pst.CreatePredefinedFolder(Lang.Strings.InboxName(), StandardIpmFolder.Inbox);
					Pst.CreatePredefinedFolder(Lang.Strings.ContactsName(), StandardIpmFolder.Contacts);
					Pst.CreatePredefinedFolder(Lang.Strings.TasksName(), StandardIpmFolder.Tasks);
					Pst.CreatePredefinedFolder(Lang.Strings.NotesName(), StandardIpmFolder.Notes);

				} catch {

				}
			}
		}

		/// <summary>
		/// Dispose errors are swallowed, including the case where Pst was never opened and is null.
		/// </summary>
		public void ClosePst() {
			try {
				Pst.Dispose();
			} catch {

			}
		}

		/// <summary>
		/// Ensures every segment of a source-relative path exists as nested folders in the open
		/// PST, creating missing ones with a message class. It returns the root folder's full path,
		/// not the leaf. ExportToPst ignores that value and resolves the leaf through GetPstFolder
		/// afterwards.
		/// </summary>
		public string CreatePstFolderPath(string path, string folderClass) {
			path = path.Replace(Lang.Strings.PathStripA(), Lang.Strings.Empty());
			path = path.Replace(Lang.Strings.PathStripB(), Lang.Strings.Empty());
			path = path.Replace(Lang.Strings.PathStripC(), Lang.Strings.Empty());
			path = path.Replace(Lang.Strings.PathStripD(), Lang.Strings.Empty());
			// RemoveEmptyEntries drops the empty segments caused by leading, trailing or doubled
			// separators. For example "/A//B/" yields the two segments A and B.
			string[] parts = path.Split(new [] { Lang.Strings.SeparatorA(), Lang.Strings.SeparatorB() }, StringSplitOptions.RemoveEmptyEntries);
			// Known aliases are normalized to a canonical class. Any other value, including
			// Empty(), is left as it is for the per-name choice below.
			if (folderClass == Lang.Strings.ClassAliasA1() | folderClass == Lang.Strings.ClassAliasA2()) {
				folderClass = Lang.Strings.FolderClassA();
			} else if (folderClass == Lang.Strings.ClassAliasB1() | folderClass == Lang.Strings.ClassAliasB2()) {
				folderClass = Lang.Strings.FolderClassB();
			} else if (folderClass == Lang.Strings.DraftsName() | folderClass == Lang.Strings.ClassAliasC2()) {
				folderClass = Lang.Strings.FolderClassC();
			} else if (folderClass == Lang.Strings.SentItemsName() | folderClass == Lang.Strings.ClassAliasD2()) {
				folderClass = Lang.Strings.FolderClassD();
			} else if (folderClass == Lang.Strings.ClassAliasE1() | folderClass == Lang.Strings.ClassAliasE2()) {
				folderClass = Lang.Strings.FolderClassE();
			}
			
			// Descends one level per segment starting at the store root. A segment that cannot be
			// resolved or created leaves folder at the parent, so the next segment is looked up
			// one level higher.
			FolderInfo folder = Pst.RootFolder;
	        foreach (string name in parts) {
	            if (!string.IsNullOrEmpty(name)) {
	                if (Pst != null) {
	                    try {
	                        bool found = false;
	                        // Matching is exact on the display name. If several children share the
	                        // name, the last one enumerated wins.
	                        foreach (FolderInfo foundFolder in folder.EnumerateFolders()) {
	                            if (foundFolder.DisplayName == name) {
	                                found = true;
	                                folder = foundFolder;
	                            }
	                        }
	                        if (!found) {
                                // The class is picked from the first segment that has to be
                                // created. Because folderClass is reassigned and never reset,
                                // later missing segments are checked against that picked value
                                // rather than against the original argument.
                                if (folderClass == Lang.Strings.Empty()) {
                                    if (name == Lang.Strings.InboxName()) {
                                        folderClass = Lang.Strings.DefaultFolderClass();
                                    } else if (name == Lang.Strings.OutboxName() || name == Lang.Strings.OutboxAltName()) {
		                            	folderClass = Lang.Strings.FolderClassE();
		                            } else if (name == Lang.Strings.DeletedItemsName()) {
		                            	folderClass = Lang.Strings.FolderClassA();
	                                } else if (name == Lang.Strings.JournalName()) {
	                                	folderClass = Lang.Strings.FolderClassB();
	                                } else if (name == Lang.Strings.SentItemsName()) {
		                            	folderClass = Lang.Strings.FolderClassD();
		                            } else if (name == Lang.Strings.OtherFolderName()) {
		                            	folderClass = Lang.Strings.FolderClassC();
		                            } else {
		                            	folderClass = Lang.Strings.DefaultFolderClass();
	                                }
	                            }
	                            folder = folder.AddSubFolder(name, folderClass);
	                        }
	                    } catch {
	                    }
	                }
	            }
	        }
            // Always the root's path, whatever was created.
            return Pst.RootFolder.RetrieveFullPath();
		}

		/// <summary>
		/// Resolves a source-relative path to a PST folder using the same stripping and splitting
		/// as CreatePstFolderPath. It creates any missing segment without a message class, records
		/// the result in targetPstFolder and returns it.
		/// </summary>
		private FolderInfo GetPstFolder(string path) {
			try {
				path = path.Replace(Lang.Strings.PathStripA(), Lang.Strings.Empty());
				path = path.Replace(Lang.Strings.PathStripB(), Lang.Strings.Empty());
				path = path.Replace(Lang.Strings.PathStripC(), Lang.Strings.Empty());
				path = path.Replace(Lang.Strings.PathStripD(), Lang.Strings.Empty());
				string[] parts = path.Split(new [] { Lang.Strings.SeparatorA(), Lang.Strings.SeparatorB() }, StringSplitOptions.RemoveEmptyEntries);

				FolderInfo folder = Pst.RootFolder;
		        foreach (string name in parts) {
		            if (Pst != null) {
		                try {
		                    bool found = false;

		                    foreach (FolderInfo subFolder in folder.EnumerateFolders()) {
                                if (subFolder.DisplayName == name) {
                                    found = true;
                                    folder = subFolder;
		                        }
		                    }
			                if (!found) {
			                	// After CreatePstFolderPath has run on the same path this branch
			                	// is normally not taken. It still lets a segment that failed there
			                	// be created here as a plain folder.
			                	folder = folder.AddSubFolder(name);
			                }
		                } catch {
		                }
		            }
		        }
                targetPstFolder = folder;
			} catch { }
			return targetPstFolder;

		}

		/// <summary>
		/// Walks or builds a folder chain under the mailbox's message-folder root through EWS. The
		/// path is split on both backslash and slash, and a missing segment is saved as a new
		/// folder with the chosen class. It returns the deepest folder reached, or null if binding
		/// the root fails.
		/// </summary>
		private Folder CreateExchangeFolder(string path, string folderClass) {
			try {

				string[] parts = path.Split(new Char[] { '\\', '/' });
				// Unlike the PST version, unrecognized classes fall to DefaultFolderClass here.
				if (folderClass == Lang.Strings.ClassAliasA1() | folderClass == Lang.Strings.ClassAliasA2()) {
					folderClass = Lang.Strings.FolderClassA();
				} else if (folderClass == Lang.Strings.ClassAliasB1() | folderClass == Lang.Strings.ClassAliasB2()) {
					folderClass = Lang.Strings.FolderClassB();
				} else if (folderClass == Lang.Strings.DraftsName() | folderClass == Lang.Strings.ClassAliasC2()) {
					folderClass = Lang.Strings.FolderClassC();
				} else if (folderClass == Lang.Strings.SentItemsName() | folderClass == Lang.Strings.ClassAliasD2()) {
					folderClass = Lang.Strings.FolderClassD();
				} else if (folderClass == Lang.Strings.ClassAliasE1() | folderClass == Lang.Strings.ClassAliasE2()) {
					folderClass = Lang.Strings.FolderClassE();
				} else {
					folderClass = Lang.Strings.DefaultFolderClass();
				}
				Folder folder = Folder.Bind(Exchange, WellKnownFolderName.MsgFolderRoot);

				foreach (string name in parts) {
					if (!string.IsNullOrEmpty(name) && Exchange != null) {
						try {
							// A page size of Int32.MaxValue lists every child of the current
							// folder in one call, so the name search covers them all.
							var findFolderResults = Exchange.FindFolders(folder.Id, new FolderView(Int32.MaxValue));
							bool found = false;

							foreach (Folder subFolder in findFolderResults) {
								if (subFolder.DisplayName == name) {
									found = true;
									folder = subFolder;
								}
							}
							if (!found) {
								if (folderClass == Lang.Strings.Empty()) {
		                            if (name == Lang.Strings.InboxName()) {
		                            	folderClass = Lang.Strings.DefaultFolderClass();
		                            } else if (name == Lang.Strings.OutboxName()) {
		                            	folderClass = Lang.Strings.FolderClassE();
		                            } else if (name == Lang.Strings.DeletedItemsName()) {
		                            	folderClass = Lang.Strings.FolderClassA();
	                                } else if (name == Lang.Strings.JournalName()) {
	                                	folderClass = Lang.Strings.FolderClassB();
	                                } else if (name == Lang.Strings.SentItemsName()) {
		                            	folderClass = Lang.Strings.FolderClassD();
		                            } else if (name == Lang.Strings.OtherFolderName()) {
		                            	folderClass = Lang.Strings.FolderClassC();
		                            } else {
		                            	folderClass = Lang.Strings.DefaultFolderClass();
		                            }
								}
								// Saving under the parent's Id creates the folder on the server.
								// The new object then becomes the parent for the next segment.
								Folder newFolder = new Folder(Exchange) {
									DisplayName = name,
									FolderClass = folderClass
								};
								newFolder.Save(folder.Id);
                                folder = newFolder;
							}
						} catch {
						}
					}
				}
				return folder;
			} catch {
			}
			return null;
		}

		/// <summary>
		/// Strips the same substrings as the PST path code and then delegates to
		/// CreateExchangeFolder. It returns null when the stripped path is empty or no
		/// ExchangeService is set, which later makes exchangeFolder.Id throw for every file.
		/// </summary>
		private Folder GetExchangeFolder(string path, string folderClass) {
			Folder folder = null;
            path = path.Replace(Lang.Strings.PathStripA(), Lang.Strings.Empty());
            path = path.Replace(Lang.Strings.PathStripB(), Lang.Strings.Empty());
            path = path.Replace(Lang.Strings.PathStripC(), Lang.Strings.Empty());
            path = path.Replace(Lang.Strings.PathStripD(), Lang.Strings.Empty());
			if (!string.IsNullOrEmpty(path) && Exchange != null) {
				try {
					folder = CreateExchangeFolder(path, folderClass);
					return folder;
				} catch {
					folder = Folder.Bind(Exchange, WellKnownFolderName.Inbox);
					return folder;
				}
			} else {
                return folder;
			}
		}

		/// <summary>
		/// Lists only the directory's own files, not its subfolders, and keeps those whose
		/// lowercased extension equals EmlExtension or EmlxExtension. File order is whatever
		/// GetFiles returns.
		/// </summary>
		public List<FileInfo> GetMailFiles(DirectoryInfo folder) {
			FileInfo[] files = folder.GetFiles();
			List<FileInfo> mailFiles = new List<FileInfo>();
			foreach (FileInfo file in files) {
				string extension = file.Extension.ToLower();
				if (extension == Lang.Strings.EmlExtension() || extension == Lang.Strings.EmlxExtension()) {
					mailFiles.Add(file);
				}
			}
			return mailFiles;
		}

		/// <summary>
		/// Writes all checked entries into one PST file: it names the file, opens or creates it,
		/// adds each entry's messages to the matching PST folder, and closes it.
		/// </summary>
		public void ExportToPst() {
			this.CreatePstFileName();
			this.OpenPst(PstFilePath);
			foreach (깬.FolderEntry entry in this.Folders) {
				// break rather than return, so ClosePst still runs and the store is disposed after
				// a cancel.
				if (cancelRequested) {
					break;
				}
				try {
					folderChecked = true;
					if (this.FolderTree.Model != null) {
						if (this.FolderTree.Model.GetValue(entry.Iter(), 0).ToString() == Lang.Strings.CheckedValue()) {
							folderChecked = true;
						} else {
							folderChecked = false;
						}
					}
				} catch {
					folderChecked = true;
				}
				if (folderChecked) {
				string folderPath = entry.FullPath();
				if (folderPath == this.SourceRoot) {
					// The SourceRoot entry itself goes straight into the predefined inbox.
					targetPstFolder = inboxFolder;
				} else {
					folderPath = folderPath.Replace(this.SourceRoot, Lang.Strings.Empty());
					// Creates the chain with name-based classes first, so that GetPstFolder only
					// has to find it.
					this.CreatePstFolderPath(folderPath, Lang.Strings.Empty());
					targetPstFolder = GetPstFolder(folderPath);
				}
				currentFolderText = folderPath;
				try {
					DirectoryInfo directory = new DirectoryInfo(entry.FullPath());
					List<FileInfo> files = this.GetMailFiles(directory);
					int si = 0;
					int sc = files.Count;
					foreach (FileInfo file in files) {
						// si counts processed messages in this folder. With a trial edition the
						// 31st file (si = 30) stops the folder, so at most 30 are written per
						// folder.
						if (this.Edition.ToLower() == Lang.Strings.TrialEdition() && si > 29) {
							break;
						}
						if (cancelRequested) {
							break;
						}
						try {
							string filePath = file.FullName;
							string extension = file.Extension.ToLower();
							if (extension == Lang.Strings.EmlExtension() || extension == Lang.Strings.EmlxExtension()) {
								MailMessage mail = MailMessage.Load(filePath);
								if (mail != null) {
									MapiMessage mapiMessage = MapiMessage.FromMailMessage(mail);
									// If targetPstFolder is null, AddMessage throws inside this
									// try, and the file is skipped without advancing si.
									targetPstFolder.AddMessage(mapiMessage);
									string progressText = Lang.Strings.NumberPrefix() + si.ToString() + Lang.Strings.SeparatorB() + sc.ToString() + Lang.Strings.ProgressSuffix();
									if (mapiMessage.Subject != null) {
										progressText += mapiMessage.Subject;
									}
									this.ReportProgress(si, sc, progressText);
								}
							}
							// Reached only on success or when Load returns null. Files that throw
							// do not count toward the trial limit or the progress numbers.
							si = si + 1;
						} catch {
						}
					}
				} catch {
				}
			}
			}
			this.ClosePst();
		}

		/// <summary>
		/// Recreates a relative path under root one segment at a time, creating missing
		/// directories. For example root /out with "/a/b" gives /out/a/b, because the leading empty
		/// segment is skipped. It returns the combined path even if creating a directory failed.
		/// </summary>
		public string CreateSubDirectories(string root, string relativePath) {
			string path = root;
			string[] parts = relativePath.Split(System.IO.Path.DirectorySeparatorChar);
			foreach (string part in parts) {
				try {
					if (!string.IsNullOrEmpty(part)) {
						path = System.IO.Path.Combine(path, part);
						if (!Directory.Exists(path)) {
							Directory.CreateDirectory(path);
						}
					}
				} catch {
				}
			}
			return path;
		}

		/// <summary>
		/// Saves each message of each checked entry as its own MSG file in a directory tree under
		/// OutputFolder that mirrors the source tree.
		/// </summary>
		public void ExportToMsg() {
			foreach (깬.FolderEntry entry in this.Folders) {
				if (cancelRequested) {
					return;
				}
				try {
					folderChecked = true;
					if (this.FolderTree.Model != null) {
						if (this.FolderTree.Model.GetValue(entry.Iter(), 0).ToString() == Lang.Strings.CheckedValue()) {
							folderChecked = true;
						} else {
							folderChecked = false;
						}
					}
				} catch {
					folderChecked = true;
				}
				if (folderChecked) {
					string folderPath = entry.FullPath();
					if (folderPath == this.SourceRoot) {
						// Files from the SourceRoot entry are written directly into OutputFolder.
						folderPath = this.OutputFolder;
					} else {
						folderPath = folderPath.Replace(this.SourceRoot, Lang.Strings.Empty());
						folderPath = this.CreateSubDirectories(this.OutputFolder, folderPath);
					}
					try {
						if (!Directory.Exists(folderPath)) {
							Directory.CreateDirectory(folderPath);
							lastCreatedNotice = createdNotice;
						}
					} catch {
					}
					currentFolderText = folderPath;
					// If the target directory still does not exist after the creation attempt, the
					// entry is skipped quietly.
					if (Directory.Exists(folderPath)) {
						try {
							DirectoryInfo directory = new DirectoryInfo(entry.FullPath());
							List<FileInfo> files = this.GetMailFiles(directory);
							int si = 0;
							int sc = files.Count;
							foreach (FileInfo file in files) {
								if (this.Edition.ToLower() == Lang.Strings.TrialEdition() && si > 29) {
									break;
								}
								if (cancelRequested) {
									break;
								}
								try {
									string filePath = file.FullName;
									string fileName = file.Name;
									string extension = file.Extension.ToLower();
									
									// The name is lowercased and its extension text is replaced
									// with ExtensionDot() plus Mode. For example "Note.EML"
									// becomes "note" followed by that new extension.
									fileName = fileName.ToLower().Replace(extension, Lang.Strings.ExtensionDot() + this.Mode);
									string outputFile = System.IO.Path.Combine(folderPath, fileName);
									if (extension == Lang.Strings.EmlExtension() || extension == Lang.Strings.EmlxExtension()) {
										MailMessage mail = MailMessage.Load(filePath);
										if (mail != null) {
											MapiMessage mapiMessage = MapiMessage.FromMailMessage(mail);
											// Saving to an existing output path is left to
											// Aspose's own overwrite behavior.
											mapiMessage.Save(outputFile, SaveOptions.DefaultMsg);
											string progressText = Lang.Strings.NumberPrefix() + si.ToString() + Lang.Strings.SeparatorB() + sc.ToString() + Lang.Strings.ProgressSuffix();
											if (mapiMessage.Subject != null) {
												progressText += mapiMessage.Subject;
											}
											this.ReportProgress(si, sc, progressText);
										}
									}
									si = si + 1;
								} catch {
								}
							}
						} catch {
						}
					}
				}
			}
		}
        /// <summary>
        /// Writes one MBOX file per checked source folder, named after the lowercased directory
        /// name plus Mode, inside the mirrored output directory.
        /// </summary>
        public void ExportToMbox() {
            MboxStorageWriter mboxWriter = null;
			foreach (깬.FolderEntry entry in this.Folders) {
				if (cancelRequested) {
					return;
				}
				try {
					folderChecked = true;
					if (this.FolderTree.Model != null) {
						if (this.FolderTree.Model.GetValue(entry.Iter(), 0).ToString() == Lang.Strings.CheckedValue()) {
							folderChecked = true;
						} else {
							folderChecked = false;
						}
					}
				} catch {
					folderChecked = true;
				}
				if (folderChecked) {

					string folderPath = entry.FullPath();
					if (folderPath == this.SourceRoot) {
						folderPath = this.OutputFolder;
					} else {
						folderPath = folderPath.Replace(this.SourceRoot, Lang.Strings.Empty());
						folderPath = this.CreateSubDirectories(this.OutputFolder, folderPath);
					}
					try {
						if (!Directory.Exists(folderPath)) {
							Directory.CreateDirectory(folderPath);
							lastCreatedNotice = createdNotice;
						}
					} catch {
					}
					currentFolderText = folderPath;
					if (Directory.Exists(folderPath)) {
						try {
							DirectoryInfo directory = new DirectoryInfo(entry.FullPath());
							string fileName = directory.Name.ToLower();
							
							// Uses the directory's own name, so the SourceRoot entry's file lands
							// directly in OutputFolder under the root directory's name.
							string outputFile = System.IO.Path.Combine(folderPath, fileName + Lang.Strings.ExtensionDot() + this.Mode);
							List<FileInfo> files = this.GetMailFiles(directory);
							int si = 0;
							int sc = files.Count;
							// The writer is opened only for folders that contain mail files, so
							// empty folders produce no MBOX file.
							if (sc > 0) {
								mboxWriter = new MboxrdStorageWriter(outputFile, false);}
							foreach (FileInfo file in files) {
								if (this.Edition.ToLower() == Lang.Strings.TrialEdition() && si > 29) {
									break;
								}
								if (cancelRequested) {
									break;
								}
								try {
									string filePath = file.FullName;
									string extension = file.Extension.ToLower();
									if (extension == Lang.Strings.EmlExtension() || extension == Lang.Strings.EmlxExtension()) {
										MailMessage mail = MailMessage.Load(filePath);
										if (mail != null) {
                                            // The loaded MailMessage is written as it is, with no
                                            // MAPI conversion as in the other formats.
                                            if (mboxWriter != null) {mboxWriter.WriteMessage(mail);}
											string progressText = Lang.Strings.NumberPrefix() + si.ToString() + Lang.Strings.SeparatorB() + sc.ToString() + Lang.Strings.ProgressSuffix();
											if (mail.Subject != null) {
												progressText += mail.Subject;
											}
											this.ReportProgress(si, sc, progressText);
										}
									}
									si = si + 1;
								} catch {
								}
							}
							// The writer for this folder is disposed here, once its messages are
							// written.
							if (sc > 0) {
								if (mboxWriter != null) {mboxWriter.Dispose();}
							}
						} catch {
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Same per-file flow as ExportToMsg, but each message is saved in Aspose's EMLX format.
		/// </summary>
		public void ExportToEmlx() {
			foreach (깬.FolderEntry entry in this.Folders) {
				if (cancelRequested) {
					return;
				}
				try {
					folderChecked = true;
					if (this.FolderTree.Model != null) {
						if (this.FolderTree.Model.GetValue(entry.Iter(), 0).ToString() == Lang.Strings.CheckedValue()) {
							folderChecked = true;
						} else {
							folderChecked = false;
						}
					}
				} catch {
					folderChecked = true;
				}
				if (folderChecked) {
					string folderPath = entry.FullPath();
					if (folderPath == this.SourceRoot) {
						folderPath = this.OutputFolder;
					} else {
						folderPath = folderPath.Replace(this.SourceRoot, Lang.Strings.Empty());
						folderPath = this.CreateSubDirectories(this.OutputFolder, folderPath);
					}
					try {
						if (!Directory.Exists(folderPath)) {
							Directory.CreateDirectory(folderPath);
							lastCreatedNotice = createdNotice;
						}
					} catch {
					}
					currentFolderText = folderPath;
					if (Directory.Exists(folderPath)) {
						try {
							DirectoryInfo directory = new DirectoryInfo(entry.FullPath());
							List<FileInfo> files = this.GetMailFiles(directory);
							int si = 0;
							int sc = files.Count;
							foreach (FileInfo file in files) {
								if (this.Edition.ToLower() == Lang.Strings.TrialEdition() && si > 29) {
									break;
								}
								if (cancelRequested) {
									break;
								}
								try {
									string filePath = file.FullName;
									string fileName = file.Name;
									string extension = file.Extension.ToLower();
									
									fileName = fileName.ToLower().Replace(extension, Lang.Strings.ExtensionDot() + this.Mode);
									string outputFile = System.IO.Path.Combine(folderPath, fileName);
									if (extension == Lang.Strings.EmlExtension() || extension == Lang.Strings.EmlxExtension()) {
										MailMessage mail = MailMessage.Load(filePath);
										if (mail != null) {
											MapiMessage mapiMessage = MapiMessage.FromMailMessage(mail);
											// The save type alone selects the output format, and
											// the file extension comes from Mode.
											mapiMessage.Save(outputFile, SaveOptions.CreateSaveOptions(MailMessageSaveType.EmlxFormat));
											string progressText = Lang.Strings.NumberPrefix() + si.ToString() + Lang.Strings.SeparatorB() + sc.ToString() + Lang.Strings.ProgressSuffix();
											if (mapiMessage.Subject != null) {
												progressText += mapiMessage.Subject;
											}
											this.ReportProgress(si, sc, progressText);
										}
									}
									si = si + 1;
								} catch {
								}
							}
						} catch {
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Same per-file flow as ExportToMsg, but each message is saved as an HTML file.
		/// </summary>
		public void ExportToHtml() {
			foreach (깬.FolderEntry entry in this.Folders) {
				if (cancelRequested) {
					return;
				}
				try {
					folderChecked = true;
					if (this.FolderTree.Model != null) {
						if (this.FolderTree.Model.GetValue(entry.Iter(), 0).ToString() == Lang.Strings.CheckedValue()) {
							folderChecked = true;
						} else {
							folderChecked = false;
						}
					}
				} catch {
					folderChecked = true;
				}
				if (folderChecked) {
					string folderPath = entry.FullPath();
					if (folderPath == this.SourceRoot) {
						folderPath = this.OutputFolder;
					} else {
						folderPath = folderPath.Replace(this.SourceRoot, Lang.Strings.Empty());
						folderPath = this.CreateSubDirectories(this.OutputFolder, folderPath);
					}
					try {
						if (!Directory.Exists(folderPath)) {
							Directory.CreateDirectory(folderPath);
							lastCreatedNotice = createdNotice;
						}
					} catch {
					}
					currentFolderText = folderPath;
					if (Directory.Exists(folderPath)) {
						try {
							DirectoryInfo directory = new DirectoryInfo(entry.FullPath());
							List<FileInfo> files = this.GetMailFiles(directory);
							int si = 0;
							int sc = files.Count;
							foreach (FileInfo file in files) {
								if (this.Edition.ToLower() == Lang.Strings.TrialEdition() && si > 29) {
									break;
								}
								if (cancelRequested) {
									break;
								}
								try {
									string filePath = file.FullName;
									string fileName = file.Name;
									string extension = file.Extension.ToLower();
									
									fileName = fileName.ToLower().Replace(extension, Lang.Strings.ExtensionDot() + this.Mode);
									string outputFile = System.IO.Path.Combine(folderPath, fileName);
									if (extension == Lang.Strings.EmlExtension() || extension == Lang.Strings.EmlxExtension()) {
										MailMessage mail = MailMessage.Load(filePath);
										if (mail != null) {
											MapiMessage mapiMessage = MapiMessage.FromMailMessage(mail);
											mapiMessage.Save(outputFile, SaveOptions.CreateSaveOptions(MailMessageSaveType.HtmlFormat));
											string progressText = Lang.Strings.NumberPrefix() + si.ToString() + Lang.Strings.SeparatorB() + sc.ToString() + Lang.Strings.ProgressSuffix();
											if (mapiMessage.Subject != null) {
												progressText += mapiMessage.Subject;
											}
											this.ReportProgress(si, sc, progressText);
										}
									}
									si = si + 1;
								} catch {
								}
							}
						} catch {
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Same per-file flow as ExportToMsg, but each message is saved as a single MHTML file.
		/// </summary>
		public void ExportToMhtml() {
			foreach (깬.FolderEntry entry in this.Folders) {
				if (cancelRequested) {
					return;
				}
				try {
					folderChecked = true;
					if (this.FolderTree.Model != null) {
						if (this.FolderTree.Model.GetValue(entry.Iter(), 0).ToString() == Lang.Strings.CheckedValue()) {
							folderChecked = true;
						} else {
							folderChecked = false;
						}
					}
				} catch {
					folderChecked = true;
				}
				if (folderChecked) {
					string folderPath = entry.FullPath();
					if (folderPath == this.SourceRoot) {
						folderPath = this.OutputFolder;
					} else {
						folderPath = folderPath.Replace(this.SourceRoot, Lang.Strings.Empty());
						folderPath = this.CreateSubDirectories(this.OutputFolder, folderPath);
					}
					try {
						if (!Directory.Exists(folderPath)) {
							Directory.CreateDirectory(folderPath);
							lastCreatedNotice = createdNotice;
						}
					} catch {
					}
					currentFolderText = folderPath;
					if (Directory.Exists(folderPath)) {
						try {
							DirectoryInfo directory = new DirectoryInfo(entry.FullPath());
							List<FileInfo> files = this.GetMailFiles(directory);
							int si = 0;
							int sc = files.Count;
							foreach (FileInfo file in files) {
								if (this.Edition.ToLower() == Lang.Strings.TrialEdition() && si > 29) {
									break;
								}
								if (cancelRequested) {
									break;
								}
								try {
									string filePath = file.FullName;
									string fileName = file.Name;
									string extension = file.Extension.ToLower();
									
									fileName = fileName.ToLower().Replace(extension, Lang.Strings.ExtensionDot() + this.Mode);
									string outputFile = System.IO.Path.Combine(folderPath, fileName);
									if (extension == Lang.Strings.EmlExtension() || extension == Lang.Strings.EmlxExtension()) {
										MailMessage mail = MailMessage.Load(filePath);
										if (mail != null) {
											MapiMessage mapiMessage = MapiMessage.FromMailMessage(mail);
											mapiMessage.Save(outputFile, SaveOptions.CreateSaveOptions(MailMessageSaveType.MHtmlFormat));
											string progressText = Lang.Strings.NumberPrefix() + si.ToString() + Lang.Strings.SeparatorB() + sc.ToString() + Lang.Strings.ProgressSuffix();
											if (mapiMessage.Subject != null) {
												progressText += mapiMessage.Subject;
											}
											this.ReportProgress(si, sc, progressText);
										}
									}
									si = si + 1;
								} catch {
								}
							}
						} catch {
						}
					}
				}
			}
		}

		/// <summary>
		/// Uploads each checked entry's messages over EWS into a folder chain under the mailbox's
		/// message-folder root, which is created as needed.
		/// </summary>
		public void ExportToExchange() {
			foreach (깬.FolderEntry entry in this.Folders) {
				if (cancelRequested) {
					return;
				}
				try {
					folderChecked = true;
					if (this.FolderTree.Model != null) {
						if (this.FolderTree.Model.GetValue(entry.Iter(), 0).ToString() == Lang.Strings.CheckedValue()) {
							folderChecked = true;
						} else {
							folderChecked = false;
						}
					}
				} catch {
					folderChecked = true;
				}
				if (folderChecked) {
					string folderPath = entry.FullPath();
					if (folderPath == this.SourceRoot) {
						// The SourceRoot entry is sent to a folder named InboxName, found or
						// created directly under the message-folder root.
						exchangeFolder = this.GetExchangeFolder(Lang.Strings.InboxName(), Lang.Strings.Empty());
					} else {
							folderPath = folderPath.Replace(this.SourceRoot, Lang.Strings.Empty());
							exchangeFolder = this.GetExchangeFolder(folderPath, Lang.Strings.Empty());
					}
					// Assigned directly rather than through ReportProgress, so the 50-character
					// cap does not apply here. The UI loop handles that with its own truncation.
					statusMessage = Lang.Strings.UploadingMessage();
					currentFolderText = folderPath;
					try {
						DirectoryInfo directory = new DirectoryInfo(entry.FullPath());
						List<FileInfo> files = this.GetMailFiles(directory);
						int si = 0;
						int sc = files.Count;
						foreach (FileInfo file in files) {
							if (this.Edition.ToLower() == Lang.Strings.TrialEdition() && si > 29) {
								break;
							}
							if (cancelRequested) {
								break;
							}
							try {
								string filePath = file.FullName;
								string extension = file.Extension.ToLower();
								if (extension == Lang.Strings.EmlExtension() || extension == Lang.Strings.EmlxExtension()) {
									MailMessage mail = MailMessage.Load(filePath);
									if (mail != null) {
										MapiMessage mapiMessage = MapiMessage.FromMailMessage(mail);
										// exchangeFolder comes from this entry's lookup. A null
										// folder makes this line throw, and the file is skipped.
										this.UploadToExchange(exchangeFolder.Id, mapiMessage);
										string progressText = Lang.Strings.NumberPrefix() + si.ToString() + Lang.Strings.SeparatorB() + sc.ToString() + Lang.Strings.ProgressSuffix();
										if (mapiMessage.Subject != null) {
											progressText += mapiMessage.Subject;
										}
										this.ReportProgress(si, sc, progressText);
									}
								}
								si = si + 1;
							} catch {
							}
						}
					} catch {
					}
				}
			}
		}

		/// <summary>
		/// Builds the IMAP folder path cumulatively, creating each missing level. With segments a
		/// and b and a delimiter "/", it checks "a", then "a/b", and ends with "a/b/". It returns
		/// the folder info for the full path, or null after reporting any exception's message.
		/// </summary>
		private ImapFolderInfo CreateImapFolder(string path, string folderClass) {
			try {
				ImapFolderInfo folder = null;
				
				string[] parts = path.Split(new Char[] { '\\', '/' });
				string folderPath = Lang.Strings.Empty();
				foreach (string part in parts) {
					if (!string.IsNullOrEmpty(part)) {
						folderPath += part;
						if (!this.Imap.ExistFolder(folderPath)) {
							this.Imap.CreateFolder(folderPath);
						}
						// The server's delimiter is appended after every segment, including the
						// last one.
						folderPath += this.Imap.Delimiter;
					}
				}
				if (!string.IsNullOrEmpty(folderPath)) {
					// Removing the last character drops that trailing delimiter; this assumes a
					// one-character delimiter. An empty path skips this and the method returns
					// null.
					folderPath = folderPath.Substring(0, folderPath.Length - 1);
					if (this.Imap != null) {
						// The loop above normally created the full path already, so the else
						// branch only matters if that creation did not take effect.
						if (this.Imap.ExistFolder(folderPath)) {
							folder = this.Imap.GetFolderInfo(folderPath);
						} else {
							try {
								this.Imap.CreateFolder(folderPath);
								folder = this.Imap.GetFolderInfo(folderPath);
							} catch {
							}
							if (folder != null) {
								this.ReportProgress(0, 100, folder.Name);
							}
						}
					}
				}
				return folder;
			} catch (Exception oe) {
					this.ReportProgress(0, 100, oe.Message);
					return null;
			}
		}

		/// <summary>
		/// Falls back to the folder named InboxName when creation returns null. Exceptions leave
		/// the result null, and the entry is then skipped.
		/// </summary>
		private ImapFolderInfo GetImapFolder(string path, string folderClass) {
			ImapFolderInfo folder = null;
			try {
				folder = this.CreateImapFolder(path, folderClass);
				try {
					if (folder == null) {
						folder = this.Imap.GetFolderInfo(Lang.Strings.InboxName());
					}
				
				} catch {
				}
			} catch (Exception) {
			}
			return folder;
		}

		/// <summary>
		/// Appends each checked entry's mail files to an IMAP folder derived from its relative
		/// path. The SourceRoot entry goes to InboxName.
		/// </summary>
		public void ExportToImap() {
			foreach (깬.FolderEntry entry in this.Folders) {
				if (cancelRequested) {
					return;
				}
				try {
					folderChecked = true;
					if (this.FolderTree.Model != null) {
						if (this.FolderTree.Model.GetValue(entry.Iter(), 0).ToString() == Lang.Strings.CheckedValue()) {
							folderChecked = true;
						} else {
							folderChecked = false;
						}
					}
				} catch {
					folderChecked = true;
				}
				if (folderChecked) {
					string folderPath = entry.FullPath();
					if (folderPath == this.SourceRoot) {
						CurrentImapFolder = this.GetImapFolder(Lang.Strings.InboxName(), Lang.Strings.Empty());
					} else {
							folderPath = folderPath.Replace(this.SourceRoot, Lang.Strings.Empty());
							CurrentImapFolder = this.GetImapFolder(folderPath, Lang.Strings.Empty());
					}
					if (CurrentImapFolder != null) {
						// Selecting the folder matters because AppendToImap appends to the
						// client's current folder. Subscribing makes the folder show up in clients
						// that list only subscribed folders.
						this.Imap.SelectFolder(CurrentImapFolder.Name);
						this.Imap.SubscribeFolder(this.Imap.CurrentFolder.Name);
						
						statusMessage = Lang.Strings.UploadingMessage();
						currentFolderText = folderPath;
						try {
							DirectoryInfo directory = new DirectoryInfo(entry.FullPath());
							List<FileInfo> files = this.GetMailFiles(directory);
							int si = 0;
							int sc = files.Count;
							foreach (FileInfo file in files) {
								if (this.Edition.ToLower() == Lang.Strings.TrialEdition() && si > 29) {
									break;
								}
								if (cancelRequested) {
									break;
								}
								try {
									string filePath = file.FullName;
									string extension = file.Extension.ToLower();
									if (extension == Lang.Strings.EmlExtension() || extension == Lang.Strings.EmlxExtension()) {
										MailMessage mail = MailMessage.Load(filePath);
										// The MailMessage is loaded only to check the file and to
										// read its subject. The raw file itself is what gets
										// uploaded.
										if (mail != null) {
											this.AppendToImap(filePath);
											string progressText = Lang.Strings.NumberPrefix() + si.ToString() + Lang.Strings.SeparatorB() + sc.ToString() + Lang.Strings.ProgressSuffix();
											if (mail.Subject != null) {
												progressText += mail.Subject;
											}
											this.ReportProgress(si, sc, progressText);
										}
									}
									si = si + 1;
								} catch {
								}
							}
						} catch {
						}
					}
				}
			}
		}

		/// <summary>
		/// Uploads the file as it is into the currently selected IMAP folder. A missing file or any
		/// server error is ignored.
		/// </summary>
		private void AppendToImap(string filePath) {
			try {
				if (File.Exists(filePath)) {
					try {
						this.Imap.AppendMessage(this.Imap.CurrentFolder.Name, filePath);
					} catch (Exception) {
					}
				}
			} catch (Exception) {
			}
		}

		/// <summary>
		/// Clears the cancel flag left by any earlier run and calls the one export matching Mode.
		/// Any other Mode value does nothing. Label changes go through Application.Invoke because
		/// this runs on the worker thread.
		/// </summary>
		public void RunExport() {
			cancelRequested = false;
			if (this.Mode == Lang.Strings.ModePst()) {
				this.ExportToPst();
			} else if (this.Mode == Lang.Strings.ModeMsg()) {
				this.ExportToMsg();
			} else if (this.Mode == Lang.Strings.ModeEmlx()) {
				ExportToEmlx();
			} else if (this.Mode == Lang.Strings.ModeHtml()) {
				ExportToHtml();
			} else if (this.Mode == Lang.Strings.ModeMhtml()) {
				ExportToMhtml();
			} else if (this.Mode == Lang.Strings.ModeMbox()) {
				ExportToMbox();
			} else if (this.Mode == Lang.Strings.ModeExchange()) {
				// The worker hands the label to the main loop, which alone touches the widgets.
				Gtk.Application.Invoke(delegate { targetLabel.Text = Lang.Strings.ExchangeTargetText(); });
				ExportToExchange();
			} else if (this.Mode == Lang.Strings.ModeImap()) {
				Gtk.Application.Invoke(delegate { targetLabel.Text = Lang.Strings.ImapTargetText(); });
				ExportToImap();
			}
		}

		/// <summary>
		/// Saves the MAPI message as EML in TempFolder under a generated name and reads that file
		/// back into a byte array as MIME content. It then sets two extended properties and saves
		/// the item into the given Exchange folder. The temp file is deleted only after a
		/// successful save.
		/// </summary>
		private void UploadToExchange(FolderId folderId, MapiMessage message) {
			try {
				if (!Directory.Exists(this.TempFolder)) {
					Directory.CreateDirectory(this.TempFolder);
				}
				// The name is TempFilePrefix, a hex-style id from CreateUniqueId and the EML
				// extension, so concurrent uploads within one run are unlikely to share a file.
				string tempFile = System.IO.Path.Combine(this.TempFolder, Lang.Strings.TempFilePrefix() + CreateUniqueId() + Lang.Strings.EmlExtension());
				message.Save(tempFile, SaveOptions.CreateSaveOptions(MailMessageSaveType.EmlFormat));
				EmailMessage pom = new EmailMessage(Exchange);
				using (FileStream fs = new FileStream(tempFile, FileMode.Open, FileAccess.Read)) {
					Byte[] binaryData = new Byte[fs.Length];
					long bytesLeft = fs.Length;
					int offset = 0;
					int chunkSize = 0;
					// Read may return fewer bytes than asked for, so the loop advances offset
					// until the full length is read or Read returns 0.
					while (bytesLeft > 0) {
						chunkSize = fs.Read(binaryData, offset, (int)bytesLeft);
						if (chunkSize == 0) {
							break;
						}

						offset += chunkSize;
						bytesLeft -= chunkSize;
					}
					pom.MimeContent = new MimeContent(Lang.Strings.MimeCharset(), binaryData);
					fs.Close();
				}
				
				// Two MAPI properties are set by tag: a system-time property set to the message's
				// delivery time and an integer property set to 1.
				var flagsProperty = new ExtendedPropertyDefinition(0x0E07, Microsoft.Exchange.WebServices.Data.MapiPropertyType.Integer);

				pom.SetExtendedProperty(new ExtendedPropertyDefinition(0x0E06, Microsoft.Exchange.WebServices.Data.MapiPropertyType.SystemTime), message.DeliveryTime);
				pom.SetExtendedProperty(flagsProperty, 1);
				try {
					pom.Save(folderId);
					File.Delete(tempFile);
				} catch (Exception) {
				}
			} catch (Exception) {
			}
		}

		/// <summary>
		/// Folds a new GUID's 16 bytes into 32 bits by XOR-ing its four 4-byte words. The result is
		/// formatted with IdFormat, so ids are short but not guaranteed unique.
		/// </summary>
		public string CreateUniqueId() {
		    byte[] guidBytes = Guid.NewGuid().ToByteArray();
		    uint value = BitConverter.ToUInt32(guidBytes, 0) ^
		                  BitConverter.ToUInt32(guidBytes, 4) ^
		                  BitConverter.ToUInt32(guidBytes, 8) ^
		                  BitConverter.ToUInt32(guidBytes, 12);
		    return value.ToString(Lang.Strings.IdFormat());
		}

		/// <summary>
		/// Runs on the BackgroundWorker thread. An exception from the export reaches the completed
		/// handler as e.Error; only a failure to open the output folder afterwards is ignored.
		/// e.Cancelled is never set because CancelAsync is never called.
		/// </summary>
		public void OnDoWork(object sender, DoWorkEventArgs e) {
			isRunning = true;
			// Resets the UI text before any folder is processed. With total 100 and current 0 the
			// bar goes to 0.
			this.ReportProgress(0, 100, Lang.Strings.StartingMessage());
			
			if (this.Folders != null) {
				RunExport();
				try {
					// Opens the output folder with the platform's default handler after the
					// export, including in Exchange and IMAP modes.
					Process.Start(this.OutputFolder);
				} catch {
				}
			}
			isRunning = false;
		}

		/// <summary>
		/// This runs on the main loop after the worker's completion event. The UI loop in
		/// StartExport sets the caption too once it sees IsBusy turn false.
		/// </summary>
		private void OnWorkCompleted(object sender, RunWorkerCompletedEventArgs e) {
			try {
				isRunning = false;
				// This branch stays unused given the doc comment above, so a user stop ends with
				// the completed text unless the export threw.
				if (e.Cancelled == true) {
					statusLabel.Text = Lang.Strings.CancelledMessage();
				} else if (e.Error != null) {
					statusLabel.Text = Lang.Strings.FailedMessage();
				} else {
					statusLabel.Text = Lang.Strings.CompletedMessage();
				}
				folderLabel.Text = Lang.Strings.Empty();
				actionButton.Label = Lang.Strings.CloseCaption();
			} catch (Exception ex) {
                // Widget errors are routed into the shared status text instead of being raised on
                // the main loop.
                this.ReportProgress(0, 0, ex.Message);
			}
		}

		/// <summary>
		/// Turns a position into a rounded percentage and stores a message capped at 50 characters
		/// plus an ellipsis. The UI loop in StartExport displays both. It runs on the worker thread
		/// and touches no widgets.
		/// </summary>
		public void ReportProgress(int current, int total, string message) {
			try {
				// For totals of 5 or fewer the previous percentage stays unchanged. For example
				// current 7 and total 20 give round(700 / 20) = 35, and current 2 and total 3
				// leave the bar where it was.
				if (total > 5) {
					progressPercent = (int)System.Math.Round((double)(100 * current) / total);
				}
			} catch {
			}

			// A 70-character subject line becomes its first 50 characters followed by the
			// ellipsis.
			if (message.Length > 50) {
				message = message.Substring(0, 50) + Lang.Strings.Ellipsis();
			}
			statusMessage = message;
		}    
    }
}
