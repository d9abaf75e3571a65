using System;
using System.IO;
using System.Xml.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.IO.Compression;
using System.Diagnostics;
using System.Collections.Specialized;
using System.Collections.Generic;
using Gtk;
using Microsoft.Exchange.WebServices.Data;
using Aspose.Email.Clients.Imap;
using EmlConverter;

namespace miveVan
{
    public class MainWindow : Gtk.Window
    {
	    /// <summary>
	    /// Set to the chosen source folder at the start of each scan; its subfolders become the
	    /// first level of the tree.
	    /// </summary>
	    DirectoryInfo rootDirectory;

		/// <summary>
		/// Replaced by WorkStart with the folder the user picks, then passed to ExportDialog as
		/// SourceRoot.
		/// </summary>
		private string sourceFolder = a.b.깬();
		/// <summary>
		/// Overwritten in the constructor before ldsl, ALC and Verify run, so the initial value is
		/// never used for file access.
		/// </summary>
		private string appDataFolder = a.b.깬();
		/// <summary>
		/// Public and rewritten by Verify on each record it checks; Merge passes it to the export
		/// dialog as Edition.
		/// </summary>
		public string LicenseStatus = a.b.깿();
		/// <summary>
		/// Not reassigned in this class: ALC posts it with its product-info request, Verify
		/// requires the license record to match it, and the license dialog receives it.
		/// </summary>
		private string productId = a.b.깣();
		/// <summary>
		/// Written only by folderClicked; Merge refuses to continue for eight of the output modes
		/// while it is null or empty.
		/// </summary>
		private string outputFolder = a.b.깬();
		/// <summary>
		/// Refreshed from the combo box's lower-cased text in both Merge and DropDown before it is
		/// compared.
		/// </summary>
		private string selectedOption = a.b.깧();
		/// <summary>
		/// Filled with the system temp path in the constructor and handed to ExportDialog as
		/// TempFolder.
		/// </summary>
		string temp;
        private Gdk.Pixbuf folderPixbuf;
        private Gdk.Pixbuf itemPixbuf;
        Gtk.ListStore fileList;
		
        private int progressWidth;
        private string progressText;
		
		/// <summary>
		/// Column indices into the TreeStore, which is always created with the types bool, Pixbuf,
		/// string in that order; changing the order there requires changing these values.
		/// </summary>
		private const int CheckColumn = 0;
		private const int IconColumn = 1;
		private const int NameColumn = 2;
		private const int ColumnCount = 3;
        
		Gtk.TreeIter rootIter;
		/// <summary>
		/// Scratch field shared by both scan overloads: each appended row overwrites it just before
		/// it is passed down as the parent of the next level, so after a scan it holds the last row
		/// added.
		/// </summary>
		Gtk.TreeIter childIter;
        /// <summary>
        /// Recreated on every scan, so iterators stored in selectedItems from an earlier scan
        /// belong to a store that is no longer shown.
        /// </summary>
        TreeStore treeStore;
        /// <summary>
        /// Shared by Merge's Exchange and IMAP branches; each branch assigns both flags from its
        /// login dialog before reading them.
        /// </summary>
        bool connected;
        bool cancelled;

        /// <summary>
        /// Receives the folder list reported by the IMAP login dialog.
        /// </summary>
        ImapFolderInfoCollection folderInfoCol;

		/// <summary>
		/// Filled by Verify from the decrypted license XML; it also keeps the whole XML text.
		/// </summary>
		private 깬.깣 licenseInfo = new 깬.깣();
		/// <summary>
		/// Filled by ALC; About reads its version and LicenseClicked reads its purchase URL.
		/// </summary>
		private 깬.AppInfo appInfo = new 깬.AppInfo();
		/// <summary>
		/// One entry per scanned folder, in depth-first order, holding the folder's full path, its
		/// tree row and its parent's row. It lists every scanned folder whatever its check state;
		/// SetChildRow uses the parent rows to find children, and Merge passes the list to the
		/// exporter.
		/// </summary>
		private List<깬.FolderEntry> selectedItems = new List<깬.FolderEntry>();

        /// <summary>
        /// Salt for the key derivation in DecryptText; any change yields a different key and IV, so
        /// existing encrypted text would no longer decrypt.
        /// </summary>
        private static readonly byte[] KeySalt = Encoding.ASCII.GetBytes("SALT_PLACEHOLDER");

        /// <summary>
        /// The widget and action fields below are created in Build, so the constructor may only
        /// touch them after Build has run.
        /// </summary>
        private global::Gtk.UIManager UIManager;
        private global::Gtk.Action _openFolder;
        private global::Gtk.Action _merge;
        private global::Gtk.Action _enterLicense;
        private global::Gtk.Action _quit;
        private global::Gtk.Action _about;
        private global::Gtk.Action _license;
        private global::Gtk.VBox vbox4;
        private global::Gtk.HBox hbox27;
        private global::Gtk.Image logoImage;
        private global::Gtk.Image image90;
        private global::Gtk.Image image92;
        private global::Gtk.Image image93;
        private global::Gtk.Image image94;
        private global::Gtk.Image image95;
        private global::Gtk.Image image96;
        private global::Gtk.Toolbar ToolBar;
        private global::Gtk.HSeparator hseparator4;
        private global::Gtk.HBox hbox29;
        private global::Gtk.Label label133;
        private global::Gtk.Label _converterNameLabel;
        private global::Gtk.Label label115;
        private global::Gtk.Label label116;
        private global::Gtk.Button _openFolderButton;
        private global::Gtk.HBox hbox1;
        private global::Gtk.Label label118;
        private global::Gtk.ScrolledWindow GtkScrolledWindow;
        private global::Gtk.TreeView _folderTreeView;
        private global::Gtk.Label label121;
        private global::Gtk.HBox hbox28;
        private global::Gtk.Label label123;
        private global::Gtk.Label _selectedFolderLabel;
        private global::Gtk.Label label125;
        private global::Gtk.HSeparator hseparator1;
        private global::Gtk.HBox hbox5;
        private global::Gtk.Label label135;
        private global::Gtk.Label label1;
        private global::Gtk.VSeparator vseparator3;
        private global::Gtk.ComboBox _comboBoxOptions;
        private global::Gtk.HSeparator hseparator2;
        private global::Gtk.HBox hbox2;
        private global::Gtk.Label label126;
        private global::Gtk.Label label127;
        private global::Gtk.VSeparator vseparator1;
        private global::Gtk.Entry txtFilesPath;
        private global::Gtk.VSeparator vseparator2;
        private global::Gtk.Button folderPathSelectButton;
        private global::Gtk.HSeparator hseparator3;
        private global::Gtk.EventBox eventbox4;
        private global::Gtk.HBox hbox24;
        private global::Gtk.Button _okButton;

        /// <summary>
        /// Build must run first because the background colours and tree setup below use the widgets
        /// it creates.
        /// </summary>
        public MainWindow() : 
                base(global::Gtk.WindowType.Toplevel)
        {
            this.Build();
            this.ModifyBg(StateType.Normal, new Gdk.Color(253, 253, 253));
            this.ToolBar.ModifyBg(StateType.Normal, new Gdk.Color(69, 199, 255));
            this.eventbox4.ModifyBg(StateType.Normal, new Gdk.Color(52, 216, 235));
            this.hbox27.ModifyBg(StateType.Normal, new Gdk.Color(255,255, 255));
            this._okButton.ModifyBg(StateType.Normal, new Gdk.Color(69, 199, 255));

            // Joins the user's Personal folder with three further path segments to form the folder
            // that holds the product-info cache and the license file.
            appDataFolder = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), a.b.깉(), a.b.꺆(), a.b.깞());

			// Created up front so ALC's File.WriteAllText has a directory to write into on first
			// start.
			if (!Directory.Exists(appDataFolder))
			{
				Directory.CreateDirectory(appDataFolder);
			}

			// License loading, product-info loading and license verification each catch their own
			// exceptions, so a failure in one does not stop the window from opening.
			ldsl();
            
            ALC();

            // Verify sets Title, replacing the title set in Build.
            Verify();
			
			temp = System.IO.Path.GetTempPath();
            
            _folderTreeView.WidthRequest = 500;
            _folderTreeView.HeadersClickable = true;

