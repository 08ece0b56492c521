/*
 * Wraps a collection of System.Xml nodes behind a small Java-style list API. Callers either pass
 * an ICollection directly or build one from a java.util.List with newTinyList, which copies the
 * items into an ArrayList. iterator hands out a TinyIterator that walks the underlying collection
 * through a JavaIterator. The TinyIterator turns each node into a TinyElement when it is an
 * XmlElement and into a TinyNode otherwise, so callers never see raw XmlNode objects.
 */
using System.Collections;
using net.obteren.morph;

namespace net.obteren.env.xml
{
    /// <summary>Our tiny replacement for java.util.List. Not everything is supported, just what we use (which is minimal).</summary>
    public class TinyList : java.lang.Object
    {
        public TinyList(ICollection ic)
        {
            this.list = ic;
        }

        /// <summary>
        /// Copies the Java list's items into an ArrayList, in iteration order and presized to the
        /// list, so later changes to the Java list do not show up here.
        /// </summary>
        public static TinyList newTinyList(java.util.List l)
        {
            ArrayList arrayList = new ArrayList(l.size());
            java.util.Iterator iterator = l.iterator();
            while (true)
            {
                if (!iterator.hasNext())
                {
                    break;
                }
                arrayList.Add(iterator.next());
            }
            return new TinyList(arrayList);
        }

        private object @get(int i0)
        {
            var xmlNode = (System.Xml.XmlNode) ((ArrayList) this.list)[i0];
            if (xmlNode is System.Xml.XmlElement)
                return new TinyElement((System.Xml.XmlElement) xmlNode);
            return new TinyNode(xmlNode);
        }

        public virtual java.util.Iterator iterator()
        {
            // Each call starts a new enumeration from the first item of the wrapped collection.
            return new TinyList.TinyIterator(this, new JavaIterator(this.list.GetEnumerator()));
        }

        public virtual int size()
        {
            return this.list.Count;
        }

        private ICollection list;

        internal class TinyIterator : java.lang.Object, java.util.Iterator
        {
            internal TinyList owner;

            public TinyIterator(TinyList tinyList, java.util.Iterator iterator)
            {
                this.owner = tinyList;
                this.it = iterator;
            }

            public virtual void remove()
            {
                this.it.remove();
            }

            public virtual bool hasNext()
            {
                return this.it.hasNext();
            }

            public virtual object next()
            {
                // Items must be XmlNode instances, or the cast throws InvalidCastException;
                // elements get the TinyElement wrapper.
                var xmlNode = (System.Xml.XmlNode) this.it.next();
                if (xmlNode is System.Xml.XmlElement)
                    return new TinyElement((System.Xml.XmlElement) xmlNode);
                return new TinyNode(xmlNode);
            }

            public virtual void forEachRemaining(java.util.function.Consumer consumer)
            {
                java.util.Iterator.__DefaultMethods.forEachRemaining(this, consumer);
            }

            private java.util.Iterator it;
        }
    }
}
