/*
 * Holds a chart tag as a flat map of string attributes with one set of keys per graph, and puts
 * those attributes into a single naming scheme. The main constructor turns older single-graph
 * attributes (type, orient, data-type, x-value, y-value and others) into graph0 keys. It also
 * rewrites ${row and ${column variables and copies a shared select onto every graph. Type strings
 * of the form base:subtype are parsed by effectiveType, which fills in default subtypes and
 * aliases from static maps built in the static constructor. The per-graph type predicates, the
 * compatibility checks and compatibleGraphGroups all go through effectiveType. textTagInObject
 * copies the tag and strips the copy down with reduceToObjectAttributes before producing its text.
 */
using IKVM.Attributes;
using net.obteren.document.element;
using net.obteren.util;
using System;
using System.Runtime.Serialization;

namespace net.obteren.tags
{
	[Serializable]
	[Implements(new string[] { "java.io.Serializable" })]
	public partial class ChartTag : BaseTag
	{
		// Empty; the static constructor further down does all the static setup.
		public static void __clinit()
		{
		}
		
		// Deletes keys from this tag's attribute map in place: keys starting with layout,
		// PROP_FORMAT or style, and graph keys that are not type, axis, per-data or select keys.
		// Keys of any other form stay. Example: graph0-type, graph0-x-axis and graph1-data0-format
		// stay, while a key such as graph0-title is removed. textTagInObject calls this on a new
		// ChartTag built from this one.
		[LineNumberTable(new byte[]
		{
			162, 138, 124, 108, 108, 127, 8, 102, 130, 109,
			101, 109, 101, 109, 101, 109, 101, 125, 102, 133,
			101
		})]
		public override void reduceToObjectAttributes()
		{
			global::java.util.Iterator iterator = this.attributes.entrySet().iterator();
			while (iterator.hasNext())
			{
				global::java.util.Map.Entry entry = (global::java.util.Map.Entry)iterator.next();
				string text = (string)entry.getKey();
				if (global::java.lang.String.instancehelper_startsWith(text, "layout") || global::java.lang.String.instancehelper_startsWith(text, global::net.obteren.tags.ChartTag.PROP_FORMAT) || global::java.lang.String.instancehelper_startsWith(text, global::net.obteren.tags.ChartTag.PROP_STYLE))
				{
					// Removing through the iterator allows deletion while walking the entry set;
					// removing from the map directly would break the iteration.
					iterator.remove();
				}
				else if (global::java.lang.String.instancehelper_startsWith(text, "graph"))
				{
					// Keys ending in -type or -axis (which also covers -x-axis) and keys shaped
					// like graphN-dataM-anything are kept as they are.
					if (global::java.lang.String.instancehelper_endsWith(text, "-type") || global::java.lang.String.instancehelper_endsWith(text, "-axis") || global::java.lang.String.instancehelper_matches(text, "graph\\d+-data\\d+-.*"))
					{
						continue;
					}
					// Any other graph key survives only if it contains the PROP_SELECT name.
					if (!global::java.lang.String.instancehelper_contains(text, global::java.lang.CharSequence.Cast(global::net.obteren.tags.ChartTag.PROP_SELECT)))
					{
						iterator.remove();
					}
				}
			}
		}
		
		// Splits a type spec into a two-element {base, subtype} array. A null or blank spec gives
		// column:clustered. With no colon, the subtype comes from defaultSubtypeMap; with a colon,
		// the given subtype goes through convertSubtypeAlias. Examples: "bar:standard" gives {bar,
		// clustered}, " scatter " gives {xy, markers}, and "line:stacked" gives {line, stacked}. A
		// base that has no entry in defaultSubtypeMap and no given subtype yields a null subtype.
		[LineNumberTable(new byte[]
		{
			162, 1, 136, 108, 151, 105, 122, 150, 98, 109,
			166, 99, 148, 137
		})]
		public static string[] effectiveType(string typeSpec)
		{
			if (typeSpec != null)
			{
				typeSpec = global::java.lang.String.instancehelper_trim(typeSpec);
			}
			if (typeSpec == null || global::java.lang.String.instancehelper_length(typeSpec) < 1)
			{
				return new string[] { "column", "clustered" };
			}
			// 58 is the character code of ':'. Only the first colon splits the spec, so "pie:a:b"
			// has the subtype "a:b", and "bar:" has an empty, non-null subtype.
			int colonIndex = global::java.lang.String.instancehelper_indexOf(typeSpec, 58);
			string text = ((colonIndex != -1) ? global::java.lang.String.instancehelper_trim(global::java.lang.String.instancehelper_substring(typeSpec, 0, colonIndex)) : global::java.lang.String.instancehelper_trim(typeSpec));
			string givenSubtype = ((colonIndex != -1) ? global::java.lang.String.instancehelper_trim(global::java.lang.String.instancehelper_substring(typeSpec, colonIndex + 1)) : null);
			string baseType = text;
			// Scatter is renamed before the lookups below, so the default and alias maps see xy;
			// that is why bare "scatter" gets the xy default, markers.
			if (global::java.lang.String.instancehelper_equals(global::net.obteren.tags.ChartTag.TYPE_CHART_SCATTER, text))
			{
				baseType = global::net.obteren.tags.ChartTag.TYPE_CHART_XY;
			}
			string subtype;
			if (givenSubtype == null)
			{
				subtype = (string)global::net.obteren.tags.ChartTag.defaultSubtypeMap.get(baseType);
			}
			else
			{
				subtype = global::net.obteren.tags.ChartTag.convertSubtypeAlias(baseType, givenSubtype);
			}
			return new string[] { baseType, subtype };
		}
		
		// True only for base pie with subtype bar or pie-pie. Both parts must already be
		// normalized, as effectiveType returns them, because the comparison is exact.
		[LineNumberTable(704)]
		public static bool isOfPie(string baseType, string subtype)
		{
			return global::java.lang.String.instancehelper_equals(baseType, TYPE_CHART_PIE) && (global::java.lang.String.instancehelper_equals("bar", subtype) || global::java.lang.String.instancehelper_equals(global::net.obteren.tags.ChartTag.SUBTYPE_PIE_PIE, subtype)) ? true : false;
		}
		
