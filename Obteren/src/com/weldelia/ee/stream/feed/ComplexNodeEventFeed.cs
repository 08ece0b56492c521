/*
 * Turns the items and node events of a streaming expression into output events on an Outputter,
 * which is the parent feed by default. Attribute nodes become attribute events, and other nodes
 * are copied with their namespaces and type annotations. Adjacent atomic values become text
 * separated by one space, arrays are flattened member by member, and any other item raises
 * XTDE0450. open() runs the base open and then processLeft, and close() runs processRight and then
 * the base close. isOpen gates append, endSelectedParentNode and close, while the pass-through
 * event methods check only hasFailed() and hand downstream XPathExceptions to dynamicError.
 */
using System;
using com.weldelia.ee.stream.om;
using com.weldelia.ee.stream.watch;
using net.sf.saxon.expr;
using net.sf.saxon.expr.parser;
using net.sf.saxon.ma.arrays;
using net.sf.saxon.om;
using net.sf.saxon.s9api;
using net.sf.saxon.trans;
using net.sf.saxon.type;
using net.sf.saxon.value;
using Receiver = net.sf.saxon.@event.Receiver;
using ReceiverOption = net.sf.saxon.@event.ReceiverOption;

namespace com.weldelia.ee.stream.feed{

    /// <summary>
    /// A ComplexNodeEventFeed is an ItemFeed that passes the items and node events it receives
    /// on to an Outputter.
    /// </summary>
    /// <remarks>
    /// <para>A subclass must define processLeft(), which is called once when the feed is opened.</para>
    /// <para>A subclass must also define processRight(), which is called when the feed is closed.</para>
    /// </remarks>
    public abstract class ComplexNodeEventFeed : com.weldelia.ee.stream.feed.ItemFeed
    {
        /// <summary>
        /// Set to true by the first open() even when processLeft fails, and cleared only by a
        /// close() whose processRight succeeds. append, endSelectedParentNode and close consult it,
        /// but the pass-through event methods do not.
        /// </summary>
        private bool isOpen = false;
        /// <summary>
        /// True only when the last item appended was atomic, so the next atomic value gets a single
        /// space before it. Example: appending 1 then 2 writes "1", then " ", then "2". Any node
        /// item and every pass-through event resets it.
        /// </summary>
        private bool previousAtomic = false;

        /// <summary>
        /// Destination of all output events. It is protected internal, so a subclass may point it
        /// elsewhere.
        /// </summary>
        protected internal net.sf.saxon.@event.Outputter next;

        /// <param name="exp">the expression this ComplexNodeEventFeed represents</param>
        /// <param name="parentExpressionFeed">the parent feed, which also receives the output</param>
        /// <param name="context">the expression context</param>
        public ComplexNodeEventFeed(Expression exp, ItemFeed parentExpressionFeed, XPathContext context) : base(exp, parentExpressionFeed, context)
        {
            // With no reassignment, events go straight to the parent feed, which therefore also
            // acts as the outputter.
            next = parentExpressionFeed;
        }

        /// <summary>
        /// Called when the feed is opened.
        /// </summary>
        /// <param name="xpc">the XPath execution context</param>
        /// <exception cref="XPathException"></exception>
        protected internal abstract void processLeft(XPathContext xpc);

        /// <summary>
        /// Called when the feed is closed.
        /// </summary>
        /// <param name="xpc">the XPath execution context</param>
        /// <exception cref="XPathException"></exception>
        protected internal abstract void processRight(XPathContext xpc);

