/*
 * Checks each item that streams through this stage against a required item type, reporting a
 * mismatch through the shared dynamicError path before anything is passed on. Whole items that
 * arrive through append, or as selected parent nodes, are checked directly. Items that are built
 * from push events are checked only at their outermost start event. For those, the check runs on a
 * document node or on an element node built from the start event's name and type annotation. The
 * level counter is shared by the start and end event methods, and it tells a top-level start apart
 * from nested content.
 */
using System;

using com.weldelia.ee.stream.om;
using IKVM.Attributes;
using net.sf.saxon;
using net.sf.saxon.@event;
using net.sf.saxon.expr;
using net.sf.saxon.expr.parser;
using net.sf.saxon.om;
using net.sf.saxon.pattern;
using net.sf.saxon.trans;
using net.sf.saxon.tree.util;
using net.sf.saxon.type;
using Location = net.sf.saxon.s9api.Location;

namespace com.weldelia.ee.stream.feed
{
	public class ItemCheckingFeed : ItemFeed
	{
		/// <summary>
		/// Node kind given to the element node built in startElement so it can be type-checked.
		/// </summary>
		private const short ElementNodeKind = 1;

		private ItemType requiredType;

		private RoleDiagnostic role;

		private Configuration config;

		/// <summary>
		/// Nesting depth of push events. 0 means the next start event begins a new top-level item;
		/// each start increments it and each matching end decrements it.
		/// </summary>
		private int level;

		/// <summary>
		/// True when the required type includes or equals element(). In that case every element
		/// passes, and element starts are never checked.
		/// </summary>
		private bool allowAnyElement;

		[LineNumberTable(new byte[] { 159, 180, 235, 60, 231, 69, 113, 113, 108, 124, 122 })]
		public ItemCheckingFeed(Expression checker, ItemFeed result, XPathContext context) : base(checker, result, context)
		{
			level = 0;
			this.requiredType = ((ItemChecker)checker).getRequiredType();
			this.role = ((ItemChecker)checker).getRoleLocator();
			this.config = context.getConfiguration();
			// Example: a required type of node() includes element(), so allowAnyElement is true. A
			// required type of element(a) is narrower than element(), so it is false and each
			// top-level element is checked.
			Affinity degree = this.config.getTypeHierarchy().relationship(this.requiredType, NodeKindTest.Element);
			this.allowAnyElement = Equals(degree, Affinity.Includes) || Equals(degree, Affinity.Same);
		}

		/// <exception cref="net.sf.saxon.trans.XPathException"/>
		[LineNumberTable(new byte[] { 28, 108, 157, 148, 108, 141, 115, 103, 103, 98, 170 })]
		private void CheckItemType(Item item)
		{
			TypeHierarchy th = this.config.getTypeHierarchy();
			// Once this feed has failed, no further errors are raised.
			if (!hasFailed() && !this.requiredType.matches(item, th))
			{
				string message = role.composeErrorMessage(requiredType, item, th);
				string errorCode = role.getErrorCode();
				// An error with this code is raised with the type-error flag cleared. All other
				// codes go through TypeError, which sets the flag.
				if ("XPDY0050".Equals(errorCode))
				{
					XPathException exception = new XPathException(message, errorCode, getExpression().getLocation());
					exception.setIsTypeError(false);
					dynamicError(exception);
				}
				else
				{
					TypeError(message, errorCode);
				}
			}
		}

		/// <exception cref="net.sf.saxon.trans.XPathException"/>
		[LineNumberTable(new byte[] { 59, 115, 103, 105 })]
		private void TypeError(string message, string errorCode)
		{
			XPathException exception = new XPathException(message, errorCode, getExpression().getLocation());
			exception.setIsTypeError(true);
			dynamicError(exception);
		}

		/// <exception cref="net.sf.saxon.trans.XPathException"/>
		[LineNumberTable(new byte[] { 159, 190, 104, 103, 144 })]
		public override Receiver startSelectedParentNode(FleetingParentNode node, Location locationId)
		{
			// After a failure the node is neither checked nor forwarded, and null is returned.
			if (!hasFailed())
			{
				CheckItemType(node);
				return getResult().startSelectedParentNode(node, locationId);
			}
			return null;
		}

		/// <exception cref="net.sf.saxon.trans.XPathException"/>
		[LineNumberTable(new byte[] { 7, 104, 142 })]
		public override void endSelectedParentNode(Location locationId)
		{
			if (!hasFailed())
			{
				getResult().endSelectedParentNode(locationId);
			}
		}

		/// <exception cref="net.sf.saxon.trans.XPathException"/>
		[LineNumberTable(new byte[] { 21, 104, 103, 142 })]
		public override void append(Item item)
		{
			if (!hasFailed())
			{
				CheckItemType(item);
				getNextOutputter().append(item);
			}
		}

		/// <exception cref="net.sf.saxon.trans.XPathException"/>
		[LineNumberTable(new byte[] { 53, 104, 141 })]
		public override void close()
		{
			if (!hasFailed())
			{
				getResult().close();
			}
		}

		/// <exception cref="net.sf.saxon.trans.XPathException"/>
		[LineNumberTable(new byte[] { 67, 117, 141, 105 })]
		public override void startDocument(int properties)
		{
			// A document start at depth 0 is always checked, whatever allowAnyElement is. The
			// increment happens even when no check runs, so elements inside the document arrive at
			// depth 1 or more and are skipped.
			if (this.level++ == 0)
			{
				CheckItemType(new FleetingDocumentNode(-1L));
			}
			base.startDocument(properties);
		}

		/// <exception cref="net.sf.saxon.trans.XPathException"/>
		[LineNumberTable(new byte[] { 76, 125, 108, 103, 103, 103, 135, 109 })]
		public override void startElement(NodeName elemName, SchemaType type, Location location, int properties)
		{
			// Example: with required type element(a), a top-level <b> fails the check. A <b>
			// nested inside <a> arrives at level 1 and is skipped as content of the outer item.
			if (this.level++ == 0 && !this.allowAnyElement)
			{
				Orphan orphan = new Orphan(this.config);
				orphan.setNodeKind(ElementNodeKind);
				orphan.setNodeName(elemName);
				orphan.setTypeAnnotation(type);
				CheckItemType(orphan);
			}
			base.startElement(elemName, type, location, properties);
		}

		/// <exception cref="net.sf.saxon.trans.XPathException"/>
		[LineNumberTable(new byte[] { 90, 125, 108, 103, 103, 103, 135, 113 })]
		public override void startElement(NodeName elemName, SchemaType type, AttributeMap attributes, NamespaceMap namespaces, Location location, int properties)
		{
			if (this.level++ == 0 && !this.allowAnyElement)
			{
				Orphan orphan = new Orphan(this.config);
				orphan.setNodeKind(ElementNodeKind);
				orphan.setNodeName(elemName);
				orphan.setTypeAnnotation(type);
				CheckItemType(orphan);
			}
			base.startElement(elemName, type, attributes, namespaces, location, properties);
		}

		/// <exception cref="net.sf.saxon.trans.XPathException"/>
		[LineNumberTable(new byte[] { 102, 110, 104 })]
		public override void endElement()
		{
			// Balances the increment made at the start event, so the next start at depth 0 is
			// checked again.
			this.level--;
			base.endElement();
		}

		/// <exception cref="net.sf.saxon.trans.XPathException"/>
		[LineNumberTable(new byte[] { 108, 110, 104 })]
		public override void endDocument()
		{
			this.level--;
			base.endDocument();
		}
	};
}
