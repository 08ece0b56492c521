/*
 * Bridges the Java-style reporting engine and .NET by resolving configuration values, loading
 * companion assemblies on demand and converting values in both directions. A property lookup
 * checks the named configuration section first, then the registry (current user, then local
 * machine), then the in-memory `prop` set. `removeProperties` and `restoreProperties` swap that
 * set through the `savedProps` stack, so they must be called in pairs. Each companion assembly is
 * loaded lazily into a static field, and data-source objects are built from it by type name
 * through reflection. `box` and `unbox` convert numbers, booleans, chars and date-times, and carry
 * decimals through their 96-bit integer and scale.
 */
using ikvm.lang;
using java.math;
using java.time;
using java.util;
using net.obteren.chart;
using net.obteren.chart.chartdirector;
using net.obteren.datasource;
using net.obteren.env.xml;
using net.obteren.format;
using net.obteren.morph;
using net.obteren.util;
using net.obteren.util.datetime;
using net.obteren.xmlreport;
using Microsoft.Win32;
using System;
using System.Collections.Specialized;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Xml.XPath;
namespace net.obteren.env
{
	public partial class ObterenWrapper : java.lang.Object
	{
		public static string NO_MERGE_PATH = "/../../NoMerge/";

		private const string REG_KEY = "Software\\Obteren Studios\\Reporting Engine";

		/// <summary>
		/// Each cached assembly stays null until a load succeeds; a failed load leaves it null, so
		/// the next getter call tries again and may return null.
		/// </summary>
		private static Assembly assDrivers;

		private static Assembly assOData;

		private static Assembly assIxberia;

		private static Assembly assSql;

		/// <summary>
		/// Lowest-priority property layer, consulted only when neither the config section nor the
		/// registry has the key. `removeProperties` and `restoreProperties` replace it as a whole,
		/// so a reference taken earlier goes stale.
		/// </summary>
		private static Properties prop = new Properties();

		private static net.obteren.util.Stack savedProps = new net.obteren.util.Stack();

		private const string ObterenSectionName = "ObriTro";

		/// <summary>
		/// These bounds let `bigDecimalToDecimal` reject integral values outside decimal's range;
		/// they are built with `decimalToBigDecimal` during static initialization.
		/// </summary>
		private static readonly BigDecimal MAX_DECIMAL = decimalToBigDecimal(decimal.MaxValue);

		private static readonly BigDecimal MIN_DECIMAL = decimalToBigDecimal(decimal.MinValue);

		public static void __clinit()
		{
		}

		public static bool getBooleanProperty(string str)
		{
			return getBooleanPropertyBySection(str, "ObriTro");
		}

		public static ChartProvider createDefaultChartProvider(ReportProperties rp)
		{
			loadDriversAssembly();
			return new ChartDirectorChartProvider(rp);
		}

		/// <summary>
		/// Copies the config section only, leaving out registry and in-memory values; a missing
		/// section gives an empty map. For a key with several values, `NameValueCollection.Get`
		/// returns them comma-joined.
		/// </summary>
		public static Map getAllDefindedProperties()
		{
			HashMap hashMap = new HashMap();
			NameValueCollection nameValueCollection = (NameValueCollection)ConfigurationManager.GetSection("ObriTro");
			Map result;
			if (nameValueCollection == null)
			{
				result = hashMap;
			}
			else
			{
				for (int i = 0; i < nameValueCollection.Count; i++)
				{
					hashMap.put(nameValueCollection.GetKey(i), nameValueCollection.Get(i));
				}
				result = hashMap;
			}
			return result;
		}

		public static void addProperties(Properties p)
		{
			// `putAll` overwrites keys that are already present.
			prop.putAll(p);
		}

		public static DataSourceProvider createXmlDatasource(java.io.InputStream @is)
		{
			// The XPathDataSource constructor is matched by reflection with the wrapped stream and
			// `true`. If the drivers assembly failed to load, the getter returns null and this
			// call throws.
			return (DataSourceProvider)getDriversAssembly().CreateInstance("OblaLor.net.obteren.datasource.xml.XPathDataSource", false, BindingFlags.Default, null, new object[]
			{
				new DotNetInputStream(@is),
				true
			}, null, new object[0]);
		}

