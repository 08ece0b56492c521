/*
 * Extends the Saxon XQuery expression with document projection, update execution and streamed
 * execution. newController builds a fresh Controller for each run. For updating queries it
 * switches to a mutable linked tree, and when projection is allowed it hands the controller the
 * path map that getPathMap builds lazily from the query body and the global variables in use. Both
 * runUpdate overloads collect pending updates and apply them, then either return the affected
 * trees or pass each one to an agent. runStreamed requires a compiled inversion and pushes the
 * source through a watch manager into a serializer, while StreamingPreparer swaps stream
 * instructions in the tree for their prepared form.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using com.weldelia.ee.stream;
using com.weldelia.ee.stream.watch;
using java.lang;
using java.util;
using javax.xml.transform;
using javax.xml.transform.stream;
using net.sf.saxon;
using net.sf.saxon.@event;
using net.sf.saxon.expr;
using net.sf.saxon.expr.instruct;
using net.sf.saxon.expr.parser;
using net.sf.saxon.lib;
using net.sf.saxon.om;
using net.sf.saxon.query;
using net.sf.saxon.s9api;
using net.sf.saxon.serialize;
using net.sf.saxon.trans;

#pragma warning disable 1717

namespace com.weldelia.ee.optim
{
	[SourceFile("XQueryExpressionEE.java")]
	public class XQueryExpressionEE : XQueryExpression
	{
		/// <summary>
		/// Set only through setAllowDocumentProjection; when true, newController passes the path
		/// map to every controller it creates.
		/// </summary>
		private bool allowDocumentProjection;

		/// <summary>
		/// Gates both runUpdate overloads and makes newController force a mutable tree model.
		/// </summary>
		private bool isUpdating;

		/// <summary>
		/// Cached on the first getPathMap call, built from whatever expression the query holds at
		/// that moment.
		/// </summary>
		private PathMap pathMap;

		/// <summary>
		/// Streaming plan consumed by runStreamed; when it is null, runStreamed fails with "Query
		/// was not compiled for streaming".
		/// </summary>
		private Inversion inversion;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override PathMap getPathMap()
		{
			if (pathMap == null)
			{
				pathMap = new PathMap(expression);
			}
			// This loop runs on every call, after the cache check, so each call feeds the global
			// variable bodies into the same cached map.
			Iterator iterator = getExecutable().getPackages().iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				PackageData packageData = (PackageData)iterator.next();
				Iterator iterator2 = packageData.getGlobalVariableList().iterator();
				while (true)
				{
					if (!iterator2.hasNext())
					{
						break;
					}
					GlobalVariable globalVariable = (GlobalVariable)iterator2.next();
					// Unused globals and globals with a null body add nothing to the map.
					if (!globalVariable.isUnused())
					{
						Expression body = globalVariable.getBody();
						if (body != null)
						{
							// PathMapNodeSet is a class, so default here passes null as the
							// context node set.
							body.addToPathMap(pathMap, default(PathMap.PathMapNodeSet));
						}
					}
				}
			}
			return pathMap;
		}

		/// <summary>
		/// The static accessor pair lets the nested StreamingPreparer read and replace the query's
		/// protected expression field.
		/// </summary>
		[HideFromJava]
		internal static Expression accessExpression(XQueryExpressionEE query)
		{
			return query.expression;
		}

		/// <summary>
		/// Returns the assigned value so the call can be used as an expression.
		/// </summary>
		[HideFromJava]
		internal static Expression assignExpression(XQueryExpressionEE query, Expression value)
		{
			query.expression = value;
			return value;
		}

		public override bool isUpdateQuery()
		{
			return isUpdating;
		}

		[LineNumberTable(new byte[]
		{
			160, 110, 119, 117, 139, 167, 104, 140
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"net.sf.saxon.trans.XPathException"
		})]
		public override Controller newController(DynamicQueryContext env)
		{
			Controller controller = new Controller(executable.getConfiguration(), executable);
			// Update queries modify trees in place, so a non-mutable model is replaced by the
			// linked tree before env.initializeController runs.
			if (isUpdateQuery() && !controller.getModel().isMutable())
			{
				controller.setModel(TreeModel.LINKED_TREE);
			}
			env.initializeController(controller);
			// Calling getPathMap here builds and caches the map on the first projected run.
			if (allowDocumentProjection)
			{
				controller.setUseDocumentProjection(getPathMap());
			}
			return controller;
		}

		public override void setAllowDocumentProjection(bool allowed)
		{
			allowDocumentProjection = allowed;
		}

		public override bool isDocumentProjectionAllowed()
		{
			return allowDocumentProjection;
		}

		[LineNumberTable(new byte[]
		{
			160, 141, 104, 176, 108, 104, 137, 103,
			108, 109, 114, 246, 72, 104, 50, 104,
			235, 55, 103, 98, 105, 105, 141, 136,
			104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Lnet/sf/saxon/query/DynamicQueryContext;)Ljava/util/Set<Lnet/sf/saxon/om/MutableNodeInfo;>;")]
		[Throws(new string[]
		{
			"net.sf.saxon.trans.XPathException"
		})]
		public override Set runUpdate(DynamicQueryContext dynamicEnv)
		{
			// Rejects non-updating queries before any controller is created.
			if (!isUpdating)
			{
				XPathException ex = new XPathException("Calling runUpdate() on a non-updating query");
				throw ex;
			}
			Configuration configuration = executable.getConfiguration();
			Controller controller = newController(dynamicEnv);
			XPathContextMajor xPathContextMajor = initialContext(dynamicEnv, controller);
			try
			{
				PendingUpdateList pendingUpdateList = configuration.newPendingUpdateList();
				// The frame is sized by stackFrameMap so the body's local variables have slots
				// during evaluation.
				xPathContextMajor.openStackFrame(stackFrameMap);
				// Evaluation only records updates; nothing is changed until apply runs, using the
				// main module's revalidation mode.
				expression.evaluatePendingUpdates(xPathContextMajor, pendingUpdateList);
				pendingUpdateList.apply(xPathContextMajor, mainModule.getRevalidationMode());
				// The set holds the roots of the trees that apply modified, typed as
				// MutableNodeInfo.
				Set affectedTrees = pendingUpdateList.getAffectedTrees();
				return affectedTrees;
			}
			catch (XPathException ex4)
			{
				// An error is sent to the error reporter at most once and is always rethrown.
				if (!ex4.hasBeenReported())
				{
					XmlProcessingException e2 = new XmlProcessingException(ex4);
					controller.getErrorReporter().report(e2);
				}
				throw;
			}
			finally
			{
				// The trace listener is closed on both success and failure.
				if (controller.getTraceListener() != null)
				{
					controller.getTraceListener().close();
				}
			}
		}

		[LineNumberTable(new byte[]
		{
			160, 185, 104, 176, 108, 104, 137, 103,
			108, 109, 114, 127, 5, 105, 238, 71,
			104, 50, 104, 241, 57, 98, 105, 146,
			136, 104, 172
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"net.sf.saxon.trans.XPathException"
		})]
		public override void runUpdate(DynamicQueryContext dynamicEnv, UpdateAgent agent)
		{
			if (!isUpdating)
			{
				XPathException ex = new XPathException("Calling runUpdate() on a non-updating query");
				throw ex;
			}
			Configuration configuration = executable.getConfiguration();
			Controller controller = newController(dynamicEnv);
			XPathContextMajor xPathContextMajor = initialContext(dynamicEnv, controller);
			try
			{
				PendingUpdateList pendingUpdateList = configuration.newPendingUpdateList();
				xPathContextMajor.openStackFrame(stackFrameMap);
				expression.evaluatePendingUpdates(xPathContextMajor, pendingUpdateList);
				pendingUpdateList.apply(xPathContextMajor, mainModule.getRevalidationMode());
				Iterator iterator = pendingUpdateList.getAffectedTrees().iterator();
				while (true)
				{
					if (!iterator.hasNext())
					{
						break;
					}
					MutableNodeInfo affectedNode = (MutableNodeInfo)iterator.next();
					// The agent is called once per affected tree, together with the controller,
					// and only after all updates have been applied.
					agent.update(affectedNode, controller);
				}
			}
			catch (XPathException ex4)
			{
				if (!ex4.hasBeenReported())
				{
					XmlProcessingException e2 = new XmlProcessingException(ex4);
					controller.getErrorReporter().report(e2);
				}
				throw;
			}
			finally
			{
				if (controller.getTraceListener() != null)
				{
					controller.getTraceListener().close();
				}
			}
		}

		[LineNumberTable(new byte[]
		{
			160, 223, 104, 208, 104, 103, 103, 171,
			108, 171, 241, 71, 167, 104, 104, 142,
			112, 138, 169, 140, 110, 205, 255, 4,
			71, 104, 53, 104, 237, 57, 225, 70,
			104, 241, 59, 98, 104, 136, 104, 204,
			103, 104, 142
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"net.sf.saxon.trans.XPathException"
		})]
		public override void runStreamed(DynamicQueryContext dynamicEnv, Source source, Result result, Properties outputProperties)
		{
			if (inversion == null)
			{
				XPathException ex = new XPathException("Query was not compiled for streaming");
				throw ex;
			}
			Controller controller = newController(dynamicEnv);
			XPathContextMajor xPathContextMajor = controller.newXPathContext();
			PipelineConfiguration pipelineConfiguration = controller.makePipelineConfiguration();
			pipelineConfiguration.setHostLanguage(HostLanguage.XQUERY);
			SerializerFactory serializerFactory = xPathContextMajor.getConfiguration().getSerializerFactory();
			// Output properties are validated against the controller before the serializer
			// receiver is built from them.
			Properties outputProperties2 = validateOutputProperties(controller, outputProperties);
			Receiver complexContentReceiver = serializerFactory.getReceiver(result, new SerializationProperties(outputProperties2), pipelineConfiguration);
			// The receiver is opened before any parse events arrive; it is closed further down
			// only when parsing ends without an XPathException.
			complexContentReceiver.open();
			WatchManager watchManager = new WatchManager(pipelineConfiguration);
			watchManager.setXPathContext(xPathContextMajor);
			watchManager.setOutputter(new ComplexContentOutputter(complexContentReceiver));
			StreamWatch streamWatch = new StreamWatch(inversion, watchManager, xPathContextMajor);
			watchManager.addWatch(streamWatch, true);
			// Parse events from Sender go to the ContentDetector, which feeds the watch manager
			// and so the StreamWatch.
			ContentDetector contentDetector = new ContentDetector(watchManager);
			xPathContextMajor.openStackFrame(stackFrameMap);
			// Captured before any output is written, then passed to closeStreamIfNecessary.
			bool test = result is StreamResult && ((StreamResult)result).getOutputStream() == null;
			try
			{
				try
				{
					// A QuitParsingException ends the parse early and is swallowed, so the run
					// goes on to close the output as on normal completion.
					Sender.send(source, contentDetector, controller.getConfiguration().getParseOptions());
				}
				catch (QuitParsingException)
				{
				}
			}
			catch (XPathException ex4)
			{
				// Fatal errors are reported through the controller and rethrown, skipping the
				// receiver close.
				controller.reportFatalError(ex4);
				throw;
			}
			finally
			{
				if (controller.getTraceListener() != null)
				{
					controller.getTraceListener().close();
				}
			}
			complexContentReceiver.close();
			if (result is StreamResult)
			{
				closeStreamIfNecessary((StreamResult)result, test);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void explainPathMap()
		{
			// Builds the map if needed and dumps it to a StandardLogger.
			PathMap map = getPathMap();
			StandardLogger logger = new StandardLogger();
			logger.info("DOCUMENT PROJECTION: PATH MAP");
			map.diagnosticDump(logger);
		}

		/// <summary>
		/// Expression action that replaces each StreamInstr with the result of prepareForStreaming
		/// for its package, returning true only when a replacement was made.
		/// </summary>
		[EnclosingMethod(null, "<init>", "(Lnet.sf.saxon.expr.Expression;Lnet.sf.saxon.query.QueryModule;Z)V")]
		[HideFromJava]
		internal class StreamingPreparer : Object, ExpressionAction
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal PackageData packageData;

			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal XQueryExpressionEE query;

			[LineNumberTable(68)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal StreamingPreparer(XQueryExpressionEE query, PackageData packageData)
			{
				this.query = query;
				this.packageData = packageData;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[Throws(new string[]
			{
				"net.sf.saxon.trans.XPathException"
			})]
			[LineNumberTable(new byte[]
			{
				20, 107, 114, 103, 142, 143, 103, 127,
				1, 105, 135, 130, 162
			})]
			public virtual bool process(Expression exp, object context)
			{
				if (exp is StreamInstr)
				{
					// prepareForStreaming may return the same instance; then nothing is rewired
					// and false is returned.
					Expression expression = ((StreamInstr)exp).prepareForStreaming(packageData);
					if (expression != exp)
					{
						// If the instruction is the query's root, the root field is replaced;
						// otherwise every parent operand that points at it is redirected to the
						// new expression.
						if (exp == XQueryExpressionEE.accessExpression(query))
						{
							XQueryExpressionEE.assignExpression(query, expression);
						}
						else
						{
							Expression parentExpression = exp.getParentExpression();
							Iterator iterator = parentExpression.operands().iterator();
							while (iterator.hasNext())
							{
								Operand operand = (Operand)iterator.next();
								if (operand.getChildExpression() == exp)
								{
									operand.setChildExpression(expression);
								}
							}
						}
						return true;
					}
				}
				return false;
			}
		}
	}
}