		// Looks only at the type of data 0 in graph 0. It is true when that attribute exists and
		// equals date, ignoring case, which is what the constructor writes for a date data-type.
		[LineNumberTable(new byte[] { 163, 101, 109 })]
		public virtual bool isDateBased()
		{
			string text = BaseTag.indexProperty(global::net.obteren.tags.ChartTag.PROP_GRAPH_COORD_TYPE, 0, 0);
			return (this.containsAttribute(text) && global::java.lang.String.instancehelper_equalsIgnoreCase("date", this.getAttribute(text))) ? true : false;
		}
		
		// Compares a whole base:subtype string, such as the output of effectiveTypeStr or
		// chartFullTypeStr, exactly and with case.
		[LineNumberTable(713)]
		public static bool isExploded(string type)
		{
			return (global::java.lang.String.instancehelper_equals(global::net.obteren.tags.ChartTag.FULLTYPE_PIE_EXPLODED, type) || global::java.lang.String.instancehelper_equals(global::net.obteren.tags.ChartTag.FULLTYPE_PIE_3D_EXPLODED, type) || global::java.lang.String.instancehelper_equals(global::net.obteren.tags.ChartTag.FULLTYPE_DOUGHNUT_EXPLODED, type)) ? true : false;
		}
		
		// True for line with standard, stacked or 100-stacked, and for xy with smooth or straight.
		// Every other pair is false, including any other base type.
		[LineNumberTable(new byte[] { 162, 97, 109, 127, 13, 109, 127, 0 })]
		public static bool isMarkersOffType(string baseType, string subtype)
		{
			if (global::java.lang.String.instancehelper_equals("line", baseType))
			{
				if (!global::java.lang.String.instancehelper_equals("standard", subtype) && !global::java.lang.String.instancehelper_equals("stacked", subtype) && !global::java.lang.String.instancehelper_equals("100-stacked", subtype))
				{
					return false;
				}
			}
			else if (global::java.lang.String.instancehelper_equals(global::net.obteren.tags.ChartTag.TYPE_CHART_XY, baseType))
			{
				if (!global::java.lang.String.instancehelper_equals(global::net.obteren.tags.ChartTag.SUBTYPE_XY_SMOOTH, subtype) && !global::java.lang.String.instancehelper_equals(global::net.obteren.tags.ChartTag.SUBTYPE_XY_STRAIGHT, subtype))
				{
					return false;
				}
			}
			else
			{
				return false;
			}
			return true;
		}
		
		// True only for base xy with subtype smooth or markers-smooth.
		[LineNumberTable(737)]
		public static bool isSmoothScatter(string baseType, string subtype)
		{
			return global::java.lang.String.instancehelper_equals(global::net.obteren.tags.ChartTag.TYPE_CHART_XY, baseType) && (global::java.lang.String.instancehelper_equals(global::net.obteren.tags.ChartTag.SUBTYPE_XY_SMOOTH, subtype) || global::java.lang.String.instancehelper_equals(global::net.obteren.tags.ChartTag.SUBTYPE_XY_MARKERS_SMOOTH, subtype)) ? true : false;
		}
		
		// Two graphs are compatible when their base types and subtypes are equal and their y and x
		// axis sides match ignoring case; a null axis counts as left or bottom. Example: (line,
		// line-markers, null, null) and (line, standard, "LEFT", "bottom") are compatible.
		[LineNumberTable(new byte[]
		{
			161, 233, 127, 23, 132, 153, 99, 103, 100, 103,
			99, 103, 100, 103, 153
		})]
		public static bool isGraphCompatible(string baseType0, string subtype0, string yAx0, string xAx0, string baseType1, string subtype1, string yAx1, string xAx1)
		{
			// When one subtype is line-markers and the other standard, subtype0 takes subtype1's
			// value, so that pair counts as the same subtype. Base types must still match below.
			if (global::java.lang.String.instancehelper_equals(subtype0, SUBTYPE_LINE_MARKERS) && global::java.lang.String.instancehelper_equals(subtype1, "standard") || global::java.lang.String.instancehelper_equals(subtype1, SUBTYPE_LINE_MARKERS) && global::java.lang.String.instancehelper_equals(subtype0, "standard"))
			{
				subtype0 = subtype1;
			}
			int sameType = ((!global::java.lang.String.instancehelper_equals(baseType0, baseType1) || !global::java.lang.String.instancehelper_equals(subtype0, subtype1)) ? 0 : 1);
			if (yAx0 == null)
			{
				yAx0 = "left";
			}
			if (yAx1 == null)
			{
				yAx1 = "left";
			}
			if (xAx0 == null)
			{
				xAx0 = "bottom";
			}
			if (xAx1 == null)
			{
				xAx1 = "bottom";
			}
			int sameAxes = ((!global::java.lang.String.instancehelper_equalsIgnoreCase(yAx0, yAx1) || !global::java.lang.String.instancehelper_equalsIgnoreCase(xAx0, xAx1)) ? 0 : 1);
			// sameType and sameAxes are each 0 or 1, so the bitwise AND is nonzero only when both
			// are 1.
			return ((uint)sameType & (uint)sameAxes) != 0;
		}
		
		// Reads the raw type attribute of the given graph and parses it again on every call. A
		// null attribute parses as column:clustered.
		[LineNumberTable(new byte[] { 163, 111, 114 })]
		public virtual string[] chartFullType(int graph)
		{
			string attribute = this.getAttribute(BaseTag.indexProperty(global::net.obteren.tags.ChartTag.PROP_GRAPH_TYPE, graph));
			return global::net.obteren.tags.ChartTag.effectiveType(attribute);
		}
		
