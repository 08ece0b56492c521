/*
 * Splits a select string into literal text pieces and ${...} placeholders, each placeholder
 * holding a key, an optional dotted value and, when bracketed, a numeric index. Parsing runs from
 * the end of the string backwards, so the returned array lists the pieces last to first.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace OblaLor.net.obteren.datasource.xml
{
    class SelectItem
    {
        internal enum MODE
		{
			TEXT,
			INDEX,
			VAR
		};
		/// <summary>
		/// Chooses which fields are meaningful: TEXT uses text only, VAR uses key and value, INDEX
		/// uses key, value and index.
		/// </summary>
		private SelectItem.MODE mode;
		private string text;
		private string key;
		private string value;
		private int index;
		private SelectItem(string text)
		{
			this.mode = SelectItem.MODE.TEXT;
			this.text = text;
		}
		private SelectItem(string key, string value)
		{
			this.mode = SelectItem.MODE.VAR;
			this.key = key;
			this.value = value;
		}
		private SelectItem(string key, string value, int index)
		{
			this.mode = SelectItem.MODE.INDEX;
			this.key = key;
			this.value = value;
			this.index = index;
		}
		internal SelectItem.MODE Mode
		{
			get
			{
				return this.mode;
			}
		}
		internal string Text
		{
			get
			{
				return this.text;
			}
		}
		internal string Key
		{
			get
			{
				return this.key;
			}
		}
		internal string Value
		{
			get
			{
				return this.value;
			}
		}
		internal int Index
		{
			get
			{
				return this.index;
			}
		}
		/// <summary>
		/// Example: "a${b.c}d" yields TEXT "d", VAR b/c, TEXT "a" in that order, and "${x[2].y}"
		/// yields INDEX with key x, value y, index 2. An empty string gives an empty array.
		/// </summary>
		public static SelectItem[] parse(string select)
		{
			if (select.Length == 0)
			{
				return new SelectItem[0];
			}
			string original = select;
			List<SelectItem> list = new List<SelectItem>();
			for (int start = select.LastIndexOf("${"); start != -1; start = select.LastIndexOf("${"))
			{
				int end = select.IndexOf('}', start);
				// A "${" with no later '}' aborts the whole parse.
				if (end == -1)
				{
					throw new global::net.obteren.env.DataSourceException("tag select has an unmatched '}'", original, 5);
				}
				if (end + 1 < select.Length)
				{
					list.Add(new SelectItem(select.Substring(end + 1)));
					select = select.Substring(0, end + 1);
				}
				string expression = select.Substring(start + 2, end - (start + 2));
				// Cutting select back to the placeholder's start makes the next LastIndexOf find
				// the preceding placeholder.
				select = select.Substring(0, start);
				int dotIndex = expression.IndexOf('.');
				int bracketIndex = expression.IndexOf('[');
				string key = (bracketIndex != -1) ? expression.Substring(0, bracketIndex) : ((dotIndex == -1) ? expression : expression.Substring(0, dotIndex));
				string value = (dotIndex == -1) ? "" : expression.Substring(dotIndex + 1);
				if (bracketIndex == -1)
				{
					list.Add(new SelectItem(key, value));
				}
				else
				{
					try
					{
						// The text between '[' and the first ']' must parse as an int; a missing
						// ']' or a non-number is rethrown as DataSourceException.
						int index = int.Parse(expression.Substring(bracketIndex + 1, expression.IndexOf(']') - (bracketIndex + 1)));
						list.Add(new SelectItem(key, value, index));
					}
					catch (System.Exception ex)
					{
						throw new global::net.obteren.env.DataSourceException("tag select " + original + " has a bad [#]", ex, 2);
					}
				}
			}
			if (select.Length > 0)
			{
				list.Add(new SelectItem(select));
			}
			return list.ToArray();
		}
    }
}
