// Stand-in (stubs/) for the ChartDirector chart renderer: Sector, one slice of a pie chart, only the members the
// engine calls.
namespace ChartDirector
{
	public class Sector
	{
		internal int color = -1;
		internal int edgeColor = Chart.Transparent;
		internal int edgeWidth;
		internal TextBox labelStyle;
		internal string labelFormat;

		public void setColor(int color)
		{
			this.color = color;
		}

		/// <summary>The shading is not drawn; the edge is.</summary>
		public void setStyle(int shadingMethod, int edgeColor, int edgeWidth)
		{
			this.edgeColor = edgeColor;
			this.edgeWidth = edgeWidth;
		}

		public TextBox setLabelStyle(string font, double fontSize)
		{
			labelStyle = new TextBox();
			labelStyle.setFontStyle(font);
			labelStyle.setFontSize(fontSize);
			return labelStyle;
		}

		public void setLabelFormat(string format)
		{
			labelFormat = format;
		}
	}
}
