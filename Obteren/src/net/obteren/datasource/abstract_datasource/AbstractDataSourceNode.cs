/*
 * Base node that evaluates template tag expressions against a data source and answers the tag
 * handlers (out, set, query, switch, case, if, forEach, import, link, bitmap, chart). Each handler
 * asks the abstract getQueryMode for a mode, strips the text with BaseTag.cleanQuery, and then
 * either sends mode 2 to MacroEvaluator with an "=" prefix or runs parse. parse turns each ${...}
 * token into a VarResults through getVariable, which looks in the parameters map, then the
 * providers on the stack, then the registered queries, then the enclosing forEach iterators.
 * Results are then unwrapped to a single value where needed. Shared state lives on
 * abstractDataSource (parameters and queries), in the switchNames stack that pairs addSwitch with
 * endSwitch, and in it/data, which iterator sets. Most handlers pass a DataSourceException to
 * SetDseProps before rethrowing it.
 */
using System;
using System.Text;
using net.obteren.env;
using net.obteren.tags;
using net.obteren.util;
using net.obteren.util.macro;
using net.obteren.util.number;
using net.obteren.chart.datasource;
using net.obteren.chart.datasource.tag;
using net.obteren.datasource.json;
using net.obteren.datasource.literal;

namespace net.obteren.datasource.abstract_datasource
{
	public abstract partial class AbstractDataSourceNode : java.lang.Object, DataSourceNode, java.lang.Cloneable.__Interface
	{
		/// <summary>
		/// Iterator built by the last iterator() call. getIterator returns it and clear() resets
		/// it.
		/// </summary>
		protected internal DataSourceIterator it;
		
		/// <summary>
		/// Result set taken by a mode-0 forEach. close() drops the reference.
		/// </summary>
		protected internal IDataSourceResultSet data;
		
		/// <summary>
		/// Current row of this node, returned by getCursor. getVariable reads loop values through
		/// it, and clear() resets it.
		/// </summary>
		protected internal IDataSourceResultRow resultRow;
		
		/// <summary>
		/// Stack of switch variable names. addSwitch pushes one entry per call, using "" for a null
		/// var, so that endSwitch can pop the matching entry and remove that name from the queries
		/// map.
		/// </summary>
		internal java.util.List switchNames;
		
		protected internal AbstractDataSource abstractDataSource;
		
		private static Logger log = Logger.getLogger(ikvm.runtime.Util.getClassFromTypeHandle(typeof(AbstractDataSourceNode).TypeHandle));
		
		/// <summary>
		/// True only while getBitmap evaluates a mode-2 macro. During that time getEquationData and
		/// getVariableValue pass "BITMAP" as the tag type to parse. The finally block in getBitmap
		/// resets it even when evaluation throws.
		/// </summary>
		private bool evaluateAsBitMap;
		
		/// <summary>
		/// Classifies select text. Mode 2 goes to MacroEvaluator, modes 0 and 1 go to parse, and
		/// addSet rejects any other value.
		/// </summary>
		public abstract int getQueryMode(System.String select, BaseTag tag);

		/// <summary>
		/// getVariable uses this to choose QUERY over VALUE mode for a registered query variable,
		/// testing both the whole text and a standalone string value.
		/// </summary>
		public abstract bool isSelect(System.String txt, bool onlyLiterals);

		/// <summary>
		/// The iterator of the data source over the rows of a foreach's result set.
		/// </summary>
		protected internal abstract DataSourceIterator makeDataSourceIterator(ForEachTag tag, DataSourceNode[] stack, IDataSourceResultSet data);

		/// <summary>
		/// Starts with no data, an empty switch stack and bitmap evaluation off.
		/// </summary>
		public AbstractDataSourceNode(AbstractDataSource abstractDataSource)
		{
			data = null;
			switchNames = new java.util.ArrayList();
			evaluateAsBitMap = false;
			this.abstractDataSource = abstractDataSource;
		}
		
