/*
 * Exposes JSON content as a data source. The constructors read the JSON from one of three places:
 * a connection string resolved through an access provider, raw text, or a stream the caller passes
 * in. The JSON and its encoding go to a JsonQueryHelper kept in queryHelperField, and a root
 * JsonDataNode with no row is then built. As a JsonDataIterator steps through a result set, it
 * wraps each row in a new JsonDataNode made by makeDataNode. SortingComparer orders mixed values,
 * and closing the source closes the root node, which closes its iterator if one was started.
 */
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using java.lang;
using java.util;
using java.util.function;
using java.io;
using System.Runtime.Serialization;
using net.obteren.datasource.abstract_datasource;
using net.obteren.env;
using net.obteren.tags;
using net.obteren.util;
using net.obteren.util.number;
using net.obteren.util.macro;

namespace net.obteren.datasource.json
{
	public partial class JsonDataSource : AbstractDataSource
	{
		/// <summary>
		/// Picks how to read the JSON from mode. Mode 2 treats the string as the JSON text itself,
		/// mode 1 treats it as a connection string, and any other mode throws
		/// DataConnectionException. Reading failures are logged and rethrown as
		/// DataConnectionException, with passwords scrubbed from both the log line and the message.
		/// </summary>
		[LineNumberTable(new byte[] {14, 136, 108, 159, 36, 141, 127, 2,
			191, 4, 135, 108, 146, 134, 127, 7, 97, 98,
			127, 22, 223, 8, 100, 191, 6, 125, 223, 4,
			104, 107, 105, 109, 105, 103, 144, 103, 135, 223,
			7, 226, 61, 98, 127, 22, 159, 8})]
		[Throws(new string[] { "net.obteren.env.DataConnectionException" })]
		public JsonDataSource(string jsonConnectionString, int mode)
		{
			if (log.isDebugEnabled())
			{
				log.debug("JsonDataSource(" + StringUtils.scrubPassword(jsonConnectionString) + "," + mode + ")");
			}

			// Root node with no result row; both reading branches rebuild it after the query
			// helper has been made.
			rootNode = makeDataNode(null);

			string connectionStream;
			// A bare location is wrapped as a Url property, so "data/orders.json" becomes
			// "Url=data/orders.json;". Strings that already contain "Url=", and all raw text in
			// mode 2, are kept as given.
			if (jsonConnectionString.Contains("Url=") || mode == 2)
			{
				connectionStream = jsonConnectionString;
			}
			else
			{
				connectionStream = $"Url={jsonConnectionString};";
			}

			if (mode == 2)
			{
				try
				{
					// In raw text mode the JSON string itself becomes a UTF-8 stream, so no
					// Encoding property is consulted.
					InputStream inputStream = org.apache.commons.io.IOUtils.toInputStream(connectionStream, "utf-8");
					queryHelper = makeQueryHelper(inputStream, "utf-8");
					inputStream.close();
					rootNode = makeDataNode(null);
				}
				catch (System.Exception ex)
				{
					// Maps the .NET exception to its Java form. A null result means it is not a
					// java.lang.Exception, so the original is rethrown unchanged rather than
					// wrapped.
					java.lang.Exception cause = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
					if (cause == null)
					{
						throw;
					}
					log.warn("JsonDataSource(" + StringUtils.scrubPassword(connectionStream) + ")", cause);
					throw new DataConnectionException("Error reading " + StringUtils.scrubPassword(connectionStream), cause);
				}

				// Raw text mode ends here; the mode check and the access provider path below apply
				// only to connection strings.
				return;
			}

			if (mode != 1)
			{
				throw new DataConnectionException("Does not recognize mode " + mode);
			}

			if (!connectionStream.Contains("="))
			{
				connectionStream = $"Url={connectionStream};";
			}

			try
			{
				// The access provider is chosen from the connection string, and its response
				// carries the stream of JSON bytes.
				net.obteren.util.AccessProviders.BaseAccessProvider accessProvider = AccessProviderFactory.getAccessProvider(connectionStream);
				net.obteren.util.AccessProviders.BaseAccessProvider.Response response = accessProvider.readImport(connectionStream, null);
				InputStream inputStream = response.getStream();
				// The encoding comes from the connection string's Encoding property and falls back
				// to utf-8 when that property is null or empty.
				string property = StringUtils.getConnectionStringProperty(connectionStream, "Encoding");
				if (StringUtils.isNullOrEmpty(property))
				{
					property = "utf-8";
				}

				// The stream and then the response are closed only after the helper has been made
				// from the stream.
				queryHelper = makeQueryHelper(inputStream, property);
				inputStream.close();
				response.close();
				rootNode = makeDataNode(null);
			}
			catch (System.Exception ex)
			{
				java.lang.Exception cause = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
				if (cause == null)
				{
					throw;
				}
				log.warn("JsonDataSource(" + StringUtils.scrubPassword(connectionStream) + ")", cause);
				throw new DataConnectionException("Error reading " + StringUtils.scrubPassword(connectionStream), cause);
			}
		}

