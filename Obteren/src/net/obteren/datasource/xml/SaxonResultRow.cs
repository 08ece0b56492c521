/*
 * Wraps at most one Saxon XDM item (a node or an atomic value) produced by an XPath query,
 * together with the source document, the XPath compiler and the query text. getFieldNames lists
 * the item's attributes and child elements, and getFieldEx resolves a field name in one of two
 * ways: it evaluates names containing "@" or ".." as XPath, and it walks other names through child
 * elements along slash-separated segments. An ambiguous match, or mode 0, yields a path string
 * built by getUniquePath instead of a value. Typed xs:date and xs:dateTime values are passed
 * through IxriZa.parse before being returned.
 */
#pragma warning disable 1591

namespace net.obteren.datasource.xml
{
	using System;
	using List = java.util.List;
	using ArrayList = java.util.ArrayList;
	using Iterator = java.util.Iterator;
	using Map = java.util.Map;
	using HashMap = java.util.HashMap;
	using DataSourceException = net.obteren.env.DataSourceException;
	using Logger = net.obteren.env.Logger;
	using TRAP = net.obteren.env.TRAP;
	using IxriZa = net.obteren.util.datetime.IxriZa;
	using StringUtils = net.obteren.util.StringUtils;
	using Navigator = net.sf.saxon.tree.util.Navigator;
	using SaxonApiException = net.sf.saxon.s9api.SaxonApiException;
	using Axis = net.sf.saxon.s9api.Axis;
	using QName = net.sf.saxon.s9api.QName;
	using XdmAtomicValue = net.sf.saxon.s9api.XdmAtomicValue;
	using XdmEmptySequence = net.sf.saxon.s9api.XdmEmptySequence;
	using XdmItem = net.sf.saxon.s9api.XdmItem;
	using XdmNode = net.sf.saxon.s9api.XdmNode;
	using XdmNodeKind = net.sf.saxon.s9api.XdmNodeKind;
	using XdmSequenceIterator = net.sf.saxon.s9api.XdmSequenceIterator;
	using XdmValue = net.sf.saxon.s9api.XdmValue;
	using DataSourceResultRow = net.obteren.datasource.abstract_datasource.DataSourceResultRow;
	using FieldResult = net.obteren.datasource.abstract_datasource.FieldResult;

		public class SaxonResultRow : DataSourceResultRow
	{
		private static Logger log = Logger.getLogger(typeof(SaxonResultRow));

		/// <summary>
		/// Holds zero or one item, because the constructor adds only a non-null item; every reader
		/// looks at index 0.
		/// </summary>
		private List nodes;

		private XdmNode xmlDocument = null;

		public virtual XdmNode getXmlDocument()
		{
			return this.xmlDocument;
		}

		private net.sf.saxon.s9api.XPathCompiler xPath;

		private string query;

		/// <summary>
		/// A null item leaves the list empty, so getValue then returns null and getUniquePath
		/// returns the query text.
		/// </summary>
		internal SaxonResultRow(XdmItem xdmItem, XdmNode xdmDocument, net.sf.saxon.s9api.XPathCompiler xPath, string query)
		{
			nodes = new ArrayList();
			xmlDocument = xdmDocument;
			if (null != xdmItem)
			{
				nodes.add(xdmItem);
			}
			this.xPath = xPath;
			this.query = query;
		}

		/// <summary>
		/// An out-of-range index is logged and yields null rather than an exception, so callers
		/// must handle a null item.
		/// </summary>
		public virtual XdmItem getNode(int i)
		{
			if (0 <= i && i < nodes.size())
			{
				return (XdmItem) nodes.get(i);
			}
			log.error(java.lang.String.format("Index out of bounds: getNode(%d)", new object[] { java.lang.Integer.valueOf(i) }));
			return (null);
		}

