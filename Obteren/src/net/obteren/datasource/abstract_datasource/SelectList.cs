namespace net.obteren.datasource.abstract_datasource
{
	/// <summary>
	/// A parameter value given as a list of selected items; a variable that reads it takes the
	/// first item (VarResults).
	/// </summary>
	public class SelectList : java.lang.Object
	{
		private readonly java.util.List items;

		public SelectList(java.util.List items)
		{
			this.items = items;
		}

		public virtual java.util.List getItems()
		{
			return items;
		}
	}
}
