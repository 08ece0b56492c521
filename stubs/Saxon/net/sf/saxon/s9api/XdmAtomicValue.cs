// Replacement for Saxon's API over XPath2: net.sf.saxon.s9api.XdmAtomicValue, an atomic value with its XML Schema type, held as XPath2 holds it.

using System.Globalization;
using System.Text.RegularExpressions;
using System.Xml.Schema;
using Wmhelp.XPath2;
using Wmhelp.XPath2.Value;

namespace net.sf.saxon.s9api
{
	public class XdmAtomicValue : XdmItem
	{
		private readonly object value;

		private readonly XmlSchemaType type;

		private XdmAtomicValue(object value, XmlTypeCode code)
			: this(value, XmlSchemaType.GetBuiltInSimpleType(code))
		{
		}

		private XdmAtomicValue(object value, XmlSchemaType type)
		{
			this.value = value;
			this.type = type;
		}

		public XdmAtomicValue(string value)
			: this(value, XmlTypeCode.String)
		{
		}

		public XdmAtomicValue(bool value)
			: this(value, XmlTypeCode.Boolean)
		{
		}

		// A Java byte (-128..127).
		public XdmAtomicValue(byte value)
			: this(unchecked((sbyte)value), XmlTypeCode.Byte)
		{
		}

		public XdmAtomicValue(short value)
			: this(value, XmlTypeCode.Short)
		{
		}

		public XdmAtomicValue(int value)
			: this(value, XmlTypeCode.Int)
		{
		}

		public XdmAtomicValue(long value)
			: this(value, XmlTypeCode.Long)
		{
		}

		public XdmAtomicValue(double value)
			: this(value, XmlTypeCode.Double)
		{
		}

		public XdmAtomicValue(float value)
			: this(value, XmlTypeCode.Float)
		{
		}

		public XdmAtomicValue(java.math.BigDecimal value)
			: this(decimal.Parse(value.toString(), NumberStyles.Float, CultureInfo.InvariantCulture), XmlTypeCode.Decimal)
		{
		}

		// A date with no time zone.
		public XdmAtomicValue(java.time.LocalDate value)
			: this(DateValue.Parse(value.toString()), XmlTypeCode.Date)
		{
		}

		// A date and time with no time zone.
		public XdmAtomicValue(java.time.LocalDateTime value)
			: this(DateTimeValue.Parse(withSeconds(value.toString())), XmlTypeCode.DateTime)
		{
		}

		public XdmAtomicValue(java.time.OffsetDateTime value)
			: this(DateTimeValue.Parse(withSeconds(value.toString())), XmlTypeCode.DateTime)
		{
		}

		public XdmAtomicValue(java.time.ZonedDateTime value)
			: this(value.toOffsetDateTime())
		{
		}

		// An instant, as a date and time in UTC.
		public XdmAtomicValue(java.time.Instant value)
			: this(DateTimeValue.Parse(withSeconds(value.toString())), XmlTypeCode.DateTime)
		{
		}

		// Java prints a time without its seconds when they are zero (10:00); xs:dateTime needs them.
		private static string withSeconds(string javaText)
		{
			return Regex.Replace(javaText, "T(\\d\\d:\\d\\d)(?=$|[Z+-])", "T$1:00");
		}

		// The atomic value of a Java object: a string as xs:string, a BigInteger as xs:integer.
		public static XdmAtomicValue makeAtomicValue(object value)
		{
			if (value is string s)
			{
				return new XdmAtomicValue(s);
			}
			if (value is java.math.BigInteger i)
			{
				return new XdmAtomicValue((Integer)decimal.Parse(i.toString(), CultureInfo.InvariantCulture), XmlTypeCode.Integer);
			}
			throw new java.lang.IllegalArgumentException("Cannot make an atomic value of " + java.lang.Object.instancehelper_getClass(value).getName());
		}

