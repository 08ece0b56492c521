/*
 * Walks the attributes of one element node, turning each AttributeInfo into a NodeInfo by calling
 * a caller-supplied function with the element and the attribute. The constructor rejects any node
 * that is not an element. next returns null once the attributes run out, and hasNext allows
 * looking ahead, which is why the iterator reports the LOOKAHEAD property. The other members hand
 * off to the interfaces' default methods, and Dispose calls close.
 */
using System;
using java.io;
using java.lang;
using java.util;
using java.util.function;
using net.sf.saxon.om;
using net.sf.saxon.tree.iter;

namespace com.weldelia.ee.stream.om
{
	public sealed class AttributeIterator : java.lang.Object, AxisIterator, UnfailingIterator, SequenceIterator, Closeable, AutoCloseable, LookaheadIterator
	{
		private readonly NodeInfo element;

		private readonly Iterator attributeIter;

		private readonly BiFunction attributeMaker;

		public NodeInfo next()
		{
			if (attributeIter.hasNext())
			{
				object obj = attributeIter.next();
				AttributeInfo attr = (AttributeInfo)obj;
				// The result of the maker function is cast, so the function must return a
				// NodeInfo.
				return (NodeInfo)attributeMaker.apply(element, attr);
			}
			// Null marks the end of the sequence, and any further calls keep returning it.
			return null;
		}

		public AttributeIterator(NodeInfo element, AttributeMap attributes, BiFunction attributeMaker)
		{
			// Node kind 1 is an element in Saxon's node-kind numbering.
			if (element.getNodeKind() != 1)
			{
				string message = "Not an element node";
				throw new IllegalArgumentException(message);
			}
			this.element = element;
			this.attributeMaker = attributeMaker;
			// The attribute iterator is taken once, so the sequence can be walked only a single
			// time.
			Iterator iterator = attributes.iterator();
			attributeIter = iterator;
		}

		public bool hasNext()
		{
			return attributeIter.hasNext();
		}

		public EnumSet getProperties()
		{
			EnumSet result = EnumSet.of(SequenceIterator.Property.LOOKAHEAD);
			return result;
		}

		/// <summary>
		/// Both interface forms of next go to the public next, so every view of the iterator shares
		/// one position.
		/// </summary>
		Item UnfailingIterator.next()
		{
			return next();
		}

		Item SequenceIterator.next()
		{
			return next();
		}

		void IDisposable.Dispose()
		{
			close();
		}

		public void close()
		{
			SequenceIterator.__DefaultMethods.close(this);
		}

		public void forEachOrFail(ItemConsumer action)
		{
			SequenceIterator.__DefaultMethods.forEachOrFail(this, action);
		}

		public GroundedValue materialize()
		{
			GroundedValue result = SequenceIterator.__DefaultMethods.materialize(this);
			return result;
		}

		public void forEach(Consumer consumer)
		{
			UnfailingIterator.__DefaultMethods.forEach(this, consumer);
		}

		public List toList()
		{
			List result = UnfailingIterator.__DefaultMethods.toList(this);
			return result;
		}

		public Iterator asIterator()
		{
			Iterator result = AxisIterator.__DefaultMethods.asIterator(this);
			return result;
		}

		public void forEachNode(Consumer consumer)
		{
			AxisIterator.__DefaultMethods.forEachNode(this, consumer);
		}
	}
}
