/*
 * Keeps two parallel lists, one of data source nodes and one of the dataset name each node was
 * pushed under, so that the entry at index i of one belongs with the entry at index i of the
 * other. Pushes, pops and removals change both lists at the same index to keep that pairing.
 * Lookups by name scan from the last entry back to the first, so the most recently pushed node
 * with a matching name wins. Nodes can also be taken out of the middle, found by identity or by
 * the ForEachTag their iterator belongs to.
 */
using IKVM.Attributes;
using java.util;
using net.obteren.datasource;
using net.obteren.datasource.literal;
using net.obteren.tags;
using System.Runtime.CompilerServices;

namespace net.obteren.xmlreport.xsnv
{
    /// <summary>  <p>Keeps track of the current node stack (see <a href="Output.html#stackconcept">Nodes vs. stacks</a>).</p>
    /// 
    /// </summary>
    /// <version>  2.0
    /// </version>
    /// <since>    2.0
    /// </since>
    public class NodeStack : java.lang.Object
    {
        /// <returns> the node at the top of the stack.
        /// </returns>
        /// <summary>  if there is not node at this level, return the closest one.
        /// </summary>
        /// <param name="tag">     the tag being processed (may be null).
        /// </param>
        /// <param name="dataName">the name of the dataset to be accessed by the data tag.
        /// </param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 5, 117, 121, 127, 10, 98, 242, 60, 233, 71 })]
        public virtual net.obteren.datasource.DataSourceNode getTopNode(net.obteren.tags.BaseTag tag, System.String dataName)
        {
            // Walks from the top (last index) down, so an inner dataset shadows an outer one of
            // the same name.
            for (int ii = nodeStack.size() - 1; ii >= 0; ii--)
            {
                if (dataSourceName.get(ii).Equals(dataName))
                {
                    // if looking for a literal data of an 'each' tag being processed, don't take the each node
                    if ((0 < ii) && tag is ForEachTag &&
                        ((DataSourceNode) nodeStack.get(ii)).getDataSourceProvider() is LiteralDataSource)
                        continue;
                    // Example: names ["a","a"], both literal providers, tag is a ForEachTag: index
                    // 1 is skipped and index 0 is returned, because the bottom entry is never
                    // skipped.
                    return (DataSourceNode) nodeStack.get(ii);
                }
            }
            // Reached when no name matches, or when the only matches were skipped literal nodes
            // above index 0.
            return null;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 160, 232, 61, 107, 171 })]
        public NodeStack()
        {
            this.nodeStack = new java.util.ArrayList();
            this.dataSourceName = new java.util.ArrayList();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 16, 104, 109, 109 })]
        public virtual void pushNodeStack(DataSourceNode node, string dataName)
        {
            // The null check runs before either list grows, so a rejected node leaves both lists
            // unchanged and still aligned.
            this.checkNode(node, dataName);
            this.nodeStack.add(node);
            this.dataSourceName.add(dataName);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable((ushort)114)]
        public virtual DataSourceNode[] getArray()
        {
            // The copy runs from bottom to top, so element 0 is the first node pushed and the last
            // element is the current top.
            return (DataSourceNode[])this.nodeStack.toArray(new DataSourceNode[this.nodeStack.size()]);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 188, 114, 121, 18, 230, 69 })]
        public virtual DataSourceNode getTopNode(string dataName)
        {
            for (int index = this.nodeStack.size() - 1; index >= 0; index--)
            {
                // Unlike the overload taking a tag, this one applies no literal-node skipping: the
                // topmost name match is returned.
                if (java.lang.String.instancehelper_equals((string)this.dataSourceName.get(index), dataName))
                    return (DataSourceNode)this.nodeStack.get(index);
            }
            return null;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] { "net.obteren.env.DataSourceException" })]
        [Signature("(Ljava/util/Map<Ljava/lang/String;Lnet/obteren/datasource/DataSourceProvider;>;)V")]
        [LineNumberTable(new byte[] { 159, 164, 232, 57, 107, 235, 72, 127, 1, 127, 2, 98 })]
        public NodeStack(Map dataProviders)
        {
            this.nodeStack = new java.util.ArrayList();
            this.dataSourceName = new java.util.ArrayList();
            // Pushes each provider's root node under its map key, in the map's iteration order,
            // which decides which root is on top when names repeat.
            Iterator iterator = dataProviders.entrySet().iterator();
            while (iterator.hasNext())
            {
                Map.Entry next = (Map.Entry)iterator.next();
                // A provider whose root node is null makes checkNode throw, with the key as the
                // exception message.
                this.pushNodeStack(((DataSourceProvider)next.getValue()).getRootNode(), (string)next.getKey());
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable((ushort)118)]
        public virtual int getLength()
        {
            return this.nodeStack.size();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable((ushort)122)]
        public virtual DataSourceNode getNode(int index)
        {
            return (DataSourceNode)this.nodeStack.get(index);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable((ushort)110)]
        public virtual bool containsNode(DataSourceNode node)
        {
            // Uses the list's contains, so the match is by the node's equals method, not
            // necessarily by identity.
            return this.nodeStack.contains(node);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 51, 109, 100, 98, 114, 109 })]
        public virtual DataSourceNode removeNodeStackWithNode(DataSourceNode node)
        {
            // indexOf gives the lowest matching index, so if the same node was pushed twice, the
            // bottom copy is the one removed.
            int index = this.nodeStack.indexOf(node);
            if (index == -1)
                return null;
            DataSourceNode dataSourceNode = (DataSourceNode)this.nodeStack.remove(index);
            // Removing the name at the same index keeps the two lists paired.
            this.dataSourceName.remove(index);
            return dataSourceNode;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] { "net.obteren.env.DataSourceException" })]
        [LineNumberTable(new byte[] { 34, 98, 127, 1, 110, 98, 100, 98, 114, 109 })]
        public virtual DataSourceNode removeNodeStackWithTag(ForEachTag startTag)
        {
            int index = 0;
            Iterator iterator = this.nodeStack.iterator();
            while (iterator.hasNext())
            {
                DataSourceNode dataSourceNode = (DataSourceNode)iterator.next();
                // Compares tags by reference, so only the exact tag instance that started the loop
                // matches.
                if (dataSourceNode.getIterator().getTag() == startTag)
                    break;
                ++index;
            }
            // If no node matched, index has reached the list size and this remove throws
            // IndexOutOfBoundsException instead of returning null.
            DataSourceNode dataSourceNode1 = (DataSourceNode)this.nodeStack.remove(index);
            this.dataSourceName.remove(index);
            return dataSourceNode1;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 22, 126, 121 })]
        public virtual DataSourceNode popNodeStack()
        {
            // On an empty stack the index is -1 and the remove throws; otherwise both lists lose
            // their last entry together.
            DataSourceNode dataSourceNode = (DataSourceNode)this.nodeStack.remove(this.nodeStack.size() - 1);
            this.dataSourceName.remove(this.dataSourceName.size() - 1);
            return dataSourceNode;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 172, 99, 140 })]
        private void checkNode(DataSourceNode node, string name)
        {
            // The exception message is the dataset name, which identifies the dataset whose node
            // was missing.
            if (node == null)
            {
                string msg = name;
                throw new java.lang.NullPointerException(msg);
            }
        }
        /// <summary>Constructor to build a NS with one node.
        /// </summary>
        /// <param name="node">    the node to add to the NS.
        /// </param>
        /// <param name="name">    the name of the dataset to add to the NS.
        /// </param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 177, 232, 44, 107, 235, 84, 104, 109, 109 })]
        public NodeStack(DataSourceNode node, string name)
        {
            this.nodeStack = new java.util.ArrayList();
            this.dataSourceName = new java.util.ArrayList();
            // Same guard as pushNodeStack, so every constructor rejects null nodes.
            this.checkNode(node, name);
            this.nodeStack.add(node);
            this.dataSourceName.add(name);
        }
        [Signature("Ljava/util/ArrayList<Lnet/obteren/datasource/DataSourceNode;>;")]
        private ArrayList nodeStack;
        [Signature("Ljava/util/ArrayList<Ljava/lang/String;>;")]
        private ArrayList dataSourceName;
    }
}
