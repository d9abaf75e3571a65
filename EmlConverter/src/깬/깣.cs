/*
 * Holds one activation reply's fields as strings, each with a same-named setter and getter
 * overload. The activation dialog fills it from the reply XML and builds its expected signature
 * from 깬, 깉, 꺆 and 깞. It then compares that with 꺣, checks 꺰 for the success value and stores the
 * encrypted reply through 깡.
 */
namespace 깬
{
	public class 깣
	{
		private string keyPart1;
		private string detail1;
		private string detail2;
		private string detail3;
		private string keyPart2;
		private string keyPart3;
		private string keyPart4;
		private string signature;
		private string status;
		/// <summary>
		/// Base64 ciphertext of the packed reply, the same text written to the license file.
		/// </summary>
		private string encryptedResponse;

		public void 깬(string value)
		{
			this.keyPart1 = value;
		}

		public string 깬()
		{
			return this.keyPart1;
		}

		public void 깿(string value)
		{
			this.detail1 = value;
		}

		public string 깿()
		{
			return this.detail1;
		}

		public void m(string value)
		{
			this.detail2 = value;
		}

		public string m()
		{
			return this.detail2;
		}

		public void 깧(string value)
		{
			this.detail3 = value;
		}

		public string 깧()
		{
			return this.detail3;
		}

		public void 깉(string value)
		{
			this.keyPart2 = value;
		}

		public string 깉()
		{
			return this.keyPart2;
		}

		public void 꺆(string value)
		{
			this.keyPart3 = value;
		}

		public string 꺆()
		{
			return this.keyPart3;
		}

		public void 깞(string value)
		{
			this.keyPart4 = value;
		}

		public string 깞()
		{
			return this.keyPart4;
		}

		public void 꺣(string value)
		{
			this.signature = value;
		}

		public string 꺣()
		{
			return this.signature;
		}

		public void 꺰(string value)
		{
			this.status = value;
		}

		public string 꺰()
		{
			return this.status;
		}

		public void 깡(string value)
		{
			this.encryptedResponse = value;
		}

		public string 깡()
		{
			return this.encryptedResponse;
		}
	}
}
