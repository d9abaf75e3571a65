/*
 * Pairs a Gtk tree row and its parent row with a full path and a list of 깉 name/value items, so a
 * tree node can be mapped back to its folder data.
 */
using System.Collections.Generic;
using Gtk;

namespace 깬
{
	public class FolderEntry
	{
		/// <summary>
		/// TreeIter is a struct, so an unset iter holds its default value, not null.
		/// </summary>
		private TreeIter iter;
		private TreeIter parent;
		private string fullPath;
		private List<깉> items;

		public void SetIter(TreeIter value)
		{
			this.iter = value;
		}

		public TreeIter Iter()
		{
			return this.iter;
		}

		public void SetParent(TreeIter value)
		{
			this.parent = value;
		}

		public TreeIter Parent()
		{
			return this.parent;
		}

		public void SetFullPath(string value)
		{
			this.fullPath = value;
		}

		public string FullPath()
		{
			return this.fullPath;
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
