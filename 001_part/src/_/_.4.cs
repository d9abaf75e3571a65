using System.Collections.Generic;
using Gtk;

namespace 깬
{
	public class 꺆
	{
		private TreeIter firstIter;
		private TreeIter secondIter;
		private string text;
		private List<깉> items;

		public void 깬(TreeIter value)
		{
			this.firstIter = value;
		}

		public TreeIter 깬()
		{
			return this.firstIter;
		}

		public void 깿(TreeIter value)
		{
			this.secondIter = value;
		}

		public TreeIter 깿()
		{
			return this.secondIter;
		}

		public void 깬(string value)
		{
			this.text = value;
		}

		public string 깣()
		{
			return this.text;
		}

		public void 깬(List<깉> value)
		{
			this.items = value;
		}

		public List<깉> 깧()
		{
			return this.items;
		}
	}
}
