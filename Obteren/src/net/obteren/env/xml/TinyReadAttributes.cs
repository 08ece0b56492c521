/*
 * Exposes the attributes of the element an XmlTextReader currently sits on through index-based and
 * name-based lookups. Several methods move the shared reader onto an attribute, so results depend
 * on the reader being on the element when they are called. toMap moves the reader back to the
 * element afterwards, while getLocalName and getQName leave it on the attribute.
 */
using System.Xml;

namespace net.obteren.env.xml
{
    public class TinyReadAttributes : java.lang.Object
    {
        internal TinyReadAttributes(XmlTextReader xmlReader)
        {
            this.reader = xmlReader;
        }

        public virtual java.util.Map toMap()
        {
            int attributeCount = reader.AttributeCount;
            // With no attributes, an empty map is returned straight away.
            if (attributeCount == 0)
            {
                return new java.util.HashMap();
            }
            java.util.Map map = new java.util.HashMap();
            for (int i = 0; i < attributeCount; i++)
            {
                reader.MoveToAttribute(i);
                // Keys are qualified names such as "xml:lang".
                string name = reader.Name;
                string value = reader.Value;
                map.put(name, value);
            }
            // Returns the reader to the element so that later reads continue from it.
            reader.MoveToElement();
            return map;
        }

        public virtual int getLength()
        {
            return this.reader.AttributeCount;
        }

        /// <summary>
        /// Example: "id" returns "id", while "xml:lang" returns an empty string.
        /// </summary>
        public virtual string getLocalName(int i)
        {
            this.reader.MoveToAttribute(i);
            string name = this.reader.Name;
            string result;
            if (name.IndexOf(':') == -1)
            {
                result = name;
            }
            else
            {
                result = "";
            }
            return result;
        }

        public virtual string getQName(int i)
        {
            this.reader.MoveToAttribute(i);
            return this.reader.Name;
        }

        public virtual string getValue(int i)
        {
            // Indexes count attributes in the same order that getQName and getLocalName use.
            return this.reader.GetAttribute(i);
        }

        public virtual string getValue(string s)
        {
            return this.reader.GetAttribute(s);
        }

        /// <summary>
        /// Example: "p:x" looks up the namespace bound to p at the reader's position, which is null
        /// if p is unbound. "xmlns:p" gives "", and an unprefixed "x" also gives "".
        /// </summary>
        public virtual string getUriForQname(string qname)
        {
            int colonIndex = qname.IndexOf(":");
            string result;
            if (colonIndex != -1)
            {
                string prefix = qname.Substring(0, colonIndex);
                if (prefix.Equals("xmlns"))
                {
                    result = "";
                }
                else
                {
                    result = this.reader.LookupNamespace(prefix);
                }
            }
            else
            {
                result = "";
            }
            return result;
        }

        private XmlTextReader reader;
    }
}