		public static string getProperty(string str)
		{
			return getPropertyBySection(str, "ObriTro");
		}

		/// <summary>
		/// Converts a Java value to its .NET form: each Java number box to its primitive,
		/// BigDecimal to decimal, Boolean and Character to bool and char. An IxriZa is first
		/// unwrapped to its temporal, then handled as a date; anything unrecognised, including
		/// other Number subclasses, is returned unchanged.
		/// </summary>
		public static object box(object obj)
		{
			object result;
			if (!(obj is java.lang.Number))
			{
				if (obj is IxriZa)
				{
					// The unwrapped value falls through to the same date checks below.
					obj = ((IxriZa)obj).getTemporal();
				}
				if (obj is Date)
				{
					result = ObjectFactory.toDateTimeOffset((Date)obj);
					return result;
				}
				else if (obj is ZonedDateTime)
				{
					ZonedDateTime zonedDateTime = (ZonedDateTime)obj;
					// This compares ZoneId objects, so a zone with the same current offset but a
					// different id takes the OffsetDateTime path instead.
					if (zonedDateTime.getZone().equals(ZoneId.systemDefault()))
					{
						result = ObjectFactory.toDateTime(zonedDateTime);
						return result;
					}
					// The reassignment lets the OffsetDateTime branch below produce the result.
					obj = zonedDateTime.toOffsetDateTime();
				}
				if (obj is LocalDateTime)
				{
					TRAP.trap();
					result = ObjectFactory.toDateTime((LocalDateTime)obj);
				}
				else if (obj is OffsetDateTime)
				{
					OffsetDateTime offsetDateTime = (OffsetDateTime)obj;
					// For example, an offset of +02:00 gives 7200 seconds and a DateTimeOffset,
					// while Z gives 0 and a plain DateTime.
					if (offsetDateTime.getOffset().getTotalSeconds() == 0)
					{
						result = ObjectFactory.toDateTime(offsetDateTime);
					}
					else
					{
						result = ObjectFactory.toDateTimeOffset(offsetDateTime);
					}
				}
				else if (obj is java.lang.Boolean)
				{
					result = ((java.lang.Boolean)obj).booleanValue();
				}
				else if (obj is java.lang.Character)
				{
					result = ((java.lang.Character)obj).charValue();
				}
				else
				{
					result = obj;
				}
			}
			else if (obj is BigDecimal)
			{
				result = bigDecimalToDecimal((BigDecimal)obj);
			}
			else if (obj is java.lang.Integer)
			{
				result = ((java.lang.Integer)obj).intValue();
			}
			else if (obj is java.lang.Long)
			{
				result = ((java.lang.Long)obj).longValue();
			}
			else if (obj is java.lang.Double)
			{
				result = ((java.lang.Double)obj).doubleValue();
			}
			else if (obj is java.lang.Float)
			{
				result = ((java.lang.Float)obj).floatValue();
			}
			else if (obj is java.lang.Byte)
			{
				result = ((java.lang.Byte)obj).byteValue();
			}
			else if (obj is java.lang.Short)
			{
				result = ((java.lang.Short)obj).shortValue();
			}
			else
			{
				result = obj;
			}
			return result;
		}

		public static Assembly getDriversAssembly()
		{
			loadDriversAssembly();
			return assDrivers;
		}

		public static Assembly getIxberiaAssembly()
		{
			loadIxberiaAssembly();
			return assIxberia;
		}

		public static int getIntValue(object obj)
		{
			return CIL.unbox_int(obj);
		}

		public static bool getBooleanValue(object obj)
		{
			return CIL.unbox_boolean(obj);
		}

		/// <summary>
		/// The first non-null value wins in the order config section str2, registry, in-memory set;
		/// an empty string in the config therefore still hides later sources.
		/// </summary>
		public static string getPropertyBySection(string str1, string str2)
		{
			string text = getPropertyFromSection(str1, str2);
			string result;
			if (text != null)
			{
				result = text;
			}
			else
			{
				text = getPropertyFromRegistry(str1);
				if (text != null)
				{
					result = text;
				}
				else
				{
					result = prop.getProperty(str1);
				}
			}
			return result;
		}