            TreeViewColumn nameColumn = new TreeViewColumn();
            nameColumn.Title = a.b.꺣();
            CellRendererText nameCell = new CellRendererText();
            nameColumn.PackStart(nameCell, true);
            nameColumn.MinWidth = 350;
            // Binds the text renderer to NameColumn, so each row shows the string stored in the
            // third store column.
            nameColumn.AddAttribute(nameCell, a.b.꺰(), NameColumn);

            // Starts empty; StartRecursiveSearching replaces this store on each scan.
            treeStore = new TreeStore(typeof(bool), typeof(Gdk.Pixbuf), typeof(string));

            TreeViewColumn col = new TreeViewColumn();
            // The toggle renderer only displays CheckColumn; it has no Toggled handler, so check
            // states change only through row activation in RowChecked.
            CellRendererToggle toggle = new CellRendererToggle();
            col.PackStart(toggle, true);
            col.AddAttribute(toggle, a.b.깡(), CheckColumn);
            col.Title = a.b.깎();
            col.Clickable = true;
            _folderTreeView.AppendColumn(col);
            // Binds the pixbuf renderer to IconColumn through an attribute name taken from a.b.
            _folderTreeView.AppendColumn(a.b.꺩(), new CellRendererPixbuf(), a.b.꺯(), IconColumn);
            _folderTreeView.AppendColumn(nameColumn);

