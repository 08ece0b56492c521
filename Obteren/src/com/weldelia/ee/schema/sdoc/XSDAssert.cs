namespace com.weldelia.ee.schema.sdoc
{
	using Assertion = com.weldelia.ee.schema.Assertion;
	using PostureAndSweep = com.weldelia.ee.stream.PostureAndSweep;
	using Streamability = com.weldelia.ee.stream.Streamability;
	using Expression = net.sf.saxon.expr.Expression;
	using ContextItemExpression = net.sf.saxon.expr.ContextItemExpression;
	using FilterExpression = net.sf.saxon.expr.FilterExpression;
	using ForExpression = net.sf.saxon.expr.ForExpression;
	using LetExpression = net.sf.saxon.expr.LetExpression;
	using Literal = net.sf.saxon.expr.Literal;
	using Operand = net.sf.saxon.expr.Operand;
	using SystemFunctionCall = net.sf.saxon.expr.SystemFunctionCall;
	using LocalBinding = net.sf.saxon.expr.LocalBinding;
	using LocalVariableReference = net.sf.saxon.expr.LocalVariableReference;
	using QuantifiedExpression = net.sf.saxon.expr.QuantifiedExpression;
	using Choose = net.sf.saxon.expr.instruct.Choose;
	using GlobalParam = net.sf.saxon.expr.instruct.GlobalParam;
	using Configuration = net.sf.saxon.Configuration;
	using Feature = net.sf.saxon.lib.Feature;
	using NodeInfo = net.sf.saxon.om.NodeInfo;
	using PackageData = net.sf.saxon.om.PackageData;
	using StructuredQName = net.sf.saxon.om.StructuredQName;
	using ContextItemStaticInfo = net.sf.saxon.expr.parser.ContextItemStaticInfo;
	using ExpressionTool = net.sf.saxon.expr.parser.ExpressionTool;
	using ExpressionVisitor = net.sf.saxon.expr.parser.ExpressionVisitor;
	using ContextItemStaticInfoEE = com.weldelia.ee.trans.ContextItemStaticInfoEE;
	using Empty = net.sf.saxon.functions.Empty;
	using SystemFunction = net.sf.saxon.functions.SystemFunction;
	using NodeKindTest = net.sf.saxon.pattern.NodeKindTest;
	using NodeTest = net.sf.saxon.pattern.NodeTest;
	using IndependentContext = net.sf.saxon.sxpath.IndependentContext;
	using XPathEvaluator = net.sf.saxon.sxpath.XPathEvaluator;
	using XPathExpression = net.sf.saxon.sxpath.XPathExpression;
	using XPathVariable = net.sf.saxon.sxpath.XPathVariable;
	using XPathException = net.sf.saxon.trans.XPathException;
	using AttributeLocation = net.sf.saxon.tree.AttributeLocation;
	using ElementImpl = net.sf.saxon.tree.linked.ElementImpl;
	using BooleanValue = net.sf.saxon.value.BooleanValue;
	using GroundedValue = net.sf.saxon.value.GroundedValue;
	using Integer = java.lang.Integer;
	using String = java.lang.String;

	/// <summary>
	/// An xsd:assert element in the schema
	/// </summary>
	public class XSDAssert : AnnotationParent
	{
		private Assertion assertion;

		/// <summary>
		/// Create an assert element
		/// </summary>

		public XSDAssert() : base()
		{
			assertion = null;
		}

		/// <exception cref="net.sf.saxon.type.SchemaException"/>
		public override void prepareAttributes()
		{
			if (getXSDSchema().getSchemaCompiler().getLanguageVersion() == 10)
			{
				// only allowed if XSD 1.1 is enabled
				error("The xs:assert element requires XSD 1.1 to be enabled");
			}
			net.sf.saxon.om.AttributeMap atts = attributes();
			string[] allowed = new string[]{"id", "test", "xpathDefaultNamespace"};
			allowAttributes(atts, allowed);

			string defaultNS = atts.getValue("", "xpathDefaultNamespace");
			if (defaultNS == null)
			{
				defaultNS = getXSDSchema().getXPathDefaultNamespace();
			}

			// The special tokens are resolved here so the static context receives a real namespace
			// URI; "##local" means no namespace, given as the empty string.
			if (defaultNS == "##defaultNamespace")
			{
				defaultNS = getURIForPrefix("", true);
			}
			else if (defaultNS == NAMESPACE_TARGET)
			{
				defaultNS = getXSDSchema().getTargetNamespace();
			}
			else if (defaultNS == NAMESPACE_LOCAL)
			{
				defaultNS = "";
			}

			bool streamable = false;
			string ss = atts.getValue(net.sf.saxon.lib.NamespaceConstant.SAXON, "streamable");
			if (ss != null)
			{
				streamable = parseBooleanAttribute("streamable", ss);
			}

			string test = atts.getValue("", "test");
			if (test == null)
			{
				missingAttribute("test");
				// After reporting the missing attribute, "." is used so compilation can continue
				// and further errors can be reported.
				test = ".";
			}

			Configuration config = getConfiguration();
			SchemaElement.XPathStaticContext env = new SchemaElement.XPathStaticContext(this, config);
			((IndependentContext) env).setDefaultElementNamespace(defaultNS);
			env.setNamespaceResolver(makeNamespaceContext());
			env.setBaseURI(getBaseURI());
			env.setRequiredContextItemType(NodeKindTest.ANY);
			env.setContextItemParentless(true);
			env.setContainingLocation(new AttributeLocation(this, new StructuredQName("", "", "test")));
			// The XPath version comes from configuration unless the schema allows the
			// any-xpath-version extension, which forces 31.
			int xpathLanguageLevel = ((Integer) config.getConfigurationProperty(Feature.XPATH_VERSION_FOR_XSD)).intValue();
			if (getXSDSchema().getAllowedExtensions().contains("any-xpath-version"))
			{
				xpathLanguageLevel = 31;
			}
			env.setXPathLanguageLevel(xpathLanguageLevel);

			// bind the variable "$value"

			XPathVariable variableValue = env.declareVariable("", "value");

			// declare all the static global parameters
			java.util.Map globalParameters = new java.util.HashMap();
			java.util.Iterator iter = getXSDSchema().getGlobalParams().iterator();
			while (iter.hasNext())
			{
				GlobalParam gp = (GlobalParam) iter.next();
				XPathVariable var = env.declareVariable(gp.getVariableQName());
				// Each global parameter body is cast to a Literal, so its value is fixed at schema
				// compile time and used as the variable's default.
				GroundedValue val = ((Literal) gp.getBody()).getValue();
				var.setDefaultValue(val);
				globalParameters.put(gp.getVariableQName(), var);
			}

			bool isAssertElement = getLocalPart() == "assert";
			// Failing-node rewriting applies only to plain xs:assert elements not marked
			// saxon:streamable; streamable assertions keep the boolean form.
			bool isStreamableAssertion = isAssertElement && !streamable;
			XPathEvaluator xpe = isStreamableAssertion ? new CustomizedXPath(getConfiguration()) : new XPathEvaluator(getConfiguration());
			XPathExpression exp;
			try
			{
				xpe.setStaticContext(env);
				exp = xpe.createExpression(test);
			}
			catch (XPathException e)
			{
				error(e.getMessage());
				try
				{
					// substitute an expression that always fails, so that compilation can continue
					exp = xpe.createExpression("false()");
				}
				catch (XPathException e2)
				{
					// Compiling "false()" should never fail, so an exception here is treated as an
					// internal error rather than a schema error.
					throw new java.lang.AssertionError(e2.getMessage());
				}
			}
			assertion = new Assertion(((PreparedSchema) getSchema()).getConfiguration(), exp, variableValue, globalParameters, test);
			// Must match the evaluator choice above: the Assertion reads the result as failing
			// nodes only when the expression was rewritten by CustomizedXPath.
			assertion.setReturnsFailingNodes(isStreamableAssertion);
			assertion.setStaticContext(env);
			string message = atts.getValue(net.sf.saxon.lib.NamespaceConstant.SAXON, "message");
			assertion.setMessage(message);

			if (streamable)
			{
				// A plain text search on the test string; any occurrence of "$value", even inside
				// a string literal, blocks the streamability analysis.
				if (test.Contains("$value"))
				{
					warning("Assertion is not streamable because it refers to $value");
				}
				else
				{
					ContextItemStaticInfoEE cit = new ContextItemStaticInfoEE(NodeKindTest.ANY, false, com.weldelia.ee.stream.Posture.FREE_RANGING);
					java.util.List reasons = new java.util.ArrayList();
					PostureAndSweep p = Streamability.getStreamability(exp.getInternalExpression(), cit, reasons);
					// A consuming sweep leaves the assertion non-streamable; only a non-consuming
					// sweep is recorded on the assertion.
					if (p.getSweep() == com.weldelia.ee.stream.Sweep.CONSUMING)
					{
						System.Text.StringBuilder sb = new System.Text.StringBuilder("Assertion {" + test + "} is not streamable. ");
						java.util.Iterator reasonIter = reasons.iterator();
						while (reasonIter.hasNext())
						{
							string reason = (string) reasonIter.next();
							sb.Append(reason).Append(". ");
						}
						warning(sb.ToString());
					}
					else
					{
						assertion.setSweep(p.getSweep());
					}
				}
			}

			processId();
		}

		/// <summary>
		/// Get the compiled assertion
		/// </summary>
		public virtual Assertion getAssertion()
		{
			return assertion;
		}

		/// <summary>CustomizedXPath extends XPathEvaluator and rewrites the compiled
		/// assertion so that, instead of a boolean, evaluating it delivers the nodes
		/// that cause the assertion to fail.
		/// Given returnsFailingNodes(...), the Assertion object then returns
		/// the nodes indicated by the test, rather than the supplied node.
		/// </summary>
		public class CustomizedXPath : XPathEvaluator
		{
			/// <summary>
			/// Create an XPathEvaluator
			/// </summary>
			/// <param name="config">the Saxon configuration to be used.</param>
			public CustomizedXPath(Configuration config) : base(config)
			{
			}
			/// <summary>
			/// Post-process the compiled expression to take account of constructs not easily handled by the parser.
			/// </summary>
			/// <remarks>Performs the following rearrangements:
			/// <code> EVERY $x IN NODES SATISFIES C ==> FOR $x IN NODES RETURN (IF C THEN () ELSE $x)
			/// EMPTY(NODES) ==> NODES
			/// otherwise X ==> .[not(X)] </code>
			/// </remarks>
			/// <param name="exp">the expression to be rewritten</param>
			/// <param name="visitor">ExpressionVisitor</param>
			/// <param name="cit">the static context item</param>
			/// <exception cref="XPathException">if internal error</exception>
			/// <returns>the rewritten expression</returns>

			protected internal override Expression postProcess(Expression exp, ExpressionVisitor visitor, ContextItemStaticInfo cit)
			{
				Expression body = exp;
				Operand bodyOp = null;
				// Strip any enclosing let-expressions so the rewrite applies to the innermost
				// body; bodyOp keeps the operand that holds it so the result can be put back in
				// place.
				while (body is LetExpression)
				{
					bodyOp = ((LetExpression) body).getActionOp();
					body = bodyOp.getChildExpression();
				}
				if (body is QuantifiedExpression && ((QuantifiedExpression) body).getOperator() == net.sf.saxon.expr.Token.EVERY)
				{
					QuantifiedExpression q = (QuantifiedExpression) body;
					// Only rewrite when the quantified sequence is statically known to be nodes;
					// otherwise the failing items could not be returned as nodes, and control
					// falls through to the generic .[not(X)] form.
					if (q.getSequence().getItemType() is NodeTest)
					{
						Operand seqOp = q.getSequenceOp();
						Operand actionOp = q.getActionOp();
						Expression action = actionOp.getChildExpression();
						// The second condition is a constant true literal, acting as the else
						// branch: if the action holds, yield the empty sequence, otherwise yield
						// the range variable, so only violating nodes come back.
						Expression[] conditions = new Expression[]{action, Literal.makeLiteral(BooleanValue.TRUE)};
						Expression[] actions = new Expression[]{Literal.makeEmptySequence(), new LocalVariableReference(q)};
						Choose choice = new Choose(conditions, actions);
						ForExpression forExp = new ForExpression();
						forExp.setSequence(seqOp.getChildExpression());
						forExp.setVariableQName(q.getVariableQName());
						forExp.setAction(choice);
						// The new for-expression takes over the binding from the quantifier;
						// without rebinding, references in the condition would still point at the
						// discarded quantified expression.
						ExpressionTool.rebindVariableReferences(choice, q, forExp);
						// When let-expressions were stripped, the rewritten body is spliced into
						// the innermost one and the whole outer expression is re-optimized,
						// keeping the let bindings in scope.
						if (bodyOp != null)
						{
							bodyOp.setChildExpression(forExp);
							return exp.optimize(visitor, cit);
						}
						else
						{
							return forExp.optimize(visitor, cit);
						}
					}
				}
				else if (body.isCallOn(typeof(Empty)))
				{
					// empty(NODES) fails exactly when NODES is non-empty, so returning NODES
					// itself yields the nodes that break the assertion.
					Operand opand0 = ((SystemFunctionCall) body).getOperanda().getOperand(0);
					if (opand0.getChildExpression().getItemType() is NodeTest)
					{
						if (bodyOp != null)
						{
							bodyOp.setChildExpression(opand0.getChildExpression());
							// Unlike the quantifier branch, no re-optimization is done here; the
							// operand is moved as it stands.
							return exp;
						}
						else
						{
							return opand0.getChildExpression();
						}
					}
				}
				// Generic case: the filter yields the context node when the test is false and
				// nothing when it is true, so a passing assertion returns an empty sequence.
				Expression e2 = SystemFunction.makeCall("not", exp.getRetainedStaticContext(), new Expression[]{exp});
				return new FilterExpression(new ContextItemExpression(), e2);
			}
		}
	}
}