		private static string getPropertyFromSection(string key, string section)
		{
			// If the section exists but is not a NameValueCollection, the cast throws
			// InvalidCastException.
			NameValueCollection nameValueCollection = (NameValueCollection)ConfigurationManager.GetSection(section);
			string result;
			if (nameValueCollection != null)
			{
				string text = nameValueCollection[key];
				if (text != null)
				{
					result = text;
					return result;
				}
			}
			result = null;
			return result;
		}

		private static string getPropertyFromRegistry(string str)
		{
			// The current-user hive is checked before the local-machine hive. `Convert.ToString`
			// turns a numeric registry value into its decimal text.
			RegistryKey registryKey = Registry.CurrentUser.OpenSubKey("Software\\Obteren Studios\\Reporting Engine");
			string result;
			if (registryKey != null)
			{
				object value = registryKey.GetValue(str);
				registryKey.Close();
				if (value != null)
				{
					result = System.Convert.ToString(value);
					return result;
				}
			}
			registryKey = Registry.LocalMachine.OpenSubKey("Software\\Obteren Studios\\Reporting Engine");
			if (registryKey != null)
			{
				object value = registryKey.GetValue(str);
				registryKey.Close();
				if (value != null)
				{
					result = System.Convert.ToString(value);
					return result;
				}
			}
			result = null;
			return result;
		}

		public static bool getBooleanPropertyBySection(string str1, string str2)
		{
			// Only "true", "1" or "yes", in any case, count as true. A missing key or any other
			// text, such as " true" with a space (there is no trim), gives false.
			string text = getPropertyBySection(str1, str2);
			if (text == null)
			{
				text = "";
			}
			else
			{
				text = text.ToLower();
			}
			return "true".Equals(text) || "1".Equals(text) || "yes".Equals(text);
		}

		private static void loadDriversAssembly()
		{
			// Only a missing or malformed assembly file is swallowed; any other load exception
			// reaches the caller.
			if (null == assDrivers)
			{
				try
				{
					AssemblyName assemblyName = new AssemblyName("OblaLor, Culture=neutral, PublicKeyToken=788bdf42377d2683");
					// The companion assembly must carry the same version as the executing
					// assembly, because that version is copied into the requested name.
					assemblyName.Version = new AssemblyName(Assembly.GetExecutingAssembly().FullName).Version;
					assDrivers = Assembly.Load(assemblyName);
				}
				catch (BadImageFormatException)
				{
				}
				catch (FileNotFoundException)
				{
				}
			}
		}

		private static void loadODataAssembly()
		{
			if (null == assOData)
			{
				try
				{
					AssemblyName assemblyName = new AssemblyName("LorriNex, Culture=neutral, PublicKeyToken=788bdf42377d2683");
					assemblyName.Version = new AssemblyName(Assembly.GetExecutingAssembly().FullName).Version;
					assOData = Assembly.Load(assemblyName);
				}
				catch (BadImageFormatException)
				{
				}
				catch (FileNotFoundException)
				{
				}
			}
		}

		private static void loadIxberiaAssembly()
		{
			if (null == assIxberia)
			{
				try
				{
					AssemblyName assemblyName = new AssemblyName("Ixberia, Culture=neutral, PublicKeyToken=788bdf42377d2683");
					assemblyName.Version = new AssemblyName(Assembly.GetExecutingAssembly().FullName).Version;
					assIxberia = Assembly.Load(assemblyName);
				}
				catch (BadImageFormatException)
				{
				}
				catch (FileNotFoundException)
				{
				}
			}
		}

		private static void loadSqlDriverAssembly()
		{
			if (null == assSql)
			{
				try
				{
					// This one is requested by a strong name with a fixed version and does not
					// follow the executing assembly's version.
					AssemblyName assemblyName = new AssemblyName("Microsoft.Data.SqlClient, Version=6.1.1.0, Culture=neutral, PublicKeyToken=23ec7fc2d6eaa4a5");
					assSql = Assembly.Load(assemblyName);
				}
				catch (BadImageFormatException)
				{
				}
				catch (FileNotFoundException)
				{
				}
			}
		}

