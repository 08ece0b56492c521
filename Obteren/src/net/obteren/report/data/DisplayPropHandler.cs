/*
 * Decides whether a report tag's value is shown, using the tag's "display" attribute. A missing
 * attribute or "always" shows it, "notEmpty" and "notNull" test the value, and any other text is
 * treated as an expression handed to an evaluator. The public overload passes a shared default
 * evaluator, created once in the static constructor. That evaluator runs the expression on the top
 * node of the node stack for the tag's data source. The internal overload lets a caller supply a
 * different evaluator.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;

namespace net.obteren.report.data
{
    public class DisplayPropHandler : java.lang.Object
    {

        private const string DISPLAY_UNDEFINED = "";

        private const string DISPLAY_ALWAYS = "always";

        private const string DISPLAY_NOT_EMPTY = "notEmpty";

        private const string DISPLAY_NOT_NULL = "notNull";

        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static DisplayPropHandler.DisplayExpressionEvaluator DEFAULT_EVALUATOR;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [ThrowsAttribute(new string[]
        {
        "net.obteren.env.DataSourceException"
        })]
        [LineNumberTable(new byte[]
        {
        9,
        127,
        1,
        191,
        112,
        130,
        149,
        136
        })]
        internal static bool handleDisplay(net.obteren.tags.BaseTag tag, object value, Context ctx, net.obteren.xmlreport.xsnv.NodeStack nodeStack, DisplayPropHandler.DisplayExpressionEvaluator evaluator)
        {
            // A missing attribute becomes DISPLAY_UNDEFINED, so a missing attribute and one
            // holding that same text both take the always-show branch below.
            string display = !tag.containsAttribute("display") ? DISPLAY_UNDEFINED : tag.getAttribute("display");
            if (java.lang.String.instancehelper_equals(display, DISPLAY_UNDEFINED) || java.lang.String.instancehelper_equals(display, DISPLAY_ALWAYS))
            {
                return true;
            }
            if (java.lang.String.instancehelper_equals(display, DISPLAY_NOT_EMPTY))
            {
                // Null hides the value; otherwise the value's string form decides, so a number 0
                // becomes "0" and is shown, while a value whose toString is empty is hidden.
                return value != null && !java.lang.String.instancehelper_isEmpty(java.lang.Object.instancehelper_toString(value));
            }
            if (java.lang.String.instancehelper_equals(display, DISPLAY_NOT_NULL))
            {
                return value != null;
            }
            // Any other text, including an unknown or misspelled keyword, reaches the evaluator as
            // an expression, which may throw DataSourceException.
            return DisplayPropHandler.evaluateDisplay(tag, display, ctx, nodeStack, evaluator);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [ThrowsAttribute(new string[]
        {
        "net.obteren.env.DataSourceException"
        })]
        [LineNumberTable(89)]
        private static bool evaluateDisplay(net.obteren.tags.BaseTag tag, string expression, Context ctx, net.obteren.xmlreport.xsnv.NodeStack nodeStack, DisplayPropHandler.DisplayExpressionEvaluator evaluator)
        {
            return evaluator.evaluate(tag, expression, ctx, nodeStack);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(19)]
        public DisplayPropHandler()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [ThrowsAttribute(new string[]
        {
        "net.obteren.env.DataSourceException"
        })]
        [LineNumberTable(49)]
        public static bool handleDisplay(net.obteren.tags.BaseTag tag, object value, Context ctx, net.obteren.xmlreport.xsnv.NodeStack nodeStack)
        {
            return DisplayPropHandler.handleDisplay(tag, value, ctx, nodeStack, DisplayPropHandler.DEFAULT_EVALUATOR);
        }

        [LineNumberTable(25)]
        static DisplayPropHandler()
        {
            DisplayPropHandler.DEFAULT_EVALUATOR = new DisplayPropHandler.DefaultDisplayExpressionEvaluator(null);
        }

        [Modifiers(Modifiers.Synthetic | Modifiers.Super)]
        [InnerClass(null, Modifiers.Synthetic | Modifiers.Static)]
        [EnclosingMethod(null, null, null)]
        internal class AccessMarker : java.lang.Object
        {

            internal AccessMarker()
                : base()
            {
                throw null;
            }
        }

        [InnerClass(null, Modifiers.Private | Modifiers.Static)]
        internal class DefaultDisplayExpressionEvaluator : java.lang.Object, DisplayPropHandler.DisplayExpressionEvaluator
        {

            [Modifiers(Modifiers.Synthetic)]
            [MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable(31)]
            internal DefaultDisplayExpressionEvaluator(DisplayPropHandler.AccessMarker marker)
                : this()
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable(31)]
            private DefaultDisplayExpressionEvaluator()
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            [ThrowsAttribute(new string[]
            {
            "net.obteren.env.DataSourceException"
            })]
            [LineNumberTable(new byte[]
            {
            159,
            176,
            114
            })]
            public virtual bool evaluate(net.obteren.tags.BaseTag tag, string expression, Context ctx, net.obteren.xmlreport.xsnv.NodeStack nodeStack)
            {
                // A new macro state is built on each call from the tag and the report's event
                // handler, so no state carries over between evaluations.
                net.obteren.xmlreport.ObterenMacroState obterenMacroState = new net.obteren.xmlreport.ObterenMacroState(tag, ctx.getReport().getEventHandler());
                // The node is chosen by the tag's data source name, and the whole stack's array is
                // passed so the expression can see more than the top node; the boolean result is
                // the display decision.
                return nodeStack.getTopNode(tag.getDataSourceName()).evaluate(expression, nodeStack.getArray(), obterenMacroState);
            }
        }

        /// <summary>
        /// The seam through which the internal handleDisplay overload can use something other than
        /// DEFAULT_EVALUATOR.
        /// </summary>
        internal interface DisplayExpressionEvaluator
        {

            [ThrowsAttribute(new string[]
            {
            "net.obteren.env.DataSourceException"
            })]
            bool evaluate(net.obteren.tags.BaseTag tag, string expression, Context ctx, net.obteren.xmlreport.xsnv.NodeStack nodeStack);
        }
    }
}
