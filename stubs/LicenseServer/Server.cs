// Stand-in for the maker's product-info and activation server, which cannot be had. It listens on
// http://localhost:8765/: /product answers the record of the posted product id from products.xml
// beside it; /activate always refuses the licence.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace LicenseServer {
	public static class Server {
		public const string Prefix = "http://localhost:8765/";

		public static void Main(string[] args) {
			Start(Prefix);
			Console.WriteLine("Licence server stand-in listening on " + Prefix);
			Thread.Sleep(Timeout.Infinite);
		}

		/// <summary>
		/// Starts answering requests in the background; stopping the listener ends it.
		/// </summary>
		public static HttpListener Start(string prefix) {
			XDocument products = XDocument.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "products.xml"));
			HttpListener listener = new HttpListener();
			listener.Prefixes.Add(prefix);
			listener.Start();
			new Thread(() => {
				while (listener.IsListening) {
					try {
						Answer(listener.GetContext(), products);
					} catch (Exception) {
					}
				}
			}) { IsBackground = true }.Start();
			return listener;
		}

		private static void Answer(HttpListenerContext context, XDocument products) {
			Dictionary<string, string> form = ReadForm(context.Request);
			string answer = null;
			if (context.Request.Url.AbsolutePath == "/product") {
				XElement record = products.Root.Elements("product").FirstOrDefault(product => (string)product.Attribute("id") == Field(form, "꺏"));
				answer = record == null ? null : record.Elements().First().ToString();
			} else if (context.Request.Url.AbsolutePath == "/activate") {
				answer = Refusal(form);
			}
			context.Response.StatusCode = answer == null ? 404 : 200;
			byte[] bytes = Encoding.UTF8.GetBytes(answer ?? "");
			context.Response.ContentType = "text/xml; charset=utf-8";
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.Close();
		}

		/// <summary>
		/// A licence record for the posted product, key and user whose status is "refused" and
		/// whose signature is empty, so no licence is granted.
		/// </summary>
		private static string Refusal(Dictionary<string, string> form) {
			string[] values = { Field(form, "꺏"), Field(form, "깿꺈"), DateTime.UtcNow.ToString("yyyy-MM-dd"), Field(form, "깿깚"), "", "", "", "", "refused" };
			string[] names = { "꺂", "깚", "꺀", "꺤", "꺍", "꺴", "꺓", "깈", "깖" };
			return "<licence><꺈>" + string.Concat(names.Select((name, i) => "<" + name + ">" + SecurityElement.Escape(values[i]) + "</" + name + ">")) + "</꺈></licence>";
		}

		private static string Field(Dictionary<string, string> form, string name) {
			string value;
			return form.TryGetValue(name, out value) ? value : "";
		}

		private static Dictionary<string, string> ReadForm(HttpListenerRequest request) {
			string body;
			using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8)) {
				body = reader.ReadToEnd();
			}
			Dictionary<string, string> form = new Dictionary<string, string>();
			foreach (string pair in body.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries)) {
				string[] parts = pair.Split(new[] { '=' }, 2);
				form[Decode(parts[0])] = parts.Length > 1 ? Decode(parts[1]) : "";
			}
			return form;
		}

		private static string Decode(string text) {
			return Uri.UnescapeDataString(text.Replace('+', ' '));
		}
	}
}
