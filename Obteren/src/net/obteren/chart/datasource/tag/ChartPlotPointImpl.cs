/*
 * Holds one chart data point as an array of column values copied from a list, plus optional up and
 * down error values and a color. The constructor copies the list into the data array and trims its
 * string values. Typed getters then read a position and convert it: getNumber parses non-numeric
 * values through ChartDataImpl.stringToNumber, and getDouble and getLong build on getNumber.
 * Points order by their numeric values position by position, starting at index 1, and this is the
 * natural order used when an array of them is sorted. The color field is written from outside, by
 * ChartSeriesImpl.setPtColors, not by the constructor.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.util;
using net.obteren.env;
using net.obteren.util.datetime;

namespace net.obteren.chart.datasource.tag
{
	[Implements(new string[]
	{
		"net.obteren.chart.datasource.IChartPlotPoint",
		"java.lang.Comparable"
	})]
	internal class ChartPlotPointImpl : Object, IChartPlotPoint, Comparable
	{
		[LineNumberTable(new byte[]
		{
			88,
			108,
			111,
			26,
			166
		}), MethodImpl(MethodImplOptions.NoInlining)]
		private void trimStrings()
		{
			// Only string elements are replaced, in place, so "  East " becomes "East", while
			// numbers, dates and nulls stay as they are.
			for (int i = 0; i < data.Length; i++)
			{
				if (data[i] is string)
				{
					data[i] = java.lang.String.instancehelper_trim((string)data[i]);
				}
			}
		}

		public virtual object getObject(int pos)
		{
			// A position at or past the end reads as null, so getNumber, getType and getDate see a
			// missing column as a null value.
			if (pos >= data.Length)
			{
				return null;
			}
			return data[pos];
		}

		public virtual Number getNumber(int pos)
		{
			object @object = getObject(pos);
			// Null and Number values pass straight through; any other value is turned into text
			// and parsed, so the string "12.5" becomes a Number.
			if (@object == null || (@object is Number))
			{
				return (Number)@object;
			}
			return ChartDataImpl.stringToNumber(@object.ToString());
		}

		[LineNumberTable(new byte[]
		{
			159,
			187,
			104
		}), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int getType(int pos)
		{
			object @object = getObject(pos);
			if (@object is string)
			{
				return ChartColumnMetaData.DATA_TYPE_STRING;
			}
			if (@object is Number)
			{
				return ChartColumnMetaData.DATA_TYPE_NUMBER;
			}
			if (!(@object is Date))
			{
				return ChartColumnMetaData.DATA_TYPE_DATE;
			}
			return ChartColumnMetaData.DATA_TYPE_DATE;
		}

		[LineNumberTable(new byte[]
		{
			15,
			106,
			134
		}), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getString(int pos)
		{
			// A null value reads as the empty string; unlike getObject, this indexes data
			// directly.
			if (data[pos] == null)
			{
				return "";
			}
			return data[pos].ToString();
		}

		[LineNumberTable(72), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isNull(int pos)
		{
			return this.data[pos] == null;
		}

		[LineNumberTable(83), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual double getDouble(int pos)
		{
			return this.getNumber(pos).doubleValue();
		}

		[LineNumberTable(88), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual long getLong(int pos)
		{
			return this.getNumber(pos).longValue();
		}

		[LineNumberTable(92), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual IxriZa getDate(int pos)
		{
			// The raw value, which is null past the end, goes to IxriZa.parse unchanged.
			return IxriZa.parse(this.getObject(pos));
		}

		[LineNumberTable(96)]
		public virtual int getLength()
		{
			return this.data.Length;
		}

		int System.IComparable.CompareTo(object paramObject)
		{
			return this.compareTo(paramObject);
		}

		[LineNumberTable(new byte[]
		{
			98,
			102,
			108,
			63,
			25,
			134,
			111
		}), MethodImpl(MethodImplOptions.NoInlining)]
		public override string toString()
		{
			StringBuilder stringBuilder = new StringBuilder();
			for (int i = 0; i < data.Length; i++)
			{
				// Each element is written as "index:value,", so data {"A", 3} builds "0:A,1:3,",
				// and the next line drops the trailing comma to give "0:A,1:3".
				stringBuilder.append(new StringBuilder().append(i).append(":").append(data[i]).append(",").toString());
			}
			stringBuilder.deleteCharAt(stringBuilder.length() - 1);
			return stringBuilder.ToString();
		}

		[LineNumberTable(new byte[]
		{
			69,
			104,
			98,
			103,
			116,
			105,
			126,
			101,
			130,
			127,
			8,
			104,
			98,
			104,
			226,
			55,
			233,
			75
		}), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int compareTo(object obj)
		{
			// An argument of any other type compares as equal.
			if (!(obj is ChartPlotPointImpl))
			{
				return 0;
			}
			ChartPlotPointImpl chartPlotPointImpl = (ChartPlotPointImpl)obj;
			// Only positions both points have are compared, and position 0 is skipped because the
			// loop starts at 1. For example, {x,2,5} against {y,2,7} ties at position 1 and gives
			// -1 at position 2.
			int sharedLength = Math.min(data.Length, chartPlotPointImpl.data.Length);
			int i = 1;
			while (i < sharedLength)
			{
				// A non-number at a compared position ends the comparison with 0.
				if (!(data[i] is Number) || !(chartPlotPointImpl.data[i] is Number))
				{
					TRAP.trap();
					return 0;
				}
				double diff = (double)(((Number)data[i]).doubleValue() - ((Number)chartPlotPointImpl.data[i]).doubleValue());
				if (diff < 0.0)
				{
					return -1;
				}
				if (diff > 0.0)
				{
					return 1;
				}
				i++;
			}
			return 0;
		}

		[LineNumberTable(new byte[]
		{
			159,
			171,
			104,
			119,
			198,
			103,
			103
		}), MethodImpl(MethodImplOptions.NoInlining)]
		public ChartPlotPointImpl(List paramList, Double paramDouble1, Double paramDouble2)
		{
			// The list is copied into a new array before trimming, so trimming replaces elements
			// of the array and leaves the list unchanged; the error values are stored as given and
			// may be null.
			data = paramList.toArray(new object[paramList.size()]);
			trimStrings();
			errUp = paramDouble1;
			errDown = paramDouble2;
		}

		public virtual Integer getColor()
		{
			return color;
		}

		public virtual Double getErrUp()
		{
			return errUp;
		}

		public virtual Double getErrDown()
		{
			return errDown;
		}

		internal object[] data;

		internal Integer color;

		private Double errUp;

		private Double errDown;
	}
}
