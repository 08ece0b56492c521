/*
 * Describes a snapshot of datasource state for a debugger: variables as name and value pairs, plus
 * a for-each stack and a query stack of DataTag entries. Each DataTag pairs an attribute map with
 * result nodes, and each DataNode can hold child nodes, so results form a tree of any depth.
 * Variable.factory turns a map into the variables array that a constructor takes. Every class here
 * only stores what it is given and hands it back through getters.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.util;

namespace net.obteren.debug
{
    public class DebugDatasourceState : java.lang.Object
    {
        public class DataTag : java.lang.Object
        {
            /// <summary>
            /// One node of a result tree, whose children are nodes of the same type; the truncated
            /// flag is kept as given and only read back.
            /// </summary>
            public class DataNode : java.lang.Object
            {
                private string name;

                private object value;

                private DataTag.DataNode[] children;

                private bool truncated;

                [LineNumberTable(new byte[]
                {
                    159, 100, 163, 104, 103,
                    103, 103, 103
                })]
                [MethodImpl(MethodImplOptions.NoInlining)]
                public DataNode(string name, object value, DataTag.DataNode[] children, bool truncated)
                {
                    var flag = truncated ? 1 : 0;
                    var dataNode = this;
                    this.name = name;
                    this.value = value;
                    this.children = children;
                    this.truncated = flag != 0;
                }

                public virtual string getName()
                {
                    return name;
                }

                public virtual object getValue()
                {
                    return value;
                }

                public virtual DataTag.DataNode[] getChildren()
                {
                    return children;
                }

                public virtual bool isTruncated()
                {
                    return truncated;
                }
            }


            /// <summary>
            /// The map passed in, held by reference rather than copied.
            /// </summary>
            private Map attributes;

            /// <summary>
            /// Top-level nodes of this tag's result tree; deeper levels are reached through
            /// getChildren.
            /// </summary>
            private DataTag.DataNode[] results;

            [LineNumberTable(new byte[]
            {
                84, 104, 103, 103
            })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public DataTag(Map attributes, DataTag.DataNode[] results)
            {
                var dataTag = this;
                this.attributes = attributes;
                this.results = results;
            }

            public virtual Map getAttributes()
            {
                return attributes;
            }

            public virtual DataTag.DataNode[] getResults()
            {
                return results;
            }
        }

        public class Variable : java.lang.Object
        {
            private string name;

            private object value;

            [LineNumberTable(new byte[]
            {
                35, 104, 103, 103
            })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public Variable(string name, object value)
            {
                var variable = this;
                this.name = name;
                this.value = value;
            }

            [LineNumberTable(new byte[]
            {
                46, 108, 98, 116, 108,
                125, 98
            })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public static Variable[] factory(Map map)
            {
                // The array is sized from map.size() before iteration, and num fills it slot by
                // slot; an empty map yields a zero-length array.
                var array = new Variable[map.size()];
                var num = 0;
                var iterator = map.entrySet().iterator();
                while (true)
                {
                    if (!iterator.hasNext())
                        break;
                    // Keys are cast to string, so a non-string key throws here; a map holding a=1
                    // and b=2 gives two Variables in the map's iteration order.
                    var entry = (Map.Entry) iterator.next();
                    array[num++] = new Variable((string) entry.getKey(), entry.getValue());
                }

                return array;
            }

            public virtual string getName()
            {
                return name;
            }

            public virtual object getValue()
            {
                return value;
            }
        }

        private Variable[] variables;

        /// <summary>
        /// Both stacks stay null when the one-argument constructor builds the state.
        /// </summary>
        private DataTag[] forEachStack;

        private DataTag[] queryStack;

        [LineNumberTable(new byte[]
        {
            159, 175, 104, 103
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DebugDatasourceState(Variable[] variables)
        {
            var debugDatasourceState = this;
            this.variables = variables;
        }

        /// <summary>
        /// Keeps all three arrays by reference; none is copied or checked for null.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 185, 104, 103, 103,
            103
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DebugDatasourceState(Variable[] variables, DataTag[] forEachStack, DataTag[] queryStack)
        {
            var debugDatasourceState = this;
            this.variables = variables;
            this.forEachStack = forEachStack;
            this.queryStack = queryStack;
        }

        public virtual Variable[] getVariables()
        {
            return variables;
        }

        public virtual DataTag[] getForEachStack()
        {
            return forEachStack;
        }

        public virtual DataTag[] getQueryStack()
        {
            return queryStack;
        }
    }
}
