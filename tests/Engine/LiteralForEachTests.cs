/*
 * Checks how the engine's forEach iterates over the values of a literal equation and how its step
 * property groups them. Each case builds the forEach properties and asks the root node of an empty
 * literal data source for an iterator. It then walks the iterator, recording each step's values
 * and starting index.
 */
using System.Collections.Generic;
using global::net.obteren.datasource;
using global::net.obteren.datasource.abstract_datasource;
using global::net.obteren.datasource.literal;
using global::net.obteren.tags;
using Xunit;

namespace Tests.Engine
{
    // A forEach over an equation's values: the engine wraps them in a literal data source and steps through them,
    // a step's rows at a time (the last step padded with null).
    public class LiteralForEachTests
    {
        /// <summary>
        /// With step 2 the five values give "a b", "c d" and "e -": the last step holds only one
        /// value, so its second node is null, shown as "-". The index advances by the step, giving
        /// 0,2,4; a null step and "1" both give one value per step.
        /// </summary>
        [Theory]
        [InlineData(null, "a|b|c|d|e", "0,1,2,3,4")]
        [InlineData("1", "a|b|c|d|e", "0,1,2,3,4")]
        [InlineData("2", "a b|c d|e -", "0,2,4")]
        public void StepsThroughTheValues(string step, string expected, string indexes)
        {
            var props = new java.util.HashMap();
            props.put("select", "=SPLIT(\"a,b,c,d,e\", \",\")");
            props.put("var", "row");
            if (step != null)
                props.put("step", step);
            DataSourceNode root = new LiteralDataSource(new java.util.ArrayList(), null).getRootNode();
            // The root serves as the node and also as the parent list; the casts expose getNodes,
            // getIndex, isFirst and isLast.
            var it = (AbstractDataSourceIterator)((AbstractDataSourceNode)root).iterator(new ForEachTag(props, false, 1, false), new[] { root });
            var steps = new List<string>();
            var seen = new List<string>();
            while (it.hasNext())
            {
                it.next();
                var values = new List<string>();
                foreach (DataSourceNode node in it.getNodes())
                    values.Add(node == null ? "-" : (string)((IDataSourceResultRow)node.getCursor()).getValue(1, ""));
                steps.Add(string.Join(" ", values));
                seen.Add(it.getIndex().ToString());
                // isFirst must be true on the first step and false on every later one.
                Assert.Equal(steps.Count == 1, it.isFirst());
            }
            Assert.Equal(expected, string.Join("|", steps));
            Assert.Equal(indexes, string.Join(",", seen));
            Assert.True(it.isLast());
        }
    }
}