		/// <summary>
		/// Resolves one ${...} token found in txt. Lookup order is the parameters map, the
		/// parameters of each provider on the stack, registered queries, and finally forEach
		/// iterators from innermost outward. The first match returns. If nothing matches,
		/// UNKNOWN_VAR is thrown.
		/// </summary>
		private VarResults getVariable(DataSourceNode[] stack, int defaultMode, System.String txt, System.String var, int defaultResultType, System.String tagType, bool peekForNativeOjbects)
		{
			try
			{
				// "${@name[2]}" is an existence check. The '@' is removed so the rest of the
				// parsing sees "${name[2]}".
				bool existsCheck = var.StartsWith("${@", StringComparison.Ordinal);
				if (existsCheck)
					var = var.Remove(var.IndexOf('@'), 1);

				// standalone means the token is the whole text, or is bounded only by whitespace
				// up to '|' separators or the text edges. For txt "a | ${x}": pos is 4 and end is
				// 8, which is the length, so atEnd holds. The last '|' before 4 is at 2, and the
				// gap " " trims to empty, so atStart holds as well.
				int pos = txt.IndexOf(var, StringComparison.Ordinal);
				bool standalone;
				if (pos == 0 && var.Length == txt.Length)
				{
					standalone = true;
				}
				else
				{
					int end = pos + var.Length;
					bool atEnd = end == txt.Length;
					if (!atEnd)
					{
						int bar = end < txt.Length ? txt.IndexOf('|', end) : -1;
						if (bar != -1 && txt.Substring(end, bar - end).Trim().Length == 0)
							atEnd = true;
					}
					bool atStart = pos == 0;
					if (!atStart)
					{
						int bar = pos >= 0 ? txt.LastIndexOf('|', pos) : -1;
						if (bar != -1 && txt.Substring(bar + 1, pos - bar - 1).Trim().Length == 0)
						{
							TRAP.trap();
							atStart = true;
						}
					}
					standalone = atEnd && atStart;
				}

				// Strips "${" and "}", so "${rows[2].total}" becomes "rows[2].total".
				var = var.Substring(2, var.Length - 3);
				int dot = var.IndexOf('.');
				System.String fieldName = null;
				int bracket = var.IndexOf('[');
				// A bracket directly after a dot, as in "a.[0]", is not read as a row index.
				if (bracket > 0 && var[bracket - 1] == '.')
					bracket = -1;
				// This takes the first ']', so the first index assumes no ']' appears before it.
				int closeBracket = var.IndexOf(']');
				int firstIndex = -1;
				int secondIndex = -1;
				if (bracket != -1)
				{
					// The first [n] gives firstIndex. A second [m] directly after it, as in "x[1][3]",
					// gives secondIndex. A non-numeric index throws and is reported as a failed
					// evaluation by the outer catch.
					firstIndex = java.lang.Integer.parseInt(var.Substring(bracket + 1, closeBracket - bracket - 1));
					int second = var.IndexOf('[', closeBracket);
					if (second == closeBracket + 1)
					{
						int secondClose = var.IndexOf(']', second);
						if (secondClose != -1)
							secondIndex = java.lang.Integer.parseInt(var.Substring(second + 1, secondClose - second - 1));
					}
				}
				if (dot != -1)
					fieldName = var.Substring(dot + 1);
				// The variable name ends at whichever comes first of the dot and the bracket. For
				// "rows[2].total" the name is "rows", firstIndex is 2 and fieldName is "total".
				int nameEnd = dot != -1 ? (bracket != -1 ? (dot >= bracket ? bracket : dot) : dot) : bracket;
				System.String name = nameEnd != -1 ? var.Substring(0, nameEnd) : var;

				// For the "sql" data source a lone index such as "x[3]" is treated as a column
				// index. secondIndex becomes 3 and firstIndex is cleared, so field 3 of the
				// current row is read instead of row 3.
				if (abstractDataSource.getDatasourceName() == "sql" && fieldName == null && firstIndex != -1 && secondIndex == -1)
				{
					secondIndex = firstIndex;
					firstIndex = -1;
				}

				// Parameters set by set, out and switch tags win over everything else. These are
				// plain values, so a name in the map may not carry [ or . (error code 8).
				if (abstractDataSource.getParameters().containsKey(name))
				{
					if (nameEnd != -1)
						throw new DataSourceException("the map var ${" + var + "} may not use a [ or .", 8);
					return new VarResults(abstractDataSource, VarResults.VarResultsMode.VALUE, abstractDataSource.getParameters().get(name), this, tagType, var);
				}

				// Next come the parameter maps of the stack's providers, scanned from index 0
				// upward.
				for (int i = 0; i < stack.Length; i++)
				{
					if (stack[i] != null && stack[i].getDataSourceProvider().getParameters().containsKey(name))
					{
						if (nameEnd != -1)
							throw new DataSourceException("the map var ${" + var + "} may not use a [ or .", 8);
						return new VarResults(abstractDataSource, VarResults.VarResultsMode.VALUE, stack[i].getDataSourceProvider().getParameters().get(name), this, tagType, var);
					}
				}

				// Queries registered by addQuery or addSwitch. An entry with a null row, from an
				// empty query tag, yields NODE_NOT_EXISTS.
				if (abstractDataSource.queries.containsKey(name))
				{
					QueryPair pair = (QueryPair) abstractDataSource.queries.get(name);
					if (pair.queryRow == null)
						return new VarResults(abstractDataSource, VarResults.VarResultsMode.NODE_NOT_EXISTS, null, this, tagType, var);
					object value = pair.queryRow;
					// A field name reads that field. "columnName..." with a positive firstIndex
					// reads the field name at that index. Otherwise secondIndex reads a field by
					// position, and with neither the whole row is the value.
					if (fieldName != null && !fieldName.StartsWith("columnNames", StringComparison.Ordinal))
						value = pair.queryRow.getFieldEx(fieldName, defaultMode, tagType).getValue();
					else if (fieldName != null && fieldName.StartsWith("columnName", StringComparison.Ordinal) && firstIndex > 0)
						value = pair.queryRow.getFieldNames()[firstIndex];
					else if (secondIndex >= 0)
						value = pair.queryRow.getFieldEx(secondIndex, defaultMode, tagType).getValue();

					// Returns QUERY when the text is a select and the mode is not 1, when the
					// value is the tag's own select attribute, or when mode is 0 and the value is
					// a result set. Otherwise it returns VALUE.
					bool isSelectQuery = isSelect(txt, false);
					if (value is System.String && !isSelectQuery)
						isSelectQuery = standalone && isSelect((System.String) value, false);
					if (isSelectQuery && defaultMode != 1 || object.Equals(pair.tag.getAttribute("select"), value) || defaultMode == 0 && value is IDataSourceResultSet)
						return new VarResults(abstractDataSource, VarResults.VarResultsMode.QUERY, value, this, tagType, var);
					return new VarResults(abstractDataSource, VarResults.VarResultsMode.VALUE, value, this, tagType, var);
				}

				// Loop variables are searched innermost first. Entries are skipped when they are
				// null, belong to another provider, lack an AbstractDataSourceIterator, or bind
				// neither var nor varStatus to this name.
				for (int i = stack.Length - 1; i >= 0; i--)
				{
					if (stack[i] == null)
						continue;
					if (stack[i].getDataSourceProvider() != getDataSourceProvider())
						continue;
					AbstractDataSourceIterator iter = stack[i].getIterator() as AbstractDataSourceIterator;
					if (iter == null)
						continue;
					ForEachTag forEach = iter.getTag();
					if (name != forEach.getAttribute("var") && name != forEach.getAttribute("varStatus"))
						continue;

					// Native-object peeks use secondIndex as the loop node to read from; all other
					// lookups read the current node at 0.
					int nodeIndex = peekForNativeOjbects ? Math.Max(secondIndex, 0) : 0;
					DataSourceNode node = iter.getNode(nodeIndex);

					// varStatus members give loop state. With varStatus "st", "${st.index}" yields
					// the iterator index as a Long, and first/last yield Booleans.
					System.String varStatus = forEach.getAttribute("varStatus");
					if (varStatus.Length > 0)
					{
						if (var == varStatus + ".index")
							return new VarResults(abstractDataSource, VarResults.VarResultsMode.VALUE, java.lang.Long.valueOf(iter.getIndex()), node, tagType, "");
						if (var == varStatus + ".count")
							return new VarResults(abstractDataSource, VarResults.VarResultsMode.VALUE, java.lang.Long.valueOf(iter.getCount()), node, tagType, "");
						if (var == varStatus + ".first")
							return new VarResults(abstractDataSource, VarResults.VarResultsMode.VALUE, iter.isFirst() ? java.lang.Boolean.TRUE : java.lang.Boolean.FALSE, node, tagType, "");
						if (var == varStatus + ".last")
							return new VarResults(abstractDataSource, VarResults.VarResultsMode.VALUE, iter.isLast() ? java.lang.Boolean.TRUE : java.lang.Boolean.FALSE, node, tagType, "");
					}

					// For "${@row[2]}", var is now "row[2]", bracket is 3 and close is 5, so
					// wanted is 2. The answer is whether iterator node 2 exists.
					if (existsCheck)
					{
						int close = var.IndexOf(']');
						if (close != -1)
						{
							int wanted = java.lang.Integer.parseInt(var.Substring(bracket + 1, close - bracket - 1));
							return new VarResults(abstractDataSource, VarResults.VarResultsMode.VALUE, iter.getNode(wanted) != null ? java.lang.Boolean.TRUE : java.lang.Boolean.FALSE, node, tagType, "");
						}
					}

					// Chooses the cursor to read. "row[2]" uses indexed node 2. "row" alone uses
					// the current node. "row.f" uses the current node, as does a JSON path whose
					// bracket follows the dot. "row[1].f" uses indexed node 1, except that
					// "columnNames[n]" returns the field name directly.
					object cursor = null;
					bool haveCursor = false;
					if (firstIndex != -1 && dot == -1)
					{
						DataSourceNode indexed = abstractDataSource.dataSourceNodeWithIndex(firstIndex, iter, forEach);
						cursor = indexed != null ? indexed.getCursor() : null;
						haveCursor = true;
					}
					else if (dot == -1)
					{
						cursor = node.getCursor();
						haveCursor = true;
					}
					else if (firstIndex == -1 && dot != -1 || abstractDataSource is JsonDataSource && firstIndex != -1 && dot != -1 && bracket > dot)
					{
						if (node == null)
							throw new DataSourceException("Failed to evaluate variable ${" + var + "}", txt, DataSourceException.UNKNOWN_VAR);
						cursor = node.getCursor();
						haveCursor = true;
					}
					else
					{
						if (firstIndex != -1 && dot != -1 && fieldName == "columnNames[" + firstIndex + "]")
							return new VarResults(abstractDataSource, VarResults.VarResultsMode.VALUE, ((IDataSourceResultRow) node.getCursor()).getFieldName(firstIndex), this, tagType, "");
						if (firstIndex != -1 && dot != -1)
						{
							DataSourceNode indexed = abstractDataSource.dataSourceNodeWithIndex(firstIndex, iter, forEach);
							cursor = indexed != null ? indexed.getCursor() : null;
							haveCursor = true;
						}
					}

					if (haveCursor)
					{
						// A missing cursor is INDEX_PAST_END when a positive row index was asked
						// for, and NODE_NOT_EXISTS otherwise. parse turns both into empty result
						// sets.
						if (cursor == null)
						{
							if (firstIndex > 0)
								return new VarResults(abstractDataSource, VarResults.VarResultsMode.INDEX_PAST_END, null, this, tagType, "");
							return new VarResults(abstractDataSource, VarResults.VarResultsMode.NODE_NOT_EXISTS, null, this, tagType, "");
						}
						// secondIndex picks a column of the row. In peek mode it already picked
						// the node, so column 0 is read instead. The field's mode replaces
						// defaultMode.
						if (secondIndex != -1)
						{
							if (cursor is DataSourceResultRow)
							{
								FieldResult field = ((IDataSourceResultRow) cursor).getFieldEx(peekForNativeOjbects ? 0 : secondIndex, defaultMode, tagType);
								TRAP.trap(defaultMode != field.getMode());
								cursor = field.getValue();
								defaultMode = field.getMode();
							}
							else
							{
								TRAP.trap();
							}
						}

						object result;
						// Field lookup by name only works on result rows. Any other cursor type
						// raises UNKNOWN.
						if (fieldName != null)
						{
							if (cursor is DataSourceResultRow)
							{
								FieldResult field = ((IDataSourceResultRow) cursor).getFieldEx(fieldName, defaultMode, tagType);
								result = field.getValue();
								defaultMode = field.getMode();
							}
							else
							{
								throw new DataSourceException("Unexpected data type!", DataSourceException.UNKNOWN);
							}
						}
						else
						{
							// With defaultResultType 0, a bare loop variable yields its forEach
							// select text. Nested ${} in that text are resolved by a recursive
							// mode-1 parse. Text starting with "=" is returned in EVAL mode, and
							// anything else in QUERY mode.
							if (defaultResultType == 0)
							{
								result = forEach.getAttribute("select");
								if (((System.String) result).Contains("${"))
								{
									ParsedQuery parsed = parse((System.String) result, stack, 1, 0, tagType, false);
									IDataSourceResultSet resultSet = parsed.getResultSet(false);
									if (resultSet != null)
										result = resultSet.getResultSetQuery();
									else
										result = parsed.getResult(false);
									parsed.close();
								}
								VarResults.VarResultsMode mode = !(result is System.String) || !result.ToString().StartsWith("=", StringComparison.Ordinal) ? VarResults.VarResultsMode.QUERY : VarResults.VarResultsMode.EVAL;
								return new VarResults(abstractDataSource, mode, result, this, tagType, "");
							}
							result = cursor;
						}

						// Adjusts the path of a JSON result set before it is used inside a
						// forEach.
						if (forEach != null && result is JsonResultSet)
							((JsonResultSet) result).fixPathForEach();

						// Mode 1 returns the value itself. Other modes return it as a query,
						// keeping the loop node and name.
						if (defaultMode == 1)
							return new VarResults(abstractDataSource, VarResults.VarResultsMode.VALUE, result, node, tagType, name);
						return new VarResults(abstractDataSource, VarResults.VarResultsMode.QUERY, result, node, tagType, name);
					}

					// A matching loop without a node reports NODE_NOT_EXISTS. If neither branch
					// returns, the scan moves on to outer stack entries.
					if (node == null)
						return new VarResults(abstractDataSource, VarResults.VarResultsMode.NODE_NOT_EXISTS, null, this, tagType, var);
				}
			}
			catch (DataSourceException ex)
			{
				// Data-source errors get stack context and are rethrown. Any other failure, such
				// as a non-numeric index, is wrapped as UNKNOWN_VAR.
				abstractDataSource.SetDseProps(ex, null, stack);
				throw;
			}
			catch (Exception ex)
			{
				throw new DataSourceException("Failed to evaluate variable ${" + var + "}", txt, ex, DataSourceException.UNKNOWN_VAR);
			}
			throw new DataSourceException("unknown variable ${" + var + "}", txt, DataSourceException.UNKNOWN_VAR);
		}
		
