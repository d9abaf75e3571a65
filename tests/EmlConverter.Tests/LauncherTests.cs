/*
 * Builds a minimal app bundle in a temp directory, X.app/Contents with MonoBundle and Resources.
 * It runs the launcher syraNo.exe from that bundle under mono and checks that the launcher ran the
 * bundle's Resources/script and waited for it to finish.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace EmlConverter.Tests {
	public class LauncherTests {
		/// <summary>
		/// A bundle whose script writes a file after a second: the launcher returns only after.
		/// </summary>
		[Fact]
		public void StartsTheBundleScriptAndWaitsForIt() {
			string contents = Path.Combine(Ui.Temp("bundle"), "X.app", "Contents");
			string monoBundle = Directory.CreateDirectory(Path.Combine(contents, "MonoBundle")).FullName;
			string resources = Directory.CreateDirectory(Path.Combine(contents, "Resources")).FullName;
			// The launcher and Xamarin.Mac.dll are placed in MonoBundle.
			foreach (string file in new[] { "syraNo.exe", "Xamarin.Mac.dll" }) {
				File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file), Path.Combine(monoBundle, file));
			}
			// The script sleeps a second and then writes its process id to "ended" beside itself.
			// The file existing once the launcher has exited shows that the launcher waited.
			File.WriteAllText(Path.Combine(resources, "script"), "#!/bin/sh\nsleep 1\necho $$ > \"$(dirname \"$0\")/ended\"\n");
			Process.Start("chmod", "+x " + Path.Combine(resources, "script")).WaitForExit();
			Process launcher = Process.Start(new ProcessStartInfo("mono", Path.Combine(monoBundle, "syraNo.exe")) { UseShellExecute = false });
			// A 30-second cap makes a hung launcher fail the test instead of blocking it.
			Assert.True(launcher.WaitForExit(30000));
			Assert.Equal(0, launcher.ExitCode);
			Assert.True(File.Exists(Path.Combine(resources, "ended")));
		}
	}
}
