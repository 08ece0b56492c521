/*
 * Base class for evaluating one tag against the current data. The constructor captures the tag and
 * its context, the top data-source node for the tag's data source name, and the whole node array,
 * then builds macro state from the tag and context. Subclasses supply get, and _eval returns its
 * result.
 */
using net.obteren.datasource;
using net.obteren.env;
using net.obteren.report.data.expansion;
using net.obteren.tags;
using net.obteren.xmlreport.xsnv;
using net.obteren.xmlreport;
using System;

namespace net.obteren.report.data
{
    internal abstract class TagEval : java.lang.Object {

        protected internal abstract object get();

        private ObterenMacroState newMacroState() {
            return new ObterenMacroState(tag, this.ctx.getReport().getEventHandler());
        }

        protected internal TagEval(BaseTag tag, NodeStack nodes, Context ctx) {
            this.tag = tag;
            this.ctx = ctx;
            this.top = nodes.getTopNode(tag.getDataSourceName());
            this.nodes = nodes.getArray();
            // Must come after tag and ctx are assigned, because newMacroState reads both.
            this.wms = this.newMacroState();
        }

        protected internal virtual object _eval() {
            return this.get();
        }

        protected internal virtual OutTag makeOutTag() {
            java.util.HashMap hashMap = new java.util.HashMap();
            ((java.util.Map)hashMap).put("select", tag.getNode());
            ((java.util.Map)hashMap).put("datasource", tag.getDataSourceName());
            // Builds an out tag that selects this tag's node from this tag's data source, passing
            // the two attributes to the factory as a map.
            return (OutTag)BaseTag.factory(BaseTag.OUT, hashMap, 0, false);
        }


        /// <summary>
        /// Tag being processed.
        /// </summary>
        protected internal BaseTag tag;

        /// <summary>
        /// context being processed.
        /// </summary>
        protected internal Context ctx;

        /// <summary>
        /// Top node being processed.
        /// </summary>
        protected internal DataSourceNode top;

        /// <summary>
        /// Nodes being processed.
        /// </summary>
        protected internal DataSourceNode[] nodes;

        /// <summary>
        /// Macro state.
        /// </summary>
        protected internal ObterenMacroState wms;
    }
}
