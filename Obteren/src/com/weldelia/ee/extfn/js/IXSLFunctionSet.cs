using System;
using System.Runtime.CompilerServices;
using ikvm.@internal;
using ikvm.extensions;
using javax;
using javax.script;
using net;
using net.sf;
using net.sf.saxon;
using net.sf.saxon.expr;
using net.sf.saxon.expr.parser;
using net.sf.saxon.functions;
using net.sf.saxon.functions.registry;
using net.sf.saxon.lib;
using net.sf.saxon.ma.map;
using net.sf.saxon.om;
using net.sf.saxon.pattern;
using net.sf.saxon.style;
using net.sf.saxon.trans;
using net.sf.saxon.tree.linked;
using net.sf.saxon.type;
using net.sf.saxon.value;
namespace com.weldelia.ee.extfn.js
{
	/// <summary>
	/// -listingdoc.extensionFn
	/// 
	/// Implementation of the Saxon-JS extension instructions.
	/// </summary>
	public partial class IXSLFunctionSet : BuiltInFunctionSet
	{
		/// <summary>
		/// -listingdoc.extensionFunction
		/// : Get a named function of the interface.
		///           Current Function Name : ixsl:call                         Parameters : $this, $name, $args*                         Return Type : item()*                  
		/// </summary>
		public class Call : SystemFunction
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			public Call() : base()
			{
			}

			public override Sequence call(XPathContext context, Sequence[] arguments)
			{
				ScriptEngine engine = obtainEngine();
				// The target is converted with the same rules as every argument, so an empty
				// sequence becomes a Java null and a multi-item sequence becomes an ArrayList.
				object target = convertToJavaScript(arguments[0]);
				string name = (convertToJavaScript(arguments[1])).ToString();
				// Extra arguments after $this and $name are passed positionally; with exactly two
				// arguments the JavaScript method is invoked with an empty argument array.
				object[] args = new object[arguments.Length - 2];
				{
					int i = 2;
					for (; i < arguments.Length; i++)
					{
						args[i - 2] = convertToJavaScript(arguments[i]);
					}
				}
				try
				{
					// The engine returned by obtainEngine is cast to Invocable; invokeMethod looks
					// up the named member on the target object and calls it with args.
					object result = ((Invocable) engine).invokeMethod(target, name, args);
					return convertFromJavaScript(result);
				}
				catch (ScriptException e)
				{
					throw new XPathException("Failure in ixsl:call(): ", e);
				}
				catch (java.lang.NoSuchMethodException e)
				{
					// A NoSuchMethodException is reported separately so the message names the
					// missing method rather than showing a generic script failure.
					throw new XPathException("Failure in ixsl:call(): method " + name + " is not defined", e);
				}
			}
		}

		/// <summary>
		/// -listingdoc.extensionFunction
		/// : Parse a string containing Javascript, and return the Javascript object that results from evaluation
		///           of this string. Note that evaluation is performed within the current Javascript context and
		///           thus has access to all variables, functions and objects defined (for example by loading
		///           other Javascript modules&#8211;which the XSLT code can do using the ixsl:schedule-action mechanism).
		///           Current Function Name : ixsl:eval                         Parameters : $string                         Return Type : item()*                  
		/// </summary>
		public class Eval : SystemFunction
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			public Eval() : base()
			{
			}

