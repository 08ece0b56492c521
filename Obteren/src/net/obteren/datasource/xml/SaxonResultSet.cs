/*
 * Runs an XPath query through Saxon against one XML document and exposes the matching items as
 * rows for the data-source layer. The constructor evaluates the query at once and keeps the
 * matches in a list, so the row-returning methods and the row iterator only wrap stored items in
 * SaxonResultRow objects that share the same document, compiler and query text. A trailing " order
 * by " clause is either folded into an XPath sort() call or applied afterwards with
 * NodeComparator. Query parameters are bound as XPath variables $p1, $p2 and so on.
 */
using System;
using ikvm.extensions;
using ikvm.@internal;
using java.lang;
using java.util;
using java.util.function;
using net.sf.saxon.s9api;
using net.sf.saxon.tree.util;
using net.obteren.datasource.abstract_datasource;
using net.obteren.env;
using net.obteren.util;
using net.obteren.util.datetime;
using net.obteren.util.number;

namespace net.obteren.datasource.xml
{
	public class SaxonResultSet : IDataSourceResultSet
	{
		/// <summary>
		/// Holds the XdmItem matches in result order; it is filled once in the constructor and read
		/// by every other member.
		/// </summary>
		private ArrayList nodes;

		private string query;

		private XdmNode xmlDocument;

		private XPathCompiler xPath;

		private static Logger log;

		static SaxonResultSet()
		{
			log = Logger.getLogger(ClassLiteral<SaxonResultSet>.Value);
		}

		/// <summary>
		/// The fields must be assigned before getQueryResults runs, because evaluateQuery reads
		/// xPath and xmlDocument.
		/// </summary>
		protected internal SaxonResultSet(XdmNode document, string query, XPathCompiler xpath, List @params)
			: base()
		{
			this.query = query;
			xPath = xpath;
			xmlDocument = document;
			nodes = getQueryResults(query, @params);
		}

		public virtual string getResultSetQuery()
		{
			return query;
		}

		/// <summary>
		/// Each call builds a new row for the first match; an empty result gives null.
		/// </summary>
		public virtual IDataSourceResultRow getFirst()
		{
			if (nodes.size() < 1)
			{
				return null;
			}
			return new SaxonResultRow((XdmItem)nodes.get(0), xmlDocument, xPath, query);
		}

		public virtual ArrayList getQueryResults()
		{
			return nodes;
		}

