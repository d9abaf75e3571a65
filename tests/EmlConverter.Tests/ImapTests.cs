/*
 * Tests option 7 (IMAP) against a dovecot fixture shared by all tests of the class, answering
 * ImapLoginDialog through callbacks. A full upload is checked afterwards with a MailKit client.
 * Other tests cover the dialog's busy state while a slow server holds the connection, and rejected
 * input that keeps the dialog open until Cancel.
 */
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Gtk;
using MailKit;
using MailKit.Net.Imap;
using MailKit.Security;
using Xunit;

namespace EmlConverter.Tests {
	/// <summary>
	/// The IMAP option against dovecot, through ImapLoginDialog and ExportDialog.ExportToImap.
	/// </summary>
	public class ImapTests : Conversion, IClassFixture<Dovecot> {
		private readonly Dovecot server;

		public ImapTests(Dovecot server) {
			this.server = server;
		}

		/// <summary>
		/// Fills every field, always with the fixture's port, selects security option 1 and presses
		/// Connect.
		/// </summary>
		private void Connect(ImapLoginDialog login, string host, string password) {
			Ui.Get<Entry>(login, "hostEntry").Text = host;
			Ui.Get<Entry>(login, "portEntry").Text = server.Port.ToString();
			Ui.Get<Entry>(login, "userEntry").Text = Dovecot.User;
			Ui.Get<Entry>(login, "passwordEntry").Text = password;
			Ui.Get<ComboBox>(login, "securityCombo").Active = 1;
			Ui.Press(Ui.Get<Button>(login, "connectButton"));
		}

		[Fact]
		public void UploadsTheTreeToTheServer() {
			Assert.True(Convert<ImapLoginDialog>(7, login => Connect(login, "127.0.0.1", Dovecot.Password)));
			Assert.Empty(messages);
			using (ImapClient client = new ImapClient()) {
				client.Connect("127.0.0.1", server.Port, SecureSocketOptions.None);
				client.Authenticate(Dovecot.User, Dovecot.Password);
				// The nested folder is reached as Level1.Level2, '.' being the hierarchy separator
				// the server uses here.
				IMailFolder[] folders = { client.Inbox, client.GetFolder("Level1"), client.GetFolder("Level1.Level2") };
				foreach (IMailFolder folder in folders) {
					// STATUS fills in Count without opening each folder.
					folder.Status(StatusItems.Count);
				}
				Assert.Equal(new[] { 3, 1, 1 }, folders.Select(folder => folder.Count));
				folders[2].Open(FolderAccess.ReadOnly);
				Assert.Equal("Level two", folders[2].GetMessage(0).Subject);
				// The subscribed-only listing must contain the nested folder, so the upload is
				// expected to subscribe it.
				Assert.Contains(client.GetFolders(client.PersonalNamespaces[0], true), folder => folder.FullName == "Level1.Level2");
			}
		}

		[Fact]
		public void TheDialogShowsItsProgressWhileASlowServerAnswers() {
			// The listener accepts one connection, holds it for 1.5 seconds without a greeting,
			// then closes it. This keeps the login busy long enough to observe, then makes it
			// fail.
			TcpListener slow = new TcpListener(IPAddress.Loopback, 0);
			slow.Start();
			slow.AcceptTcpClientAsync().ContinueWith(accepted => { Thread.Sleep(1500); accepted.Result.Close(); });
			bool shown = false;
			System.Action answer = Ui.Answer<ImapLoginDialog>(messages,
				login => { Connect(login, "127.0.0.1", Dovecot.Password); Ui.Get<Entry>(login, "portEntry").Text = ((IPEndPoint)slow.LocalEndpoint).Port.ToString(); },
				login => Ui.Press(Ui.Get<Button>(login, "cancelButton")));
			Assert.False(Convert(7, () => {
				ImapLoginDialog login = Ui.Visible<ImapLoginDialog>();
				// OR-ing each tick makes shown true once any tick finds the app busy, the login
				// dialog up, no message box, and the status label reading a.b.깣꺟().
				shown |= Ui.Busy && login != null && Ui.Visible<MessageDialog>() == null && Ui.Get<Label>(login, "statusLabel").Text == a.b.깣꺟();
				answer();
			}));
			slow.Stop();
			Assert.True(shown);
			// The failed connection leaves exactly one message, starting with the same text as a
			// wrong password.
			Assert.StartsWith(a.b.깣꺵(), Assert.Single(messages));
		}

		[Fact]
		public void AnEmptyHostAndAWrongPasswordKeepTheDialogOpenUntilCancel() {
			Assert.False(Convert<ImapLoginDialog>(7,
				login => Connect(login, "", Dovecot.Password),
				login => Connect(login, "127.0.0.1", "wrong"),
				login => Ui.Press(Ui.Get<Button>(login, "cancelButton"))));
			// The empty host gives exactly a.b.깣꺦(); the wrong password gives a message starting
			// with a.b.깣꺵(). Cancel adds none.
			Assert.Equal(2, messages.Count);
			Assert.Equal(a.b.깣꺦(), messages[0]);
			Assert.StartsWith(a.b.깣꺵(), messages[1]);
		}
	}
}
