// Replacement for Apache Commons Lang 3: org.apache.commons.lang3.builder.ToStringBuilder, the members the engine
// calls, in the default style: "ClassName@hash[name=value,name=value]", a null shown as "<null>".

namespace org.apache.commons.lang3.builder
{
	public class ToStringBuilder : java.lang.Object
	{
		private readonly global::System.Text.StringBuilder buffer = new global::System.Text.StringBuilder();

		private bool hasFields;

		public ToStringBuilder(object obj)
		{
			// A null object still opens the text with "[" and toString closes it with "]", so the
			// stub gives "[...]"; Commons Lang writes "<null>" for a null object instead.
			if (obj != null)
			{
				buffer.Append(java.lang.Object.instancehelper_getClass(obj).getName());
				buffer.Append('@');
				buffer.Append(global::System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(obj).ToString("x"));
			}
			buffer.Append('[');
		}

		public virtual ToStringBuilder append(string fieldName, object value)
		{
			if (hasFields)
			{
				buffer.Append(',');
			}
			hasFields = true;
			if (fieldName != null)
			{
				buffer.Append(fieldName).Append('=');
			}
			appendValue(value);
			return this;
		}

		public virtual ToStringBuilder append(string fieldName, bool value)
		{
			return append(fieldName, (object)value);
		}

		// The fields of a superclass's text ("Name@hash[a=1,b=2]" adds "a=1,b=2"); null adds nothing.
		public virtual ToStringBuilder appendSuper(string superToString)
		{
			if (superToString == null)
			{
				return this;
			}
			int start = superToString.IndexOf('[');
			int end = superToString.LastIndexOf(']');
			string fields = start < 0 || end <= start ? superToString : superToString.Substring(start + 1, end - start - 1);
			if (fields.Length > 0)
			{
				if (hasFields)
				{
					buffer.Append(',');
				}
				hasFields = true;
				buffer.Append(fields);
			}
			return this;
		}

		// An array is written as {a,b,c}.
		private void appendValue(object value)
		{
			if (value == null)
			{
				buffer.Append("<null>");
				return;
			}
			global::System.Array array = value as global::System.Array;
			if (array == null)
			{
				buffer.Append(java.lang.Object.instancehelper_toString(value));
				return;
			}
			buffer.Append('{');
			for (int i = 0; i < array.Length; i++)
			{
				if (i > 0)
				{
					buffer.Append(',');
				}
				appendValue(array.GetValue(i));
			}
			buffer.Append('}');
		}

		public override string toString()
		{
			return buffer.ToString() + "]";
		}
	}
}
