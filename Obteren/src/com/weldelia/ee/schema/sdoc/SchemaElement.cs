/*
 * Base class for schema-document elements, giving the checks and diagnostics that each subclass
 * uses while it validates itself. validateSubtree runs in a fixed order: reject character data,
 * call the validate hook, validate children, then call the postValidate hook. Errors go to the
 * pipeline's error reporter, which is reached through the node factory set by
 * setSchemaNodeFactory. Each error first bumps the error count on the enclosing xs:schema. Helpers
 * resolve QNames against the schema's namespaces, parse final/block and occurrence attributes, and
 * build wildcards. checkContentModel runs a table-driven state machine over an element's children,
 * and allocateAnonymousTypeCode builds a unique name for each anonymous type.
 */
using System;
using java.util;
using net.sf.saxon.lib;
using net.sf.saxon.om;
using net.sf.saxon.pattern;
using net.sf.saxon.trans;
using net.sf.saxon.tree.iter;
using net.sf.saxon.tree.linked;
using net.sf.saxon.tree.util;
using net.sf.saxon.type;
using net.sf.saxon.value;
using StringBuilder = java.lang.StringBuilder;

namespace com.weldelia.ee.schema.sdoc
{
	public abstract partial class SchemaElement : ElementImpl
	{
		/// <summary>
		/// Options for getComponentName and getFingerprint that decide where an unprefixed name
		/// gets its namespace. Those methods compare against the raw numbers 0 to 3, so these
		/// values must not change.
		/// </summary>
		public const int USE_DEFAULT_NS = 0;

		public const int REQUIRE_TARGET_NS = 1;

		public const int REQUIRE_NULL_NS = 2;

		public const int USE_DEFAULT_NS_WITHOUT_IMPORT = 3;

		/// <summary>
		/// Special tokens in wildcard namespace lists. Any other token that contains "##" is
		/// reported as an invalid namespace URI.
		/// </summary>
		protected internal const string NAMESPACE_ANY = "##any";

		protected internal const string NAMESPACE_LOCAL = "##local";

		protected internal const string NAMESPACE_OTHER = "##other";

		protected internal const string NAMESPACE_TARGET = "##targetNamespace";

		/// <summary>
		/// Namespace given to every generated anonymous type name. Collisions are avoided by
		/// checking the name pool under this URI.
		/// </summary>
		private const string ANONYMOUS_TYPE_NAMESPACE = "http://ns.weldelia.com/anonymous-type";

		/// <summary>
		/// Must be set before any error or warning is reported, since those methods dereference it
		/// to reach the pipeline's error reporter. processId also uses it to register ids.
		/// </summary>
		private SchemaNodeFactory factory;

		public SchemaElement()
		{
		}

		/// <summary>
		/// Each subclass reads and checks its own attributes here.
		/// </summary>
		public abstract void prepareAttributes();

		public virtual void setSchemaNodeFactory(SchemaNodeFactory factory)
		{
			this.factory = factory;
		}

		protected internal virtual SingleNamespaceSchema getSchema()
		{
			return getXSDSchema().getSchema();
		}

		/// <summary>
		/// Walks from this node up through its parents and returns the first XSDSchema, which may
		/// be this node itself. It throws SchemaException if the root is reached without finding
		/// one. The error methods rely on this to find the schema whose error count they raise.
		/// </summary>
		public virtual XSDSchema getXSDSchema()
		{
			NodeInfo node = this;
			do
			{
				if (node is XSDSchema)
				{
					return (XSDSchema)node;
				}
				node = node.getParent();
			}
			while (node != null);
			throw new SchemaException("Node does not have an xs:schema ancestor");
		}

		/// <summary>
		/// The error count is raised before the report is made, so a schema that reports errors is
		/// still counted as failed. When no reporter is configured, the error is counted but
		/// nothing is emitted. A missing xs:schema ancestor is turned into an
		/// IllegalStateException.
		/// </summary>
		protected internal virtual void error(string err)
		{
			ErrorReporter errorReporter = getSchemaNodeFactory().getPipelineConfiguration().getErrorReporter();
			try
			{
				getXSDSchema().incrementErrorCount();
			}
			catch (SchemaException ex)
			{
				throw new java.lang.IllegalStateException(new StringBuilder().append("Schema document contains no xs:schema element. Problem occurred while reporting error: ").append(ex.getMessage()).toString());
			}
			if (errorReporter != null)
			{
				errorReporter.report(new XmlProcessingIncident(err, "SXSQ0001", this));
			}
		}

		public virtual void missingAttribute(string name)
		{
			string err = new StringBuilder().append("The required attribute ").append(Err.wrap(name, 2)).append(" is missing from the ").append(Err.wrap(getDisplayName(), 1))
				.append(" element")
				.toString();
			error(err);
		}

