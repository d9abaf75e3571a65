/*
 * Checks the main window against a licence server started through LicenseServer.Server: the
 * version shown in About, the file it is kept in, and what the licence dialog reports and stores.
 * Every window made by Start is kept and destroyed in Dispose. Dispose also closes the server and
 * deletes the files named by a.b.깠() and a.b.까(), so each test starts without them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using Gtk;
using Xunit;

namespace EmlConverter.Tests {
	/// <summary>
	/// The program against the stand-in licence server: product info, About and activation.
	/// </summary>
	public class LicenceTests : IDisposable {
		/// <summary>
		/// Holds every window made here, including the throwaway ones AppData builds, so Dispose
		/// can destroy them all.
		/// </summary>
		private readonly List<miveVan.MainWindow> windows = new List<miveVan.MainWindow>();
		private HttpListener server;

		private miveVan.MainWindow Start() {
			windows.Add(Ui.MainWindow());
			return windows[windows.Count - 1];
		}

		/// <summary>
		/// Builds a new window on each call only to read its private appDataFolder field.
		/// </summary>
		private string AppData(string name) {
			return Path.Combine(Ui.Get<string>(Start(), "appDataFolder"), name);
		}

		public void Dispose() {
			server?.Close();
			// File.Delete does not throw when the file is absent, so this holds even for tests
			// that never wrote it.
			File.Delete(AppData(a.b.깠()));
			File.Delete(AppData(a.b.까()));
			// Runs last because the AppData calls above add windows of their own.
			windows.ForEach(window => window.Destroy());
		}

		private string AboutVersion(miveVan.MainWindow window) {
			string version = null;
			// Drive's step runs inside the About dialog's loop, reads Version and then cancels it;
			// version stays null if no About dialog appears.
			Ui.Drive(() => Ui.Get<Gtk.Action>(window, "_about").Activate(), () => {
				AboutDialog about = Ui.Visible<AboutDialog>();
				if (about != null) {
					version = about.Version;
					about.Respond(ResponseType.Cancel);
				}
			});
			return version;
		}

		[Fact]
		public void AboutShowsTheVersionFetchedAndCachedAtStart() {
			File.Delete(AppData(a.b.깠()));
			server = LicenseServer.Server.Start(LicenseServer.Server.Prefix);
			Assert.Equal("1.0.0", AboutVersion(Start()));
			Assert.Contains("<" + a.b.꺙() + ">1.0.0<", File.ReadAllText(AppData(a.b.깠())));
			server.Close();
			// The server is now closed, so this 1.0.0 must come from the file checked just above.
			Assert.Equal("1.0.0", AboutVersion(Start()));
			File.Delete(AppData(a.b.깠()));
			// With neither server nor file, About shows a.b.깮().
			Assert.Equal(a.b.깮(), AboutVersion(Start()));
		}

		[Fact]
		public void ActivationChecksTheFormAndIsRefused() {
			server = LicenseServer.Server.Start(LicenseServer.Server.Prefix);
			miveVan.MainWindow window = Start();
			List<string> messages = new List<string>();
			Func<깬.깞, Button> activate = dialog => Ui.Get<Button>(dialog, "button1");
			// Answer records and closes each message, then hands the dialog to the next lambda
			// only when Press has finished. The four presses therefore yield the four messages
			// compared below, and button2 is pressed last.
			Ui.Drive(() => Ui.Get<Gtk.Action>(window, "_enterLicense").Activate(), Ui.Answer<깬.깞>(messages,
				dialog => Ui.Press(activate(dialog)),
				dialog => {
					Ui.Get<Entry>(dialog, "userNameEntry").Text = "Tester";
					Ui.Press(activate(dialog));
				},
				dialog => {
					Ui.Get<Entry>(dialog, "licenseKeyEntry").Text = "KEY-1234";
					Ui.Press(activate(dialog));
				},
				dialog => {
					// Closed before the fourth press so that the request the press makes cannot
					// reach the server.
					server.Close();
					Ui.Press(activate(dialog));
				},
				dialog => Ui.Press(Ui.Get<Button>(dialog, "button2"))));
			Assert.Equal(new[] { a.b.깿깢(), a.b.깿깜(), a.b.깿꺤(), a.b.깿꺍() }, messages);
			Assert.False(File.Exists(AppData(a.b.까())));
			Assert.Equal(a.b.깘(), window.Title);
		}

		[Fact]
		public void ALicenceWhoseSignatureDoesNotVerifyKeepsTrial() {
			string[] names = { a.b.꺂(), a.b.깚(), a.b.꺀(), a.b.꺤(), a.b.꺍(), a.b.꺴(), a.b.꺓(), a.b.깈(), a.b.깖() };
			// Paired with names by index; the eighth value, NOT-THE-SIGNATURE, sits under a.b.깈().
			string[] values = { a.b.깣(), "KEY-1234", "2026-12-13", "Tester", "tester@test", "machine", "2099-12-31", "NOT-THE-SIGNATURE", a.b.꺬() };
			string record = "<licence><" + a.b.꺈() + ">";
			for (int i = 0; i < names.Length; i++) {
				record += "<" + names[i] + ">" + values[i] + "</" + names[i] + ">";
			}
			// Written as the licence dialog writes an accepted answer.
			깬.깞 dialog = new 깬.깞(null);
			// Ui.Call finds EncryptString by matching its parameter types to the argument types.
			File.WriteAllText(AppData(a.b.까()), (string)Ui.Call(dialog, "EncryptString", dialog.깉(record + "</" + a.b.꺈() + "></licence>")));
			dialog.Destroy();
			// Started only after the file exists, so the window reads it while being built.
			miveVan.MainWindow window = Start();
			Assert.Equal(a.b.깘(), window.Title);
			Assert.Equal(a.b.깿(), window.LicenseStatus);
		}
	}
}
