/*
 * Reads the mode attribute of an xs:openContent element and, during validation, checks its
 * children and takes the element wildcard from its xs:any child. prepareAttributes must run before
 * validate, because validate decides what to do with an xs:any child by reading the mode it
 * stored. The mode starts as "interleave" and changes only for a valid attribute value, or to
 * "none" when validation finds no wildcard. After validate, the wildcard is null exactly when the
 * mode is "none", so callers of getElementWildcard and getMode see a consistent pair.
 */
using System;
using SchemaException = net.sf.saxon.type.SchemaException;

namespace com.weldelia.ee.schema.sdoc {

    /// <summary>
    /// Class to handle the xs:openContent element. 
    /// Allowed content:
    /// xs:annotation, xs:any
    /// <br />
    /// Attributes
    /// mode (default="interleave")
    /// id </summary>
    
    public class XSDOpenContent : AnnotationParent {

        /// <summary>
        /// Element fingerprints that validate compares against each child's getFingerprint() result
        /// to tell an annotation from a wildcard.
        /// </summary>
        private const int XsAnnotation = 578;
        private const int XsAny = 579;
    
        /// <summary>
        /// From state 0, an annotation leads to state 1 and an xs:any leads to state 2. State 1
        /// accepts only xs:any, and state 2 accepts nothing, so the content is at most one
        /// annotation followed by at most one xs:any.
        /// </summary>
        private static int[] state0terms = {XsAnnotation, XsAny};
        private static int[] state0targets = {1, 2};

        private static int[] state1terms = {XsAny};
        private static int[] state1targets = {2};
        
        private static int[] state2terms = {};
        private static int[] state2targets = {};
        
        private string mode = "interleave";

        private static int[][] stateTerms = {state0terms, state1terms, state2terms};
        private static int[][] stateTargets = {state0targets, state1targets, state2targets};

	    private ElementWildcard wildcard;

	    // method getElementWildcard: Returns the element wildcard for the openContent element.
	    public virtual ElementWildcard getElementWildcard() {
	        return wildcard;
	    }

	    // method getMode: Returns the mode attribute for the openContent element.
	    
	    public virtual String getMode() {
	        return mode;
	    }

        /// <exception cref="SchemaException"/>
        public override void prepareAttributes() {
            net.sf.saxon.om.AttributeMap atts = attributes();

            String[] permittedAtts0 = {
                "id", "mode"
            };
            allowAttributes(atts, permittedAtts0);

            processId();

            string modeValue = atts.getValue("", "mode");
            if (modeValue != null) {
                // Whitespace is trimmed before the comparison, so " suffix " is accepted as
                // "suffix".
                modeValue = net.sf.saxon.value.Whitespace.trim(modeValue);
                if ("interleave".Equals(modeValue) ||
                        "suffix".Equals(modeValue) ||
                        "none".Equals(modeValue)) {

                    mode = modeValue;
                } else {
                    // After this report the mode keeps its default "interleave".
                    invalidAttributeValue("mode", modeValue, "Must be 'interleave' or 'suffix' or 'none");
                }

            }
        }

        /// <exception cref="SchemaException"/>
        public override void validate(SchemaCompiler compiler) {
            checkContentModel(stateTerms, stateTargets, false);
            java.util.Iterator iterator = children().iterator();
		    while (iterator.hasNext()) {
			    object child = iterator.next();
			    int fp = ((net.sf.saxon.om.NodeInfo)child).getFingerprint();
			    switch (fp) {
				    case XsAnnotation:
				        break;
				    case XsAny:
				        if ("none".Equals(mode)) {
				            error("When mode='none', the <xs:openContent> element must not have an <xs:any> child element");
				        } else {
				            // The child node is the schema element object itself, so it can be
				            // cast to XSDAny to obtain the wildcard it built.
				            wildcard = ((XSDAny) child).getElementWildcard();
				        }
				        break;
				    default:
				        illegalElement((net.sf.saxon.om.NodeInfo)child);
				        break;
			    }
            }
            if (wildcard == null && !"none".Equals(mode)) {
                error("Except when mode='none', the <xs:openContent> element must have an <xs:any> child element");
                // Forcing "none" keeps the null wildcard consistent with the mode that later
                // callers read.
                mode = "none";
            }

	    }
	    
        protected internal override bool isFinalState(int state) {

            // Every state is accepted as final, so empty content passes checkContentModel, and the
            // missing-wildcard case is reported by validate instead.
            return state == 0 || state == 1 || state == 2;
        }
	}

}