        /// <seealso cref="net.sf.saxon.@event.Outputter"/>
        /// <exception cref="XPathException"/>
        public override void append(net.sf.saxon.om.Item item)
        {
            // This check comes before the open and failure gate, so the error is thrown to the
            // caller directly rather than reported through dynamicError. It is raised even when
            // the feed is closed.
            if (item is FleetingParentNode)
            {
                XPathException err = new XPathException("Internal streaming error: streamed node cannot be used directly to construct output node", "SXST0067", this.getExpression().getLocation());
                throw err;
            }

            // Items that arrive before open, after close, or once the feed has failed are dropped
            // without output.
            if (isOpen && !hasFailed())
            {
                try
                {
                    net.sf.saxon.@event.Outputter outputter = next;

                    if (item is NodeInfo)
                    {
                        NodeInfo ni = (NodeInfo)item;
                        int kind = ni.getNodeKind();
                        // Attribute nodes are emitted as a single attribute event built from the
                        // node's name, type annotation and string value, with the expression's
                        // location. Every other node kind is copied in full into the outputter.
                        if (kind == net.sf.saxon.type.Type.ATTRIBUTE)
                        {
                            outputter.attribute(NameOfNode.makeName(ni), (SimpleType)ni.getSchemaType(), ni.getStringValueCS(), this.getExpression().getLocation(), ReceiverOption.NONE);
                        }
                        else
                        {
                            ((NodeInfo)item).copy(outputter, CopyOptions.ALL_NAMESPACES | CopyOptions.TYPE_ANNOTATIONS, getExpression().getLocation());
                        }
                        // Clearing the flag means an atomic value that follows a node gets no
                        // leading space.
                        previousAtomic = false;
                    }
                    else if (item is AtomicValue)
                    {
                        // The separator goes out only between two consecutive atomic values, never
                        // before the first one. The properties value 1048576 is passed as it
                        // stands.
                        if (previousAtomic)
                        {
                            outputter.characters(" ", Loc.NONE, 1048576);
                        }
                        outputter.characters(item.getStringValueCS(), this.getExpression().getLocation(), ReceiverOption.NONE);
                        previousAtomic = true;
                    }
                    else if (item is ArrayItem)
                    {
                        // Each member's items are appended in order through a recursive append, so
                        // nested arrays flatten too and the spacing rule spans member boundaries.
                        // Example: ["a","b"] writes "a", " ", "b". An empty array writes nothing
                        // and leaves previousAtomic as it was.
                        java.util.Iterator members = ((ArrayItem)item).members().iterator();
                        while (members.hasNext())
                        {
                            GroundedValue member = (GroundedValue)members.next();
                            java.util.Iterator items = member.asIterable().iterator();
                            while (items.hasNext())
                            {
                                append((net.sf.saxon.om.Item)items.next());
                            }
                        }
                    }
                    else
                    {
                        // This is reached by any item that is not a node, an atomic value or an
                        // array. Because it is thrown inside the try, the catch below reports it
                        // through dynamicError instead of letting it propagate.
                        XPathException err = new XPathException("Cannot write a function item to the content of an XDM tree", "XTDE0450");
                        throw err;
                    }

                }
                catch (XPathException xpe)
                {
                    // Errors are reported to dynamicError and not rethrown, so the caller carries
                    // on. Later calls may be skipped by the hasFailed() checks.
                    XPathException xe = xpe;
                    dynamicError(xe);
                }
            }
        }


        /// <seealso cref="com.weldelia.ee.stream.Feed.open"/>
        /// <exception cref="XPathException" />
        public override void open(Terminator terminator)
        {
            // A repeated open() while the feed is open does nothing, so processLeft runs once per
            // open cycle.
            if (!isOpen)
            {
                base.open(terminator);

                try
                {
                    // processLeft runs only after base.open has taken the terminator. A failure is
                    // reported rather than thrown.
                    processLeft(getContext());
                }
                catch (XPathException e)
                {
                    XPathException xe = e;
                    dynamicError(xe);
                    
                }
                // This is set whatever processLeft did, so a failed open still counts as open.
                this.isOpen = true;
            }
        }

        /// <exception cref="XPathException" />
        public override Receiver startSelectedParentNode(FleetingParentNode node, Location locationId)
        {
            // Starting a selected parent node is not supported here, and every call throws
            // whatever the state.
            throw new java.lang.UnsupportedOperationException();
        }

        /// <exception cref="XPathException" />
        public override void endSelectedParentNode(Location locationId)
        {
            // This uses the same gate as append: nothing is forwarded unless the feed is open and
            // has not failed.
            if (isOpen && !hasFailed())
            {
                try
                {
                    // Unlike the other events, this one goes to getResult() rather than to next.
                    getResult().endSelectedParentNode(locationId);
                }
                catch (XPathException e)
                {
                    XPathException xe = e;
                    dynamicError(xe);
                }
            }
        }

        /// <seealso cref="com.weldelia.ee.stream.Feed.close"/>
        /// <exception cref="XPathException" />
        public override void close()
        {
            // close() acts only on an open feed that has not failed. A second close after a
            // successful one does nothing.
            if (isOpen && !hasFailed())
            {
                try
                {
                    // processRight must come before base.close so its output can still reach the
                    // result. If it fails, the early return skips base.close and leaves isOpen
                    // true.
                    processRight(getContext());
                }
                catch (XPathException e)
                {
                    XPathException xe = e;
                    dynamicError(xe);
                    return;
                }

                base.close();
                // Clearing the flag lets a later open() run base.open and processLeft again.
                isOpen = false;
            }
        }

        /// <summary>
        /// Set the <see cref="net.sf.saxon.@event.ComplexContentOutputter"/> used to buffer the result.
        /// </summary>
        /// <param name="out">buffer used for processing</param>
        protected internal virtual void setComplexContentOutputter(net.sf.saxon.@event.ComplexContentOutputter @out)
        {

        }

        /// <seealso cref="net.sf.saxon.@event.Outputter"/>
        /// <exception cref="XPathException" />
        public override void startDocument(int properties)
        {
            // From here down, each event is forwarded to next whenever the feed has not failed,
            // without checking isOpen.
            if (!hasFailed())
            {
                try
                {
                    next.startDocument(properties);
                }
                catch (XPathException e)
                {
                    XPathException xe = e;
                    dynamicError(xe);
                }
            }
            // The flag is reset even when the feed has failed, so an atomic value after any markup
            // starts without a separator.
            previousAtomic = false;
        }


