/*
 * Tracks the qualified names of the currently open XML elements as a stack while a document is
 * read. On each element start it may run an unsupported-office-feature check, passing the
 * element's attributes and the ancestor stack, before pushing the element. Each end pops the
 * stack. Other callbacks do nothing.
 */
using System;
using net.obteren.datasource.xml;
using net.obteren.document;
using net.obteren.env.xml;
using net.obteren.xmlreport;
using net.obteren.xmlreport.errorhandling.officefeature;
using IKVM.Attributes;
using IKVM.Runtime;

namespace net.obteren.chart.chartml.parse
{
	public class ChartXmlHandler : java.lang.Object, net.obteren.env.xml.TinyReadHandler
	{
		/// <summary>
		/// Ordered from the outermost open element to the innermost.
		/// </summary>
		[IKVM.Attributes.Signature("Ljava/util/List<Ljava/lang/String;>;")]
		private java.util.List nodeStack;
		private net.obteren.document.Document document;
		private net.obteren.xmlreport.ProcessReport processReport;
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[]{ 159, 175, 232, 60, 235, 69, 103, 103 })]
		public ChartXmlHandler(net.obteren.document.Document document, net.obteren.xmlreport.ProcessReport processReport)
		{
			this.nodeStack = new java.util.ArrayList();
			this.document = document;
			this.processReport = processReport;
		}
		
		/// <summary>
		/// Only element boundaries matter to this handler, so document, prefix-mapping and text
		/// callbacks are left empty.
		/// </summary>
		[IKVM.Attributes.Throws(new string[] { "net.obteren.env.xml.TinyException" })]
		public virtual void  startDocument(net.obteren.env.xml.TinyReadDocument handler)
		{
		}
		
		[IKVM.Attributes.Throws(new string[] { "net.obteren.env.xml.TinyException" })]
		public virtual void  endDocument()
		{
		}
		
		[IKVM.Attributes.Throws(new string[] { "net.obteren.env.xml.TinyException" })]
		public virtual void  startPrefixMapping(System.String prefix, System.String uri)
		{
		}
		
		[IKVM.Attributes.Throws(new string[] { "net.obteren.env.xml.TinyException" })]
		public virtual void  endPrefixMapping(System.String prefix)
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.Throws(new string[] { "net.obteren.env.xml.TinyException" })]
		[IKVM.Attributes.LineNumberTable(new byte[]{ 12, 116, 159, 0, 109 })]
		public virtual void startElement(System.String uri, System.String localName, System.String qName, net.obteren.env.xml.TinyReadAttributes attributes)
		{
            // The check runs before the push, so the stack it receives holds only the ancestors of
            // qName, not qName itself.
            if (net.obteren.xmlreport.errorhandling.officefeature.OfficeFeatureSupportHandler.shouldCheckUnsupportedFeature(qName, this.document, this.processReport))
            {
                net.obteren.xmlreport.errorhandling.officefeature.OfficeFeatureSupportHandler.checkUnsupportedFeature(qName, attributes.toMap(), this.nodeStack, this.document, this.processReport);
            }
            this.nodeStack.add(qName);
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.Throws(new string[] { "net.obteren.env.xml.TinyException" })]
		[IKVM.Attributes.LineNumberTable(new byte[]{ 20, 121 })]
		public virtual void  endElement(System.String uri, System.String localName, System.String qName)
		{
			// Assumes start and end calls are balanced; an end with no open element calls
			// remove(-1) on an empty list, which throws.
			nodeStack.remove(nodeStack.size() - 1);
		}
		
		[IKVM.Attributes.Throws(new string[] { "net.obteren.env.xml.TinyException" })]
		public virtual void  characters(char[] ch, int start, int length)
		{
		}
		
		[IKVM.Attributes.Signature("()Ljava/util/List<Ljava/lang/String;>;")]
		public virtual java.util.List getNodeStack()
		{
			// Returns the live internal list, not a copy, so callers see later pushes and pops,
			// and any change they make alters the tracking.
			return this.nodeStack;
		}
	}
}
