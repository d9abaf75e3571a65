/*
 * A GTK dialog that checks the entered credentials and connects to Exchange Web Services, either
 * at a built-in URL (cloud mode) or at a user-given server with a chosen version. OnConnectClicked
 * validates the fields for the current serverMode and calls Connect. Connect hands the values to a
 * worker thread running TryConnect and keeps the UI responsive until the worker reports a result.
 * TryConnect tests the connection by listing folders. The radio handlers switch serverMode and
 * enable or disable the server and version rows. On success the public Service holds the connected
 * instance and the dialog closes.
 */
using System;
using Microsoft.Exchange.WebServices.Data;

namespace EmlConverter {
	public partial class ExchangeLoginDialog : Gtk.Dialog {
		/// <summary>
		/// Written by the worker thread and read by Connect's wait loop. Once it is true, a further
		/// click on connect only closes the dialog.
		/// </summary>
		public bool Connected {get;set;} = false;
		public bool FirstAttempt {get;set;} = false;
		/// <summary>
		/// True once the user pressed the cancel button.
		/// </summary>
		public bool Cancelled {get;set;} = false;

		private Gtk.VBox contentBox;
		private Gtk.VBox innerBox;
		private Gtk.Label titleLabel;
		private Gtk.HBox serverTypeBox;
		private Gtk.Label serverTypeLabel;
		private Gtk.Label serverTypeSpacer;
		private Gtk.RadioButton cloudRadio;
		private Gtk.RadioButton serverRadio;
		private Gtk.HSeparator serverTypeSeparator;
		private Gtk.HBox serverBox;
		private Gtk.Label serverLabel;
		private Gtk.Entry serverEntry;
		private Gtk.HSeparator serverSeparator;
		private Gtk.HBox versionBox;
		private Gtk.Label versionLabel;
		private Gtk.ComboBox versionCombo;
		private Gtk.HSeparator versionSeparator;
		private Gtk.HBox userBox;
		private Gtk.Label userLabel;
		private Gtk.Entry userEntry;
		private Gtk.HSeparator userSeparator;
		private Gtk.HBox passwordBox;
		private Gtk.Label passwordLabel;
		private Gtk.Entry passwordEntry;
		private Gtk.HSeparator passwordSeparator;
		private Gtk.Label statusLabel;
		private Gtk.HSeparator statusSeparator;
		private Gtk.Button cancelButton;
		private Gtk.Button connectButton;
		
		/// <summary>
		/// Equal to a.b.꺶() in cloud mode, which is the starting mode. That matches the constructor
		/// disabling the server and version rows.
		/// </summary>
		private string serverMode = a.b.꺶();
		/// <summary>
		/// A non-empty value means the worker failed; it holds the exception message and ends
		/// Connect's wait loop.
		/// </summary>
		private string errorMessage = a.b.깬();
		private string userName = a.b.깬();
		private string password = a.b.깬();
		private string versionName = a.b.깬();
		private string serverAddress = a.b.깬();
		/// <summary>
		/// Replaced on every attempt; the worker clears it and TryConnect assigns a new instance.
		/// </summary>
		public ExchangeService Service = new ExchangeService();

		public ExchangeLoginDialog(Gtk.Window parent) : base() {
			this.Build();
			this.TransientFor = parent;
			FirstAttempt = true;
			Connected = false;
			this.serverBox.Sensitive = false;
			this.versionBox.Sensitive = false;
			this.Title = a.b.깣꺲();
		}

		public void ShowMessage(string message) {
			Gtk.MessageDialog dialogGeneric = new Gtk.MessageDialog(this, Gtk.DialogFlags.DestroyWithParent, Gtk.MessageType.Warning, Gtk.ButtonsType.Close, message);
			dialogGeneric.Run();
			dialogGeneric.Destroy();
		}