		// Returns the trimmed y axis side of the graph. A null or blank value gives left, the same
		// default isGraphCompatible uses.
		[LineNumberTable(new byte[] { 164, 11, 114, 99, 102, 103, 105, 102 })]
		public virtual string getAxisSide(int graph)
		{
			string text = this.getAttribute(BaseTag.indexProperty(global::net.obteren.tags.ChartTag.PROP_GRAPH_AXIS, graph));
			if (text == null)
			{
				return "left";
			}
			text = global::java.lang.String.instancehelper_trim(text);
			if (global::java.lang.String.instancehelper_length(text) < 1)
			{
				return "left";
			}
			return text;
		}
		
		// Returns the trimmed x axis side of the graph. A null or blank value gives bottom,
		// matching isGraphCompatible.
		[LineNumberTable(new byte[] { 164, 26, 114, 99, 102, 103, 105, 102 })]
		public virtual string getXAxisSide(int graph)
		{
			string text = this.getAttribute(BaseTag.indexProperty(global::net.obteren.tags.ChartTag.PROP_GRAPH_XAXIS, graph));
			if (text == null)
			{
				return "bottom";
			}
			text = global::java.lang.String.instancehelper_trim(text);
			if (global::java.lang.String.instancehelper_length(text) < 1)
			{
				return "bottom";
			}
			return text;
		}
		
		// True for area, bar, column, doughnut, line and pie base types. Each test re-parses the
		// type attribute, so one call can parse it up to six times.
		[LineNumberTable(1130)]
		public virtual bool isCategoryType(int index)
		{
			return this.isArea(index) || this.isBar(index) || this.isColumn(index) || this.isDoughnut(index) || this.isLine(index) || this.isPie(index);
		}
		
		[LineNumberTable(1103)]
		public virtual bool isStock(int graph)
		{
			return global::java.lang.String.instancehelper_equals(global::net.obteren.tags.ChartTag.TYPE_CHART_STOCK, this.chartBaseType(graph));
		}
		
		// Index 1 of the effectiveType result; it can be null for a base with no default subtype.
		[LineNumberTable(1022)]
		public virtual string chartSubtype(int graph)
		{
			return this.chartFullType(graph)[1];
		}
		
		// A missing or blank locale attribute returns defaultLocale unchanged; otherwise the
		// trimmed text goes to CharsetTranslate.getLocale.
		[LineNumberTable(new byte[] { 161, 158, 108, 99, 98, 103, 104, 98 })]
		public virtual global::java.util.Locale getLocale(global::java.util.Locale defaultLocale)
		{
			string attribute = this.getAttribute(global::net.obteren.tags.ChartTag.PROP_LOCALE);
			if (attribute == null)
			{
				return defaultLocale;
			}
			string text = global::java.lang.String.instancehelper_trim(attribute);
			if (global::java.lang.String.instancehelper_length(text) == 0)
			{
				return defaultLocale;
			}
			return global::net.obteren.util.CharsetTranslate.getLocale(text);
		}
		
		// Searches the raw type attribute, not the normalized type, for a lowercase "3d" anywhere
		// in it. So "bar:3d-clustered" is true and "pie:3D" is false; a missing attribute is
		// false.
		[LineNumberTable(new byte[] { 164, 1, 108 })]
		public virtual bool is3D(int graph)
		{
			string text = BaseTag.indexProperty(global::net.obteren.tags.ChartTag.PROP_GRAPH_TYPE, graph);
			return this.containsAttribute(text) && global::java.lang.String.instancehelper_indexOf(this.getAttribute(text), "3d") != -1;
		}
		