		/// <summary>
		/// Builds from a stream the caller supplies, read with the given encoding; this constructor
		/// does not close that stream.
		/// </summary>
		[LineNumberTable(new byte[] {74, 104, 110, 109})]
		[Throws(new string[] { "net.obteren.env.DataConnectionException" })]
		public JsonDataSource(InputStream jsonStream, string encoding)
		{
			queryHelper = makeQueryHelper(jsonStream, encoding);
			rootNode = makeDataNode(null);
		}

		/// <summary>
		/// Delegates to StringUtils.getActualQueryMode with the fixed value 5; JsonDataNode makes
		/// the same call, so the source and its nodes agree.
		/// </summary>
		[LineNumberTable(305)]
		public override int getQueryMode(string select, BaseTag tag)
		{
			return StringUtils.getActualQueryMode(5, select, tag);
		}

		/// <summary>
		/// Swaps the data set's query in for its placeholder. With dataSetName "orders",
		/// dataSetQuery "$.orders[*]" and query "$[orders].id", the result is "$.orders[*].id".
		/// Every occurrence is replaced, and a query without the placeholder comes back unchanged.
		/// </summary>
		[LineNumberTable(320)]
		public override string combineQueryForDataSet(string dataSetQuery, string query, string dataSetName)
		{
			return query.Replace($"$[{dataSetName}]", dataSetQuery);
		}

		/// <summary>
		/// Overridable factory that hands the helper this data source and its properties.
		/// </summary>
		[LineNumberTable(130)]
		[Throws(new string[] { "net.obteren.env.DataConnectionException" })]
		protected internal virtual JsonQueryHelper makeQueryHelper(InputStream jsonStream, string encoding)
		{
			return new JsonQueryHelper(jsonStream, encoding, this, getProperties());
		}

		/// <summary>
		/// Passes this instance as both owner and abstract data source; a null row yields the root
		/// node.
		/// </summary>
		[LineNumberTable(134)]
		protected internal virtual JsonDataNode makeDataNode(IDataSourceResultRow row)
		{
			return new JsonDataNode(this, this, row);
		}

		public override string getDatasourceName()
		{
			return "json";
		}

		/// <summary>
		/// Returns the backing field directly, which is the same object the protected queryHelper
		/// property exposes.
		/// </summary>
		public override IDataSourceQueryHelper getQueryHelper()
		{
			return queryHelperField;
		}

		/// <summary>
		/// Closes only the root node, which in turn closes its iterator if one was started.
		/// </summary>
		[LineNumberTable(new byte[] {160, 187, 109})]
		[Throws(new string[] { "net.obteren.env.DataSourceException" })]
		public override void close()
		{
			rootNode.close();
		}

		public override bool supportsDataSets()
		{
			return true;
		}

		[LineNumberTable(55)]
		static JsonDataSource()
		{
			log = Logger.getLogger(ClassLiteral<JsonDataSource>.Value);
		}

