/*
 * Starts a private dovecot IMAP server for a test class and stops it afterwards. The constructor
 * takes a free loopback port, fills the {DIR} and {PORT} placeholders of the dovecot.conf that
 * sits beside the test binaries, writes a one-user password file, and starts dovecot. It then
 * waits until the port accepts connections. Dispose stops the instance through doveadm with the
 * same config.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace EmlConverter.Tests {
	/// <summary>
	/// Starts dovecot with dovecot.conf on a free port of 127.0.0.1 with the user "tester",
	/// password "secret", and stops it again.
	/// </summary>
	public sealed class Dovecot : IDisposable {
		public const string User = "tester", Password = "secret";
		private readonly string config;
		public readonly int Port;

		public Dovecot() {
			string dir = Ui.Temp("dovecot");
			// Binding to port 0 lets the system pick a free port; the probe is stopped at once so
			// dovecot can bind that number.
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			Port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			config = Path.Combine(dir, "dovecot.conf");
			File.WriteAllText(config, File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "dovecot.conf")).Replace("{DIR}", dir).Replace("{PORT}", Port.ToString()));
			File.WriteAllText(Path.Combine(dir, "users"), User + ":{PLAIN}" + Password + "\n");
			Directory.CreateDirectory(Path.Combine(dir, "mail"));
			Run("chmod", "-R a+rwx " + dir);
			Run("dovecot", "-c " + config);
			// Tries up to 100 times, 100 ms apart (about ten seconds); the first accepted
			// connection means dovecot is up and ends the constructor.
			for (int i = 0; i < 100; i++) {
				try {
					new TcpClient("127.0.0.1", Port).Close();
					return;
				} catch (SocketException) {
					Thread.Sleep(100);
				}
			}
			// The text of dovecot.log from dir goes into the exception so a failed start shows its
			// cause.
			throw new InvalidOperationException("dovecot did not start: " + File.ReadAllText(Path.Combine(dir, "dovecot.log")));
		}

		/// <summary>
		/// Blocks until the started program exits.
		/// </summary>
		private static void Run(string program, string arguments) {
			Process.Start(new ProcessStartInfo(program, arguments) { UseShellExecute = false }).WaitForExit();
		}

		/// <summary>
		/// Passing the same config makes doveadm address this instance.
		/// </summary>
		public void Dispose() {
			Run("doveadm", "-c " + config + " stop");
		}
	}
}
