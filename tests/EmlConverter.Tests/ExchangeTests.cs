using System;
using System.IO;
using System.Linq;
using Gtk;
using Microsoft.Exchange.WebServices.Data;
using MimeKit;
using Xunit;

namespace EmlConverter.Tests {
	/// <summary>
	/// The Exchange option, through ExchangeLoginDialog and ExportDialog.ExportToExchange, into
	/// the stand-in mailbox.
	/// </summary>
	public class ExchangeTests : Conversion {
		private readonly string user = "tester-" + Guid.NewGuid().ToString("N");

		/// <summary>
		/// A null server leaves the dialog's mode as it is and fills only the credentials.
		/// Otherwise it switches to server mode, enters the host and picks the version by combo
		/// index.
		/// </summary>
		private void Fill(ExchangeLoginDialog login, string server, int version) {
			if (server != null) {
				Ui.Get<RadioButton>(login, "serverRadio").Active = true;
				Ui.Get<Entry>(login, "serverEntry").Text = server;
				Ui.Get<ComboBox>(login, "versionCombo").Active = version;
			}
			Ui.Get<Entry>(login, "userEntry").Text = user;
			Ui.Get<Entry>(login, "passwordEntry").Text = "secret";
			Ui.Press(Ui.Get<Button>(login, "connectButton"));
		}

		[Fact]
		public void HostedModeUploadsTheTreeIntoTheMailbox() {
			bool hosted = false;
			// The callback runs while the dialog is shown, so it records whether the server and
			// version boxes start out disabled, which is hosted mode; the result is asserted after
			// Convert returns.
			Assert.True(Convert<ExchangeLoginDialog>(6, login => {
				hosted = !Ui.Get<HBox>(login, "serverBox").Sensitive && !Ui.Get<HBox>(login, "versionBox").Sensitive;
				Fill(login, null, 0);
			}));
			Assert.True(hosted);
			string mailbox = Path.Combine(Path.GetTempPath(), "exchange-standin", "outlook.office365.com", user);
			Func<string, string[]> subjects = folder => Directory.GetFiles(Path.Combine(mailbox, folder), "*.eml").Select(file => MimeMessage.Load(file).Subject).OrderBy(subject => subject).ToArray();
			// The three messages of the source root land in INBOX, while Level1 and Level2 become
			// nested folders of the same names.
			Assert.Equal(new[] { "Root emlx", "Root plain", "Root rich" }, subjects("INBOX"));
			Assert.Equal(new[] { "Level one" }, subjects("Level1"));
			Assert.Equal(new[] { "Level two" }, subjects(Path.Combine("Level1", "Level2")));
			Assert.Contains(Directory.GetFiles(Path.Combine(mailbox, "INBOX")).Select(file => MimeMessage.Load(file)), message => message.Attachments.Any());
			// plain.eml was written with CRLF line ends, so this byte-for-byte match shows the
			// upload keeps the file content unchanged.
			Assert.Contains(Directory.GetFiles(Path.Combine(mailbox, "INBOX")).Select(File.ReadAllBytes), content => content.SequenceEqual(File.ReadAllBytes(Path.Combine(source, "plain.eml"))));
		}

		[Fact]
		public void ServerModeConnectsToTheServerUrlWithTheChosenVersion() {
			ExchangeLoginDialog dialog = null;
			Assert.True(Convert<ExchangeLoginDialog>(6, login => {
				// Switching to server mode and back checks that both boxes follow the radio
				// buttons in each direction, before Fill selects server mode again.
				Ui.Get<RadioButton>(login, "serverRadio").Active = true;
				Assert.True(Ui.Get<HBox>(login, "serverBox").Sensitive && Ui.Get<HBox>(login, "versionBox").Sensitive);
				Ui.Get<RadioButton>(login, "cloudRadio").Active = true;
				Assert.False(Ui.Get<HBox>(login, "serverBox").Sensitive || Ui.Get<HBox>(login, "versionBox").Sensitive);
				Fill(login, "mail.test", 3);
				dialog = login;
			}));
			// Read once the dialog has connected: while it waits, its worker replaces Service.
			Assert.Equal(new Uri("https://mail.test/EWS/Exchange.asmx"), dialog.Service.Url);
			// Combo index 3 is expected to give Exchange2010_SP2, the value at position 3 of
			// ExchangeVersion.
			Assert.Equal(ExchangeVersion.Exchange2010_SP2, dialog.Service.RequestedServerVersion);
			// The deepest folder existing under the mail.test mailbox shows that the whole tree
			// went to the entered host.
			Assert.True(Directory.Exists(Path.Combine(Path.GetTempPath(), "exchange-standin", "mail.test", user, "Level1", "Level2")));
		}

		[Fact]
		public void ServerModeChecksTheServerThenReportsOneThatMakesNoUrlAndCancelOrCloseEndQuietly() {
			// Three answers in turn: an empty server, a server that makes no URL, then Cancel.
			// Each of the first two adds one message and leaves the dialog open for the next
			// answer.
			Assert.False(Convert<ExchangeLoginDialog>(6,
				login => Fill(login, "", 0),
				login => Fill(login, "no url", 0),
				login => Ui.Press(Ui.Get<Button>(login, "cancelButton"))));
			Assert.False(Convert<ExchangeLoginDialog>(6, login => Ui.Close(login)));
			// messages collects across both Convert calls, so closing the window adds nothing; the
			// two entries come from the first run's rejected attempts, in that order.
			Assert.Equal(new[] { a.b.깣꺭(), a.b.깣꺖() }, messages);
		}
	}
}
