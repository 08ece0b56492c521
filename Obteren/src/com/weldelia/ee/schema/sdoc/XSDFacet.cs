/*
 * Builds a Facet from a facet element: the element's local name selects the kind of facet, and
 * Facet.makeFacet parses the value attribute against the schema's configuration and in-scope
 * namespaces. prepareAttributes also applies the optional saxon message, the pattern flags and the
 * fixed setting, and compiles pattern facets; validate adds a language-version check. getFacet
 * returns null until prepareAttributes has built a facet, and it stays null if makeFacet failed.
 */
using IKVM.Attributes;
using java.util;
using System.Runtime.CompilerServices;

namespace com.weldelia.ee.schema.sdoc
{
    public class XSDFacet : AnnotationParent
    {
        /// <summary>
        /// Set only by a successful makeFacet call in prepareAttributes.
        /// </summary>
        private Facet facet;

        [HideFromJava]
        static XSDFacet()
        {
            AnnotationParent.akcm();
        }

        [MethodImpl(MethodImplOptions.NoInlining), SpecialName]
        public static void akdl()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[] { 159, 171, 232, 59, 231, 70 })]
        public XSDFacet()
        {
            this.facet = null;
        }

        [MethodImpl(MethodImplOptions.NoInlining), Throws(new string[] { "net.sf.saxon.type.SchemaException" }), LineNumberTable(new byte[] 
        { 159, 182, 167, 127, 5, 119, 104, 98, 127, 0, 168, 113, 99, 114, 136, 107, 
            230, 69, 105, 107, 5, 252, 71, 226, 61, 98, 109, 225, 69, 114, 100, 237, 
            69, 112, 114, 100, 146, 135, 191, 7, 2, 98, 141, 127, 1, 104, 226, 69, 
            114, 99, 100, 175, 173, 102 })]
        public override void prepareAttributes()
        {
            net.sf.saxon.om.AttributeMap attributes = this.attributes();
            // enumeration and pattern are the two local names that may not carry a fixed
            // attribute.
            if (java.lang.String.instancehelper_equals(this.getLocalPart(), "enumeration") || java.lang.String.instancehelper_equals(this.getLocalPart(), "pattern"))
            {
                this.allowAttributes(attributes, new string[] { "id", "value" });
            }
            else
            {
                this.allowAttributes(attributes, new string[] { "fixed", "id", "value" });
            }
            string value = attributes.getValue("", "value");
            if (value == null)
            {
                // A distinct facet with no value is given the value "true". Any other missing
                // value is reported, and an empty string is passed on so that building the facet
                // is still attempted.
                if (java.lang.String.instancehelper_equals(this.getLocalPart(), "distinct"))
                {
                    value = "true";
                }
                else
                {
                    this.missingAttribute("value");
                    value = "";
                }
            }
            try
            {
                this.facet = Facet.makeFacet(this.getLocalPart(), value, ((PreparedSchema)this.getSchema()).getConfiguration(), this.makeNamespaceContext());
            }
            catch (net.sf.saxon.type.SchemaException e)
            {
                // Returning here skips the message, flags, fixed setting and processId, leaving
                // facet null.
                this.error(java.lang.Throwable.instancehelper_getMessage(e));
                return;
            }
            string message = attributes.getValue("http://saxon.sf.net/", "message");
            if (message != null)
            {
                this.facet.setMessage(message);
            }
            if (this.facet is PatternFacet)
            {
                string flags = attributes.getValue("http://saxon.sf.net/", "flags");
                if (flags != null)
                {
                    ((PatternFacet)this.facet).setFlags(flags);
                }
                ArrayList warnings = new ArrayList();
                // A compile failure is reported but does not stop the method: the collected
                // warnings are still emitted and the fixed setting is still applied.
                try
                {
                    ((PatternFacet)this.facet).compile(warnings);
                }
                catch (net.sf.saxon.type.SchemaException exception)
                {
                    this.error(java.lang.Throwable.instancehelper_getMessage(exception));
                }
                Iterator iterator = warnings.iterator();
                while (iterator.hasNext())
                {
                    string msg = (string)iterator.next();
                    this.warning(msg);
                }
            }
            string fixedValue = attributes.getValue("", "fixed");
            // fixed defaults to false and is set explicitly on every facet that was built.
            bool isFixed = false;
            if (fixedValue != null)
            {
                isFixed = this.parseBooleanAttribute("fixed", fixedValue);
            }
            this.facet.setFixed(isFixed);
            this.processId();
        }

        [MethodImpl(MethodImplOptions.NoInlining), Throws(new string[] { "net.sf.saxon.type.SchemaException" }), LineNumberTable(new byte[] { 69, 103, 106, 109, 173 })]
        public override void validate(SchemaCompiler compiler)
        {
            base.validate(compiler);
            // Base validation runs first in every case. Then, when the compiler's language version
            // is 10, an ExplicitTimezoneFacet is reported as an error.
            if ((compiler.getLanguageVersion() == 10) && (this.facet is ExplicitTimezoneFacet))
            {
                this.error("Timezone facet requires XSD 1.1 to be enabled");
            }
        }

        public virtual Facet getFacet() => 
            this.facet;
    }
}
