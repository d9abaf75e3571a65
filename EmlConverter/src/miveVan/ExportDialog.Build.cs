namespace miveVan {
	public partial class ExportDialog {
		/// <summary>
		/// Creates the widget tree and ends by showing the dialog. The constructor calls this
		/// before anything else, because every widget field the export code uses is assigned only
		/// here.
		/// </summary>
		protected virtual void Build() {
			global::Stetic.Gui.Initialize(this);
			this.WindowPosition = global::Gtk.WindowPosition.CenterOnParent;
			this.DefaultWidth = 480;
			// Internal child miveVan.ExportDialog.VBox
			this.mainBox = new global::Gtk.VBox();
			this.mainBox.Spacing = 6;
			this.mainBox.BorderWidth = ((uint)(6));
			this.modeRow = new global::Gtk.HBox(false, 6);
			this.modeCaption = new global::Gtk.Label(global::Mono.Unix.Catalog.GetString("modeCaption"));
			this.modeRow.PackStart(this.modeCaption, false, false, 0);
			this.modeSeparator = new global::Gtk.VSeparator();
			this.modeRow.PackStart(this.modeSeparator, false, false, 0);
			this.modeLabel = new global::Gtk.Label();
			// Left alignment keeps the value text next to its caption while StartExport and the UI
			// loop replace it with strings of varying length.
			this.modeLabel.Xalign = 0F;
			this.modeRow.PackStart(this.modeLabel, true, true, 0);
			this.mainBox.PackStart(this.modeRow, false, false, 0);
			this.separator1 = new global::Gtk.HSeparator();
			this.mainBox.PackStart(this.separator1, false, false, 0);
			this.targetRow = new global::Gtk.HBox(false, 6);
			this.targetCaption = new global::Gtk.Label(global::Mono.Unix.Catalog.GetString("targetCaption"));
			this.targetRow.PackStart(this.targetCaption, false, false, 0);
			this.targetSeparator = new global::Gtk.VSeparator();
			this.targetRow.PackStart(this.targetSeparator, false, false, 0);
			this.targetLabel = new global::Gtk.Label();
			this.targetLabel.Xalign = 0F;
			this.targetRow.PackStart(this.targetLabel, true, true, 0);
			this.mainBox.PackStart(this.targetRow, false, false, 0);
			this.separator2 = new global::Gtk.HSeparator();
			this.mainBox.PackStart(this.separator2, false, false, 0);
			this.folderRow = new global::Gtk.HBox(false, 6);
			this.folderCaption = new global::Gtk.Label(global::Mono.Unix.Catalog.GetString("folderCaption"));
			this.folderRow.PackStart(this.folderCaption, false, false, 0);
			this.folderSeparator = new global::Gtk.VSeparator();
			this.folderRow.PackStart(this.folderSeparator, false, false, 0);
			this.folderLabel = new global::Gtk.Label();
			this.folderLabel.Xalign = 0F;
			this.folderRow.PackStart(this.folderLabel, true, true, 0);
			this.mainBox.PackStart(this.folderRow, false, false, 0);
			this.separator3 = new global::Gtk.HSeparator();
			this.mainBox.PackStart(this.separator3, false, false, 0);
			this.statusRow = new global::Gtk.HBox();
			this.statusLabel = new global::Gtk.Label();
			this.statusLabel.Xalign = 0F;
			this.statusRow.PackStart(this.statusLabel, true, true, 0);
			this.mainBox.PackStart(this.statusRow, false, false, 0);
			this.separator4 = new global::Gtk.HSeparator();
			this.mainBox.PackStart(this.separator4, false, false, 0);
			this.progressBar = new global::Gtk.ProgressBar();
			this.mainBox.PackStart(this.progressBar, false, false, 0);
			// mainBox fills the dialog's content area, and each row inside it keeps its natural
			// height.
			this.VBox.PackStart(this.mainBox, true, true, 0);
			// Internal child miveVan.ExportDialog.ActionArea
			this.actionButton = new global::Gtk.Button(Lang.Strings.CloseCaption());
			this.actionButton.CanFocus = true;
			this.ActionArea.PackStart(this.actionButton, false, false, 0);
			if ((this.Child != null)) {
				this.Child.ShowAll();
			}
			// Shown here, because StartExport runs its loop before the caller reaches Run().
			this.Show();
			this.actionButton.Clicked += new global::System.EventHandler(this.OnCloseClicked);
		}
	}
}
