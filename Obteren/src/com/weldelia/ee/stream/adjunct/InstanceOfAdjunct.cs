using com.weldelia.ee.stream.feed;
using com.weldelia.ee.stream.watch;
using java.lang;
using net.sf.saxon.expr;
using net.sf.saxon.om;
using net.sf.saxon.s9api;
using net.sf.saxon.tree.util;
using net.sf.saxon.type;
using net.sf.saxon.value;

namespace com.weldelia.ee.stream.adjunct{


/**
	* This class is an adjunct to the {@link net.sf.saxon.expr.InstanceOfExpression}, allowing it
	* to be evaluated against a streamed input.
	*/
	public class InstanceOfAdjunct:InspectionAdjunct, FeedMaker{

		/**
		 * Make an ItemFeed that tests whether the supplied items match the required type and cardinality,
		 * and passes the boolean result to the next outputter.
		 *
		 * @param watchManager the Watch Manager object to be registered in any monitored watches
		 * @param out          the next outputter in the chain. May be null in certain cases.
		 * @param context      the dynamic evaluation context
		 */
		public virtual ItemFeed makeItemFeed(WatchManager watchManager, ItemFeed @out, XPathContext context) {
			return new InstanceOfFeed(getExpression(), @out, context);
		}

		/// <summary>
		/// Consumes a streamed sequence and emits a single boolean: false as soon as an item fails
		/// the item type or a second item arrives under a singleton cardinality, otherwise the
		/// verdict at close.
		/// </summary>
		internal class InstanceOfFeed:GroundedItemFeed
		{
			internal ItemType itemType;
			/// <summary>
			/// Nesting depth inside the current top-level document or element; only events at depth
			/// zero are top-level items of the sequence.
			/// </summary>
			internal int level;
			internal int count;
			internal int cardinality;
			internal bool matchesSoFar;

			/**
			 * The startElement event reports the start of an element node.
			 *
			 * @param elemName      The element name (tag name), as a qualified or expanded name
			 * @param type          The type annotation (defaults to untyped) unless validation
			 *                      is requested on the PipelineConfiguration
			 * @param location      An object providing information about the location of the element in the source
			 *                      document. May be null.
			 * @param properties    Bit fields representing additional information about the element.
			 * @throws net.sf.saxon.trans.XPathException if any failure occurs downstream
			 */
			public override void  startElement(net.sf.saxon.om.NodeName elemName, net.sf.saxon.type.SchemaType type, net.sf.saxon.s9api.Location location, int properties)
			{
				// A top-level element is represented by a childless orphan carrying only its name
				// and type annotation, so its content is never read here; only the node kind, name
				// and annotation take part in the type test.
				if (level == 0 && matchesSoFar)
				{
					Orphan orphan = new Orphan(getConfiguration());
					orphan.setNodeKind(net.sf.saxon.type.Type.ELEMENT);
					orphan.setNodeName(elemName);
					orphan.setTypeAnnotation(type);
					orphan.setStringValue("");
					append(orphan);
				}
				// Incremented even when no longer matching, so the matching endElement brings the
				// depth back to zero.
				level++;
			}

			public override void  append(net.sf.saxon.om.Item a) {
				if (level == 0 && matchesSoFar) {
					// Once matchesSoFar is false no further items are tested or counted.
					if (!itemType.matches(a, getContext().getConfiguration().getTypeHierarchy())) {
						matchesSoFar = false;
					}
					count++;
					// Checked at exactly two so that a sequence of any length beyond one is
					// rejected the moment the second item appears.
					if (count == 2 && !Cardinality.allowsMany(cardinality)) {
						matchesSoFar = false;
					}
					if (!matchesSoFar) {
						// we've finished processing this expression, but need to abort
						// the whole operation including anything that subsequently uses
						// the results of the expression. That's done by closing the
						// outputter

                        getNextOutputter().append((Item) BooleanValue.FALSE);
						getNextOutputter().close();

						// Termination follows the false result so nothing later in the stream is
						// processed; close then sees matchesSoFar false and emits nothing further.
						getTerminator().terminate();
					}
				}
			}

			internal InstanceOfFeed(Expression expression, ItemFeed target, XPathContext context):base(expression, target, context)
			{
				this.itemType = ((InstanceOfExpression) expression).getRequiredItemType();
				this.cardinality = ((InstanceOfExpression) expression).getRequiredCardinality();
				this.matchesSoFar = true;
			}

			/// <summary>
			/// Counters are reset on each open so the feed can be reused for another evaluation.
			/// </summary>
			public override void  open(Terminator ter)
			{
				  base.open(ter);
				  this.count = 0;
				  this.level = 0;
				  this.matchesSoFar = true;
			}

			public override void  close()
			{
				  if (matchesSoFar) {
						// An empty sequence fails only when the cardinality forbids zero, e.g. a
						// required type of element() with no items gives false.
						if (count == 0 && !Cardinality.allowsZero(cardinality)) {
							  matchesSoFar = false;
						}
						getNextOutputter().append((Item) BooleanValue.get(matchesSoFar));
						getNextOutputter().close();
				  }
			}

			/// <summary>
			/// Unlike startElement, this does not check matchesSoFar, but append ignores the item
			/// once matching has failed.
			/// </summary>
			public override void  startDocument(int properties)
			{
				if (level == 0) {
					Orphan orphan = new Orphan(getConfiguration());
					orphan.setNodeKind(net.sf.saxon.type.Type.DOCUMENT);
					append(orphan);
				}
				level++;
			}

			public override void  endDocument()
			{
				level--;
			}

			public override void  @namespace(string namespaceBindings, string namespaceFlag, int props)
			{
				if (level == 0) {
					base.@namespace(namespaceBindings, namespaceFlag, props);
				}
			}

			public override void  attribute(net.sf.saxon.om.NodeName attName, net.sf.saxon.type.SimpleType typeCode, CharSequence value, net.sf.saxon.s9api.Location location, int properties)
			{
				if (level == 0) {
					base.attribute(attName, typeCode, value, location, properties);
				}
			}

			public override void  endElement()
			{
				level--;
			}

			public override void  characters(CharSequence chars, net.sf.saxon.s9api.Location location, int properties)
			{
				if (level == 0) {
					base.characters(chars, location, properties);
				}
			}

			public override void  processingInstruction(string target, CharSequence data, net.sf.saxon.s9api.Location location, int properties)
			{
				if (level == 0) {
					base.processingInstruction(target, data, location, properties);
				}
			}

			public override void  comment(CharSequence chars, net.sf.saxon.s9api.Location location, int properties)
			{
				if (level == 0) {
					base.comment(chars, location, properties);
				}
			}
			/// <summary>
			/// Attributes and namespaces passed with the element are ignored; only name, type and
			/// location reach the orphan.
			/// </summary>
			public override void  startElement(net.sf.saxon.om.NodeName nameCode, net.sf.saxon.type.SchemaType typeCode, net.sf.saxon.om.AttributeMap attributes, net.sf.saxon.om.NamespaceMap namespaces, net.sf.saxon.s9api.Location location, int properties)
			{
				startElement(nameCode, typeCode, location, properties);
			}
		}

		}
}