		// Builds a new attribute map from the attributes read through this.attributes and then
		// replaces this.attributes with it. Old single-graph names are mapped to graph0 keys,
		// while all other names are copied over unchanged. If selfContained and ignoreError are
		// both false, it throws only after the attributes have been rebuilt.
		[LineNumberTable(new byte[]
		{
			158, 199, 68, 172, 102, 99, 126, 110, 110, 174,
			111, 110, 127, 32, 98, 111, 110, 127, 32, 162,
			110, 101, 110, 165, 110, 100, 165, 113, 127, 13,
			123, 124, 113, 118, 110, 118, 110, 113, 118, 113,
			113, 150, 110, 120, 110, 115, 110, 115, 110, 110,
			127, 6, 118, 110, 112, 110, 110, 115, 110, 144,
			107, 165, 99, 116, 168, 108, 110, 116, 114, 255,
			11, 60, 235, 71, 199, 100, 111, 58, 168, 102,
			110
		})]
		public ChartTag(global::java.util.Map map, bool selfContained, bool ignoreError) : base(map, BaseTag.CHART, 0)
		{
			global::java.util.HashMap hashMap = new global::java.util.HashMap();
			string selectValue = null;
			global::java.util.Iterator iterator = this.attributes.entrySet().iterator();
			while (iterator.hasNext())
			{
				global::java.util.Map.Entry entry = (global::java.util.Map.Entry)iterator.next();
				string attrName = (string)entry.getKey();
				string attrValue = (string)entry.getValue();
				// Rewrites every ${row into ${ followed by ROW_VAR, skipping the 5 characters of
				// "${row". For example, "${row.name}" becomes "${series.name}". The loop ends
				// because the replacement no longer contains ${row.
				while (global::java.lang.String.instancehelper_indexOf(attrValue, "${row") != -1)
				{
					int rowPos = global::java.lang.String.instancehelper_indexOf(attrValue, "${row");
					attrValue = new global::java.lang.StringBuilder().append(global::java.lang.String.instancehelper_substring(attrValue, 0, rowPos)).append("${").append(global::net.obteren.tags.ChartTag.ROW_VAR).append(global::java.lang.String.instancehelper_substring(attrValue, rowPos + 5)).toString();
				}
				// Same rewrite for ${column, whose 8 characters are replaced, so "${column.x}"
				// becomes "${data.x}".
				while (global::java.lang.String.instancehelper_indexOf(attrValue, "${column") != -1)
				{
					int columnPos = global::java.lang.String.instancehelper_indexOf(attrValue, "${column");
					attrValue = new global::java.lang.StringBuilder().append(global::java.lang.String.instancehelper_substring(attrValue, 0, columnPos)).append("${").append(global::net.obteren.tags.ChartTag.COLUMN_VAR).append(global::java.lang.String.instancehelper_substring(attrValue, columnPos + 8)).toString();
				}
				// orient is not copied over; it is read directly from this.attributes while the
				// type attribute is converted. layout is dropped as well.
				if (global::java.lang.String.instancehelper_equals(attrName, global::net.obteren.tags.ChartTag.V4PROP_ORIENT))
				{
					continue;
				}
				if (global::java.lang.String.instancehelper_equals(attrName, "layout"))
				{
					continue;
				}
				// The shared select is held back and written per graph once the graph count is
				// known.
				if (global::java.lang.String.instancehelper_equals(attrName, global::net.obteren.tags.ChartTag.PROP_SELECT))
				{
					selectValue = attrValue;
				}
				else if (global::java.lang.String.instancehelper_equals(attrName, "type"))
				{
					// The old type and orient become graph0's type. If convertV4Type knows no
					// match, the null it returns is stored under that key.
					string orient = (this.attributes.containsKey(global::net.obteren.tags.ChartTag.V4PROP_ORIENT) ? ((string)this.attributes.get(global::net.obteren.tags.ChartTag.V4PROP_ORIENT)) : null);
					hashMap.put(BaseTag.indexProperty(global::net.obteren.tags.ChartTag.PROP_GRAPH_TYPE, 0), global::net.obteren.tags.ChartTag.convertV4Type(attrValue, orient));
					// Pie charts get a numeric first data column.
					if (global::java.lang.String.instancehelper_equals(attrValue, global::net.obteren.tags.ChartTag.TYPEV4_PIE) || global::java.lang.String.instancehelper_equals(attrValue, global::net.obteren.tags.ChartTag.TYPEV4_PIE3D))
					{
						hashMap.put("graph0-data0-type", "number");
					}
				}
				else if (global::java.lang.String.instancehelper_equals(attrName, "data-type"))
				{
					// CATEGORY makes data 1 numeric; XY makes data 0 and data 1 numeric; TYPE_DATE
					// makes data 0 a date and data 1 a number. Any other value adds nothing.
					if (global::java.lang.String.instancehelper_equals(attrValue, "CATEGORY"))
					{
						hashMap.put("graph0-data1-type", "number");
					}
					else if (global::java.lang.String.instancehelper_equals(attrValue, "XY"))
					{
						hashMap.put("graph0-data0-type", "number");
						hashMap.put("graph0-data1-type", "number");
					}
					else if (global::java.lang.String.instancehelper_equals(attrValue, global::net.obteren.tags.ChartTag.TYPE_DATE))
					{
						hashMap.put("graph0-data0-type", "date");
						hashMap.put("graph0-data1-type", "number");
					}
				}
				else if (global::java.lang.String.instancehelper_equals(attrName, "date"))
				{
					// The date value is stored lowercased.
					hashMap.put("graph0-data0-date", global::java.lang.String.instancehelper_toLowerCase(attrValue));
				}
				else if (global::java.lang.String.instancehelper_equals(attrName, "row-title"))
				{
					// row-title becomes the series select of graph 0.
					hashMap.put("graph0-series-select", attrValue);
				}
				else if (global::java.lang.String.instancehelper_equals(attrName, "column-select"))
				{
					// column-select becomes the rows select of graph 0.
					hashMap.put("graph0-rows-select", attrValue);
				}
				else if (global::java.lang.String.instancehelper_equals(attrName, "x-value"))
				{
					hashMap.put("graph0-data0-select", attrValue);
					// x-value marks data 0 as a number only when no type has been set for it yet
					// and the tag has no y-value at all.
					if (!hashMap.containsKey("graph0-data0-type") && !this.attributes.containsKey("y-value"))
					{
						hashMap.put("graph0-data0-type", "number");
					}
				}
				else if (global::java.lang.String.instancehelper_equals(attrName, "x-format"))
				{
					hashMap.put("graph0-data0-format", attrValue);
				}
				else if (global::java.lang.String.instancehelper_equals(attrName, "y-value"))
				{
					// y-value always makes data 1 numeric.
					hashMap.put("graph0-data1-select", attrValue);
					hashMap.put("graph0-data1-type", "number");
				}
				else if (global::java.lang.String.instancehelper_equals(attrName, "y-format"))
				{
					hashMap.put("graph0-data1-format", attrValue);
				}
				else
				{
					// Any other name, including keys that already follow the graph scheme, is
					// copied as it is.
					hashMap.put(attrName, attrValue);
				}
			}
			int numGraphs;
			// Counts type keys at consecutive indices starting from 0 and stops at the first gap.
			// With graph0-type and graph2-type present, the count is 1.
			for (numGraphs = 0; this.containsAttribute(BaseTag.indexProperty(global::net.obteren.tags.ChartTag.PROP_GRAPH_TYPE, numGraphs)); numGraphs++)
			{
			}
			for (int i = 0; i < numGraphs; i++)
			{
				string typeKey = BaseTag.indexProperty(global::net.obteren.tags.ChartTag.PROP_GRAPH_TYPE, i);
				string graphType = (string)this.attributes.get(typeKey);
				// A "scatter:" prefix, 8 characters long, becomes "xy:", which overwrites the copy
				// made in the loop. For example, "scatter:smooth" becomes "xy:smooth". A bare
				// "scatter" is left for effectiveType to map.
				if (graphType != null && global::java.lang.String.instancehelper_startsWith(graphType, "scatter:"))
				{
					hashMap.put(typeKey, new global::java.lang.StringBuilder().append("xy:").append(global::java.lang.String.instancehelper_substring(graphType, 8)).toString());
				}
			}
			this.attributes = hashMap;
			if (selectValue != null)
			{
				// The select is written for at least one graph. With 0 graphs it sets
				// graph0-select; with 2 graphs it sets graph0-select and graph1-select.
				for (int i = 0; i < global::java.lang.Math.max(1, numGraphs); i++)
				{
					this.attributes.put(BaseTag.indexProperty(global::net.obteren.tags.ChartTag.PROP_GRAPH_SELECT, i), selectValue);
				}
			}
			if (!selfContained && !ignoreError)
			{
				throw new global::net.obteren.tags.TagException(global::net.obteren.tags.TagException.NOT_SELF_CONTAINED, this);
			}
		}
		
