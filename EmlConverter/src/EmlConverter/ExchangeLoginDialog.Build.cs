namespace EmlConverter {
	public partial class ExchangeLoginDialog {
		/// <summary>
		/// Builds the widget tree in display order. Each field row is an HBox with a label and an
		/// expanding input, followed by a separator.
		/// </summary>
		protected virtual void Build() {
			// Comes first because the icon registration needs a widget to render with, and this
			// dialog serves as that widget.
			global::Stetic.Gui.Initialize(this);
			this.WindowPosition = global::Gtk.WindowPosition.CenterOnParent;
			// Internal child EmlConverter.ExchangeLoginDialog.VBox
			this.contentBox = this.VBox;
			this.innerBox = new global::Gtk.VBox(false, 6);
			this.innerBox.BorderWidth = ((uint)(6));
			this.titleLabel = new global::Gtk.Label(global::Mono.Unix.Catalog.GetString("titleLabel"));
			this.innerBox.PackStart(this.titleLabel, false, false, 0);
			this.serverTypeBox = new global::Gtk.HBox(false, 6);
			this.serverTypeLabel = new global::Gtk.Label(global::Mono.Unix.Catalog.GetString("serverTypeLabel"));
			this.serverTypeBox.PackStart(this.serverTypeLabel, false, false, 0);
			this.serverTypeSpacer = new global::Gtk.Label();
			this.serverTypeBox.PackStart(this.serverTypeSpacer, true, true, 0);
			this.cloudRadio = new global::Gtk.RadioButton(global::Mono.Unix.Catalog.GetString("cloudRadio"));
			// Hosted mode is the default. This matches the starting serverMode and the rows the
			// constructor disables.
			this.cloudRadio.Active = true;
			this.serverTypeBox.PackStart(this.cloudRadio, false, false, 0);
			// Passing cloudRadio puts both buttons in one group. Activating one deactivates the
			// other, so both Toggled handlers fire on each switch.
			this.serverRadio = new global::Gtk.RadioButton(this.cloudRadio, global::Mono.Unix.Catalog.GetString("serverRadio"));
			this.serverTypeBox.PackStart(this.serverRadio, false, false, 0);
			this.innerBox.PackStart(this.serverTypeBox, false, false, 0);
			this.serverTypeSeparator = new global::Gtk.HSeparator();
			this.innerBox.PackStart(this.serverTypeSeparator, false, false, 0);
			this.serverBox = new global::Gtk.HBox(false, 6);
			this.serverLabel = new global::Gtk.Label(global::Mono.Unix.Catalog.GetString("serverLabel"));
			this.serverBox.PackStart(this.serverLabel, false, false, 0);
			this.serverEntry = new global::Gtk.Entry();
			this.serverBox.PackStart(this.serverEntry, true, true, 0);
			this.innerBox.PackStart(this.serverBox, false, false, 0);
			this.serverSeparator = new global::Gtk.HSeparator();
			this.innerBox.PackStart(this.serverSeparator, false, false, 0);
			this.versionBox = new global::Gtk.HBox(false, 6);
			this.versionLabel = new global::Gtk.Label(global::Mono.Unix.Catalog.GetString("versionLabel"));
			this.versionBox.PackStart(this.versionLabel, false, false, 0);
			// These six texts must stay equal to the ones ParseExchangeVersion compares against.
			// Any other text maps to Exchange2010_SP1.
			this.versionCombo = global::Gtk.ComboBox.NewText();
			this.versionCombo.AppendText(a.b.깣깤());
			this.versionCombo.AppendText(a.b.깣꺏());
			this.versionCombo.AppendText(a.b.깣꺺());
			this.versionCombo.AppendText(a.b.깣깕());
			this.versionCombo.AppendText(a.b.깣꺙());
			this.versionCombo.AppendText(a.b.깣꺮());
			this.versionBox.PackStart(this.versionCombo, true, true, 0);
			this.innerBox.PackStart(this.versionBox, false, false, 0);
			this.versionSeparator = new global::Gtk.HSeparator();
			this.innerBox.PackStart(this.versionSeparator, false, false, 0);
			this.userBox = new global::Gtk.HBox(false, 6);
			this.userLabel = new global::Gtk.Label(global::Mono.Unix.Catalog.GetString("userLabel"));
			this.userBox.PackStart(this.userLabel, false, false, 0);
			this.userEntry = new global::Gtk.Entry();
			this.userBox.PackStart(this.userEntry, true, true, 0);
			this.innerBox.PackStart(this.userBox, false, false, 0);
			this.userSeparator = new global::Gtk.HSeparator();
			this.innerBox.PackStart(this.userSeparator, false, false, 0);
			this.passwordBox = new global::Gtk.HBox(false, 6);
			this.passwordLabel = new global::Gtk.Label(global::Mono.Unix.Catalog.GetString("passwordLabel"));
			this.passwordBox.PackStart(this.passwordLabel, false, false, 0);
			this.passwordEntry = new global::Gtk.Entry();
			this.passwordEntry.Visibility = false;
			this.passwordBox.PackStart(this.passwordEntry, true, true, 0);
			this.innerBox.PackStart(this.passwordBox, false, false, 0);
			this.passwordSeparator = new global::Gtk.HSeparator();
			this.innerBox.PackStart(this.passwordSeparator, false, false, 0);
			this.statusLabel = new global::Gtk.Label();
			this.innerBox.PackStart(this.statusLabel, false, false, 0);
			this.statusSeparator = new global::Gtk.HSeparator();
			this.innerBox.PackStart(this.statusSeparator, false, false, 0);
			this.contentBox.PackStart(this.innerBox, true, true, 0);
			// Internal child EmlConverter.ExchangeLoginDialog.ActionArea
			this.cancelButton = new global::Gtk.Button(global::Gtk.Stock.Cancel);
			// Cancel is added as a response widget, so pressing it ends a running Run with
			// ResponseType.Cancel. Connect is only packed, so it ends nothing by itself.
			this.AddActionWidget(this.cancelButton, global::Gtk.ResponseType.Cancel);
			this.connectButton = new global::Gtk.Button(global::Gtk.Stock.Connect);
			this.ActionArea.PackStart(this.connectButton, false, false, 0);
			if ((this.Child != null)) {
				this.Child.ShowAll();
			}
			// Handlers are attached after the radio state is set, so making cloudRadio active
			// above runs no handler.
			this.cloudRadio.Toggled += new global::System.EventHandler(this.OnCloudRadioToggled);
			this.serverRadio.Toggled += new global::System.EventHandler(this.OnServerRadioToggled);
			// This only records the flag. The Cancel response is what ends the dialog.
			this.cancelButton.Clicked += (sender, e) => this.Cancelled = true;
			this.connectButton.Clicked += new global::System.EventHandler(this.OnConnectClicked);
		}
	}
}
