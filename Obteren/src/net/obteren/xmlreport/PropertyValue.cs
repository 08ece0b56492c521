/*
 * Holds one report property as text plus optional rules for checking candidate values: a list of
 * allowed entries, optionally used as a ';'-separated flag set, and an inclusive integer range.
 * The public constructors all funnel into the private five-argument one or copy rules from another
 * instance. intValue, boolValue, charValue and stringValue reread the stored text on each call,
 * while isValid tests a caller-supplied string against the rules without touching the stored
 * value.
 */
using System;
namespace net.obteren.xmlreport
{
	public class PropertyValue : global::java.lang.Object
	{
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			103,
			109,
			130,
			114,
			150
		})]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual int intValue()
		{
			// Null or empty text reads as 0 rather than throwing.
			if (global::net.obteren.util.StringUtils.isNullOrEmpty(this.value))
			{
				return 0;
			}
			// Only the lowercase "0x" prefix selects hex: "0x1F" parses "1F" in base 16, giving
			// 31, while "0X1F" goes to decimal parsing and throws NumberFormatException.
			if (global::java.lang.String.instancehelper_startsWith(this.value, "0x"))
			{
				return global::java.lang.Integer.parseInt(global::java.lang.String.instancehelper_substring(this.value, 2), 16);
			}
			return global::java.lang.Integer.parseInt(this.value);
		}

		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			126,
			120,
			114,
			114,
			114,
			235,
			60
		})]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual bool boolValue()
		{
			// Any non-empty text other than the exact strings "false", "0", "off" and "no" is
			// true; the comparison is case-sensitive, so "False" yields true.
			return (!global::net.obteren.util.StringUtils.isNullOrEmpty(this.value) && !global::java.lang.String.instancehelper_equals("false", this.value) && !global::java.lang.String.instancehelper_equals("0", this.value) && !global::java.lang.String.instancehelper_equals("off", this.value) && !global::java.lang.String.instancehelper_equals("no", this.value)) ? true : false;
		}

		public virtual string stringValue()
		{
			return this.value;
		}

		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			190,
			104,
			113,
			108,
			127,
			2,
			108,
			108
		})]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public PropertyValue(global::net.obteren.xmlreport.PropertyValue src, string value)
		{
			// Keeps the rules of src but takes a new value, so src must not be null; its allowed
			// list is cloned so the two instances do not share one array.
			this.value = ((value == null) ? "" : value);
			this.allowedAreFlags = src.allowedAreFlags;
			this.allowedValues = ((src.allowedValues != null) ? ((string[])src.allowedValues.Clone()) : null);
			this.min = src.min;
			this.max = src.max;
		}

		/// <summary>
		/// No allowed list and the full int range, which isValid treats as no range check at all.
		/// </summary>
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			10,
			117
		})]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public PropertyValue(string value) : this(value, false, null, int.MinValue, int.MaxValue)
		{
		}

		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			113,
			109,
			130
		})]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual char charValue()
		{
			// Returns '\0' for empty text, otherwise the first character, so a value built from
			// the int 42 yields '4'.
			if (global::net.obteren.util.StringUtils.isNullOrEmpty(this.value))
			{
				return '\0';
			}
			return global::java.lang.String.instancehelper_charAt(this.value, 0);
		}

		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			133,
			98,
			104,
			113,
			103,
			119,
			104,
			104
		})]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private PropertyValue(string value, bool allowedAreFlags, string[] allowedValues, int min, int max)
		{
			// Null becomes "", so the stored value is never null.
			this.value = ((value == null) ? "" : value);
			this.allowedAreFlags = allowedAreFlags;
			// The list is copied here, so later edits to the caller's array do not change what
			// isValid accepts.
			this.allowedValues = ((allowedValues != null) ? ((string[])allowedValues.Clone()) : null);
			this.min = min;
			this.max = max;
		}

		/// <summary>
		/// A value from a list; with allowedAreFlags the value is a ';' separated set of entries of
		/// the list (a bit mask for getApiInt).
		/// </summary>
		public PropertyValue(string value, bool allowedAreFlags, string[] allowedValues) : this(value, allowedAreFlags, allowedValues, int.MinValue, int.MaxValue)
		{
		}

		/// <summary>
		/// Plain list mode: isValid needs an exact match with one entry.
		/// </summary>
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			19,
			117
		})]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public PropertyValue(string value, string[] allowedValues) : this(value, false, allowedValues, int.MinValue, int.MaxValue)
		{
		}

		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			37,
			110
		})]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public PropertyValue(int value) : this(global::java.lang.String.valueOf(value))
		{
		}

		public PropertyValue(char value) : this(global::java.lang.String.valueOf(value))
		{
		}

		/// <summary>
		/// Range check only, e.g. (5, 1, 10) accepts "1" through "10" inclusive.
		/// </summary>
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			47,
			114
		})]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public PropertyValue(int value, int min, int max) : this(global::java.lang.String.valueOf(value), false, null, min, max)
		{
		}

		public virtual bool isAllowedAreFlags()
		{
			return this.allowedAreFlags;
		}

		/// <summary>
		/// Returns the stored array itself, not a copy, so changing it changes what isValid
		/// accepts.
		/// </summary>
		public virtual string[] getAllowedValues()
		{
			return this.allowedValues;
		}

		public virtual int getMin()
		{
			return this.min;
		}

		public virtual int getMax()
		{
			return this.max;
		}

		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			160,
			76,
			107,
			104,
			108,
			112,
			2,
			166,
			162,
			139,
			108,
			104,
			103,
			98,
			110,
			113,
			98,
			226,
			61,
			232,
			69,
			99,
			98,
			162,
			122,
			108,
			151
		})]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual bool isValid(string value)
		{
			// The list check runs first; without a list only the range check can reject.
			if (this.allowedValues != null)
			{
				if (!this.allowedAreFlags)
				{
					// Without flags the method returns here, so the range check is never applied
					// to list values, and a null argument only matches a null entry.
					for (int i = 0; i < this.allowedValues.Length; i++)
					{
						if (global::java.lang.String.instancehelper_equals(this.allowedValues[i], value))
						{
							return true;
						}
					}
					return false;
				}
				// In flag mode null or empty input passes the list check, since no flags are set.
				if (!global::net.obteren.util.StringUtils.isNullOrEmpty(value))
				{
					// Each ';'-separated token must equal some entry; "A;B" with list {A, B, C}
					// passes, "A;D" fails on D. The tokenizer drops empty tokens, so "A;;B" is
					// treated like "A;B".
					global::java.util.StringTokenizer stringTokenizer = new global::java.util.StringTokenizer(value, ";");
					while (stringTokenizer.hasMoreTokens())
					{
						string text = stringTokenizer.nextToken();
						bool found = false;
						for (int j = 0; j < this.allowedValues.Length; j++)
						{
							if (global::java.lang.String.instancehelper_equals(this.allowedValues[j], text))
							{
								found = true;
								break;
							}
						}
						if (!found)
						{
							return false;
						}
					}
				}
			}
			// A range counts as set when either bound differs from the int extremes.
			if (this.min != int.MinValue || this.max != int.MaxValue)
			{
				// Non-numeric or null input throws NumberFormatException here instead of returning
				// false.
				int number = global::java.lang.Integer.valueOf(value).intValue();
				return this.min <= number && number <= this.max;
			}
			return true;
		}

		/// <summary>
		/// Raw text that the typed accessors parse on each call.
		/// </summary>
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private string value;

		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private bool allowedAreFlags;

		/// <summary>
		/// Allowed entries; null means no list restriction.
		/// </summary>
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private string[] allowedValues;

		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private int min;

		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private int max;
	}
}
