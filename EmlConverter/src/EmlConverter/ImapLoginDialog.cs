/*
 * A GTK dialog that collects IMAP host, user, password, port and security, then connects with an
 * Aspose ImapClient on a worker thread. OnConnectClicked validates all five fields, disables the
 * button and calls Connect. Connect copies the values into public fields, starts ConnectWorker and
 * shows Progress while it waits. TryConnect configures the client, lists folders as the connection
 * test and records a matching folder name in SpecialFolder. After success the dialog closes with
 * Client and Folders set; after failure the client is disposed and cleared and the error is shown.
 */
using System;
using Gtk;
using Aspose.Email.Clients.Imap;

namespace EmlConverter {
	public partial class ImapLoginDialog : Gtk.Dialog {
		public bool Connected {get;set;} = false;
		public bool FirstAttempt {get;set;} = false;
		/// <summary>
		/// True once the user pressed the cancel button.
		/// </summary>
		public bool Cancelled {get;set;} = false;
		/// <summary>
		/// Set by the worker thread; after a failed attempt OnConnectClicked disposes it and sets
		/// it to null.
		/// </summary>
		public ImapClient Client {get;set;} = null;
		public ImapFolderInfoCollection Folders {get;set;} = null;

		public string UserName;
		public string Password;
		public string Security;
		/// <summary>
		/// Host and Port start from a.b defaults and are overwritten by Connect. Port stays text
		/// until TryConnect parses it.
		/// </summary>
		public string Host = a.b.깣깘();
		public string Port = a.b.깣깒();
		public string ErrorMessage = a.b.깬();
		/// <summary>
		/// Written by the worker and copied to the status label on each pass of Connect's wait
		/// loop.
		/// </summary>
		public string Progress = a.b.깬();
		/// <summary>
		/// Holds the last folder whose lowercased name equals a.b.깣깄(), in its original case; it
		/// keeps its previous value if no folder matches.
		/// </summary>
		public string SpecialFolder = a.b.깬();

		private Gtk.VBox contentBox;
		private Gtk.VBox innerBox;
		private Gtk.Label titleLabel;
		private Gtk.HBox hostBox;
		private Gtk.Label hostLabel;
		private Gtk.Label hostMarkLabel;
		private Gtk.Entry hostEntry;
		private Gtk.Label hostNoteLabel;
		private Gtk.HSeparator hostSeparator;
		private Gtk.HBox userBox;
		private Gtk.Label userLabel;
		private Gtk.Label userMarkLabel;
		private Gtk.Entry userEntry;
		private Gtk.Label userNoteLabel;
		private Gtk.HSeparator userSeparator;
		private Gtk.HBox passwordBox;
		private Gtk.Label passwordLabel;
		private Gtk.Label passwordMarkLabel;
		private Gtk.Entry passwordEntry;
		private Gtk.Label passwordNoteLabel;
		private Gtk.HSeparator passwordSeparator;
		private Gtk.HBox portBox;
		private Gtk.Label portLabel;
		private Gtk.Label portMarkLabel;
		private Gtk.Entry portEntry;
		private Gtk.Label portNoteLabel;
		private Gtk.HSeparator portSeparator;
		private Gtk.HBox securityBox;
		private Gtk.Label securityLabel;
		private Gtk.Label securityMarkLabel;
		private Gtk.ComboBox securityCombo;
		private Gtk.Label securityNoteLabel;
		private Gtk.HSeparator securitySeparator;
		private Gtk.Label statusLabel;
		private Gtk.HSeparator statusSeparator;
		private Gtk.Button cancelButton;
		private Gtk.Button connectButton;

