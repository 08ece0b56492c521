/*
 * Compiles the xpath attribute of a field or selector element into a pattern plus an expression,
 * and wraps both in an IdentityField or an IdentitySelector, chosen by whether the local name is
 * field. prepareAttributes first resolves the default element namespace for unprefixed names in
 * the path. It then parses the path through the streaming pattern maker when the schema allows the
 * id-xpath-syntax extension, and through SelectionParser otherwise. Parse errors are reported, but
 * the object is still built with an error pattern, so after prepareAttributes the getter matching
 * the element kind is non-null.
 */
using IKVM.Attributes;
using net.sf.saxon.expr.parser;
using net.sf.saxon.pattern;
using net.sf.saxon.type;
using net.sf.saxon.value;
using System.Runtime.CompilerServices;

namespace com.weldelia.ee.schema.sdoc
{
    public class XSDFieldOrSelector : AnnotationParent
    {
        /// <summary>
        /// Null until prepareAttributes runs; afterwards it holds an IdentityField for field
        /// elements and an IdentitySelector for any other local name.
        /// </summary>
        private FieldOrSelector fieldOrSelector;

        [HideFromJava]
        static XSDFieldOrSelector()
        {
            AnnotationParent.akcm();
        }

        [MethodImpl(MethodImplOptions.NoInlining), SpecialName]
        public static void akdm()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[] { 159, 178, 232, 59, 231, 70 })]
        internal XSDFieldOrSelector()
        {
            this.fieldOrSelector = null;
        }

        [MethodImpl(MethodImplOptions.NoInlining), Throws(new string[] { "net.sf.saxon.type.SchemaException" }), LineNumberTable(new byte[] 
        { 159, 188, 113, 103, 127, 0, 168, 113, 99, 140, 102, 159, 94, 109, 130, 108, 
            130, 102, 162, 166, 114, 100, 107, 167, 110, 200, 114, 119, 100, 103, 113, 105, 
            152, 98, 103, 110, 137, 110, 255, 3, 70, 226, 59, 98, 141, 113, 199, 166, 
            134, 127, 10, 99, 103, 159, 63, 130, 99, 130, 203, 109, 108, 109, 109, 113, 
            108, 114, 194, 109, 108, 109, 109, 113, 172 })]
        public override void prepareAttributes()
        {
            // Any local name other than field is handled as a selector.
            bool isField = java.lang.String.instancehelper_equals(this.getLocalPart(), "field");

            this.allowAttributes(this.attributes(), new string[] { "id", "xpath", "xpathDefaultNamespace" });
            string defaultNamespace = this.attributes().getValue("", "xpathDefaultNamespace");
            // The element's own attribute takes precedence, then the schema-level default; if both
            // are absent, "" is used.
            if (defaultNamespace == null)
            {
                defaultNamespace = this.getXSDSchema().getXPathDefaultNamespace();
            }
            if (defaultNamespace != null)
            {
                // Three special tokens are rewritten: ##defaultNamespace becomes the in-scope
                // default namespace, the target token becomes the schema's target namespace, and
                // the local token becomes "". Any other value is kept as given.
                if (java.lang.String.instancehelper_equals(defaultNamespace, "##defaultNamespace"))
                {
                    defaultNamespace = this.getURIForPrefix("", true);
                }
                else if (java.lang.String.instancehelper_equals(defaultNamespace, NAMESPACE_TARGET))
                {
                    defaultNamespace = this.getXSDSchema().getTargetNamespace();
                }
                else if (java.lang.String.instancehelper_equals(defaultNamespace, NAMESPACE_LOCAL))
                {
                    defaultNamespace = "";
                }
            }
            else
            {
                defaultNamespace = "";
            }
            string xpath = this.attributes().getValue("", "xpath");
            if (xpath == null)
            {
                this.missingAttribute("xpath");
                // After the missing attribute is reported, "." is parsed instead so that the field
                // or selector can still be built.
                xpath = ".";
            }
            XPathStaticContext env = new XPathStaticContext(this, this.getConfiguration());
            ((net.sf.saxon.sxpath.IndependentContext)env).setDefaultElementNamespace(defaultNamespace);
            net.sf.saxon.pattern.Pattern pattern;
            net.sf.saxon.expr.Expression expression;
            try
            {
                // The extension branch keeps this general parse as the select expression; the
                // other branch replaces it with SelectionParser's optimized expression.
                expression = new XPathParser().parse(xpath, 0, 0, env);
                bool flag = this.getXSDSchema().getAllowedExtensions().contains("id-xpath-syntax");
                if (flag)
                {
                    java.util.ArrayList strings = new java.util.ArrayList();
                    pattern = com.weldelia.ee.stream.StreamingPatternMaker.makeStreamingPattern(expression, this.getConfiguration(), strings);
                    // Only the first collected message is reported. It is raised as an
                    // XPathException so that the catch below handles it like a parse error.
                    if (!strings.isEmpty())
                    {
                        string message = (string)strings.get(0);
                        throw new net.sf.saxon.trans.XPathException(message);
                    }
                }
                else
                {
                    SelectionParser parser = new SelectionParser();
                    // isField tells the parser which of the two element kinds it is reading.
                    pattern = parser.parseSelector(xpath, env, isField);
                    expression = parser.getOptimizedExpression();
                }
                pattern.setLocation(env.getContainingLocation());
                pattern.setRetainedStaticContext(((net.sf.saxon.sxpath.IndependentContext)env).makeRetainedStaticContext());
            }
            catch (net.sf.saxon.trans.XPathException exception)
            {
                this.error(java.lang.Throwable.instancehelper_getMessage(exception));
                NodeTestPattern.aong();
                // On any parse failure the pattern tests for ErrorType and the expression is the
                // empty sequence, so the construction below still runs.
                pattern = new NodeTestPattern(ErrorType.getInstance());
                expression = net.sf.saxon.expr.Literal.makeEmptySequence();
            }
            this.processId();
            if (isField)
            {
                object orderValue = this.getAttributeValue("http://saxon.sf.net/", "order");
                java.lang.CharSequence source = java.lang.CharSequence.Cast(orderValue);
                string order = Whitespace.trim(source);
                bool ascending = true;
                // The saxon:order value is trimmed first. Without it the field sorts ascending; an
                // invalid value is reported, and ascending stays true.
                if (order != null)
                {
                    if (java.lang.String.instancehelper_equals(order, "ascending"))
                    {
                    }
                    else if (java.lang.String.instancehelper_equals(order, "descending"))
                    {
                        ascending = false;
                    }
                    else
                    {
                        this.error("xs:field/@saxon:order must be 'ascending' or 'descending'");
                    }
                }
                // Both branches call the same setters in the same order; only IdentityField also
                // receives the sort direction.
                this.fieldOrSelector = new IdentityField(xpath);
                this.fieldOrSelector.setLocator(this);
                this.fieldOrSelector.setSelection(pattern);
                this.fieldOrSelector.setSelectExpression(expression);
                this.fieldOrSelector.setNamespaceContext(this.makeNamespaceContext());
                this.fieldOrSelector.setXPathDefaultNamespace(defaultNamespace);
                ((IdentityField)this.fieldOrSelector).setAscending(ascending);
            }
            else
            {
                this.fieldOrSelector = new IdentitySelector(xpath);
                this.fieldOrSelector.setLocator(this);
                this.fieldOrSelector.setSelection(pattern);
                this.fieldOrSelector.setSelectExpression(expression);
                this.fieldOrSelector.setNamespaceContext(this.makeNamespaceContext());
                this.fieldOrSelector.setXPathDefaultNamespace(defaultNamespace);
            }
        }

        [LineNumberTable(new byte[] { 97, 109, 140 })]
        internal virtual IdentityField getIdentityField()
        {
            // Returns null for a selector element, or before prepareAttributes has run.
            if (this.fieldOrSelector is IdentityField)
            {
                return (IdentityField)this.fieldOrSelector;
            }
            return null;
        }

        [LineNumberTable(new byte[] { 106, 109, 140 })]
        internal virtual IdentitySelector getIdentitySelector()
        {
            if (this.fieldOrSelector is IdentitySelector)
            {
                return (IdentitySelector)this.fieldOrSelector;
            }
            return null;
        }
    }
}