		// Copy constructor; duplicate and textTagInObject use it.
		[LineNumberTable(new byte[] { 162, 115, 105 })]
		public ChartTag(global::net.obteren.tags.ChartTag src) : base(src)
		{
		}
		
		// Counts select keys, not type keys, at consecutive indices starting from 0. A graph
		// without a select key ends the count there, even if later graphs have one.
		[LineNumberTable(new byte[] { 163, 86, 98, 115, 102 })]
		public virtual int getNumGraphs()
		{
			int i;
			for (i = 0; this.containsAttribute(BaseTag.indexProperty(global::net.obteren.tags.ChartTag.PROP_GRAPH_SELECT, i)); i++)
			{
			}
			return i;
		}
		
		// Reads both graphs' normalized types and raw axis attributes; the string overload turns
		// null axes into left and bottom.
		[LineNumberTable(new byte[]
		{
			161, 182, 104, 136, 114, 114, 115, 147
		})]
		public static bool isGraphCompatible(global::net.obteren.tags.ChartTag tag0, int graphInd0, global::net.obteren.tags.ChartTag tag1, int graphInd1)
		{
			string[] fullType0 = tag0.chartFullType(graphInd0);
			string[] fullType1 = tag1.chartFullType(graphInd1);
			string axis0 = tag0.getAttribute(BaseTag.indexProperty(global::net.obteren.tags.ChartTag.PROP_GRAPH_AXIS, graphInd0));
			string axis1 = tag1.getAttribute(BaseTag.indexProperty(global::net.obteren.tags.ChartTag.PROP_GRAPH_AXIS, graphInd1));
			string xAxis0 = tag0.getAttribute(BaseTag.indexProperty(global::net.obteren.tags.ChartTag.PROP_GRAPH_XAXIS, graphInd0));
			string xAxis1 = tag1.getAttribute(BaseTag.indexProperty(global::net.obteren.tags.ChartTag.PROP_GRAPH_XAXIS, graphInd1));
			return global::net.obteren.tags.ChartTag.isGraphCompatible(fullType0[0], fullType0[1], axis0, xAxis0, fullType1[0], fullType1[1], axis1, xAxis1);
		}
		
		// Looks up the key "base:subtype". Only bar:standard and column:standard have aliases,
		// both mapping to clustered; any other pair keeps its subtype. For example, ("bar",
		// "standard") gives clustered.
		[LineNumberTable(new byte[] { 162, 40, 127, 2, 109, 113 })]
		public static string convertSubtypeAlias(string baseType, string subtype)
		{
			string @string = new global::java.lang.StringBuilder().append(baseType).append(":").append(subtype).toString();
			if (global::net.obteren.tags.ChartTag.subtypeAliasMap.containsKey(@string))
			{
				return (string)global::net.obteren.tags.ChartTag.subtypeAliasMap.get(@string);
			}
			return subtype;
		}
		
		// BAR and BAR3D are looked up with the orient value appended. For example, BAR with
		// horizontal maps through "BARhorizontal" to bar, and BAR3D with vertical maps to
		// column:3d-clustered. BAR with a null orient, or any orient other than horizontal or
		// vertical, finds no key and returns null, as does any unknown type.
		[LineNumberTable(new byte[]
		{
			162, 62, 98, 112, 119, 109, 130
		})]
		public static string convertV4Type(string v4type, string v4Orient)
		{
			string text = v4type;
			if ((global::java.lang.String.instancehelper_equals(global::net.obteren.tags.ChartTag.TYPEV4_BAR, v4type) || global::java.lang.String.instancehelper_equals(global::net.obteren.tags.ChartTag.TYPEV4_BAR3D, v4type)) && v4Orient != null)
			{
				text = new global::java.lang.StringBuilder().append(text).append(v4Orient).toString();
			}
			if (!global::net.obteren.tags.ChartTag.v4TypeMap.containsKey(text))
			{
				return null;
			}
			return (string)global::net.obteren.tags.ChartTag.v4TypeMap.get(text);
		}
		
		// Index 0 of the effectiveType result for the graph.
		[LineNumberTable(1013)]
		public virtual string chartBaseType(int graph)
		{
			return this.chartFullType(graph)[0];
		}
		
		[LineNumberTable(1031)]
		public virtual bool isArea(int graph)
		{
			return global::java.lang.String.instancehelper_equals(global::net.obteren.tags.ChartTag.TYPE_CHART_AREA, this.chartBaseType(graph));
		}
		
		[LineNumberTable(1040)]
		public virtual bool isBar(int graph)
		{
			return global::java.lang.String.instancehelper_equals("bar", this.chartBaseType(graph));
		}
		
		[LineNumberTable(1058)]
		public virtual bool isColumn(int graph)
		{
			return global::java.lang.String.instancehelper_equals("column", this.chartBaseType(graph));
		}
		
		[LineNumberTable(1067)]
		public virtual bool isDoughnut(int graph)
		{
			return global::java.lang.String.instancehelper_equals(global::net.obteren.tags.ChartTag.TYPE_CHART_DOUGHNUT, this.chartBaseType(graph));
		}
		
		[LineNumberTable(1076)]
		public virtual bool isLine(int graph)
		{
			return global::java.lang.String.instancehelper_equals("line", this.chartBaseType(graph));
		}
		
		[LineNumberTable(1085)]
		public virtual bool isPie(int graph)
		{
			return global::java.lang.String.instancehelper_equals(global::net.obteren.tags.ChartTag.TYPE_CHART_PIE, this.chartBaseType(graph));
		}
		
