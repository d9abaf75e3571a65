namespace 깬
{
	public partial class 깞
	{
		protected virtual void 깉()
		{
			global::Stetic.Gui.Initialize(this);
			this.WindowPosition = global::Gtk.WindowPosition.CenterOnParent;
			// Internal child 깬.깞.VBox
			this.vbox1 = this.VBox;
			this.vbox2 = new global::Gtk.VBox(false, 6);
			this.vbox2.BorderWidth = ((uint)(6));
			this.hbox1 = new global::Gtk.HBox(false, 6);
			this.label1 = new global::Gtk.Label(global::Mono.Unix.Catalog.GetString("label1"));
			this.hbox1.PackStart(this.label1, false, false, 0);
			this.userNameEntry = new global::Gtk.Entry();
			this.hbox1.PackStart(this.userNameEntry, true, true, 0);
			this.label2 = new global::Gtk.Label(global::Mono.Unix.Catalog.GetString("label2"));
			this.hbox1.PackStart(this.label2, false, false, 0);
			this.vbox2.PackStart(this.hbox1, false, false, 0);
			this.hbox2 = new global::Gtk.HBox(false, 6);
			this.label3 = new global::Gtk.Label(global::Mono.Unix.Catalog.GetString("label3"));
			this.hbox2.PackStart(this.label3, false, false, 0);
			this.licenseKeyEntry = new global::Gtk.Entry();
			this.hbox2.PackStart(this.licenseKeyEntry, true, true, 0);
			this.label4 = new global::Gtk.Label(global::Mono.Unix.Catalog.GetString("label4"));
			this.hbox2.PackStart(this.label4, false, false, 0);
			this.vbox2.PackStart(this.hbox2, false, false, 0);
			this.label5 = new global::Gtk.Label(global::Mono.Unix.Catalog.GetString("label5"));
			this.vbox2.PackStart(this.label5, false, false, 0);
			this.vbox1.PackStart(this.vbox2, true, true, 0);
			// Internal child 깬.깞.ActionArea
			this.button2 = new global::Gtk.Button(global::Gtk.Stock.Cancel);
			this.AddActionWidget(this.button2, global::Gtk.ResponseType.Cancel);
			this.button1 = new global::Gtk.Button(global::Mono.Unix.Catalog.GetString("button1"));
			this.ActionArea.PackStart(this.button1, false, false, 0);
			if ((this.Child != null))
			{
				this.Child.ShowAll();
			}
			this.button1.Clicked += new global::System.EventHandler(this.깬);
		}
	}
}
