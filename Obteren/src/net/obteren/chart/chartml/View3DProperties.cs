/*
 * Binds the chart view3D element through XML annotations, with rotX, rotY and depthPercent
 * children held as value properties. The rotation getters turn the bound text into integers.
 */
using Thread = java.lang.Thread;
namespace net.obteren.chart.chartml
{
	using BaseXmlProperty = net.obteren.document.xml.BaseXmlProperty;
	using XmlValueProperty = net.obteren.document.xml.XmlValueProperty;
	using XmlElement = javax.xml.bind.annotation.XmlElementAttribute;
	using XmlRootElement = javax.xml.bind.annotation.XmlRootElementAttribute;
	
	/// <summary> <c:view3D> element in chartml - perspective attributes.
	/// 
	/// </summary>
	[XmlRootElement(name = "view3D")]
	public class View3DProperties:BaseXmlProperty
	{
		[XmlElement(name = "rotX")]
		internal XmlValueProperty rotationX;
		[XmlElement(name = "rotY")]
		internal XmlValueProperty rotationY;
		[XmlElement(name = "depthPercent")]
		internal XmlValueProperty depthPercent;
		
		/// <summary>
		/// Returns the fixed value 100 without reading the bound depthPercent element.
		/// </summary>
		public virtual int getDepthPercent()
		{
			// default.
			return 100;
		}
		
		public virtual int getRotationX()
		{
			// Parses the element's text as a decimal integer; Integer.parseInt throws
			// NumberFormatException on non-numeric text.
			return java.lang.Integer.parseInt(rotationX.getValue());
		}
		
		public virtual int getRotationY()
		{
			return java.lang.Integer.parseInt(rotationY.getValue());
		}
	}
}