		public override string getUniquePath()
		{
			// Trims an " order by " clause and writes the shorter text back into the field, so
			// later getQuery calls see it too. For example "@id order by @id" becomes "@id" and
			// then "id"; the leading "@" is only dropped when an order clause was present.
			if (query.Contains(" order by "))
			{
				query = query.Substring(0, query.IndexOf(" order by "));
				if (query.StartsWith("@"))
				{
					query = query.Substring(1);
				}
			}

			if (nodes.isEmpty())
			{
				return query;
			}

			if (nodes.get(0) is XdmNode)
			{
				// For a node item, the absolute path comes straight from the Navigator, in URI
				// form.
				return Navigator.getAbsolutePath(((XdmNode) nodes.get(0)).getUnderlyingNode()).getPathUsingUris();
			}
			// For an atomic item, the query is re-run against the whole document, and the path of
			// the first node whose string form equals the item's string is returned. If none
			// matches, the query itself is returned.
			try
			{
				XdmValue result = xPath.evaluate(query, xmlDocument);
				Iterator iter = result.iterator();
				while (iter.hasNext())
				{
					XdmItem item = (XdmItem) iter.next();
					if (item is XdmNode)
					{
						Object obj = nodes.get(0);
						if (obj != null && item.ToString().Equals(obj.ToString()))
						{
							return Navigator.getAbsolutePath(((XdmNode) item).getUnderlyingNode()).ToString();
						}
					}
				}
			}
			catch (SaxonApiException ex)
			{
				log.error(ex);
				throw new DataSourceException("Failed to evaluate query " + query + ".", DataSourceException.INVALID_SELECT);
			}

			return (query);
		}

		/// <summary>
		/// Both xs:date and xs:dateTime go through the same parser; parse failures become a
		/// DataSourceException with code 1, and values of any other type come back unchanged.
		/// </summary>
		private Object convertToDateIfNeeded(Object nodeValue, QName valueName)
		{
			if (valueName.Equals(QName.XS_DATE))
			{
				try
				{
					return IxriZa.parse(nodeValue);
				}
				catch (Exception exc)
				{
					throw new DataSourceException("Failed to parse date on select " + getQuery(), exc, 1);
				}
			}
			else if (valueName.Equals(QName.XS_DATE_TIME))
			{
				try
				{
					return IxriZa.parse(nodeValue);
				}
				catch (Exception exc)
				{
					throw new DataSourceException("Failed to parse date on select " + getQuery(), exc, 1);
				}
			}
			return (nodeValue);
		}

		public override string getQuery()
		{
			return query;
		}

		/// <summary>
		/// Builds names in this order: the item's own name (unless it is a text node), then each
		/// attribute prefixed with "@", then each named child. Unnamed children such as text nodes
		/// are skipped, and an atomic item contributes "".
		/// </summary>
		public override string[] getFieldNames()
		{
			ArrayList nodeNames = new ArrayList();

			Iterator iter = nodes.iterator();
			while (iter.hasNext())
			{
				XdmItem xdmItem = (XdmItem) iter.next();
				if (!(xdmItem is XdmNode))
				{
					nodeNames.add("");
					continue;
				}
				XdmNode xdmNode = (XdmNode) xdmItem;
				if (!xdmNode.getNodeKind().Equals(XdmNodeKind.TEXT))
				{
					nodeNames.add(xdmNode.getNodeName());
				}

				XdmSequenceIterator xsi = xdmNode.axisIterator(Axis.ATTRIBUTE);
				while (xsi.hasNext())
				{
					XdmItem xdmchild = xsi.next();
					if (xdmchild is XdmNode && ((XdmNode) xdmchild).getNodeName() != null)
					{
						nodeNames.add("@" + ((XdmNode) xdmchild).getNodeName());
					}
				}
				xsi.close();
				xsi = xdmNode.axisIterator(Axis.CHILD);
				while (xsi.hasNext())
				{
					XdmItem xdmchild = xsi.next();
					if (xdmchild is XdmNode && ((XdmNode) xdmchild).getNodeName() != null)
					{
						nodeNames.add(((XdmNode) xdmchild).getNodeName());
					}
				}
				xsi.close();
				// Falls back to the node's own name when nothing else was found; for an unnamed
				// node this adds null.
				if (nodeNames.size() == 0)
				{
					nodeNames.add(xdmNode.getNodeName());
				}
			}
			string[] names = new string[nodeNames.size()];
			for (int i = 0; i < nodeNames.size(); i++)
			{
				// Null names are left as null entries in the returned array.
				if (nodeNames.get(i) != null)
				{
					names[i] = nodeNames.get(i).ToString();
				}
			}
			return names;
		}

