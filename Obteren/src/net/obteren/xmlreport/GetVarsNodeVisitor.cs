using System;
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.document.element.content_control;
using net.obteren.env;
using net.obteren.report.data.exception;
using net.obteren.tags;
using DataSourceException = net.obteren.env.DataSourceException;

namespace net.obteren.xmlreport
{
    /// <summary>
	/// Move through the report and build a list of the data variables.
	/// </summary>
	public class GetVarsNodeVisitor : java.lang.Object, NodeVisitor
    {
        private ListWrapper forEachVars;
        private ListWrapper forEachStats;
        private ListWrapper switchVars;
        private java.util.Map queryVars;
        private java.util.Map setVars;

        private bool isPptxTemplate;
        internal java.util.Map mapVars;
        internal java.util.Map mapDatasources;
        internal java.util.Map mapGuids;
        internal java.util.Map anchorVars;
        internal java.util.List masterTags;

        /// <summary>
        /// Analyze a report and create a list of the fields and their datasources.
        /// </summary>
        /// <param name="src">  Report to analyse. </param>
        /// <returns> TemplateInfo that contains datasources, fields needed at run-time, and GUIDs (for UDT's). </returns>
        /// <exception cref="Exception"> On any errors. </exception>
        public static TemplateInfo process(Document src)
        {
            GetVarsNodeVisitor xform;

            // PowerPoint templates get the deferred anchor handling in visit.
            xform = new GetVarsNodeVisitor(src.getHeader().isPowerPointTemplate());

            var doc = new DocIterator(src);
            try
            {
                while (doc.hasNext())
                {
                    // accept may return the same iterator or another one, so the loop keeps
                    // whatever it returns.
                    doc = doc.next().accept(xform, doc, 0);
                }
            }
            catch (TableForEachExpansionHandlerException e)
            {
                // Table expansion errors are rethrown as a DataSourceException, keeping the
                // original as the cause.
                throw new DataSourceException("TableForEachExpansionHandlerException: " + e.Message, e, DataSourceException.UNKNOWN);
            }

            // close must run before the maps are read, so variables still waiting on an anchor are
            // counted as needed.
            xform.close();
            return new TemplateInfo(src.getHeader().getTemplateFormat(), xform.mapDatasources, xform.mapVars, xform.mapGuids,
                src.getHeader().getAutoTagData(), xform.masterTags);
        }

        private void checkAnchorVars()
        {
            // Resolved anchors are gathered first and removed afterwards, because removing entries
            // while walking keySet would break the iteration.
            var beginvars = new java.util.ArrayList();
            anchorVars.keySet().forEach(new ResolvedAnchorCollector(this, beginvars));
            beginvars.forEach(new AnchorRemover(this));
        }

        /// <summary>
        /// Construct a vistor that creates a list of variables needed by this report and their datasources.
        /// </summary>
        public GetVarsNodeVisitor(bool isPptx)
        {
            forEachVars = new ListWrapper();
            forEachStats = new ListWrapper();
            switchVars = new ListWrapper();
            queryVars = new java.util.HashMap();
            setVars = new java.util.HashMap();
            mapVars = new java.util.HashMap();
            mapDatasources = new java.util.HashMap();
            mapGuids = new java.util.HashMap();
            masterTags = new java.util.ArrayList();
            anchorVars = new java.util.HashMap();
            // masterTags always holds exactly three lists, one per story numbered 0 to 2.
            var li = new java.util.ArrayList();
            var li2 = new java.util.ArrayList();
            var li3 = new java.util.ArrayList();
            masterTags.add(li);
            masterTags.add(li2);
            masterTags.add(li3);
            isPptxTemplate = isPptx;
        }

        /// <summary>
        /// Adds the variables still waiting on an unresolved anchor to the list of needed variables.
        /// </summary>
        public virtual void close()
        {
            anchorVars.values().forEach(new AnchorVarAdder(this));
        }

        /// <summary>
        /// Determins whether the given variable name has been seen in a context that means it is provided.
        /// </summary>
        /// <param name="thestr">  Variable name we want to know if it is or is not provided. </param>
        /// <returns>True if variable is provided by another part of the report. </returns>
        private bool containsVar(string thestr)
        {
            // A variable counts as provided if it is already needed, set by a query or set tag, or
            // bound by an enclosing forEach or switch.
            return (mapVars.get(thestr) != null || queryVars.get(thestr) != null || setVars.get(thestr) != null ||
                    (forEachVars.contains(thestr) || forEachStats.contains(thestr)) ||
                    switchVars.contains(thestr))
                ? true
                : false;
        }

        /// <summary>
        /// Adds the anchor to the list if both it and the variable waiting on it are provided.
        /// </summary>
        /// <param name="list">  List of resolved anchors. </param>
        /// <param name="thestr">    The anchor we are checking on. </param>
        private void collectResolvedAnchor(java.util.List list, string thestr)
        {
            // An anchor is resolved only when both the anchor name and the variable waiting on it
            // are provided. Resolved anchors are dropped in checkAnchorVars without adding their
            // variable.
            if (containsVar(thestr) && containsVar((string)anchorVars.get(thestr)))
            {
                list.add(thestr);
            }
        }

