/*
 * Runs the delayed compilation of one template rule for one mode. It compiles the template source,
 * then type-checks and optimizes the rule body, then allocates binding and variable slots. For a
 * mode declared streamable, it also checks streamability and builds an inversion when the body is
 * free-ranging. TemplateRuleEE.initialize calls init, which is synchronized and guarded by
 * firstTime, so the work runs once whether it succeeds or throws.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using net.sf.saxon.expr;
using net.sf.saxon.expr.instruct;
using net.sf.saxon.expr.parser;
using net.sf.saxon.style;
using net.sf.saxon.om;
using net.sf.saxon.trans;
using net.sf.saxon.trans.rules;
using com.weldelia.ee.stream;
namespace com.weldelia.ee.trans
{
    public class TemplateRuleInitializer : java.lang.Object
    {
        /// <summary>
        /// The source element of decl must be an XSLTemplate, or the cast fails.
        /// </summary>
        [LineNumberTable(new byte[] { 159, 184, 8, 167, 103, 103, 103, 113 }), MethodImpl(MethodImplOptions.NoInlining)]
        internal TemplateRuleInitializer(Compilation compilation, ComponentDeclaration decl, StructuredQName modeName)
        {
            firstTime = true;
            this.compilation = compilation;
            this.decl = decl;
            this.modeName = modeName;
            xslTemplate = (XSLTemplate) decl.getSourceElement();
        }

        [LineNumberTable(new byte[]
            {
                0, 107, 156, 151, 113, 113, 107, 140, 113, 111, 109, 111,
                150, 127, 5, 114, 150, 157, 108, 103, 111, 108, 127, 1,
                116, 98, 152, 114, 255, 0, 71, 226, 60, 98, 119, 103,
                136, 135
            }), Throws(new[] { "net.sf.saxon.trans.XPathException" }),
         MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
        public virtual void init()
        {
            if (firstTime)
            {
                // The rule is found by mode name in the template's per-mode map, and it must be a
                // TemplateRuleEE when the mode is declared streamable, for the casts below.
                TemplateRule rule =
                    (TemplateRule) xslTemplate.getTemplateRulesByMode().get(modeName);

                try
                {
                    xslTemplate.jitCompile(compilation, decl);
                    ExpressionVisitor visitor =
                        new ExpressionVisitor(compilation.getConfiguration());
                    visitor.setStaticContext(xslTemplate.getStaticContext());
                    ContextItemStaticInfo contextInfo =
                        new ContextItemStaticInfo(
                            xslTemplate.getContextItemTypeForTemplateRule(), false);
                    RuleManager ruleManager =
                        compilation.getPrincipalStylesheetModule().getRuleManager();
                    Mode mode = ruleManager.obtainMode(modeName, false);
                    // Whether the visitor optimizes for streaming follows the declared
                    // streamability of the mode this initializer was made for.
                    visitor.setOptimizeForStreaming(
                        mode.isDeclaredStreamable());
                    // Type checking runs before optimization, and both run before slot allocation,
                    // so the slots are assigned over the final body set here.
                    Expression checkedExpInitial =
                        rule.getBody().typeCheck(visitor, contextInfo);
                    rule.setBody(
                        ExpressionTool.optimizeComponentBody(
                            checkedExpInitial,
                            compilation, visitor, contextInfo, false));
                    Actor.allocateBindingSlotsRecursive(
                        xslTemplate.getPackageData(), mode,
                        rule.getBody(),
                        mode.getDeclaringComponent()
                            .getComponentBindings());
                    if (compilation.
                            getCompilerInfo().
                            getCodeInjector() != null)
                    {
                        compilation.getCompilerInfo().getCodeInjector()
                            .process(rule);
                    }

                    // Local slots are numbered from the stack frame's current variable count, so
                    // slots that are already allocated keep their numbers.
                    ExpressionTool.allocateSlots(
                        rule.getBody(),
                        rule.getStackFrameMap().getNumberOfVariables(),
                        rule.getStackFrameMap());
                    if (mode.isDeclaredStreamable())
                    {
                        java.util.ArrayList reasons = new java.util.ArrayList();
                        // Each collected reason is appended on its own line. For example, the
                        // single reason "The template has no body" yields "Template rule is not
                        // streamable\n  * The template has no body", which is thrown as XTSE3430
                        // at the rule's location.
                        if (!
                                ((TemplateRuleEE) rule).isActuallyStreamable(
                                    reasons))
                        {
                            java.lang.StringBuilder text =
                                new java.lang.StringBuilder("Template rule is not streamable");
                            var reasonIterator = ((java.util.List) reasons).
                                iterator();
                            while (reasonIterator.hasNext())
                            {
                                string reason =
                                    (string) reasonIterator.next();
                                text.
                                    append("\n  * ").append(reason);
                            }

                            throw new XPathException(text.toString(),
                                                     "XTSE3430", (net.sf.saxon.s9api.Location) rule);
                        }

                        // An inversion is built here only for a free-ranging body; for other
                        // sweeps it is built by TemplateRuleEE.getInversion on first use.
                        if (Streamability.getSweep(rule.getBody()).Equals(Sweep.FREE_RANGING))
                        {
                            ((TemplateRuleEE) rule).makeInversion();
                        }
                    }
                }
                catch (XPathException err)
                {
                    // On failure the body becomes an ErrorExpression wrapping err, firstTime is
                    // cleared so no second attempt is made, and the same exception is rethrown to
                    // the caller.
                    rule.setBody(new net.sf.saxon.expr.ErrorExpression((
                        net.sf.saxon.s9api.XmlProcessingError)
                        new net.sf.saxon.trans.XmlProcessingException(err)));
                    firstTime = false;
                    throw;
                }

                firstTime = false;
            }
        }

        private Compilation compilation;

        private XSLTemplate xslTemplate;

        private ComponentDeclaration decl;

        private StructuredQName modeName;

        /// <summary>
        /// Stays true until the first call to init ends, whether by returning or by throwing.
        /// </summary>
        private bool firstTime;
    }
}
