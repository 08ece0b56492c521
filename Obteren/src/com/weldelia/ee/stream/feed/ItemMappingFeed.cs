/*
 * Applies an item mapping function to each item passing through this stage and forwards the mapped
 * result. An item the function maps to null is dropped. Mapping errors go through dynamicError, so
 * they either propagate or are handled by a try/catch feed further down, with this stage marked
 * failed.
 */
using com.weldelia.ee.stream.om;
using net.sf.saxon.@event;
using net.sf.saxon.expr;
using net.sf.saxon.om;
using net.sf.saxon.trans;
using IKVM.Attributes;
using Location = net.sf.saxon.s9api.Location;

namespace com.weldelia.ee.stream.feed
{
	public class ItemMappingFeed : GroundedItemFeed
	{
		private ItemMappingFunction function;

		[LineNumberTable(new byte[] { 159, 165, 107, 104 })]
		public ItemMappingFeed(Expression expr, ItemFeed result, XPathContext context, ItemMappingFunction function) : base(expr, result, context)
		{
			this.function = function;
		}

		/// <exception cref="net.sf.saxon.trans.XPathException"/>
		[LineNumberTable(new byte[] { 159, 171, 107, 130, 191, 0, 2, 97, 135, 99, 104, 147, 208 })]
		public override Receiver startSelectedParentNode(FleetingParentNode node, Location locationId)
		{
			if (!hasFailed())
			{
				Item mappedItem = null;
				try
				{
					mappedItem = function.mapItem(node);
				}
				catch (XPathException e)
				{
					// If dynamicError returns, the error was handled downstream. mappedItem stays
					// null, so nothing is forwarded.
					dynamicError(e);
				}
				if (mappedItem != null)
				{
					// A selected parent node must map to another FleetingParentNode; any other
					// non-null result raises AssertionError.
					if (mappedItem is FleetingParentNode)
					{
						return getResult().startSelectedParentNode((FleetingParentNode)mappedItem, locationId);
					}
					else
					{
						string message = "Item mapping feed must map events to events";
						throw new java.lang.AssertionError((object)message);
					}
				}
			}
			return null;
		}

		/// <exception cref="net.sf.saxon.trans.XPathException"/>
		[LineNumberTable(new byte[] { 159, 191, 104, 142 })]
		public override void endSelectedParentNode(Location locationId)
		{
			if (!hasFailed())
			{
				getResult().endSelectedParentNode(locationId);
			}
		}

		/// <exception cref="net.sf.saxon.trans.XPathException"/>
		[LineNumberTable(new byte[] { 13, 104, 130, 191, 0, 2, 97, 135, 99, 172 })]
		public override void append(Item item)
		{
			if (!hasFailed())
			{
				Item newitem = null;
				try
				{
					newitem = function.mapItem(item);
				}
				catch (XPathException e)
				{
					dynamicError(e);
				}
				// A null mapping, whether from the function or after a handled error, drops the
				// item.
				if (newitem != null)
				{
					getResult().append(newitem);
				}
			}
		}

		/// <exception cref="net.sf.saxon.trans.XPathException"/>
		[LineNumberTable(new byte[] { 34, 104, 136 })]
		public override void close()
		{
			if (!hasFailed())
			{
				base.close();
			}
		}
	};
}