        /// <seealso cref="net.sf.saxon.@event.Outputter"/>
        /// <exception cref="XPathException" />
        public override void endDocument()
        {
            if (!hasFailed())
            {
                try
                {
                    next.endDocument();
                }
                catch (XPathException e)
                {
                    XPathException xe = e;
                    dynamicError(xe);
                }
            }
            previousAtomic = false;
        }

        /// <seealso cref="net.sf.saxon.@event.Outputter"/>
        /// <exception cref="XPathException" />
        public override void startElement(NodeName elemName, SchemaType typeCode, Location location, int properties)
        {
            if (!hasFailed())
            {
                try
                {
                    // Both startElement overloads forward unchanged and differ only in whether
                    // attributes and namespaces travel with the start tag.
                    next.startElement(elemName, typeCode, location, properties);
                }
                catch (XPathException e)
                {
                    XPathException xe = e;
                    dynamicError(xe);
                }
            }
            previousAtomic = false;
        }

        /// <seealso cref="net.sf.saxon.@event.Outputter"/>
        /// <exception cref="XPathException" />
        public override void startElement(NodeName elemName, SchemaType type, AttributeMap attributes, NamespaceMap namespaces, Location location, int properties)
        {
            if (!hasFailed())
            {
                try
                {
                    next.startElement(elemName, type, attributes, namespaces, location, properties);
                }
                catch (XPathException e)
                {
                    XPathException xe = e;
                    dynamicError(xe);
                }
            }
            previousAtomic = false;
        }

        /// <seealso cref="net.sf.saxon.@event.Outputter"/>
        /// <exception cref="XPathException" />
        public override void @namespace(string prefix, string namespaceUri, int properties)
        {
            if (!hasFailed())
            {
                try
                {
                    // A namespace event also clears previousAtomic, like every other event.
                    next.@namespace(prefix, namespaceUri, properties);
                }
                catch (XPathException e)
                {
                    XPathException xe = e;
                    dynamicError(xe);
                }
            }
            previousAtomic = false;
        }

        /// <seealso cref="net.sf.saxon.@event.Outputter"/>
        /// <exception cref="XPathException" />
        public override void attribute(NodeName attName, SimpleType typeCode, java.lang.CharSequence value, Location location, int properties)
        {
            if (!hasFailed())
            {
                try
                {
                    // This attribute event comes from upstream, which is separate from the
                    // attribute nodes that append converts itself.
                    next.attribute(attName, typeCode, value, location, properties);
                }
                catch (XPathException e)
                {
                    XPathException xe = e;
                    dynamicError(xe);
                }
            }
            previousAtomic = false;
        }

        /// <seealso cref="net.sf.saxon.@event.Outputter"/>
        /// <exception cref="XPathException" />
        public override void startContent()
        {
            if (!hasFailed())
            {
                try
                {
                    next.startContent();
                }
                catch (XPathException e)
                {
                    XPathException xe = e;
                    dynamicError(xe);
                }
            }
            previousAtomic = false;
        }

        /// <seealso cref="net.sf.saxon.@event.Outputter"/>
        /// <exception cref="XPathException" />
        public override void endElement()
        {
            if (!hasFailed())
            {
                try
                {
                    next.endElement();
                }
                catch (XPathException e)
                {
                    XPathException xe = e;
                    dynamicError(xe);
                }
            }
            previousAtomic = false;
        }

        /// <seealso cref="net.sf.saxon.@event.Outputter"/>
        /// <exception cref="XPathException" />
        public override void characters(java.lang.CharSequence chars, Location location, int properties)
        {
            if (!hasFailed())
            {
                try
                {
                    // Characters passed through directly also clear the flag, so an atomic value
                    // appended after raw text gets no leading space.
                    next.characters(chars, location, properties);
                }
                catch (XPathException e)
                {
                    XPathException xe = e;
                    dynamicError(xe);
                }
            }
            previousAtomic = false;
        }

        /// <seealso cref="net.sf.saxon.@event.Outputter"/>
        /// <exception cref="XPathException" />
        public override void processingInstruction(string name, java.lang.CharSequence data, Location location, int properties)
        {
            if (!hasFailed())
            {
                try
                {
                    // Processing instructions are forwarded unchanged, and errors are reported
                    // rather than thrown.
                    next.processingInstruction(name, data, location, properties);
                }
                catch (XPathException e)
                {
                    XPathException xe = e;
                    dynamicError(xe);
                }
            }
            previousAtomic = false;
        }

        /// <seealso cref="net.sf.saxon.@event.Outputter"/>
        /// <exception cref="XPathException" />
        public override void comment(java.lang.CharSequence content, Location location, int properties)
        {
            if (!hasFailed())
            {
                try
                {
                    // Comments follow the same pattern: forward, report any failure to
                    // dynamicError, then reset previousAtomic.
                    next.comment(content, location, properties);
                }
                catch (XPathException e)
                {
                    XPathException xe = e;
                    dynamicError(xe);
                }
            }
            previousAtomic = false;
        }
    }
}
