/*
 * Holds a compiled XPath condition with its source text, static context, declared parameters and
 * optional value variable, and evaluates it against simple values or element nodes during
 * validation. testSimple and testComplex each build a dynamic context, bind the value variable
 * when present, then call setDocumentsAndCollections so that doc() and named collections raise
 * errors. Evaluation errors are reported as warnings and count as failure instead of propagating.
 * The nested classes adapt private helpers and getProperty to library callback interfaces, and
 * serialize writes the same fields out as an assertion element.
 */
#pragma warning disable 109, 1591

using com.weldelia.config;
using com.weldelia.ee.stream;
using com.weldelia.ee.validate;
using net.sf.saxon;
using net.sf.saxon.expr;
using net.sf.saxon.expr.parser;
using net.sf.saxon.functions;
using net.sf.saxon.lib;
using net.sf.saxon.om;
using net.sf.saxon.sxpath;
using net.sf.saxon.trans;
using net.sf.saxon.type;
using net.sf.saxon.value;


namespace com.weldelia.ee.schema
{
	public class Assertion : SchemaStructure, net.sf.saxon.type.SchemaComponent, SerializableSchemaComponent
	{
		private XPathExpression condition;
		private XPathVariable valueVariable;
		/// <summary>
		/// Passed with the run's saved validation parameters to
		/// ValidationParams.setValidationParams whenever a dynamic context is built from a
		/// controller.
		/// </summary>
		private java.util.Map declaredParams;
		private string conditionText;
		private string message;
		private net.sf.saxon.sxpath.XPathStaticContext staticContext;
		/// <summary>
		/// Both constructors default this to INSPECTIVE; serialize compares against that instance
		/// by reference and omits the sweep attribute when it matches.
		/// </summary>
		private Sweep sweep;
		/// <summary>
		/// When true, testComplex treats every item the condition yields as a failing node instead
		/// of using the condition's boolean value.
		/// </summary>
		private bool returnsFailingNodes;

		/// <summary>
		/// Installs a resolver that throws on every document request, sets the default collection
		/// to the empty-collection URI, and installs a finder that accepts only that URI, so
		/// collection() with no argument yields nothing while any explicit collection raises an
		/// error.
		/// </summary>
		public static void setDocumentsAndCollections(net.sf.saxon.Configuration config, net.sf.saxon.sxpath.XPathDynamicContext context)
		{
			context.setURIResolver(new Assertion.DocumentRefusingResolver(config));
			context.getXPathContextObject().getController().setDefaultCollection(net.sf.saxon.functions.CollectionFn.EMPTY_COLLECTION_URI);
			context.setCollectionFinder(new Assertion.EmptyCollectionFinder());
		}

		public virtual XPathVariable getValueVariable()
		{
			return this.valueVariable;
		}

		public virtual string getConditionText()
		{
			return this.conditionText;
		}

		private static void addNode(java.util.List list, net.sf.saxon.om.Item it)
		{
			list.add((NodeInfo) it);
		}

		private static ResourceCollection findEmptyCollection(XPathContext xpc, string uri)
		{
			if (uri.Equals((object) CollectionFn.EMPTY_COLLECTION_URI))
			{
				return CollectionFn.EMPTY_COLLECTION;
			}
			else
			{
				throw new XPathException("No collections are available when processing assertions");
			}
		}

		/// <summary>
		/// The first item of the first argument names the property; unknown names yield the empty
		/// sequence, and "test" needs setStaticContext to have been called because it reads
		/// namespaces and base URI from the static context.
		/// </summary>
		private Sequence getProperty(XPathContext context, Sequence[] arguments)
		{
			string property = arguments[0].head().getStringValue();
			switch (property)
			{
				case "class":
					return new StringValue((java.lang.CharSequence) "Assertion");

				case "implementation":
					return (Sequence) new ObjectValue((object) this);

				case "test":
					return (Sequence) SchemaStructure.makeXPathExpressionPropertyRecord(this.conditionText, this.staticContext.getNamespaceResolver(), this.staticContext.getStaticBaseURI());

				default:
					return (Sequence) EmptySequence.getInstance();
			}
		}