		/// <summary>
		/// `decimal.GetBits` gives the 96-bit magnitude in ints 0–2 (low to high) and, in int 3,
		/// the sign in bit 31 and the scale in bits 16–23. The loop writes the magnitude big-endian
		/// for BigInteger's sign-magnitude constructor. Example: 1.5m has magnitude 15 and scale 1,
		/// giving BigDecimal 1.5.
		/// </summary>
		private static BigDecimal decimalToBigDecimal(decimal d)
		{
			int[] bits = decimal.GetBits(d);
			int sign = ((bits[3] & -2147483648) == 0) ? 1 : -1;
			int scale = bits[3] >> 16 & 127;
			byte[] array = new byte[12];
			int pos = 0;
			for (int i = 2; i >= 0; i--)
			{
				array[pos++] = (byte)((bits[i] & -16777216) >> 24);
				array[pos++] = (byte)((bits[i] & 16711680) >> 16);
				array[pos++] = (byte)((bits[i] & 65280) >> 8);
				array[pos++] = (byte)(bits[i] & 255);
			}
			return new BigDecimal(new BigInteger(sign, array), scale);
		}

		/// <summary>
		/// Reverses `decimalToBigDecimal`. A negative scale is first made 0 exactly: for example,
		/// 1E+3 (unscaled 1, scale -3) becomes 1000 with scale 0.
		/// </summary>
		private static decimal bigDecimalToDecimal(BigDecimal bd)
		{
			if (bd.scale() < 0)
			{
				bd = bd.setScale(0, RoundingMode.UNNECESSARY);
			}
			int scale = bd.scale();
			int sign = bd.signum();
			BigInteger bigInteger = bd.unscaledValue();
			// The magnitude is made positive here; the sign is stored separately in bit 31 of the
			// flags word.
			if (sign < 0)
			{
				bigInteger = bigInteger.negate();
			}
			// `toByteArray` is big-endian two's complement, so it may start with an extra zero
			// byte.
			byte[] array = bigInteger.toByteArray();
			int byteCount = array.Length;
			int[] decimalBits = new int[4];
			decimalBits[2] = (decimalBits[1] = (decimalBits[0] = 0));
			// When there are too many bytes, a fractional value is rounded to 16 significant
			// digits, while an integral value outside decimal's range raises
			// IllegalArgumentException.
			if (byteCount > 12)
			{
				if (scale > 0)
				{
					bd = bd.round(MathContext.DECIMAL64);
					scale = bd.scale();
					bigInteger = bd.abs().unscaledValue();
					array = bigInteger.toByteArray();
					byteCount = array.Length;
				}
				else
				{
					if (bd.compareTo(ObterenWrapper.MAX_DECIMAL) == 1 || bd.compareTo(ObterenWrapper.MIN_DECIMAL) == -1)
					{
						string message = "BigDecimal does not fit into Decimal (" + bd + ")";
						throw new java.lang.IllegalArgumentException(message);
					}
				}
			}
			// Each byte shifts the 96-bit accumulator left by 8, carrying the top byte of each
			// lower int into the next one. Example: bytes {1, 0} give `decimalBits[0]` = 256.
			for (int i = 0; i < byteCount; i++)
			{
				for (int j = i / 4; j > 0; j--)
				{
					decimalBits[j] <<= 8;
					decimalBits[j] |= (decimalBits[j - 1] & -16777216) >> 24 & 255;
				}
				decimalBits[0] <<= 8;
				decimalBits[0] |= array[i];
			}
			decimalBits[3] = 0;
			// The scale goes into bits 16–23; the decimal constructor throws ArgumentException for
			// a scale above 28.
			decimalBits[3] |= (scale & 255) << 16;
			if (sign == -1)
			{
				decimalBits[3] |= -2147483648;
			}
			return new decimal(decimalBits);
		}

		public ObterenWrapper()
		{
		}

		/// <summary>
		/// A non-empty value is trimmed, so whitespace-only text becomes "". A null or empty value
		/// falls back to the Java system property, with str2 as its default.
		/// </summary>
		public static string getProperty(string str1, string str2)
		{
			string property = getProperty(str1);
			string result;
			if (!StringUtils.isNullOrEmpty(property))
			{
				result = property.Trim();
			}
			else
			{
				result = java.lang.System.getProperty(str1, str2);
			}
			return result;
		}

