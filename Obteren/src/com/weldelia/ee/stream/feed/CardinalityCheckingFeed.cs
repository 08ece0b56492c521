/*
 * Passes items and events through to the next stage while counting top-level items, and raises a
 * type error when the count breaks the required cardinality. Nested element and document content
 * is excluded by the level depth, which start events raise and end events lower, so only events at
 * level zero, or the start event that leaves it, count as one item. checkCount judges too many
 * items as they arrive; close judges an empty input. Once a failure is recorded, the item,
 * element, namespace, attribute and close methods stop forwarding.
 */
using com.weldelia.ee.stream.om;
using IKVM.Attributes;
using System.Runtime.CompilerServices;
using net.sf.saxon.@event;
using net.sf.saxon.expr;
using net.sf.saxon.expr.parser;
using net.sf.saxon.functions;
using net.sf.saxon.om;
using net.sf.saxon.trans;
using net.sf.saxon.value;
using net.sf.saxon.type;
using net.sf.saxon.s9api;

namespace com.weldelia.ee.stream.feed
{
	public class CardinalityCheckingFeed : ItemFeed
	{
		/// <summary>
		/// Depth of open elements and documents; zero means the next event starts a new top-level
		/// item.
		/// </summary>
		private int level;

		/// <summary>
		/// Top-level items seen, capped at three by checkCount.
		/// </summary>
		private int count;

		private int requiredCardinality;

		private RoleDiagnostic role;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public CardinalityCheckingFeed(Expression checker, ItemFeed result, XPathContext context)
			: base(checker, result, context)
		{
			level = 0;
			count = 0;
			// Only a CardinalityChecker or a call on the treat function supplies the required
			// cardinality and role; any other expression is rejected with
			// IllegalArgumentException.
			if (checker is CardinalityChecker)
			{
				requiredCardinality = ((CardinalityChecker)checker).getRequiredCardinality();
				role = ((CardinalityChecker)checker).getRoleLocator();
				return;
			}
			if (checker.isCallOn(global::ikvm.@internal.ClassLiteral<TreatFn>.Value))
			{
				TreatFn treatFn = (TreatFn)((SystemFunctionCall)checker).getTargetFunction();
				requiredCardinality = treatFn.getRequiredCardinality();
				role = treatFn.makeRoleDiagnostic();
				return;
			}
			throw new global::java.lang.IllegalArgumentException();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		private void checkCount()
		{
			// Counting stops at three, since the errors are decided by the first and second items.
			// For a required cardinality of exactly one, item one passes, item two fails, and no
			// error is raised again.
			if (!hasFailed() && count <= 2)
			{
				count++;
				// When the required cardinality is the value 8192, even the first item fails, with
				// the message that only an empty sequence is allowed.
				if (count == 1 && requiredCardinality == 8192)
				{
					typeError("The only value allowed for the " + role.getMessage() + " is an empty sequence", role.getErrorCode());
				}
				else if (count == 2 && !Cardinality.allowsMany(requiredCardinality))
				{
					typeError("A sequence of more than one item is not allowed as the " + role.getMessage(), role.getErrorCode());
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		private void typeError(string message, string errorCode)
		{
			XPathException ex = new XPathException(message, errorCode, getExpression().getLocation());
			// The exception is flagged as a type error only for a CardinalityChecker; a treat call
			// reports it with the flag left unset.
			ex.setIsTypeError(getExpression() is CardinalityChecker);
			dynamicError(ex);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		public override Receiver startSelectedParentNode(FleetingParentNode node, Location locationId)
		{
			if (!hasFailed())
			{
				checkCount();
				// The selected node counts as one item before the call is passed to the result
				// feed; after a failure null is returned instead of a receiver.
				return getResult().startSelectedParentNode(node, locationId);
			}
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		public override void endSelectedParentNode(Location locationId)
		{
			if (!hasFailed())
			{
				getResult().endSelectedParentNode(locationId);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		public override void append(Item item)
		{
			if (!hasFailed())
			{
				checkCount();
				getNextOutputter().append(item);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		public override void close()
		{
			if (hasFailed())
			{
				return;
			}
			// Zero items is the only case judged at close; when it is not allowed the error is
			// raised and the next outputter is left open.
			if (count == 0 && !Cardinality.allowsZero(requiredCardinality))
			{
				typeError("An empty sequence is not allowed as the " + role.getMessage(), role.getErrorCode());
				return;
			}
			getNextOutputter().close();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		public override void startDocument(int properties)
		{
			// The depth before incrementing decides: only a document that starts at level zero
			// counts, so nested starts add depth without counting.
			int num = level;
			level = num + 1;
			if (num == 0)
			{
				checkCount();
			}
			base.startDocument(properties);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		public override void startElement(NodeName elemName, SchemaType type, Location location, int properties)
		{
			if (!hasFailed())
			{
				int num = level;
				level = num + 1;
				if (num == 0)
				{
					checkCount();
				}
				base.startElement(elemName, type, location, properties);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		public override void startElement(NodeName elemName, SchemaType type, AttributeMap attributes, NamespaceMap namespaces, Location location, int properties)
		{
			if (!hasFailed())
			{
				int num = level;
				level = num + 1;
				if (num == 0)
				{
					checkCount();
				}
				base.startElement(elemName, type, attributes, namespaces, location, properties);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		public override void @namespace(string prefix, string namespaceUri, int properties)
		{
			if (!hasFailed())
			{
				// A namespace or attribute has no end event, so it counts at top level without
				// changing the depth.
				if (level == 0)
				{
					checkCount();
				}
				base.@namespace(prefix, namespaceUri, properties);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		public override void attribute(NodeName attName, SimpleType typeCode, global::java.lang.CharSequence value, Location location, int properties)
		{
			if (!hasFailed())
			{
				if (level == 0)
				{
					checkCount();
				}
				base.attribute(attName, typeCode, value, location, properties);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		public override void endElement()
		{
			if (!hasFailed())
			{
				level--;
				base.endElement();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		public override void endDocument()
		{
			// Ending lowers the depth so the next top-level start counts again.
			level--;
			base.endDocument();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		public override void characters(global::java.lang.CharSequence chars, Location locationId, int properties)
		{
			// Top-level text counts as one item; inside an element or document it is content and
			// does not count.
			if (level == 0)
			{
				checkCount();
			}
			base.characters(chars, locationId, properties);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		public override void processingInstruction(string target, global::java.lang.CharSequence data, Location locationId, int properties)
		{
			// Same rule as characters: counted only at level zero.
			if (level == 0)
			{
				checkCount();
			}
			base.processingInstruction(target, data, locationId, properties);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		public override void comment(global::java.lang.CharSequence chars, Location locationId, int properties)
		{
			if (level == 0)
			{
				checkCount();
			}
			base.comment(chars, locationId, properties);
		}
	}
}
