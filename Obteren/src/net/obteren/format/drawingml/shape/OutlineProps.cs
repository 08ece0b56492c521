/*
 * Binds the ln element's w attribute, a line width in EMU, and exposes it in twips. Fill settings
 * come from FillableProperty.
 */
namespace net.obteren.format.drawingml.shape
{
	[global::javax.xml.bind.annotation.XmlRootElementAttribute(
		name = "ln")]
	public class OutlineProps : global::net.obteren.format.drawingml.FillableProperty
	{
		[global::System.Runtime.CompilerServices.MethodImpl(
			global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual global::System.Int32 getWidthTwips()
		{
			// The conversion is done by Convert.emuToTwips. If the w attribute is absent, width
			// keeps its Int32 default of 0.
			return global::net.obteren.util.Convert.emuToTwips(width);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(
			global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public OutlineProps()
		{
		}

		[global::javax.xml.bind.annotation.XmlAttributeAttribute(name = "w")]
		private global::System.Int32 width;
	}
}
