/*
 * Reads a chart title element into a rich text body, an overlay setting, an optional manual
 * position and default text run properties. The constructor queries child paths in the chart
 * namespace, and the text properties in the DrawingML namespace. The static createDefaultTitle
 * builds a title body for charts whose title has no rich text, using a title style definition such
 * as ChartStyle.getTitleStyle returns, or bold 18 pt text.
 */
using ikvm.runtime;
using net.obteren.document.xml;
using net.obteren.env.xml;
using net.obteren.format.drawingml.shape;
using net.obteren.format.drawingml.text;

namespace net.obteren.chart.chartml
{
	public class ChartTitle : java.lang.Object
	{
		/// <summary>
		/// Serves as the application default font size for parsed title bodies and as the size of
		/// the fallback run properties.
		/// </summary>
		public const double DEFAULT_CHART_TITLE_FONT_SZ_PT = 18d;

		private RichTextBody body;

		private TextRunProperties textProps;

		/// <summary>
		/// The overlay element's val attribute text. It is "off" when no overlay element exists.
		/// </summary>
		private string titleOverlay;

		/// <summary>
		/// Holds x at index 0 and y at index 1. It stays null unless both modes are "edge" and both
		/// x and y elements exist.
		/// </summary>
		private java.lang.Double[] edgeModeManualLayout;

		private ChartStyle style;

		public virtual RichTextBody getTextBody()
		{
			return body;
		}

		public virtual string getTitleOverlay()
		{
			return titleOverlay;
		}

		public virtual bool hasEdgeModeManualLayout()
		{
			return (edgeModeManualLayout == null ? 0 : 1) != 0;
		}

		public virtual java.lang.Double[] getEdgeModeManualLayout()
		{
			return edgeModeManualLayout;
		}

		public virtual TextRunProperties getDefaultProps()
		{
			return textProps;
		}

		public ChartTitle(TinyElement ndTitle)
		{
			titleOverlay = null;
			TinyElement ndRich = (TinyElement)ndTitle.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:tx/c:rich");
			TinyElement ndOverlay;
			if (ndRich != null)
			{
				// body stays null when the title has no c:tx/c:rich, so getTextBody can return
				// null.
				body = (RichTextBody)BaseXmlProperty.createFromXml(ndRich.getXmlString(), Util.getClassFromTypeHandle(typeof(RichTextBody).TypeHandle));
				body.setAppDefaultFontSize(DEFAULT_CHART_TITLE_FONT_SZ_PT);
			}

			ndOverlay = (TinyElement)ndTitle.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:overlay");
			titleOverlay = ndOverlay != null ? ndOverlay.getAttribute("val") : "off";
			TinyElement ndLayout = (TinyElement)ndTitle.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:layout/c:manualLayout");
			TinyElement ndModeX, ndModeY;
			if (ndLayout != null)
			{
				// Each predicate matches only an "edge" mode. A missing mode or any other mode
				// leaves edgeModeManualLayout null.
				ndModeX = (TinyElement)ndLayout.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:xMode[@val='edge']");
				ndModeY = (TinyElement)ndLayout.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:yMode[@val='edge']");
				if (ndModeX != null && ndModeY != null)
				{
					TinyElement ndEdgeX = (TinyElement)ndLayout.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:x");
					TinyElement ndEdgeY = (TinyElement)ndLayout.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:y");
					if (ndEdgeX != null && ndEdgeY != null)
					{
						edgeModeManualLayout = new java.lang.Double[2];
						// Parses the val attributes as doubles, for example "0.25" becomes 0.25. A
						// value that is not numeric makes valueOf throw NumberFormatException.
						edgeModeManualLayout[0] = java.lang.Double.valueOf(ndEdgeX.getAttribute("val"));
						edgeModeManualLayout[1] = java.lang.Double.valueOf(ndEdgeY.getAttribute("val"));
					}
				}
			}

			// ndModeX and ndModeY are reused here to hold the txPr element and its defRPr element.
			ndModeX = (TinyElement)ndTitle.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:txPr");
			if (ndModeX != null)
			{
				ndModeY = (TinyElement)ndModeX.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:p/a:pPr/a:defRPr");
				if (ndModeY != null)
				{
					// textProps stays null when there is no txPr or no a:p/a:pPr/a:defRPr under
					// it.
					textProps = (TextRunProperties)BaseXmlProperty.createFromXml(ndModeY.getXmlString(), Util.getClassFromTypeHandle(typeof(TextRunProperties).TypeHandle));
				}
			}
		}

		/// <summary>
		/// Uses the style's default run properties when both the style and its properties are
		/// non-null. Otherwise it falls back to bold 18 pt.
		/// </summary>
		public static RichTextBody createDefaultTitle(string titleText, ChartStyle.StyleDefinition titleStyle)
		{
			TextRunProperties defaultTextProperties;
			if (titleStyle != null && titleStyle.getTextProperties() != null)
			{
				defaultTextProperties = titleStyle.getTextProperties();
			}
			else
			{
				defaultTextProperties = ChartTitle.createDefaultTextProperties();
			}

			return RichTextBody.createBodyWithText(titleText, defaultTextProperties);
		}

		/// <summary>
		/// Produces run properties with a font size of DEFAULT_CHART_TITLE_FONT_SZ_PT and bold set
		/// to true.
		/// </summary>
		private static TextRunProperties createDefaultTextProperties()
		{
			TextRunProperties runProp = new TextRunProperties();
			runProp.setFontSizePts(DEFAULT_CHART_TITLE_FONT_SZ_PT);
			runProp.isBold().setValue(true);
			return runProp;
		}
	}
}