		/// <summary>
		/// The order matters: character data is rejected first, then the element's own validate
		/// hook runs, then its children, and postValidate runs last, after the whole subtree has
		/// been checked.
		/// </summary>
		public virtual void validateSubtree(SchemaCompiler compiler)
		{
			checkNoTextNodes();
			validate(compiler);
			validateChildren(compiler);
			postValidate(compiler);
		}

		/// <summary>
		/// Reports every child of node kind 3 as character data. Each report is raised on the most
		/// recent SchemaElement child seen before it, or on this element if there is none yet, so
		/// the location points near the offending text. The message always names this element.
		/// </summary>
		private void checkNoTextNodes()
		{
			SchemaElement schemaElement = this;
			Iterator iterator = children().iterator();
			while (iterator.hasNext())
			{
				NodeInfo nodeInfo = (NodeInfo)iterator.next();
				if (nodeInfo is SchemaElement)
				{
					schemaElement = (SchemaElement)nodeInfo;
				}
				if (nodeInfo.getNodeKind() == 3)
				{
					schemaElement.error(new StringBuilder().append("Character data is not allowed as a child of ").append(Err.wrap(getDisplayName())).toString());
				}
			}
		}

		public virtual void validate(SchemaCompiler compiler)
		{
		}

		public virtual void postValidate(SchemaCompiler compiler)
		{
		}

		/// <summary>
		/// Unlike error, this does not change the error count and does not check for a null
		/// reporter.
		/// </summary>
		protected internal virtual void warning(string err)
		{
			XmlProcessingIncident xmlProcessingIncident = new XmlProcessingIncident(err, "SXWN9009", this).asWarning();
			ErrorReporter errorReporter = getSchemaNodeFactory().getPipelineConfiguration().getErrorReporter();
			errorReporter.report(xmlProcessingIncident);
		}

		public virtual void invalidAttributeValue(string name, string value, string message)
		{
			string text = new StringBuilder().append("The value ").append(Err.wrap(value, 4)).append(" is not valid for the ").append(Err.wrap(name, 2))
				.append(" attribute of ")
				.append(Err.wrap(getDisplayName(), 1))
				.toString();
			// An optional extra explanation is appended after a full stop, for example "…
			// attribute of xs:element. Must be true(1) or false(0)".
			if (message != null)
			{
				text = new StringBuilder().append(text).append(". ").append(message).toString();
			}
			error(text);
		}

		public virtual SchemaNodeFactory getSchemaNodeFactory()
		{
			return factory;
		}

		/// <summary>
		/// Resolves a lexical QName, after trimming whitespace, to a StructuredQName. An unprefixed
		/// name gets its namespace from the option. USE_DEFAULT_NS and
		/// USE_DEFAULT_NS_WITHOUT_IMPORT take the default namespace, with a chameleon schema
		/// swapping "" for its target namespace. REQUIRE_TARGET_NS takes the local targetNamespace
		/// attribute, or else the schema's. REQUIRE_NULL_NS takes "". A prefixed name is rejected
		/// under options 1 and 2. Parse failures come back as SchemaException.
		/// </summary>
		protected internal virtual StructuredQName getComponentName(string name, int option)
		{
			try
			{
				XSDSchema xSDSchema = getXSDSchema();
				java.lang.CharSequence text = Whitespace.trimWhitespace(name);
				string[] qNameParts = NameChecker.getQNameParts(text);
				string uri = null;
				if (qNameParts[0].Length == 0)
				{
					if (option == 0 || option == 3)
					{
						uri = getURIForPrefix("", true);
						if ("".Equals(uri) && xSDSchema.isChameleon())
						{
							uri = xSDSchema.getTargetNamespace();
						}
					}
					else if (option == 1)
					{
						uri = getAttributeValue("", "targetNamespace");
						if (uri == null)
						{
							uri = xSDSchema.getTargetNamespace();
						}
					}
					else if (option == 2)
					{
						uri = "";
					}
				}
				else
				{
					if (option == 1 || option == 2)
					{
						throw new SchemaException(new StringBuilder().append("No namespace prefix is allowed in this name ").append(Err.wrap(name)).toString());
					}
					uri = getURIForPrefix(qNameParts[0], true);
				}
				if (uri == null)
				{
					throw new SchemaException(new StringBuilder().append("Undeclared namespace prefix in ").append(Err.wrap(name)).toString());
				}
				// Only option 0 enforces the import rule; option 3 skips it. For example,
				// "xs:string" resolves to the XML Schema namespace and passes, while a prefix
				// bound to a namespace that is neither the target namespace nor imported throws.
				if (option == 0 && !xSDSchema.getTargetNamespace().Equals(uri) && !xSDSchema.isImportedNamespace(uri) && !uri.Equals("http://www.w3.org/2001/XMLSchema") && !uri.Equals("http://www.w3.org/2001/XMLSchema-instance"))
				{
					throw new SchemaException(new StringBuilder().append("Cannot reference schema components in ").append(!"".Equals(uri) ? new StringBuilder().append("namespace ").append(uri).toString() : "the null namespace").append(" as it has not been imported").toString());
				}
				return new StructuredQName(qNameParts[0], uri, qNameParts[1]);
			}
			catch (QNameException ex)
			{
				throw new SchemaException(ex.getMessage());
			}
		}