		/// <summary>
		/// Replaces each ${...} in the trimmed query with the marker "~^|" and collects one
		/// VarResults per token, in text order. "id = ${id}" becomes "id = ~^|" with one parameter.
		/// ParsedQuery then runs the rewritten text with those parameters.
		/// </summary>
		public virtual ParsedQuery parse(System.String query, DataSourceNode[] stack, int mode, int returnType, System.String tagType, bool ignoreUndefinedParams)
		{
			java.util.LinkedList parameters = new java.util.LinkedList();
			query = query.Trim();
			java.lang.StringBuffer buf = new java.lang.StringBuffer(query);
			int start = 0;
			while (buf.indexOf("${", start) != -1)
			{
				// A token ends at the first '}' after start. If none remains, the loop stops and
				// the rest of the text is kept unchanged.
				int end = buf.toString().IndexOf('}', start + 1);
				if (end == -1)
					break;
				start = buf.indexOf("${", start);
				// A '}' that comes before the next "${" is not a token end, so the search skips
				// past it.
				if (start > end)
				{
					start = end + 1;
				}
				else
				{
					System.String token = buf.substring(start, end + 1);
					System.String varName = buf.substring(start + 2, end);
					try
					{
						VarResults vr = getVariableResult(stack, mode, query, token, 1, tagType);
						if (vr == null)
							throw new DataSourceException("parse returned null", query, DataSourceException.INVALID_SELECT);
						object value;
						try
						{
							// A failing getResult is treated as null, which sends the value
							// through getResultValue below.
							value = vr.getResult();
						}
						catch (DataSourceException)
						{
							value = null;
						}
						// A literal row collapses to the value of its column 1.
						if (value is LiteralResultRow)
							vr = new VarResults(abstractDataSource, VarResults.VarResultsMode.VALUE, ((LiteralResultRow) value).getValue(1, ""), this, tagType, varName);
						// Missing nodes become empty result sets that keep their mode, so later
						// code sees an empty set rather than null.
						if (vr.getMode() == VarResults.VarResultsMode.INDEX_PAST_END || vr.getMode() == VarResults.VarResultsMode.NODE_NOT_EXISTS)
							vr = new VarResults(abstractDataSource, vr.getMode(), new DataSourceResultSetEmpty(), vr.getNode(), vr.getTagType(), vr.getVarName());
						else if (value == null)
							vr = new VarResults(abstractDataSource, VarResults.VarResultsMode.VALUE, vr.getResultValue(), this, tagType, varName);
						parameters.add(vr);
						buf.delete(start, end + 1);
						// The token is replaced by the three-character marker. The start++ below
						// resumes the search inside the marker, which contains no "${".
						buf.insert(start, "~^|");
					}
					catch (DataSourceException ex)
					{
						// With ignoreUndefinedParams, an unknown variable blanks the enclosing
						// parentheses: "where (a = ${x})" becomes "where (1 = 1)". Without
						// parentheses on both sides, the error is rethrown.
						if (ignoreUndefinedParams && ex.getSubType() == DataSourceException.UNKNOWN_VAR)
						{
							int open = buf.lastIndexOf("(", start);
							int close = buf.indexOf(")", end);
							if (open == -1 || close == -1)
							{
								abstractDataSource.SetDseProps(ex, null, stack);
								throw;
							}
							buf.delete(open + 1, close);
							buf.insert(open + 1, "1 = 1");
						}
						else
						{
							abstractDataSource.SetDseProps(ex, null, stack);
							throw;
						}
					}
				}
				start++;
			}
			return new ParsedQuery(abstractDataSource, this, buf.toString(), parameters, VarResults.SelectModeToVarResultMode(mode), tagType);
		}
		
