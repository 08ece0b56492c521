/*
 * Computes the effective boolean value of a streamed sequence and writes one boolean to the next
 * outputter; the Negative subclass writes the negated value. Items arrive through append, and node
 * events count as items only at nesting level 0, so the contents of a node are skipped. A node as
 * the first item settles the answer at once and terminates the stream. An atomic first item sets
 * the answer from its own value, and any later item then raises an error. Without an early answer,
 * close writes the stored result.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using com.weldelia.ee.stream.feed;
using com.weldelia.ee.stream.watch;
using java.io;
using java.lang;
using net.sf.saxon.expr;
using net.sf.saxon.expr.parser;
using net.sf.saxon.om;
using net.sf.saxon.s9api;
using net.sf.saxon.trans;
using net.sf.saxon.type;
using net.sf.saxon.value;
namespace com.weldelia.ee.stream.adjunct
{
	public abstract class BooleanFnFeed : ItemFeed
	{
		public class Positive : BooleanFnFeed
		{
			[LineNumberTable(new byte[]
			{
				94, 107
			})]
			public Positive(Expression exp, ItemFeed result, XPathContext context) : base(exp, result, context)
			{
			}

			protected internal override bool isPositive()
			{
				return true;
			}
		}

		public class Negative : BooleanFnFeed
		{
			[LineNumberTable(new byte[]
			{
				111, 107
			})]
			internal Negative(Expression exp, ItemFeed result, XPathContext context) : base(exp, result, context)
			{
			}

			protected internal override bool isPositive()
			{
				return false;
			}
		}

		/// <summary>
		/// Counts top-level items, whether they come through append or as node starts at level 0.
		/// </summary>
		private int count;

		/// <summary>
		/// Holds the depth of node events; it rises after a document or element starts and falls at
		/// its end.
		/// </summary>
		private int level;

		private bool foundAtomic;

		private bool result;

		/// <summary>
		/// Set once the boolean has been written, so close writes no second value.
		/// </summary>
		private bool done;

		protected internal abstract bool isPositive();

		[LineNumberTable(new byte[]
		{
			159, 172, 107
		})]
		internal BooleanFnFeed(Expression exp, ItemFeed result, XPathContext context) : base(exp, result, context)
		{
		}

		/// <exception cref="XPathException"/>
		[LineNumberTable(new byte[]
		{
			159, 177, 103, 103, 103, 114
		})]
		public override void open(Terminator terminator)
		{
			base.open(terminator);
			count = 0;
			level = 0;
			done = false;
			// The starting value is the one for an empty sequence: false for Positive, true for
			// Negative.
			result = ((!isPositive()) ? true : false);
		}

		/// <exception cref="XPathException"/>
		[LineNumberTable(new byte[]
		{
			13, 107, 104, 107, 150, 223, 12, 226,
			61, 97, 103, 129, 145, 136, 191, 5,
			2, 97, 231, 69
		})]
		public override void append(Item item)
		{
			if (!hasFailed())
			{
				if (item is NodeInfo)
				{
					testNode();
				}
				else
				{
					count++;
					if (count == 1)
					{
						try
						{
							// XOR with !isPositive() negates the value for Negative. For example,
							// a single 0 gives false for Positive and false ^ true = true for
							// Negative.
							result = ExpressionTool.effectiveBooleanValue(item) ^ !isPositive();
						}
						catch (XPathException exception)
						{
							dynamicError(exception);
							return;
						}
						// Only an atomic first item makes a later item an error. A failing
						// effective boolean value has already ended in dynamicError.
						foundAtomic = (item is AtomicValue);
					}
					else if (foundAtomic)
					{
						try
						{
							ExpressionTool.ebvError("a sequence of two or more items starting with an atomic value", getExpression());
						}
						catch (XPathException exception)
						{
							dynamicError(exception);
						}
					}
				}
			}
		}

		/// <exception cref="XPathException"/>
		[LineNumberTable(new byte[]
		{
			159, 187, 118, 118, 118, 107, 103, 109,
			136, 191, 3, 2, 97, 199
		})]
		private void testNode()
		{
			// Events inside a node that has already been counted arrive at level > 0 and are
			// ignored, so an element with many descendants counts once.
			if (level == 0 && !hasFailed())
			{
				count++;
				if (count == 1)
				{
					// A node first makes the effective boolean value true, so Positive writes true
					// and Negative writes false. The stream then stops early.
					getNextOutputter().append(BooleanValue.get(isPositive()));
					getNextOutputter().close();
					done = true;
					getTerminator().terminate();
					return;
				}
				if (foundAtomic)
				{
					try
					{
						ExpressionTool.ebvError("a sequence of two or more items starting with an atomic value", getExpression());
					}
					catch (XPathException exception)
					{
						dynamicError(exception);
					}
				}
			}
		}

		/// <exception cref="XPathException"/>
		[LineNumberTable(new byte[]
		{
			38, 102, 110
		})]
		public override void startDocument(int properties)
		{
			// testNode runs before the level rises, so the document node itself is counted at the
			// outer level.
			testNode();
			level++;
		}

		/// <exception cref="XPathException"/>
		[LineNumberTable(new byte[]
		{
			44, 110
		})]
		public override void endDocument()
		{
			level--;
		}

		/// <exception cref="XPathException"/>
		[LineNumberTable(new byte[]
		{
			49, 102, 110
		})]
		public override void startElement(NodeName elemName, SchemaType typeCode, Location location, int properties)
		{
			testNode();
			level++;
		}

		/// <exception cref="XPathException"/>
		[LineNumberTable(new byte[]
		{
			55, 104
		})]
		public override void @namespace(string prefix, string namespaceUri, int properties)
		{
			testNode();
		}

		[LineNumberTable(new byte[]
		{
			60, 110
		})]
		public override void endElement()
		{
			level--;
		}

		/// <exception cref="XPathException"/>
		[LineNumberTable(new byte[]
		{
			65, 104
		})]
		public override void characters(CharSequence chars, Location location, int properties)
		{
			testNode();
		}

		/// <exception cref="XPathException"/>
		[LineNumberTable(new byte[]
		{
			70, 104
		})]
		public override void comment(CharSequence content, Location location, int properties)
		{
			testNode();
		}

		/// <exception cref="XPathException"/>
		[LineNumberTable(new byte[]
		{
			75, 104
		})]
		public override void attribute(NodeName attName, SimpleType typeCode, CharSequence value, Location location, int properties)
		{
			testNode();
		}

		/// <exception cref="XPathException"/>
		[LineNumberTable(new byte[]
		{
			80, 112, 118, 102, 135
		})]
		public override void close()
		{
			// This is skipped after a failure or after testNode has already answered, so at most
			// one boolean is written.
			if (!hasFailed() && !done)
			{
				getNextOutputter().append(BooleanValue.get(result));
				base.close();
				done = true;
			}
		}
	}
}