		/// <summary>
		/// Starts at the parent, not at this node, and climbs until it finds an XSDComplexType. It
		/// throws if the root is passed first.
		/// </summary>
		protected internal virtual UserComplexType getContainingComplexType()
		{
			NodeInfo node = getParent();
			while (!(node is XSDComplexType))
			{
				if (node == null)
				{
					throw new SchemaException(new StringBuilder().append("Found ").append(Err.wrap(getDisplayName(), 1)).append(" with no xs:complexType ancestor").toString());
				}
				node = node.getParent();
			}
			return ((XSDComplexType)node).getComplexType();
		}

		protected internal virtual SimpleTypeDefinition getContainingSimpleType()
		{
			NodeInfo node = getParent();
			while (!(node is XSDSimpleType))
			{
				if (node == null)
				{
					throw new SchemaException(new StringBuilder().append("Found ").append(Err.wrap(getDisplayName())).append(" with no xs:simpleType ancestor").toString());
				}
				node = node.getParent();
			}
			return ((XSDSimpleType)node).getSimpleTypeDefinition();
		}

		protected internal virtual NamespaceResolver makeNamespaceContext()
		{
			return getAllNamespaces();
		}

		/// <summary>
		/// Checks a built-in type's fingerprint against the fixed values below. Some only warn, and
		/// some only error, when the configured XSD version is 10. Two are rejected in every
		/// version with a message naming the role. Any other fingerprint passes silently.
		/// </summary>
		public virtual void checkPermittedType(int fp, string name, string role)
		{
			if (fp == 634 || fp == 633)
			{
				if (getConfiguration().getXsdVersion() == 10)
				{
					warning(new StringBuilder().append("Type ").append(name).append(" is recognized by Saxon but is not interoperable").toString());
					return;
				}
			}
			else if (fp == 565)
			{
				if (getConfiguration().getXsdVersion() == 10)
				{
					error("Type xs:dateTimeStamp requires XSD 1.1 support to be enabled");
					return;
				}
			}
			else if (fp == 631 || fp == 630)
			{
				error(new StringBuilder().append("Type ").append(name).append(" cannot be used as ").append(role).toString());
				return;
			}
			else if (fp == 632 && getConfiguration().getXsdVersion() == 10)
			{
				error("Type xs:anyAtomicType requires XSD 1.1 support to be enabled");
			}
		}

		/// <summary>
		/// The value is trimmed first, so " 1 " is true. Any other value reports an error and
		/// returns false, so callers continue with the default.
		/// </summary>
		public virtual bool parseBooleanAttribute(string name, string value)
		{
			value = Whitespace.trim(value);
			if (value.Equals("true") || value.Equals("1"))
			{
				return true;
			}
			if (value.Equals("false") || value.Equals("0"))
			{
				return false;
			}
			invalidAttributeValue(name, value, "Must be true(1) or false(0)");
			return false;
		}

		/// <summary>
		/// A child with the fingerprint tested here may appear at most once; a second one is
		/// reported through duplicateElement. Every other child goes to illegalElement, which
		/// ignores node kind 3.
		/// </summary>
		protected internal virtual void checkOnlyChildIsAnnotation()
		{
			bool seenAnnotation = false;
			Iterator iterator = children().iterator();
			while (iterator.hasNext())
			{
				NodeInfo nodeInfo = (NodeInfo)iterator.next();
				int fingerprint = nodeInfo.getFingerprint();
				if (fingerprint == 578)
				{
					if (seenAnnotation)
					{
						duplicateElement("annotation");
					}
					seenAnnotation = true;
				}
				else
				{
					illegalElement(nodeInfo);
				}
			}
		}

		/// <summary>
		/// The error is raised on the child when it is a SchemaElement, so the location points to
		/// that child. An XSDSchema child is reported on this element instead. Node kind 3 is
		/// skipped here because checkNoTextNodes reports character data.
		/// </summary>
		protected internal virtual void illegalElement(NodeInfo child)
		{
			if (child.getNodeKind() == 3)
			{
				return;
			}
			if (child is XSDSchema)
			{
				error(new StringBuilder().append("Element ").append(Err.wrap(child.getDisplayName(), 1)).append(" is not allowed as a child of ")
					.append(Err.wrap(getDisplayName(), 1))
					.toString());
				return;
			}
			if (child is SchemaElement)
			{
				((SchemaElement)child).error(new StringBuilder().append("Element ").append(Err.wrap(child.getDisplayName(), 1)).append(" is not allowed as a child of ")
					.append(Err.wrap(getDisplayName(), 1))
					.toString());
				return;
			}
			error(new StringBuilder().append("Element ").append(Err.wrap(child.getDisplayName(), 1)).append(" is not allowed as a child of ").append(Err.wrap(getDisplayName(), 1))
				.toString());
		}

