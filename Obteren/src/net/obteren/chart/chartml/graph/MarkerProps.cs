/*
 * Reads the marker settings of a chart series or of a single data point from its XML element:
 * symbol name, size, an embedded picture's relationship id and shape properties. When the parent
 * is not a c:dPt element, the constructor builds one MarkerProps per c:dPt child and stores it
 * under that point's index. A data-point parent instead reads its own c:idx and builds no further
 * markers, so nesting is one level deep. Callers may replace the symbol with setAutoMarkerSymbol,
 * then use hasMarkers, getDataPointMarker and getChartDirectorSymbol, which turns the symbol name
 * into an integer code.
 */
using System;
using java.lang;
using java.io;
using java.util;
using ikvm.@internal;
using net.obteren.env;
using net.obteren.env.xml;
using net.obteren.format.drawingml.shape;
using net.obteren.document.xml;

namespace net.obteren.chart.chartml.graph
{
	public class MarkerProps : java.lang.Object
	{
		internal const int DEFAULT_SIZE = 6;
		/// <summary>
		/// Cycle of symbol names used by setAutoMarkerSymbol; filled by the static constructor.
		/// </summary>
		internal static string[] AUTO_SYMBOLS;
		private string markerSymbol;
		private string rId;
		private int size;
		private ShapeProps shapeProps;
		/// <summary>
		/// The c:idx value when the parent is a c:dPt element; stays 0 when that element is absent
		/// or the parent is a series.
		/// </summary>
		private int index;
		/// <summary>
		/// Maps a point index to that point's MarkerProps; null when the parent has no c:dPt
		/// children or is itself a data point.
		/// </summary>
		private HashMap dataPoints;

		/// <summary>
		/// Gets the default symbol. 
		/// </summary>
		/// <returns> The value of 'markerSymbol'. </returns>
		public virtual string getMarkerSymbol()
		{
			return markerSymbol;
		}

		/// <summary>
		/// Gets the style for this marker. 
		/// </summary>
		/// <returns> The value of 'shapeProps'. </returns>
		public virtual ShapeProps getShapeProps()
		{
			return shapeProps;
		}

		/// <summary>
		/// Returns the value for setMarkerStyle for the specified symbol.
		/// </summary>
		/// <returns> Value for setMarkerStyle for the specified symbol.</returns>
		public virtual int getChartDirectorSymbol()
		{
			string text = markerSymbol;
			// Some names share a code: circle and dot give 7, star and x give 9, square and auto
			// give 1.
			switch (text)
			{
				case "circle":
					return 7;
				case "dash":
					return 6;
				case "diamond":
					return 2;
				case "dot":
					return 7;
				case "plus":
					return 8;
				case "square":
					return 1;
				case "star":
					return 9;
				case "triangle":
					return 3;
				case "x":
					return 9;
				case "auto":
					return 1;
				// Any name not listed above calls TRAP.trap() and then returns -1.
				default:
					TRAP.trap();
					return -1;
			}
		}

		public virtual int getSize()
		{
			return size;
		}

		public virtual string getrId()
		{
			return rId;
		}

