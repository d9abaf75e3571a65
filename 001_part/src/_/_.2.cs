namespace 깬
{
	public class 깧
	{
		private string value1;
		private string value2;
		private string value3;
		private string value4;
		private string value5;
		private string value6;
		private string value7;
		private string value8;
		private string value9;
		private string value10;

		public void 깬(string value)
		{
			this.value1 = value;
		}

		public string 깬()
		{
			return this.value1;
		}

		public void 깿(string value)
		{
			this.value2 = value;
		}

		public string 깿()
		{
			return this.value2;
		}

		public void 깣(string value)
		{
			this.value3 = value;
		}

		public string 깣()
		{
			return this.value3;
		}

		public void n(string value)
		{
			this.value4 = value;
		}

		public string n()
		{
			return this.value4;
		}

		public void 깉(string value)
		{
			this.value5 = value;
		}

		public string 깉()
		{
			return this.value5;
		}

		public void 꺆(string value)
		{
			this.value6 = value;
		}

		public string 꺆()
		{
			return this.value6;
		}

		public void 깞(string value)
		{
			this.value7 = value;
		}

		public string 깞()
		{
			return this.value7;
		}

		public void 꺣(string value)
		{
			this.value8 = value;
		}

		public string 꺣()
		{
			return this.value8;
		}

		public void 꺰(string value)
		{
			this.value9 = value;
		}

		public string 꺰()
		{
			return this.value9;
		}

		public void 깡(string value)
		{
			this.value10 = value;
		}

		public string 깡()
		{
			return this.value10;
		}
	}
}