		/// <summary>
		/// This uses the same order as the lookup, but always the fixed section; a stored empty
		/// string still counts as present.
		/// </summary>
		public static bool containsProperty(string str)
		{
			bool result;
			if (getPropertyFromSection(str, "ObriTro") == null && getPropertyFromRegistry(str) == null)
			{
				result = prop.containsKey(str);
			}
			else
			{
				result = true;
			}
			return result;
		}

		public static void addProperty(string str1, string str2)
		{
			prop.setProperty(str1, str2);
		}

		public static void removeProperty(string str)
		{
			prop.remove(str);
		}

		public static void removeProperties()
		{
			// Starts an empty in-memory set and keeps the old one for `restoreProperties`, which
			// pops it back.
			savedProps.push(prop);
			prop = new Properties();
		}

		public static void restoreProperties()
		{
			prop = (Properties)savedProps.pop();
		}

		public static Assembly getODataAssembly()
		{
			loadODataAssembly();
			return assOData;
		}

		public static Assembly getSqlDriverAssembly()
		{
			loadSqlDriverAssembly();
			return assSql;
		}

		public static string encodeUTF8(byte[] barr)
		{
			// This decodes bytes into text rather than encoding them; invalid UTF-8 sequences
			// become U+FFFD.
			Encoding encoding = Encoding.GetEncoding("utf-8");
			return encoding.GetString(barr, 0, barr.Length);
		}

		/// <summary>
		/// Maps .NET encoding names to Java names, matching case-insensitively. For example,
		/// "Windows-1252" becomes "Cp1252", and the suffix keeps its original text.
		/// </summary>
		public static string adjustEncoding(string str)
		{
			string text = str.ToLower();
			string result;
			if ("utf-8".Equals(text))
			{
				result = "UTF8";
			}
			else if (text.StartsWith("windows-"))
			{
				result = "Cp" + str.Substring(8);
			}
			else if ("ascii".Equals(text))
			{
				result = "ASCII";
			}
			else
			{
				result = str;
			}
			return result;
		}

		/// <summary>
		/// The XML is parsed into a full document, and only the first node matching xpath is passed
		/// to the data source. When nothing matches, the navigator is null and null is passed.
		/// </summary>
		public static DataSourceProvider nodeReader(string xpath, string xml)
		{
			XmlDocument xmlDocument = TinyDocument.createXmlDocument();
			xmlDocument.LoadXml(xml);
			XPathNavigator xPathNavigator = xmlDocument.CreateNavigator();
			xPathNavigator = xPathNavigator.SelectSingleNode(xpath);
			loadDriversAssembly();
			return (DataSourceProvider)assDrivers.CreateInstance("OblaLor.net.obteren.datasource.xml.XPathDataSource", false, BindingFlags.Default, null, new object[]
			{
				xPathNavigator
			}, null, new object[0]);
		}

		public static DataSourceProvider xmlDocument(string xml)
		{
			loadDriversAssembly();
			// DTDs are parsed, but with no XmlResolver, external resources are not fetched.
			return (DataSourceProvider)assDrivers.CreateInstance("OblaLor.net.obteren.datasource.xml.XPathDataSource", false, BindingFlags.Default, null, new object[]
			{
				new XPathDocument(XmlReader.Create(new StringReader(xml), new XmlReaderSettings { DtdProcessing = DtdProcessing.Parse, XmlResolver = null }))
			}, null, new object[0]);
		}

		public static DataSourceProvider createXml20Datasource(string name)
		{
			// The name is the only constructor argument of the data source created from the
			// drivers assembly.
			return (DataSourceProvider)getDriversAssembly().CreateInstance("OblaLor.net.obteren.datasource.xml.saxon.SaxonDataSourceDotNet", false, BindingFlags.Default, null, new object[]
			{
				name
			}, null, new object[0]);
		}

		public static string replace(string str1, string str2, string str3)
		{
			return str1.Replace(str2, str3);
		}

		public static string decodeURLforPPT(string str)
		{
			// This undoes percent-escaping; `encodeURLforPPT` below escapes, writing a space as
			// %20.
			return Uri.UnescapeDataString(str);
		}