		/// <summary>
		/// Creates a new MarkerProps.
		/// </summary>
		public MarkerProps(TinyElement ndParent)
		{
			// A descendant path (.//), unlike the child paths used below for the marker's own
			// children.
			TinyElement markerElement = (TinyElement)ndParent.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", ".//c:marker");
			bool hasMarker = markerElement != null;
			if (hasMarker)
			{
				TinyElement symbolElement = (TinyElement)markerElement.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:symbol");
				bool hasSymbol = symbolElement != null;
				if (hasSymbol)
				{
					markerSymbol = symbolElement.getAttribute("val");
					// For a picture marker the symbol stays "picture" and rId holds the blip's
					// r:embed value. rId stays null if there is no blip or no embed attribute.
					bool isPicture = java.lang.String.instancehelper_equals("picture", markerSymbol);
					if (isPicture)
					{
						TinyElement blipElement = (TinyElement)markerElement.selectSingleNode(ChartConvert.mapNamespaces, "c:spPr/a:blipFill/a:blip");
						bool hasEmbed = blipElement != null && blipElement.containsAttribute("r:embed", "http://schemas.openxmlformats.org/officeDocument/2006/relationships");
						if (hasEmbed)
						{
							rId = blipElement.getAttribute("r:embed", "http://schemas.openxmlformats.org/officeDocument/2006/relationships");
						}
					}
				}
				else
				{
					markerSymbol = "auto";
				}
				TinyElement sizeElement = (TinyElement)markerElement.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:size");
				bool hasSize = sizeElement != null;
				if (hasSize)
				{
					// Integer.parseInt throws NumberFormatException when val is not an integer.
					size = Integer.parseInt(sizeElement.getAttribute("val"));
				}
				else
				{
					// A marker without c:size gets 5, while a parent with no marker element at all
					// gets 6.
					size = 5;
				}
				TinyElement spPrElement = (TinyElement)markerElement.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:spPr");
				bool hasShapeProps = spPrElement != null;
				if (hasShapeProps)
				{
					shapeProps = (ShapeProps)BaseXmlProperty.createFromXml(spPrElement.getXmlString(), ClassLiteral<ShapeProps>.Value);
				}
			}
			else
			{
				markerSymbol = "auto";
				size = 6;
			}
			bool isDataPoint = java.lang.String.instancehelper_equals("dPt", ndParent.getLocalName());
			if (isDataPoint)
			{
				TinyElement idxElement = (TinyElement)ndParent.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:idx");
				bool hasIndex = idxElement != null && idxElement.containsAttribute("val");
				if (hasIndex)
				{
					index = Integer.valueOf(idxElement.getAttribute("val")).intValue();
				}
			}
			else
			{
				TinyList dataPointList = ndParent.selectNodes("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:dPt");
				bool noDataPoints = dataPointList == null || dataPointList.size() == 0;
				if (!noDataPoints)
				{
					dataPoints = new HashMap();
					Iterator iterator = dataPointList.iterator();
					while (iterator.hasNext())
					{
						TinyElement dataPointElement = (TinyElement)iterator.next();
						// Each child is a c:dPt, so the nested call takes the data-point branch
						// and reads its own index. A repeated index replaces the earlier entry in
						// the map.
						MarkerProps ovrMarker = new MarkerProps(dataPointElement);
						dataPoints.put(Integer.valueOf(ovrMarker.index), ovrMarker);
					}
				}
			}
		}

		/// <summary>
		/// If you want auto marker symbols you need to call this to
		/// set the symbol for the marker.
		/// </summary>
		/// <param name="autoSymbolCounter"> The 0-based index of this marker in the list of markers for the graph. </param>
		public virtual void setAutoMarkerSymbol(int autoSymbolCounter)
		{
			// Cycles through AUTO_SYMBOLS: with 8 names, counter 9 gives 9 % 8 = 1, which is
			// "square". The counter must be non-negative, because C# % keeps the sign and a
			// negative remainder is not a valid array index.
			this.markerSymbol = MarkerProps.AUTO_SYMBOLS[autoSymbolCounter % MarkerProps.AUTO_SYMBOLS.Length];
		}

		/// <returns> True if this series has markers. </returns>
		public virtual bool hasMarkers()
		{
			// A series whose symbol is "none" still counts as having markers if any data point
			// carries its own marker.
			return (markerSymbol != null && !java.lang.String.instancehelper_equals("none", markerSymbol)) || (dataPoints != null && dataPoints.size() > 0);
		}

		public virtual MarkerProps getDataPointMarker(int index)
		{
			if (dataPoints == null)
			{
				return null;
			}
			// Null also comes back when no point was stored under that index.
			return (MarkerProps)dataPoints.get(Integer.valueOf(index));
		}

		/// <returns> The 0-based index of this data point. </returns>
		public virtual int getIndex()
		{
			return index;
		}

		static MarkerProps()
		{
			AUTO_SYMBOLS = new string[]
			{
				"diamond",
				"square",
				"triangle",
				"x",
				"star",
				"circle",
				"plus",
				"dash"
			};
		}
	}
}
