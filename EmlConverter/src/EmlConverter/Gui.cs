/*
 * Registers a single stock icon, named by a.b.깣꺿(), in a new default icon factory via IconLoader;
 * the static flag makes later calls do nothing.
 */
namespace Stetic {
	using Gdk;
	using Gtk;
	using Mono.Unix;
	
	
	internal class Gui {
		
		private static bool initialized;

		internal static void Initialize(Gtk.Widget iconRenderer) {
			if ((Gui.initialized == false)) {
				Gui.initialized = true;
				Gtk.IconFactory iconFactory = new Gtk.IconFactory();
				Gtk.IconSet iconSet = new Gtk.IconSet(IconLoader.LoadIcon(iconRenderer, a.b.깣꺿(), Gtk.IconSize.Menu));
				iconFactory.Add(a.b.깣꺿(), iconSet);
				iconFactory.AddDefault();
			}
		}
	}
}