		/// <summary>
		/// Unwraps a result down to a single value, at most two levels deep. A non-byte array gives
		/// its element 0, a result set gives its first row, and a row gives returnValue. A nested
		/// set from that value repeats the set and row steps once. Both sets are closed, and a
		/// byte[] stays whole.
		/// </summary>
		public virtual object drillDownToVal(object rtn, System.String tagType)
		{
			IDataSourceResultSet firstSet = null;
			IDataSourceResultSet secondSet = null;
			if (rtn != null && rtn is Array && !(rtn is byte[]))
				rtn = java.lang.reflect.Array.get(rtn, 0);
			if (rtn is IDataSourceResultSet)
			{
				firstSet = (IDataSourceResultSet) rtn;
				rtn = firstSet.getFirst();
			}
			if (rtn is DataSourceResultRow)
				rtn = abstractDataSource.returnValue((IDataSourceResultRow) rtn, tagType);
			if (rtn is IDataSourceResultSet)
			{
				secondSet = (IDataSourceResultSet) rtn;
				rtn = secondSet.getFirst();
			}
			if (rtn is DataSourceResultRow)
				rtn = abstractDataSource.returnValue((IDataSourceResultRow) rtn, tagType);
			if (firstSet != null)
				firstSet.close();
			if (secondSet != null)
				secondSet.close();
			return rtn;
		}
		
		/// <summary>
		/// Registers a query tag's first row under its var in the queries map. An empty node
		/// registers a null row and returns true. For a switch, a non-row result is unwrapped and
		/// stored in the parameters map instead. A plain query throws INVALID_SELECT on a non-row
		/// result.
		/// </summary>
		private bool _addQuery(BaseTag tag, DataSourceNode[] stack, bool isSwitch)
		{
			ParsedQuery parsed = null;
			try
			{
				if (StringUtils.isNullOrEmpty(tag.getNode()))
				{
					abstractDataSource.queries.put(tag.getAttribute("var"), new QueryPair(tag, null));
					return true;
				}
				int queryMode = getQueryMode(tag.getNode(), tag);
				System.String query = BaseTag.cleanQuery(tag.getNode(), queryMode);
				parsed = parse(query, stack, queryMode, 1, tag.getAttribute("type"), false);
				object result = parsed.getResult(true);
				if (result is IDataSourceResultSet)
					result = ((IDataSourceResultSet) result).getFirst();
				if (result != null && !(result is IDataSourceResultRow))
				{
					if (!isSwitch)
					{
						TRAP.trap();
						throw new DataSourceException("QueryTag (select=\"" + query + "\") is not returning a result row. It is returning a " + ikvm.runtime.Util.getClassFromObject(result).getName(), DataSourceException.INVALID_SELECT);
					}
					result = drillDownToVal(result, "set");
					if (result is System.String)
					{
						// Strings are converted to raw values of the tag's type, except in mode 1
						// when the node is a quoted literal.
						if (queryMode != 1 || !tag.getNode().StartsWith("'", StringComparison.Ordinal))
							result = StringTagFormatter.dataToRaw((System.String) result, tag.getAttribute("type"), null, null, false);
					}
					abstractDataSource.getParameters().put(tag.getAttribute("var"), result);
					return true;
				}
				IDataSourceResultRow row = (IDataSourceResultRow) result;
				abstractDataSource.queries.put(tag.getAttribute("var"), new QueryPair(tag, row));
				// Returns true only when a row came back and it has at least one field name.
				return row != null && row.getFieldNames().Length > 0;
			}
			catch (DataSourceException ex)
			{
				abstractDataSource.SetDseProps(ex, tag, stack);
				throw;
			}
			finally
			{
				if (parsed != null)
					parsed.close();
			}
		}
		
		/// <summary>
		/// Turns a select into an input stream. Mode 2 evaluates a macro, mode 1 must be a single
		/// "${var}", and other modes parse the query and unwrap a set or row twice before
		/// conversion.
		/// </summary>
		protected internal virtual java.io.InputStream getBitmap(System.String query, int queryMode, System.String tagType, OutTag tag, DataSourceNode[] stack, IMacroState state)
		{
			ParsedQuery parsed = null;
			try
			{
				if (queryMode == 2)
				{
					try
					{
						// While the flag is set, getEquationData and getVariableValue callbacks
						// from the macro use the "BITMAP" tag type.
						evaluateAsBitMap = true;
						object value = MacroEvaluator.evaluate(state, "=" + query, null, this, stack, net.obteren.xmlreport.ObriTro.getDefaultLocale(), abstractDataSource.getProperties());
						return DataSourceBase.convertToInputStream(value);
					}
					finally
					{
						evaluateAsBitMap = false;
					}
				}
				if (queryMode == 1)
				{
					// Mode 1 accepts only text like "${logo}" that starts with "${" and ends with
					// "}".
					if (!query.StartsWith("${", StringComparison.Ordinal) || !query.EndsWith("}", StringComparison.Ordinal))
						throw new DataSourceException("Out tag cannot only do value= on a bitmap for a single ${var}", 1);
				}
				parsed = parse(query, stack, queryMode, 1, tagType, false);
				object result = parsed.getResult(true);
				if (result is IDataSourceResultSet)
					result = ((IDataSourceResultSet) result).getFirst();
				if (result is DataSourceResultRow)
					result = abstractDataSource.returnValue((IDataSourceResultRow) result, tagType);
				if (result is IDataSourceResultSet)
					result = ((IDataSourceResultSet) result).getFirst();
				if (result is DataSourceResultRow)
					result = abstractDataSource.returnValue((IDataSourceResultRow) result, tagType);
				return DataSourceBase.convertToInputStream(result);
			}
			catch (DataSourceException ex)
			{
				abstractDataSource.SetDseProps(ex, tag, stack);
				throw;
			}
			finally
			{
				if (parsed != null)
					parsed.close();
			}
		}
		
		/// <summary>
		/// Serves import and link tags. A null locale means the default locale. Mode 2 evaluates a
		/// macro, but parse still runs and its result is used only when the macro gave null. A null
		/// or "" result returns null, and anything else is formatted by the query helper.
		/// </summary>
		public virtual System.String getValue(BaseTag tag, DataSourceNode[] stack, java.util.Locale locale, IMacroState macroState)
		{
			ParsedQuery parsed = null;
			try
			{
				if (locale == null)
					locale = java.util.Locale.getDefault();
				int queryMode = getQueryMode(tag.getNode(), tag);
				System.String query = BaseTag.cleanQuery(tag.getNode(), queryMode);
				object result = null;
				if (queryMode == 2)
					result = MacroEvaluator.evaluate(macroState, "=" + query, null, this, stack, locale, abstractDataSource.getProperties());
				parsed = parse(query, stack, queryMode, 1, "", false);
				if (parsed != null && result == null)
					result = parsed.getResult(false);
				if (result == null || object.ReferenceEquals(result, ""))
					return null;
				return abstractDataSource.getQueryHelper().valueToString(result);
			}
			catch (DataSourceException ex)
			{
				abstractDataSource.SetDseProps(ex, tag, stack);
				throw;
			}
			finally
			{
				if (parsed != null)
					parsed.close();
			}
		}
		