		public Assertion()
		{
			this.sweep = Sweep.INSPECTIVE;
		}

		public Assertion(EnterpriseConfiguration config, XPathExpression condition, XPathVariable valueVariable, java.util.Map @params, string text)
		{
			this.sweep = Sweep.INSPECTIVE;
			this.setConfiguration((net.sf.saxon.Configuration) config);
			this.condition = condition;
			this.valueVariable = valueVariable;
			this.declaredParams = @params;
			this.conditionText = text;
		}

		public virtual XPathExpression getCondition()
		{
			return this.condition;
		}

		public virtual void setMessage(string message)
		{
			this.message = message;
		}

		public virtual string getMessage()
		{
			return this.message;
		}

		public virtual void setSweep(Sweep sweep)
		{
			this.sweep = sweep;
		}

		public virtual Sweep getSweep()
		{
			return this.sweep;
		}

		public virtual void setReturnsFailingNodes(bool failingNodes)
		{
			this.returnsFailingNodes = failingNodes;
		}

		public virtual void setStaticContext(net.sf.saxon.sxpath.XPathStaticContext staticContext)
		{
			this.staticContext = staticContext;
		}

		public virtual net.sf.saxon.sxpath.XPathStaticContext getStaticContext()
		{
			return this.staticContext;
		}

		/// <summary>
		/// With a ValidationContext the dynamic context comes from its controller with no context
		/// item and receives the validation parameters; otherwise a standalone context is created
		/// and configuration comes from the static context.
		/// </summary>
		public virtual bool testSimple(AtomicSequence value, ConversionRules rules)
		{
			Controller controller;
			Configuration config;
			net.sf.saxon.type.ValidationParams savedParams;
			XPathDynamicContext context;
			if (rules is ValidationContext)
			{
				try
				{
					controller = ((ValidationContext) rules).getController();
					config = controller.getConfiguration();
					savedParams = ((ValidationContext) rules).getValidationParams();
					context = this.condition.createDynamicContext(controller, (net.sf.saxon.om.Item) null);
					net.sf.saxon.type.ValidationParams.setValidationParams(this.declaredParams, savedParams, context);
				}
				catch (XPathException xe)
				{
					// Setup failures are not validation results, so they surface as an unchecked
					// exception rather than false.
					throw new java.lang.IllegalStateException(xe.getMessage());
				}
			}
			else
			{
				context = this.condition.createDynamicContext();
				context.getXPathContextObject().getController();
				config = this.staticContext.getConfiguration();
			}

			setDocumentsAndCollections(config, context);
			try
			{
				// A null value is bound as the empty sequence, so the condition still finds the
				// variable defined.
				if (this.getValueVariable() != null)
				{
					context.setVariable(this.getValueVariable(), value == null ? (Sequence) EmptySequence.getInstance() : value);
				}

				return ExpressionTool.effectiveBooleanValue(this.condition.iterate(context));
			}
			catch (XPathException e)
			{
				// Any evaluation error is reported as a warning and the value is treated as
				// invalid.
				context.getErrorReporter().report(new XmlProcessingException(e).asWarning());
				return false;
			}
		}

		/// <summary>
		/// Returns the nodes that fail; an empty list means the assertion holds. Unlike testSimple
		/// a ValidationContext is required and the element itself is the context item.
		/// </summary>
		public virtual java.util.List testComplex(NodeInfo contextItem, AtomicSequence value, ValidationContext rules)
		{
			Controller controller;
			Configuration config;
			net.sf.saxon.type.ValidationParams savedParams;
			XPathDynamicContext context;
			try
			{
				controller = rules.getController();
				config = controller.getConfiguration();
				savedParams = rules.getValidationParams();
				context = this.condition.createDynamicContext(controller, (net.sf.saxon.om.Item) contextItem);
				net.sf.saxon.type.ValidationParams.setValidationParams(this.declaredParams, savedParams, context);
				if (this.getValueVariable() != null)
				{
					context.setVariable(this.getValueVariable(), value == null ? (Sequence) EmptySequence.getInstance() : value);
				}
			}
			catch (XPathException e)
			{
				throw new java.lang.IllegalStateException(e.getMessage());
			}

			setDocumentsAndCollections(config, context);
			java.util.ArrayList failingNodes = new java.util.ArrayList();
			try
			{
				// Every item returned is collected, each expected to be a node: a condition
				// yielding two nodes reports those two as failing, and an empty result means
				// success.
				if (this.returnsFailingNodes)
				{
					this.condition.iterate(context).forEachOrFail((ItemConsumer) new Assertion.NodeCollector(failingNodes));
					return (java.util.List) failingNodes;
				}

				// Otherwise only the context element is reported, and only when the effective
				// boolean value is false.
				if (!this.condition.effectiveBooleanValue(context))
				{
					((java.util.List) failingNodes).add((object) contextItem);
				}
			}
			catch (XPathException e2)
			{
				// The context element is added on error too; in collecting mode it follows any
				// nodes gathered before the error.
				context.getErrorReporter().report(new XmlProcessingException(e2).asWarning());
				((java.util.List) failingNodes).add((object) contextItem);
			}

			return (java.util.List) failingNodes;
		}