		/// <summary>
		/// Returns start with "n" appended when the word begins with a vowel or with "xs" or "xml".
		/// For example, ("element", "a") gives "an", ("xs:group", "A") gives "An", and ("group",
		/// "a") gives "a".
		/// </summary>
		protected internal virtual string indefiniteArticle(string word, string start)
		{
			string text = start;
			if ("aeiouAEIOU".IndexOf(word[0]) >= 0)
			{
				text = new StringBuilder().append(text).append("n").toString();
			}
			else if (word.StartsWith("xs", StringComparison.Ordinal) || word.StartsWith("xml", StringComparison.Ordinal))
			{
				text = new StringBuilder().append(text).append("n").toString();
			}
			return text;
		}

		protected internal virtual void mutuallyExclusiveAttributes(string name1, string name2)
		{
			error(new StringBuilder().append("The ").append(Err.wrap(name1, 2)).append(" and ").append(Err.wrap(name2, 2))
				.append(" attributes must not both appear on the same ")
				.append(Err.wrap(getDisplayName(), 1))
				.append(" element")
				.toString());
		}

		/// <summary>
		/// Unlike error(string), this throws the exception itself when no reporter is configured.
		/// The count is still raised first.
		/// </summary>
		protected internal virtual void error(SchemaException exception)
		{
			ErrorReporter errorReporter = getSchemaNodeFactory().getPipelineConfiguration().getErrorReporter();
			try
			{
				getXSDSchema().incrementErrorCount();
			}
			catch (SchemaException)
			{
				throw new java.lang.IllegalStateException(new StringBuilder().append("Schema document contains no xs:schema element. Problem occurred while reporting error: ").append(exception.getMessage()).toString());
			}
			if (errorReporter != null)
			{
				errorReporter.report(new XmlProcessingException(exception));
				return;
			}
			throw exception;
		}

		/// <summary>
		/// True only when the parent is xs:schema, xs:redefine or xs:override.
		/// </summary>
		protected internal virtual bool isTopLevel()
		{
			NodeImpl parent = getParent();
			return parent is XSDSchema || parent is XSDRedefine || parent is XSDOverride;
		}

		/// <summary>
		/// The base version treats no state as final, so checkContentModel always ends by throwing
		/// unless a subclass overrides this.
		/// </summary>
		protected internal virtual bool isFinalState(int state)
		{
			return false;
		}

		/// <summary>
		/// Resolves the name with getComponentName and allocates its fingerprint in the name pool,
		/// so resolution errors surface as SchemaException.
		/// </summary>
		protected internal virtual int getFingerprint(string name, int option)
		{
			StructuredQName structuredQName = getComponentName(name, option);
			return getNamePool().allocateFingerprint(structuredQName.getURI(), structuredQName.getLocalPart());
		}

		protected internal virtual void duplicateElement(string name)
		{
			error(new StringBuilder().append("Only one ").append(Err.wrap(name, 1)).append(" is allowed as a child of ")
				.append(Err.wrap(getDisplayName(), 1))
				.toString());
		}

		protected internal virtual void duplicate(string category, string name)
		{
			error(new StringBuilder().append("The schema already contains ").append(indefiniteArticle(category, "a")).append(' ').append(category)
				.append(" named ")
				.append(Err.wrap(name))
				.toString());
		}

		/// <summary>
		/// When both names are equal, the "only one allowed" message is used instead.
		/// </summary>
		protected internal virtual void mutuallyExclusive(string name1, string name2)
		{
			if (name1.Equals(name2))
			{
				duplicateElement(name1);
				return;
			}
			error(new StringBuilder().append("The ").append(Err.wrap(name1, 1)).append(" and ").append(Err.wrap(name2, 1))
				.append(" elements must not both appear as children of the same ")
				.append(Err.wrap(getDisplayName(), 1))
				.toString());
		}

		protected internal virtual void mutuallyExclusiveElementAndAttribute(string elem, string att)
		{
			error(new StringBuilder().append(indefiniteArticle(elem, "A")).append(' ').append(Err.wrap(elem, 1))
				.append(" element must not appear as a child of ")
				.append(indefiniteArticle(getDisplayName(), "a"))
				.append(' ')
				.append(Err.wrap(getDisplayName(), 1))
				.append(" with ")
				.append(indefiniteArticle(att, "a"))
				.append(' ')
				.append(Err.wrap(att, 2))
				.append(" attribute")
				.toString());
		}