		/// <summary>
		/// Splits off the " order by " suffix, evaluates the query, and then sorts the collected
		/// items in memory when the sort could not be put into the XPath itself.
		/// </summary>
		private ArrayList getQueryResults(string select, List parameters)
		{
			ArrayList results = new ArrayList();
			XdmValue value = null;
			string orderBy = "";
			if (select.Contains(" order by "))
			{
				orderBy = select.Substring(select.IndexOf(" order by ", StringComparison.Ordinal) + 10).Trim();
				select = select.Substring(0, select.IndexOf(" order by ", StringComparison.Ordinal)).Trim();
			}
			// The select text is substituted into this format, which stays "%s" unless a sort
			// wrapper is built.
			string queryFormat = "%s";
			if (!StringUtils.isNullOrEmpty(orderBy))
			{
				bool hasAscending = false;
				bool hasDescending = false;
				StringBuilder sortKeys = new StringBuilder();
				// Each comma-separated key becomes a "$node/key" sort key with its ascending or
				// descending suffix removed; a key with no suffix counts as ascending.
				string[] keys = orderBy.Split(',');
				for (int i = 0; i < keys.Length; i++)
				{
					string key = keys[i].Trim();
					string lowerKey = key.ToLower();
					if (lowerKey.EndsWith("descending", StringComparison.Ordinal))
					{
						sortKeys.append("$node/").append(key.Substring(0, key.Length - 10))
							.append(", ");
						hasDescending = true;
					}
					else if (lowerKey.EndsWith("ascending", StringComparison.Ordinal))
					{
						sortKeys.append("$node/").append(key.Substring(0, key.Length - 9))
							.append(", ");
						hasAscending = true;
					}
					else
					{
						sortKeys.append("$node/").append(key).append(", ");
						hasAscending = true;
					}
				}
				// When every key has the same direction, the sort goes into XPath: "//item order
				// by price descending" gives "sort(//item, (), function($node) { $node/price }) =>
				// reverse()". Clearing orderBy then skips the in-memory sort; keys with mixed
				// directions keep orderBy for that later step.
				if (!hasAscending || !hasDescending)
				{
					sortKeys.delete(sortKeys.length() - 2, sortKeys.length());
					queryFormat = new StringBuilder().append("sort(%s, (), function($node) { ").append(sortKeys.toString()).append(" })")
						.toString();
					if (hasDescending)
					{
						queryFormat = new StringBuilder().append(queryFormat).append(" => reverse()").toString();
					}
					orderBy = "";
				}
				else
				{
					TRAP.trap();
				}
			}
			// A failed whole-query evaluation is retried part by part only when the select
			// contains a comma; setting comma to -1 after success skips that retry.
			int comma = select.IndexOf(',');
			try
			{
				value = evaluateQuery(java.lang.String.format(queryFormat, new object[1] { select }), parameters);
				comma = -1;
			}
			catch (SaxonApiException ex)
			{
				if (comma == -1)
				{
					log.warn(new StringBuilder().append("Query '").append(select).append("' threw exception: ")
						.append(ex.getMessage())
						.toString(), ex);
					throw;
				}
			}
			if (comma != -1)
			{
				string part = select.Substring(0, comma);
				string rest = select.Substring(comma + 1);
				// Evaluates each comma-separated part in turn. Before moving on, the first item of
				// each part except the last is added; for "a,b", the first item of a is added
				// here, and all items of b are added below.
				while (!part.Equals(""))
				{
					try
					{
						TRAP.trap();
						value = evaluateQuery(java.lang.String.format(queryFormat, new object[1] { part }), parameters);
					}
					catch (SaxonApiException ex)
					{
						log.warn(new StringBuilder().append("Query '").append(part).append("' from (")
							.append(select)
							.append(") threw exception: ")
							.append(ex.getMessage())
							.toString(), ex);
						throw;
					}
					TRAP.trap();
					comma = rest.IndexOf(',');
					if (comma != -1)
					{
						part = rest.Substring(0, comma);
						rest = rest.Substring(comma + 1);
					}
					else
					{
						part = rest;
						rest = "";
					}
					if (!part.Equals("") && value != null)
					{
						results.add(value.itemAt(0));
					}
				}
			}
			// value holds the last successful evaluation, so all of its items are appended after
			// any first items collected above.
			if (value != null)
			{
				for (int index = 0; index < value.size(); index++)
				{
					results.add(value.itemAt(index));
				}
				if (!StringUtils.isNullOrEmpty(orderBy))
				{
					string[] sortKeys = orderBy.Split(',');
					// Sorts by the keys from last to first; List.sort is stable, so the first key
					// ends up as the main order and later keys break ties.
					for (int index = sortKeys.Length - 1; index >= 0; index--)
					{
						string key = sortKeys[index].Trim();
						bool byAttribute = false;
						if (key.StartsWith("@", StringComparison.Ordinal))
						{
							key = key.Substring(1);
							byAttribute = true;
						}
						bool descending = false;
						if (key.ToLower().Contains("descending"))
						{
							descending = true;
							// The -1 also removes the space before the word, so "price descending"
							// becomes "price".
							int end = key.ToLower().IndexOf("descending", StringComparison.Ordinal) - 1;
							key = key.Substring(0, end);
						}
						else if (key.ToLower().Contains("ascending"))
						{
							int end = key.ToLower().IndexOf("ascending", StringComparison.Ordinal) - 1;
							key = key.Substring(0, end);
						}
						if (key.Contains(":"))
						{
							// A "def:" prefix is removed, so "def:price" sorts by "price".
							string[] parts = key.Split(':');
							if (parts[0].Equals("def"))
							{
								key = parts[1];
							}
							else
							{
								TRAP.trap();
							}
							key = key.Trim();
						}
						sortNodes(results, key, byAttribute, descending);
					}
				}
			}
			return results;
		}

		/// <summary>
		/// Compiles the query each time, sets the document as the context item, and binds each
		/// parameter in list order as $p1, $p2 and so on.
		/// </summary>
		private XdmValue evaluateQuery(string select, List parameters)
		{
			XPathExecutable executable = xPath.compile(select);
			XPathSelector selector = executable.load();
			selector.setContextItem(xmlDocument);
			for (int i = 0; i < parameters.size(); i++)
			{
				XdmAtomicValue atomicValue = SaxonQueryHelper.createAtomicValue(parameters.get(i));
				// A parameter that SaxonQueryHelper cannot turn into an atomic value stops the
				// query with a DataSourceException carrying code 5.
				if (atomicValue == null)
				{
					log.error(new StringBuilder().append("Could not convert param of type ").append(parameters.get(i).getClass().getTypeName())
						.toString());
					string message = new StringBuilder().append("Could not convert param of type ").append(parameters.get(i).getClass().getTypeName())
						.toString();
					throw new DataSourceException(message, select, 5);
				}
				selector.setVariable(new QName(new StringBuilder().append("p").append(i + 1).toString()), atomicValue);
			}
			return selector.evaluate();
		}

