/*
 * Parses worksheet drawing XML through a family of control objects, each overriding only the
 * element events it needs from the no-op XlsxControl base. The alternate-content control captures
 * the finished fragment's XML into parser.pictureName, hands it to addFloater, and turns read
 * errors into TemplateParseException. The transform control copies rotation and flip attributes
 * onto parser.pictOn, then passes processing to the parser's xfrm control. The choice control
 * passes processing to the worksheet drawing control.
 */
using System;
using net.obteren.format;
namespace net.obteren.format.xlsx
{
	public partial class XlsxParser
	{
		
		internal partial class wsDr_AlternateContentControl:XlsxParser.XlsxControl
		{
			internal override void  endElement(XlsxParser parser, System.String localName)
			{
				try
				{
					// Completing the fragment yields the alternate content's XML (the floater); it
					// is kept as a drawing when nothing in it was read into the model.
					parser.pictureName = parser.reader.completeFragment();
					parser.addFloater(parser.pictureName);
					// Cleared straight after addFloater so this fragment does not stay in
					// parser.pictureName once the element ends.
					parser.pictureName = null;
				}
				catch (java.io.IOException ioe)
				{
					// The current element path and element count are attached so the error points
					// to where reading failed.
					String path = parser.getStackPath();
					throw new TemplateParseException(ioe, TemplateParseException.TYPE_PARSE_ERROR, path, parser.numElements);
				}
			}
		}

		internal class xfrmControl:XlsxParser.XlsxControl
		{
			internal xfrmControl(XlsxParser enclosingInstance):base(enclosingInstance)
			{
				InitBlock(enclosingInstance);
			}

			private void  InitBlock(XlsxParser enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}
			private XlsxParser enclosingInstance;

			internal override void  startElement(XlsxParser parser, System.String qname, OfficeMLParserBase.OfficeMLAttributes atts)
			{
				// Each attribute is applied only when present, so a missing rot, flipH or flipV
				// leaves pictOn's existing value unchanged.
				if (atts.contains("rot"))
					parser.pictOn.setRotation(java.lang.Integer.valueOf(atts.getValue("rot")));
				if (atts.contains("flipH"))
					parser.pictOn.setFlipH(java.lang.Boolean.valueOf(OfficeMLParserBase.isTrueAttribute(atts.getValue("flipH"))));
				if (atts.contains("flipV"))
					parser.pictOn.setFlipV(java.lang.Boolean.valueOf(OfficeMLParserBase.isTrueAttribute(atts.getValue("flipV"))));
				// Uses the xfrm control of the parser given at construction, not the parser
				// argument of this call.
				parser.setProcessControl(enclosingInstance.xfrm);
			}
		}

		internal class wsDr_ChoiceControl:XlsxParser.XlsxControl
		{
			internal override void  startElement(XlsxParser parser, System.String qname, OfficeMLParserBase.OfficeMLAttributes atts)
			{
				// Children of the choice branch are handed to the worksheet drawing control of the
				// parser given at construction.
				parser.setProcessControl(enclosingInstance.excel_xdr_wsDr);
			}
			internal wsDr_ChoiceControl(XlsxParser enclosingInstance):base(enclosingInstance)
			{
				InitBlock(enclosingInstance);
			}

			private void  InitBlock(XlsxParser enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}
			private XlsxParser enclosingInstance;
		}

		internal class XlsxControl:java.lang.Object
		{
			/// <summary>
			/// The three event methods do nothing by default, so a subclass reacts only to the
			/// events it overrides.
			/// </summary>
			virtual internal void  startElement(XlsxParser parser, System.String qname, OfficeMLParserBase.OfficeMLAttributes atts)
			{
			}
			virtual internal void  endElement(XlsxParser parser, System.String qname)
			{
			}
			virtual internal void  addText(XlsxParser parser, System.String localName, System.String text)
			{
			}
			internal XlsxControl(XlsxParser enclosingInstance)
			{
				InitBlock(enclosingInstance);
			}
			internal XlsxControl(XlsxParser enclosingInstance, XlsxParser.AccessMarker marker) : this(enclosingInstance)
			{
			}
			private void  InitBlock(XlsxParser enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}
			private XlsxParser enclosingInstance;
		}
	}
}
