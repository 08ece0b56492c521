using System;

namespace com.weldelia.ee.stream.feed
{
	
	using Controller = net.sf.saxon.Controller;
	using Item = net.sf.saxon.om.Item;
	using NodeName = net.sf.saxon.om.NodeName;
	using AttributeLocation = net.sf.saxon.s9api.Location;
	using FastStringBuffer = net.sf.saxon.tree.util.FastStringBuffer;
	using XPathException = net.sf.saxon.trans.XPathException;
	using BuiltInAtomicType = net.sf.saxon.type.BuiltInAtomicType;
	using ValueOf = net.sf.saxon.expr.instruct.ValueOf;
	using SimpleNodeConstructor = net.sf.saxon.expr.instruct.SimpleNodeConstructor;
	using Type = net.sf.saxon.type.Type;
    using net.sf.saxon.tree.util;
    using net.sf.saxon.s9api;
    using net.sf.saxon.@event;
    using net.sf.saxon.expr.parser;
	
	/// <summary> Feed that constructs a simple text, comment, or processing-instruction node, by concatenating
	/// the items written to it, with each item being separated by a single space.
	/// 
	/// </summary>
	
	public class SimpleNodeConstructorFeed:ItemFeed
	{
		private FastStringBuffer buffer;
		private bool disableOutputEscaping;
		/// <summary>
		/// Set only for text nodes without disable-output-escaping; such text is streamed directly
		/// instead of being buffered.
		/// </summary>
		private bool isSimpleText;    // Special-case the simple case of a text node being constructed by xsl:value-of
		
		/// <summary> Construct a SimpleNodeConstructorFeed</summary>
		
		public SimpleNodeConstructorFeed(net.sf.saxon.expr.Expression expr, ItemFeed result, net.sf.saxon.expr.XPathContext context):base(expr, result, context)
		{
			buffer = new FastStringBuffer(100);
			// Only a ValueOf instruction can request disable-output-escaping; other expressions
			// never do.
			disableOutputEscaping = (expr is ValueOf && ((ValueOf) expr).isDisableOutputEscaping());
			// The expression must be a SimpleNodeConstructor, or this cast throws.
			net.sf.saxon.expr.instruct.SimpleNodeConstructor iter = (net.sf.saxon.expr.instruct.SimpleNodeConstructor) getExpression();
            int nodeKind = iter.getItemType().getPrimitiveType();
			if (nodeKind == net.sf.saxon.type.Type.TEXT && !disableOutputEscaping)
			{
				isSimpleText = true;
			}
		}
		
		/// <summary> Process an input item</summary>
		/// <param name="item">the input item
		/// </param>
		/// <exception cref="XPathException">if an error occurs in the logic of resolving the
		/// element's children.
		/// </exception>
		
        public override void append(net.sf.saxon.om.Item item)
		{
			// After a failure, further items are ignored.
			if (!hasFailed())
			{
				if (isSimpleText)
				{
					try
					{
						// Simple text goes straight downstream, so an item contributes characters
						// as soon as it arrives.
						getNextOutputter().characters(item.getStringValueCS(), Loc.NONE, 0);
					}
					catch (XPathException err)
					{
						// errors are reported immediately, not via the failure mechanism.
						dynamicError(err);
					}
				}
				else
				{
					// Item strings are concatenated as given; no separator is added here.
					this.buffer.cat(item.getStringValueCS());
				}
			}
		}

        public override CharSequenceConsumer getStringReceiver(bool asTextNode)
		{
			// For simple text, string content also goes straight downstream through the consumer
			// instead of being buffered.
			if (isSimpleText)
				return new SimpleTextConsumer(this);

            return base.getStringReceiver(asTextNode);
		}
		
		/// <summary> Notification that the last node has been closed.
		/// </summary>
		/// <exception cref="XPathException">if an error occurs in the logic of resolving the
		/// document items.
		/// </exception>
		
