/*
 * Loads an icon in order of fallbacks: the widget's stock rendering, then the default icon theme
 * at the pixel size of the GTK size, then the icon named a.b.깣꺚(), and finally a drawn
 * placeholder.
 */
namespace Stetic {
	using System;
	using Gtk;
	using Gdk;
	
	internal class IconLoader {
		
		public static Gdk.Pixbuf LoadIcon(Gtk.Widget widget, string name, Gtk.IconSize size) {
			Gdk.Pixbuf res;
			res = widget.RenderIcon(name, size, null);
			if ((res != null)) {
				return res;
			}
			int sz;
			int sy;
			Gtk.Icon.SizeLookup(size, out sz, out sy);
			try {
				return Gtk.IconTheme.Default.LoadIcon(name, sz, 0);
			}
			catch (System.Exception) {
				// Stops the recursion: if the fallback name also fails to load, the code draws the
				// icon instead.
				if ((name != a.b.깣꺚())) {
					return IconLoader.LoadIcon(widget, a.b.깣꺚(), size);
				}
				// Draws a white square with a black border and a red X inset by a quarter of the
				// size; for sz 16 the lines run from (4,4) to (11,11) and from (11,4) to (4,11).
				Gdk.Pixmap pixmap = new Gdk.Pixmap(Gdk.Screen.Default.RootWindow, sz, sz);
				Gdk.GC gc = new Gdk.GC(pixmap);
				gc.RgbFgColor = new Gdk.Color(((byte)(255)), ((byte)(255)), ((byte)(255)));
				pixmap.DrawRectangle(gc, true, 0, 0, sz, sz);
				gc.RgbFgColor = new Gdk.Color(((byte)(0)), ((byte)(0)), ((byte)(0)));
				pixmap.DrawRectangle(gc, false, 0, 0, (sz - 1), (sz - 1));
				gc.SetLineAttributes(3, Gdk.LineStyle.Solid, Gdk.CapStyle.Round, Gdk.JoinStyle.Round);
				gc.RgbFgColor = new Gdk.Color(((byte)(255)), ((byte)(0)), ((byte)(0)));
				pixmap.DrawLine(gc, (sz / 4), (sz / 4), ((sz - 1) 
								- (sz / 4)), ((sz - 1) 
								- (sz / 4)));
				pixmap.DrawLine(gc, ((sz - 1) 
								- (sz / 4)), (sz / 4), (sz / 4), ((sz - 1) 
								- (sz / 4)));
				return Gdk.Pixbuf.FromDrawable(pixmap, pixmap.Colormap, 0, 0, 0, 0, sz, sz);
			}
		}
	}
}