		/// <summary>
		/// Hash and equality depend only on the internal expression, so assertions with the same
		/// condition but different message or sweep compare equal.
		/// </summary>
		public override int hashCode()
		{
			return this.condition.getInternalExpression().hashCode();
		}

		public override bool equals(object other)
		{
			if (other is Assertion)
			{
				return this.condition.getInternalExpression().isEqual(((Assertion) other).condition.getInternalExpression());
			}

			return false;
		}

		/// <summary>
		/// Namespaces, test text, default element namespace and base URI are written so the
		/// condition can be recompiled with the same static context; the static context must be
		/// set.
		/// </summary>
		public virtual void serialize(SchemaModelSerializer serializer)
		{
			serializer.startElement("assertion");
			serializer.emitNamespaceContext(this.staticContext.getNamespaceResolver());
			serializer.emitAttribute("test", this.getConditionText());
			serializer.emitAttribute("defaultNamespace", this.staticContext.getDefaultElementNamespace());
			serializer.emitAttribute("xml:base", this.staticContext.getStaticBaseURI());
			if (!object.ReferenceEquals(this.sweep, Sweep.INSPECTIVE))
			{
				serializer.emitAttribute("sweep", this.sweep.toString());
			}

			serializer.endElement();
		}

		public virtual net.sf.saxon.om.Function getComponentAsFunction()
		{
			Callable callable = new Assertion.ComponentPropertyFunction(this);
			return new CallableFunction(1, callable, net.sf.saxon.type.SchemaComponent.COMPONENT_FUNCTION_TYPE);
		}

		/// <summary>
		/// Every doc() request inside an assertion throws with error code FODC0002, whatever the
		/// href.
		/// </summary>
		internal sealed class DocumentRefusingResolver : StandardURIResolver
		{
			internal DocumentRefusingResolver(net.sf.saxon.Configuration config)
				: base(config)
			{
			}

			public override javax.xml.transform.Source resolve(string href, string @base)
			{
				throw new net.sf.saxon.trans.XPathException("Use of doc() function within an assertion is not allowed", "FODC0002");
			}
		}

		private sealed class NodeCollector : ItemConsumer
		{
			private readonly java.util.List nodes;

			internal NodeCollector(java.util.List nodes)
			{
				this.nodes = nodes;
			}

			public void accept(net.sf.saxon.om.Item it)
			{
				Assertion.addNode(this.nodes, it);
			}
		}

		private sealed class EmptyCollectionFinder : CollectionFinder
		{
			internal EmptyCollectionFinder()
			{
			}

			public ResourceCollection findCollection(net.sf.saxon.expr.XPathContext xpc, string uri)
			{
				return Assertion.findEmptyCollection(xpc, uri);
			}
		}

		private sealed class ComponentPropertyFunction : Callable
		{
			private readonly Assertion assertion;

			internal ComponentPropertyFunction(Assertion assertion)
			{
				this.assertion = assertion;
			}

			public Sequence call(net.sf.saxon.expr.XPathContext context, Sequence[] arguments)
			{
				return this.assertion.getProperty(context, arguments);
			}
		}
	}
}
