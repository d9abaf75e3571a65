/*
 * Holds product metadata as plain strings. Each value is set and read through a paired setter and
 * getter method rather than a property. Nothing is checked or converted, so a getter returns null
 * until its setter has run, and the release date and price stay text.
 */
namespace 깬
{
	public class AppInfo
	{
		private string productName;
		private string version;
		/// <summary>
		/// URL and address fields are stored exactly as given; nothing here parses or validates
		/// them.
		/// </summary>
		private string purchaseUrl;
		private string releaseDate;
		private string downloadUrl;
		private string helpUrl;
		private string supportEmail;
		private string website;
		/// <summary>
		/// Kept as text, so any formatting or currency sign is whatever the caller stored.
		/// </summary>
		private string price;
		private string description;

		public void SetProductName(string value)
		{
			this.productName = value;
		}

		public string ProductName()
		{
			return this.productName;
		}

		public void SetVersion(string value)
		{
			this.version = value;
		}

		public string Version()
		{
			return this.version;
		}

		public void SetPurchaseUrl(string value)
		{
			this.purchaseUrl = value;
		}

		public string PurchaseUrl()
		{
			return this.purchaseUrl;
		}

		public void SetReleaseDate(string value)
		{
			this.releaseDate = value;
		}

		public string ReleaseDate()
		{
			return this.releaseDate;
		}

		public void SetDownloadUrl(string value)
		{
			this.downloadUrl = value;
		}

		public string DownloadUrl()
		{
			return this.downloadUrl;
		}

		public void SetHelpUrl(string value)
		{
			this.helpUrl = value;
		}

		public string HelpUrl()
		{
			return this.helpUrl;
		}

		public void SetSupportEmail(string value)
		{
			this.supportEmail = value;
		}

		public string SupportEmail()
		{
			return this.supportEmail;
		}

		public void SetWebsite(string value)
		{
			this.website = value;
		}

		public string Website()
		{
			return this.website;
		}

		public void SetPrice(string value)
		{
			this.price = value;
		}

		public string Price()
		{
			return this.price;
		}

		public void SetDescription(string value)
		{
			this.description = value;
		}

		public string Description()
		{
			return this.description;
		}
	}
}
