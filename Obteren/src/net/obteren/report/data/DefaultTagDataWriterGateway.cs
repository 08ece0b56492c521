/*
 * Adapts a DataModeWriter to the TagDataWriterGateway interface by forwarding each call unchanged.
 * writeData asks the writer for an XML element for a tag variable. pushElement and popElement add
 * elements to, or take them from, the writer's element list for that tag.
 */
using System;

using net.obteren.document;

namespace net.obteren.report.data
{
    internal class DefaultTagDataWriterGateway : TagDataWriterGateway
    {
        private DataModeWriter writer;

        internal DefaultTagDataWriterGateway(DataModeWriter writer)
        {
            this.writer = writer;
        }

        public virtual net.obteren.util.xml.ITinyWriteElement writeData(net.obteren.tags.BaseTag tag, String varName)
        {
            return writer.writeDataXml(tag, varName);
        }

        /// <summary>
        /// Pushes and pops should be paired per tag so the writer's list stays balanced.
        /// </summary>
        public virtual void pushElement(net.obteren.util.xml.ITinyWriteElement newEl, net.obteren.tags.BaseTag tag)
        {
            writer.addXmlElementToList(newEl, tag);
        }

        public virtual void popElement(net.obteren.tags.BaseTag tag)
        {
            writer.removeLastXmlElementFromList(tag);
        }
    }
}