		/// <summary>
		/// Trims text for log messages. Text of 30 or more characters becomes its first 27
		/// characters plus "...", so 30 characters at most.
		/// </summary>
		private static System.String shorten(System.String text)
		{
			return text.Length >= 30 ? text.Substring(0, 27) + "..." : text;
		}
		
		/// <summary>
		/// Evaluates an out or case select, unwraps it with drillDownToVal, and converts it by
		/// type. When the tag has a var, the result is stored in or removed from the parameters map
		/// under that var.
		/// </summary>
		private object evalOut(int queryMode, OutTag tag, DataSourceNode[] stack, java.util.Locale locale, IMacroState macroState)
		{
			try
			{
				System.String type = tag.getAttribute("type");
				object result = null;
				System.String query = BaseTag.cleanQuery(tag.getNode(), queryMode);
				if (queryMode == 2)
				{
					result = MacroEvaluator.evaluate(macroState, "=" + query, null, this, stack, locale, abstractDataSource.getProperties());
				}
				else
				{
					ParsedQuery parsed = parse(query, stack, queryMode, 1, tag.getAttribute("type"), false);
					if (parsed != null)
						result = parsed.getResult(true);
					parsed.close();
				}
				result = drillDownToVal(result, type);

				// A NUMBER type parses non-number results with the locale. If parsing fails, a
				// warning is logged and the original value is kept.
				if (type == "NUMBER" && !(result is java.lang.Number) && result != null && !result.Equals(""))
				{
					java.lang.Number number = NumberUtils.tryParse(abstractDataSource.getQueryHelper().valueToString(result), locale);
					if (number != null)
						result = number;
					else
						log.warn("The select " + tag.getNode() + " returned the value null on the query " + shorten(query) + " which could not be converted to type " + tag.getAttribute("type"));
				}

				// The "default" attribute applies only to a null result, not to an empty string. A
				// result that is still empty removes the var from the parameters.
				if (result == null || result.ToString().Length == 0)
				{
					if (result == null && tag.containsAttribute("default"))
						result = tag.getAttribute("default");
					if (result == null || result.ToString().Length == 0)
					{
						if (tag.getAttribute("var").Length > 0)
							abstractDataSource.getParameters().remove(tag.getAttribute("var"));
					}
				}

				// In mode 0, a null result or a set with no first row removes the var and returns
				// null. Otherwise strings are converted to raw values. A conversion failure is
				// only logged, although the var branch converts once more.
				if (queryMode == 0)
				{
					if (!isExistingNode(result) && tag.getAttribute("var").Length > 0)
					{
						abstractDataSource.getParameters().remove(tag.getAttribute("var"));
						return null;
					}
					if (result is System.String)
					{
						try
						{
							result = StringTagFormatter.dataToRaw((System.String) result, tag.getAttribute("type"), tag.getAttribute("input"), locale, false);
						}
						catch (DataSourceException)
						{
							log.warn("The select " + tag.getNode() + " returned the value " + shorten((System.String) result) + " which could not be converted to type " + tag.getAttribute("type"));
						}
					}
					if (tag.getAttribute("var").Length > 0)
					{
						if (result is System.String)
							result = StringTagFormatter.dataToRaw((System.String) result, tag.getAttribute("type"), tag.getAttribute("input"), locale, false);
						abstractDataSource.getParameters().put(tag.getAttribute("var"), result);
					}
					return result;
				}

				// In other modes a string is converted only when a type or input format is given.
				// A failure logs a warning and keeps the string.
				if (result is System.String)
				{
					try
					{
						System.String input = tag.getAttribute("input");
						if (!StringUtils.isNullOrEmpty(type) || !StringUtils.isNullOrEmpty(input))
							result = StringTagFormatter.dataToRaw((System.String) result, type, input, locale, false);
					}
					catch (DataSourceException)
					{
						log.warn("The select " + tag.getNode() + " returned the value " + shorten((System.String) result) + " which could not be converted to type " + tag.getAttribute("type"));
					}
				}
				if (tag.getAttribute("var").Length > 0)
					abstractDataSource.getParameters().put(tag.getAttribute("var"), result);
				return result;
			}
			catch (DataSourceException ex)
			{
				abstractDataSource.SetDseProps(ex, tag, stack);
				throw;
			}
		}
		
		/// <summary>
		/// Counts a value as existing unless it is null or a result set with no first row.
		/// </summary>
		private bool isExistingNode(object value)
		{
			if (value == null || value is IDataSourceResultSet && ((IDataSourceResultSet) value).getFirst() == null)
				return false;
			return true;
		}
		
		/// <summary>
		/// Evaluates text as a boolean. Mode 2 goes to the macro evaluator, other modes parse and
		/// hand the string form to SimpleEvaluator, and a null result is false.
		/// </summary>
		public virtual bool evaluate(System.String text, DataSourceNode[] stack, IMacroState macroState)
		{
			ParsedQuery parsed = null;
			bool isLiteralBool = false;
			try
			{
				int queryMode = getQueryMode(text, null);
				System.String query = BaseTag.cleanQuery(text, queryMode);
				TRAP.trap(queryMode == 2);
				if (queryMode == 2)
					return MacroEvaluator.evaluateBoolean("=" + query, null, this, stack, java.util.Locale.getDefault(), macroState, abstractDataSource.getProperties());
				parsed = parse(query, stack, queryMode, 1, "", false);
				object result = parsed.getResult(false);
				if (result == null)
					return false;
				// A literal "true" or "false" is noted here. If SimpleEvaluator then throws
				// IllegalArgumentException, the text is retried as a macro with an "=" prefix.
				isLiteralBool = string.Equals(query, "true", StringComparison.OrdinalIgnoreCase) || string.Equals(query, "false", StringComparison.OrdinalIgnoreCase);
				return SimpleEvaluator.evaluateBoolean(result.ToString(), null);
			}
			catch (DataSourceException ex)
			{
				abstractDataSource.SetDseProps(ex, null, stack);
				throw;
			}
			catch (java.lang.IllegalArgumentException)
			{
				if (isLiteralBool)
					return evaluate("=" + text, stack, macroState);
				throw;
			}
			finally
			{
				if (parsed != null)
					parsed.close();
			}
		}
		
