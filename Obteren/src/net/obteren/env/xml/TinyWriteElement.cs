/*
 * Writes one element of an XML document through the XmlWriter shared by its TinyWriteDocument,
 * reached as parent.getDoc(). Most writing methods first call parent.adjustStack(this), and each
 * new child element is registered with parent.addStack, so the document's stack tracks which
 * element output belongs to. Names written as "prefix:local" are split at the first colon. The
 * one-argument element and attribute forms resolve the namespace for the prefix through
 * getNamespaceURI and then delegate to the namespace-taking overloads. Failures are rethrown as
 * IllegalArgumentException or TinyException, with the failing call and its arguments appended to
 * the message.
 */
using net.obteren.util.xml;

namespace net.obteren.env.xml
{
    public class TinyWriteElement : java.lang.Object, ITinyWriteElement
    {
        /// <summary>
        /// Static and shared by all instances, so reference ids are unique across every document
        /// and start at 1.
        /// </summary>
        private static int nextReferenceId = 1;
        
        protected internal TinyWriteDocument parent;

        private int referenceId;

        public virtual string getNamespaceURI(string str)
        {
            // Passes the given string to the writer's LookupPrefix and returns that result
            // unchanged.
            return parent.getDoc().LookupPrefix(str);
        }

        public virtual TinyWriteElement addElement(string str1, string str2)
        {
            try
            {
                parent.adjustStack(this);
                return addElementNoCheck(str1, str2);
            }
            catch (java.lang.IllegalArgumentException iae)
            {
                // Builds a message such as "msg in addElement(x:item,urn:a)" so the failing call
                // is visible in the rethrown exception.
                string text = new java.lang.StringBuilder().append(iae.getMessage()).append(" in addElement(").append(str1)
                    .append(",")
                    .append(str2)
                    .append(")")
                    .toString();
                throw new java.lang.IllegalArgumentException(text);
            }
        }

        protected internal virtual TinyWriteElement addElementNoCheck(string str)
        {
            // Writes an unqualified start tag with no namespace argument; only addElement(string)
            // reaches this, and only for names without a colon.
            parent.getDoc().WriteStartElement(str);
            TinyWriteElement result = new TinyWriteElement(parent);
            parent.addStack(result);
            return result;
        }

        public TinyWriteElement(TinyWriteDocument twd)
        {
            parent = twd;
            referenceId = nextReferenceId++;
        }

        /// <summary>
        /// For "x:item" and "urn:a", this writes WriteStartElement("x", "item", "urn:a"); for
        /// "item", it writes WriteStartElement("item", "urn:a"), leaving the prefix to the writer.
        /// </summary>
        protected internal virtual TinyWriteElement addElementNoCheck(string str1, string str2)
        {
            if (str1.Contains(":"))
            {
                int colonIndex = str1.IndexOf(':');
                parent.getDoc().WriteStartElement(str1.Substring(0, colonIndex), str1.Substring(colonIndex + 1), str2);
                TinyWriteElement result = new TinyWriteElement(parent);
                // The child is pushed onto the document's stack, so later writes through this
                // parent go through adjustStack first.
                parent.addStack(result);
                return result;
            }

            parent.getDoc().WriteStartElement(str1, str2);
            TinyWriteElement child = new TinyWriteElement(parent);
            parent.addStack(child);
            return child;
        }

        public virtual ITinyWriteElement addElement(TinyElement te)
        {
            // adjustStack is skipped when this element is the document object itself. Otherwise
            // the element's node writes itself into the shared writer, and this element, not a new
            // child, is returned.
            if (!ReferenceEquals(this, parent)) parent.adjustStack(this);
            te.getNode().WriteTo(parent.getDoc());
            return this;
        }

        /// <summary>
        /// With no colon, the name is the local name, as in ("lang", ns, "en"). For "xml:lang", it
        /// is split into prefix "xml" and local name "lang".
        /// </summary>
        public virtual TinyWriteElement addAttribute(string str1, string str2, string str3)
        {
            try
            {
                parent.adjustStack(this);
                int colonIndex = str1.IndexOf(':');
                if (colonIndex == -1)
                {
                    parent.getDoc().WriteAttributeString(str1, str2, str3);
                }
                else
                {
                    parent.getDoc().WriteAttributeString(str1.Substring(0, colonIndex), str1.Substring(colonIndex + 1), str2, str3);
                }

                return this;
            }
            catch (java.lang.IllegalArgumentException iae)
            {
                string text = new java.lang.StringBuilder().append(iae.getMessage()).append(" in addAttribute(").append(str1)
                    .append(",")
                    .append(str2)
                    .append(",")
                    .append(str3)
                    .append(")")
                    .toString();
                throw new java.lang.IllegalArgumentException(text);
            }
        }

        public virtual TinyWriteElement addAttribute(string str1, string str2)
        {
            int colonIndex = str1.IndexOf(':');
            if (colonIndex != -1)
            {
                // The prefix text goes through getNamespaceURI. Its result becomes the namespace
                // argument of the three-argument overload, which does its own adjustStack and
                // error wrapping.
                string namespaceURI = getNamespaceURI(str1.Substring(0, colonIndex));
                return addAttribute(str1, namespaceURI, str2);
            }

            try
            {
                parent.adjustStack(this);
                parent.getDoc().WriteAttributeString(str1, str2);
            }
            catch (System.Exception ex)
            {
                java.lang.IllegalArgumentException iae = new java.lang.IllegalArgumentException(ex);
                string text = new java.lang.StringBuilder().append(iae.getMessage()).append(" in addAttribute(").append(str1)
                    .append(",")
                    .append(str2)
                    .append(")")
                    .toString();
                throw new java.lang.IllegalArgumentException(text);
            }

            return this;
        }

