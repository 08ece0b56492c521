using net.obteren.datasource.abstract_datasource;

namespace net.obteren.datasource.literal
{
	/// <summary>
	/// One value of a literal data source as a row. A map value has its entries as fields; any
	/// other value is the row's single field "value".
	/// </summary>
	public class LiteralResultRow : DataSourceResultRow
	{
		private readonly object value;

		public LiteralResultRow(object value)
		{
			this.value = value;
		}

		/// <summary>The value itself, whatever the mode.</summary>
		public override object getValue(int mode, string tagType)
		{
			return value;
		}

		public override string[] getFieldNames()
		{
			if (value is java.util.Map)
			{
				java.util.Set keys = ((java.util.Map)value).keySet();
				string[] names = new string[keys.size()];
				int i = 0;
				java.util.Iterator it = keys.iterator();
				while (it.hasNext())
					names[i++] = it.next().ToString();
				return names;
			}
			return new string[] { "value" };
		}

		/// <summary>The field of a map value by name; "value" (or a value that is no map) gives the value.</summary>
		public override FieldResult getFieldEx(string field, int mode, string tagType)
		{
			if (value is java.util.Map && ((java.util.Map)value).containsKey(field))
				return new FieldResult(((java.util.Map)value).get(field), mode);
			if (value is java.util.Map)
				return new FieldResult(null, mode);
			return new FieldResult(value, mode);
		}

		public override FieldResult getFieldEx(int field, int mode, string tagType)
		{
			string[] names = getFieldNames();
			if (field < 0 || field >= names.Length)
				return new FieldResult(null, mode);
			return getFieldEx(names[field], mode, tagType);
		}

		public override java.util.Map getAllFields()
		{
			if (value is java.util.Map)
				return (java.util.Map)value;
			java.util.HashMap map = new java.util.HashMap();
			map.put("value", value);
			return map;
		}

		public override string getQuery()
		{
			return "";
		}

		public override string getUniquePath()
		{
			return "";
		}
	}
}
