/*
 * Registers a set of extension functions with the Saxon function registry by subclassing
 * BuiltInFunctionSet. Registration happens in two stages. The static constructor first builds the
 * shared types: the tuple type for the analyze-uri result and the one-argument predicate function
 * type. Each instance constructor then stores its configuration and calls init, which imports the
 * entries of VendorFunctionSetHE and registers every function with its arity, implementing class,
 * result type and argument types. Several types line up across functions: the result type of
 * expression, compile-query and compile-stylesheet is the first-argument type of eval, query and
 * transform, so a compiled object returned by one call can be passed to another.
 */
#pragma warning disable 109, 114, 219, 429, 168, 162

namespace com.weldelia.functions.extfn
{
	/// <summary>
	/// Each instance holds its own configuration, while the types in the static fields are built
	/// once and shared by all instances.
	/// </summary>
	public class VendorFunctionSetPE : net.sf.saxon.functions.registry.BuiltInFunctionSet
	{
		/// <summary>
		/// The configuration must be stored before init runs, because init calls
		/// config.getJavaExternalObjectType for the external-object types of several results and
		/// arguments.
		/// </summary>
		public VendorFunctionSetPE(com.weldelia.config.ProfessionalConfiguration config)
		{
			// If this assignment moved below init(), the first config.getJavaExternalObjectType
			// call in init would dereference a null field.
			this.config = config;
			init();
		}

