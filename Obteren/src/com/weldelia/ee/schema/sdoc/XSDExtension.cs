/*
 * Handles an extension element inside a complex type definition. It records the derivation method
 * and the base type on the enclosing UserComplexType, then copies each child's compiled component
 * onto that type. prepareAttributes must run first, because it sets complexType and
 * isSimpleContent, which validate and postValidate both read. validate checks the order of the
 * children against the static state tables and, under simple content, rejects children that only
 * complex content permits. postValidate then dispatches on each child's fingerprint and hands the
 * particle, wildcards, assertions, attribute uses and attribute group references to the complex
 * type.
 */
using IKVM.Attributes;
using java.util;
using System.Runtime.CompilerServices;

namespace com.weldelia.ee.schema.sdoc
{
    public class XSDExtension : SchemaElement
    {
        /// <summary>
        /// Enclosing complex type that every setter in this class writes to. It stays null when
        /// prepareAttributes cannot find it, and postValidate uses that null to skip all of its
        /// work.
        /// </summary>
        private UserComplexType complexType;
        /// <summary>
        /// True when the parent element is an XSDSimpleContent; validate uses it to forbid model
        /// groups and open content among the children.
        /// </summary>
        private bool isSimpleContent;

        /// <summary>
        /// Rows of parallel tables: entry i of each stateNterms array pairs with entry i of the
        /// matching stateNtargets array, and every target is an index from 1 to 6 into stateTerms
        /// and stateTargets. For example, in row 0 the term 584 pairs with target 1, and row 1
        /// lists only 584, 585, 580 and 582.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static int[] state0terms;

        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static int[] state0targets;

        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static int[] state1terms;

        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static int[] state1targets;

        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static int[] state2terms;

        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static int[] state2targets;

        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static int[] state3terms;

        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static int[] state3targets;

        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static int[] state4terms;

        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static int[] state4targets;

        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static int[] state5terms;

        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static int[] state5targets;

        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static int[] state6terms;

        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static int[] state6targets;

        /// <summary>
        /// Indexed by state number 0 to 6, so stateTerms[s] and stateTargets[s] have equal lengths
        /// for every s; validate passes both to checkContentModel together.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static int[][] stateTerms;

        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static int[][] stateTargets;