            // ExpandAll does nothing visible here because the store has no rows yet; the scan
            // expands the tree again once it has filled it.
            _folderTreeView.Model = treeStore;
            _folderTreeView.ExpandAll();
        }

        #region Button

        /// <summary>
        /// Connected to both the merge toolbar action and the OK button. It reads the mode, rejects
        /// an empty selection, requires an output folder for the file-based modes, runs the login
        /// dialog the mode needs, and finally runs the export dialog modally.
        /// </summary>
        protected void Merge(object sender, EventArgs e)
        {
            // Both connections are locals that start null on every call, so the login dialog is
            // shown again on each merge in those modes.
            ExchangeService service = null;
            ImapClient client = null;
            // The active text is lower-cased, so every mode comparison below works on the
            // lower-case form of the combo entry.
            selectedOption = _comboBoxOptions.ActiveText.ToLower();

            // The list is empty until a source folder has been scanned; WorkStart also empties it
            // before showing its chooser.
            if (selectedItems.Count == 0)
            {
                ShowMessage(a.b.꺥(), 1);
                return;
            }
            // These are the same eight values DropDown uses to enable the output path row; the two
            // lists must be kept in step or a mode could need a folder the user cannot pick.
            if (selectedOption == a.b.깧() || selectedOption == a.b.꺋() || selectedOption == a.b.깵() || selectedOption == a.b.깟() || selectedOption == a.b.꺊() || selectedOption == a.b.깅() || selectedOption == a.b.깭() || selectedOption == a.b.꺲())
            {
                if (string.IsNullOrEmpty(outputFolder))
                {
                    ShowMessage(a.b.꺅(), 1);
                    return;
                }
            }
            // Because service is a fresh local, the null test always passes, and the Exchange
            // dialog runs whenever this mode is selected.
            if (selectedOption == a.b.꺶() && service == null)
            {
                using (ExchangeLoginDialog passwordDialog = new ExchangeLoginDialog(this))
                {
                    passwordDialog.Name = a.b.꺭();
                    passwordDialog.SetPosition(WindowPosition.CenterAlways);

                    // Run blocks until the dialog returns a response. Ok copies its results after
                    // a notice, Cancel clears everything, and any other response, such as closing
                    // the window, keeps the connection only if the dialog reports it connected.
                    int response = passwordDialog.Run();
                    if (response == (int)ResponseType.Ok)
                    {
                        ShowMessage(a.b.깑(), 1);
                        connected = passwordDialog.Connected;
                        service = passwordDialog.Service;
                        cancelled = passwordDialog.Cancelled;
                    }
                    else if (response == (int)ResponseType.Cancel)
                    {
                        connected = false;
                        service = null;
                        cancelled = true;
                    }
                    else if (passwordDialog.Connected)
                    {
                        connected = passwordDialog.Connected;
                        service = passwordDialog.Service;
                        cancelled = passwordDialog.Cancelled;
                    }
                    else
                    {
                        cancelled = true;
                        connected = false;
                        service = null;
                    }
                    passwordDialog.Destroy();
                }
				// A cancelled login ends the merge silently, while a finished but failed login
				// shows a warning first.
				if(cancelled)
				{
					return;
				}
				
                if (!connected)
                {
                    ShowMessage(a.b.꺱(), 1);
                    return;
                }
			}
            // IMAP mode: the dialog supplies the client and the folder list; its Ok and fallback
            // branches copy the same values.
            if (selectedOption == a.b.깴())
            {
                if (client == null)
                {
                    using (ImapLoginDialog mailsDialog = new ImapLoginDialog(this))
                    {
                        mailsDialog.Name = a.b.깐();
                        mailsDialog.SetPosition(WindowPosition.CenterAlways);

                        int response = mailsDialog.Run();
                        if (response == (int)ResponseType.Ok)
                        {
                            connected = mailsDialog.Connected;
                            client = mailsDialog.Client;
                            folderInfoCol = mailsDialog.Folders;
                            cancelled = mailsDialog.Cancelled;
                        }
                        else if (response == (int)ResponseType.Cancel)
                        {
                            cancelled = true;
                            connected = false;
                            client = null;
                            folderInfoCol = null;
                            cancelled = mailsDialog.Cancelled;
                        }
                        else
                        {
                            connected = mailsDialog.Connected;
                            client = mailsDialog.Client;
                            folderInfoCol = mailsDialog.Folders;
                            cancelled = mailsDialog.Cancelled;
                        }
                        mailsDialog.Destroy();
                    }
                }
				// Same exit rule as the Exchange branch: cancel returns silently, and an
				// unconnected result shows a warning.
				if (cancelled)
				{
					return;
				}

				if (!connected)
				{
					ShowMessage(a.b.꺖(), 1);
					return;
				}
			}

			// Every property is set before StartExport, then Run shows the dialog modally while
			// the export proceeds, and Destroy frees it. Exchange and Imap stay null in modes that
			// did not log in.
			using (ExportDialog jobDialog = new ExportDialog(this))
            {
				jobDialog.Name = a.b.깝();
                jobDialog.SetPosition(WindowPosition.CenterAlways);
				jobDialog.Mode = selectedOption;
                jobDialog.TempFolder = temp;
                jobDialog.Edition = LicenseStatus;
                jobDialog.SourceRoot = sourceFolder;
                jobDialog.OutputFolder = outputFolder;
                // Passes a reference to the current list; WorkStart later assigns a new list
                // rather than clearing this one, so this reference still sees the same entries.
                jobDialog.Folders = selectedItems;
                jobDialog.Exchange = service;
				// The exporter also receives the tree view itself, so it can see the rows and
				// check states that the entries in Folders point to.
				jobDialog.FolderTree = _folderTreeView;
                jobDialog.Imap = client;
                jobDialog.StartExport();
                jobDialog.Run();
                jobDialog.Destroy();
            }
        }

        #endregion
      
		/// <summary>
		/// Turns an embedded string into a license for the mail library: decrypt to Base64, unpack
		/// to XML, wrap the UTF-8 bytes in a stream and pass it to SetLicense. An exception at any
		/// stage is swallowed, and the window continues without showing a message.
		/// </summary>
		private void ldsl()
		{
            try
            {
                string licensef = a.b.꺨();
                Aspose.Email.License license = new Aspose.Email.License();
                licensef = DecryptText(licensef);
                string licenseXml = Decompress(licensef);
                // SetLicense reads from the stream, so the XML is re-encoded as UTF-8 to match how
                // Decompress decoded it.
                Stream stream = new MemoryStream(Encoding.UTF8.GetBytes(licenseXml));
                stream.Seek(0, SeekOrigin.Begin);
                license.SetLicense(stream);
                stream.Close();
            }
            catch
            {
                
            }
		}
        #region About
		
		/// <summary>
		/// Builds a fresh About dialog on each call, using the version ALC loaded and a fixed
		/// fallback when none was loaded; any exception is swallowed.
		/// </summary>
		protected void About(object sender, EventArgs e)
		{
            try
			{
				string ver = appInfo.Version();

				if (string.IsNullOrEmpty(ver))
				{
					ver = a.b.깮();
				}
				AboutDialog about = new AboutDialog();
				about.SetPosition(WindowPosition.Center);
				about.ProgramName = a.b.꺵();
				about.Version = ver;
				about.Copyright = a.b.꺦();
				about.Comments = a.b.꺵();
				about.Website = a.b.깙();
				about.Run();
				about.Destroy();
			}
            catch
			{
				
			}
		}

        /// <summary>
        /// Loads product details into appInfo. On first run it posts productId to a web address and
        /// caches the reply text in appDataFolder; later runs read the cache and make no network
        /// request. If the request fails, nothing is written, so the next start tries again.
        /// </summary>
        private void ALC()
        {
            string licAdres = a.b.깬();

			string lFile = System.IO.Path.Combine(appDataFolder, a.b.깠());
			
            if (!File.Exists(lFile))
            {
				string web = a.b.깤();
                try
                {
				    using (WebClient wc = new WebClient())
				    {
						NameValueCollection nameValueCollection = new NameValueCollection();
						nameValueCollection.Add(a.b.꺏(), productId);

                        // WebClient.UploadValues sends the name/value pair as an HTTP POST form
                        // body; the reply bytes are decoded as UTF-8 and written to the cache
                        // unchanged.
                        licAdres = Encoding.UTF8.GetString(wc.UploadValues(web, nameValueCollection));
                        File.WriteAllText(lFile, licAdres);
                    }
				}
                catch
                {
                    
                }
            }
            else
            {
                // A cached file is used as-is, so deleting it is the only way shown here to
                // trigger a new download.
                licAdres = File.ReadAllText(lFile);
            }

            try
            {
                // If the text is not valid XML, Parse throws, the catch swallows it, and appInfo
                // keeps whatever it already held.
                XDocument doc = XDocument.Parse(licAdres);
                if (doc != null)
                {
                    // Elements on the document itself only checks the root element, so this loop
                    // handles at most one record: the root, if it has the expected name.
                    foreach (var rec in doc.Elements(a.b.꺺()))
                    {
                        // Each Element lookup throws if that child is missing; the exception then
                        // skips the remaining setters, so the order of these calls decides which
                        // fields still get filled.
                        appInfo.SetProductName(rec.Element(a.b.깕()).Value);
                        appInfo.SetVersion(rec.Element(a.b.꺙()).Value);
                        appInfo.SetPurchaseUrl(rec.Element(a.b.꺮()).Value);
                        appInfo.SetReleaseDate(rec.Element(a.b.깹()).Value);
                        appInfo.SetDownloadUrl(rec.Element(a.b.깃()).Value);
                        appInfo.SetHelpUrl(rec.Element(a.b.껁()).Value);
                        appInfo.SetSupportEmail(rec.Element(a.b.깪()).Value);
                        appInfo.SetWebsite(rec.Element(a.b.꺛()).Value);
                        appInfo.SetPrice(rec.Element(a.b.깢()).Value);
                        appInfo.SetDescription(rec.Element(a.b.깜()).Value);
                    }
                }
            }
            catch
            {
                
            }
        }

        /// <summary>
        /// Reads the license file from appDataFolder, decrypts and unpacks it to XML, copies each
        /// record into licenseInfo and decides LicenseStatus and the window title. Any exception,
        /// such as a wrong key, bad Base64 or a missing element, is swallowed, leaving
        /// LicenseStatus and Title as they were.
        /// </summary>
        private void Verify()
        {
            try
            {
                string lFile = System.IO.Path.Combine(appDataFolder, a.b.까());
			
                if (File.Exists(lFile))
                {
                    string licAdres = File.ReadAllText(lFile);
                    licAdres = DecryptText(licAdres);
                    string proxyResponse = Decompress(licAdres);

                    string lMail = a.b.깬();

					XDocument doc = XDocument.Parse(proxyResponse);

                    if (doc != null)
                    {
                        // Unlike ALC, this walks the children of the root element; with several
                        // matching records each one overwrites licenseInfo, so the last record
                        // decides the outcome.
                        foreach (var rec in doc.Root.Elements(a.b.꺈()))
                        {
                            licenseInfo.깬(rec.Element(a.b.꺂()).Value.ToString());
                            licenseInfo.깿(rec.Element(a.b.깚()).Value.ToString());
                            licenseInfo.m(rec.Element(a.b.꺀()).Value.ToString());
                            licenseInfo.깧(rec.Element(a.b.꺤()).Value.ToString());
                            licenseInfo.깉(rec.Element(a.b.꺍()).Value.ToString());
                            licenseInfo.꺆(rec.Element(a.b.꺴()).Value.ToString());
                            licenseInfo.깞(rec.Element(a.b.꺓()).Value.ToString());
                            licenseInfo.꺣(rec.Element(a.b.깈()).Value.ToString());

                            // The expected key is a fixed string, then four stored fields, then
                            // the same fixed string, lower-cased, hashed with MD5String and
                            // upper-cased. Lower-casing first means the case of the fields does
                            // not matter, while the stored key must match the upper-case result
                            // exactly, since == compares ordinally.
                            lMail = a.b.꺑() + licenseInfo.깬() + licenseInfo.깉() + licenseInfo.꺆() + licenseInfo.깞() + a.b.꺑();
                            lMail = lMail.ToLower();
                            lMail = MD5String(lMail);
                            lMail = lMail.ToUpper();

                            licenseInfo.꺰(rec.Element(a.b.깖()).Value.ToString());
                            // Keeps the whole decrypted XML text in licenseInfo alongside the
                            // parsed fields.
                            licenseInfo.깡(proxyResponse);

                            // All three must hold: the element read just above equals a fixed
                            // value, the stored key equals the computed hash, and the first field
                            // equals productId. Otherwise the status field is overwritten with a
                            // different fixed value and LicenseStatus falls back to its default.
                            if (licenseInfo.꺰() == a.b.꺬() && licenseInfo.꺣() == lMail && licenseInfo.깬() == productId)
                            {
                                licenseInfo.꺰(a.b.꺬());
                                LicenseStatus = a.b.꺹();
                            }
                            else
                            {
                                licenseInfo.꺰(a.b.깽());
                                LicenseStatus = a.b.깿();
                            }
                        }
                    }
                }

                // Picks between two titles: only a status equal to the value set by a successful
                // check above gives the first, and any other or null status gives the second.
                if (licenseInfo != null)
                {
                    if (licenseInfo.꺰() != null)
                    {
                        if (licenseInfo.꺰() == a.b.꺬())
                        {
							Title = a.b.깶();
                        }
                        else
                        {
							Title = a.b.깘();
                        }
                    }
                    else
                    {
						Title = a.b.깘();
                    }
                }
                else
                {
                    Title = a.b.깘();
                }
            }
            catch
            {
                
            }
        }
        /// <summary>
        /// Applies a string replacement, decodes Base64 and decrypts with AES. Key and IV come from
        /// one PBKDF2 (Rfc2898DeriveBytes) stream over a password and KeySalt: the first 32 bytes
        /// give a 256-bit key and the next 16 the IV, because successive GetBytes calls continue
        /// the same stream. A wrong key or corrupt input throws, and both callers swallow that.
        /// </summary>
        private static string DecryptText(string text)
        {
            string password = a.b.깒();
            // Runs before Base64 decoding so the input may contain a substitute for a character
            // that Convert.FromBase64String would reject.
            text = text.Replace(a.b.깥(), a.b.꺔());
            byte[] cipherBytes = Convert.FromBase64String(text);
            using (Aes aes = Aes.Create())
            {
                Rfc2898DeriveBytes keyBytes = new Rfc2898DeriveBytes(password, KeySalt);
                aes.Key = keyBytes.GetBytes(32);
                aes.IV = keyBytes.GetBytes(16);
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    using (CryptoStream cryptoStream = new CryptoStream(memoryStream, aes.CreateDecryptor(), CryptoStreamMode.Write))
                    {
                        cryptoStream.Write(cipherBytes, 0, cipherBytes.Length);
                        // Closing the CryptoStream flushes and unpads the final block into
                        // memoryStream; reading before this would miss the last block.
                        // MemoryStream.ToArray still works after the stream is closed.
                        cryptoStream.Close();
                    }
                    // The plaintext is read as UTF-16 little-endian (Encoding.Unicode), so the
                    // encrypting side must have encoded it the same way; both callers then treat
                    // the result as Base64 for Decompress.
                    text = Encoding.Unicode.GetString(memoryStream.ToArray());
                }
            }
            return text;
        }
        /// <summary>
        /// Expects Base64 of a 4-byte length prefix followed by GZip data, and returns the unpacked
        /// bytes decoded as UTF-8. Input shorter than four bytes makes BitConverter throw.
        /// </summary>
        private string Decompress(string compressedText)
        {
            byte[] compressed = Convert.FromBase64String(compressedText);
            using (MemoryStream memoryStream = new MemoryStream())
            {
                // BitConverter uses the machine's byte order, on common platforms little-endian: a
                // prefix of 0x20 0x00 0x00 0x00 gives 32, so a 32-byte buffer receives the
                // decompressed text.
                int outputLength = BitConverter.ToInt32(compressed, 0);

                // Copies only the bytes after the prefix, so the GZip reader sees the compressed
                // data from its first byte.
                memoryStream.Write(compressed, 4, compressed.Length - 4);

                byte[] buffer = new byte[outputLength];

                // Rewinds after writing; otherwise GZipStream would start at the end of the data
                // and read nothing.
                memoryStream.Position = 0;

                using (GZipStream gZipStream = new GZipStream(memoryStream, CompressionMode.Decompress))
                {
                    gZipStream.Read(buffer, 0, buffer.Length);
                }
                return Encoding.UTF8.GetString(buffer);
            }
        }

        /// <summary>
        /// Hashes the string's bytes in Encoding.Default, so non-ASCII characters give bytes that
        /// depend on the runtime's default encoding. Each of the 16 hash bytes is formatted with
        /// the same format string and appended in order.
        /// </summary>
        private string MD5String(string val)
        {
            MD5 md5 = System.Security.Cryptography.MD5.Create();
            byte[] computedHash = md5.ComputeHash(Encoding.Default.GetBytes(val));
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < computedHash.Length; i++)
            {
                sb.Append(computedHash[i].ToString(a.b.깊()));
            }
            return sb.ToString();
        }
		
		#endregion
        #region selectButton

        /// <summary>
        /// Connected to both the open-folder toolbar action and the open-folder button. The
        /// selection list is replaced before the chooser opens, so cancelling the chooser leaves an
        /// empty list and Merge then reports that nothing is selected.
        /// </summary>
        protected void WorkStart(object sender, EventArgs e)
        {
			selectedItems = new List<깬.FolderEntry>();
            FileChooserDialog fileChooser = new FileChooserDialog(a.b.꺾(), null, FileChooserAction.SelectFolder);
            fileChooser.AddButton(Gtk.Stock.Cancel, ResponseType.Cancel);
            fileChooser.AddButton(Gtk.Stock.SelectAll, ResponseType.Ok);
            fileChooser.DefaultResponse = ResponseType.Ok;
            fileChooser.SelectMultiple = false;
            if (fileChooser.Run() == (int)ResponseType.Ok)
			{
                sourceFolder = fileChooser.Filename;
                _selectedFolderLabel.Text = a.b.꺜() + sourceFolder;
				// The store argument is replaced inside the called method, so the value passed
				// here has no effect.
				StartRecursiveSearching(treeStore);
            }
            fileChooser.Destroy();
        }

        /// <summary>
        /// This our main method to recursive directory crawl.
        /// </summary>
		private void StartRecursiveSearching(TreeStore tree)
		{
            if (!string.IsNullOrEmpty(sourceFolder))
            {
                treeStore = new TreeStore(typeof(bool), typeof(Gdk.Pixbuf), typeof(string));
                _folderTreeView.Model = treeStore;
                tree = treeStore;

                // Every row starts checked, and the root row shows a fixed label rather than the
                // folder's name.
                TreeIter root = tree.AppendValues(true, global::Stetic.IconLoader.LoadIcon(this, a.b.꺽(), IconSize.Menu), a.b.꺟());
                rootDirectory = new DirectoryInfo(sourceFolder);
                깬.FolderEntry rtfld = new 깬.FolderEntry();
                rtfld.SetFullPath(sourceFolder);
                rtfld.SetIter(root);
                // The root entry is its own parent; SetChildRow skips entries whose row equals the
                // row being changed, so the root is never treated as its own child.
                rtfld.SetParent(root);
                this.selectedItems.Add(rtfld);

                // This loop has no try of its own, so an exception from listing the top folder
                // reaches WorkStart; deeper levels catch theirs in the overload below.
                foreach (DirectoryInfo directoryInfo in rootDirectory.GetDirectories())
				{
                    if (!directoryInfo.Name.StartsWith(a.b.꺡()))
					{
						string display_name = directoryInfo.Name;

						childIter = tree.AppendValues(root, true, global::Stetic.IconLoader.LoadIcon(this, a.b.꺽(), IconSize.Menu), display_name);
						깬.FolderEntry sfld = new 깬.FolderEntry();
						sfld.SetFullPath(directoryInfo.FullName);
                        sfld.SetIter(childIter);
                        
                        sfld.SetParent(root);
						this.selectedItems.Add(sfld);
						// Each first-level row's iterator becomes the parent for the next level.
						StartRecursiveSearching(tree, directoryInfo, childIter);
					}
                }
                // Expands the whole tree so every scanned folder is visible right away.
                _folderTreeView.ExpandAll();
            }

        }
        /// <summary>
        /// Adds the subfolders of currentFolder under the given row and recurses. Each call has its
        /// own try, so a folder that cannot be listed only loses its own subtree, and its siblings
        /// and ancestors continue normally.
        /// </summary>
        private void StartRecursiveSearching(TreeStore tree, DirectoryInfo currentFolder, Gtk.TreeIter root)
        {
            try
            {
                foreach (DirectoryInfo dFld in currentFolder.GetDirectories())
                {
                    if (!dFld.Name.StartsWith(a.b.꺡()))
                    {
                        string display_name = dFld.Name;

                        // The same prefix rule as the top level hides matching folders and
                        // everything beneath them.
                        childIter = tree.AppendValues(root, true, global::Stetic.IconLoader.LoadIcon(this, a.b.꺽(), IconSize.Menu), display_name);
                        깬.FolderEntry fld = new 깬.FolderEntry();
                        fld.SetFullPath(dFld.FullName);
                        fld.SetIter(childIter);
                        fld.SetParent(root);
                        selectedItems.Add(fld);
                        StartRecursiveSearching(tree, dFld, childIter);
                    }
                }
            }
            catch
            {
            }
        }


        #endregion

        #region Menu
		
		/// <summary>
		/// Setting RetVal to true stops GTK's default destroy handling; Application.Quit ends the
		/// main loop instead.
		/// </summary>
		protected void OnDeleteEvent(object sender, DeleteEventArgs args)
        {
			Application.Quit();
            args.RetVal = true;
        }

		protected void QuitApp(object sender, EventArgs e)
        {
            Application.Quit();
        }

		#endregion

        /// <summary>
        /// Always shows a modal warning with a Close button and blocks until it is dismissed.
        /// </summary>
        private void ShowMessage(string message, int type = 0)
        {
            MessageDialog md = new MessageDialog(this, DialogFlags.DestroyWithParent, MessageType.Warning, ButtonsType.Close, message);
            md.Run();
            md.Destroy();
        }

		/// <summary>
		/// Sets the check box of every descendant of iter. It scans all of selectedItems for
		/// entries whose parent is iter, sets each one, and recurses for those that have children.
		/// Stored iterators remain usable because a GTK TreeStore keeps its iterators valid while
		/// rows are not removed. Example: unchecking A in root→A→A1 finds A1 (parent A), clears it,
		/// and stops because A1 has no child.
		/// </summary>
		private void SetChildRow(TreeIter iter, bool check)
		{
            foreach (깬.FolderEntry fld in selectedItems) 
            {
                if (fld.Parent().Equals(iter) && !fld.Iter().Equals(iter))
                {
                    _folderTreeView.Model.SetValue(fld.Iter(), CheckColumn, check);

                    if (_folderTreeView.Model.IterHasChild(fld.Iter()))
                    {
                        SetChildRow(fld.Iter(), check);
                    }
                }
            }
		}


		#region TREE
		
		/// <summary>
		/// Handles row activation (double-click or Enter) as a check toggle, because the toggle
		/// renderer itself is not connected. The cell's string form is compared with a fixed value:
		/// on a match the row and all its descendants are cleared, otherwise they are all checked.
		/// Exceptions are shown as a warning.
		/// </summary>
		protected void RowChecked(object sender, RowActivatedArgs args)
		{
			TreeView tree = (TreeView) sender;

			TreeIter selected;

			if(tree.Model.GetIter(out selected, args.Path))
			{
				try
				{
					if(tree.Model.GetValue(selected, CheckColumn).ToString() == a.b.깄())
                    {
                        tree.Model.SetValue(selected, CheckColumn, false);
                        if (tree.Model.IterHasChild(selected))
                        {
                            SetChildRow(selected, false);
                        }
                    }
                    else
                    {
                        tree.Model.SetValue(selected, CheckColumn, true);
                        if (tree.Model.IterHasChild(selected))
                        {
                            SetChildRow(selected, true);
                        }
                    }
				}
                catch (System.Exception ex)
				{
					ShowMessage(ex.Message, 1);
				}
			}
		}
		#endregion

        #region Help

        /// <summary>
        /// Opens the purchase URL through Process.Start only when ALC has supplied one; no dialog
        /// appears otherwise.
        /// </summary>
        protected void LicenseClicked(object sender, EventArgs e)
        {
			if (appInfo != null && appInfo.PurchaseUrl() != null)
			{
				Process.Start(appInfo.PurchaseUrl());
			}
        }


		#endregion

		#region License

        /// <summary>
        /// Gives the license dialog the product id and the app data folder, runs it modally, and
        /// then calls Verify whatever the response, so the title and LicenseStatus reflect the
        /// license file as it is after the dialog closes.
        /// </summary>
        protected void LicenseButton_Clicked(object sender, EventArgs e)
        {
            using (깬.깞 licenseDialog = new 깬.깞(this))
            {
				licenseDialog.Name = a.b.꺗();
                licenseDialog.SetPosition(WindowPosition.CenterAlways);
				licenseDialog.깬(productId);
				licenseDialog.깣(appDataFolder);
                licenseDialog.Run();
                licenseDialog.Destroy();
            }
			Verify();
        }

		#endregion

        #region Formatted Text

        private void Progress(int val, int max, string txt)
        {
            try
            {
                if (max > 5)
				{
                    progressWidth = (int)Math.Round ((double)(100 * val) / max);
				}
            }
            catch
            {
            }
			
            progressText = txt;
        }
        #endregion

		#region DropDown
        /// <summary>
        /// Enables the output path row (entry and browse button) only for the eight modes that
        /// Merge requires an output folder for. Build sets the first item active before this
        /// handler is connected, so it does not run at start-up and the row starts enabled.
        /// </summary>
        protected void DropDown(object sender, EventArgs e)
        {
            selectedOption = _comboBoxOptions.ActiveText.ToLower();

            if (selectedOption == a.b.깧() || selectedOption == a.b.꺋() || selectedOption == a.b.깵() || selectedOption == a.b.깟() || selectedOption == a.b.꺊() || selectedOption == a.b.깅() || selectedOption == a.b.깭() || selectedOption == a.b.꺲())
            {
                hbox2.Sensitive = true;
            }
            else
            {
                hbox2.Sensitive = false;
            }
        }
		#endregion

		#region folderClicked
        /// <summary>
        /// Only this handler writes outputFolder; text typed directly into the editable path entry
        /// is shown but not used by Merge.
        /// </summary>
        protected void folderClicked(object sender, EventArgs e)
        {
            FileChooserDialog fileChooserDialog = new FileChooserDialog(a.b.깍(), null, FileChooserAction.SelectFolder);
            fileChooserDialog.AddButton(Gtk.Stock.Cancel, ResponseType.Cancel);
            fileChooserDialog.AddButton(Gtk.Stock.Open, ResponseType.Ok);
            fileChooserDialog.DefaultResponse = ResponseType.Ok;
            fileChooserDialog.SelectMultiple = false;
            if (fileChooserDialog.Run() == (int)ResponseType.Ok)
            {
                txtFilesPath.Text = fileChooserDialog.Filename;
                outputFolder = fileChooserDialog.Filename;
            }
            fileChooserDialog.Destroy();
        }
		#endregion

		#region Generated BUILD
        /// <summary>
        /// Creates the actions, lays the widgets into one vertical box in the Position order set on
        /// each child, shows them, and connects the signal handlers last, so none of them fire
        /// while the window is being built.
        /// </summary>
        protected virtual void Build()
        {
            global::Stetic.Gui.Initialize(this);
            UIManager = new global::Gtk.UIManager();
            global::Gtk.ActionGroup w1 = new global::Gtk.ActionGroup(a.b.깔());
            _openFolder = new global::Gtk.Action(a.b.깏(), Mono.Unix.Catalog.GetString(a.b.깲()), null, a.b.꺉());
            _openFolder.ShortLabel = Mono.Unix.Catalog.GetString(a.b.깲());
            w1.Add(_openFolder, null);
            _merge = new global::Gtk.Action(a.b.깛(), Mono.Unix.Catalog.GetString(a.b.꺳()), null, a.b.꺐());
            _merge.ShortLabel = Mono.Unix.Catalog.GetString(a.b.꺳());
            w1.Add(_merge, null);
            _enterLicense = new global::Gtk.Action(a.b.꺧(), Mono.Unix.Catalog.GetString(a.b.꺢()), null, a.b.꺝());
            _enterLicense.ShortLabel = Mono.Unix.Catalog.GetString(a.b.꺢());
            w1.Add(_enterLicense, null);
            _quit = new global::Gtk.Action(a.b.꺷(), Mono.Unix.Catalog.GetString(a.b.깗()), null, a.b.깼());
            _quit.ShortLabel = Mono.Unix.Catalog.GetString(a.b.깗());
            w1.Add(_quit, null);
            _about = new global::Gtk.Action(a.b.꺇(), Mono.Unix.Catalog.GetString(a.b.깱()), null, a.b.깾());
            _about.ShortLabel = Mono.Unix.Catalog.GetString(a.b.꺞());
            w1.Add(_about, null);
            _license = new global::Gtk.Action(a.b.깷(), Mono.Unix.Catalog.GetString(a.b.꺿()), null, a.b.꺚());
            _license.ShortLabel = Mono.Unix.Catalog.GetString(a.b.꺌());
            w1.Add(_license, null);
            // Adding the manager's accelerator group lets the actions' keyboard shortcuts work in
            // this window.
            this.UIManager.InsertActionGroup(w1, 0);
            this.AddAccelGroup(this.UIManager.AccelGroup);
            this.Name = a.b.깯();
            // The title set here is replaced by Verify when the constructor runs.
            this.Title = Mono.Unix.Catalog.GetString(a.b.깯());
            this.WindowPosition = global::Gtk.WindowPosition.CenterAlways;
            this.Resizable = false;
            this.AllowGrow = false;
            this.DefaultWidth = 688;
            this.DefaultHeight = 644;
            this.vbox4 = new global::Gtk.VBox();
            this.vbox4.Name = a.b.깇();
            // Container child vbox4.Gtk.Box+BoxChild
            this.hbox27 = new global::Gtk.HBox();
            this.hbox27.Name = a.b.꺼();
            // Container child hbox27.Gtk.Box+BoxChild
            this.logoImage = new global::Gtk.Image();
            this.logoImage.Name = a.b.깦();
            this.logoImage.Pixbuf = global::Gdk.Pixbuf.LoadFromResource(a.b.꺃());
            this.hbox27.Add(this.logoImage);
            // Each child's packing is set through its BoxChild after Add; Position sets its order
            // within the box, and Expand and Fill false keep it at its natural size.
            global::Gtk.Box.BoxChild w7 = ((global::Gtk.Box.BoxChild)(this.hbox27[this.logoImage]));
            w7.Position = 0;
            w7.Expand = false;
            w7.Fill = false;
            // Container child hbox27.Gtk.Box+BoxChild
            this.image90 = new global::Gtk.Image();
            this.image90.Name = a.b.깓();
            this.image90.Pixbuf = global::Gdk.Pixbuf.LoadFromResource(a.b.꺕());
            this.hbox27.Add(this.image90);
            global::Gtk.Box.BoxChild w8 = ((global::Gtk.Box.BoxChild)(this.hbox27[this.image90]));
            w8.Position = 1;
            w8.Expand = false;
            w8.Fill = false;
            // Container child hbox27.Gtk.Box+BoxChild
            this.image92 = new global::Gtk.Image();
            this.image92.Name = a.b.깳();
            this.image92.Pixbuf = global::Gdk.Pixbuf.LoadFromResource(a.b.깸());
            this.hbox27.Add(this.image92);
            global::Gtk.Box.BoxChild w9 = ((global::Gtk.Box.BoxChild)(this.hbox27[this.image92]));
            w9.Position = 2;
            w9.Expand = false;
            w9.Fill = false;
            // Container child hbox27.Gtk.Box+BoxChild
            this.image93 = new global::Gtk.Image();
            this.image93.Name = a.b.꺘();
            this.image93.Pixbuf = global::Gdk.Pixbuf.LoadFromResource(a.b.깂());
            this.hbox27.Add(this.image93);
            global::Gtk.Box.BoxChild w10 = ((global::Gtk.Box.BoxChild)(this.hbox27[this.image93]));
            w10.Position = 3;
            w10.Expand = false;
            w10.Fill = false;
            // Container child hbox27.Gtk.Box+BoxChild
            this.image94 = new global::Gtk.Image();
            this.image94.Name = a.b.꺄();
            this.image94.Pixbuf = global::Gdk.Pixbuf.LoadFromResource(a.b.깂());
            this.hbox27.Add(this.image94);
            global::Gtk.Box.BoxChild w11 = ((global::Gtk.Box.BoxChild)(this.hbox27[this.image94]));
            w11.Position = 4;
            w11.Expand = false;
            w11.Fill = false;
            // Container child hbox27.Gtk.Box+BoxChild
            this.image95 = new global::Gtk.Image();
            this.image95.Name = a.b.깋();
            this.image95.Pixbuf = global::Gdk.Pixbuf.LoadFromResource(a.b.깂());
            this.hbox27.Add(this.image95);
            global::Gtk.Box.BoxChild w12 = ((global::Gtk.Box.BoxChild)(this.hbox27[this.image95]));
            w12.Position = 5;
            w12.Expand = false;
            w12.Fill = false;
            // Container child hbox27.Gtk.Box+BoxChild
            this.image96 = new global::Gtk.Image();
            this.image96.Name = a.b.꺸();
            this.image96.Pixbuf = global::Gdk.Pixbuf.LoadFromResource(a.b.깂());
            this.hbox27.Add(this.image96);
            global::Gtk.Box.BoxChild w13 = ((global::Gtk.Box.BoxChild)(this.hbox27[this.image96]));
            w13.Position = 6;
            w13.Expand = false;
            w13.Fill = false;
            this.vbox4.Add(this.hbox27);
            global::Gtk.Box.BoxChild w14 = ((global::Gtk.Box.BoxChild)(this.vbox4[this.hbox27]));
            w14.Position = 0;
            w14.Expand = false;
            w14.Fill = false;
            // Container child vbox4.Gtk.Box+BoxChild
            this.UIManager.AddUiFromString(a.b.깺());
            this.ToolBar = ((global::Gtk.Toolbar)(this.UIManager.GetWidget(a.b.깻())));
            this.ToolBar.Name = a.b.깨();
            this.ToolBar.ShowArrow = false;
            this.ToolBar.ToolbarStyle = global::Gtk.ToolbarStyle.Both;
            this.ToolBar.IconSize = global::Gtk.IconSize.LargeToolbar;
            this.vbox4.Add(this.ToolBar);
            global::Gtk.Box.BoxChild w15 = ((global::Gtk.Box.BoxChild)(this.vbox4[this.ToolBar]));
            w15.Position = 1;
            w15.Expand = false;
            w15.Fill = false;
            // Container child vbox4.Gtk.Box+BoxChild
            this.hseparator4 = new global::Gtk.HSeparator();
            this.hseparator4.Name = a.b.껀();
            this.vbox4.Add(this.hseparator4);
            global::Gtk.Box.BoxChild w16 = ((global::Gtk.Box.BoxChild)(this.vbox4[this.hseparator4]));
            w16.Position = 2;
            w16.Expand = false;
            w16.Fill = false;
            // Container child vbox4.Gtk.Box+BoxChild
            this.hbox29 = new global::Gtk.HBox();
            this.hbox29.Name = a.b.깩();
            this.hbox29.Spacing = 3;
            this.hbox29.BorderWidth = ((uint)(8));
            // Container child hbox29.Gtk.Box+BoxChild
            this.label133 = new global::Gtk.Label();
            this.label133.Name = a.b.꺻();
            this.label133.LabelProp = Mono.Unix.Catalog.GetString(a.b.꺫());
            this.hbox29.Add(this.label133);
            global::Gtk.Box.BoxChild w17 = ((global::Gtk.Box.BoxChild)(this.hbox29[this.label133]));
            w17.Position = 0;
            w17.Expand = false;
            w17.Fill = false;
            // Container child hbox29.Gtk.Box+BoxChild
            this._converterNameLabel = new global::Gtk.Label();
            this._converterNameLabel.Name = a.b.꺁();
            this._converterNameLabel.LabelProp = a.b.깰();
            this.hbox29.Add(this._converterNameLabel);
            global::Gtk.Box.BoxChild w18 = ((global::Gtk.Box.BoxChild)(this.hbox29[this._converterNameLabel]));
            w18.Position = 1;
            w18.Expand = false;
            w18.Fill = false;
            // Container child hbox29.Gtk.Box+BoxChild
            this.label115 = new global::Gtk.Label();
            this.label115.Name = a.b.꺒();
            this.label115.LabelProp = Mono.Unix.Catalog.GetString(a.b.깆());
            this.hbox29.Add(this.label115);
            global::Gtk.Box.BoxChild w19 = ((global::Gtk.Box.BoxChild)(this.hbox29[this.label115]));
            w19.Position = 2;
            w19.Expand = false;
            w19.Fill = false;
            // Container child hbox29.Gtk.Box+BoxChild
            this.label116 = new global::Gtk.Label();
            this.label116.Name = a.b.꺎();
            this.label116.LabelProp = Mono.Unix.Catalog.GetString(a.b.꺫());
            this.hbox29.Add(this.label116);
            global::Gtk.Box.BoxChild w20 = ((global::Gtk.Box.BoxChild)(this.hbox29[this.label116]));
            // End-packed children are laid out from the right edge, so the open-folder button and
            // this label sit at the far right of the row.
            w20.PackType = global::Gtk.PackType.End;
            w20.Position = 3;
            w20.Expand = false;
            w20.Fill = false;
            // Container child hbox29.Gtk.Box+BoxChild
            this._openFolderButton = new global::Gtk.Button();
            this._openFolderButton.CanFocus = true;
            this._openFolderButton.Name = a.b.꺠();
            this._openFolderButton.UseUnderline = true;
            this._openFolderButton.Xalign = 0.2F;
            this._openFolderButton.BorderWidth = ((uint)(1));
            this._openFolderButton.Label = Mono.Unix.Catalog.GetString(a.b.꺪());
            global::Gtk.Image w21 = new global::Gtk.Image();
            w21.Pixbuf = global::Stetic.IconLoader.LoadIcon(this, a.b.꺽(), global::Gtk.IconSize.Menu);
            this._openFolderButton.Image = w21;
            this.hbox29.Add(this._openFolderButton);
            global::Gtk.Box.BoxChild w22 = ((global::Gtk.Box.BoxChild)(this.hbox29[this._openFolderButton]));
            w22.PackType = global::Gtk.PackType.End;
            w22.Position = 4;
            w22.Expand = false;
            w22.Fill = false;
            w22.Padding = ((uint)(3));
            this.vbox4.Add(this.hbox29);
            global::Gtk.Box.BoxChild w23 = ((global::Gtk.Box.BoxChild)(this.vbox4[this.hbox29]));
            w23.Position = 3;
            w23.Expand = false;
            w23.Fill = false;
            // Container child vbox4.Gtk.Box+BoxChild
            this.hbox1 = new global::Gtk.HBox();
            this.hbox1.Name = a.b.깿깬();
            this.hbox1.Spacing = 6;
            // Container child hbox1.Gtk.Box+BoxChild
            this.label118 = new global::Gtk.Label();
            this.label118.Name = a.b.깿깿();
            this.label118.LabelProp = Mono.Unix.Catalog.GetString(a.b.꺫());
            this.hbox1.Add(this.label118);
            global::Gtk.Box.BoxChild w24 = ((global::Gtk.Box.BoxChild)(this.hbox1[this.label118]));
            w24.Position = 0;
            w24.Expand = false;
            w24.Fill = false;
            // Container child hbox1.Gtk.Box+BoxChild
            this.GtkScrolledWindow = new global::Gtk.ScrolledWindow();
            this.GtkScrolledWindow.Name = a.b.깿깣();
            this.GtkScrolledWindow.ShadowType = global::Gtk.ShadowType.In;
            // Container child GtkScrolledWindow.Gtk.Container+ContainerChild
            this._folderTreeView = new global::Gtk.TreeView();
            this._folderTreeView.HeightRequest = 250;
            this._folderTreeView.CanFocus = true;
            this._folderTreeView.Name = a.b.깿깧();
            // Headers stay hidden here even though the constructor gives columns titles and makes
            // headers clickable.
            this._folderTreeView.HeadersVisible = false;
            this._folderTreeView.SearchColumn = 0;
            this.GtkScrolledWindow.Add(this._folderTreeView);
            this.hbox1.Add(this.GtkScrolledWindow);
            global::Gtk.Box.BoxChild w26 = ((global::Gtk.Box.BoxChild)(this.hbox1[this.GtkScrolledWindow]));
            w26.Position = 1;
            // Container child hbox1.Gtk.Box+BoxChild
            this.label121 = new global::Gtk.Label();
            this.label121.Name = a.b.깿깉();
            this.label121.LabelProp = Mono.Unix.Catalog.GetString(a.b.꺫());
            this.hbox1.Add(this.label121);
            global::Gtk.Box.BoxChild w27 = ((global::Gtk.Box.BoxChild)(this.hbox1[this.label121]));
            w27.Position = 2;
            w27.Expand = false;
            w27.Fill = false;
            this.vbox4.Add(this.hbox1);
            global::Gtk.Box.BoxChild w28 = ((global::Gtk.Box.BoxChild)(this.vbox4[this.hbox1]));
            w28.Position = 4;
            w28.Expand = false;
            w28.Fill = false;
            // Container child vbox4.Gtk.Box+BoxChild
            this.hbox28 = new global::Gtk.HBox();
            this.hbox28.Name = a.b.깿꺆();
            this.hbox28.Spacing = 6;
            this.hbox28.BorderWidth = ((uint)(6));
            // Container child hbox28.Gtk.Box+BoxChild
            this.label123 = new global::Gtk.Label();
            this.label123.Name = a.b.깿깞();
            this.label123.LabelProp = Mono.Unix.Catalog.GetString(a.b.꺫());
            this.hbox28.Add(this.label123);
            global::Gtk.Box.BoxChild w29 = ((global::Gtk.Box.BoxChild)(this.hbox28[this.label123]));
            w29.Position = 0;
            w29.Expand = false;
            w29.Fill = false;
            // Container child hbox28.Gtk.Box+BoxChild
            this._selectedFolderLabel = new global::Gtk.Label();
            this._selectedFolderLabel.Name = a.b.깿꺣();
            this._selectedFolderLabel.Xalign = 0.02F;
            this._selectedFolderLabel.LabelProp = Mono.Unix.Catalog.GetString(a.b.깿꺰());
            this.hbox28.Add(this._selectedFolderLabel);
            global::Gtk.Box.BoxChild w30 = ((global::Gtk.Box.BoxChild)(this.hbox28[this._selectedFolderLabel]));
            w30.Position = 1;
            w30.Expand = false;
            w30.Fill = false;
            // Container child hbox28.Gtk.Box+BoxChild
            this.label125 = new global::Gtk.Label();
            this.label125.Name = a.b.깿깡();
            this.label125.LabelProp = Mono.Unix.Catalog.GetString(a.b.꺫());
            this.hbox28.Add(this.label125);
            global::Gtk.Box.BoxChild w31 = ((global::Gtk.Box.BoxChild)(this.hbox28[this.label125]));
            w31.Position = 2;
            w31.Expand = false;
            w31.Fill = false;
            this.vbox4.Add(this.hbox28);
            global::Gtk.Box.BoxChild w32 = ((global::Gtk.Box.BoxChild)(this.vbox4[this.hbox28]));
            w32.Position = 5;
            w32.Expand = false;
            w32.Fill = false;
            // Container child vbox4.Gtk.Box+BoxChild
            this.hseparator1 = new global::Gtk.HSeparator();
            this.hseparator1.Name = a.b.깿깎();
            this.vbox4.Add(this.hseparator1);
            global::Gtk.Box.BoxChild w33 = ((global::Gtk.Box.BoxChild)(this.vbox4[this.hseparator1]));
            w33.Position = 6;
            w33.Expand = false;
            w33.Fill = false;
            w33.Padding = ((uint)(5));
            // Container child vbox4.Gtk.Box+BoxChild
            this.hbox5 = new global::Gtk.HBox();
            this.hbox5.Name = a.b.깿꺩();
            this.hbox5.Spacing = 3;
            this.hbox5.BorderWidth = ((uint)(6));
            // Container child hbox5.Gtk.Box+BoxChild
            this.label135 = new global::Gtk.Label();
            this.label135.Name = a.b.깿꺯();
            this.label135.LabelProp = Mono.Unix.Catalog.GetString(a.b.꺫());
            this.hbox5.Add(this.label135);
            global::Gtk.Box.BoxChild w34 = ((global::Gtk.Box.BoxChild)(this.hbox5[this.label135]));
            w34.Position = 0;
            w34.Expand = false;
            w34.Fill = false;
            // Container child hbox5.Gtk.Box+BoxChild
            this.label1 = new global::Gtk.Label();
            this.label1.Name = a.b.깿꺥();
            this.label1.Xalign = 0.02F;
            this.label1.LabelProp = Mono.Unix.Catalog.GetString(a.b.깿꺋());
            this.hbox5.Add(this.label1);
            global::Gtk.Box.BoxChild w35 = ((global::Gtk.Box.BoxChild)(this.hbox5[this.label1]));
            w35.Position = 1;
            w35.Expand = false;
            w35.Fill = false;
            // Container child hbox5.Gtk.Box+BoxChild
            this.vseparator3 = new global::Gtk.VSeparator();
            this.vseparator3.Name = a.b.깿깵();
            this.hbox5.Add(this.vseparator3);
            global::Gtk.Box.BoxChild w36 = ((global::Gtk.Box.BoxChild)(this.hbox5[this.vseparator3]));
            w36.Position = 2;
            w36.Expand = false;
            w36.Fill = false;
            // Container child hbox5.Gtk.Box+BoxChild
            this._comboBoxOptions = global::Gtk.ComboBox.NewText();
            this._comboBoxOptions.AppendText(Mono.Unix.Catalog.GetString(a.b.깿깟()));
            this._comboBoxOptions.AppendText(Mono.Unix.Catalog.GetString(a.b.깿꺊()));
            this._comboBoxOptions.AppendText(Mono.Unix.Catalog.GetString(a.b.깿깅()));
            this._comboBoxOptions.AppendText(Mono.Unix.Catalog.GetString(a.b.깿깭()));
            this._comboBoxOptions.AppendText(Mono.Unix.Catalog.GetString(a.b.깿꺲()));
            this._comboBoxOptions.AppendText(Mono.Unix.Catalog.GetString(a.b.깿꺅()));
            this._comboBoxOptions.AppendText(Mono.Unix.Catalog.GetString(a.b.깿꺶()));
            this._comboBoxOptions.AppendText(Mono.Unix.Catalog.GetString(a.b.깿꺭()));
            this._comboBoxOptions.Name = a.b.깿깑();
            // Set before the Changed handler is connected at the end of Build, so DropDown does
            // not run for this first selection.
            this._comboBoxOptions.Active = 0;
            this.hbox5.Add(this._comboBoxOptions);
            global::Gtk.Box.BoxChild w37 = ((global::Gtk.Box.BoxChild)(this.hbox5[this._comboBoxOptions]));
            w37.Position = 3;
            w37.Expand = false;
            w37.Fill = false;
            this.vbox4.Add(this.hbox5);
            global::Gtk.Box.BoxChild w38 = ((global::Gtk.Box.BoxChild)(this.vbox4[this.hbox5]));
            w38.Position = 7;
            w38.Expand = false;
            w38.Fill = false;
            // Container child vbox4.Gtk.Box+BoxChild
            this.hseparator2 = new global::Gtk.HSeparator();
            this.hseparator2.Name = a.b.깿꺱();
            this.vbox4.Add(this.hseparator2);
            global::Gtk.Box.BoxChild w39 = ((global::Gtk.Box.BoxChild)(this.vbox4[this.hseparator2]));
            w39.Position = 8;
            w39.Expand = false;
            w39.Fill = false;
            w39.Padding = ((uint)(5));
            // Container child vbox4.Gtk.Box+BoxChild
            this.hbox2 = new global::Gtk.HBox();
            this.hbox2.Name = a.b.깿깴();
            this.hbox2.Spacing = 3;
            this.hbox2.BorderWidth = ((uint)(8));
            // Container child hbox2.Gtk.Box+BoxChild
            this.label126 = new global::Gtk.Label();
            this.label126.Name = a.b.깿깐();
            this.label126.LabelProp = Mono.Unix.Catalog.GetString(a.b.꺫());
            this.hbox2.Add(this.label126);
            global::Gtk.Box.BoxChild w40 = ((global::Gtk.Box.BoxChild)(this.hbox2[this.label126]));
            w40.Position = 0;
            w40.Expand = false;
            w40.Fill = false;
            // Container child hbox2.Gtk.Box+BoxChild
            this.label127 = new global::Gtk.Label();
            this.label127.Name = a.b.깿꺖();
            this.label127.Xalign = 0.02F;
            this.label127.LabelProp = Mono.Unix.Catalog.GetString(a.b.깿깝());
            this.hbox2.Add(this.label127);
            global::Gtk.Box.BoxChild w41 = ((global::Gtk.Box.BoxChild)(this.hbox2[this.label127]));
            w41.Position = 1;
            w41.Expand = false;
            w41.Fill = false;
            // Container child hbox2.Gtk.Box+BoxChild
            this.vseparator1 = new global::Gtk.VSeparator();
            this.vseparator1.Name = a.b.깿꺨();
            this.hbox2.Add(this.vseparator1);
            global::Gtk.Box.BoxChild w42 = ((global::Gtk.Box.BoxChild)(this.hbox2[this.vseparator1]));
            w42.Position = 2;
            w42.Expand = false;
            w42.Fill = false;
            // Container child hbox2.Gtk.Box+BoxChild
            this.txtFilesPath = new global::Gtk.Entry();
            this.txtFilesPath.CanFocus = true;
            this.txtFilesPath.Name = a.b.깿깠();
            this.txtFilesPath.IsEditable = true;
            this.txtFilesPath.InvisibleChar = '●';
            this.hbox2.Add(this.txtFilesPath);
            global::Gtk.Box.BoxChild w43 = ((global::Gtk.Box.BoxChild)(this.hbox2[this.txtFilesPath]));
            w43.Position = 3;
            // Container child hbox2.Gtk.Box+BoxChild
            this.vseparator2 = new global::Gtk.VSeparator();
            this.vseparator2.Name = a.b.깿깤();
            this.hbox2.Add(this.vseparator2);
            global::Gtk.Box.BoxChild w44 = ((global::Gtk.Box.BoxChild)(this.hbox2[this.vseparator2]));
            w44.Position = 4;
            w44.Expand = false;
            w44.Fill = false;
            // Container child hbox2.Gtk.Box+BoxChild
            this.folderPathSelectButton = new global::Gtk.Button();
            this.folderPathSelectButton.CanFocus = true;
            this.folderPathSelectButton.Name = a.b.깿꺏();
            this.folderPathSelectButton.UseUnderline = true;
            this.folderPathSelectButton.Xalign = 0.2F;
            this.folderPathSelectButton.BorderWidth = ((uint)(1));
            this.folderPathSelectButton.Label = Mono.Unix.Catalog.GetString(a.b.깿꺺());
            global::Gtk.Image w45 = new global::Gtk.Image();
            w45.Pixbuf = global::Stetic.IconLoader.LoadIcon(this, a.b.꺽(), global::Gtk.IconSize.Menu);
            this.folderPathSelectButton.Image = w45;
            this.hbox2.Add(this.folderPathSelectButton);
            global::Gtk.Box.BoxChild w46 = ((global::Gtk.Box.BoxChild)(this.hbox2[this.folderPathSelectButton]));
            w46.Position = 5;
            w46.Expand = false;
            w46.Fill = false;
            this.vbox4.Add(this.hbox2);
            global::Gtk.Box.BoxChild w47 = ((global::Gtk.Box.BoxChild)(this.vbox4[this.hbox2]));
            w47.Position = 9;
            w47.Expand = false;
            w47.Fill = false;
            // Container child vbox4.Gtk.Box+BoxChild
            this.hseparator3 = new global::Gtk.HSeparator();
            this.hseparator3.Name = a.b.깿깕();
            this.vbox4.Add(this.hseparator3);
            global::Gtk.Box.BoxChild w48 = ((global::Gtk.Box.BoxChild)(this.vbox4[this.hseparator3]));
            w48.Position = 10;
            w48.Expand = false;
            w48.Fill = false;
            // Container child vbox4.Gtk.Box+BoxChild
            this.eventbox4 = new global::Gtk.EventBox();
            this.eventbox4.Name = a.b.깿꺙();
            // Container child eventbox4.Gtk.Container+ContainerChild
            this.hbox24 = new global::Gtk.HBox();
            this.hbox24.Name = a.b.깿꺮();
            this.hbox24.Spacing = 6;
            this.hbox24.BorderWidth = ((uint)(8));
            // Container child hbox24.Gtk.Box+BoxChild
            this._okButton = new global::Gtk.Button();
            this._okButton.CanFocus = true;
            this._okButton.Name = a.b.깿깹();
            this._okButton.UseUnderline = true;
            this._okButton.BorderWidth = ((uint)(5));
            this._okButton.Label = Mono.Unix.Catalog.GetString(a.b.깿깃());
            global::Gtk.Image w57 = new global::Gtk.Image();
            w57.Pixbuf = global::Stetic.IconLoader.LoadIcon(this, a.b.깿껁(), global::Gtk.IconSize.Menu);
            this._okButton.Image = w57;
            this.hbox24.Add(this._okButton);
            global::Gtk.Box.BoxChild w58 = ((global::Gtk.Box.BoxChild)(this.hbox24[this._okButton]));
            w58.PackType = global::Gtk.PackType.End;
            w58.Position = 0;
            w58.Expand = false;
            w58.Fill = false;
            w58.Padding = ((uint)(3));
            this.eventbox4.Add(this.hbox24);
            this.vbox4.Add(this.eventbox4);
            global::Gtk.Box.BoxChild w60 = ((global::Gtk.Box.BoxChild)(this.vbox4[this.eventbox4]));
            w60.Position = 11;
            w60.Expand = false;
            w60.Fill = false;
            this.Add(this.vbox4);
            // ShowAll on the child makes every nested widget visible before the window itself is
            // shown.
            if ((this.Child != null))
            {
                this.Child.ShowAll();
            }
            this.Show();
            this.DeleteEvent += new global::Gtk.DeleteEventHandler(this.OnDeleteEvent);
            // WorkStart and Merge each have two triggers, a toolbar action and a button, and both
            // run the same code.
            this._openFolder.Activated += new global::System.EventHandler(this.WorkStart);
            this._merge.Activated += new global::System.EventHandler(this.Merge);
            this._enterLicense.Activated += new global::System.EventHandler(this.LicenseButton_Clicked);
            this._quit.Activated += new global::System.EventHandler(this.QuitApp);
            this._about.Activated += new global::System.EventHandler(this.About);
            this._license.Activated += new global::System.EventHandler(this.LicenseClicked);
            this._openFolderButton.Clicked += new global::System.EventHandler(this.WorkStart);
            // Row activation, not the toggle renderer, is what changes check states in the tree.
            this._folderTreeView.RowActivated += new global::Gtk.RowActivatedHandler(this.RowChecked);
            this._comboBoxOptions.Changed += new global::System.EventHandler(this.DropDown);
            this.folderPathSelectButton.Clicked += new global::System.EventHandler(this.folderClicked);
            this._okButton.Clicked += new global::System.EventHandler(this.Merge);
        }
        #endregion
    }
}
