/*
 * Runs license activation. The dialog takes a user name and key and posts them, with a product id
 * and client version, as form fields to a server, then checks the XML reply. The reply's elements
 * fill a fresh 깣 record. An MD5 of four of its fields, wrapped in a fixed string, must match the
 * reply's signature, and its status must equal a fixed value. On success the reply is gzip-packed,
 * AES-encrypted and written to a file in the data folder, and the dialog closes. Set the product
 * id and data folder before the handler runs; only the client version gets a default.
 */
using Gtk;
using System;
using System.Collections.Specialized;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;

namespace 깬
{
	public partial class 깞 : Dialog
	{
		private 깣 license;
		private string userName;
		private string licenseKey;
		private string productId;
		private string clientVersion;
		private string dataFolder;
		private VBox vbox1;
		private VBox vbox2;
		private HBox hbox1;
		private Label label1;
		private Entry userNameEntry;
		private Label label2;
		private HBox hbox2;
		private Label label3;
		private Entry licenseKeyEntry;
		private Label label4;
		private Label label5;
		private Button button1;
		private Button button2;

		public void 깬(깣 value)
		{
			this.license = value;
		}

		public 깣 깬()
		{
			return this.license;
		}

		public void 깬(string value)
		{
			this.productId = value;
		}

		public string 깿()
		{
			return this.productId;
		}

		public void 깿(string value)
		{
			this.clientVersion = value;
		}

		public string 깣()
		{
			return this.clientVersion;
		}

		public void 깣(string value)
		{
			this.dataFolder = value;
		}

		public string 깧()
		{
			return this.dataFolder;
		}

		public 깞(Window parent)
		{
			this.깉();
		}

		/// <summary>
		/// Hashes the text's bytes in the system default encoding with MD5 and appends each byte
		/// formatted with the a.b.깊() format string. The letter case of the result depends on that
		/// format, which is why the caller upper-cases it.
		/// </summary>
		public string 깧(string text)
		{
			byte[] hash = MD5.Create().ComputeHash(Encoding.Default.GetBytes(text));
			StringBuilder builder = new StringBuilder();
			for (int i = 0; i < hash.Length; i++)
			{
				builder.Append(hash[i].ToString(a.b.깊()));
			}
			return builder.ToString();
		}

		/// <summary>
		/// Shows the message in a modal warning box with a Close button, blocks until it is
		/// dismissed, then destroys it.
		/// </summary>
		public void 깬(string message, int kind = 0)
		{
			MessageDialog dialog = new MessageDialog(this, DialogFlags.DestroyWithParent, MessageType.Warning, ButtonsType.Close, message);
			dialog.Run();
			dialog.Destroy();
		}

		/// <summary>
		/// Activate handler. An empty name or key shows a warning and returns before any network
		/// call is made.
		/// </summary>
		protected void 깬(object sender, EventArgs e)
		{
			// Gives the client version a default so the posted form field has a value.
			if (this.깣() == null)
			{
				this.깿(a.b.깿꺛());
			}
			if (string.IsNullOrEmpty(this.userNameEntry.Text))
			{
				this.깬(a.b.깿깢(), 1);
				return;
			}
			if (string.IsNullOrEmpty(this.licenseKeyEntry.Text))
			{
				this.깬(a.b.깿깜(), 1);
				return;
			}
			if (!string.IsNullOrEmpty(this.userNameEntry.Text))
			{
				this.userName = this.userNameEntry.Text;
				this.licenseKey = this.licenseKeyEntry.Text;
				// Each attempt starts from a fresh 깣 record, so fields from an earlier reply do
				// not carry over.
				this.깬(new 깣());
				string encryptedResponse = a.b.깬();
				string url = a.b.깿까();
				string response = a.b.깬();
				try
				{
					using (WebClient client = new WebClient())
					{
						NameValueCollection values = new NameValueCollection();
						values.Add(a.b.꺏(), this.깿());
						values.Add(a.b.깿꺈(), this.licenseKey);
						values.Add(a.b.깿꺂(), this.깣());
						values.Add(a.b.깿깚(), this.userName);
						NameValueCollection postData = values;
						// Sends the four fields as a form-encoded POST. Any failure is caught and
						// leaves response at its initial a.b.깬() value.
						response = Encoding.UTF8.GetString(client.UploadValues(url, postData));
					}
				}
				catch
				{
				}
				if (!string.IsNullOrEmpty(response))
				{
					try
					{
						// The raw reply is packed by 깉 and then encrypted before it is parsed.
						// This ciphertext is what gets stored on the record and written to disk.
						encryptedResponse = EncryptString(this.깉(response));
						string expectedSignature = a.b.깬();
						XDocument document;
						// XDocument.Parse throws on malformed XML rather than returning null. Bad
						// replies therefore fall to the outer catch and its generic warning.
						if ((document = XDocument.Parse(response)) != null)
						{
							XContainer root = document.Root;
							// Each matching element overwrites the record, so when there are
							// several, the last one wins. A missing child element makes .Value
							// throw, which lands in the outer catch.
							foreach (XElement element in root.Elements(a.b.꺈()))
							{
								this.깬().깬(element.Element(a.b.꺂()).Value.ToString());
								this.깬().깿(element.Element(a.b.깚()).Value.ToString());
								this.깬().m(element.Element(a.b.꺀()).Value.ToString());
								this.깬().깧(element.Element(a.b.꺤()).Value.ToString());
								this.깬().깉(element.Element(a.b.꺍()).Value.ToString());
								this.깬().꺆(element.Element(a.b.꺴()).Value.ToString());
								this.깬().깞(element.Element(a.b.꺓()).Value.ToString());
								this.깬().꺣(element.Element(a.b.깈()).Value.ToString());
								// Expected signature = MD5 of a.b.꺑() + 깬 + 깉 + 꺆 + 깞 + a.b.꺑().
								// The input is lower-cased before hashing and the hash is
								// upper-cased after, so the server's value must be upper-case to
								// compare equal.
								expectedSignature = a.b.꺑() + this.깬().깬() + this.깬().깉() + this.깬().꺆() + this.깬().깞() + a.b.꺑();
								expectedSignature = expectedSignature.ToLower();
								expectedSignature = this.깧(expectedSignature);
								expectedSignature = expectedSignature.ToUpper();
								this.깬().꺰(element.Element(a.b.깖()).Value.ToString());
								this.깬().깡(encryptedResponse);
							}
						}
						try
						{
							// Both must hold: the status equals a.b.꺬(), and the signature matches
							// exactly, case included. If no element matched, expectedSignature
							// keeps its initial value.
							if (this.깬().꺰() == a.b.꺬() && this.깬().꺣() == expectedSignature)
							{
								try
								{
									// A failed write is caught and does not stop the success
									// message or the close.
									File.WriteAllText(System.IO.Path.Combine(this.깧(), a.b.까()), encryptedResponse);
								}
								catch
								{
								}
								this.깬(a.b.깿꺀(), 0);
								OnClose();
							}
							else
							{
								this.깬(a.b.깿꺤(), 0);
							}
						}
						catch (Exception ex)
						{
							this.깬(ex.Message, 0);
						}
					}
					catch
					{
						this.깬(a.b.깿꺍(), 0);
					}
				}
				else
				{
					this.깬(a.b.깿꺍(), 0);
				}
			}
		}

