/*
 * Runs the file named script from the bundle's Resources folder, found beside the MonoBundle base
 * directory, and waits until it exits.
 */
using AppKit;
using System.IO;
using System.Diagnostics;
using System;

namespace syraNo
{
	static class MainClass
	{
		static void Main(string[] args)
		{
			// Initialize Xamarin.Mac framework
			NSApplication.Init();

			// A base directory ending in MonoBundle/ becomes Resources/; other paths stay
			// unchanged.
			string path = Path.GetFullPath(AppContext.BaseDirectory);
			// Fix Windows path's
			path = path.Replace("\\MonoBundle", "\\Resources");
            // Fix Mac path's
            path = path.Replace("/MonoBundle", "/Resources");
			ProcessStartInfo info = new ProcessStartInfo()
			{
				FileName = Path.Combine(path, "script"),
			};
			Process process = Process.Start(info);
			process.WaitForInputIdle();
			process.WaitForExit();
			process.Close();// All done
		}
	}
}