		/// <summary>
		/// Shared test for if and case tags. Mode 1 is evaluated as mode 0, and mode 2 goes to the
		/// macro evaluator.
		/// </summary>
		protected internal virtual bool _isIf(BaseTag tag, DataSourceNode[] stack, IMacroState macroState)
		{
			System.String type = tag.getAttribute("type");
			ParsedQuery parsed = null;
			IDataSourceResultSet resultSet = null;
			try
			{
				try
				{
					int queryMode = getQueryMode(tag.getNode(), tag);
					if (queryMode == 1)
						queryMode = 0;
					System.String query = BaseTag.cleanQuery(tag.getNode(), queryMode);
					if (queryMode == 2)
						return MacroEvaluator.evaluateBoolean("=" + query, null, this, stack, java.util.Locale.getDefault(), macroState, abstractDataSource.getProperties());

					parsed = parse(query, stack, queryMode, 1, tag.getAttribute("type"), false);
					object result = null;
					if (parsed != null)
						result = parsed.getResult(true);
					if (result == null)
						return false;

					// For a result set, the first row's column 1 decides. A Boolean is used
					// directly, and the strings "true" or "false" match case-insensitively after
					// trimming. An empty set or null value gives false, and other values fall
					// through.
					if (result is IDataSourceResultSet)
					{
						resultSet = (IDataSourceResultSet) result;
						if (resultSet.getFirst() == null)
							return false;
						object value = resultSet.getFirst().getValue(1, type);
						if (value == null)
							return false;
						if (value is java.lang.Boolean)
							return ((java.lang.Boolean) value).booleanValue();
						if (value is System.String)
						{
							System.String lower = ((System.String) value).ToLowerInvariant().Trim();
							if (lower == "true")
								return true;
							if (lower == "false")
								return false;
						}
						result = value;
					}

					if (result is java.lang.Boolean)
						return ((java.lang.Boolean) result).booleanValue();
					// Without notEmpty="true", any other non-null result is true unless the parse
					// mode is INDEX_PAST_END. With it, the string form must be non-empty.
					if (tag.getAttribute("notEmpty") != "true")
						return parsed.mode != VarResults.VarResultsMode.INDEX_PAST_END;
					return result != null && result.ToString().Length != 0;
				}
				catch (java.lang.IllegalArgumentException ex)
				{
					// The tag's text, or its ToString when toText fails, is attached to a
					// DataSourceException with code 1.
					System.String text;
					try
					{
						text = tag.toText();
					}
					catch (TagException)
					{
						text = tag.ToString();
					}
					throw new DataSourceException("Error on tag: " + text, text, ex, 1);
				}
			}
			catch (DataSourceException ex)
			{
				abstractDataSource.SetDseProps(ex, tag, stack);
				throw;
			}
			finally
			{
				// Closes both the set and the parsed query, whether the method returns or throws.
				if (resultSet != null)
					resultSet.close();
				if (parsed != null)
					parsed.close();
			}
		}
		
		public virtual bool isLiteralDataSourceNode()
		{
			return false;
		}
		
		public virtual DataSourceProvider getDataSourceProvider()
		{
			return abstractDataSource;
		}
		
		/// <summary>
		/// Returns the values of a select as an array, used for equations and macros. Empty parse
		/// text gives an empty array. Parameterized VALUE results give one value, unwrapped from a
		/// row or from a set's first row. Other results are expanded row by row.
		/// </summary>
		public virtual object[] getEquationData(System.String query, DataSourceNode[] stack, java.util.Locale locale)
		{
			ParsedQuery parsed = null;
			try
			{
				parsed = parse(query, stack, 0, 1, evaluateAsBitMap ? "BITMAP" : "", false);
				if (parsed == null || parsed.ToString().Length == 0)
					return new System.String[0];

				VarResults.VarResultsMode mode = parsed.mode;
				if (!parsed.getParameters().isEmpty() && mode == VarResults.VarResultsMode.VALUE)
				{
					object value = parsed.getResult(false);
					if (value == null)
						return new System.String[0];
					if (value is DataSourceResultRow)
						return new object[] { abstractDataSource.returnValue((IDataSourceResultRow) value, "") };
					if (value is IDataSourceResultSet)
						return new object[] { abstractDataSource.returnValue(((IDataSourceResultSet) value).getFirst(), "") };
					return new object[] { value };
				}

				object result;
				try
				{
					result = parsed.getResult(false);
				}
				catch (Exception)
				{
					// Any evaluation failure is replaced by INVALID_SELECT carrying the rewritten
					// query text.
					throw new DataSourceException("Could not evaluate the query: " + parsed.getText(), DataSourceException.INVALID_SELECT);
				}
				if (result == null)
					return new object[0];

				// A row gives one element, a set gives one element per row through returnValue,
				// and anything else is a single element.
				java.util.ArrayList list = new java.util.ArrayList();
				if (result is DataSourceResultRow)
				{
					list.add(abstractDataSource.returnValue((IDataSourceResultRow) result, ""));
				}
				else if (result is IDataSourceResultSet)
				{
					java.util.Iterator rows = ((IDataSourceResultSet) result).getRowIterator();
					while (rows.hasNext())
						list.add(abstractDataSource.returnValue((IDataSourceResultRow) rows.next(), ""));
				}
				else
				{
					list.add(result);
				}
				return list.toArray();
			}
			catch (DataSourceException ex)
			{
				abstractDataSource.SetDseProps(ex, null, stack);
				throw;
			}
			finally
			{
				if (parsed != null)
					parsed.close();
			}
		}
		
		/// <summary>
		/// Wraps getVariable with a fallback. On failure DataSourceBase.lookupVariable searches the
		/// stack. A VarResults found there is returned as is, other values are wrapped as VALUE,
		/// and null rethrows the original error.
		/// </summary>
		private VarResults getVariableResult(DataSourceNode[] stack, int defaultMode, System.String txt, System.String var, int defaultResultType, System.String tagType)
		{
			try
			{
				return getVariable(stack, defaultMode, txt, var, defaultResultType, tagType, false);
			}
			catch (DataSourceException ex)
			{
				object value = DataSourceBase.lookupVariable(stack, var);
				if (value == null)
				{
					abstractDataSource.SetDseProps(ex, null, stack);
					throw;
				}
				if (value is VarResults)
					return (VarResults) value;
				return new VarResults(abstractDataSource, VarResults.VarResultsMode.VALUE, value, this, tagType, var);
			}
		}
		
		/// <summary>
		/// Copies through the Java clone mechanism. CloneNotSupportedException is not expected
		/// because the class implements Cloneable, so it becomes an AssertionError.
		/// </summary>
		public new virtual DataSourceNode clone()
		{
			try
			{
				return (AbstractDataSourceNode) base.clone();
			}
			catch (java.lang.CloneNotSupportedException ex)
			{
				throw new java.lang.AssertionError(ex);
			}
		}
		
		/// <summary>
		/// Drops the iterator and current row, leaving data and the switch stack untouched.
		/// </summary>
		public virtual void clear()
		{
			this.it = null;
			this.resultRow = null;
		}
		
		/// <summary>
		/// Reads a variable in peek mode, which lets secondIndex select the loop node. Mode is 1
		/// and the text is empty. Any DataSourceException gives null.
		/// </summary>
		public virtual System.Object getNativeVariable(DataSourceNode[] stack, System.String @var)
		{
			try
			{
				return getVariable(stack, 1, "", @var, 1, "", true);
			}
			catch (DataSourceException)
			{
				return null;
			}
		}
		
