namespace net.obteren.format.chartml
{
	using BaseXmlProperty = net.obteren.document.xml.BaseXmlProperty;
	using XmlValueProperty = net.obteren.document.xml.XmlValueProperty;
	using XmlElementAttribute = javax.xml.bind.annotation.XmlElementAttribute;
	using XmlRootElementAttribute = javax.xml.bind.annotation.XmlRootElementAttribute;

	/// <summary>
	/// Encapsulates all the 3D View attributes. Most of the attributes are inside a chart element, but some are directly
	/// in the plotArea element which makes it easier to have a seperate class.
	/// </summary>
	[XmlRootElement(name = "view3D")] public class View3DProperties : net.obteren.document.xml.BaseXmlProperty
	{
		[XmlElement(name = "rotX")] internal net.obteren.document.xml.XmlValueProperty rotationX;
		[XmlElement(name = "rotY")] internal net.obteren.document.xml.XmlValueProperty rotationY;
		[XmlElement(name = "depthPercent")] internal net.obteren.document.xml.XmlValueProperty depthPercent;

		/// <summary>
		/// Always returns 100 and never reads the depthPercent element, so a depth value in the XML
		/// has no effect here.
		/// </summary>
		public virtual int getDepthPercent()
		{
			return 100;
		}

		public virtual int getRotationX()
		{
			// Throws if rotX is absent (null field) or its value is not an integer; no default is
			// applied.
			return java.lang.Integer.parseInt(rotationX.getValue());
		}

		public virtual int getRotationY()
		{
			// Same rule as rotation X: rotY must be present and hold an integer.
			return java.lang.Integer.parseInt(rotationY.getValue());
		}
	}

}