		/// <summary>
		/// Java-style enum with two constants, RESULTS at ordinal 0 and PATH_LIST at ordinal 1.
		/// </summary>
		[System.Serializable]
		[Signature("Ljava/lang/Enum<Lnet/obteren/datasource/json/JsonDataSource$QueryMode;>;")]
		public sealed class QueryMode : Enum
		{
			internal static QueryMode resultsValue;

			internal static QueryMode pathListValue;

			private static QueryMode[] allValues;

			public static QueryMode RESULTS
			{
				[HideFromJava]
				get
				{
					return resultsValue;
				}
			}

			public static QueryMode PATH_LIST
			{
				[HideFromJava]
				get
				{
					return pathListValue;
				}
			}

			[LineNumberTable(new byte[] {98, 112, 16})]
			static QueryMode()
			{
				resultsValue = new QueryMode("RESULTS", 0);
				pathListValue = new QueryMode("PATH_LIST", 1);
				allValues = new QueryMode[2]
				{
					resultsValue,
					pathListValue
				};
			}

			[LineNumberTable(147)]
			[Signature("()V")]
			private QueryMode(string name, int ordinal)
			: base(name, ordinal)
			{
				System.GC.KeepAlive(this);
			}

			[LineNumberTable(147)]
			public static QueryMode[] values()
			{
				// Returns a clone, so callers cannot replace entries in the shared array.
				return (QueryMode[])allValues.Clone();
			}

			[LineNumberTable(147)]
			public static QueryMode valueOf(string name)
			{
				// Looks a constant up by its exact name, such as "PATH_LIST"; an unknown name
				// raises the standard Enum.valueOf exception.
				return (QueryMode)Enum.valueOf(ClassLiteral<QueryMode>.Value, name);
			}
		}

		public partial class JsonDataNode : AbstractDataSourceNode
		{
			/// <summary>
			/// The data source that made this node; the iterator uses it to call makeDataNode for
			/// each row.
			/// </summary>
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal JsonDataSource jsonDataSource;

			[System.Serializable]
			[InnerClass(null, Modifiers.Protected)]
			[Implements(new string[] { "java.io.Serializable" })]
			public partial class JsonDataIterator : AbstractDataSourceIterator, Serializable.__Interface
			{
				[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
				internal JsonDataNode ownerNode;

				public JsonDataIterator(JsonDataNode ownerNode, ForEachTag tag, DataSourceNode[] stack, IDataSourceResultSet resultSet)
				: base(ownerNode.abstractDataSource, tag, stack, resultSet)
				{
					this.ownerNode = ownerNode;
				}

				// Advances by one step: the count rises by one and the index by the step size.
				// Then step rows are pulled into the slots of getNodes(), and slot 0 is returned.
				// A slot is set to null once the results run out or getItNodes() reports no more
				// items. For example, with a step of 3 and two rows left, slots 0 and 1 hold nodes
				// and slot 2 is null.
				[LineNumberTable(new byte[] {
					160, 106, 110, 115, 110, 98, 109, 147, 130, 112,
					139, 249, 54, 233, 76
				})]
				public override object next()
				{
					setCount(getCount() + 1);
					setIndex(getIndex() + getStep());
					for (int i = 0; i < getStep(); i++)
					{
						// A row is taken from fullResultsIterator on every pass, even when the
						// slot is set to null.
						IDataSourceResultRow dataSourceResultRow = (fullResultsIterator.hasNext() ? ((IDataSourceResultRow)fullResultsIterator.next()) : null);
						if (!getItNodes().hasNext() || dataSourceResultRow == null)
						{
							getNodes()[i] = null;
							continue;
						}

						getNodes()[i] = ownerNode.jsonDataSource.makeDataNode(dataSourceResultRow);
					}

					return getNodes()[0];
				}

				[LineNumberTable(239)]
				[Throws(new string[] { "java.lang.UnsupportedOperationException" })]
				public override void remove()
				{
					// Iterators over JSON results are read-only, so any call to remove throws.
					throw new UnsupportedOperationException("DataSourceIterator does not support remove");
				}

				[HideFromJava]
				protected JsonDataIterator(SerializationInfo info, StreamingContext context)
				: base(info, context)
				{
				}
			}

