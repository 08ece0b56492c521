// Stand-in (stubs/) for the ChartDirector chart renderer: Box, a rectangle of a chart with its fill and border,
// only the members the engine calls.
namespace ChartDirector
{
	public class Box
	{
		internal int x;
		internal int y;
		internal int width = -1;
		internal int height = -1;
		internal int fillColor = Chart.Transparent;
		internal int edgeColor = Chart.Transparent;

		public virtual int getLeftX()
		{
			return x;
		}

		public virtual int getTopY()
		{
			return y;
		}

		public virtual int getWidth()
		{
			return width < 0 ? 0 : width;
		}

		public virtual int getHeight()
		{
			return height < 0 ? 0 : height;
		}

		public void setPos(int x, int y)
		{
			this.x = x;
			this.y = y;
		}

		public void setWidth(int width)
		{
			this.width = width;
		}

		public void setHeight(int height)
		{
			this.height = height;
		}

		public void setBackground(int color)
		{
			fillColor = color;
		}

		public void setBackground(int color, int edgeColor)
		{
			fillColor = color;
			this.edgeColor = edgeColor;
		}

		/// <summary>The raised effect (a 3D edge) is not drawn.</summary>
		public void setBackground(int color, int edgeColor, int raisedEffect)
		{
			setBackground(color, edgeColor);
		}
	}
}
