namespace net.obteren.datasource.abstract_datasource
{
	/// <summary>
	/// A parameter value given as a list of filters; a variable that reads it takes the value of
	/// the first filter (VarResults).
	/// </summary>
	public class SelectFilter : java.lang.Object
	{
		private readonly java.util.List filters;

		public SelectFilter(java.util.List filters)
		{
			this.filters = filters;
		}

		public virtual java.util.List getFilters()
		{
			return filters;
		}

		/// <summary>
		/// One filter: the value it selects.
		/// </summary>
		public class Filter : java.lang.Object
		{
			private readonly object value;

			public Filter(object value)
			{
				this.value = value;
			}

			public virtual object getValue()
			{
				return value;
			}
		}
	}
}
