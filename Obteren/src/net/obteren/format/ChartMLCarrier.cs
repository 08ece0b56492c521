using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using java.util;
using IKVM.Attributes;
using IKVM.Runtime;

namespace net.obteren.format
{
	using Logger = net.obteren.env.Logger;
	using TinyDocument = net.obteren.env.xml.TinyDocument;
	using TinyElement = net.obteren.env.xml.TinyElement;
	using TinyException = net.obteren.env.xml.TinyException;

	/// <summary>
	/// Contains the XML string representation for a given ChartML chart.
	/// 
	/// @since 9.3
	/// </summary>
	public class ChartMLCarrier : object, net.obteren.chart.chartml.IChartMLCarrier
	{
		private int width;
		private int height;

		private static Logger log = Logger.getLogger(typeof(ChartMLCarrier));

		/// <summary>
		/// the standalone chart Xml String </summary>
		/// <seealso cref= #getChartXml </seealso>
		private string chartXmlString;

		/// <summary>
		/// drawing element in Word Xml string format. this is made available for Word documents.
		/// </summary>
		/// <seealso cref= #getOoxmlDrawingElement </seealso>
		private string docxDrawingElement;

		/// <seealso cref= net.obteren.format.IChartMLCarrier#getReferencedPics() </seealso>
		public virtual java.util.HashMap getReferencedPics()
		{
			// No referenced pictures are tracked here; callers get null, not an empty map.
			return null;
		}

		java.util.Map net.obteren.chart.chartml.IChartMLCarrier.getReferencedPics()
		{
			return getReferencedPics();
		}


		/// <summary>
		/// Default Constructor </summary>
		public ChartMLCarrier()
		{
			// -1 means no fixed size, as documented on getWidth and getHeight.
			this.width = -1;
			this.height = -1;
		}

		/// <summary>
		/// A carrier for the chart of a chart element: the element's size and the drawing element
		/// that places it; the chart XML is set afterwards. </summary>
		public ChartMLCarrier(net.obteren.document.element.ElementChartBase chart) : this()
		{
			this.width = chart.getWidth();
			this.height = chart.getHeight();
			this.docxDrawingElement = chart.getOoxmlDrawingElement();
		}

		/// <seealso cref= net.obteren.format.IChartMLCarrier#setChartXml(java.lang.String, java.lang.String) </seealso>
		public virtual void setChartXml(string filename, string xml)
		{
			// The file name is ignored; only the XML is kept.
			this.chartXmlString = xml;
		}

		/// <seealso cref= net.obteren.format.IChartMLCarrier#getChartXml() </seealso>
		public virtual string getChartXml()
		{
			return chartXmlString;
		}

		/// <seealso cref= net.obteren.format.IChartMLCarrier#setOoxmlDrawingElement(java.lang.String) </seealso>
		public virtual void setOoxmlDrawingElement(string drawingElement)
		{
			this.docxDrawingElement = drawingElement;
		}

		/// <seealso cref= net.obteren.format.IChartMLCarrier#getOoxmlDrawingElement() </seealso>
		public virtual string getOoxmlDrawingElement()
		{
			return docxDrawingElement;
		}

		/// <seealso cref= net.obteren.format.IChartMLCarrier#updateOoxmlDrawingChartRelID(java.lang.String) </seealso>
		public virtual void updateOoxmlDrawingChartRelID(string newChartRelId)
		{
			// Requires a drawing element to have been set; the fragment must parse as a single XML
			// document.
			TinyDocument doc = ChartMLCarrier.getTinyDoc(docxDrawingElement);
			TinyElement chartNode = (TinyElement) doc.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "//c:chart");
			// Sets r:id on the first c:chart found anywhere in the fragment, then reserializes the
			// whole drawing element.
			chartNode.addAttribute("r:id", "http://schemas.openxmlformats.org/officeDocument/2006/relationships", newChartRelId);
			try
			{
				// The stored drawing string is replaced only if serialization succeeds; on failure
				// it keeps its old value and a RuntimeException is thrown.
				docxDrawingElement = doc.buildString(false);
			}
			catch (TinyException e)
			{
				string message = e.Message;
				throw new java.lang.RuntimeException(message, e);
			}
		}

		/// <summary>
		/// tries to convert a string with and XML document or fragment into a TinyDocument for manipulation.
		/// </summary>
		/// <param name="xml"> the XML document or fragment </param>
		/// <returns> the TinyDocument which represents it </returns>
		/// <exception cref="RuntimeException"> if the there is an error parsing the XML </exception>
		private static TinyDocument getTinyDoc(string xml)
		{
			TinyDocument doc;
			try
			{
				// The string is encoded to UTF-8 bytes before parsing, so the XML should not
				// declare a different encoding.
				doc = TinyDocument.load(new java.io.ByteArrayInputStream(java.lang.String.instancehelper_getBytes(xml, "UTF8")));
			}
			catch (TinyException e)
			{
				// Parse errors are logged as fatal and rethrown unchecked, so callers need not
				// declare TinyException.
				log.fatal("Error reading xml string.", e);
				throw new java.lang.RuntimeException("Error reading xml string.", e);
			}
			catch (java.io.UnsupportedEncodingException e1)
			{
				log.fatal("Error reading xml string.", e1);
				throw new java.lang.RuntimeException("Error reading xml string.", e1);
			}
			return doc;
		}

		/// <summary>
		/// List of all files and pictures referenced by this content.
		/// </summary>
		/// <seealso cref= net.obteren.format.IChartMLCarrier#getReferencedFiles() </seealso>
		public virtual java.util.List getReferencedFiles()
		{
			// Referenced files are not tracked; null is returned, not an empty list.
			return null;
		}

		/// <seealso cref= net.obteren.format.IChartMLCarrier#getChartRelsXmlString() </seealso>
		public virtual string getChartRelsXmlString()
		{
			return null;
		}

		/// <summary>
		/// returns the fixed width. -1 if no fixed width. can override.
		/// </summary>
		/// <returns> the width </returns>
		public virtual int getWidth()
		{
			return width;
		}

		/// <summary>
		/// returns the fixed height. -1 if no fixed height. can override.
		/// </summary>
		/// <returns> the height </returns>
		public virtual int getHeight()
		{
			return height;
		}

		public virtual void setWidth(int width)
		{
			this.width = width;
		}

		public virtual void setHeight(int height)
		{
			this.height = height;
		}
	}

}