        private void removeAnchor(string thestr)
        {
            anchorVars.remove(thestr);
        }

        private void addAnchorVar(string thestr)
        {
            // A variable is stored with itself as both key and value, so the map works as a set.
            mapVars.put(thestr, thestr);
        }

        /// <summary>
        /// Looks at the element and adds its tag variables and data-source variable to the applicable list (dependant on its story
        /// varible (not the tag story var). Not particulary interested in the heirarchy (so ignores depth), just what vars are
        /// in each story.
        /// </summary>
        /// <param name="elem">  Element we are processing. </param>
        /// <param name="li">    Current stack (V4, V5) and story (V7). </param>
        /// <param name="level"> depth, but unused. </param>
        /// <returns> The same DocIterator passed in. As a result it may or may not have moved forward. </returns>
        /// <exception cref="net.obteren.tags.TagException"> On badly constructed report (ex: if with no end). </exception>
        public virtual DocIterator visit(Element elem, DocIterator li, int level)
        {
            var tag = (elem is BaseTag) ? (BaseTag)elem : null;
            if (elem is IElementWithTag)
                tag = ((IElementWithTag)elem).getTag();
            if (tag == null)
            {
                if (elem is ElementMark)
                {
                    var mark = (ElementMark)elem;
                    // Bookmark names that start with "_UDT" carry a GUID after that four-character
                    // prefix. For example, "_UDTabc" records the GUID "abc".
                    if (mark.getName() != null && mark.getName().StartsWith("_UDT", StringComparison.Ordinal))
                        mapGuids.put(mark.getName().Substring(4), mark.getName().Substring(4));
                }

                if (elem is ElementContentControl)
                {
                    var cc = (ElementContentControl)elem;
                    if (cc.getUdtGuid() != null)
                        mapGuids.put(cc.getUdtGuid(), cc.getUdtGuid());
                }
                // Elements without a tag add only GUIDs. They add no variables, data sources or
                // story tags.
                return li;
            }

            switch (tag.getXmlType())
            {
                // Tags that show up in XML as datasource.
                case BaseTag.XML_FOREACH:
                case BaseTag.XML_IF:
                case BaseTag.XML_OUT:
                case BaseTag.XML_LINK:
                case BaseTag.XML_QUERY:
                case BaseTag.XML_XREAD:
                case BaseTag.XML_SET:
                case BaseTag.XML_TEXT:
                case BaseTag.XML_SWITCH:
                case BaseTag.XML_RESIZE:
                case BaseTag.XML_IMAGE:
                case BaseTag.XML_FOREACHALL:
                case BaseTag.XML_TABLEROWS:
                case BaseTag.XML_XFOREACH:
                case BaseTag.XML_XGROUP:
                case BaseTag.XML_XFIELD:
                case BaseTag.XML_XFIELDS:
                case BaseTag.XML_XMETA:
                case BaseTag.XML_GRAPH:
                case BaseTag.XML_XOUT:
                case BaseTag.XML_QRCODE:
                    // Each data source is recorded once, keyed by itself.
                    if (mapDatasources.get(tag.getDatasource()) == null)
                        mapDatasources.put(tag.getDatasource(), tag.getDatasource());
                    break;
            }

            // Tags in a story other than 0, 1 or 2 are not added to any story list.
            switch (li.getStory())
            {
                case DocIterator.STORY_BODY:
                    ((java.util.List)masterTags.get(0)).add(tag);
                    break;
                case DocIterator.STORY_HEADER:
                    ((java.util.List)masterTags.get(1)).add(tag);
                    break;
                case DocIterator.STORY_FOOTNOTE:
                    ((java.util.List)masterTags.get(2)).add(tag);
                    break;
            }

            // Tags that stay in this stack and eventually get popped
            switch (tag.getXmlType())
            {
                case BaseTag.XML_FOREACH:
                case BaseTag.XML_FOREACHALL:
                case BaseTag.XML_TABLEROWS:
                case BaseTag.XML_XFOREACH:
                    // The loop variable and its status are provided only until the matching end
                    // tag. End tags remove the last entry, so nesting is handled as a stack.
                    forEachVars.add(tag.getAttribute("var"));
                    forEachStats.add(tag.getAttribute("varStatus"));
                    break;
                case BaseTag.XML_ENDFOREACH:
                case BaseTag.XML_XEND:
                case BaseTag.XML_ENDTABLEROWS:
                case BaseTag.XML_ENDXFOREACH:
                    forEachVars.removeLast();
                    forEachStats.removeLast();
                    break;
                case BaseTag.XML_SWITCH:
                    switchVars.add(tag.getAttribute("var"));
                    break;
                case BaseTag.XML_XENDSWITCH:
                    switchVars.removeLast();
                    break;
                case BaseTag.XML_QUERY:
                    var qtag = (QueryTag)tag;
                    // A query with an empty node removes its variable, so the variable counts as
                    // not provided after that point.
                    if (qtag.getNode().Length > 0)
                        queryVars.put(qtag.getAttribute("var"), qtag);
                    else
                        queryVars.remove(qtag.getAttribute("var"));
                    break;
                case BaseTag.XML_SET:
                    var stag = (SetTag)tag;
                    if (stag.getNode().Length > 0)
                        setVars.put(stag.getAttribute("var"), stag);
                    else
                        setVars.remove(stag.getAttribute("var"));
                    break;
                case BaseTag.XML_XREAD:
                case BaseTag.XML_XGROUP:
                case BaseTag.XML_XFIELD:
                case BaseTag.XML_XFIELDS:
                case BaseTag.XML_XMETA:
                case BaseTag.XML_XOUT:
                    if (tag.containsAttribute("var"))
                        setVars.put(tag.getAttribute("var"), tag);
                    break;
            }

            var thestr = tag.getNode();
            var x = 0;
            // Each "${" expression yields its leading name. The name ends at the first '}', '.' or
            // '[' after "${", and a leading "@" is dropped. For example, "${order.total}" gives
            // "order", and "${@items[0]}" gives "items".
            while (thestr.Length > 0)
            {
                x = thestr.IndexOf("${", x, StringComparison.Ordinal);
                if (x == -1)
                    break;
                var y = thestr.IndexOf('}', x);
                // Scanning stops at the first "${" with no closing '}' after it.
                if (y == -1)
                    break;
                var z = thestr.IndexOf('.', x);
                y = (z != -1 ? java.lang.Math.min(y, z) : y);
                z = thestr.IndexOf('[', x);
                y = (z != -1 ? java.lang.Math.min(y, z) : y);

                var thestr2 = thestr.Substring(x + 2, y - (x + 2));
                if (thestr2.StartsWith("@", StringComparison.Ordinal))
                    thestr2 = thestr2.Substring(1);
                // The next search starts just after the name's end, so a name inside an expression
                // already cut at '.' or '[' can still be picked up by a later "${".
                x = y + 1;
                if (thestr2.Length == 0)
                    continue;
                if (mapVars.get(thestr2) != null)
                    continue;
                if (queryVars.get(thestr2) != null)
                    continue;
                if (setVars.get(thestr2) != null)
                    continue;
                if (forEachVars.contains(thestr2))
                    continue;
                if (forEachStats.contains(thestr2))
                    continue;
                TRAP.trap(switchVars.contains(thestr2));
                if (switchVars.contains(thestr2))
                    continue;

                // In PowerPoint templates, a tag with a non-empty anchor attribute defers its
                // variable, keyed by the anchor. Only one variable is kept per anchor, so a later
                // one replaces an earlier one.
                if (isPptxTemplate && (tag.getAttribute("anchor") != null) && (tag.getAttribute("anchor").Length == 0) == false)
                    anchorVars.put(tag.getAttribute("anchor"), thestr2);
                else
                    mapVars.put(thestr2, thestr2);
            }
            // Runs after every tag, so anchors are settled as soon as their variables appear.
            checkAnchorVars();
            return li;
        }

