/*
 * Applies template rules to each streamed item as soon as it arrives, without buffering. The
 * constructor builds a minor context whose current iterator is a ManualIterator and resolves the
 * target mode once. append then makes the item the context item, advances the position and
 * assembles parameters. In a new major context it runs the best matching rule for the item, or the
 * mode's built-in rule set. Results go through a ComplexContentOutputter onto a
 * StreamingSequenceWriter that feeds the next outputter.
 */
using IKVM.Attributes;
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
    public class ApplyTemplatesFeed : ItemFeed
    {
        [LineNumberTable(new byte[]
        {
            159,
            176,
            107,
            108,
            107,
            113,
            109
        })]
        public ApplyTemplatesFeed(ApplyTemplates expr, ItemFeed result, XPathContext context)
            : base(expr, result, context)
        {
            // localContext and manual are reused for every item, so the position keeps growing
            // across calls to append.
            this.localContext = context.newMinorContext();
            this.manual = new net.sf.saxon.tree.iter.ManualIterator();
            this.localContext.setCurrentIterator(this.manual);
            this.targetMode = expr.getTargetMode(context);
        }

        [LineNumberTable(new byte[]
        {
            0,
            108,
            235,
            69,
            103,
            117,
            103,
            149,
            108,
            108,
            108,
            108,
            103,
            103,
            103,
            114,
            136,
            109,
            139,
            100,
            153,
            110,
            103,
            109,
            104,
            172
        })]
        [Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
        public override void append(Item item)
        {
            this.manual.setContextItem(item);
            this.manual.incrementPosition();
            // Parameters are assembled per item against localContext after the focus has moved, so
            // their values see the current item and position.
            ParameterSet parameterSet = Instruction.assembleParams(localContext, ((ApplyTemplates)getExpression()).getActualParams());
            ParameterSet parameterSet2 = Instruction.assembleTunnelParams(localContext, ((ApplyTemplates)getExpression()).getTunnelParams());
            // A new major context per item holds this item's mode, parameters and stack frame; the
            // merge group iterator is cleared.
            XPathContextMajor xPathContextMajor = this.localContext.newContext();
            xPathContextMajor.setCurrentIterator(this.manual);
            xPathContextMajor.setCurrentMode(this.targetMode);
            xPathContextMajor.setCurrentComponent(this.targetMode);
            xPathContextMajor.setLocalParameters(parameterSet);
            xPathContextMajor.setTunnelParameters(parameterSet2);
            xPathContextMajor.setCurrentMergeGroupIterator(null);
            // A new writer and outputter are built for each item, both ending at the next
            // outputter.
            StreamingSequenceWriter streamingSequenceWriter = new StreamingSequenceWriter(this.getPipelineConfiguration(), this.getNextOutputter());
            ComplexContentOutputter ccOut = new ComplexContentOutputter(streamingSequenceWriter);
            Mode actor = this.targetMode.getActor();
            Rule rule = actor.getRule(item, xPathContextMajor);
            // When no rule matches, the mode's built-in rule set handles the item with the same
            // parameters and outputter.
            if (rule == null)
            {
                actor.getBuiltInRuleSet().process(item, parameterSet, parameterSet2, ccOut, xPathContextMajor, net.sf.saxon.expr.parser.Loc.NONE);
            }
            else
            {
                TemplateRule templateRule = (TemplateRule)rule.getAction();
                // A matching template is initialised and given a stack frame opened from its map.
                // It is then recorded as the current rule before it runs.
                templateRule.initialize();
                xPathContextMajor.openStackFrame(templateRule.getStackFrameMap());
                xPathContextMajor.setCurrentTemplateRule(rule);
                templateRule.apply(ccOut, xPathContextMajor);
            }
        }

        //
        // Instance Fields
        //
        private XPathContext localContext;
        private ManualIterator manual;
        private Component.M targetMode;
    }
}
