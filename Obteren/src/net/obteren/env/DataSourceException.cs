/*
 * Reports a data-source error identified by an integer subtype, whose name from the strSubType
 * table is added to the message by makeMessage when the constructor runs. Context can be attached
 * afterwards: the failing final select at construction, and the tag, parameter map and foreach and
 * query tag snapshots through setProperties, where the first non-null value for each slot wins.
 * getMessage adds the final select to the base text, while toString lays out everything, including
 * the parameters and tag lists. ForEachInfo and QueryInfo each pair a tag with its own copy of a
 * field map, made by copyFields.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;
using IKVM.Attributes;
using java.lang;
using java.util;
using net.obteren.tags;
using net.obteren.util;
using Exception = System.Exception;
using Object = java.lang.Object;
using String = java.lang.String;
using Throwable = java.lang.Throwable;

namespace net.obteren.env
{
	[Serializable]
	public partial class DataSourceException : ObterenException
	{
		/// <summary>
		/// Empty static hook: calling it runs the static initializer.
		/// </summary>
		public static void __clinit()
		{
		}

		/// <summary>
		/// Copies the entries of source into target. A null source copies nothing. Entries with a null
		/// key are skipped, and null values are kept. Only references are copied: values are
		/// shared, not cloned.
		/// </summary>
		[LineNumberTable(new byte[] { 160, 210, 99, 116, 108, 104, 98, 115, 98 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void copyFields(Map source, Map target)
		{
			if (source != null)
			{
				Iterator iterator = source.entrySet().iterator();
				while (true)
				{
					if (!iterator.hasNext())
					{
						break;
					}
					Map.Entry entry = (Map.Entry)iterator.next();
					if (entry.getKey() != null)
					{
						// put replaces any value target already holds under the same key, so
						// source wins on overlap.
						target.put(entry.getKey(), entry.getValue());
					}
				}
			}
		}

		[LineNumberTable(new byte[] { 160, 168, 124, 98 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string makeMessage(string message, int subType)
		{
			string result;
			
			// The suffix is added only for an index inside the table whose name is not empty:
			// subtype 1 turns "bad" into "bad; subtype=INVALID_SELECT", while 15, -1 or 40 leave
			// the message unchanged.
			if (subType >= 0 && subType < strSubType.Length && String.instancehelper_length(strSubType[subType]) > 0)
			{
				result = message + "; subtype=" + strSubType[subType];
				return result;
			}
			
			result = message;
			return result;
		}

		[LineNumberTable(new byte[]
		{
			160, 122, 108, 109, 127, 17, 127, 7
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string getMessage()
		{
			// base.getMessage already holds any subtype suffix from makeMessage; the select, when
			// not null or empty, follows as "; select=...".
			StringBuilder stringBuilder = new StringBuilder(base.getMessage());
			if (!StringUtils.isNullOrEmpty(this.finalSelect))
			{
				stringBuilder.append("; select=").append(this.finalSelect);
			}
			string result = stringBuilder.toString();
			
			return result;
		}

		[LineNumberTable(new byte[]
		{
			160, 131, 117, 255, 70, 70, 124, 108,
			121, 108, 127, 33, 98, 172, 124, 108,
			112, 110, 31, 28, 166, 172, 124, 108,
			112, 110, 31, 28, 166, 172
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string toString()
		{
			// The header uses base.getMessage, so the select is printed once, in its own
			// finalSelect field, rather than twice.
			StringBuffer stringBuffer = new StringBuffer("DataSourceException{" + base.getMessage() + "; subType=" + this.subType + ", tag=" + this.tag + ", finalSelect='" + this.finalSelect + '\'' + "};");
			bool flag = this.parameters != null;
			if (flag)
			{
				flag = (this.parameters.size() > 0);
				if (flag)
				{
					// Parameters are written as key=value; pairs inside params[...], and the block
					// is skipped when the map is null or empty.
					stringBuffer.append("\n\tparams[");
					Iterator iterator = this.parameters.entrySet().iterator();
					while (true)
					{
						flag = iterator.hasNext();
						if (!flag)
						{
							break;
						}
						Map.Entry entry = (Map.Entry)iterator.next();
						stringBuffer.append(new StringBuilder().append(Object.instancehelper_toString(entry.getKey())).append("=").append(entry.getValue()).append(";").toString());
					}
					stringBuffer.append("];\n");
				}
			}
			flag = this.queryTags != null;
			if (flag)
			{
				flag = (this.queryTags.size() > 0);
				if (flag)
				{
					stringBuffer.append("queries[");
					for (int i = 0; i < this.queryTags.size(); i++)
					{
						// Null list entries are skipped; others are cast to QueryInfo and shown by
						// their tag's safeToText, each followed by a semicolon.
						object queryEntry = this.queryTags.get(i);
						flag = (queryEntry != null);
						if (flag)
						{
							stringBuffer.append(new StringBuilder().append(((DataSourceException.QueryInfo)this.queryTags.get(i)).getTag().safeToText()).append(";").toString());
						}
					}
					stringBuffer.append("];\n");
				}
			}
			flag = this.forEachTags != null;
			if (flag)
			{
				flag = (this.forEachTags.size() > 0);
				if (flag)
				{
					stringBuffer.append("foreaches[");
					for (int i = 0; i < this.forEachTags.size(); i++)
					{
						// Same layout as the query list, using the ForEachInfo entries under
						// foreaches[...].
						object forEachEntry = this.forEachTags.get(i);
						flag = (forEachEntry != null);
						if (flag)
						{
							stringBuffer.append(new StringBuilder().append(((DataSourceException.ForEachInfo)this.forEachTags.get(i)).getTag().safeToText()).append(";").toString());
						}
					}
					stringBuffer.append("];\n");
				}
			}
			string result = stringBuffer.toString();
			
			return result;
		}

		/// <summary>
		/// makeMessage runs before the base constructor, so the subtype name is fixed into the
		/// message; the raw subType is stored even when it has no name in the table.
		/// </summary>
		[LineNumberTable(new byte[] { 54, 240, 28, 231, 101, 103 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DataSourceException(string message, Exception cause, int subType)
			: base(DataSourceException.makeMessage(message, subType), cause)
		{
			this.subType = 0;
			this.subType = subType;
		}

		/// <summary>
		/// An error of no particular kind (UNKNOWN).
		/// </summary>
		public DataSourceException(string message)
			: this(message, UNKNOWN)
		{
		}

		[LineNumberTable(new byte[] { 80, 239, 2, 231, 127, 103 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DataSourceException(string message, int subType)
			: base(DataSourceException.makeMessage(message, subType))
		{
			this.subType = 0;
			this.subType = subType;
		}

		[LineNumberTable(new byte[]
		{
			92, 107, 103, 107, 103, 107, 118, 108,
			119
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setProperties(BaseTag tag, Map parameters, ForEachInfo[] forEachTags, QueryInfo[] queryTags)
		{
			// Each slot is filled only while it is still null, so the first caller to supply a
			// value keeps it; for example, after setProperties(t1, ...) a later call with t2
			// leaves t1 in place.
			bool flag = tag != null && this.tag == null;
			if (flag)
			{
				this.tag = tag;
			}
			flag = (parameters != null && this.parameters == null);
			if (flag)
			{
				// The map is kept by reference, so later changes to it show in getParameters and
				// toString.
				this.parameters = parameters;
			}
			flag = (forEachTags != null && this.forEachTags == null);
			if (flag)
			{
				// The array is copied into a new ArrayList, so later changes to the caller's array
				// do not reach this list.
				this.forEachTags = new ArrayList(Arrays.asList(forEachTags));
			}
			flag = (queryTags != null && this.queryTags == null);
			if (flag)
			{
				this.queryTags = new ArrayList(Arrays.asList(queryTags));
			}
		}

		/// <summary>
		/// Same first-wins rule as the four-argument overload, for the tag alone.
		/// </summary>
		public virtual void setProperties(BaseTag tag)
		{
			if (tag != null && this.tag == null)
			{
				this.tag = tag;
			}
		}

		/// <summary>
		/// finalSelect is not part of the base message; getMessage and toString add it when they
		/// are called.
		/// </summary>
		[LineNumberTable(new byte[] { 38, 241, 44, 231, 85, 103, 104 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DataSourceException(string message, string finalSelect, Exception cause, int subType)
			: base(DataSourceException.makeMessage(message, subType), cause)
		{
			this.subType = 0;
			this.finalSelect = finalSelect;
			this.subType = subType;
		}

		[LineNumberTable(new byte[] { 67, 239, 15, 231, 114, 103, 103 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DataSourceException(string message, string finalSelect, int subType)
			: base(DataSourceException.makeMessage(message, subType))
		{
			this.subType = 0;
			this.finalSelect = finalSelect;
			this.subType = subType;
		}

		public virtual int getSubType()
		{
			return this.subType;
		}

		public virtual BaseTag getTag()
		{
			return this.tag;
		}

		/// <summary>
		/// True for INVALID_SELECT, INVALID_INDEX, IO_ERROR, UNKNOWN_VAR, EQUATION_ERROR,
		/// SELECT_ON_A_VAR and INVALID_FILENAME (1, 2, 6, 8, 9, 10 and 27); every other subtype,
		/// such as NO_FIELD (7), gives false.
		/// </summary>
		public virtual bool isSelectType()
		{
			int type = this.subType;
			bool result;
			
			if (type != INVALID_SELECT)
			{
				if (type != INVALID_INDEX)
				{
					if (type != IO_ERROR)
					{
						if (type != UNKNOWN_VAR)
						{
							if (type != EQUATION_ERROR)
							{
								if (type != SELECT_ON_A_VAR)
								{
									if (type != INVALID_FILENAME)
									{
										result = false;
									}
									else
									{
										result = true;
									}
								}
								else
								{
									result = true;
								}
							}
							else
							{
								result = true;
							}
						}
						else
						{
							result = true;
						}
					}
					else
					{
						result = true;
					}
				}
				else
				{
					result = true;
				}
			}
			else
			{
				result = true;
			}
			
			return result;
		}

		public virtual string getFinalSelect()
		{
			return this.finalSelect;
		}

		public virtual Map getParameters()
		{
			return this.parameters;
		}

		[Signature("()Ljava/util/List<Lnet/obteren/env/DataSourceException$ForEachInfo;>;")]
		public virtual List getForEachTags()
		{
			return this.forEachTags;
		}

		[Signature("()Ljava/util/List<Lnet/obteren/env/DataSourceException$QueryInfo;>;")]
		public virtual List getQueryTags()
		{
			return this.queryTags;
		}

		[LineNumberTable(61)]
		static DataSourceException()
		{
			// Index i holds the name of the subtype constant with value i, so the order must track
			// the constants; slots 13 to 19 have no constant and stay empty, which makes
			// makeMessage add no suffix for them.
			DataSourceException.strSubType = new string[]
			{
				"UNKNOWN",
				"INVALID_SELECT",
				"INVALID_INDEX",
				"INVALID_NUMBER",
				"INVALID_DATE",
				"ILLEGAL_VAR",
				"IO_ERROR",
				"NO_FIELD",
				"UNKNOWN_VAR",
				"EQUATION_ERROR",
				"SELECT_ON_A_VAR",
				"FILTER_ON_STORED_PROCEDURE",
				"UNSUPPORTED_TAG_PROPERTY",
				"",
				"",
				"",
				"",
				"",
				"",
				"",
				"CHART_INVALID_SCHEMA",
				"CHART_TAG_ERROR",
				"CHART_DATASET_ERROR",
				"CHART_MISMATCHED_GRAPHS",
				"CHART_NULL_DATA_ITEM",
				"NOT_SUPPORT",
				"MISMATCHED_VARIABLE",
				"INVALID_FILENAME"
			};
		}

		public partial class ForEachInfo : Object
		{
			/// <summary>
			/// fields is a fresh HashMap filled from tagFields, so later changes to tagFields are
			/// not seen here; a null tagFields leaves it empty.
			/// </summary>
			[LineNumberTable(new byte[] { 160, 186, 104, 103, 107, 110 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public ForEachInfo(ForEachTag tag, Map tagFields)
			{
				this.tag = tag;
				this.fields = new HashMap();
				DataSourceException.copyFields(tagFields, this.fields);
			}

			public virtual ForEachTag getTag()
			{
				return this.tag;
			}

			public virtual Map getFields()
			{
				return this.fields;
			}

			private ForEachTag tag;

			private Map fields;
		}

		public partial class QueryInfo : Object
		{
			/// <summary>
			/// Built the same way as ForEachInfo, with its own HashMap copy of tagFields.
			/// </summary>
			[LineNumberTable(new byte[] { 160, 232, 104, 103, 107, 110 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public QueryInfo(QueryTag tag, Map tagFields)
			{
				this.tag = tag;
				this.fields = new HashMap();
				DataSourceException.copyFields(tagFields, this.fields);
			}

			public virtual QueryTag getTag()
			{
				return this.tag;
			}

			public virtual Map getFields()
			{
				return this.fields;
			}

			private QueryTag tag;

			private Map fields;
		}

		/// <summary>
		/// Serialization constructor: it passes the data to the base type and restores none of the
		/// fields declared here.
		/// </summary>
		[HideFromJava]
		protected DataSourceException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		public const int UNKNOWN = 0;

		public const int INVALID_SELECT = 1;

		public const int INVALID_INDEX = 2;

		public const int INVALID_NUMBER = 3;

		public const int INVALID_DATE = 4;

		public const int ILLEGAL_VAR = 5;

		public const int IO_ERROR = 6;

		/// <summary>A field the select names is not in the row.</summary>
		public const int NO_FIELD = 7;

		public const int UNKNOWN_VAR = 8;

		public const int EQUATION_ERROR = 9;

		public const int SELECT_ON_A_VAR = 10;

		public const int FILTER_ON_STORED_PROCEDURE = 11;

		public const int UNSUPPORTED_TAG_PROPERTY = 12;

		public const int CHART_INVALID_SCHEMA = 20;

		public const int CHART_TAG_ERROR = 21;

		public const int CHART_DATASET_ERROR = 22;

		public const int CHART_MISMATCHED_GRAPHS = 23;

		public const int CHART_NULL_DATA_ITEM = 24;

		public const int NOT_SUPPORT = 25;

		public const int MISMATCHED_VARIABLE = 26;

		public const int INVALID_FILENAME = 27;

		/// <summary>
		/// Names by subtype value, used by makeMessage and filled by the static constructor.
		/// </summary>
		private static string[] strSubType;

		/// <summary>
		/// Any int is accepted, including values with no constant or name.
		/// </summary>
		private int subType;

		private BaseTag tag;

		private string finalSelect;

		private Map parameters;

		/// <summary>
		/// Both lists stay null until setProperties receives the matching array, and then hold a
		/// copy of it.
		/// </summary>
		[Signature("Ljava/util/List<Lnet/obteren/env/DataSourceException$ForEachInfo;>;")]
		private List forEachTags;

		[Signature("Ljava/util/List<Lnet/obteren/env/DataSourceException$QueryInfo;>;")]
		private List queryTags;
	}
}