        private sealed class ResolvedAnchorCollector : java.util.function.Consumer
        {
            private readonly GetVarsNodeVisitor visitor;
            private readonly java.util.List resolved;

            internal ResolvedAnchorCollector(GetVarsNodeVisitor visitor, java.util.List resolved)
            {
                this.visitor = visitor;
                this.resolved = resolved;
            }

            public void accept(object arg1)
            {
                this.visitor.collectResolvedAnchor(this.resolved, (string)arg1);
            }

            public java.util.function.Consumer andThen(java.util.function.Consumer arg1)
            {
                return java.util.function.Consumer.__DefaultMethods.andThen(this, arg1);
            }
        }

        private sealed class AnchorRemover : java.util.function.Consumer
        {
            private readonly GetVarsNodeVisitor visitor;

            internal AnchorRemover(GetVarsNodeVisitor visitor)
            {
                this.visitor = visitor;
            }

            public void accept(object arg1)
            {
                this.visitor.removeAnchor((string)arg1);
            }

            public java.util.function.Consumer andThen(java.util.function.Consumer arg1)
            {
                return java.util.function.Consumer.__DefaultMethods.andThen(this, arg1);
            }
        }

        private sealed class AnchorVarAdder : java.util.function.Consumer
        {
            private readonly GetVarsNodeVisitor visitor;

            internal AnchorVarAdder(GetVarsNodeVisitor visitor)
            {
                this.visitor = visitor;
            }

            public void accept(object arg1)
            {
                this.visitor.addAnchorVar((string)arg1);
            }

            public java.util.function.Consumer andThen(java.util.function.Consumer arg1)
            {
                return java.util.function.Consumer.__DefaultMethods.andThen(this, arg1);
            }
        }
    }
}