		// Returns the stored type of one data coordinate of a graph, or category when that
		// attribute is absent.
		[LineNumberTable(new byte[] { 164, 42, 109, 105, 106 })]
		public virtual string getDataType(int graph, int coord)
		{
			string text = BaseTag.indexProperty(global::net.obteren.tags.ChartTag.PROP_GRAPH_COORD_TYPE, graph, coord);
			if (this.containsAttribute(text))
			{
				return this.getAttribute(text);
			}
			return "category";
		}
		
		// Both arguments are ignored; the result is always a copy made by the copy constructor.
		[LineNumberTable(898)]
		public virtual global::net.obteren.tags.ChartTag duplicate(int copyProps, int copyBody)
		{
			return new global::net.obteren.tags.ChartTag(this);
		}
		
		public override bool isControl()
		{
			return false;
		}
		
		// Groups graphs greedily in index order. Each graph not yet taken starts a group and pulls
		// in every later graph compatible with it. Example: graphs 0 column, 1 line and 2 column
		// give the groups [0, 2] and [1].
		[LineNumberTable(new byte[]
		{
			161, 194, 103, 102, 102, 105, 110, 133, 103, 110,
			106, 108, 111, 238, 61, 232, 70, 233, 52, 233,
			78
		})]
		public static global::java.util.LinkedList compatibleGraphGroups(global::net.obteren.tags.ChartTag tag)
		{
			int numGraphs = tag.getNumGraphs();
			global::java.util.HashSet takenGraphs = new global::java.util.HashSet();
			global::java.util.LinkedList graphGroups = new global::java.util.LinkedList();
			for (int i = 0; i < numGraphs; i++)
			{
				if (!takenGraphs.contains(global::java.lang.Integer.valueOf(i)))
				{
					global::java.util.LinkedList graphGroup = new global::java.util.LinkedList();
					graphGroup.add(global::java.lang.Integer.valueOf(i));
					// Each candidate is tested against graph i, the first member of the group, not
					// against every member added so far.
					for (int j = i + 1; j < numGraphs; j++)
					{
						if (global::net.obteren.tags.ChartTag.isGraphCompatible(tag, i, tag, j))
						{
							graphGroup.add(global::java.lang.Integer.valueOf(j));
							// Graph i itself is not marked as taken, because the outer loop never
							// comes back to it.
							takenGraphs.add(global::java.lang.Integer.valueOf(j));
						}
					}
					graphGroups.add(graphGroup);
				}
			}
			return graphGroups;
		}
		
		// Joins the normalized parts with a colon; for example, a blank spec gives
		// "column:clustered".
		[LineNumberTable(new byte[] { 162, 29, 103 })]
		public static string effectiveTypeStr(string typeSpec)
		{
			string[] array = global::net.obteren.tags.ChartTag.effectiveType(typeSpec);
			return new global::java.lang.StringBuilder().append(array[0]).append(":").append(array[1]).toString();
		}
		
		// An exact, case-sensitive check against the old type names, so "BAR" matches and "bar"
		// does not.
		[LineNumberTable(678)]
		public static bool isV4Type(string type)
		{
			return global::net.obteren.tags.ChartTag.v4Types.contains(type);
		}
		
		// Builds the object form from a reduced copy, so this tag's own attributes are left as
		// they are.
		[LineNumberTable(new byte[] { 162, 126, 103, 102 })]
		public override string textTagInObject()
		{
			global::net.obteren.tags.ChartTag chartTag = new global::net.obteren.tags.ChartTag(this);
			chartTag.reduceToObjectAttributes();
			return chartTag.getFullTag();
		}
		
		// Returns a fixed key, the select key of graph 0.
		protected internal virtual string getModeText()
		{
			return "graph0-select";
		}
		
		// Uses "<wr:chart" as the opening and CHART as the type, and passes its flag through to
		// toTagText.
		[LineNumberTable(912)]
		protected internal override string toText(bool obfuscatePasswords)
		{
			return this.toTagText("<wr:chart", BaseTag.CHART, true, obfuscatePasswords);
		}
		
		public override string tagNodeName()
		{
			return "Chart";
		}
		
		// Uses "[chart]" as the display text for every type.
		[LineNumberTable(931)]
		public override string toDisplay(int type)
		{
			return this.toDisplay(type, "[chart]");
		}
		
		public override int getXmlType()
		{
			return BaseTag.CHART;
		}
		
		// Always the same empty tag text, whatever the attributes.
		public override string toString()
		{
			return "<wr:chart />";
		}
		
		// Same joining as effectiveTypeStr, applied to the given graph's type attribute.
		[LineNumberTable(new byte[] { 163, 121, 104 })]
		public virtual string chartFullTypeStr(int graph)
		{
			string[] array = this.chartFullType(graph);
			return new global::java.lang.StringBuilder().append(array[0]).append(":").append(array[1]).toString();
		}
		
		[LineNumberTable(1049)]
		public virtual bool isBubble(int graph)
		{
			return global::java.lang.String.instancehelper_equals(global::net.obteren.tags.ChartTag.TYPE_CHART_BUBBLE, this.chartBaseType(graph));
		}
		
		[LineNumberTable(1094)]
		public virtual bool isRadar(int graph)
		{
			return global::java.lang.String.instancehelper_equals(global::net.obteren.tags.ChartTag.TYPE_CHART_RADAR, this.chartBaseType(graph));
		}
		
		[LineNumberTable(1112)]
		public virtual bool isSurface(int graph)
		{
			return global::java.lang.String.instancehelper_equals(global::net.obteren.tags.ChartTag.TYPE_CHART_SURFACE, this.chartBaseType(graph));
		}
		
		[LineNumberTable(1121)]
		public virtual bool isXY(int graph)
		{
			return global::java.lang.String.instancehelper_equals(global::net.obteren.tags.ChartTag.TYPE_CHART_XY, this.chartBaseType(graph));
		}
		