		protected internal virtual void checkMutuallyExclusiveAttributes(string name1, string name2)
		{
			AttributeMap atts = attributes();
			if (atts.getValue("", name1) != null && atts.getValue("", name2) != null)
			{
				mutuallyExclusiveAttributes(name1, name2);
			}
		}

		protected internal virtual void mustPrecede(string name1, string name2)
		{
			error(new StringBuilder().append("The ").append(Err.wrap(name1, 1)).append(" must come before the ").append(Err.wrap(name2, 1))
				.append(" element")
				.toString());
		}

		protected internal virtual void mustBeFirstElement(string name)
		{
			error(new StringBuilder().append(indefiniteArticle(name, "A")).append(' ').append(Err.wrap(name, 1))
				.append(" element is allowed only as the first child of ")
				.append(Err.wrap(getDisplayName(), 1))
				.toString());
		}

		/// <summary>
		/// Allowed is searched with a binary search, so it must be sorted in the order that
		/// Arrays.binarySearch uses, or legal attributes may be reported. Only attributes with no
		/// namespace are checked against the list. Attributes in the XML Schema namespace are
		/// always rejected, and those in other namespaces are accepted.
		/// </summary>
		public virtual void allowAttributes(AttributeMap atts, string[] allowed)
		{
			Iterator iterator = atts.iterator();
			while (iterator.hasNext())
			{
				NodeName nodeName = ((AttributeInfo)iterator.next()).getNodeName();
				if (nodeName.hasURI(""))
				{
					if (Arrays.binarySearch((object[])allowed, (object)nodeName.getLocalPart()) < 0)
					{
						error(new StringBuilder().append("Attribute ").append(Err.wrap(nodeName.getLocalPart(), 2)).append(" is not allowed on element ")
							.append(Err.wrap(getDisplayName(), 1))
							.toString());
					}
				}
				else if (nodeName.hasURI("http://www.w3.org/2001/XMLSchema"))
				{
					error("Attributes in the XML Schema namespace are not allowed");
				}
			}
		}

		public virtual void requireAttribute(AttributeMap atts, string required)
		{
			if (atts.getValue("", required) == null)
			{
				missingAttribute(required);
			}
		}

		public virtual void missingChildElement(string name)
		{
			string err = new StringBuilder().append("The ").append(Err.wrap(getDisplayName(), 1)).append(" element must have a child ").append(Err.wrap(name, 1))
				.append(" element")
				.toString();
			error(err);
		}

		/// <summary>
		/// Returns a bit set: restriction 1, extension 2, union 4, list 8, substitution 16. "#all"
		/// returns allowed unchanged. For example, with allowed = 3, "restriction extension" gives
		/// 1|2 = 3, while "list" gives 8 &amp; ~3 = 8, which is reported and returns 0. An unknown
		/// token also reports and returns 0, discarding any bits already gathered.
		/// </summary>
		public virtual int parseFinalOrBlock(string attrName, string finalValue, int allowed)
		{
			if (Whitespace.trim(finalValue).Equals("#all"))
			{
				return allowed;
			}
			int result = 0;
			StringTokenizer stringTokenizer = new StringTokenizer(finalValue, " \t\n\r", false);
			while (stringTokenizer.hasMoreTokens())
			{
				string token = stringTokenizer.nextToken();
				int value;
				switch (token)
				{
				case "union":
					value = 4;
					break;
				case "list":
					value = 8;
					break;
				case "restriction":
					value = 1;
					break;
				case "extension":
					value = 2;
					break;
				case "substitution":
					value = 16;
					break;
				default:
					error(new StringBuilder().append("Invalid ").append(Err.wrap(attrName, 2)).append(" value ").append(Err.wrap(token, 4))
						.toString());
					return 0;
				}
				if ((value & ~allowed) != 0)
				{
					string message = new StringBuilder().append("The ").append(Err.wrap(attrName, 2)).append(" value ").append(Err.wrap(token, 4)).append(" is not allowed here").toString();
					error(message);
					return 0;
				}
				result |= value;
			}
			return result;
		}

		/// <summary>
		/// If an id attribute is present, it is registered with the factory. Any exception returned
		/// is given this element as its location and reported rather than thrown.
		/// </summary>
		public virtual void processId()
		{
			string value = attributes().getValue("", "id");
			if (value != null)
			{
				SchemaException exception = getSchemaNodeFactory().registerId(value, this);
				if (exception != null)
				{
					exception.setLocation(this);
					error(exception);
				}
			}
		}