		/// <summary>
		/// Returns base64 of a 4-byte length prefix followed by the gzip stream. The prefix is the
		/// UTF-8 byte count in machine byte order, so "abc" gets prefix 3. leaveOpen keeps the
		/// MemoryStream usable after the gzip stream is disposed, and that disposal is what flushes
		/// the compressed bytes.
		/// </summary>
		public string 깉(string text)
		{
			byte[] bytes = Encoding.UTF8.GetBytes(text);
			MemoryStream stream = new MemoryStream();
			using (GZipStream gzip = new GZipStream(stream, CompressionMode.Compress, true))
			{
				gzip.Write(bytes, 0, bytes.Length);
			}
			// Rewinds so the compressed bytes can be read back from the start.
			stream.Position = 0L;
			byte[] compressed = new byte[stream.Length];
			stream.Read(compressed, 0, compressed.Length);
			byte[] result = new byte[compressed.Length + 4];
			Buffer.BlockCopy(compressed, 0, result, 4, compressed.Length);
			Buffer.BlockCopy(BitConverter.GetBytes(bytes.Length), 0, result, 0, 4);
			return Convert.ToBase64String(result);
		}

		/// <summary>
		/// Reverses 깉: it reads the 4-byte length, decompresses into a buffer of that many bytes
		/// and decodes the buffer as UTF-8.
		/// </summary>
		public string 꺆(string text)
		{
			byte[] data = Convert.FromBase64String(text);
			using (MemoryStream stream = new MemoryStream())
			{
				int length = BitConverter.ToInt32(data, 0);
				stream.Write(data, 4, data.Length - 4);
				byte[] buffer = new byte[length];
				stream.Position = 0L;
				using (GZipStream gzip = new GZipStream(stream, CompressionMode.Decompress))
				{
					gzip.Read(buffer, 0, buffer.Length);
				}
				return Encoding.UTF8.GetString(buffer);
			}
		}

		/// <summary>
		/// Encrypts the text's UTF-16 bytes with AES and returns base64. Key and IV come from one
		/// Rfc2898DeriveBytes stream over the a.b.깒() password and a fixed ASCII salt. The first 32
		/// bytes become the key and the next 16 the IV, so the order of the two GetBytes calls
		/// matters.
		/// </summary>
		private static string EncryptString(string text)
		{
			string password = a.b.깒();
			byte[] bytes = Encoding.Unicode.GetBytes(text);
			using (Aes aes = Aes.Create())
			{
				Rfc2898DeriveBytes keyDerivation = new Rfc2898DeriveBytes(password, Encoding.ASCII.GetBytes("SALT_PLACEHOLDER"));
				aes.Key = keyDerivation.GetBytes(32);
				aes.IV = keyDerivation.GetBytes(16);
				using (MemoryStream memory = new MemoryStream())
				{
					using (CryptoStream crypto = new CryptoStream(memory, aes.CreateEncryptor(), CryptoStreamMode.Write))
					{
						crypto.Write(bytes, 0, bytes.Length);
						crypto.Close();
					}
					text = Convert.ToBase64String(memory.ToArray());
				}
			}
			return text;
		}

		/// <summary>
		/// Inverse of EncryptString, using the same key and IV derivation and decoding the
		/// plaintext as UTF-16.
		/// </summary>
		private static string DecryptString(string text)
		{
			string password = a.b.깒();
			text = text.Replace(a.b.깥(), a.b.꺔());
			byte[] bytes = Convert.FromBase64String(text);
			using (Aes aes = Aes.Create())
			{
				Rfc2898DeriveBytes keyDerivation = new Rfc2898DeriveBytes(password, Encoding.ASCII.GetBytes("SALT_PLACEHOLDER"));
				aes.Key = keyDerivation.GetBytes(32);
				aes.IV = keyDerivation.GetBytes(16);
				using (MemoryStream memory = new MemoryStream())
				{
					using (CryptoStream crypto = new CryptoStream(memory, aes.CreateDecryptor(), CryptoStreamMode.Write))
					{
						crypto.Write(bytes, 0, bytes.Length);
						crypto.Close();
					}
					text = Encoding.Unicode.GetString(memory.ToArray());
				}
			}
			return text;
		}
	}
}