		/// <summary>
		/// Sorts the list in place with NodeComparator, reversed when descending is set.
		/// </summary>
		private void sortNodes(ArrayList nodeList, string path, bool byAttribute, bool descending)
		{
			Comparator comparator = new NodeComparator(byAttribute, path);
			if (descending)
			{
				comparator = Collections.reverseOrder(comparator);
			}
			nodeList.sort(comparator);
		}

		/// <summary>
		/// Runs the query again over the whole document and returns the node path of the first item
		/// whose string value equals that of the first stored match. If there are no matches, or
		/// none of the new items is equal, the query text is returned unchanged.
		/// </summary>
		public virtual string getUniquePath(string query)
		{
			if (query.Contains(" order by "))
			{
				query = query.Substring(0, query.IndexOf(" order by ", StringComparison.Ordinal));
				if (query.StartsWith("@", StringComparison.Ordinal))
				{
					query = query.Substring(1);
				}
			}
			if (!nodes.isEmpty())
			{
				XdmValue value = xPath.evaluate(query, xmlDocument);
				Iterator iterator = value.iterator();
				while (iterator.hasNext())
				{
					XdmItem item = (XdmItem)iterator.next();
					if (item.getStringValue().Equals(((XdmItem)nodes.get(0)).getStringValue()))
					{
						return Navigator.getPath(((XdmNode)item).getUnderlyingNode());
					}
				}
			}
			return query;
		}