			/// <summary>
			/// Node for one result row; a null row marks the root node.
			/// </summary>
			[LineNumberTable(new byte[] {160, 84, 103, 105, 103})]
			public JsonDataNode(JsonDataSource owner, AbstractDataSource abstractDataSource, IDataSourceResultRow row)
			: base(abstractDataSource)
			{
				jsonDataSource = owner;
				resultRow = row;
			}

			/// <summary>
			/// Leaves resultRow unset.
			/// </summary>
			[LineNumberTable(new byte[] {160, 89, 103, 105})]
			public JsonDataNode(JsonDataSource owner, AbstractDataSource abstractDataSource)
			: base(abstractDataSource)
			{
				jsonDataSource = owner;
			}

			[LineNumberTable(251)]
			public override bool isSelect(string select, bool textIsNode)
			{
				// Ignores textIsNode; whether the string counts as a query is decided only by
				// StringUtils.isJsonSelect.
				return StringUtils.isJsonSelect(select);
			}

			[Throws(new string[] { "net.obteren.env.DataSourceException" })]
			[LineNumberTable(275)]
			public override int getQueryMode(string select, BaseTag tag)
			{
				return StringUtils.getActualQueryMode(5, select, tag);
			}

			[Throws(new string[] { "net.obteren.env.DataSourceException" })]
			[LineNumberTable(265)]
			protected internal override DataSourceIterator makeDataSourceIterator(ForEachTag tag, DataSourceNode[] stack, IDataSourceResultSet data)
			{
				// Plugs the JSON iterator into the base class, so each row a foreach tag visits
				// under this node becomes a JsonDataNode.
				return new JsonDataIterator(this, tag, stack, data);
			}

			[Throws(new string[] { "net.obteren.env.DataSourceException" })]
			[LineNumberTable(new byte[] { 160, 156, 104, 109 })]
			public override void close()
			{
				// Only an iterator that was started needs closing; a node that was never iterated
				// has nothing to close.
				if (it != null)
				{
					it.close();
				}
			}

			/// <summary>
			/// Turns the tag's node attribute into a cleaned query and strips a trailing "[*]", so
			/// "$.images[*]" becomes "$.images". It then delegates to the other getBitmap overload
			/// with the tag's type attribute and the resolved query mode.
			/// </summary>
			[LineNumberTable(new byte[] {
				160, 166, 108, 110, 141, 109, 112
			})]
			[Throws(new string[] { "net.obteren.env.DataSourceException" })]
			public override InputStream getBitmap(OutTag tag, DataSourceNode[] stack, IMacroState state)
			{
				string attribute = tag.getAttribute("type");
				int actualQueryMode = getQueryMode(tag.getNode(), tag);
				string text = BaseTag.cleanQuery(tag.getNode(), actualQueryMode);
				if (text.EndsWith("[*]", System.StringComparison.Ordinal))
				{
					text = text.Substring(0, text.Length - 3);
				}

				return getBitmap(text, actualQueryMode, attribute, tag, stack, state);
			}
		}

		/// <summary>
		/// Orders values for sorting. Numbers go through NumberUtils, dates through Date.compareTo,
		/// and strings by ordinal character code, so "B" (66) sorts before "a" (97).
		/// </summary>
		public class SortingComparer : Object, Comparator
		{
			bool Comparator.equals(object o)
			{
				return Object.instancehelper_equals(this, o);
			}

			[LineNumberTable(156)]
			public virtual int compare(Number first, Number second)
			{
				return NumberUtils.compare(first, second, false);
			}

			[LineNumberTable(160)]
			public virtual int compare(java.util.Date first, java.util.Date second)
			{
				return first.compareTo(second);
			}

			[LineNumberTable(164)]
			public virtual int compare(string first, string second)
			{
				return string.CompareOrdinal(first, second);
			}