		// Finds the data type shown on an axis: 0 is bottom using data 0, 1 is left using data 1,
		// and 2 is right using data 1. The first graph whose y or x axis side equals that side,
		// with exact case, supplies the type. Example: if graph 1 uses the right axis, axis 2
		// returns graph 1's data-1 type.
		[LineNumberTable(new byte[]
		{
			164, 56, 127, 2, 181, 139, 126, 226, 61, 230,
			71
		})]
		public virtual string getDataType(int axis)
		{
			// Only 0, 1 and 2 are valid; any other value is outside both arrays.
			string axisSide = (new string[] { "bottom", "left", "right" })[axis];
			int dataColumn = (new int[] { 0, 1, 1 })[axis];
			int i;
			// getNumGraphs is counted again on each pass of the loop.
			for (i = 0; i < this.getNumGraphs(); i++)
			{
				if (global::java.lang.String.instancehelper_equals(axisSide, this.getAxisSide(i)))
				{
					break;
				}
				if (global::java.lang.String.instancehelper_equals(axisSide, this.getXAxisSide(i)))
				{
					break;
				}
			}
			// If no graph matches, i equals the graph count. That index normally has no type
			// attribute, so the result is category.
			return this.getDataType(i, dataColumn);
		}
		
		// Splits "name:value" pairs on ';' and cuts each token at its first colon, trimming both
		// sides. For example, "color: red;width:2" gives {color, red} and {width, 2}.
		// StringTokenizer skips empty tokens, so ";;" adds no pair. A token with no colon makes
		// substring throw.
		[LineNumberTable(new byte[]
		{
			164, 73, 102, 108, 104, 103, 105, 127, 15, 98
		})]
		public static string[][] BreakOutPairs(string props)
		{
			global::java.util.ArrayList arrayList = new global::java.util.ArrayList();
			global::java.util.StringTokenizer stringTokenizer = new global::java.util.StringTokenizer(props, ";");
			while (stringTokenizer.hasMoreElements())
			{
				string @string = stringTokenizer.nextToken();
				int colonIndex = global::java.lang.String.instancehelper_indexOf(@string, 58);
				arrayList.add(new string[]
				{
					global::java.lang.String.instancehelper_trim(global::java.lang.String.instancehelper_substring(@string, 0, colonIndex)),
					global::java.lang.String.instancehelper_trim(global::java.lang.String.instancehelper_substring(@string, colonIndex + 1))
				});
			}
			return (string[][])arrayList.toArray(new string[0][]);
		}
		
		// Fills the four lookup tables once, before any static method runs; effectiveType,
		// convertSubtypeAlias, convertV4Type and isV4Type depend on them.
		[LineNumberTable(new byte[]
		{
			159, 53, 165, 106, 234, 160, 91, 106, 234, 94,
			117, 149, 117, 117, 117, 117, 117, 117, 117, 117,
			117, 117, 149, 112, 112, 112, 112, 112, 112, 144,
			117, 117, 117, 117, 117, 117, 117, 117, 117
		})]
		static ChartTag()
		{
			// Runs the base class's static setup first.
			BaseTag.__clinit();
			global::net.obteren.tags.ChartTag.subtypeAliasMap = new global::java.util.HashMap();
			global::net.obteren.tags.ChartTag.defaultSubtypeMap = new global::java.util.HashMap();
			global::net.obteren.tags.ChartTag.v4Types = new global::java.util.ArrayList();
			global::net.obteren.tags.ChartTag.v4TypeMap = new global::java.util.HashMap();
			// Keys are full base:subtype strings; only these two subtypes are aliased.
			global::net.obteren.tags.ChartTag.subtypeAliasMap.put(global::net.obteren.tags.ChartTag.FULLTYPE_BAR_STANDARD, "clustered");
			global::net.obteren.tags.ChartTag.subtypeAliasMap.put(global::net.obteren.tags.ChartTag.FULLTYPE_COL_STANDARD, "clustered");
			// Subtype used when a type spec names only a base; the base names here are those
			// effectiveType produces, so scatter appears only as xy.
			global::net.obteren.tags.ChartTag.defaultSubtypeMap.put(global::net.obteren.tags.ChartTag.TYPE_CHART_AREA, "standard");
			global::net.obteren.tags.ChartTag.defaultSubtypeMap.put("bar", "clustered");
			global::net.obteren.tags.ChartTag.defaultSubtypeMap.put(global::net.obteren.tags.ChartTag.TYPE_CHART_BUBBLE, "standard");
			global::net.obteren.tags.ChartTag.defaultSubtypeMap.put("column", "clustered");
			global::net.obteren.tags.ChartTag.defaultSubtypeMap.put(global::net.obteren.tags.ChartTag.TYPE_CHART_DOUGHNUT, "standard");
			global::net.obteren.tags.ChartTag.defaultSubtypeMap.put("line", "standard");
			global::net.obteren.tags.ChartTag.defaultSubtypeMap.put(global::net.obteren.tags.ChartTag.TYPE_CHART_PIE, "standard");
			global::net.obteren.tags.ChartTag.defaultSubtypeMap.put(global::net.obteren.tags.ChartTag.TYPE_CHART_RADAR, "standard");
			global::net.obteren.tags.ChartTag.defaultSubtypeMap.put(global::net.obteren.tags.ChartTag.TYPE_CHART_STOCK, global::net.obteren.tags.ChartTag.SUBTYPE_STOCK_HLC);
			global::net.obteren.tags.ChartTag.defaultSubtypeMap.put(global::net.obteren.tags.ChartTag.TYPE_CHART_SURFACE, "standard");
			global::net.obteren.tags.ChartTag.defaultSubtypeMap.put(global::net.obteren.tags.ChartTag.TYPE_CHART_XY, "markers");
			// The seven old type names recognized by isV4Type.
			global::net.obteren.tags.ChartTag.v4Types.add(global::net.obteren.tags.ChartTag.TYPEV4_AREA);
			global::net.obteren.tags.ChartTag.v4Types.add(global::net.obteren.tags.ChartTag.TYPEV4_BAR);
			global::net.obteren.tags.ChartTag.v4Types.add(global::net.obteren.tags.ChartTag.TYPEV4_BAR3D);
			global::net.obteren.tags.ChartTag.v4Types.add(global::net.obteren.tags.ChartTag.TYPEV4_LINE);
			global::net.obteren.tags.ChartTag.v4Types.add(global::net.obteren.tags.ChartTag.TYPEV4_LINE3D);
			global::net.obteren.tags.ChartTag.v4Types.add(global::net.obteren.tags.ChartTag.TYPEV4_PIE);
			global::net.obteren.tags.ChartTag.v4Types.add(global::net.obteren.tags.ChartTag.TYPEV4_PIE3D);
			global::net.obteren.tags.ChartTag.v4TypeMap.put(global::net.obteren.tags.ChartTag.TYPEV4_AREA, global::net.obteren.tags.ChartTag.TYPE_CHART_AREA);
			// BAR and BAR3D keys carry the orient suffix added in convertV4Type; the other old
			// types are keyed by name alone.
			global::net.obteren.tags.ChartTag.v4TypeMap.put("BARhorizontal", "bar");
			global::net.obteren.tags.ChartTag.v4TypeMap.put("BARvertical", "column");
			global::net.obteren.tags.ChartTag.v4TypeMap.put("BAR3Dhorizontal", global::net.obteren.tags.ChartTag.FULLTYPE_BAR_3D_CLUSTERED);
			global::net.obteren.tags.ChartTag.v4TypeMap.put("BAR3Dvertical", global::net.obteren.tags.ChartTag.FULLTYPE_COL_3D_CLUSTERED);
			global::net.obteren.tags.ChartTag.v4TypeMap.put(global::net.obteren.tags.ChartTag.TYPEV4_LINE, "line");
			global::net.obteren.tags.ChartTag.v4TypeMap.put(global::net.obteren.tags.ChartTag.TYPEV4_LINE3D, global::net.obteren.tags.ChartTag.FULLTYPE_LINE_3D_STANDARD);
			global::net.obteren.tags.ChartTag.v4TypeMap.put(global::net.obteren.tags.ChartTag.TYPEV4_PIE, global::net.obteren.tags.ChartTag.TYPE_CHART_PIE);
			global::net.obteren.tags.ChartTag.v4TypeMap.put(global::net.obteren.tags.ChartTag.TYPEV4_PIE3D, global::net.obteren.tags.ChartTag.FULLTYPE_PIE_3D_STANDARD);
		}
		
