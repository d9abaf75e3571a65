using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using Gtk;
using Action = System.Action;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace EmlConverter.Tests {
	/// <summary>
	/// Starts Gtk once and drives the
	/// program's modal dialogs from a timer while the code under test waits in them.
	/// </summary>
	internal static class Ui {
		static Ui() {
			Application.Init();
		}

		public static string Temp(string name) {
			return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "emlconverter-tests", name + "-" + Guid.NewGuid().ToString("N"))).FullName;
		}

		/// <summary>
		/// The window as Program sets it up.
		/// </summary>
		public static miveVan.MainWindow MainWindow() {
			Settings.Default.SetLongProperty(a.b.깿깪(), 1, a.b.깬());
			return new miveVan.MainWindow();
		}

		public static T Get<T>(object target, string name) {
			return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
		}

		public static object Call(object target, string name, params object[] args) {
			MethodInfo method = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public)
				.First(m => m.Name == name && m.GetParameters().Length == args.Length && m.GetParameters().Select(p => p.ParameterType).SequenceEqual(args.Select(arg => arg.GetType()), new Assignable()));
			return method.Invoke(method.IsStatic ? null : target, args);
		}

		private class Assignable : System.Collections.Generic.IEqualityComparer<Type> {
			public bool Equals(Type parameter, Type argument) { return parameter.IsAssignableFrom(argument); }
			public int GetHashCode(Type type) { return 0; }
		}

		public static T Visible<T>() where T : Window {
			return Window.ListToplevels().OfType<T>().FirstOrDefault(window => window.Visible);
		}

		/// <summary>
		/// Runs the action; meanwhile every 50 ms step is called from the main loop that the
		/// action waits in.
		/// </summary>
		public static void Drive(Action action, Action step) {
			uint timer = GLib.Timeout.Add(50, () => { step(); return true; });
			try {
				action();
			} finally {
				GLib.Source.Remove(timer);
			}
		}

		/// <summary>
		/// Clicks the button from the main loop once the current step has returned, so that a
		/// message the click shows can be answered by the next steps; Busy stays true until then.
		/// </summary>
		public static void Press(Button button) {
			Busy = true;
			GLib.Idle.Add(() => {
				button.Click();
				Busy = false;
				return false;
			});
		}

		public static bool Busy;

		/// <summary>
		/// A step that answers each message with Close, keeping its text in messages, and
		/// otherwise hands the dialog of type T to the next of the answers.
		/// </summary>
		public static Action Answer<T>(System.Collections.Generic.List<string> messages, params Action<T>[] answers) where T : Window {
			int next = 0;
			return () => {
				MessageDialog message = Visible<MessageDialog>();
				if (message != null) {
					messages.Add(message.Text);
					message.Respond(ResponseType.Close);
				}
				T dialog = Visible<T>();
				if (dialog != null && !Busy && message == null && next < answers.Length) {
					answers[next++](dialog);
				}
			};
		}

		/// <summary>
		/// Runs the action and answers its messages with Close; returns the first, or null when
		/// none showed.
		/// </summary>
		public static string Message(Action action) {
			System.Collections.Generic.List<string> messages = new System.Collections.Generic.List<string>();
			Drive(action, Answer<MessageDialog>(messages));
			return messages.FirstOrDefault();
		}

		/// <summary>
		/// Runs the action and selects the folder in the file chooser it opens, as a click on it in
		/// its parent folder does.
		/// </summary>
		public static void Choose(string folder, Action action) {
			Drive(action, () => {
				FileChooserDialog dialog = Visible<FileChooserDialog>();
				if (dialog != null && dialog.Filename == folder) {
					dialog.Respond(ResponseType.Ok);
				} else if (dialog != null) {
					dialog.SelectFilename(folder);
				}
			});
		}

		/// <summary>
		/// Sends the window a delete event, as the window manager does when the user closes it.
		/// </summary>
		public static void Close(Window window) {
			Gdk.Event close = Gdk.EventHelper.New(Gdk.EventType.Delete);
			Marshal.WriteIntPtr(close.Handle, IntPtr.Size, window.GdkWindow.Handle);
			Main.DoEvent(close);
		}
	}
}
