using System.Drawing;
using net.obteren.format.printer;
using java.lang;

namespace net.obteren.env.printer
{


	/// <summary>
	/// This class draws a RectangleDrawer object. 
	///
	/// As with PrinterDocument, this object is meant for use by the Java report
	/// engine and is not suited for use by developers.
	/// </summary>
	public class RectangleDrawer : Object, IPrintElementDrawer
	{
		
		/// <summary>
		/// Instance variables
		/// </summary>
		private float x;
		private float y;
		private float width;
		private float height;
		private ColorWrapper fillColor;
		private ColorWrapper lineColor;
		private float lineWidth;

		public RectangleDrawer(
		float x, float y, 
		float width, float height, 
		java.awt.Color fillColor, java.awt.Color lineColor, float lineWidth)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
			// A null color is still wrapped, so both checks in draw always pass; any skipping
			// depends on what ColorWrapper does with null.
			this.fillColor = new ColorWrapper(fillColor);
			this.lineColor = new ColorWrapper(lineColor);
			this.lineWidth = lineWidth;
		}


		/// <summary>
		/// draw is the graphics function that does the actual drawing.
		/// </summary>
		public virtual void draw(Graphics g)
		{
            if (fillColor != null)
                g.FillRectangle(new System.Drawing.SolidBrush(fillColor.getColor()), x, y, width, height);
            if (lineColor != null)
                g.DrawRectangle(new Pen(lineColor.getColor(), lineWidth), x, y, width, height);
		}

	    
		public override string ToString()
		{
			return new StringBuilder().append("[(").append(x).append(",").append(y).append("), w:").append(width).append(", h:").append(height).append("]").toString();
		}
	}
}
