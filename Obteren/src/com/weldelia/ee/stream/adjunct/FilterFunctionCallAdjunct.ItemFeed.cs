/*
 * Feeds each incoming item into a user function as its first argument and passes the function's
 * result on to a destination feed. A fleeting parent node goes through startSelectedParentNode,
 * which calls the component's actor. Each result item is then routed onward: parent nodes are
 * started on the destination and all other items are appended. Any other item goes through append,
 * which calls funct and hands the whole result to ItemFeed.processItems. Both paths share one
 * argument array and build a clean context for each call.
 */
namespace com.weldelia.ee.stream.adjunct
{
	using FleetingParentNode = com.weldelia.ee.stream.om.FleetingParentNode;
	using ItemFeed = com.weldelia.ee.stream.feed.ItemFeed;
	using Receiver = net.sf.saxon.@event.Receiver;
	using Component = net.sf.saxon.expr.Component;
	using XPathContext = net.sf.saxon.expr.XPathContext;
	using XPathContextMajor = net.sf.saxon.expr.XPathContextMajor;
	using UserFunction = net.sf.saxon.expr.instruct.UserFunction;
	using Item = net.sf.saxon.om.Item;
	using ItemConsumer = net.sf.saxon.om.ItemConsumer;
	using Sequence = net.sf.saxon.om.Sequence;
	using Location = net.sf.saxon.s9api.Location;
	

	public class FilterFunctionCallAdjunct : TransmissionAdjunct
	{
	    
		
		internal class ItemFeedAnonymousInnerClassHelper : ItemFeed
		{
			private readonly FilterFunctionCallAdjunct outerInstance;

			/// <summary>
			/// This array is shared by every call. Slot 0 is overwritten with the current item each
			/// time, and the other slots keep whatever values they already hold.
			/// </summary>
			private Sequence[] actualArgs;
			private XPathContext context;
			private Component component;
			private ItemFeed destination;
			private UserFunction funct;

			internal ItemFeedAnonymousInnerClassHelper(FilterFunctionCallAdjunct outerInstance, ItemFeed next, XPathContext feedContext, Sequence[] actualArgs, XPathContext context, Component component, ItemFeed destination, UserFunction funct) : base(next, feedContext)
			{
				this.outerInstance = outerInstance;
				this.actualArgs = actualArgs;
				this.context = context;
				this.component = component;
				this.destination = destination;
				this.funct = funct;
			}

			/// <summary>
			/// Streamed parent nodes must be started on the destination rather than appended, so
			/// that their content keeps flowing through that feed.
			/// </summary>
			private static void routeItem(ItemFeed feed, Location location, Item item)
			{
				if (item is FleetingParentNode)
				{
					feed.startSelectedParentNode((FleetingParentNode) item, location);
				}
				else
				{
					feed.append(item);
				}
			}

			public override Receiver startSelectedParentNode(FleetingParentNode flt, Location locid)
			{
				actualArgs[0] = flt;
				// A new clean major context is built for each call, with the component set as
				// current. State from one call therefore does not carry over into the next.
				XPathContextMajor fn_context = context.newCleanContext();
				fn_context.setCurrentComponent(component);
				// This path calls the component's actor, cast to UserFunction, not the funct
				// field. Each result item is passed to routeItem with the incoming node's
				// location.
				Sequence result = ((UserFunction) component.getActor()).call(fn_context, actualArgs);
				result.iterate().forEachOrFail(new ItemConsumerAnonymousInnerClassHelper(destination, locid));
				return null;
			}

			/// <summary>
			/// Atomic or non-parent items call funct directly, with the component set as current,
			/// as on the parent-node path.
			/// </summary>
			public override void append(Item item)
			{
				actualArgs[0] = item;
				XPathContextMajor fn_context = context.newCleanContext();
				fn_context.setCurrentComponent(component);
				Sequence result = funct.call(fn_context, actualArgs);
				ItemFeed.processItems(result.iterate(), destination);
			}

			internal sealed class ItemConsumerAnonymousInnerClassHelper : ItemConsumer
			{
				private ItemFeed destination;
				private Location location;

				internal ItemConsumerAnonymousInnerClassHelper(ItemFeed destination, Location location)
				{
					this.destination = destination;
					this.location = location;
				}

				public void accept(Item item)
				{
					routeItem(destination, location, item);
				}
			}
		}
	}
}