		public override void  close()
		{
			if (!hasFailed())
			{
                net.sf.saxon.expr.instruct.SimpleNodeConstructor expr = (net.sf.saxon.expr.instruct.SimpleNodeConstructor)getExpression();
                // Node kind is read again so the correct event type is emitted for the buffered
                // content.
                int nodeKind = ((net.sf.saxon.expr.instruct.Instruction)expr).getItemType().getPrimitiveType();
				switch (nodeKind)
				{
					
					
					case net.sf.saxon.type.Type.ATTRIBUTE: 
						try
						{
							// The attribute name is computed at close time, and the value is
							// untyped atomic.
							getNextOutputter().attribute(expr.evaluateNodeName(getContext()), net.sf.saxon.type.BuiltInAtomicType.UNTYPED_ATOMIC, buffer.ToString(), Loc.NONE, 0);
						}
						catch (XPathException err)
						{
							// errors are reported immediately, not via the failure mechanism.
							dynamicError(err);
						}
						break;
					
					
					case net.sf.saxon.type.Type.TEXT: 
						// Simple text was already written in append(), so writing the buffer again
						// here would duplicate it.
						if (!isSimpleText)
						{
							try
							{
								// A properties value of 1 is passed downstream when
								// disable-output-escaping was requested.
								int properties = disableOutputEscaping?1:0;
								getNextOutputter().characters(buffer.ToString(), Loc.NONE, properties);
							}
							catch (XPathException err)
							{
								// errors are reported immediately, not via the failure mechanism.
								dynamicError(err);
							}
						}
						break;
					
					
					case net.sf.saxon.type.Type.COMMENT: 
						try
						{
							getNextOutputter().comment(buffer.ToString(), Loc.NONE, 0);
						}
						catch (XPathException err)
						{
							// errors are reported immediately, not via the failure mechanism.
							dynamicError(err);
						}
						break;
					
					
					case net.sf.saxon.type.Type.PROCESSING_INSTRUCTION: 
						try
						{
							// Only the local part of the evaluated name is used as the
							// processing-instruction target.
							getNextOutputter().processingInstruction(expr.evaluateNodeName(getContext()).getLocalPart(), buffer.ToString(), Loc.NONE, 0);
						}
						catch (XPathException err)
						{
							// errors are reported immediately, not via the failure mechanism.
							dynamicError(err);
						}
						break;

                    default:
                        // Other node kinds cannot be built by this feed.
                        throw new java.lang.IllegalArgumentException("Unknown node kind " + nodeKind);
					}
				// A fresh buffer means the feed can be reused without earlier content leaking in.
				buffer = new FastStringBuffer(100);
				base.close();
			} // otherwise just tidy up, no action required.
		}
		
		/// <summary>
		/// Passes string content straight to the next outputter of the enclosing feed.
		/// </summary>
		internal class SimpleTextConsumer:CharSequenceConsumer
		{
			
            internal SimpleNodeConstructorFeed feed;
			internal SimpleTextConsumer(SimpleNodeConstructorFeed enclosing)
			{
				feed = enclosing;
			}
			
			public virtual CharSequenceConsumer cat(java.lang.CharSequence s)
			{
				try
				{
					feed.getNextOutputter().characters(s, Loc.NONE, 0);
				}
				catch (XPathException err)
				{
					// Write errors are reported immediately through the enclosing feed, and the
					// consumer stays usable.
					feed.dynamicError(err);
				}
				return this;
			}
			
			public virtual void open()
			{
				CharSequenceConsumer.__DefaultMethods.open(this);
			}
			
			public virtual CharSequenceConsumer cat(char c)
			{
				// Single characters take the interface's default path.
				return CharSequenceConsumer.__DefaultMethods.cat(this, c);
			}
			
			public virtual void close()
			{
				CharSequenceConsumer.__DefaultMethods.close(this);
			}
		}
	}
}
