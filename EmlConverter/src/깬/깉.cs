/*
 * Holds one name/value string pair; each field has a same-named setter and getter overload.
 */
namespace 깬
{
	public class 깉
	{
		private string name;
		private string value;

		public void 깬(string value)
		{
			this.name = value;
		}

		public string 깬()
		{
			return this.name;
		}

		public void 깿(string value)
		{
			this.value = value;
		}

		public string 깿()
		{
			return this.value;
		}
	}
}
