using System.ComponentModel;
using System.Runtime.Serialization;
using IKVM.Attributes;

namespace net.obteren.document.element
{
	/// <summary>
	/// A chart that is written back as the chart part it was read from (no chart tag fills it);
	/// it holds nothing beyond the chart base.
	/// </summary>
	[System.Serializable]
	public class ElementChartNative : ElementChartBase
	{
		private ElementChartNative(ElementPict src) : base(src)
		{
		}

		public ElementChartNative(ElementChartNative src) : base(src)
		{
		}

		public ElementChartNative(atweb.ElementChartNativeFields fields) : base(fields)
		{
		}

		/// <summary>A native chart in the place of the picture src.</summary>
		public static ElementChartBase factory(ElementPict src)
		{
			return new ElementChartNative(src);
		}

		public virtual ElementChartNative duplicate(int copyProps, int copyBody)
		{
			return new ElementChartNative(this);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Modifiers(Modifiers.Public | Modifiers.Synthetic | Modifiers.Bridge)]
		public override Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
		{
			return duplicate(i1, i2);
		}

		public override int getType()
		{
			return TYPE_CHART_NATIVE;
		}

		[HideFromJava]
		protected ElementChartNative(SerializationInfo a, StreamingContext b) : base(a, b)
		{
		}
	}
}