		/// <summary>
		/// Evaluates a set tag and stores the result in the parameters map under its var. An empty
		/// node is stored as is. Macro results, parse results and mode-1 literals all pass through
		/// drillDownToVal before string conversion.
		/// </summary>
		public virtual void addSet(net.obteren.tags.SetTag tag, DataSourceNode[] stack, java.util.Locale locale, net.obteren.util.macro.IMacroState macroState)
		{
			System.String type = tag.getAttribute("type");
			ParsedQuery r = null;
			try
			{
				int queryMode = getQueryMode(tag.getNode(), tag);
				System.String node = net.obteren.tags.BaseTag.cleanQuery(tag.getNode(), queryMode);
				System.String var = tag.getAttribute("var");
				// A new variable may not refer to itself. With var "total" unset, a node "${total}
				// + 1" throws ILLEGAL_VAR. Once the variable exists, self-reference is allowed.
				if (abstractDataSource.getParameters().containsKey(var) == false)
				{
					System.String var2 = "${" + var + "}";
					if (node.Contains(var2))
					{
						throw new DataSourceException("You cannot use " + var2 + " when creating the variable " + var2, DataSourceException.ILLEGAL_VAR);
					}
				}
				if (!net.obteren.util.StringUtils.isNullOrEmpty(node))
				{
					object rtn = null;
					switch (queryMode)
					{
						
						case 2: 
							rtn = net.obteren.util.macro.MacroEvaluator.evaluate(macroState, "=" + node, null, this, stack, locale, abstractDataSource.getProperties());
							break;
						
						case 0: 
							r = parse(node, stack, queryMode, 1, type, false);
							if (r != null)
								rtn = r.getResult(true);
							break;
						
						case 1: 
							// Mode-1 text that does not start with "${" is a literal, evaluated
							// through a VarResults rather than parse.
							if (node.StartsWith("${", StringComparison.Ordinal))
							{
								r = parse(node, stack, queryMode, 1, type, false);
								if (r != null)
									rtn = r.getResult(true);
							}
							else
							{
								VarResults vr = new VarResults(abstractDataSource, VarResults.SelectModeToVarResultMode(queryMode), node, this, tag.getAttribute("type"), tag.getAttribute("var"));
								rtn = vr.getResult();
							}
							break;
						
						default: 
							throw new java.lang.IllegalArgumentException("Illegal query mode of " + queryMode);
						
					}
					rtn = this.drillDownToVal(rtn, type);
					// Auto-formatting is on only for mode-1 literal text, that is text not
					// starting with "${".
					int doAutoFormat = (queryMode != 1 || node.StartsWith("${", StringComparison.Ordinal))?0:1;
					if (rtn is System.String)
					{
						// A quoted mode-1 literal keeps its string form. Other strings are
						// converted to the tag's type.
						if (queryMode != 1 || tag.getNode().StartsWith("'", StringComparison.Ordinal) == false)
						{
							rtn = net.obteren.util.StringTagFormatter.dataToRaw((System.String) rtn, tag.getAttribute("type"), null, locale, doAutoFormat != 0);
						}
					}
					this.abstractDataSource.getParameters().put(tag.getAttribute("var"), rtn);
				}
				else
				{
					this.abstractDataSource.getParameters().put(tag.getAttribute("var"), node);
				}
			}
			catch (net.obteren.env.DataSourceException ex)
			{
				abstractDataSource.SetDseProps(ex, tag, stack);
				throw;
			}
			finally
			{
				if (r != null)
				{
					r.close();
				}
			}
		}
		
		/// <summary>
		/// Public entry for query tags. It registers the row as a non-switch query.
		/// </summary>
		public virtual bool addQuery(QueryTag tag, DataSourceNode[] stack)
		{
			if (log.isDebugEnabled())
				log.debug("addQuery( " + tag.safeToText() + ")");
			return _addQuery(tag, stack, false);
		}
		
		/// <summary>
		/// Computes mode and clean query text, then delegates to the protected getBitmap.
		/// </summary>
		public virtual java.io.InputStream getBitmap(OutTag tag, DataSourceNode[] stack, IMacroState state)
		{
			try
			{
				System.String type = tag.getAttribute("type");
				if (log.isDebugEnabled())
					log.debug("getBitmap( " + tag.safeToText() + ")");
				int queryMode = getQueryMode(tag.getNode(), tag);
				System.String query = BaseTag.cleanQuery(tag.getNode(), queryMode);
				return getBitmap(query, queryMode, type, tag, stack, state);
			}
			catch (DataSourceException ex)
			{
				abstractDataSource.SetDseProps(ex, tag, stack);
				throw;
			}
		}
		
		/// <summary>
		/// Uses the default locale and no macro state.
		/// </summary>
		public virtual System.String getImport(ImportTag tag, DataSourceNode[] stack)
		{
			return getValue(tag, stack, null, null);
		}
		
		public virtual System.String getImport(ImportTag tag, DataSourceNode[] stack, java.util.Locale locale, IMacroState macroState)
		{
			if (log.isDebugEnabled())
				log.debug("getImport( " + tag.safeToText() + ")");
			return getValue(tag, stack, locale, macroState);
		}
		
		public virtual System.String getLink(BaseTag tag, DataSourceNode[] stack)
		{
			return getValue(tag, stack, null, null);
		}
		
		public virtual object getOut(OutTag tag, DataSourceNode[] stack, java.util.Locale locale, IMacroState state)
		{
			return evalOut(getQueryMode(tag.getNode(), tag), tag, stack, locale, state);
		}
		
		/// <summary>
		/// Builds a temporary out tag from the case's node and datasource, so a case value follows
		/// the same out evaluation.
		/// </summary>
		public virtual object getCase(CaseTag tag, DataSourceNode[] stack, java.util.Locale locale, IMacroState wms)
		{
			java.util.HashMap attributes = new java.util.HashMap();
			attributes.put("select", tag.getNode());
			attributes.put("datasource", tag.getDatasource());
			OutTag outTag = (OutTag) BaseTag.factory(12, attributes, 0, false);
			return evalOut(getQueryMode(tag.getNode(), tag), outTag, stack, locale, wms);
		}
		
		/// <summary>
		/// Returns the evaluated select as a UTF-8 stream. Null gives a container with a null
		/// stream, byte[] is wrapped directly, and other values are formatted as text first. parse
		/// runs in every mode, even though only non-macro modes read its result.
		/// </summary>
		public virtual InputDataContainer getOutStream(OutTag tag, DataSourceNode[] stack, IMacroState state)
		{
			try
			{
				int queryMode = getQueryMode(tag.getNode(), tag);
				System.String query = BaseTag.cleanQuery(tag.getNode(), queryMode);
				System.String type = tag.getAttribute("type");
				ParsedQuery parsed = null;
				object result;
				try
				{
					parsed = parse(query, stack, queryMode, 1, tag.getAttribute("type"), false);
					if (queryMode == 2)
					{
						result = MacroEvaluator.evaluate(state, "=" + query, null, this, stack, java.util.Locale.getDefault(), abstractDataSource.getProperties());
						if (result != null)
							result = result.ToString();
					}
					else
						result = parsed.getResult(true);
					result = drillDownToVal(result, type);
				}
				finally
				{
					if (parsed != null)
						parsed.close();
				}

				if (result == null)
					return new InputDataContainer(null, "utf-8");
				if (result is byte[])
					return new InputDataContainer(new java.io.ByteArrayInputStream((byte[]) result), "utf-8");
				System.String text = abstractDataSource.getQueryHelper().valueToString(result);
				byte[] bytes = new byte[0];
				if (text != null)
					bytes = Encoding.UTF8.GetBytes(text);
				return new InputDataContainer(new java.io.ByteArrayInputStream(bytes), "utf-8");
			}
			catch (DataSourceException ex)
			{
				abstractDataSource.SetDseProps(ex, tag, stack);
				throw;
			}
		}
		