		/// <summary>
		/// Builds a name of the form owner_anonymous_type_count_at_line_N_of_module in a dedicated
		/// namespace. It uses the name of the first top-level element that the iterator yields, or
		/// "" if there is none. If the pool already holds that name, it appends _1, _2 and so on
		/// until the name is unused, then allocates it.
		/// </summary>
		protected internal virtual NodeName allocateAnonymousTypeCode()
		{
			AxisIterator axisIterator = iterateAxis(13, NodeKindTest.ELEMENT);
			string text = getSystemId();
			int slash;
			// Keeps only the last path segment of the system id. "file:/dir/a.xsd" becomes
			// "dir/a.xsd" and then "a.xsd", and a trailing slash is dropped, so "a/b/" ends as
			// "b". A slash at index 0 stops the loop, so "/x/a.xsd" is kept whole.
			while ((slash = text.IndexOf('/')) > 0)
			{
				if (slash == text.Length - 1)
				{
					text = text.Substring(0, slash);
				}
				else
				{
					text = text.Substring(slash + 1);
				}
			}
			// A segment that is not a valid NMTOKEN, such as one still holding a slash, is
			// replaced by "module" followed by its hash.
			if (!NameChecker.isValidNmtoken(text))
			{
				text = new StringBuilder().append("module").append(javaHashCode(text)).toString();
			}
			int count = 0;
			string ownerName = "";
			while (true)
			{
				SchemaElement schemaElement = (SchemaElement)axisIterator.next();
				// The count goes up before the null test, so it counts the nodes examined plus one
				// when the iterator runs out. With two non-top-level nodes followed by a top-level
				// one, the count is 3; with two nodes and then exhaustion, it is also 3.
				count++;
				if (schemaElement == null)
				{
					break;
				}
				if (schemaElement.isTopLevel())
				{
					ownerName = schemaElement.attributes().getValue("", "name");
					if (ownerName == null)
					{
						ownerName = "";
					}
					break;
				}
			}
			int suffix = 0;
			NamePool namePool = getNamePool();
			string baseName = new StringBuilder().append(ownerName).append("_anonymous_type_").append(count).append("_at_line_").append(getLineNumber())
				.append("_of_")
				.append(text)
				.toString();
			string localName = baseName;
			while (namePool.getFingerprint(ANONYMOUS_TYPE_NAMESPACE, localName) != -1)
			{
				suffix++;
				localName = new StringBuilder().append(baseName).append("_").append(suffix).toString();
			}
			int fingerprint = getNamePool().allocateFingerprint(ANONYMOUS_TYPE_NAMESPACE, localName);
			return new FingerprintedQName("anon", ANONYMOUS_TYPE_NAMESPACE, localName, fingerprint);
		}

		/// <summary>
		/// Reproduces Java's String.hashCode in C#, using unchecked so that overflow wraps. For
		/// "ab": 0*31+97 = 97, then 97*31+98 = 3105.
		/// </summary>
		private static int javaHashCode(string value)
		{
			int hash = 0;
			foreach (char ch in value)
			{
				hash = unchecked(31 * hash + ch);
			}
			return hash;
		}

		/// <summary>
		/// "unbounded" returns -1. A value above int.MaxValue warns and also returns -1, so it is
		/// treated as unbounded. A non-numeric or negative value is reported and then falls through
		/// to the same -1. For example, " 5 " returns 5.
		/// </summary>
		public virtual int processMaxOccurs(string attValue)
		{
			attValue = Whitespace.trim(attValue);
			if (attValue.Equals("unbounded"))
			{
				return -1;
			}
			try
			{
				ConversionResult conversionResult = IntegerValue.stringToInteger(attValue);
				if (conversionResult is ValidationFailure)
				{
					invalidAttributeValue("maxOccurs", attValue, "Must be numeric or 'unbounded'");
				}
				else if (((IntegerValue)conversionResult).compareTo(2147483647L) > 0)
				{
					warning("maxOccurs value exceeds Saxon limits: taken as unbounded");
				}
				else if (((IntegerValue)conversionResult).compareTo(0L) < 0)
				{
					invalidAttributeValue("maxOccurs", attValue, "The value is negative");
				}
				else
				{
					return (int)((IntegerValue)conversionResult).longValue();
				}
			}
			catch (XPathException)
			{
				invalidAttributeValue("maxOccurs", attValue, "Must be numeric or 'unbounded'");
			}
			return -1;
		}

		/// <summary>
		/// A value above int.MaxValue is clamped to int.MaxValue with a warning. A non-numeric or
		/// negative value is reported and returns -1, a value callers cannot get from valid input.
		/// </summary>
		public virtual int processMinOccurs(string attValue)
		{
			attValue = Whitespace.trim(attValue);
			try
			{
				ConversionResult conversionResult = IntegerValue.stringToInteger(attValue);
				if (conversionResult is ValidationFailure)
				{
					invalidAttributeValue("minOccurs", attValue, "Must be numeric");
				}
				else
				{
					if (((IntegerValue)conversionResult).compareTo(2147483647L) > 0)
					{
						warning("minOccurs value exceeds Saxon limits: taken as 2147483647");
						return int.MaxValue;
					}
					if (((IntegerValue)conversionResult).compareTo(0L) < 0)
					{
						invalidAttributeValue("minOccurs", attValue, "The value is negative");
					}
					else
					{
						return (int)((IntegerValue)conversionResult).longValue();
					}
				}
			}
			catch (XPathException)
			{
				invalidAttributeValue("minOccurs", attValue, "Must be numeric");
			}
			return -1;
		}