        /// <summary>
        /// Writes an xmlns declaration; addNamespace("x", "urn:a") produces xmlns:x="urn:a" on the
        /// current start tag.
        /// </summary>
        public virtual TinyWriteElement addNamespace(string str1, string str2)
        {
            parent.adjustStack(this);
            parent.getDoc().WriteAttributeString("xmlns", str1, null, str2);
            return this;
        }

        public virtual TinyWriteElement addElement(string str)
        {
            // The same prefix resolution as the two-argument addAttribute; a colon-free name takes
            // the plain WriteStartElement path.
            int colonIndex = str.IndexOf(':');
            if (colonIndex != -1)
            {
                string namespaceURI = getNamespaceURI(str.Substring(0, colonIndex));
                return addElement(str, namespaceURI);
            }

            try
            {
                parent.adjustStack(this);
                return addElementNoCheck(str);
            }
            catch (java.lang.IllegalArgumentException iae)
            {
                string text = new java.lang.StringBuilder().append(iae.getMessage()).append(" in addElement(").append(str)
                    .append(")")
                    .toString();
                throw new java.lang.IllegalArgumentException(text);
            }
        }

        public virtual TinyWriteElement addComment(string str)
        {
            // Written at the writer's current position without calling adjustStack.
            parent.getDoc().WriteComment(str);
            return this;
        }

        protected internal TinyWriteElement()
        {
            referenceId = nextReferenceId++;
        }

        public virtual int getReferenceId()
        {
            return referenceId;
        }

        /// <summary>
        /// Each list item is appended in iteration order through addElement(TinyElement); the
        /// return value is the list's size.
        /// </summary>
        public virtual int addList(TinyList tl)
        {
            java.util.Iterator iterator = tl.iterator();
            while (iterator.hasNext())
            {
                TinyElement te = (TinyElement)iterator.next();
                addElement(te);
            }

            return tl.size();
        }

        public virtual void setText(string str)
        {
            // Runs outside the try, so a validation failure propagates as thrown and is not
            // wrapped with the setText message.
            net.obteren.util.XmlUtils.validateText(str);
            try
            {
                parent.adjustStack(this);
                // WriteString escapes markup characters such as < and &, unlike setRawText.
                parent.getDoc().WriteString(str);
            }
            catch (java.lang.Exception e)
            {
                string text = new java.lang.StringBuilder().append(e.getMessage()).append(" in setText(").append(str)
                    .append(")")
                    .toString();
                // The original exception is kept as the cause of the TinyException.
                throw new TinyException(text, e);
            }
        }

        public virtual void setText(char[] charr, int i1, int i2)
        {
            try
            {
                parent.adjustStack(this);
                // i1 is the start index in the array and i2 the number of characters, following
                // XmlWriter.WriteChars.
                parent.getDoc().WriteChars(charr, i1, i2);
            }
            catch (java.lang.Exception ex)
            {
                string text = new java.lang.StringBuilder().append(ex.getMessage()).append(" in setText(").append((object)charr)
                    .append(",")
                    .append(i1)
                    .append(",")
                    .append(i2)
                    .append(")")
                    .toString();
                throw new java.lang.IllegalArgumentException(text);
            }
        }

        public virtual void setRawText(string str)
        {
            try
            {
                parent.adjustStack(this);
                // WriteRaw emits the string exactly as given, with no escaping, so the caller must
                // supply well-formed markup.
                parent.getDoc().WriteRaw(str);
            }
            catch (java.lang.Exception ex)
            {
                string text = new java.lang.StringBuilder().append(ex.getMessage()).append(" in setRawText(").append(str)
                    .append(")")
                    .toString();
                throw new java.lang.IllegalArgumentException(text);
            }
        }

        public virtual void addInnerXml(string str)
        {
            try
            {
                // The string is parsed as XML. MoveToContent skips leading declarations, comments
                // and whitespace, so WriteNode copies from the first content node and its subtree.
                // The false argument means default attributes are not written. Parse errors
                // surface as TinyException.
                System.IO.StringReader input = new System.IO.StringReader(str);
                System.Xml.XmlReader value = System.Xml.XmlReader.Create(input);
                value.MoveToContent();
                parent.adjustStack(this);
                parent.getDoc().WriteNode(value, false);
                value.Dispose();
                input.Dispose();
            }
            catch (System.Exception cause)
            {
                throw new TinyException(cause);
            }
        }

        /// <summary>
        /// The explicit interface members forward to the public methods, which return the concrete
        /// TinyWriteElement type.
        /// </summary>
        ITinyWriteElement ITinyWriteElement.addComment(string a)
        {
            return addComment(a);
        }

        ITinyWriteElement ITinyWriteElement.addElement(string a)
        {
            return addElement(a);
        }

        ITinyWriteElement ITinyWriteElement.addElement(string a, string b)
        {
            return addElement(a, b);
        }

        ITinyWriteElement ITinyWriteElement.addNamespace(string a, string b)
        {
            return addNamespace(a, b);
        }

        ITinyWriteElement ITinyWriteElement.addAttribute(string a, string b)
        {
            return addAttribute(a, b);
        }

        ITinyWriteElement ITinyWriteElement.addAttribute(string a, string b, string c)
        {
            return addAttribute(a, b, c);
        }
    }
}