		public ImapLoginDialog(Gtk.Window parent) : base() {
			this.Build();
			this.TransientFor = parent;
			FirstAttempt = true;
			Connected = false;
			this.Title = a.b.깣깥();
		}
		public void ShowMessage(string message) {
			Gtk.MessageDialog dialogGeneric = new Gtk.MessageDialog(this, Gtk.DialogFlags.DestroyWithParent, Gtk.MessageType.Warning, Gtk.ButtonsType.Close, message);
			dialogGeneric.Run();
			dialogGeneric.Destroy();
		}
		/// <summary>
		/// Copies the arguments into public fields for the worker. It then polls every 500 ms, runs
		/// the pending GTK events between polls and shows Progress or the error in the status label
		/// until Connected or ErrorMessage is set. On success it closes the dialog.
		/// </summary>
		private void Connect(string user, string pass, string security, string host, string port) {
			this.UserName = user;
			this.Password = pass;
			this.Security = security;
			this.Host = host;
			this.Port = port;

			Connected = false;
			// Cleared so that an earlier attempt's error does not end the new wait loop at once.
			ErrorMessage = a.b.깬();
			new System.Threading.Thread(new System.Threading.ThreadStart(ConnectWorker)).Start();
			while (true) {
				if (Connected)
					break;

				if (!string.IsNullOrEmpty(ErrorMessage)) {
					this.statusLabel.Text = ErrorMessage;
					break;
				}
				this.statusLabel.Text = Progress;
				while (Gtk.Application.EventsPending())
					Gtk.Application.RunIteration();
				System.Threading.Thread.Sleep(500);
			}
			if (Connected) {
				this.statusLabel.Text = Progress;
				OnClose();
			}
		}
		private void ConnectWorker() {
			try {
				// Client stays null until TryConnect builds a new one. Dropped exceptions are
				// acceptable here because TryConnect stores its own in ErrorMessage.
				Client = null;
				Connected = TryConnect(this.UserName, this.Password, this.Host, this.Security, this.Port);
			} catch {
				;
			}
		}
		private bool TryConnect(string user, string pass, string host, string security, string port) {
			Connected = false;
			try {
				this.Client = new ImapClient();
				this.Client.Host = host;
				this.Client.Username = user;
				this.Client.Password = pass;
				// A port such as "abc" or one too large for an int throws here; the outer catch
				// turns it into ErrorMessage.
				this.Client.Port = int.Parse(port);

				// Maps the combo text to a security option; any unmatched text falls back to Auto.
				if (security == a.b.깣꺔())
					this.Client.SecurityOptions = Aspose.Email.Clients.SecurityOptions.Auto;
				else if (security == a.b.깣깊())
					this.Client.SecurityOptions = Aspose.Email.Clients.SecurityOptions.None;
				else if (security == a.b.깣꺾())
					this.Client.SecurityOptions = Aspose.Email.Clients.SecurityOptions.SSLAuto;
				else if (security == a.b.깣꺜())
					this.Client.SecurityOptions = Aspose.Email.Clients.SecurityOptions.SSLExplicit;
				else if (security == a.b.깣꺽())
					this.Client.SecurityOptions = Aspose.Email.Clients.SecurityOptions.SSLImplicit;
				else
					this.Client.SecurityOptions = Aspose.Email.Clients.SecurityOptions.Auto;

				try {
					this.Progress = a.b.깣꺟();
					// Listing folders is the connection test, so failures here land in the inner
					// catch.
					this.Folders = this.Client.ListFolders();

					// The special-folder search is skipped for the two hosts given by a.b.깣꺡() and
					// a.b.깣깫().
					if (host != a.b.깣꺡() && host != a.b.깣깫()) {
						if (this.Folders.Count > 0) {
							// The loop does not stop at the first match, so the last matching
							// folder wins.
							foreach (ImapFolderInfo ifi in this.Folders) {
								if (ifi.Name.ToLower() == a.b.깣깄()) {
									this.SpecialFolder = ifi.Name;
								}
							}
						}
					}

					this.Progress = a.b.깣깮();
					Connected = true;
				} catch (Exception ex) {
					// Both catches prefix the exception text with a.b.깣꺵(). A non-empty
					// ErrorMessage is what ends Connect's wait loop.
					this.ErrorMessage = a.b.깣꺵() + ex.Message;
					Connected = false;
				}
			} catch (Exception ex) {
				this.ErrorMessage = a.b.깣꺵() + ex.Message;
				Connected = false;
			}
			return Connected;
		}
		protected void OnConnectClicked(object sender, EventArgs e) {
			FirstAttempt = false;

			// Checked in the order host, user, password, port, security; the first empty field
			// shows a warning and returns. These checks run before the Connected check, so even a
			// connected dialog closes only when all fields are filled.
			if (string.IsNullOrEmpty (this.hostEntry.Text)) {
				ShowMessage (a.b.깣꺦 ());
				return;
			}
			if (string.IsNullOrEmpty (this.userEntry.Text)) {
				ShowMessage (a.b.깣꺅 ());
				return;
			}
			if (string.IsNullOrEmpty (this.passwordEntry.Text)) {
				ShowMessage (a.b.깣꺶 ());
				return;
			}
			if (string.IsNullOrEmpty (this.portEntry.Text)) {
				ShowMessage (a.b.깣깙 ());
				return;
			}
			if (string.IsNullOrEmpty (this.securityCombo.ActiveText)) {
				ShowMessage (a.b.깣꺗 ());
				return;
			}

			if (Connected) {
				this.OnClose ();
				return;
			}
			Connected = false;
			if (!Connected) {
				// The wait loop runs pending GTK events, so without this a second click could
				// start another worker during the attempt.
				this.connectButton.Sensitive = false;
				this.statusLabel.Text = a.b.깣깍();
				this.Connect(this.userEntry.Text, this.passwordEntry.Text, this.securityCombo.ActiveText, this.hostEntry.Text, this.portEntry.Text);
				if (Connected) {
					this.connectButton.Label = a.b.깣깐();
					this.connectButton.Sensitive = true;
					this.statusLabel.Text = a.b.깣깔();
					this.OnClose();
				}
				else {
					// Closed and cleared after a failure so callers never get a client left over
					// from a failed attempt.
					if (this.Client != null)
						this.Client.Dispose();
					this.Client = null;

					this.connectButton.Sensitive = true;
					// ErrorMessage is empty only if the worker ended without recording an error,
					// in which case no message is shown.
					if (!string.IsNullOrEmpty(this.ErrorMessage)) {
						this.ShowMessage(this.ErrorMessage);
					}
					return;
				}
			}
			this.connectButton.Sensitive = true;
			if (Connected) {
				this.OnClose ();
				return;
			}
		}
	}
}