		/// <summary>
		/// Runs a state machine over the nodes from the iterator, starting in state 0. For each
		/// state, stateTerms lists the fingerprints it accepts and stateTargets gives the next
		/// state for each. A term of -1 accepts any element outside the XML Schema namespace when
		/// wildcards are allowed. For example, with terms[0] = {A, B} and targets[0] = {1, 2},
		/// child B moves to state 2. A node that does not match is reported and the state stays the
		/// same. If the last state is not final, the method throws.
		/// </summary>
		protected internal virtual void checkContentModel(int[][] stateTerms, int[][] stateTargets, bool allowWildcards)
		{
			NamePool namePool = getNamePool();
			int state = 0;
			AxisIterator axisIterator = iterateAxis(3);
			NodeImpl nodeImpl;
			while ((nodeImpl = (NodeImpl)axisIterator.next()) != null)
			{
				int fingerprint = nodeImpl.getFingerprint();
				int[] terms = stateTerms[state];
				int[] targets = stateTargets[state];
				bool matched = false;
				for (int i = 0; i < terms.Length; i++)
				{
					if (fingerprint == terms[i])
					{
						state = targets[i];
						matched = true;
						break;
					}
				}
				// Exact fingerprints are tried before the -1 wildcard, so a named transition wins
				// even if a wildcard appears earlier in the row.
				if (!matched && allowWildcards && !"http://www.w3.org/2001/XMLSchema".Equals(nodeImpl.getURI()))
				{
					for (int i = 0; i < terms.Length; i++)
					{
						if (terms[i] == -1)
						{
							state = targets[i];
							matched = true;
							break;
						}
					}
				}
				if (matched)
				{
					continue;
				}
				FastStringBuffer fastStringBuffer = new FastStringBuffer(64);
				if (nodeImpl.getNodeKind() == 1)
				{
					fastStringBuffer.append(new StringBuilder().append("Element ").append(Err.wrap(nodeImpl.getDisplayName(), 1)).append(" cannot appear here: expected ")
						.toString());
					// The expected list is built from the current state's terms: none gives "no
					// more child elements", one gives that name or "*", and several give "one of
					// {a, b}".
					if (terms.Length == 0)
					{
						fastStringBuffer.append("no more child elements");
					}
					else if (terms.Length == 1)
					{
						fastStringBuffer.append((terms[0] != -1) ? namePool.getEQName(terms[0]) : "*");
					}
					else
					{
						fastStringBuffer.append("one of {");
						for (int i = 0; i < terms.Length; i++)
						{
							fastStringBuffer.append((terms[i] != -1) ? namePool.getEQName(terms[i]) : "*");
							fastStringBuffer.append((i != terms.Length - 1) ? ", " : "}");
						}
					}
					// " or nothing" is added when the current state could also end the content.
					if (isFinalState(state) && terms.Length > 0)
					{
						fastStringBuffer.append(" or nothing");
					}
				}
				else
				{
					fastStringBuffer.append(new StringBuilder().append("Text node '").append(Err.wrap(nodeImpl.getStringValueCS())).append("' cannot appear here").toString());
				}
				if (nodeImpl is SchemaElement)
				{
					((SchemaElement)nodeImpl).error(fastStringBuffer.ToString());
				}
				else
				{
					error(fastStringBuffer.ToString());
				}
			}
			if (!isFinalState(state))
			{
				throw new SchemaException("Content of element is incomplete");
			}
		}