        [MethodImpl(MethodImplOptions.NoInlining), SpecialName]
        public static void akdk()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[] { 159, 165, 232, 57, 231, 72 })]
        public XSDExtension()
        {
            this.complexType = null;
        }

        [MethodImpl(MethodImplOptions.NoInlining), Throws(new string[] { "net.sf.saxon.type.SchemaException" }), LineNumberTable(new byte[] 
        { 159, 177, 254, 69, 226, 60, 97, 103, 103, 129, 148, 144, 103, 119, 168, 114, 
            167, 223, 0, 226, 61, 98, 109, 129, 111, 117, 109, 98, 107, 193, 102 })]
        public override void prepareAttributes()
        {
            try
            {
                this.complexType = this.getContainingComplexType();
            }
            catch (net.sf.saxon.type.SchemaException e)
            {
                // The locator is attached before reporting so that the error points at this
                // element. Returning here leaves complexType null, which turns postValidate into a
                // no-op.
                e.setLocator(this);
                this.error(e);
                return;
            }
            this.isSimpleContent = this.getParent() is XSDSimpleContent;
            // The derivation is marked as extension before the base attribute is read, so it is
            // recorded even when base later proves missing or unresolvable.
            this.complexType.setDerivationMethodName("extension");
            net.sf.saxon.om.AttributeMap attributes = this.attributes();
            this.allowAttributes(attributes, new string[] { "base", "id" });
            string baseName = attributes.getValue("", "base");
            if (baseName != null)
            {
                int typeFingerprint;
                try
                {
                    // Resolves the base attribute's name to a fingerprint. A failure is reported
                    // and ends the method, so no base type reference is set and processId is
                    // skipped.
                    typeFingerprint = this.getFingerprint(baseName, 0);
                }
                catch (net.sf.saxon.type.SchemaException exception)
                {
                    this.error(java.lang.Throwable.instancehelper_getMessage(exception));
                    return;
                }
                this.checkPermittedType(typeFingerprint, baseName, "a base type");
                TypeReference baseTypeReference = new TypeReference(typeFingerprint, this.complexType.getConfiguration(), this);
                this.complexType.setBaseTypeReference(baseTypeReference);
            }
            else
            {
                // base is required. After the error is reported the method returns, so processId
                // does not run for this element.
                this.missingAttribute("base");
                return;
            }
            this.processId();
        }

        [MethodImpl(MethodImplOptions.NoInlining), Throws(new string[] { "net.sf.saxon.type.SchemaException" }), LineNumberTable(new byte[] 
        { 30, 145, 107, 127, 4, 103, 255, 34, 69, 103, 127, 14, 63, 16, 135, 129, 
            109, 129, 133 })]
        public override void validate(SchemaCompiler compiler)
        {
            // Because isFinalState returns true for every state, the sequence of children can end
            // in any state, and only the order of the children is constrained by the tables.
            this.checkContentModel(stateTerms, stateTargets, false);
            if (this.isSimpleContent)
            {
                Iterator iterator = this.children().iterator();
                while (iterator.hasNext())
                {
                    net.sf.saxon.om.NodeInfo info = (net.sf.saxon.om.NodeInfo)iterator.next();
                    // Under simple content, the first forbidden child is reported and the scan
                    // stops, so at most one such error is raised per extension element.
                    switch (info.getFingerprint())
                    {
                        case 576:
                        case 586:
                        case 596:
                        case 619:
                            {
                                string localPart = info.getLocalPart();
                                // The article is chosen from the local name: "all" is preceded by
                                // "An", and every other local name by "A".
                                java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder().append(java.lang.String.instancehelper_equals(localPart, "all") ? "An" : "A").append(' ');
                                java.lang.CharSequence source = java.lang.CharSequence.Cast(localPart);
                                this.error(stringBuilder.append(net.sf.saxon.trans.Err.wrap(source, 1)).append(" model group cannot appear in simple content").toString());
                                return;
                            }
                        case 612:
                            this.error("An <openContent> element cannot appear in simple content");
                            return;
                    }
                }
            }
        }

        /// <summary>
        /// Returns true for every state number, including 0, so no state is treated as non-final.
        /// </summary>
        protected internal override bool isFinalState(int state) => 
            true;

        [MethodImpl(MethodImplOptions.NoInlining), Throws(new string[] { "net.sf.saxon.type.SchemaException" }), LineNumberTable(new byte[] 
        { 102, 136, 161, 127, 4, 159, 121, 108, 108, 197, 108, 108, 197, 109, 109, 197, 
            109, 109, 229, 70, 109, 109, 197, 109, 109, 226, 69, 194, 109, 112, 109, 112, 
            162, 101 })]
        public override void postValidate(SchemaCompiler compiler)
        {
            // complexType is null only when prepareAttributes failed to find the enclosing type,
            // and that error has already been reported.
            if (this.complexType == null)
            {
                return;
            }
            Iterator iterator = this.children().iterator();
            while (iterator.hasNext())
            {
                net.sf.saxon.om.NodeInfo info = (net.sf.saxon.om.NodeInfo)iterator.next();
                // Children whose fingerprint matches none of these cases are skipped without
                // effect.
                switch (info.getFingerprint())
                {
                    case 576:
                    case 586:
                    case 619:
                        {
                            // The state tables admit at most one of 576, 586, 596 and 619: each of
                            // them leads to state 2, and rows 1, 2, 3 and 6 list none of them. On
                            // a sequence that fits the tables, setParticle therefore runs at most
                            // once.
                            ModelGroupParticle particle = ((XSDCompositor)info).getModelGroupParticle();
                            this.complexType.setParticle(particle);
                            break;
                        }
                    case 580:
                        {
                            AttributeWildcard wildcard = ((XSDAnyAttribute)info).getWildcard();
                            this.complexType.setAnyAttribute(wildcard);
                            break;
                        }
                    case 582:
                        {
                            Assertion assertion = ((XSDAssert)info).getAssertion();
                            this.complexType.addAssertion(assertion);
                            break;
                        }
                    case 584:
                        {
                            AttributeUse attributeUse = ((XSDAttribute)info).getAttributeUse();
                            // Attribute uses, attribute group references and assertions accumulate
                            // in child order through add calls, unlike the particle and wildcards,
                            // which are set.
                            this.complexType.addAttributeUse(attributeUse);
                            break;
                        }
                    case 585:
                        {
                            AttributeGroupReference attributeGroup = ((XSDAttributeGroup)info).getAttributeGroupReference();
                            this.complexType.addAttributeGroupReference(attributeGroup);
                            break;
                        }
                    case 596:
                        {
                            ModelGroupParticle groupParticle = ((XSDGroup)info).getGroupReference();
                            this.complexType.setParticle(groupParticle);
                            break;
                        }
                    case 612:
                        {
                            ElementWildcard elementWildcard = ((XSDOpenContent)info).getElementWildcard();
                            // An open content child without an element wildcard passes a null
                            // wildcard along with its mode.
                            Wildcard openWildcard = elementWildcard != null ? elementWildcard.getWildcard() : null;
                            string mode = ((XSDOpenContent)info).getMode();
                            this.complexType.setOpenContentWildcard(openWildcard, mode, true);
                            break;
                        }
                }
            }
        }

        [LineNumberTable(new byte[] 
        { 159, 116, 101, 223, 62, 159, 22, 159, 12, 155, 159, 12, 155, 115, 143, 191, 
            44, 159, 12, 191, 53, 159, 17, 115, 143, 159, 36 })]
        static XSDExtension()
        {
            SchemaElement.akcp();
            // Only row 0 lists 578, and its target, row 5, is row 0 without 578. So 578 can appear
            // only before every other child, and then only once.
            state0terms = new int[] { 586, 619, 582, 612, 578, 585, 580, 576, 584, 596 };
            state0targets = new int[] { 2, 2, 6, 4, 5, 1, 3, 2, 1, 2 };
            state1terms = new int[] { 584, 585, 580, 582 };
            state1targets = new int[] { 1, 1, 3, 6 };
            state2terms = new int[] { 584, 585, 580, 582 };
            state2targets = new int[] { 1, 1, 3, 6 };
            // Rows 3 and 6 list only 582. After a 580 child (target 3) or a 582 child (target 6),
            // only further 582 children may follow.
            state3terms = new int[] { 582 };
            state3targets = new int[] { 6 };
            // Row 4 is reached only through 612, and it matches row 5 minus 612. So at most one
            // 612 child appears, and it precedes everything except a leading 578.
            state4terms = new int[] { 584, 596, 586, 585, 576, 580, 619, 582 };
            state4targets = new int[] { 1, 2, 2, 1, 2, 3, 2, 6 };
            state5terms = new int[] { 586, 619, 582, 612, 585, 580, 576, 584, 596 };
            state5targets = new int[] { 2, 2, 6, 4, 1, 3, 2, 1, 2 };
            state6terms = new int[] { 582 };
            state6targets = new int[] { 6 };
            stateTerms = new int[][] { state0terms, state1terms, state2terms, state3terms, state4terms, state5terms, state6terms };
            stateTargets = new int[][] { state0targets, state1targets, state2targets, state3targets, state4targets, state5targets, state6targets };
        }
    }
}