		protected void OnConnectClicked(object sender, EventArgs e) {
			if (Connected) {
				this.OnClose ();
				return;
			}

			Service = new ExchangeService();

			FirstAttempt = false;

			// Cloud mode needs only a user and a password. Server mode also needs an address and a
			// version, checked first. The first empty field shows a warning and stops the attempt.
			if (serverMode == a.b.꺶()) {
				if (string.IsNullOrEmpty (this.userEntry.Text)) {
					ShowMessage (a.b.깣꺅 ());
					return;
				}
				if (string.IsNullOrEmpty (this.passwordEntry.Text)) {
					ShowMessage (a.b.깣꺶 ());
					return;
				}
			} else {
				if (string.IsNullOrEmpty (serverEntry.Text)) {
					ShowMessage (a.b.깣꺭 ());
					return;
				}
				if (string.IsNullOrEmpty (versionCombo.ActiveText)) {
					ShowMessage (a.b.깣깑 ());
					return;
				}

				if (string.IsNullOrEmpty (userEntry.Text)) {
					ShowMessage (a.b.깣꺅 ());
					return;
				}
				if (string.IsNullOrEmpty (passwordEntry.Text)) {
					ShowMessage (a.b.깣꺶 ());
					return;
				}
			}

			Connected = false;
			statusLabel.Text = a.b.깣꺱();
			if (! Connected) {
				if (serverMode == a.b.꺶()) {
					// Cloud mode passes a.b.깬() for version and server; TryConnect reads neither
					// in that mode.
					Connect(userEntry.Text, passwordEntry.Text, a.b.깬(), a.b.깬());
				} else {
					Connect(userEntry.Text, passwordEntry.Text, versionCombo.ActiveText, serverEntry.Text);
				}

				// Connect returns only after the worker has set Connected or errorMessage.
				if (Connected) {
					statusLabel.Text = a.b.깣깴();
					connectButton.Label = a.b.깣깐();
					this.OnClose ();
				}
				else{
					// Shows a fixed text; the exception text stays in errorMessage.
					ShowMessage(a.b.깣꺖());
					return;
				}
				return;
			}
		}
		/// <summary>
		/// Stores the arguments in fields for the worker thread and starts it. It then polls every
		/// 500 ms, running the pending GTK events between polls, and returns only when the worker
		/// has set Connected or an error message.
		/// </summary>
		private void Connect(string user, string pass, string version, string server) {
			// These fields are the only channel to the worker thread, so they must be set before
			// it starts.
			userName = user;
			password = pass;
			versionName = version;
			serverAddress = server;

			Connected = false;
			// Cleared so that an error from a previous attempt does not end the new wait loop at
			// once.
			errorMessage = a.b.깬();
			new System.Threading.Thread(new System.Threading.ThreadStart(ConnectWorker)).Start();
			// The loop has no time limit and ends only when the worker sets one of the two fields.
			while (true) {
				if (Connected)
					break;
				if (!string.IsNullOrEmpty(errorMessage))
					break;
				while (Gtk.Application.EventsPending())
					Gtk.Application.RunIteration();
				System.Threading.Thread.Sleep(500);
			}
		}
		/// <summary>
		/// Service is null from here until TryConnect assigns it. Exceptions that reach this catch
		/// are dropped, because TryConnect records its own failures in errorMessage.
		/// </summary>
		private void ConnectWorker() {
			try {
				Service = null;
				Connected = TryConnect(userName, password, serverAddress);
			} catch {
				;
			}
		}
		/// <summary>
		/// Both branches build a service with WebCredentials, set the URL, and probe by listing
		/// every folder under the message root. Any exception stores its message and leaves
		/// Connected false. The server branch also parses the version and turns off default
		/// credentials.
		/// </summary>
		private bool TryConnect(string user, string pass, string server) {
			Connected = false;
			try {
				if (this.serverMode == a.b.꺶()) {
					this.Service = new ExchangeService();
					this.Service.Credentials = new WebCredentials(user, pass);
					this.Service.Url = new Uri(a.b.깣깝());
					try {
						this.Service.FindFolders(WellKnownFolderName.MsgFolderRoot, new FolderView(int.MaxValue));
						Connected = true;
					} catch (Exception ex) {
						this.errorMessage = ex.Message;
						Connected = false;
					}
				} else {
					this.Service = new ExchangeService(ParseExchangeVersion(versionName));
					this.Service.UseDefaultCredentials = false;
					this.Service.Credentials = new WebCredentials(user, pass);
					// The server text is placed between two a.b strings; a result that is not a
					// valid URI throws and lands in the outer catch.
					this.Service.Url = new Uri(a.b.깣꺨() + server + a.b.깣깠());
					try {
						this.Service.FindFolders(WellKnownFolderName.MsgFolderRoot, new FolderView(int.MaxValue));
						Connected = true;
					} catch (Exception ex) {
						this.errorMessage = ex.Message;
						Connected = false;
					}
				}
			} catch (Exception ex) {
				this.errorMessage = ex.Message;
				this.Connected = false;
			}

			return Connected;
		}
		/// <summary>
		/// Maps the combo text to an ExchangeVersion. For example, text equal to a.b.깣꺙() gives
		/// Exchange2013, and any unmatched text gives Exchange2010_SP1.
		/// </summary>
		private static ExchangeVersion ParseExchangeVersion(string name) {
			ExchangeVersion exchangeVersion = ExchangeVersion.Exchange2007_SP1;
			if (name == a.b.깣깤())
				exchangeVersion = ExchangeVersion.Exchange2007_SP1;
			else if (name == a.b.깣꺏())
				exchangeVersion = ExchangeVersion.Exchange2010;
			else if (name == a.b.깣꺺())
				exchangeVersion = ExchangeVersion.Exchange2010_SP1;
			else if (name == a.b.깣깕())
				exchangeVersion = ExchangeVersion.Exchange2010_SP2;
			else if (name == a.b.깣꺙())
				exchangeVersion = ExchangeVersion.Exchange2013;
			else if (name == a.b.깣꺮())
				exchangeVersion = ExchangeVersion.Exchange2013_SP1;
			else
				exchangeVersion = ExchangeVersion.Exchange2010_SP1;
			return exchangeVersion;
		}
		/// <summary>
		/// For the same active button, both radio handlers set the same mode and row state, so it
		/// does not matter whether one or both fire on a switch.
		/// </summary>
		protected void OnCloudRadioToggled(object sender, EventArgs e) {
			if (this.cloudRadio.Active) {
				this.serverMode = a.b.꺶();
				this.serverBox.Sensitive = false;
				this.versionBox.Sensitive = false;
			} else {
				this.serverMode = a.b.깣깹();
				this.serverBox.Sensitive = true;
				this.versionBox.Sensitive = true;
			}
		}
		protected void OnServerRadioToggled(object sender, EventArgs e) {
			if (this.serverRadio.Active) {
				this.serverMode = a.b.깣깹();
				this.serverBox.Sensitive = true;
				this.versionBox.Sensitive = true;
			} else {
				this.serverMode = a.b.꺶();
				this.serverBox.Sensitive = false;
				this.versionBox.Sensitive = false;
			}
		}
	}
}