		// A value XPath2 gave, with its type (taken from the value where XPath2 gave none).
		internal static XdmAtomicValue of(object value, XmlSchemaType type)
		{
			if (value is XPath2Item item)
			{
				return of(item.TypedValue, type ?? item.XmlType);
			}
			return new XdmAtomicValue(value, type ?? new XPath2Item(value).XmlType);
		}

		internal static XdmAtomicValue untyped(string value)
		{
			return new XdmAtomicValue(new UntypedAtomic(value), XmlTypeCode.UntypedAtomic);
		}

		// The type of the items of a list type (the type itself for other types).
		internal static XmlSchemaType listItemType(XmlSchemaType type)
		{
			return (type as XmlSchemaSimpleType)?.Content is XmlSchemaSimpleTypeList list ? list.BaseItemType : type;
		}

		internal override System.Xml.XPath.XPathItem toXPathItem()
		{
			return new XPath2Item(value, type);
		}

		internal object getXPath2Value()
		{
			return value;
		}

		public override bool isAtomicValue()
		{
			return true;
		}

		public override string getStringValue()
		{
			return XPath2Convert.ToString(value);
		}

		// The value as a Java object: Boolean; Long (BigInteger past its range) for xs:integer and its subtypes;
		// BigDecimal, Double, Float for the other numbers; LocalDate / LocalDateTime, or OffsetDateTime with a time
		// zone, for xs:date and xs:dateTime; the string value for the other types.
		public virtual object getValue()
		{
			string text = getStringValue();
			XmlTypeCode code = primitiveCode(type.TypeCode);
			switch (code)
			{
				case XmlTypeCode.Boolean:
					return java.lang.Boolean.valueOf((bool)XPath2Convert.ChangeType(value, typeof(bool)));
				case XmlTypeCode.Decimal:
					if (type.TypeCode != XmlTypeCode.Decimal)
					{
						decimal integer = decimal.Parse(text, CultureInfo.InvariantCulture);
						return integer >= long.MinValue && integer <= long.MaxValue ? (object)java.lang.Long.valueOf((long)integer) : new java.math.BigInteger(text);
					}
					return new java.math.BigDecimal(text);
				case XmlTypeCode.Double:
					return java.lang.Double.valueOf(global::System.Convert.ToDouble(value, CultureInfo.InvariantCulture));
				case XmlTypeCode.Float:
					return java.lang.Float.valueOf(global::System.Convert.ToSingle(value, CultureInfo.InvariantCulture));
				case XmlTypeCode.Date:
					if (Regex.IsMatch(text, "(Z|[+-]\\d\\d:\\d\\d)$"))
					{
						return java.time.OffsetDateTime.parse(Regex.Replace(text, "(Z|[+-]\\d\\d:\\d\\d)$", "T00:00:00$1"));
					}
					return java.time.LocalDate.parse(text);
				case XmlTypeCode.DateTime:
					if (Regex.IsMatch(text, "(Z|[+-]\\d\\d:\\d\\d)$"))
					{
						return java.time.OffsetDateTime.parse(text);
					}
					return java.time.LocalDateTime.parse(text);
				default:
					return text;
			}
		}

		// The primitive type: xs:decimal for xs:integer and its subtypes, xs:string for its subtypes, xs:duration for
		// the two duration types, the type itself otherwise.
		public virtual QName getPrimitiveTypeName()
		{
			XmlTypeCode code = primitiveCode(type.TypeCode);
			return new QName("xs", QName.XS, XmlSchemaType.GetBuiltInSimpleType(code).QualifiedName.Name);
		}

		private static XmlTypeCode primitiveCode(XmlTypeCode code)
		{
			if (code >= XmlTypeCode.Integer && code <= XmlTypeCode.PositiveInteger)
			{
				return XmlTypeCode.Decimal;
			}
			if (code >= XmlTypeCode.NormalizedString && code <= XmlTypeCode.Entity)
			{
				return XmlTypeCode.String;
			}
			if (code == XmlTypeCode.YearMonthDuration || code == XmlTypeCode.DayTimeDuration)
			{
				return XmlTypeCode.Duration;
			}
			return code;
		}

		public override string toString()
		{
			return getStringValue();
		}
	}
}
