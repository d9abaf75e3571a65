namespace EmlConverter {
	public partial class ImapLoginDialog {
		/// <summary>
		/// Builds the widget tree in display order. Each row has a label, a mark label, an
		/// expanding input and a note label, followed by a separator.
		/// </summary>
		protected virtual void Build() {
			// Comes first because the icon registration needs a widget to render with, and this
			// dialog serves as that widget.
			global::Stetic.Gui.Initialize(this);
			this.WindowPosition = global::Gtk.WindowPosition.CenterOnParent;
			// Internal child EmlConverter.ImapLoginDialog.VBox
			this.contentBox = this.VBox;
			this.innerBox = new global::Gtk.VBox(false, 6);
			this.innerBox.BorderWidth = ((uint)(6));
			this.titleLabel = new global::Gtk.Label(global::Mono.Unix.Catalog.GetString("titleLabel"));
			this.innerBox.PackStart(this.titleLabel, false, false, 0);
			this.hostBox = new global::Gtk.HBox(false, 6);
			this.hostLabel = new global::Gtk.Label(global::Mono.Unix.Catalog.GetString("hostLabel"));
			this.hostBox.PackStart(this.hostLabel, false, false, 0);
			this.hostMarkLabel = new global::Gtk.Label(global::Mono.Unix.Catalog.GetString("hostMarkLabel"));
			this.hostBox.PackStart(this.hostMarkLabel, false, false, 0);
			// Prefilled from Host. Field initializers run before the constructor body, so Host
			// already holds its initial value here.
			this.hostEntry = new global::Gtk.Entry(this.Host);
			this.hostBox.PackStart(this.hostEntry, true, true, 0);
			this.hostNoteLabel = new global::Gtk.Label(global::Mono.Unix.Catalog.GetString("hostNoteLabel"));
			this.hostBox.PackStart(this.hostNoteLabel, false, false, 0);
			this.innerBox.PackStart(this.hostBox, false, false, 0);
			this.hostSeparator = new global::Gtk.HSeparator();
			this.innerBox.PackStart(this.hostSeparator, false, false, 0);
			this.userBox = new global::Gtk.HBox(false, 6);
			this.userLabel = new global::Gtk.Label(global::Mono.Unix.Catalog.GetString("userLabel"));
			this.userBox.PackStart(this.userLabel, false, false, 0);
			this.userMarkLabel = new global::Gtk.Label(global::Mono.Unix.Catalog.GetString("userMarkLabel"));
			this.userBox.PackStart(this.userMarkLabel, false, false, 0);
			this.userEntry = new global::Gtk.Entry();
			this.userBox.PackStart(this.userEntry, true, true, 0);
			this.userNoteLabel = new global::Gtk.Label(global::Mono.Unix.Catalog.GetString("userNoteLabel"));
			this.userBox.PackStart(this.userNoteLabel, false, false, 0);
			this.innerBox.PackStart(this.userBox, false, false, 0);
			this.userSeparator = new global::Gtk.HSeparator();
			this.innerBox.PackStart(this.userSeparator, false, false, 0);
			this.passwordBox = new global::Gtk.HBox(false, 6);
			this.passwordLabel = new global::Gtk.Label(global::Mono.Unix.Catalog.GetString("passwordLabel"));
			this.passwordBox.PackStart(this.passwordLabel, false, false, 0);
			this.passwordMarkLabel = new global::Gtk.Label(global::Mono.Unix.Catalog.GetString("passwordMarkLabel"));
			this.passwordBox.PackStart(this.passwordMarkLabel, false, false, 0);
			this.passwordEntry = new global::Gtk.Entry();
			this.passwordEntry.Visibility = false;
			this.passwordBox.PackStart(this.passwordEntry, true, true, 0);
			this.passwordNoteLabel = new global::Gtk.Label(global::Mono.Unix.Catalog.GetString("passwordNoteLabel"));
			this.passwordBox.PackStart(this.passwordNoteLabel, false, false, 0);
			this.innerBox.PackStart(this.passwordBox, false, false, 0);
			this.passwordSeparator = new global::Gtk.HSeparator();
			this.innerBox.PackStart(this.passwordSeparator, false, false, 0);
			this.portBox = new global::Gtk.HBox(false, 6);
			this.portLabel = new global::Gtk.Label(global::Mono.Unix.Catalog.GetString("portLabel"));
			this.portBox.PackStart(this.portLabel, false, false, 0);
			this.portMarkLabel = new global::Gtk.Label(global::Mono.Unix.Catalog.GetString("portMarkLabel"));
			this.portBox.PackStart(this.portMarkLabel, false, false, 0);
			// Prefilled from Port, which is set by its field initializer before Build runs.
			this.portEntry = new global::Gtk.Entry(this.Port);
			this.portBox.PackStart(this.portEntry, true, true, 0);
			this.portNoteLabel = new global::Gtk.Label(global::Mono.Unix.Catalog.GetString("portNoteLabel"));
			this.portBox.PackStart(this.portNoteLabel, false, false, 0);
			this.innerBox.PackStart(this.portBox, false, false, 0);
			this.portSeparator = new global::Gtk.HSeparator();
			this.innerBox.PackStart(this.portSeparator, false, false, 0);
			this.securityBox = new global::Gtk.HBox(false, 6);
			this.securityLabel = new global::Gtk.Label(global::Mono.Unix.Catalog.GetString("securityLabel"));
			this.securityBox.PackStart(this.securityLabel, false, false, 0);
			this.securityMarkLabel = new global::Gtk.Label(global::Mono.Unix.Catalog.GetString("securityMarkLabel"));
			this.securityBox.PackStart(this.securityMarkLabel, false, false, 0);
			this.securityCombo = global::Gtk.ComboBox.NewText();
			// These five texts must match the ones TryConnect compares against. Any other text
			// gets SecurityOptions.Auto.
			this.securityCombo.AppendText(a.b.깣꺔());
			this.securityCombo.AppendText(a.b.깣깊());
			this.securityCombo.AppendText(a.b.깣꺾());
			this.securityCombo.AppendText(a.b.깣꺜());
			this.securityCombo.AppendText(a.b.깣꺽());
			// The first entry is preselected, so the security check in OnConnectClicked passes
			// from the start.
			this.securityCombo.Active = 0;
			this.securityBox.PackStart(this.securityCombo, true, true, 0);
			this.securityNoteLabel = new global::Gtk.Label(global::Mono.Unix.Catalog.GetString("securityNoteLabel"));
			this.securityBox.PackStart(this.securityNoteLabel, false, false, 0);
			this.innerBox.PackStart(this.securityBox, false, false, 0);
			this.securitySeparator = new global::Gtk.HSeparator();
			this.innerBox.PackStart(this.securitySeparator, false, false, 0);
			this.statusLabel = new global::Gtk.Label();
			this.innerBox.PackStart(this.statusLabel, false, false, 0);
			this.statusSeparator = new global::Gtk.HSeparator();
			this.innerBox.PackStart(this.statusSeparator, false, false, 0);
			this.contentBox.PackStart(this.innerBox, true, true, 0);
			// Internal child EmlConverter.ImapLoginDialog.ActionArea
			this.cancelButton = new global::Gtk.Button(global::Gtk.Stock.Cancel);
			// Cancel is added as a response widget, so pressing it ends a running Run with
			// ResponseType.Cancel. Connect is only packed.
			this.AddActionWidget(this.cancelButton, global::Gtk.ResponseType.Cancel);
			this.connectButton = new global::Gtk.Button(global::Gtk.Stock.Connect);
			this.ActionArea.PackStart(this.connectButton, false, false, 0);
			if ((this.Child != null)) {
				this.Child.ShowAll();
			}
			// This only records the flag. The Cancel response is what ends the dialog.
			this.cancelButton.Clicked += (sender, e) => this.Cancelled = true;
			this.connectButton.Clicked += new global::System.EventHandler(this.OnConnectClicked);
		}
	}
}