		// Deserialization constructor; restoring state is left to the base class.
		[HideFromJava]
		protected ChartTag(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		// Attribute names; {0} is the graph index and {1} the data (coordinate) index.
		public const string PROP_GRAPH_TYPE = "graph{0}-type";

		public const string PROP_GRAPH_SELECT = "graph{0}-select";

		public const string PROP_GRAPH_AXIS = "graph{0}-axis";

		public const string PROP_GRAPH_XAXIS = "graph{0}-x-axis";

		public const string PROP_GRAPH_COORD_TYPE = "graph{0}-data{1}-type";

		public const string PROP_STYLE = "style";

		// The loop variables of a chart's series and data selects.
		public const string ROW_VAR = "series";

		public const string COLUMN_VAR = "data";

		// Chart types ("base:subtype") and subtypes.
		public const string TYPE_CHART_AREA = "area";

		public const string TYPE_CHART_BUBBLE = "bubble";

		public const string TYPE_CHART_DOUGHNUT = "doughnut";

		public const string TYPE_CHART_PIE = "pie";

		public const string TYPE_CHART_RADAR = "radar";

		public const string TYPE_CHART_STOCK = "stock";

		public const string TYPE_CHART_SURFACE = "surface";

		public const string TYPE_CHART_XY = "xy";

		// effectiveType and the constructor rename this base to xy.
		public const string TYPE_CHART_SCATTER = "scatter";

		// isGraphCompatible treats this subtype as equal to standard.
		public const string SUBTYPE_LINE_MARKERS = "line-markers";

		public const string SUBTYPE_PIE_PIE = "pie-pie";

		public const string SUBTYPE_STOCK_HLC = "hlc";

		public const string SUBTYPE_XY_SMOOTH = "smooth";

		public const string SUBTYPE_XY_STRAIGHT = "straight";

		public const string SUBTYPE_XY_MARKERS_SMOOTH = "markers-smooth";

		public const string FULLTYPE_BAR_STANDARD = "bar:standard";

		public const string FULLTYPE_COL_STANDARD = "column:standard";

		public const string FULLTYPE_BAR_3D_CLUSTERED = "bar:3d-clustered";

		public const string FULLTYPE_COL_3D_CLUSTERED = "column:3d-clustered";

		public const string FULLTYPE_LINE_3D_STANDARD = "line:3d-standard";

		public const string FULLTYPE_PIE_3D_STANDARD = "pie:3d-standard";

		public const string FULLTYPE_PIE_EXPLODED = "pie:exploded";

		public const string FULLTYPE_PIE_3D_EXPLODED = "pie:3d-exploded";

		public const string FULLTYPE_DOUGHNUT_EXPLODED = "doughnut:exploded";

		// The "type" and "orient" attributes of version 2 charts.
		public const string V4PROP_ORIENT = "orient";

		public const string TYPEV4_AREA = "AREA";

		public const string TYPEV4_BAR = "BAR";

		public const string TYPEV4_BAR3D = "BAR3D";

		public const string TYPEV4_LINE = "LINE";

		public const string TYPEV4_LINE3D = "LINE3D";

		public const string TYPEV4_PIE = "PIE";

		public const string TYPEV4_PIE3D = "PIE3D";

		// Maps "base:subtype" keys to replacement subtypes; read by convertSubtypeAlias.
		private static readonly global::java.util.HashMap subtypeAliasMap;

		// Maps a base type to its default subtype; read by effectiveType when a spec has no colon.
		private static readonly global::java.util.HashMap defaultSubtypeMap;

		// Old type names checked by isV4Type.
		private static readonly global::java.util.ArrayList v4Types;

		// Maps old type names, with an orient suffix for BAR and BAR3D, to the new type strings;
		// read by convertV4Type.
		private static readonly global::java.util.HashMap v4TypeMap;
	}
}
