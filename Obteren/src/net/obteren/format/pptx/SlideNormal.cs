/*
 * Holds a plain slide's two display flags on top of the shared part data in SlideBase;
 * SlideControl sets both from the slide element's attributes while parsing, and the setters
 * overwrite the constructor defaults.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using IKVM.Runtime;
using IKVM.Internal;
using net.obteren.env.xml;

namespace net.obteren.format.pptx
{
	/// <summary>
	/// A plain slide; it is shown and draws the master graphics unless the slide's attributes turn
	/// these off.
	/// </summary>
	[Serializable]
	public class SlideNormal : SlideBase
	{
		private bool show;

		private bool hideBackgroundGraphics;

		[LineNumberTable(new byte[]
		{
			159, 164, 232, 60, 103, 199
		})]
		public SlideNormal()
		{
			show = true;
			hideBackgroundGraphics = false;
		}

		[LineNumberTable(42)]
		public override String ToString()
		{
			// Prints the stored XML, so this throws until setSlideContent has been called;
			// SlideControl calls that in endElement, after the shape tree has been cut out.
			return getSlideContent().asXML();
		}

		public virtual void setShow(bool b)
		{
			show = b;
		}

		public virtual void setHideBackgroundGraphics(bool b)
		{
			hideBackgroundGraphics = b;
		}

		public virtual bool isShow()
		{
			return show;
		}

		public virtual bool isHideBackgroundGraphics()
		{
			return hideBackgroundGraphics;
		}

		[HideFromJava]
		protected SlideNormal(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
