// Stand-in (stubs/) for the ChartDirector chart renderer: DataSet, one series of values in a layer with its
// colour, name and symbol; only the members the engine calls.
namespace ChartDirector
{
	public class DataSet
	{
		internal double[] data;
		internal int color = -1;
		internal int edgeColor = -1;
		internal string name;
		internal bool useYAxis2;
		internal int lineWidth = -1;
		internal int symbolSize;
		internal int symbolColor = -1;
		internal DrawArea symbolImage;

		internal DataSet(double[] data, int color, string name)
		{
			this.data = data ?? new double[0];
			this.color = color;
			this.name = name;
		}

		public double getValue(int i)
		{
			return i >= 0 && i < data.Length ? data[i] : Chart.NoValue;
		}

		public int getDataColor()
		{
			return color;
		}

		public void setDataColor(int color)
		{
			this.color = color;
		}

		public void setDataColor(int color, int edgeColor)
		{
			this.color = color;
			this.edgeColor = edgeColor;
		}

		public void setDataName(string name)
		{
			this.name = name;
		}

		public void setUseYAxis2()
		{
			useYAxis2 = true;
		}

		public void setLineWidth(int width)
		{
			lineWidth = width;
		}

		/// <summary>Every symbol is drawn as a square of the given size.</summary>
		public void setDataSymbol(int symbol, int size, int fillColor, int edgeColor)
		{
			symbolSize = size;
			symbolColor = fillColor;
		}

		/// <summary>A symbol from an image file: the stand-in draws a square of the default size.</summary>
		public void setDataSymbol2(string image)
		{
			symbolSize = 7;
		}

		public void setDataSymbol(DrawArea image)
		{
			symbolImage = image;
		}
	}
}