		/// <summary>
		/// Each register call returns an entry, and arg calls are chained onto it, one per
		/// parameter index counting up from 0. Every entry here chains exactly as many arg calls as
		/// the arity passed to register, and timestamp, with arity 0, chains none. Keep that match
		/// when adding or removing a parameter.
		/// </summary>
		private void init()
		{
			// The imported set's entries are brought in before this set's own registrations.
			importFunctionSet(net.sf.saxon.functions.registry.VendorFunctionSetHE.getInstance());
			net.sf.saxon.type.SpecificFunctionType.aqhi();
			// The key function type takes one argument of type aqom and returns aqop. It is used
			// only as the second argument of highest#2 and lowest#2.
			net.sf.saxon.type.SpecificFunctionType keyFunctionType = new net.sf.saxon.type.SpecificFunctionType(new net.sf.saxon.value.SequenceType[1]
			{
				net.sf.saxon.value.SequenceType.aqom
			}, net.sf.saxon.value.SequenceType.aqop);
			// The result type is the tuple type built in the static constructor. That type is
			// ready here because the static constructor completes before any instance constructor
			// runs.
			register("analyze-uri", 1, ikvm.@internal.ClassLiteral<AnalyzeUri>.Value, analyzeUriResult, 16384, 0).arg(0, net.sf.saxon.type.BuiltInAtomicType.aqax, 16384, null);
			// The result type is the external-object type for Evaluate.PreparedExpression, the
			// same type that expression returns and that eval takes as its first argument.
			register("array-member", 1, ikvm.@internal.ClassLiteral<ArrayMember>.Value, this.config.getJavaExternalObjectType(ikvm.@internal.ClassLiteral<Evaluate.PreparedExpression>.Value), 16384, 0).arg(0, net.sf.saxon.type.AnyItemType.getInstance(), STAR, null);
			register("characters", 1, ikvm.@internal.ClassLiteral<CharactersFn>.Value, net.sf.saxon.type.BuiltInAtomicType.aqax, STAR, 0).arg(0, net.sf.saxon.type.BuiltInAtomicType.aqax, 16384, null);
			// The external-object type for XQueryExpression returned here is the first-argument
			// type of all three query arities, so a compiled query can be handed straight to
			// query.
			register("compile-query", 1, ikvm.@internal.ClassLiteral<CompileQuery>.Value, this.config.getJavaExternalObjectType(ikvm.@internal.ClassLiteral<net.sf.saxon.query.XQueryExpression>.Value), 16384, 0).arg(0, net.sf.saxon.type.BuiltInAtomicType.aqax, 16384, null);
			// The result is the external-object type for PreparedStylesheet, which is the
			// first-argument type of both transform arities. The argument type, NodeKindTest.aoms,
			// is also the result type of parse, parse-html, parse-XPath and transform.
			register("compile-stylesheet", 1, ikvm.@internal.ClassLiteral<CompileStylesheet>.Value, this.config.getJavaExternalObjectType(ikvm.@internal.ClassLiteral<net.sf.saxon.PreparedStylesheet>.Value), 16384, 0).arg(0, net.sf.saxon.pattern.NodeKindTest.aoms, 16384, null);
			// The two compared sequences take any items with STAR cardinality, the third argument
			// is OPT, and the fourth is a single aqax value.
			register("deep-equal", 4, ikvm.@internal.ClassLiteral<DeepEqual>.Value, net.sf.saxon.type.BuiltInAtomicType.aqay, 16384, 0).arg(0, net.sf.saxon.type.AnyItemType.getInstance(), STAR, null).arg(1, net.sf.saxon.type.AnyItemType.getInstance(), STAR, null).arg(2, net.sf.saxon.type.BuiltInAtomicType.aqax, OPT, null).arg(3, net.sf.saxon.type.BuiltInAtomicType.aqax, 16384, null);
			// The first two arguments are OPT and pass BuiltInFunctionSet.EMPTY as the value that
			// goes with an empty argument, and the result is OPT as well.
			register("decimal-divide", 3, ikvm.@internal.ClassLiteral<DecimalDivide>.Value, net.sf.saxon.type.BuiltInAtomicType.aqbo, OPT, 0).arg(0, net.sf.saxon.type.BuiltInAtomicType.aqbo, OPT, net.sf.saxon.functions.registry.BuiltInFunctionSet.EMPTY).arg(1, net.sf.saxon.type.BuiltInAtomicType.aqbo, OPT, net.sf.saxon.functions.registry.BuiltInFunctionSet.EMPTY).arg(2, net.sf.saxon.type.BuiltInAtomicType.aqbr, 16384, null);
			register("EQName", 1, ikvm.@internal.ClassLiteral<EQName>.Value, net.sf.saxon.type.BuiltInAtomicType.aqbl, OPT, 0).arg(0, net.sf.saxon.type.BuiltInAtomicType.aqax, OPT, net.sf.saxon.functions.registry.BuiltInFunctionSet.EMPTY);
			// Argument 0 is a prepared expression object, as returned by expression or
			// array-member. Arguments 1 to 9 each accept any item sequence. The last register
			// value here is 4, unlike the 0 used by most entries.
			register("eval", 10, ikvm.@internal.ClassLiteral<Eval>.Value, net.sf.saxon.type.AnyItemType.getInstance(), STAR, 4).arg(0, this.config.getJavaExternalObjectType(ikvm.@internal.ClassLiteral<Evaluate.PreparedExpression>.Value), 16384, null).arg(1, net.sf.saxon.type.AnyItemType.getInstance(), STAR, null).arg(2, net.sf.saxon.type.AnyItemType.getInstance(), STAR, null).arg(3, net.sf.saxon.type.AnyItemType.getInstance(), STAR, null).arg(4, net.sf.saxon.type.AnyItemType.getInstance(), STAR, null).arg(5, net.sf.saxon.type.AnyItemType.getInstance(), STAR, null).arg(6, net.sf.saxon.type.AnyItemType.getInstance(), STAR, null).arg(7, net.sf.saxon.type.AnyItemType.getInstance(), STAR, null).arg(8, net.sf.saxon.type.AnyItemType.getInstance(), STAR, null).arg(9, net.sf.saxon.type.AnyItemType.getInstance(), STAR, null);
			// Derives further entries from the ten-argument eval entry, covering arities 1 through
			// 9 as given by the bounds, so shorter calls reuse the same argument declarations.
			this.registerReducedArityVariants("eval#10", 1, 9);
			// Differs from eval only in its implementing class and in argument 0, which is an aqax
			// value instead of a prepared expression object.
			register("evaluate", 10, ikvm.@internal.ClassLiteral<Evaluate>.Value, net.sf.saxon.type.AnyItemType.getInstance(), STAR, 4).arg(0, net.sf.saxon.type.BuiltInAtomicType.aqax, 16384, null).arg(1, net.sf.saxon.type.AnyItemType.getInstance(), STAR, null).arg(2, net.sf.saxon.type.AnyItemType.getInstance(), STAR, null).arg(3, net.sf.saxon.type.AnyItemType.getInstance(), STAR, null).arg(4, net.sf.saxon.type.AnyItemType.getInstance(), STAR, null).arg(5, net.sf.saxon.type.AnyItemType.getInstance(), STAR, null).arg(6, net.sf.saxon.type.AnyItemType.getInstance(), STAR, null).arg(7, net.sf.saxon.type.AnyItemType.getInstance(), STAR, null).arg(8, net.sf.saxon.type.AnyItemType.getInstance(), STAR, null).arg(9, net.sf.saxon.type.AnyItemType.getInstance(), STAR, null);
			this.registerReducedArityVariants("evaluate#10", 1, 9);
			// Two arities share the ExpressionFn class. The two-argument form adds a
			// NodeKindTest.aomt argument, the same type that new-element returns and that
			// in-scope-namespaces accepts.
			register("expression", 1, ikvm.@internal.ClassLiteral<ExpressionFn>.Value, this.config.getJavaExternalObjectType(ikvm.@internal.ClassLiteral<Evaluate.PreparedExpression>.Value), 16384, 0).arg(0, net.sf.saxon.type.BuiltInAtomicType.aqax, 16384, null);
			register("expression", 2, ikvm.@internal.ClassLiteral<ExpressionFn>.Value, this.config.getJavaExternalObjectType(ikvm.@internal.ClassLiteral<Evaluate.PreparedExpression>.Value), 16384, 0).arg(0, net.sf.saxon.type.BuiltInAtomicType.aqax, 16384, null).arg(1, net.sf.saxon.pattern.NodeKindTest.aomt, 16384, null);
			// Takes one function item and returns zero or more items of FunctionAnnotations.akvo.
			register("function-annotations", 1, ikvm.@internal.ClassLiteral<FunctionAnnotations>.Value, FunctionAnnotations.akvo, STAR, 0).arg(0, net.sf.saxon.type.AnyFunctionType.getInstance(), 16384, null);
			// The second argument is the shared predicate type: one aqom argument, an aqou result.
			// That same type is used by index-where, the four items-* functions and leading#2.
			register("group-starting", 2, ikvm.@internal.ClassLiteral<GroupStarting>.Value, net.sf.saxon.ma.arrays.ArrayItemType.andx, STAR, 0).arg(0, net.sf.saxon.type.AnyItemType.getInstance(), STAR, net.sf.saxon.functions.registry.BuiltInFunctionSet.EMPTY).arg(1, predicate, 16384, net.sf.saxon.functions.registry.BuiltInFunctionSet.EMPTY);
			// highest and lowest, at both arities, are all backed by HighestOrLowest. Only the
			// registered name and the optional key function differ between the entries.
			register("highest", 1, ikvm.@internal.ClassLiteral<HighestOrLowest>.Value, net.sf.saxon.type.AnyItemType.getInstance(), STAR, 0).arg(0, net.sf.saxon.type.AnyItemType.getInstance(), STAR, net.sf.saxon.functions.registry.BuiltInFunctionSet.EMPTY);
			register("highest", 2, ikvm.@internal.ClassLiteral<HighestOrLowest>.Value, net.sf.saxon.type.AnyItemType.getInstance(), STAR, 0).arg(0, net.sf.saxon.type.AnyItemType.getInstance(), STAR, net.sf.saxon.functions.registry.BuiltInFunctionSet.EMPTY).arg(1, keyFunctionType, 16384, null);
			// The result is declared as any function item. The first argument is any item sequence
			// and the second is a single item, and both pass EMPTY.
			register("index", 2, ikvm.@internal.ClassLiteral<Index>.Value, net.sf.saxon.type.AnyFunctionType.getInstance(), 16384, 0).arg(0, net.sf.saxon.type.AnyItemType.getInstance(), STAR, net.sf.saxon.functions.registry.BuiltInFunctionSet.EMPTY).arg(1, net.sf.saxon.type.AnyItemType.getInstance(), 16384, net.sf.saxon.functions.registry.BuiltInFunctionSet.EMPTY);
			// The result is zero or more aqbr values, the same type that message-count returns and
			// that decimal-divide takes as its third argument.
			register("index-where", 2, ikvm.@internal.ClassLiteral<IndexWhere>.Value, net.sf.saxon.type.BuiltInAtomicType.aqbr, STAR, 0).arg(0, net.sf.saxon.type.AnyItemType.getInstance(), STAR, net.sf.saxon.functions.registry.BuiltInFunctionSet.EMPTY).arg(1, predicate, 16384, net.sf.saxon.functions.registry.BuiltInFunctionSet.EMPTY);
			register("in-scope-namespaces", 1, ikvm.@internal.ClassLiteral<InScopeNamespacesFn>.Value, net.sf.saxon.type.AnyFunctionType.getInstance(), 16384, 0).arg(0, net.sf.saxon.pattern.NodeKindTest.aomt, 16793600, null);
			// Takes one aqaw value, the type also used for the second argument of map-search, and
			// returns one aqay value.
			register("is-NaN", 1, ikvm.@internal.ClassLiteral<IsNaN>.Value, net.sf.saxon.type.BuiltInAtomicType.aqay, 16384, 0).arg(0, net.sf.saxon.type.BuiltInAtomicType.aqaw, 16384, null);
			// items-after and items-from are backed by nested classes of Starting, and
			// items-before and items-until by nested classes of Ending. All four take the same
			// argument declarations: a sequence with option value 67166208 and a predicate.
			register("items-after", 2, ikvm.@internal.ClassLiteral<Starting.ItemsAfter>.Value, net.sf.saxon.type.AnyItemType.getInstance(), STAR, 0).arg(0, net.sf.saxon.type.AnyItemType.getInstance(), 67166208, net.sf.saxon.functions.registry.BuiltInFunctionSet.EMPTY).arg(1, predicate, 16384, net.sf.saxon.functions.registry.BuiltInFunctionSet.EMPTY);
			register("items-from", 2, ikvm.@internal.ClassLiteral<Starting.ItemsFrom>.Value, net.sf.saxon.type.AnyItemType.getInstance(), STAR, 0).arg(0, net.sf.saxon.type.AnyItemType.getInstance(), 67166208, net.sf.saxon.functions.registry.BuiltInFunctionSet.EMPTY).arg(1, predicate, 16384, net.sf.saxon.functions.registry.BuiltInFunctionSet.EMPTY);
			register("items-before", 2, ikvm.@internal.ClassLiteral<Ending.ItemsBefore>.Value, net.sf.saxon.type.AnyItemType.getInstance(), STAR, 0).arg(0, net.sf.saxon.type.AnyItemType.getInstance(), 67166208, net.sf.saxon.functions.registry.BuiltInFunctionSet.EMPTY).arg(1, predicate, 16384, net.sf.saxon.functions.registry.BuiltInFunctionSet.EMPTY);
			register("items-until", 2, ikvm.@internal.ClassLiteral<Ending.ItemsUntil>.Value, net.sf.saxon.type.AnyItemType.getInstance(), STAR, 0).arg(0, net.sf.saxon.type.AnyItemType.getInstance(), 67166208, net.sf.saxon.functions.registry.BuiltInFunctionSet.EMPTY).arg(1, predicate, 16384, net.sf.saxon.functions.registry.BuiltInFunctionSet.EMPTY);
			net.sf.saxon.ma.map.MapType.angn();
			// Builds a map type with aqax keys and aqqe values as the result. As elsewhere in this
			// method, MapType.angn() is called on the line before the MapType is constructed. The
			// second argument accepts any node, and the last two arguments are OPT.
			register("key-map", 4, ikvm.@internal.ClassLiteral<KeyMap>.Value, new net.sf.saxon.ma.map.MapType((net.sf.saxon.type.AtomicType)net.sf.saxon.type.BuiltInAtomicType.aqax, net.sf.saxon.value.SequenceType.aqqe), 16384, 0).arg(0, net.sf.saxon.type.BuiltInAtomicType.aqax, 16384, null).arg(1, net.sf.saxon.pattern.AnyNodeTest.getInstance(), 16384, null).arg(2, net.sf.saxon.type.BuiltInAtomicType.aqax, OPT, null).arg(3, net.sf.saxon.type.BuiltInAtomicType.aqax, OPT, null);
			// Takes an optional aqax value, which passes EMPTY, and returns an optional aqba
			// value.
			register("last-modified", 1, ikvm.@internal.ClassLiteral<LastModified>.Value, net.sf.saxon.type.BuiltInAtomicType.aqba, OPT, 8).arg(0, net.sf.saxon.type.BuiltInAtomicType.aqax, OPT, net.sf.saxon.functions.registry.BuiltInFunctionSet.EMPTY);
			register("leading", 1, ikvm.@internal.ClassLiteral<Leading>.Value, net.sf.saxon.type.AnyItemType.getInstance(), STAR, 0).arg(0, net.sf.saxon.type.AnyItemType.getInstance(), STAR, net.sf.saxon.functions.registry.BuiltInFunctionSet.EMPTY);
			// leading#1 takes only the sequence, and leading#2 adds the predicate. Unlike the
			// other predicate arguments, this one passes null rather than EMPTY.
			register("leading", 2, ikvm.@internal.ClassLiteral<Leading>.Value, net.sf.saxon.type.AnyItemType.getInstance(), STAR, 0).arg(0, net.sf.saxon.type.AnyItemType.getInstance(), STAR, net.sf.saxon.functions.registry.BuiltInFunctionSet.EMPTY).arg(1, predicate, 16384, null);
			register("lowest", 1, ikvm.@internal.ClassLiteral<HighestOrLowest>.Value, net.sf.saxon.type.AnyItemType.getInstance(), STAR, 0).arg(0, net.sf.saxon.type.AnyItemType.getInstance(), STAR, net.sf.saxon.functions.registry.BuiltInFunctionSet.EMPTY);
			register("lowest", 2, ikvm.@internal.ClassLiteral<HighestOrLowest>.Value, net.sf.saxon.type.AnyItemType.getInstance(), STAR, 0).arg(0, net.sf.saxon.type.AnyItemType.getInstance(), STAR, net.sf.saxon.functions.registry.BuiltInFunctionSet.EMPTY).arg(1, keyFunctionType, 16384, null);
			net.sf.saxon.type.SpecificFunctionType.aqhi();
			// The search function type takes one aqol argument and returns aqou. It is used only
			// by map-search#3.
			net.sf.saxon.type.SpecificFunctionType searchFunctionType = new net.sf.saxon.type.SpecificFunctionType(new net.sf.saxon.value.SequenceType[1]
			{
				net.sf.saxon.value.SequenceType.aqol
			}, net.sf.saxon.value.SequenceType.aqou);
			// Both arities return zero or more items of MapType.angi. The three-argument form
			// appends the search function as its third argument.
			register("map-search", 2, ikvm.@internal.ClassLiteral<MapSearch>.Value, net.sf.saxon.ma.map.MapType.angi, STAR, 0).arg(0, net.sf.saxon.type.AnyItemType.getInstance(), 16834560, null).arg(1, net.sf.saxon.type.BuiltInAtomicType.aqaw, 33570816, null);
			register("map-search", 3, ikvm.@internal.ClassLiteral<MapSearch>.Value, net.sf.saxon.ma.map.MapType.angi, STAR, 0).arg(0, net.sf.saxon.type.AnyItemType.getInstance(), 16834560, null).arg(1, net.sf.saxon.type.BuiltInAtomicType.aqaw, 33570816, null).arg(2, searchFunctionType, 16793600, null);
			// Returns one aqbr value for an optional aqbl argument. It uses the same register
			// value, 8704, as the new-* constructors and timestamp.
			register("message-count", 1, ikvm.@internal.ClassLiteral<MessageCount>.Value, net.sf.saxon.type.BuiltInAtomicType.aqbr, 16384, 8704).arg(0, net.sf.saxon.type.BuiltInAtomicType.aqbl, OPT, null);
			// The union of aqax and aqbl lets new-attribute and new-element accept either type as
			// the node name. new-namespace and new-processing-instruction accept only aqax for
			// their first argument.
			net.sf.saxon.type.LocalUnionType nameType = new net.sf.saxon.type.LocalUnionType(java.util.Arrays.asList((object[])new net.sf.saxon.type.AtomicType[2]
			{
				net.sf.saxon.type.BuiltInAtomicType.aqax,
				net.sf.saxon.type.BuiltInAtomicType.aqbl
			}));
			// Each new-* entry returns the NodeKindTest type that matches its node kind and passes
			// 8704 as its last register value.
			register("new-attribute", 2, ikvm.@internal.ClassLiteral<NewAttribute>.Value, net.sf.saxon.pattern.NodeKindTest.aomu, 16384, 8704).arg(0, nameType, 16384, null).arg(1, net.sf.saxon.type.BuiltInAtomicType.aqax, OPT, null);
			register("new-comment", 1, ikvm.@internal.ClassLiteral<NewComment>.Value, net.sf.saxon.pattern.NodeKindTest.aomw, 16384, 8704).arg(0, net.sf.saxon.type.BuiltInAtomicType.aqax, OPT, null);
			register("new-document", 1, ikvm.@internal.ClassLiteral<NewDocument>.Value, net.sf.saxon.pattern.NodeKindTest.aoms, 16384, 8704).arg(0, net.sf.saxon.type.AnyItemType.getInstance(), STAR, null);
			register("new-element", 2, ikvm.@internal.ClassLiteral<NewElement>.Value, net.sf.saxon.pattern.NodeKindTest.aomt, 16384, 8704).arg(0, nameType, 16384, null).arg(1, net.sf.saxon.type.AnyItemType.getInstance(), STAR, null);
			register("new-namespace", 2, ikvm.@internal.ClassLiteral<NewNamespace>.Value, net.sf.saxon.pattern.NodeKindTest.aomy, 16384, 8704).arg(0, net.sf.saxon.type.BuiltInAtomicType.aqax, 16384, null).arg(1, net.sf.saxon.type.BuiltInAtomicType.aqax, 16384, null);
			// The second argument has STAR cardinality here, while new-comment and new-text take
			// an OPT content argument.
			register("new-processing-instruction", 2, ikvm.@internal.ClassLiteral<NewProcessingInstruction>.Value, net.sf.saxon.pattern.NodeKindTest.aomx, 16384, 8704).arg(0, net.sf.saxon.type.BuiltInAtomicType.aqax, 16384, null).arg(1, net.sf.saxon.type.BuiltInAtomicType.aqax, STAR, null);
			register("new-text", 1, ikvm.@internal.ClassLiteral<NewText>.Value, net.sf.saxon.pattern.NodeKindTest.aomv, 16384, 8704).arg(0, net.sf.saxon.type.BuiltInAtomicType.aqax, OPT, null);
			net.sf.saxon.ma.map.MapType.angn();
			// Accepts any external object and declares the result as a map with aqax keys and aqol
			// values.
			register("object-map", 1, ikvm.@internal.ClassLiteral<ObjectMap>.Value, new net.sf.saxon.ma.map.MapType((net.sf.saxon.type.AtomicType)net.sf.saxon.type.BuiltInAtomicType.aqax, net.sf.saxon.value.SequenceType.aqol), 16384, 0).arg(0, net.sf.saxon.type.AnyExternalObjectType.THE_INSTANCE, 16384, null);
			// parse, parse-html and parse-XPath each use LATE as their last register value and
			// return NodeKindTest.aoms.
			register("parse", 1, ikvm.@internal.ClassLiteral<Parse>.Value, net.sf.saxon.pattern.NodeKindTest.aoms, 16384, LATE).arg(0, net.sf.saxon.type.BuiltInAtomicType.aqax, OPT, net.sf.saxon.functions.registry.BuiltInFunctionSet.EMPTY);
			register("parse-html", 1, ikvm.@internal.ClassLiteral<ParseHtml>.Value, net.sf.saxon.pattern.NodeKindTest.aoms, 16384, LATE).arg(0, net.sf.saxon.type.BuiltInAtomicType.aqax, OPT, net.sf.saxon.functions.registry.BuiltInFunctionSet.EMPTY);
			// Only the first argument passes EMPTY. The second argument is an optional aqax value
			// and the third is an optional item.
			register("parse-XPath", 3, ikvm.@internal.ClassLiteral<ParseXPath>.Value, net.sf.saxon.pattern.NodeKindTest.aoms, 16384, LATE).arg(0, net.sf.saxon.type.BuiltInAtomicType.aqax, 16384, net.sf.saxon.functions.registry.BuiltInFunctionSet.EMPTY).arg(1, net.sf.saxon.type.BuiltInAtomicType.aqax, OPT, null).arg(2, net.sf.saxon.type.AnyItemType.getInstance(), OPT, null);
			// pedigree returns an optional function item, while with-pedigree always returns one.
			// Both take a single function item.
			register("pedigree", 1, ikvm.@internal.ClassLiteral<PedigreeFn>.Value, net.sf.saxon.type.AnyFunctionType.getInstance(), OPT, 0).arg(0, net.sf.saxon.type.AnyFunctionType.getInstance(), 16384, null);
			// The one-argument form passes 516 where the two- and three-argument forms pass LATE.
			// All three forms take an optional compiled query as their first argument, which
			// passes EMPTY.
			register("query", 1, ikvm.@internal.ClassLiteral<QueryFn>.Value, net.sf.saxon.type.AnyItemType.getInstance(), STAR, 516).arg(0, this.config.getJavaExternalObjectType(ikvm.@internal.ClassLiteral<net.sf.saxon.query.XQueryExpression>.Value), OPT, net.sf.saxon.functions.registry.BuiltInFunctionSet.EMPTY);
			register("query", 2, ikvm.@internal.ClassLiteral<QueryFn>.Value, net.sf.saxon.type.AnyItemType.getInstance(), STAR, LATE).arg(0, this.config.getJavaExternalObjectType(ikvm.@internal.ClassLiteral<net.sf.saxon.query.XQueryExpression>.Value), OPT, net.sf.saxon.functions.registry.BuiltInFunctionSet.EMPTY).arg(1, net.sf.saxon.type.AnyItemType.getInstance(), 16384, null);
			register("query", 3, ikvm.@internal.ClassLiteral<QueryFn>.Value, net.sf.saxon.type.AnyItemType.getInstance(), STAR, LATE).arg(0, this.config.getJavaExternalObjectType(ikvm.@internal.ClassLiteral<net.sf.saxon.query.XQueryExpression>.Value), OPT, net.sf.saxon.functions.registry.BuiltInFunctionSet.EMPTY).arg(1, net.sf.saxon.type.AnyItemType.getInstance(), 16384, null).arg(2, net.sf.saxon.pattern.AnyNodeTest.getInstance(), STAR, null);
			net.sf.saxon.type.SpecificFunctionType.aqhi();
			// The replacement function type both takes and returns aqor, the same sequence type
			// used for the values of the queryParams map in the analyze-uri result.
			net.sf.saxon.type.SpecificFunctionType replacementFunctionType = new net.sf.saxon.type.SpecificFunctionType(new net.sf.saxon.value.SequenceType[1]
			{
				net.sf.saxon.value.SequenceType.aqor
			}, net.sf.saxon.value.SequenceType.aqor);
			// The first argument is OPT and passes StringValue.aqqo when empty. The four-argument
			// form adds a single aqax value at the end.
			register("replace-with", 3, ikvm.@internal.ClassLiteral<ReplaceWith>.Value, net.sf.saxon.type.BuiltInAtomicType.aqax, 16384, 0).arg(0, net.sf.saxon.type.BuiltInAtomicType.aqax, OPT, net.sf.saxon.value.StringValue.aqqo).arg(1, net.sf.saxon.type.BuiltInAtomicType.aqax, 16384, null).arg(2, replacementFunctionType, 16384, null);
			register("replace-with", 4, ikvm.@internal.ClassLiteral<ReplaceWith>.Value, net.sf.saxon.type.BuiltInAtomicType.aqax, 16384, 0).arg(0, net.sf.saxon.type.BuiltInAtomicType.aqax, OPT, net.sf.saxon.value.StringValue.aqqo).arg(1, net.sf.saxon.type.BuiltInAtomicType.aqax, 16384, null).arg(2, replacementFunctionType, 16384, null).arg(3, net.sf.saxon.type.BuiltInAtomicType.aqax, 16384, null);
			// Both arities return one aqay value. Arity 4 appends a fourth argument that accepts
			// any item sequence.
			register("send-mail", 3, ikvm.@internal.ClassLiteral<SendMail>.Value, net.sf.saxon.type.BuiltInAtomicType.aqay, 16384, 0).arg(0, net.sf.saxon.type.AnyFunctionType.getInstance(), 16384, net.sf.saxon.functions.registry.BuiltInFunctionSet.EMPTY).arg(1, net.sf.saxon.type.BuiltInAtomicType.aqax, 16384, null).arg(2, net.sf.saxon.type.AnyItemType.getInstance(), 16384, null);
			register("send-mail", 4, ikvm.@internal.ClassLiteral<SendMail>.Value, net.sf.saxon.type.BuiltInAtomicType.aqay, 16384, 0).arg(0, net.sf.saxon.type.AnyFunctionType.getInstance(), 16384, net.sf.saxon.functions.registry.BuiltInFunctionSet.EMPTY).arg(1, net.sf.saxon.type.BuiltInAtomicType.aqax, 16384, null).arg(2, net.sf.saxon.type.AnyItemType.getInstance(), 16384, null).arg(3, net.sf.saxon.type.AnyItemType.getInstance(), STAR, null);
			register("serialize", 2, ikvm.@internal.ClassLiteral<Serialize>.Value, net.sf.saxon.type.BuiltInAtomicType.aqax, 16384, 0).arg(0, net.sf.saxon.pattern.AnyNodeTest.getInstance(), 16384, null).arg(1, net.sf.saxon.type.AnyItemType.getInstance(), 16384, null);
			// This is the only zero-arity entry here, so no arg calls follow it.
			register("timestamp", 0, ikvm.@internal.ClassLiteral<TimestampFn>.Value, net.sf.saxon.type.BuiltInAtomicType.aqcp, 16384, 8704);
			// The first argument is a compiled stylesheet as returned by compile-stylesheet, and
			// the second is a single node. Arity 3 adds a third argument that accepts any item
			// sequence.
			register("transform", 2, ikvm.@internal.ClassLiteral<TransformFn>.Value, net.sf.saxon.pattern.NodeKindTest.aoms, OPT, 0).arg(0, this.config.getJavaExternalObjectType(ikvm.@internal.ClassLiteral<net.sf.saxon.PreparedStylesheet>.Value), 16384, null).arg(1, net.sf.saxon.pattern.AnyNodeTest.getInstance(), 16384, null);
			register("transform", 3, ikvm.@internal.ClassLiteral<TransformFn>.Value, net.sf.saxon.pattern.NodeKindTest.aoms, OPT, 0).arg(0, this.config.getJavaExternalObjectType(ikvm.@internal.ClassLiteral<net.sf.saxon.PreparedStylesheet>.Value), 16384, null).arg(1, net.sf.saxon.pattern.AnyNodeTest.getInstance(), 16384, null).arg(2, net.sf.saxon.type.AnyItemType.getInstance(), STAR, null);
			register("with-pedigree", 1, ikvm.@internal.ClassLiteral<WithPedigree>.Value, net.sf.saxon.type.AnyFunctionType.getInstance(), 16384, 0).arg(0, net.sf.saxon.type.AnyFunctionType.getInstance(), 16384, null);
		}