			[LineNumberTable(new byte[] {
				119, 112, 117, 112, 117, 112, 117, 112, 109, 99,
				112, 98, 112, 109, 99, 176, 101
			})]
			[Throws(new string[] { "java.lang.ClassCastException" })]
			public virtual int compare(object first, object second)
			{
				// Checks run in order: same-kind pairs come first, then a string paired with a
				// number is parsed. For example, "10" against 9 is compared as the numbers 10 and
				// 9.
				if (first is Number && second is Number)
				{
					return compare((Number)first, (Number)second);
				}

				if (first is java.util.Date && second is java.util.Date)
				{
					return compare((java.util.Date)first, (java.util.Date)second);
				}

				if (first is string && second is string)
				{
					return compare((string)first, (string)second);
				}

				if (first is string && second is Number)
				{
					Number number = NumberUtils.tryParse((string)first, null);
					if (number != null)
					{
						return compare(number, (Number)second);
					}
				}
				else if (first is Number && second is string)
				{
					Number number = NumberUtils.tryParse((string)second, null);
					if (number != null)
					{
						return compare((Number)first, number);
					}
				}

				// Pairs of any other kinds, and strings that do not parse as numbers, end in a
				// ClassCastException that names both classes.
				TRAP.trap();
				throw new ClassCastException("Could not sort the types: " + Object.instancehelper_getClass(first).getName() + " and: " + Object.instancehelper_getClass(second).getName());
			}

			[LineNumberTable(153)]
			public SortingComparer()
			{
			}

			/// <summary>
			/// The Comparator default methods are forwarded to the interface's shared
			/// implementations, with this comparator as the base.
			/// </summary>
			[HideFromJava(HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace | HideFromJavaFlags.Code)]
			public virtual Comparator thenComparing(Comparator comparator)
			{
				return Comparator.__DefaultMethods.thenComparing(this, comparator);
			}

			[HideFromJava(HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace | HideFromJavaFlags.Code)]
			public virtual Comparator reversed()
			{
				return Comparator.__DefaultMethods.reversed(this);
			}

			[HideFromJava(HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace | HideFromJavaFlags.Code)]
			public virtual Comparator thenComparing(Function keyExtractor, Comparator keyComparator)
			{
				return Comparator.__DefaultMethods.thenComparing(this, keyExtractor, keyComparator);
			}

			[HideFromJava(HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace | HideFromJavaFlags.Code)]
			public virtual Comparator thenComparing(Function keyExtractor)
			{
				return Comparator.__DefaultMethods.thenComparing(this, keyExtractor);
			}

			[HideFromJava(HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace | HideFromJavaFlags.Code)]
			public virtual Comparator thenComparingInt(ToIntFunction keyExtractor)
			{
				return Comparator.__DefaultMethods.thenComparingInt(this, keyExtractor);
			}

			[HideFromJava(HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace | HideFromJavaFlags.Code)]
			public virtual Comparator thenComparingLong(ToLongFunction keyExtractor)
			{
				return Comparator.__DefaultMethods.thenComparingLong(this, keyExtractor);
			}

			[HideFromJava(HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace | HideFromJavaFlags.Code)]
			public virtual Comparator thenComparingDouble(ToDoubleFunction keyExtractor)
			{
				return Comparator.__DefaultMethods.thenComparingDouble(this, keyExtractor);
			}
		}

		/// <summary>
		/// Shared by every instance; set once in the static constructor.
		/// </summary>
		private static Logger log;

		/// <summary>
		/// Only this class can set it; subclasses read it through the getter.
		/// </summary>
		[Modifiers(Modifiers.Protected | Modifiers.Final)]
		protected internal JsonQueryHelper queryHelper
		{
			[HideFromJava]
			get
			{
				return queryHelperField;
			}
			[HideFromJava]
			private set
			{
				queryHelperField = value;
			}
		}

		/// <summary>
		/// Mode values for the string constructor: 1 reads through an access provider, and 2 treats
		/// the string as JSON text.
		/// </summary>
		public const int MODE_CONNECTION_STRING = 1;

		public const int MODE_RAW_TEXT = 2;

		/// <summary>
		/// Backing field for queryHelper and getQueryHelper; it is null until a constructor builds
		/// the helper.
		/// </summary>
		internal JsonQueryHelper queryHelperField;
	}
}
