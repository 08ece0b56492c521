/*
 * Extends the template rule to decide whether it can be streamed, to build a streaming inversion
 * of its body on demand, and to hand its compilation to a TemplateRuleInitializer.
 * prepareInitializer stores an initializer, and initialize runs that initializer and then drops
 * it. The initializer in turn calls isActuallyStreamable and makeInversion on the compiled rule.
 * The inversion is kept in a field, so later calls to getInversion reuse it.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using net.sf.saxon.expr.instruct;
using net.sf.saxon.style;
using net.sf.saxon.om;
using com.weldelia.ee.stream;
namespace com.weldelia.ee.trans
{
    public class TemplateRuleEE : TemplateRule
    {
        [LineNumberTable(new byte[] { 159, 170, 232, 58, 231, 71 }), MethodImpl(MethodImplOptions.NoInlining)]
        public TemplateRuleEE()
        {
            initializer = null;
        }

        [Signature("(Ljava/util/List<Ljava/lang/String;>;)Z")]
        [LineNumberTable(new byte[]
            {
                68, 104, 99, 140, 130, 109, 99, 140, 130, 104, 99, 140,
                130, 102, 156, 124, 200, 230, 69, 110, 109, 130, 108
            }), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool isActuallyStreamable(java.util.List reasons)
        {
            // The checks run in a fixed order and stop at the first failure, adding one reason to
            // the list. A null list skips the messages but gives the same result, which is how
            // makeInversion calls this.
            if (matchPattern == null)
            {
                if (reasons != null)
                    reasons.add("There is no match pattern");
                return false;
            }

            if (!matchPattern.isMotionless())
            {
                if (reasons != null)
                    reasons.add("The match pattern is not motionless");
                return false;
            }

            if (body == null)
            {
                if (reasons != null)
                    reasons.add("The template has no body");
                return false;
            }

            // The context info is built from the pattern's item type and cast to the EE subclass,
            // so the configuration must produce a ContextItemStaticInfoEE.
            ContextItemStaticInfoEE info =
                (ContextItemStaticInfoEE) body.getConfiguration()
                    .makeContextItemStaticInfo(matchPattern.getItemType(), false);
            // A pattern whose item type may match nodes gets a striding context posture; any
            // other pattern gets grounded.
            if (matchPattern.getItemType().getUType().overlaps(net.sf.saxon.type.UType.ANY_NODE))
            {
                info.setContextPostureStriding();
            }
            else
            {
                info.setContextPostureGrounded();
            }

            PostureAndSweep postureAndSweep =
                Streamability.getStreamability(body, info, reasons);
            // Only a returnable posture counts as streamable; any other posture adds the reason
            // below and returns false.
            if (postureAndSweep.getPosture().Equals(Posture.POSTURE_RETURNABLE))
            {
                return true;
            }

            if (reasons != null)
                reasons.add("The result of the template rule can contain streamed nodes");
            return false;
        }

        [LineNumberTable(new byte[] { 33, 127, 3, 104, 107, 135 }), Throws(new[]
            {
                "net.sf.saxon.trans.XPathException"
            }), MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
        public override void initialize()
        {
            // With assertions on, arriving here with neither a body nor an initializer fails; with
            // assertions off the method just returns.
            if (!assertionsDisabled && body == null && initializer == null)
            {
                throw new java.lang.AssertionError();
            }

            // The initializer is dropped after init returns, so later calls do nothing. If init
            // throws, it stays set, but TemplateRuleInitializer skips its work after the first
            // attempt, so the next call only clears it.
            if (initializer != null)
            {
                initializer.init();
                initializer = null;
            }
        }

        [LineNumberTable(new byte[] { 160, 68, 104, 134 }), 
         Throws(new[]
            {
                "net.sf.saxon.trans.XPathException"
            }), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ComponentInversion getInversion()
        {
            if (inversion == null)
            {
                makeInversion();
            }

            return inversion;
        }

        [LineNumberTable(new byte[] { 117, 232, 69, 108, 108, 109, 135 }), Throws(new[]
            {
                "net.sf.saxon.trans.XPathException"
            }), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void makeInversion()
        {
            // The inversion is assigned only after invert finishes, so a thrown XPathException
            // leaves the field null and the next call builds it again. The streamability result is
            // computed here with no reason list.
            if (inversion == null)
            {
                ComponentInversion inv = new ComponentInversion(getBody());
                inv.setStackFrame(getStackFrameMap());
                inv.invert(isActuallyStreamable(null));
                inversion = inv;
            }
        }

        public override bool isDeclaredStreamable()
        {
            return declaredStreamable;
        }

        public virtual TemplateRuleInitializer getInitializer()
        {
            return initializer;
        }

        public virtual void setInitializer(TemplateRuleInitializer initializer)
        {
            this.initializer = initializer;
        }

        public override void setDeclaredStreamable(bool streamable)
        {
            declaredStreamable = streamable;
        }

        [LineNumberTable(new byte[] { 22, 104, 144 }), 
         MethodImpl(MethodImplOptions.NoInlining)]
        public override void prepareInitializer(Compilation compilation, ComponentDeclaration decl, StructuredQName modeName)
        {
            // An initializer that is already present is kept, so a second call leaves the first
            // compilation, declaration and mode name in place.
            if (getInitializer() == null)
            {
                setInitializer(
                    new TemplateRuleInitializer(compilation, decl, modeName));
            }
        }

        [LineNumberTable(new byte[] { 49, 102, 112, 143, 135 }), 
         MethodImpl(MethodImplOptions.NoInlining)]
        public override TemplateRule copy()
        {
            TemplateRuleEE copy = new TemplateRuleEE();
            // A rule without a body or match pattern does not get copyTo; the empty copy is added
            // to slaveCopies instead, while a complete rule has its fields copied now.
            if (body == null || matchPattern == null)
            {
                slaveCopies.add(copy);
            }
            else
            {
                copyTo(copy);
            }

            return copy;
        }

        [LineNumberTable(19)]
        static TemplateRuleEE()
        {
            // assertionsDisabled is fixed when the class loads, from the runtime's assertion
            // setting for this class, and it gates the check in initialize.
            assertionsDisabled = !ikvm.@internal.ClassLiteral<TemplateRuleEE>.Value.desiredAssertionStatus();
        }

        private bool declaredStreamable;

        private TemplateRuleInitializer initializer;

        private ComponentInversion inversion;

        [Modifiers(Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
        internal static bool assertionsDisabled;
    }
}
