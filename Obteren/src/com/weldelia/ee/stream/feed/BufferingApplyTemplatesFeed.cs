/*
 * Applies template rules to a whole sequence at once. append only collects items, and close then
 * runs every collected item through the target mode in one major context. Positions follow the
 * order of the append calls. Output goes through a ComplexContentOutputter onto a
 * StreamingSequenceWriter that ends at the next outputter.
 */
using IKVM.Attributes;
using java.util;
using net.sf.saxon.expr;
using net.sf.saxon.expr.instruct;
using net.sf.saxon.@event;
using net.sf.saxon.om;
using net.sf.saxon.s9api;
using net.sf.saxon.tree.iter;
using net.sf.saxon.trans;
using net.sf.saxon.trans.rules;
using net.sf.saxon.type;
using net.sf.saxon.value;
using com.weldelia.ee.stream.watch;

namespace com.weldelia.ee.stream.feed
{
    public class BufferingApplyTemplatesFeed : ItemFeed
    {
        [LineNumberTable(new byte[]
        {
            159,
            179,
            235,
            60,
            236,
            69,
            109
        })]
        public BufferingApplyTemplatesFeed(ApplyTemplates expr, ItemFeed result, XPathContext context)
            : base(expr, result, context)
        {
            // Initial capacity 4. The list grows with each appended item and is read only in
            // close.
            this.inputValue = new ArrayList(4);
            this.targetMode = expr.getTargetMode(context);
        }

        [LineNumberTable(new byte[]
        {
            0,
            109
        })]
        [Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
        public override void append(Item item)
        {
            // Items are held, not processed, so nothing reaches the next outputter before close.
            this.inputValue.add(item);
        }

        [LineNumberTable(new byte[]
        {
            5,
            108,
            210,
            97,
            123,
            97,
            155,
            108,
            108,
            103,
            103,
            103,
            114,
            136,
            173,
            168,
            111,
            140,
            100,
            154,
            110,
            103,
            109,
            104,
            138,
            101
        })]
        [Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
        public override void close()
        {
            // trackFocus puts a focus iterator over the collected list on the new context. The
            // loop below advances it, so each item becomes the context item in turn at position 1,
            // 2, and so on.
            XPathContextMajor xPathContextMajor = this.getContext().newContext();
            xPathContextMajor.trackFocus(new net.sf.saxon.tree.iter.ListIterator(this.inputValue));
            // Parameters are assembled once, against the feed's own context rather than the
            // tracked focus, and every item shares them.
            ParameterSet localParameters = Instruction.assembleParams(this.getContext(), ((ApplyTemplates)this.getExpression()).getActualParams());
            ParameterSet tunnelParameters = Instruction.assembleTunnelParams(this.getContext(), ((ApplyTemplates)this.getExpression()).getTunnelParams());
            xPathContextMajor.setCurrentMode(this.targetMode);
            xPathContextMajor.setCurrentComponent(this.targetMode);
            xPathContextMajor.setLocalParameters(localParameters);
            xPathContextMajor.setTunnelParameters(tunnelParameters);
            xPathContextMajor.setCurrentMergeGroupIterator(null);
            StreamingSequenceWriter streamingSequenceWriter = new StreamingSequenceWriter(this.getPipelineConfiguration(), this.getNextOutputter());
            ComplexContentOutputter ccOut = new ComplexContentOutputter(streamingSequenceWriter);
            Mode actor = this.targetMode.getActor();
            // With no items the loop ends at once and nothing is written, though the parameters
            // have already been evaluated.
            FocusIterator currentIterator = xPathContextMajor.getCurrentIterator();
            while (true)
            {
                Item item;
                if ((item = currentIterator.next()) == null)
                {
                    break;
                }
                Rule rule = actor.getRule(item, xPathContextMajor);
                if (rule == null)
                {
                    // When no rule matches, the mode's built-in rule set handles the item with the
                    // shared parameters.
                    actor.getBuiltInRuleSet().process(item, localParameters, tunnelParameters, ccOut, xPathContextMajor, net.sf.saxon.expr.parser.Loc.NONE);
                }
                else
                {
                    // Every match reuses the same major context. A new stack frame is opened and
                    // the current rule replaced before the template runs.
                    TemplateRule templateRule = (TemplateRule)rule.getAction();
                    templateRule.initialize();
                    xPathContextMajor.openStackFrame(templateRule.getStackFrameMap());
                    xPathContextMajor.setCurrentTemplateRule(rule);
                    templateRule.apply(ccOut, xPathContextMajor);
                }
            }
        }

        //
        // Instance Fields
        //
        [Signature("Ljava/util/List<Lnet/sf/saxon/om/Item;>;")]
        private List inputValue;
        /// <summary>
        /// Resolved once in the constructor and used for every collected item.
        /// </summary>
        private Component.M targetMode;

    }
}
