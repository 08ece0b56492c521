/*
 * Mirrors processed tags into the report's data XML tree, doing nothing when the report's data
 * mode is 0. The list works as a stack of open parent elements, and writeDataXml always appends to
 * its last entry. The constructor seeds the list with the writer's root and then one root child
 * per data provider. Callers push an element with addXmlElementToList so later tags nest under it,
 * then pop it with removeLastXmlElementFromList once that tag is done.
 */
using System;

namespace net.obteren.document {
    public class DataModeWriter : java.lang.Object {
        private net.obteren.xmlreport.ProcessReport processReport;
        /// <summary>
        /// Stack of candidate parents; the last entry receives new elements, so after construction
        /// it is the last provider element, or the root when the provider map is empty.
        /// </summary>
        [global::IKVM.Attributes.SignatureAttribute("Ljava/util/LinkedList<Lnet/obteren/util/xml/ITinyWriteElement;>;")]
        private java.util.LinkedList dataXmlElementList;
        /// <summary>
        /// Lets removeLastXmlElementFromList find the exact element pushed for a tag, even if other
        /// elements were pushed after it.
        /// </summary>
        [global::IKVM.Attributes.SignatureAttribute("Ljava/util/Map<Lnet/obteren/tags/BaseTag;Lnet/obteren/util/xml/ITinyWriteElement;>;")]
        private java.util.Map tagElementMap;

        /// <summary>
        /// Each provider key becomes a direct child of the root, not nested under the previous one;
        /// a key that sanitizes to empty is named "datasource". Writer failures are rethrown as
        /// DataSourceException with code 0.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ThrowsAttribute(new string[] {
            "net.obteren.env.DataSourceException"})]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 175, 104, 103, 107, 139, 104, 161, 119, 127,
            1, 113, 104, 102, 115, 110, 180, 2, 98, 154})]
        [global::IKVM.Attributes.SignatureAttribute("(Lnet/obteren/xmlreport/ProcessReport;Ljava/util/Map<Ljava/lang/String;Lnet/" +
            "obteren/datasource/DataSourceProvider;>;)V")]
        public DataModeWriter(net.obteren.xmlreport.ProcessReport processReport
            , java.util.Map dataProviders)
        {
            this.processReport = processReport;
            this.dataXmlElementList = new java.util.LinkedList();
            this.tagElementMap = new java.util.HashMap();
            if (processReport.getDataMode() == 0)
            {
                return;
            }
            try
            {
                dataXmlElementList.add(processReport.getDataWriter().getRoot());
                java.util.Iterator it = dataProviders.entrySet().iterator();
                while (it.hasNext())
                {
                java.util.Map.Entry entry = (java.util.Map.Entry) it.next();
                string elementName = net.obteren.util.StringUtils.makeSafeElementName((string) entry.getKey());
                if (java.lang.String.instancehelper_isEmpty(elementName))
                {
                    elementName = "datasource";
                }
                net.obteren.util.xml.ITinyWriteElement writeElement = processReport.getDataWriter().getRoot().addElement(elementName);
                dataXmlElementList.add(writeElement);
                }
            }
            catch (net.obteren.env.xml.TinyException e)
            {
                throw new net.obteren.env.DataSourceException(e.getMessage(), e, 0);
            }
        }

        /// <summary>
        /// Returns null when data mode is 0, otherwise the new child of the current parent. The
        /// mode bits combine: 4 copies every tag attribute, 2 adds a "select" attribute only when 4
        /// is clear, and 1 sets the text if it is non-null. For example, mode 5 gives all
        /// attributes plus the text.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ThrowsAttribute(new string[] {
            "net.obteren.env.xml.TinyException"})]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            15, 109, 194, 108, 127, 7, 144, 103, 107, 167,
            119, 111, 127, 1, 104, 127, 0, 100, 111, 101,
178, 114, 167})]
        public virtual net.obteren.util.xml.ITinyWriteElement writeDataXml(net.obteren.tags.BaseTag tag
            , string text)
        {
            if (processReport.getDataMode() == 0)
            {
                return null;
            }
            string mynickname = tag.getAttribute("nickname");
            // A bracketed nickname such as "[total]" becomes "total", and "[]" becomes empty,
            // which falls through to the tag's node name below.
            if (java.lang.String.instancehelper_length(mynickname) > 1 && java.lang.String.instancehelper_charAt(mynickname, 0) == '[' && java.lang.String.instancehelper_charAt(mynickname, java.lang.String.instancehelper_length(mynickname) - 1) == ']')
            {
                mynickname = java.lang.String.instancehelper_substring(mynickname, 1, java.lang.String.instancehelper_length(mynickname) - 1);
            }
            mynickname = net.obteren.util.StringUtils.makeSafeElementNameNoSpaces(mynickname);
            // Falls back to the tag's node name so the element always gets a non-empty name.
            if (mynickname == null || java.lang.String.instancehelper_isEmpty(mynickname))
            {
                mynickname = tag.tagNodeName();
            }
            net.obteren.util.xml.ITinyWriteElement writeElement = ((net.obteren.util.xml.ITinyWriteElement)dataXmlElementList.getLast()).addElement(mynickname);
            if ((processReport.getDataMode() & 4) != 0)
            {
                java.util.Set entset = tag.getAttributes().entrySet();
                java.util.Iterator it = entset.iterator();
                while (it.hasNext())
                {
                    java.util.Map.Entry entry = (java.util.Map.Entry) it.next();
                    writeElement.addAttribute((string) entry.getKey(), (string) entry.getValue());
                }
            }
            else if ((processReport.getDataMode() & 2) != 0)
            {
                net.obteren.env.TRAP.trap();
                writeElement.addAttribute("select", tag.getNode());
            }
            if ((processReport.getDataMode() & 1) != 0)
            {
                if (text != null)
                {
                    writeElement.setText(text);
                }
            }
            return writeElement;
        }

        /// <summary>
        /// Only after this push does writeDataXml nest new elements under this element.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            53, 109, 161, 109, 110})]
        public virtual void addXmlElementToList(net.obteren.util.xml.ITinyWriteElement element
            , net.obteren.tags.BaseTag tag)
        {
            if (processReport.getDataMode() == 0)
            {
                return;
            }
            this.dataXmlElementList.add(element);
            this.tagElementMap.put(tag, element);
        }

        /// <summary>
        /// Ignores tags that were never pushed. LinkedList.remove drops the first entry equal to
        /// the mapped element, so it works even if that element is not the last one in the list.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            66, 127, 9, 129, 114, 109, 109})]
        public virtual void removeLastXmlElementFromList(net.obteren.tags.BaseTag
            tag)
        {
            if (processReport.getDataMode() == 0 || dataXmlElementList.isEmpty() || !tagElementMap.containsKey(tag))
            {
                return;
            }
            net.obteren.util.xml.ITinyWriteElement element = (net.obteren.util.xml.ITinyWriteElement) tagElementMap.get(tag);
            dataXmlElementList.remove(element);
            tagElementMap.remove(tag);
        }
    }
}