		public override FieldResult getFieldEx(string fieldName, int mode, string tagType)
		{
			string suffix = "";
			XdmItem node = getNode(0);
			string originalFieldName = fieldName;

			if (fieldName != null)
			{
				//	Text
				if (node is XdmAtomicValue && StringUtils.isNullOrEmpty(fieldName))
				{
					return new FieldResult(((XdmAtomicValue) node).getValue(), 1);
				}
				if (fieldName.Contains("@") || fieldName.Contains(".."))
				{
					//	Evaluate XPath query to get attribute value.
					XdmItem nodeItem = (XdmItem) nodes.get(0);
					XdmValue result;
					try
					{
						// The expression is evaluated relative to the row's item, so "@id" reads
						// that item's attribute and ".." reads its parent.
						result = xPath.evaluate(fieldName, nodeItem);
					}
					catch (Exception exc)
					{
						throw new DataSourceException("Could not evaluate attribute field: " + fieldName, exc, 8);
					}

					if (result.size() > 0)
					{
						try
						{
							// A typed value is returned only when the result is itself a single
							// node whose name matches the field name, with or without "@".
							// Otherwise the string value of the first result item is used.
							if (result is XdmNode)
							{
								XdmNode xdmNode = (XdmNode) result;
								string name = xdmNode.getNodeName().ToString();
								if (fieldName.Equals(name) || fieldName.Equals("@" + name))
								{
									Object nodeValue = ((XdmAtomicValue) xdmNode.getTypedValue()).getValue();
									QName valueName = ((XdmAtomicValue) xdmNode.getTypedValue()).getPrimitiveTypeName();
									nodeValue = convertToDateIfNeeded(nodeValue, valueName);
									return new FieldResult(nodeValue, 1);
								}
							}
						}
							catch (Exception)
						{
							TRAP.trap();
						}
						// Any failure in the typed path is trapped and falls back to this string
						// value; an empty result falls through to the element walk below.
						return new FieldResult(result.itemAt(0).getStringValue(), 1);
					}
				}

				//	The result to return
				Object content = null;

				//	Parse query into tokens
				int nextSlash = fieldName.IndexOf('/');
				ArrayList elements = new ArrayList();
				ArrayList chain = new ArrayList();
				int nextIndex = 0;
				while (nextSlash != -1)
				{
					string token = fieldName.Substring(0, nextSlash);
					// in case of default namespace with "def:"
					if (token.Contains(":"))
					{
						token = token.Split(':') [1];
					}
					elements.add(token);
					fieldName = fieldName.Substring(nextSlash + 1);
					nextSlash = fieldName.IndexOf('/');
				}
				elements.add(fieldName);
				//	Check first node, return atomic value
				for (int i = 0; node != null && i < node.size(); i++)
				{
					// The node itself matches when its name equals the last segment; its typed
					// value is then returned directly.
					if (node is XdmNode && ((XdmNode) node).getNodeName() != null && ((XdmNode) node).getNodeName().ToString().Equals(fieldName))
					{
						Object nodeValue;
						QName valueName;
						try
						{
							nodeValue = ((XdmAtomicValue) ((XdmNode) node).getTypedValue()).getValue();
							valueName = ((XdmAtomicValue) ((XdmNode) node).getTypedValue()).getPrimitiveTypeName();
						}
						catch (SaxonApiException exc)
						{
							throw new DataSourceException("Could not get field: " + fieldName, exc, DataSourceException.UNKNOWN);
						}
						nodeValue = convertToDateIfNeeded(nodeValue, valueName);
						TRAP.trap();
						return new FieldResult(nodeValue, 1);
					}
					else if (!node.itemAt(i).isAtomicValue())
					{
						//	Iterate through all nodes
						//		Iterate through children searching for match.
						XdmSequenceIterator iter = ((XdmNode) node).axisIterator(Axis.CHILD);
						string token = fieldName;
						// in case of default namespace with "def:"
						if (token.Contains("def:"))
						{
							token = token.Split(':') [1];
						}
						while (iter.hasNext())
						{
							XdmNode child = (XdmNode) iter.next();
							// String.valueOf turns a missing name into the text "null", which is
							// why the wildcard test excludes it.
							string childName = java.lang.String.valueOf(child.getNodeName());
							if (nextIndex == elements.size() - 1)
							{
								bool wildCard = token.Equals("*") && !StringUtils.isNullOrEmpty(childName) && !childName.Equals("null");
								if (wildCard || token.Equals(childName))
								{
									// add for only one case
									chain.add(child);
								}
							}
							if ((nextIndex < elements.size() - 1) && elements.size() > 1)
							{
								if (((string) elements.get(nextIndex)).Equals(childName))
								{
									iter = child.axisIterator(Axis.CHILD);
									nextIndex++;
								}
							}
						}
					}
				}

				// More than one match, a multi-item row, or mode 0 returns a reference instead of
				// a value: the row's unique path, then "/", then the original field name, with
				// mode 0.
				if (chain.size() > 1 || (nodes.size() > 0 && ((XdmItem) nodes.get(0)).size() > 1) || mode == 0)
				{
					return new FieldResult(getUniquePath() + '/' + originalFieldName + suffix, 0);
				}

				// Exactly one match: its atomic or typed value is date-converted and returned with
				// mode 1.
				if (!chain.isEmpty())
				{
					XdmItem chainItem = (XdmItem) chain.get(0);
					QName valueName;
					if (chainItem.isAtomicValue())
					{
						content = ((XdmAtomicValue) chainItem).getValue();
						valueName = ((XdmAtomicValue) chainItem).getPrimitiveTypeName();
					}
					else
					{
						try
						{
							XdmAtomicValue newChainValue = ((XdmAtomicValue) ((XdmNode) chainItem).getTypedValue());
							content = newChainValue.getValue();
							valueName = newChainValue.getPrimitiveTypeName();
						}
						catch (SaxonApiException exc)
						{
							throw new DataSourceException("Failed to get field " + originalFieldName, exc, 1);
						}
					}
					content = convertToDateIfNeeded(content, valueName);
					mode = 1;
				}
				// With no match, the row's string value is used only if it equals the last
				// segment; otherwise content stays null and the caller's mode is returned
				// unchanged.
				if (content == null)
				{
					content = nodes.isEmpty() ? null : ((XdmItem) nodes.get(0)).getStringValue();

					if (!fieldName.Equals(content))
					{
						content = null;
					}
				}
				return new FieldResult(content, mode);
			}
			// A null field name returns the row's path with mode 0.
			return new FieldResult(getUniquePath(), 0);
		}