			public override Sequence call(XPathContext context, Sequence[] arguments)
			{
				ScriptEngine engine = obtainEngine();
				try
				{
					// Only the first item of the argument is evaluated; the script runs in the
					// shared engine, so globals defined by earlier eval or call invocations stay
					// visible.
					object result = engine.eval(arguments[0].head().getStringValue());
					// The converter is chosen from the runtime class of the result; a script whose
					// value is null or undefined gives an empty sequence.
					if (result == null)
					{
						return EmptySequence.getInstance();
					}
					return JPConverter.allocate(result.getClass(), null, context.getConfiguration()).convert(result, context);
				}
				catch (ScriptException e)
				{
					throw new XPathException("Failure in ixsl:eval(): ", e);
				}
			}
		}

		/// <summary>
		/// -listingdoc.extensionFn
		/// 
		/// Dummy stub for any extension functions that are not available in this Saxon configuration
		/// (notably, all the extension functions, so this class is never instantiated in Saxon-JS)
		/// </summary>
		public class Stub : SystemFunction
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			public Stub() : base()
			{
			}

			public override Sequence call(XPathContext context, Sequence[] args)
			{
				// Every browser-only ixsl function is registered against this class, so any call
				// at run time fails with the function's local name in the message.
				throw new XPathException("ixsl:" + getDetails().name.getLocalPart() + " is available only in Saxon-JS");
			}
		}

		/// <summary>
		/// -listingdoc.extensionFn
		/// 
		/// Handler for ixsl:schedule-action
		/// </summary>
		public class ScheduleActionFn : SystemFunction
		{
			/// <summary>
			/// Set at compile time by makeFunctionCall and later passed to document loading so
			/// parse errors point to the stylesheet location.
			/// </summary>
			internal net.sf.saxon.s9api.Location location;

			[MethodImpl(MethodImplOptions.NoInlining)]
			public ScheduleActionFn() : base()
			{
			}

			/// <summary>
			/// Parses and returns the source document whose URI is the string value of the item
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			private Item makeSourceDoc(string baseUri, PackageData pd, ParseOptions options, XPathContext context, Item item)
			{
				return DocumentFn.makeDoc(item.getStringValue(), baseUri, pd, options, context, location, false);
			}

			public override Expression makeFunctionCall(params Expression[] arguments)
			{
				// The argument array is cloned so that replacing the third argument does not alter
				// the caller's array.
				Expression[] newArgs = (Expression[]) arguments.Clone();
				// The third argument is wrapped unevaluated as a literal holding the expression
				// itself, so call can evaluate the instructions after the documents are loaded.
				newArgs[2] = Literal.makeLiteral(new ObjectValue(arguments[2]));
				ExpressionTool.copyLocationInfo(arguments[2], newArgs[2]);
				location = arguments[0].getLocation();
				return base.makeFunctionCall(newArgs);
			}

			public override Sequence call(XPathContext context, Sequence[] arguments)
			{
				IntegerValue delay = (IntegerValue) arguments[0].head();
				StringValue @base = (StringValue) arguments[1].head();
				ObjectValue body = (ObjectValue) arguments[2].head();
				Expression instructions = (Expression) body.getObject();
				// With no base string nothing is loaded and the body is never evaluated.
				if (@base != null)
				{
					string baseUri = getRetainedStaticContext().getStaticBaseUriString();
					PackageData pd = getRetainedStaticContext().getPackageData();
					ParseOptions options = context.getConfiguration().getParseOptions();
					ItemMappingFunction mapper = new SourceDocumentMapper(this, baseUri, pd, options, context);
					// The base string is split on whitespace into URIs, each mapped to a parsed
					// document, possibly on several threads.
					SequenceIterator inputIter = context.getConfiguration().getMultithreadedItemMappingIterator(new Whitespace.Tokenizer(@base.getStringValueCS()), mapper);
					// Materializing forces every document to be fetched and parsed before the
					// instructions run, so a load failure is raised here rather than inside the
					// body.
					inputIter.materialize();
					return new LazySequence(instructions.iterate(context));
				}
				else
				{
					return EmptySequence.getInstance();
				}
			}

			internal sealed class SourceDocumentMapper : ItemMappingFunction
			{
				internal SourceDocumentMapper(IXSLFunctionSet.ScheduleActionFn fn, string baseUri, PackageData pd, ParseOptions options, XPathContext context)
				{
					this.fn = fn;
					this.baseUri = baseUri;
					this.pd = pd;
					this.options = options;
					this.context = context;
				}

				private IXSLFunctionSet.ScheduleActionFn fn;

				private string baseUri;

				private PackageData pd;

				private ParseOptions options;

				private XPathContext context;

				public Item mapItem(Item item)
				{
					return fn.makeSourceDoc(baseUri, pd, options, context, item);
				}
			}
		}

		/// <summary>
		/// -listingdoc.extensionFunction
		/// : Get the document node of the principal source document.
		///           Current Function Name : ixsl:source                         Parameters : None                         Return Type : node()?                  
		/// </summary>
		public class Source : SystemFunction
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			public Source() : base()
			{
			}

			public override Sequence call(XPathContext context, Sequence[] arguments)
			{
				// The global context item is null when the principal source is a collection,
				// giving an empty result.
				Item globalContextItem = context.getController().getGlobalContextItem();

				// if principal source is a collection, we don't have a global context item
				return new ZeroOrOne(globalContextItem);
			}
		}

		private static IXSLFunctionSet THE_INSTANCE;

		public static ScriptEngine engine;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static ScriptEngine obtainEngine()
		{
			// The class object of IXSLFunctionSet is used as the lock, so all callers share one
			// monitor for lazy engine creation.
			java.lang.Class engines = ClassLiteral<IXSLFunctionSet>.Value;
			lock (engines)
			{
				// The engine is created once and shared for the life of the process; all script
				// state accumulates in it.
				if (engine == null)
				{
					engine = new ScriptEngineManager().getEngineByName("nashorn");
					if (engine == null)
					{
						// The check runs inside the lock, so a missing Nashorn engine throws on
						// every call and is never cached.
						throw new XPathException("Javascript extensions not available (needs Java 8)");
					}
				}
				return engine;
			}
		}

		private static object convertToJavaScript(Sequence seq)
		{
			// Order matters: numbers and booleans are tested before the general AtomicValue case,
			// which would otherwise turn them into strings. For example, xs:integer 3 becomes the
			// Double 3.0.
			if (seq is NumericValue)
			{
				return java.lang.Double.valueOf(((NumericValue) seq).getDoubleValue());
			}
			if (seq is BooleanValue)
			{
				return java.lang.Boolean.valueOf(((BooleanValue) seq).getBooleanValue());
			}
			if (seq is AtomicValue)
			{
				return ((AtomicValue) seq).getStringValue();
			}
			java.util.ArrayList items = new java.util.ArrayList();
			SequenceIterator iter = seq.iterate();
			iter.forEachOrFail(new ConvertingConsumer(items));
			// An empty sequence maps to null, one item to that item, and two or more items to a
			// list, so a one-item sequence and a single item are indistinguishable in JavaScript.
			if (items.isEmpty())
			{
				return null;
			}
			else
			{
				if (items.size() > 1)
				{
					return items;
				}
				else
				{
					return items.get(0);
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void addConverted(java.util.List items, Item item)
		{
			// An atomic item is converted by the atomic branches above; a non-atomic item (node,
			// map, function) iterates as itself, so it is passed on unconverted.
			items.add(item is AtomicValue ? convertToJavaScript(item) : item);
		}

		/// <summary>Creates the extension function definitions.</summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void init()
		{
			// A Stub class makes the function fail at run time, not at compile time, so
			// stylesheets using browser functions still compile.
			register("page", 0, ClassLiteral<Stub>.Value, NodeKindTest.DOCUMENT, ONE, SIDE | LATE);
			// Item#0 : Get the document node of the output being constructed, in the context of xsl:Result-Document.
			//           Current Function Name : ixsl:page                         Parameters : none                         Return Type : document-node()? 
			register("source", 0, ClassLiteral<Source>.Value, NodeKindTest.DOCUMENT, OPT, LATE);
			// Item#1 : Get the document node of the principal source document.
			//           Current Function Name : ixsl:source                         Parameters : None                         Return Type : node()? 
			register("window", 0, ClassLiteral<Stub>.Value, AnyItemType.getInstance(), ONE, LATE);
			// Item#2 : Returns the Javascript window object (or equivalent to the containing window object in a non-browser environment)
			//           Current Function Name : ixsl:window                         Parameters : None                         Return Type : item() 
			register("query-params", 0, ClassLiteral<Stub>.Value, MapType.ANY_MAP_TYPE, ONE, SIDE | LATE);
			// Item#3 : Returns the query parameters passed to the XSLT invocation on the URL that was used to invoke the stylesheet, expressed as a JS Map
			//           Current Function Name : ixsl:query-params                         Parameters : none                         Return Type : map(xs:string, xs:string) 
			register("event", 0, ClassLiteral<Stub>.Value, AnyItemType.getInstance(), OPT, SIDE | LATE);
			// Item#4 : Get the event object corresponding to the event handled by the ixsl:on-X handler for which the rule is invoked
			//           Current Function Name : ixsl:event                         Parameters : none                         Return Type : item() 
			register("location", 0, ClassLiteral<Stub>.Value, BuiltInAtomicType.STRING, ONE, SIDE | LATE);
			// Item#5 : Returns the url of the page, the one shown in the browser's address bar
			//           Current Function Name : ixsl:location                         Parameters : None                         Return Type : xs:string 
			register("style", 1, ClassLiteral<Stub>.Value, MapType.ANY_MAP_TYPE, ONE, SIDE | LATE).arg(0, AnyItemType.getInstance(), OPT, null);
			// Item#6 : Returns the parsed set of CSS properties and rules associated with a particular DOM element.
			//           Current Function Name : ixsl:style                         Parameters : $elem                         Return Type : map(xs:string, item()) 
			register("get", 2, ClassLiteral<Stub>.Value, AnyItemType.getInstance(), STAR, SIDE | LATE).arg(0, AnyItemType.getInstance(), OPT, null).arg(1, BuiltInAtomicType.STRING, ONE, null);
			// Item#7 : Get a JavaScript property of a specified object.
			//           Current Function Name : ixsl:get                         Parameters : $this, $name                         Return Type : item()* 
			register("call", 3, ClassLiteral<Call>.Value, AnyItemType.getInstance(), STAR, SIDE | LATE).arg(0, AnyItemType.getInstance(), ONE, null).arg(1, BuiltInAtomicType.STRING, ONE, null).arg(2, AnyFunctionType.getInstance(), ONE, null);
			// Item#8 : Get a named function of the interface.
			//           Current Function Name : ixsl:call                         Parameters : $this, $name, $args*                         Return Type : item()* 
			register("contains", 2, ClassLiteral<Stub>.Value, BuiltInAtomicType.BOOLEAN, ONE, SIDE | LATE).arg(0, AnyItemType.getInstance(), ONE, null).arg(1, BuiltInAtomicType.STRING, ONE, null);
			// Item#9 : Test whether a Javascript object has a specific property set.
			//           Current Function Name : ixsl:contains                         Parameters : $this, $name                         Return Type : xs:boolean 
			register("eval", 1, ClassLiteral<Eval>.Value, AnyItemType.getInstance(), STAR, SIDE | LATE).arg(0, BuiltInAtomicType.STRING, ONE, null);
			// Item#10 : Parse a string containing Javascript, and return the Javascript object that results from evaluation
			//           of this string. Note that evaluation is performed within the current Javascript context and
			//           thus has access to all variables, functions and objects defined (for example by loading
			//           other Javascript modules&#8211;which the XSLT code can do using the ixsl:schedule-action mechanism).
			//           Current Function Name : ixsl:eval                         Parameters : $string                         Return Type : item()* 
			register("apply", 2, ClassLiteral<Stub>.Value, AnyItemType.getInstance(), STAR, SIDE | LATE).arg(0, AnyItemType.getInstance(), ONE, null).arg(1, AnyFunctionType.getInstance(), ONE, null);
			// Item#11 : Call a Javascript function, passing a specified "this" object and an array of values
			//           Current Function Name : ixsl:apply                         Parameters : $this, $args                         Return Type : item()* 
			register("schedule-action", 3, ClassLiteral<Stub>.Value, AnyItemType.getInstance(), STAR, SIDE | LATE).arg(0, BuiltInAtomicType.INTEGER, ONE, null).arg(1, BuiltInAtomicType.STRING, OPT, null).arg(2, AnyItemType.getInstance(), STAR, null);
			// Both the three- and four-argument forms are stubs in this set; ScheduleActionFn is
			// never named in these registrations.
			register("schedule-action", 4, ClassLiteral<Stub>.Value, AnyItemType.getInstance(), STAR, SIDE | LATE).arg(0, BuiltInAtomicType.INTEGER, ONE, null).arg(1, BuiltInAtomicType.STRING, OPT, null).arg(2, AnyItemType.getInstance(), STAR, null).arg(3, MapType.ANY_MAP_TYPE, OPT, null);
			register("set-attribute", 3, ClassLiteral<Stub>.Value, AnyItemType.getInstance(), OPT, FOCUS | SIDE | LATE).arg(0, BuiltInAtomicType.STRING, ONE, null).arg(1, BuiltInAtomicType.STRING, ONE, null).arg(2, AnyItemType.getInstance(), ONE, null);
			register("remove-attribute", 2, ClassLiteral<Stub>.Value, AnyItemType.getInstance(), OPT, FOCUS | SIDE | LATE).arg(0, BuiltInAtomicType.STRING, ONE, null).arg(1, AnyItemType.getInstance(), ONE, null);
			register("set-property", 3, ClassLiteral<Stub>.Value, AnyItemType.getInstance(), OPT, FOCUS | SIDE | LATE).arg(0, BuiltInAtomicType.STRING, ONE, null).arg(1, AnyItemType.getInstance(), OPT, null).arg(2, AnyItemType.getInstance(), ONE, null);
			register("remove-property", 2, ClassLiteral<Stub>.Value, AnyItemType.getInstance(), OPT, FOCUS | SIDE | LATE).arg(0, BuiltInAtomicType.STRING, ONE, null).arg(1, AnyItemType.getInstance(), ONE, null);
			register("set-style", 3, ClassLiteral<Stub>.Value, AnyItemType.getInstance(), OPT, FOCUS | SIDE | LATE).arg(0, BuiltInAtomicType.STRING, ONE, null).arg(1, BuiltInAtomicType.STRING, OPT, null).arg(2, AnyItemType.getInstance(), ONE, null);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private IXSLFunctionSet() : base()
		{
			// Registration happens in the constructor, which runs only from the static
			// initializer, giving a single shared instance.
			init();
		}

		public static IXSLFunctionSet getInstance()
		{
			return THE_INSTANCE;
		}

		public override string getNamespace()
		{
			return "http://weldelia.com/ns/interactiveXSLT";
		}

		public override string getConventionalPrefix()
		{
			return "ixsl";
		}

		static IXSLFunctionSet()
		{
			THE_INSTANCE = new IXSLFunctionSet();
			// The engine field starts null so that obtainEngine creates it on first use.
			engine = null;
		}

		private sealed class ConvertingConsumer : ItemConsumer
		{
			internal ConvertingConsumer(java.util.List items)
			{
				this.items = items;
			}

			private java.util.List items;

			public void accept(Item item)
			{
				IXSLFunctionSet.addConverted(items, item);
			}
		}
	}
}
