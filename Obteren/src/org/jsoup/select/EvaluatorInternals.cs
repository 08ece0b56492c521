/*
 * Runs selector evaluators against a single element, up an element's ancestor chain, and over
 * streams of candidate nodes. The string overloads parse the query with QueryParser, passing true
 * only when QueryMode.current() is aiws, and delegate to the Evaluator overloads. Under aiwt they
 * also hand the query, the result and a callback that re-runs the work to QueryCompat.check. Each
 * Evaluator overload calls reset on the evaluator first, and matches and closest call it again
 * afterwards. The evaluator's web flag picks the context: unset, it is evaluated from
 * element.root(); set, from the element itself and through CssMatching.withDocument.
 */
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.util;
using java.util.function;
using java.util.stream;
using org.jsoup.@internal;
using org.jsoup.nodes;
using System.Runtime.CompilerServices;

namespace org.jsoup.select;

public sealed class EvaluatorInternals : Object
{
	/// <summary>
	/// Reads the mode once into a local, so the parse flag and the aiwt check below both use the
	/// same mode.
	/// </summary>
	[LineNumberTable(new byte[] { 13, 102, 117, 104, 114 })]
	[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
	public static bool matches(string query, Element element)
    {
        QueryMode queryMode = QueryMode.current();
        bool flag = matches(QueryParser.parse(query, queryMode == QueryMode.aiws), element);
        if (queryMode == QueryMode.aiwt)
        {
            // The returned flag is still the one computed above; MatchesPredicate lets
            // QueryCompat.check run matches(Evaluator, element) again for any evaluator it
            // supplies.
            QueryCompat.check(query, flag, (Predicate)(object)new MatchesPredicate(element));
        }
        return flag;
    }

	/// <summary>
	/// Calls reset before and after the test, so every call starts and ends with the evaluator just
	/// reset, even when one evaluator is reused across many elements.
	/// </summary>
	[LineNumberTable(new byte[] { 35, 102, 114, 104, 122, 105, 102 })]
	[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
	public static bool matches(Evaluator evaluator, Element element)
    {
        evaluator.reset();
        // Without web the evaluator is given the top of the element's tree as root; with web the
        // element is its own root and the test runs inside CssMatching.withDocument, where
        // DocumentMatchPredicate calls evaluator.matches(element, element).
        Element root = (!evaluator.web) ? element.root() : element;
        bool flag = (!evaluator.web) ? evaluator.matches(root, element) : CssMatching.withDocument(root, (Predicate)(object)new DocumentMatchPredicate(evaluator, root)).test(element);
        evaluator.reset();
        return flag;
    }

	/// <summary>
	/// Same mode handling as the string matches overload, but the result is an element or null, and
	/// the aiwt check gets the label "closest" and a ClosestFunction.
	/// </summary>
	[LineNumberTable(new byte[] { 24, 102, 117, 104, 119 })]
	[RuntimeVisibleTypeAnnotations(new byte[] { 0, 1, 20, 0, 0, 149, 0, 0 })]
	[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
	public static Element closest(string query, Element element)
    {
        QueryMode queryMode = QueryMode.current();
        Element element2 = closest(QueryParser.parse(query, queryMode == QueryMode.aiws), element);
        if (queryMode == QueryMode.aiwt)
        {
            QueryCompat.check("closest", query, element2, (Function)(object)new ClosestFunction(element));
        }
        return element2;
    }

	[LineNumberTable(new byte[] { 49, 102, 114, 116, 98, 108, 105, 102 })]
	[RuntimeVisibleTypeAnnotations(new byte[] { 0, 1, 20, 0, 0, 149, 0, 0 })]
	[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
	public static Element closest(Evaluator evaluator, Element element)
    {
        evaluator.reset();
        Element root = (!evaluator.web) ? element.root() : element;
        // The base test is RootMatchPredicate; documentPredicate wraps it in
        // CssMatching.withDocument only when web is set.
        Predicate predicate = documentPredicate(evaluator, root, (Predicate)(object)new RootMatchPredicate(evaluator, root));
        Element element2;
        // Walks from the element itself up through parent() and stops at the first match, so the
        // starting element wins if it matches. If nothing matches, element2 ends as null and null
        // is returned. Example: for a span inside a div inside body, an evaluator matching div
        // tests the span, then the div, and returns the div.
        for (element2 = element; element2 != null; element2 = element2.parent())
        {
            if (predicate.test((object)element2))
            {
                break;
            }
        }
        evaluator.reset();
        return element2;
    }

	/// <summary>
	/// The id test is exact, using Java String.equals, so it is case-sensitive: byId("main")
	/// matches id "main" but not "Main".
	/// </summary>
	[LineNumberTable(49)]
	[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
	public static Evaluator byId(string id)
    {
        return (Evaluator)new IdEvaluator(id);
    }

    /// <summary>
    /// Builds the filter from evaluator.asPredicate(root) and passes it to the four-argument
    /// overload.
    /// </summary>
    [LineNumberTable(24)]
    [Signature("(Lorg/jsoup/select/Evaluator;Lorg/jsoup/nodes/Element;Ljava/util/stream/Stream<Lorg/jsoup/nodes/Element;>;)Ljava/util/stream/Stream<Lorg/jsoup/nodes/Element;>;")]
    [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
    public static Stream stream(Evaluator evaluator, Element root, Stream candidates)
    {
        return EvaluatorInternals.stream(evaluator, root, candidates, evaluator.asPredicate(root));
    }

    [LineNumberTable(new byte[] { 159, 174, 102, 104, 115 })]
    [Signature("<T:Lorg/jsoup/nodes/Node;>(Lorg/jsoup/select/Evaluator;Lorg/jsoup/nodes/Element;Ljava/util/stream/Stream<TT;>;Ljava/util/function/Predicate<-TT;>;)Ljava/util/stream/Stream<TT;>;")]
    [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
    internal static Stream stream(Evaluator evaluator2, Element root, Stream candidates, Predicate fromPredicate)
    {
        // reset runs here, while the pipeline is built. The filters are lazy and test nothing
        // until a terminal operation consumes the stream, and unlike matches and closest no reset
        // follows.
        evaluator2.reset();
        if (evaluator2.web)
        {
            // With web, the root itself is removed by reference identity before the match filter,
            // so only nodes other than the root can be returned.
            candidates = candidates.filter((Predicate)(object)new NotRootPredicate(root));
        }
        return candidates.filter(documentPredicate(evaluator2, root, fromPredicate));
    }

    /// <summary>
    /// Returns the given predicate unchanged when web is unset, otherwise wraps it with
    /// CssMatching.withDocument for root; closest and stream both use it.
    /// </summary>
    [LineNumberTable(42)]
    [Signature("<T:Ljava/lang/Object;>(Lorg/jsoup/select/Evaluator;Lorg/jsoup/nodes/Element;Ljava/util/function/Predicate<TT;>;)Ljava/util/function/Predicate<TT;>;")]
    private static Predicate documentPredicate(Evaluator evaluator, Element root, Predicate cssPredicate)
    {
        return !evaluator.web ? cssPredicate : CssMatching.withDocument(root, (Predicate)cssPredicate);
    }

    /// <summary>
    /// This is a reference comparison, so a distinct node with equal content still counts as not
    /// the root.
    /// </summary>
    [Modifiers(Modifiers.Synthetic | Modifiers.Static | Modifiers.Private)]
    private static bool isNotRoot(Element root, Node node)
    {
        return node != root;
    }

    [LineNumberTable(66)]
    [Modifiers(Modifiers.Synthetic | Modifiers.Static | Modifiers.Private)]
    [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
    private static bool matchesElement(Element element, Evaluator evaluator1)
    {
        return EvaluatorInternals.matches(evaluator1, element);
    }

    [LineNumberTable(77)]
    [Modifiers(Modifiers.Synthetic | Modifiers.Static | Modifiers.Private)]
    [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
    private static Element closestElement(Element element, Evaluator evaluator)
    {
        return EvaluatorInternals.closest(evaluator, element);
    }

    [LineNumberTable(88)]
    [Modifiers(Modifiers.Synthetic | Modifiers.Static | Modifiers.Private)]
    [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
    private static bool matchesInDocument(Evaluator evaluator, Element documentRoot, Element node)
    {
        return evaluator.matches(documentRoot, node);
    }

    [LineNumberTable(101)]
    [Modifiers(Modifiers.Synthetic | Modifiers.Static | Modifiers.Private)]
    [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
    private static bool matchesFromRoot(Evaluator evaluator, Element root, Element node)
    {
        return evaluator.matches(root, node);
    }

    /// <summary>
    /// Private, so the class, which has only static members and nested helpers, cannot be
    /// instantiated.
    /// </summary>
    [LineNumberTable(18)]
    [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
    private EvaluatorInternals()
    {
    }

    [EnclosingMethod(null, "byId", "(Ljava.lang.String;)Lorg.jsoup.select.Evaluator;")]
    internal class IdEvaluator : Evaluator
    {
        [Modifiers(Modifiers.Synthetic | Modifiers.Final)]
        internal string idValue;

        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
        public static void _003Cclinit_003E()
        {
        }

        [LineNumberTable(49)]
        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
        internal IdEvaluator(string idValue)
        {
            this.idValue = idValue;
        }

        /// <summary>
        /// With web unset the id comes from element.id(). With web set it is read through
        /// CssMatching.attributeValue, passing the isHtmlElement result for root and element as the
        /// third argument.
        /// </summary>
        [LineNumberTable(new byte[] { 2, 104, 123 })]
        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
        public override bool matches(Element root, Element element)
        {
            string text = (!web) ? element.id() : CssMatching.attributeValue(element, "id", CssMatching.isHtmlElement(root, element));
            // idValue is the receiver of equals, so a null text compares as unequal.
            return String.instancehelper_equals(idValue, (object)text);
        }

        /// <summary>
        /// Runs Evaluator._003Cclinit_003E before IdEvaluator is first used.
        /// </summary>
        [HideFromJava]
		static IdEvaluator()
		{
			Evaluator._003Cclinit_003E();
		}
    }

    /// <summary>
    /// Stream filter added only when web is set; test casts each item to Node and keeps it unless
    /// it is the captured root. The and, negate and or methods forward to the Predicate helpers.
    /// </summary>
    private sealed class NotRootPredicate : Predicate
    {
        private readonly Element root;

        internal NotRootPredicate(Element element)
        {
            this.root = element;
        }

        public bool test(object obj)
        {
            return isNotRoot(root, (Node)obj);
        }

        public Predicate and(Predicate p0)
        {
            return Predicate.__n25bf7eae7cd432260432898c((Predicate)this, p0);
        }

        public Predicate negate()
        {
            return Predicate.__nb80c15481f5b7b3aabb3d495((Predicate)this);
        }

        public Predicate or(Predicate p0)
        {
            return Predicate.__n5ac97d0c1e6e613eb5ff74ff((Predicate)this, p0);
        }
    }

    /// <summary>
    /// Given to QueryCompat.check; each Evaluator it tests is run through matches against the
    /// captured element, including that overload's two reset calls.
    /// </summary>
    private sealed class MatchesPredicate : Predicate
    {
        private readonly Element element;

        internal MatchesPredicate(Element element)
        {
            this.element = element;
        }

        public bool test(object obj)
        {
            return matchesElement(element, (Evaluator)obj);
        }

        public Predicate and(Predicate p0)
        {
            return Predicate.__n25bf7eae7cd432260432898c((Predicate)this, p0);
        }

        public Predicate negate()
        {
            return Predicate.__nb80c15481f5b7b3aabb3d495((Predicate)this);
        }

        public Predicate or(Predicate p0)
        {
            return Predicate.__n5ac97d0c1e6e613eb5ff74ff((Predicate)this, p0);
        }
    }

    /// <summary>
    /// Function counterpart for closest: apply takes an Evaluator and returns the nearest matching
    /// element from the captured element upward, or null.
    /// </summary>
    private sealed class ClosestFunction : Function
    {
        private readonly Element element;

        internal ClosestFunction(Element element)
        {
            this.element = element;
        }

        public object apply(object obj)
        {
            return closestElement(element, (Evaluator)obj);
        }

        public Function compose(Function p0)
        {
            return Function.__n67dba47f1395bfb0dcac5b18((Function)this, p0);
        }

        public Function andThen(Function p0)
        {
            return Function.__n371e0bbe69d3da72c8a9571a((Function)this, p0);
        }
    }

    /// <summary>
    /// Carries the evaluator and root into CssMatching.withDocument for matches; test casts its
    /// argument to Element and calls evaluator.matches(root, element).
    /// </summary>
    private sealed class DocumentMatchPredicate : Predicate
    {
        private readonly Evaluator evaluator;

        private readonly Element documentRoot;

        internal DocumentMatchPredicate(Evaluator evaluator, Element element)
        {
            this.evaluator = evaluator;
            this.documentRoot = element;
        }

        public bool test(object obj)
        {
            return matchesInDocument(evaluator, documentRoot, (Element)obj);
        }

        public Predicate and(Predicate p0)
        {
            return Predicate.__n25bf7eae7cd432260432898c((Predicate)this, p0);
        }

        public Predicate negate()
        {
            return Predicate.__nb80c15481f5b7b3aabb3d495((Predicate)this);
        }

        public Predicate or(Predicate p0)
        {
            return Predicate.__n5ac97d0c1e6e613eb5ff74ff((Predicate)this, p0);
        }
    }

    /// <summary>
    /// Base predicate for closest. It runs the same test as DocumentMatchPredicate, but is also
    /// used when web is unset, in which case root is element.root().
    /// </summary>
    private sealed class RootMatchPredicate : Predicate
    {
        private readonly Evaluator evaluator;

        private readonly Element root;

        internal RootMatchPredicate(Evaluator evaluator, Element element)
        {
            this.evaluator = evaluator;
            this.root = element;
        }

        public bool test(object obj)
        {
            return matchesFromRoot(evaluator, root, (Element)obj);
        }

        public Predicate and(Predicate p0)
        {
            return Predicate.__n25bf7eae7cd432260432898c((Predicate)this, p0);
        }

        public Predicate negate()
        {
            return Predicate.__nb80c15481f5b7b3aabb3d495((Predicate)this);
        }

        public Predicate or(Predicate p0)
        {
            return Predicate.__n5ac97d0c1e6e613eb5ff74ff((Predicate)this, p0);
        }
    }
}