		/// <summary>
		/// Returns the item's typed value. An empty typed value gives null, and a non-atomic typed
		/// value is trapped and gives null. A SaxonApiException falls back to the node's string
		/// value, treated as xs:string.
		/// </summary>
		public override Object getValue(int mode, string tagType)
		{
			if (nodes.size() == 0)
			{
				return (null);
			}

			XdmItem xdmItem = (XdmItem) nodes.get(0);
			QName valueName = null;
			Object value = null;
			if (xdmItem is XdmAtomicValue)
			{
				valueName = ((XdmAtomicValue) xdmItem).getPrimitiveTypeName();
				value = ((XdmAtomicValue) xdmItem).getValue();
			}
			else if (xdmItem is XdmNode)
			{
				try
				{
					XdmValue xmlValue = ((XdmNode) xdmItem).getTypedValue();
					if (xmlValue is XdmAtomicValue)
					{
						valueName = ((XdmAtomicValue) xmlValue).getPrimitiveTypeName();
						value = ((XdmAtomicValue) ((XdmNode) xdmItem).getTypedValue()).getValue();
					}
					else if (xmlValue is XdmEmptySequence)
					{
						//  Changed from empty string to null.
						return (null);
					}
					else TRAP.trap();
				}
				catch (net.sf.saxon.s9api.SaxonApiException)
				{
					//	not an atomic value, assume string
					valueName = QName.XS_STRING;
					value = xdmItem.getStringValue();
				}
			}
			if (value != null)
			{
				return convertToDateIfNeeded(value, valueName);
			}
			TRAP.trap();
			return (null);
		}

		public override FieldResult getFieldEx(int index, int mode, string tagType)
		{
			string[] fieldNames = getFieldNames();
			// Indexes into the current field-name list, so positions follow the order built by
			// getFieldNames; an index past the end throws.
			if (index < fieldNames.Length)
			{
				return (getFieldEx(fieldNames[index], mode, tagType));
			}
			throw new DataSourceException("Could not find field at index " + index, DataSourceException.UNKNOWN);
		}

		public override Map getAllFields()
		{
			HashMap fieldXRef = new HashMap();
			string[] names = getFieldNames();
			// Each field is read in mode 1. A name that throws DataSourceException is skipped, and
			// repeated names, such as several children with one tag, collapse into a single map
			// entry.
			foreach (String name in names)
			{
				try
				{
					Object value = getFieldEx(name, 1, "").getValue();
					fieldXRef.put(name, value);
				}
				catch (DataSourceException)
				{
					TRAP.trap();
				}
			}
			return fieldXRef;
		}
	}

}
#pragma warning restore 1591
