/*
 * Looks up a GTK action group by type or by name; both overloads always return null.
 */
namespace Stetic {
	using System;
	using Gtk;
	
	internal class ActionGroups {
		
		public static Gtk.ActionGroup GetActionGroup(System.Type type) {
			return GetActionGroup(type.FullName);
		}
		
		public static Gtk.ActionGroup GetActionGroup(string name) {
			return null;
		}
	}
}