		public virtual bool isEmpty()
		{
			if (nodes.size() > 0)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Holds no resources, so there is nothing to release.
		/// </summary>
		public virtual void close()
		{
		}

		/// <summary>
		/// Rows are built lazily, one per call to next.
		/// </summary>
		public virtual Iterator getRowIterator()
		{
			return new RowIterator(this, nodes.iterator());
		}

		private bool isValidQuery(string select)
		{
			return StringUtils.isXPathSelect(select, false);
		}

		/// <summary>
		/// Orders two items by a value reached from each through the sort path: an attribute, the
		/// node itself, a child, or a slash-separated path.
		/// </summary>
		internal class NodeComparator : java.lang.Object, Comparator
		{
			private static readonly bool assertionsDisabled = !ClassLiteral<SaxonResultSet>.Value.desiredAssertionStatus();

			private readonly bool byAttribute;

			private readonly string sortPath;

			internal NodeComparator(bool byAttribute, string sortPath)
			{
				this.byAttribute = byAttribute;
				this.sortPath = sortPath;
			}

			/// <summary>
			/// Compares two attribute values by ordinal order; if either node lacks the attribute,
			/// the pair counts as equal.
			/// </summary>
			private int compareByAttr(XdmNode left, XdmNode right, string attribute)
			{
				string leftValue = left.getAttributeValue(new QName(attribute));
				string rightValue = right.getAttributeValue(new QName(attribute));
				if (leftValue != null && rightValue != null)
				{
					return string.CompareOrdinal(leftValue, rightValue);
				}
				return 0;
			}

			public virtual int compare(XdmItem a, XdmItem b)
			{
				if (a is XdmNode && b is XdmNode)
				{
					XdmNode left = (XdmNode)a;
					XdmNode right = (XdmNode)b;
					if (byAttribute)
					{
						return compareByAttr(left, right, sortPath);
					}
					XdmSequenceIterator leftIterator;
					XdmSequenceIterator rightIterator;
					// "." compares the nodes' own string values through a self-axis iterator
					// matched on each node's local name.
					if (sortPath.Equals("."))
					{
						leftIterator = left.axisIterator(Axis.SELF, new QName(left.getNodeName().getLocalName()));
						rightIterator = right.axisIterator(Axis.SELF, new QName(right.getNodeName().getLocalName()));
					}
					else if (sortPath.Contains("/"))
					{
						string remaining = sortPath;
						// Walks every step before the last slash: ".." moves both nodes to their
						// parents, and any other step moves to the first child of that name. If
						// either side has no such child, the pair counts as equal.
						while (remaining.Contains("/"))
						{
							string step = remaining.Substring(0, remaining.IndexOf('/'));
							if (step.Equals(".."))
							{
								left = left.getParent();
								right = right.getParent();
							}
							else
							{
								XdmSequenceIterator leftStep = left.axisIterator(Axis.CHILD, new QName(step));
								XdmSequenceIterator rightStep = right.axisIterator(Axis.CHILD, new QName(step));
								if (!leftStep.hasNext() || !rightStep.hasNext())
								{
									return 0;
								}
								left = (XdmNode)leftStep.next();
								right = (XdmNode)rightStep.next();
							}
							remaining = remaining.Substring(remaining.IndexOf('/') + 1);
						}
						// A final step such as "@id" in "item/@id" compares attributes of the
						// nodes the walk reached.
						if (remaining.StartsWith("@", StringComparison.Ordinal))
						{
							return compareByAttr(left, right, remaining.Substring(1));
						}
						leftIterator = left.axisIterator(Axis.CHILD, new QName(remaining));
						rightIterator = right.axisIterator(Axis.CHILD, new QName(remaining));
					}
					else
					{
						// A single name is resolved as a QName against each node, so a prefix in
						// it uses that node's namespace bindings.
						leftIterator = left.axisIterator(Axis.CHILD, new QName(sortPath, left));
						rightIterator = right.axisIterator(Axis.CHILD, new QName(sortPath, right));
					}
					// The first matching child on each side is compared as numbers if both parse,
					// then as IxriZa values if both parse, and otherwise as ordinal text. For "9"
					// and "10", this puts 9 first, while text order would put "10" first.
					if (leftIterator.hasNext() && rightIterator.hasNext())
					{
						string leftText = leftIterator.next().getStringValue();
						string rightText = rightIterator.next().getStringValue();
						Number leftNumber = NumberUtils.tryParse(leftText, null);
						Number rightNumber = NumberUtils.tryParse(rightText, null);
						if (leftNumber != null && rightNumber != null)
						{
							return NumberUtils.compare(leftNumber, rightNumber, false);
						}
						IxriZa leftDate = IxriZa.tryParse(leftText);
						IxriZa rightDate = IxriZa.tryParse(rightText);
						if (leftDate != null && rightDate != null)
						{
							return leftDate.compareTo(rightDate);
						}
						return string.CompareOrdinal(leftText, rightText);
					}
					return 0;
				}
				if (!assertionsDisabled && (a == null || b == null))
				{
					throw new AssertionError();
				}
				// Items that are not both nodes are compared by ordinal string value.
				return string.CompareOrdinal(a.getStringValue(), b.getStringValue());
			}

			public virtual int compare(object a, object b)
			{
				return compare((XdmItem)a, (XdmItem)b);
			}

			/// <summary>
			/// These overloads pass the Comparator default methods through to the shared helper
			/// implementations.
			/// </summary>
			public virtual Comparator thenComparing(Comparator other)
			{
				return Comparator.__DefaultMethods.thenComparing(this, other);
			}

			public virtual Comparator reversed()
			{
				return Comparator.__DefaultMethods.reversed(this);
			}

			public virtual Comparator thenComparing(Function keyExtractor, Comparator keyComparator)
			{
				return Comparator.__DefaultMethods.thenComparing(this, keyExtractor, keyComparator);
			}

			public virtual Comparator thenComparing(Function keyExtractor)
			{
				return Comparator.__DefaultMethods.thenComparing(this, keyExtractor);
			}

			public virtual Comparator thenComparingInt(ToIntFunction keyExtractor)
			{
				return Comparator.__DefaultMethods.thenComparingInt(this, keyExtractor);
			}

			public virtual Comparator thenComparingLong(ToLongFunction keyExtractor)
			{
				return Comparator.__DefaultMethods.thenComparingLong(this, keyExtractor);
			}

			public virtual Comparator thenComparingDouble(ToDoubleFunction keyExtractor)
			{
				return Comparator.__DefaultMethods.thenComparingDouble(this, keyExtractor);
			}

			bool Comparator.equals(object obj)
			{
				return Equals(obj);
			}
		}

		internal class RowIterator : Iterator
		{
			private Iterator it;

			private readonly SaxonResultSet owner;

			internal RowIterator(SaxonResultSet owner, Iterator it)
			{
				this.owner = owner;
				this.it = it;
			}

			/// <summary>
			/// Each step wraps the next stored item in a new row that shares the owner's document,
			/// compiler and query.
			/// </summary>
			public virtual object next()
			{
				XdmItem item = (XdmItem)it.next();
				return new SaxonResultRow(item, owner.xmlDocument, owner.xPath, owner.query);
			}

			/// <summary>
			/// Removes the item from the owner's stored list, so later calls to getFirst, isEmpty
			/// and getRowIterator no longer see it.
			/// </summary>
			public virtual void remove()
			{
				it.remove();
			}

			public virtual bool hasNext()
			{
				return it.hasNext();
			}

			public virtual void forEachRemaining(Consumer action)
			{
				Iterator.__DefaultMethods.forEachRemaining(this, action);
			}
		}
	}
}