		/// <summary>
		/// Returns the fixed namespace string under which every function registered by this set is
		/// found.
		/// </summary>
		public override string getNamespace()
		{
			return "http://saxon.sf.net/";
		}

		/// <summary>
		/// Returns the prefix conventionally bound to that namespace string.
		/// </summary>
		public override string getConventionalPrefix()
		{
			return "saxon";
		}

		/// <summary>
		/// Builds the static types shared by every instance before any instance exists. This
		/// guarantees that analyzeUriResult and predicate are set by the time init reads them.
		/// </summary>
		static VendorFunctionSetPE()
		{
			net.sf.saxon.functions.registry.BuiltInFunctionSet.amvi();
			// There are 21 field names, and each pairs by position with the entry at the same
			// index in sequenceTypeArray. Adding, removing or reordering a name requires the same
			// change in that array.
			analyzeUriKeys = java.util.Arrays.asList((object[])new string[21]
			{
				"isValid",
				"isAbsolute",
				"isOpaque",
				"port",
				"queryParams",
				"authority",
				"rawAuthority",
				"userInfo",
				"rawUserInfo",
				"scheme",
				"host",
				"schemeSpecificPart",
				"rawSchemeSpecificPart",
				"path",
				"rawPath",
				"query",
				"rawQuery",
				"fragment",
				"rawFragment",
				"asciiString",
				"error"
			});
			// Entry 4, which pairs with queryParams, starts as null and is filled in below with a
			// map type. Every other entry is a plain SequenceType constant.
			net.sf.saxon.value.SequenceType[] sequenceTypeArray = new net.sf.saxon.value.SequenceType[21]
			{
				net.sf.saxon.value.SequenceType.aqou,
				net.sf.saxon.value.SequenceType.aqou,
				net.sf.saxon.value.SequenceType.aqou,
				net.sf.saxon.value.SequenceType.aqoy,
				null,
				net.sf.saxon.value.SequenceType.aqot,
				net.sf.saxon.value.SequenceType.aqot,
				net.sf.saxon.value.SequenceType.aqot,
				net.sf.saxon.value.SequenceType.aqot,
				net.sf.saxon.value.SequenceType.aqot,
				net.sf.saxon.value.SequenceType.aqot,
				net.sf.saxon.value.SequenceType.aqot,
				net.sf.saxon.value.SequenceType.aqot,
				net.sf.saxon.value.SequenceType.aqot,
				net.sf.saxon.value.SequenceType.aqot,
				net.sf.saxon.value.SequenceType.aqot,
				net.sf.saxon.value.SequenceType.aqot,
				net.sf.saxon.value.SequenceType.aqot,
				net.sf.saxon.value.SequenceType.aqot,
				net.sf.saxon.value.SequenceType.aqot,
				net.sf.saxon.value.SequenceType.aqot
			};
			net.sf.saxon.ma.map.MapType.angn();
			// Replaces the null slot with an OPT sequence of maps from aqax keys to aqor values.
			// This must happen before analyzeUriValues is built on the next statement so the tuple
			// type never sees the null.
			sequenceTypeArray[4] = net.sf.saxon.value.SequenceType.makeSequenceType(new net.sf.saxon.ma.map.MapType((net.sf.saxon.type.AtomicType)net.sf.saxon.type.BuiltInAtomicType.aqax, net.sf.saxon.value.SequenceType.aqor), OPT);
			analyzeUriValues = java.util.Arrays.asList((object[])sequenceTypeArray);
			net.sf.saxon.ma.map.TupleItemType.angw();
			// Combines the 21 names and 21 types into the record type that the analyze-uri entry
			// uses as its result.
			analyzeUriResult = new net.sf.saxon.ma.map.TupleItemType(analyzeUriKeys, analyzeUriValues, false);
			net.sf.saxon.type.SpecificFunctionType.aqhi();
			// The predicate takes one aqom argument and returns aqou. It is shared by every
			// predicate-taking entry that init registers.
			predicate = new net.sf.saxon.type.SpecificFunctionType(new net.sf.saxon.value.SequenceType[1]
			{
				net.sf.saxon.value.SequenceType.aqom
			}, net.sf.saxon.value.SequenceType.aqou);
		}

		/// <summary>
		/// Set once by the constructor and read by init for the external-object types of
		/// expression, array-member, eval, compile-query, compile-stylesheet, query and transform.
		/// </summary>
		protected internal com.weldelia.config.ProfessionalConfiguration config;

		/// <summary>
		/// Holds the 21 analyze-uri field names, in the same order as analyzeUriValues.
		/// </summary>
		private static java.util.List analyzeUriKeys;

		/// <summary>
		/// Holds the field types that pair by index with analyzeUriKeys. Once the static
		/// constructor finishes, it contains no null entry.
		/// </summary>
		private static java.util.List analyzeUriValues;

		private static net.sf.saxon.ma.map.TupleItemType analyzeUriResult;

		private static net.sf.saxon.type.SpecificFunctionType predicate;

		/// <summary>
		/// Has an empty body. Because C# runs a type's static constructor before any of its static
		/// members is used, calling this method first runs the static constructor of this class if
		/// it has not already run.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::System.Runtime.CompilerServices.SpecialName]
		public static void akyd()
		{
		}
	}
}
