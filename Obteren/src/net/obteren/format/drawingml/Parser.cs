/*
 * Parses an XML string and walks its elements depth-first, giving each element and its resolved
 * namespace name to a Parsable handler. parse clears the prefix map, loads the text as UTF-8, and
 * starts traverse at the root with the caller's handler. Each element's namespace declarations go
 * into one shared map before its name is resolved, and they stay there for the rest of the walk.
 * The Parsable returned for an element handles that element's children, and null skips them.
 */
using System;
namespace net.obteren.format.drawingml
{
    public partial class Parser : java.lang.Object
    {
        
        /// <summary>
        /// Maps prefix to namespace URI for the whole walk; only clearPrefixes empties it.
        /// </summary>
        private java.util.HashMap prefixes;
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void clearPrefixes()
        {
            this.prefixes.clear();
        }

        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ThrowsAttribute(new string[] {
            "net.obteren.env.xml.TinyException"})]
        private static net.obteren.env.xml.TinyDocument createTinyDocument(string xml)
        {
            try
            {
                // load reads a byte stream, so the text is encoded to UTF-8 bytes first.
                return net.obteren.env.xml.TinyDocument.load(new java.io.ByteArrayInputStream(java.lang.String.instancehelper_getBytes(xml, "UTF8")));
            }
            catch (java.io.UnsupportedEncodingException)
            {
                // The checked encoding exception becomes an unchecked one, so callers only declare
                // TinyException.
                throw new java.lang.RuntimeException("Unsupported encoding; UTF8 expected.");
            }
        }

        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void traverse(net.obteren.env.xml.TinyElement element, Parsable parent)
        {
            // Declarations are stored before this element's own name is resolved, so an element
            // can use a prefix it declares itself.
            java.util.Iterator iterator = element.getDeclaredNamespaces().entrySet().iterator();
            
            java.util.Map.Entry entry;
            while (iterator.hasNext())
            {
                entry = (java.util.Map.Entry)iterator.next();
                net.obteren.env.TRAP.trap();
                this.putPrefix((string)entry.getKey(), (string)entry.getValue());
            }
            QualifiedName qn = new QualifiedName(element.getQualifiedName());
            // An undeclared prefix leaves uri as an empty string.
            qn.uri = this.lookupUri(qn.prefix);
            // The returned Parsable becomes the parent of every child, so a handler can pass a
            // different handler to each subtree.
            Parsable parsable = parent.handle(this, element, qn);
            if (parsable == null)
            {
                return;
            }
            java.util.Iterator children = element.children().iterator();
            while (children.hasNext())
            {
                net.obteren.env.xml.TinyElement child = (net.obteren.env.xml.TinyElement)children.next();
                // Recursion depth equals the element nesting depth.
                this.traverse(child, parsable);
            }
        }

        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void putPrefix(string prefix, string uri)
        {
            // put overwrites, so the declaration visited most recently wins, even one made in an
            // earlier sibling's subtree.
            this.prefixes.put(prefix, uri);
        }

        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual string lookupUri(string prefix)
        {
            // An unknown prefix yields "" rather than null; lookupUri("x") with no xmlns:x seen
            // returns "".
            string text = (string)this.prefixes.get(prefix);
            if (text == null)
            {
                return "";
            }
            return text;
        }

        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Parser()
            
        {
            this.prefixes = new java.util.HashMap();
        }

        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ThrowsAttribute(new string[] {
            "net.obteren.env.xml.TinyException"})]
        public virtual void parse(string xml, Parsable handler)
        {
            // Clearing first keeps prefixes from an earlier parse out of this one.
            this.clearPrefixes();
            this.traverse(Parser.createTinyDocument(xml).getRootElement(), handler);
        }
    }
}