		/// <summary>
		/// Fills a wildcard from a namespace list. An empty or all-whitespace list allows no
		/// namespaces at all. ##any and ##other are only valid as the only token. ##any then adds
		/// nothing, and ##other disallows both "" and the target namespace. For example,
		/// "##targetNamespace ##local" allows the target namespace and "", while "##any ##local"
		/// reports an error and stops.
		/// </summary>
		protected internal virtual void processAllowedNamespaces(string attValue, Wildcard wildcard)
		{
			StringTokenizer stringTokenizer = new StringTokenizer(attValue, " \t\n\r", false);
			int count = stringTokenizer.countTokens();
			if (count == 0)
			{
				wildcard.setNoNamespacesAllowed();
				return;
			}
			while (stringTokenizer.hasMoreTokens())
			{
				string token = stringTokenizer.nextToken();
				if (count > 1 && (NAMESPACE_ANY.Equals(token) || NAMESPACE_OTHER.Equals(token)))
				{
					error(new StringBuilder().append(token).append(" is not valid when multiple namespaces are listed.").toString());
					return;
				}
				if (token.Equals(NAMESPACE_TARGET))
				{
					wildcard.addAllowedNamespace(getXSDSchema().getTargetNamespace());
				}
				else if (token.Equals(NAMESPACE_LOCAL))
				{
					wildcard.addAllowedNamespace("");
				}
				else if (token.Equals(NAMESPACE_OTHER))
				{
					wildcard.addDisallowedNamespace("");
					wildcard.addDisallowedNamespace(getXSDSchema().getTargetNamespace());
				}
				else
				{
					if (token.Equals(NAMESPACE_ANY))
					{
						continue;
					}
					if (token.Contains("##"))
					{
						error(new StringBuilder().append("Invalid namespace URI ").append(Err.wrap(token)).toString());
					}
					else
					{
						wildcard.addAllowedNamespace(token);
					}
				}
			}
		}

		/// <summary>
		/// Each token adds one disallowed namespace, with ##targetNamespace and ##local translated.
		/// Other tokens containing "##" are reported, and processing continues with the next token.
		/// </summary>
		protected internal virtual void processDisallowedNamespaces(string attValue, Wildcard wildcard)
		{
			StringTokenizer stringTokenizer = new StringTokenizer(attValue, " \t\n\r", false);
			while (stringTokenizer.hasMoreTokens())
			{
				string token = stringTokenizer.nextToken();
				if (token.Equals(NAMESPACE_TARGET))
				{
					wildcard.addDisallowedNamespace(getXSDSchema().getTargetNamespace());
				}
				else if (token.Equals(NAMESPACE_LOCAL))
				{
					wildcard.addDisallowedNamespace("");
				}
				else if (token.Contains("##"))
				{
					error(new StringBuilder().append("Invalid namespace URI ").append(Err.wrap(token)).toString());
				}
				else
				{
					wildcard.addDisallowedNamespace(token);
				}
			}
		}

		/// <summary>
		/// ##defined and ##definedSibling set flags on the wildcard. Other tokens are resolved with
		/// option 3, so the namespace does not need to be imported. A name that fails to resolve is
		/// reported and skipped. A name outside the wildcard's namespaces is reported but still
		/// added as disallowed.
		/// </summary>
		protected internal virtual void processDisallowedQNames(string attValue, Wildcard wildcard)
		{
			StringTokenizer stringTokenizer = new StringTokenizer(attValue, " \t\n\r", false);
			while (stringTokenizer.hasMoreTokens())
			{
				string text = stringTokenizer.nextToken();
				if (text.Equals("##defined"))
				{
					wildcard.setDisallowDefinedNames(true);
				}
				else if (text.Equals("##definedSibling"))
				{
					wildcard.setDisallowDefinedSiblings(true);
				}
				else
				{
					int fingerprint;
					try
					{
						fingerprint = getFingerprint(text, 3);
					}
					catch (SchemaException ex)
					{
						error(ex.getMessage());
						continue;
					}
					string uRI = getNamePool().getURI(fingerprint);
					if (!wildcard.matches(uRI))
					{
						error(new StringBuilder().append("QName ").append(Err.wrap(text, 6)).append(" is in a namespace that is not allowed by the wildcard").toString());
					}
					wildcard.addDisallowedQName(fingerprint);
				}
			}
		}

		/// <summary>
		/// Accepts a local targetNamespace only when the two name-test searches both find a node:
		/// otherwise it reports not being within an xs:restriction, or not within a complex type
		/// restriction. Even then, a complex type whose base type fingerprint is 572 gets the
		/// xs:anyType error.
		/// </summary>
		public virtual void checkLocalTargetNamespace(string elementOrAttribute)
		{
			AxisIterator axisIterator = iterateAxis(0, new NameTest(1, 616, getNamePool()));
			NodeInfo nodeInfo = axisIterator.next();
			if (nodeInfo == null)
			{
				error(new StringBuilder().append("A local targetNamespace is allowed only for an ").append(elementOrAttribute).append(" declared within an xs:restriction")
					.toString());
				return;
			}
			axisIterator = iterateAxis(0, new NameTest(1, 588, getNamePool()));
			NodeInfo nodeInfo2 = axisIterator.next();
			if (nodeInfo2 == null)
			{
				error("A local targetNamespace is allowed only within a complex type restriction");
				return;
			}
			UserComplexType complexType = ((XSDComplexType)nodeInfo2).getComplexType();
			if (complexType != null && complexType.getBaseTypeFingerprint() == 572)
			{
				error(new StringBuilder().append("A local targetNamespace is not allowed on an ").append(elementOrAttribute).append(" within a restriction of xs:anyType")
					.toString());
			}
		}
	}
}