		/// <summary>
		/// Mode 2 evaluates a macro and tests its result with isExistingNode. Other modes ask the
		/// parsed query whether its node exists. Errors during evaluation give false, while errors
		/// from parse itself propagate.
		/// </summary>
		public virtual bool isExistingNode(BaseTag tag, DataSourceNode[] stack)
		{
			try
			{
				System.String node = tag.getNode();
				int queryMode = getQueryMode(node, tag);
				System.String query = BaseTag.cleanQuery(node, queryMode);
				ParsedQuery parsed = parse(query, stack, queryMode, 1, tag.getAttribute("type"), false);
				object result = null;
				try
				{
					try
					{
						if (queryMode == 2)
							result = MacroEvaluator.evaluate(null, "=" + query, null, this, stack, java.util.Locale.getDefault(), abstractDataSource.getProperties());
						else if (parsed != null)
							return parsed.nodeExists();
					}
					catch (Exception)
					{
						return false;
					}
				}
				finally
				{
					if (parsed != null)
						parsed.close();
				}
				return isExistingNode(result);
			}
			catch (DataSourceException ex)
			{
				abstractDataSource.SetDseProps(ex, tag, stack);
				throw;
			}
		}
		
		public virtual bool isIf(IfTag tag, DataSourceNode[] stack, IMacroState macroState)
		{
			if (log.isDebugEnabled())
				log.debug("isIf( " + tag.safeToText() + ")");
			return _isIf(tag, stack, macroState);
		}
		
		/// <summary>
		/// The var is pushed even when nothing gets registered, so that each endSwitch pops the
		/// entry of its own switch.
		/// </summary>
		public virtual bool addSwitch(SwitchTag tag, DataSourceNode[] stack)
		{
			try
			{
				if (log.isDebugEnabled())
					log.debug("addSwitch( " + tag.safeToText() + ")");
				System.String var = tag.getAttribute("var");
				System.String node = tag.getNode();
				switchNames.add(var != null ? var : "");
				if (var != null && var.Length > 0 && node != null && node.Length > 0)
					return _addQuery(tag, stack, true);
				return false;
			}
			catch (DataSourceException ex)
			{
				abstractDataSource.SetDseProps(ex, tag, stack);
				throw;
			}
		}
		
		public virtual bool isCase(CaseTag tag, DataSourceNode[] stack, IMacroState macroState)
		{
			return _isIf(tag, stack, macroState);
		}
		
		/// <summary>
		/// Pops the innermost switch name and removes its query, so nested switches unwind in
		/// order. An empty name leaves the queries map untouched.
		/// </summary>
		public virtual void endSwitch(EndSwitchTag tag, DataSourceNode[] stack)
		{
			System.String name = (System.String) switchNames.remove(switchNames.size() - 1);
			if (name == null || name.Length == 0)
				return;
			abstractDataSource.queries.remove(name);
		}
		
		/// <summary>
		/// Builds the iterator for a forEach and keeps it in it. Mode 0 iterates the query's result
		/// set directly. Other modes wrap the evaluated value in a LiteralDataSource and iterate
		/// that.
		/// </summary>
		public virtual DataSourceIterator iterator(ForEachTag tag, DataSourceNode[] stack)
		{
			ParsedQuery parsed = null;
			AbstractDataSourceNode node = this;
			// Climbs out of literal nodes whose root has a parent node, so a loop nested in a
			// literal loop queries the enclosing real data source.
			while (node.isLiteralDataSourceNode() && node.abstractDataSource.getRootNode().isLiteralDataSourceNode() && ((LiteralDataSourceNode) node.abstractDataSource.getRootNode()).getParentDataSourceNode() != null)
				node = ((LiteralDataSourceNode) node.abstractDataSource.getRootNode()).getParentDataSourceNode();

			try
			{
				int queryMode = node.getQueryMode(tag.getNode(), tag);
				System.String query = BaseTag.cleanQuery(tag.getNode(), queryMode);
				if (queryMode == 0)
				{
					// A single "${x}" with no further "${" is parsed with return type 0, and any
					// other text with return type 1.
					if (query.StartsWith("${", StringComparison.Ordinal) && query.EndsWith("}", StringComparison.Ordinal) && !query.Substring(2).Contains("${"))
						parsed = node.parse(query, stack, queryMode, 0, tag.getAttribute("type"), false);
					else
						parsed = node.parse(query, stack, queryMode, 1, tag.getAttribute("type"), false);
					data = parsed.getResultSet(true);
					// Cleared so the finally block does not close the query whose result set the
					// iterator now reads.
					parsed = null;
					it = node.makeDataSourceIterator(tag, stack, data);
					return it;
				}

				object result;
				if (queryMode == 2)
				{
					parsed = node.parse(query, stack, queryMode, 0, tag.getAttribute("type"), false);
					result = MacroEvaluator.evaluate(null, "=" + query, null, node, stack, java.util.Locale.getDefault(), abstractDataSource.getProperties());
					if (parsed != null && result == null)
					{
						TRAP.trap();
						result = parsed.getResult(true);
					}
				}
				else
				{
					parsed = node.parse(query, stack, queryMode, 0, tag.getAttribute("type"), false);
					result = parsed.getResult(true);
				}
				// The value becomes a literal data source whose parent is the node, and the loop
				// iterates that source's root.
				LiteralDataSource literal = new LiteralDataSource(result, abstractDataSource.getQueryHelper(), node);
				LiteralDataSourceNode root = (LiteralDataSourceNode) literal.getRootNode();
				it = root.makeDataSourceIterator(tag, stack, root.createResultSet());
				return it;
			}
			catch (DataSourceException ex)
			{
				abstractDataSource.SetDseProps(ex, tag, stack);
				throw;
			}
			finally
			{
				if (parsed != null)
					parsed.close();
			}
		}
		
		public virtual DataSourceIterator getIterator()
		{
			return it;
		}
		
		/// <summary>
		/// Only drops the result set reference. The set itself is not closed here.
		/// </summary>
		public virtual void close()
		{
			this.data = null;
		}
		
		/// <summary>
		/// Chart data is built by ChartDataImpl from this node, the tag, the stack and the
		/// provider's properties.
		/// </summary>
		public virtual IChartDataSet getData(ChartTag tag, DataSourceNode[] stack, java.util.Locale locale)
		{
			ChartDataImpl chartData = new ChartDataImpl(this, tag, stack, locale, getDataSourceProvider().getProperties());
			return chartData.getData();
		}
		
		public virtual System.Object getCursor()
		{
			return this.resultRow;
		}
		
		/// <summary>
		/// Falls back to a mode-1 parse when getEquationData returns nothing or a single null. If
		/// anything throws, the ParsedQuery object itself is returned as the only element.
		/// </summary>
		public virtual object[] getVariableValue(System.String variable, DataSourceNode[] stack, java.util.Locale locale)
		{
			try
			{
				object[] values = getEquationData(variable, stack, locale);
				if (values.Length == 1 && values[0] == null || values.Length == 0)
				{
					ParsedQuery parsed = parse(variable, stack, 1, 1, evaluateAsBitMap ? "BITMAP" : "", false);
					object value = parsed.getResult(false);
					parsed.close();
					return new object[] { value };
				}
				return values;
			}
			catch (Exception)
			{
				return new object[] { parse(variable, stack, 1, 1, "", false) };
			}
		}
		
		/// <summary>
		/// This base node has no debug state and returns null.
		/// </summary>
		public virtual net.obteren.debug.DebugDatasourceState getDatasourceState(DataSourceNode[] stack)
		{
			return null;
		}
	}
}