		public static string encodeURLforPPT(string str)
		{
			return Uri.EscapeDataString(str);
		}

		public static OutputBuilder createDocxOutputBuilder(net.obteren.document.Document d, ProcessDocx pd, java.io.OutputStream os)
		{
			return OutputBuilder.getInstance(d, pd, os);
		}

		public static OutputBuilder createXlsxOutputBuilder(net.obteren.document.Document d, ProcessXlsx px, java.io.OutputStream os)
		{
			return OutputBuilder.getInstance(d, px, os);
		}

		public static bool _isInstance(object obj, java.lang.Class c)
		{
			return c.isInstance(obj);
		}

		/// <summary>
		/// The engine's (Java) value of a .NET one, as box gives it back: the numbers in their Java
		/// boxes (a decimal as a BigDecimal), bool and char as Boolean and Character, a date as an
		/// IxriZa (a DateTimeOffset at its offset, a UTC DateTime at offset 0, a local one in the
		/// default zone, an unspecified one as a wall-clock time). Anything else is returned as it is.
		/// </summary>
		public static object unbox(object obj)
		{
			if (obj is int)
				return java.lang.Integer.valueOf((int)obj);
			if (obj is long)
				return java.lang.Long.valueOf((long)obj);
			if (obj is double)
				return java.lang.Double.valueOf((double)obj);
			if (obj is float)
				return java.lang.Float.valueOf((float)obj);
			if (obj is decimal)
				return decimalToBigDecimal((decimal)obj);
			if (obj is short)
				return java.lang.Short.valueOf((short)obj);
			if (obj is byte)
				return java.lang.Byte.valueOf((byte)obj);
			if (obj is bool)
				return java.lang.Boolean.valueOf((bool)obj);
			if (obj is char)
				return java.lang.Character.valueOf((char)obj);
			if (obj is DateTimeOffset)
			{
				DateTimeOffset dateTimeOffset = (DateTimeOffset)obj;
				TimeSpan offset = dateTimeOffset.Offset;
				// A non-zero offset becomes an id such as "-03:00": the sign is taken from the
				// offset, and `Duration` supplies the absolute hours and minutes.
				ZoneId zone = offset == TimeSpan.Zero ? ZoneOffset.UTC : ZoneId.of((offset < TimeSpan.Zero ? "-" : "+") + offset.Duration().ToString("hh\\:mm"));
				// The conversion goes through milliseconds since the epoch, so ticks below one
				// millisecond are dropped.
				return new IxriZa(OffsetDateTime.ofInstant(Instant.ofEpochMilli(dateTimeOffset.ToUnixTimeMilliseconds()), zone));
			}
			if (obj is DateTime)
			{
				DateTime dateTime = (DateTime)obj;
				switch (dateTime.Kind)
				{
					case DateTimeKind.Utc:
						return new IxriZa(OffsetDateTime.ofInstant(Instant.ofEpochMilli(new DateTimeOffset(dateTime).ToUnixTimeMilliseconds()), ZoneOffset.UTC));
					case DateTimeKind.Local:
						return new IxriZa(Instant.ofEpochMilli(new DateTimeOffset(dateTime).ToUnixTimeMilliseconds()).atZone(ZoneId.systemDefault()));
					default:
						// An unspecified time is read as if it were UTC, and `toLocalDateTime`
						// then drops the offset, so a wall-clock 10:30 stays 10:30 with no zone.
						DateTimeOffset wallClock = new DateTimeOffset(DateTime.SpecifyKind(dateTime, DateTimeKind.Utc));
						return new IxriZa(OffsetDateTime.ofInstant(Instant.ofEpochMilli(wallClock.ToUnixTimeMilliseconds()), ZoneOffset.UTC).toLocalDateTime());
				}
			}
			return obj;
		}

		public static void unbox(object[] objarr)
		{
			// Both array overloads convert the elements in place; a null array throws.
			for (int i = 0; i < objarr.Length; i++)
			{
				objarr[i] = ObterenWrapper.unbox(objarr[i]);
			}
		}

		public static void box(object[] objarr)
		{
			for (int i = 0; i < objarr.Length; i++)
			{
				objarr[i] = ObterenWrapper.box(objarr[i]);
			}
		}
	}
}
