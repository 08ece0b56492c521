/*
 * Closing h5 tag; the constructor gives the heading close-tag base the name "h5", and the class
 * adds no state of its own.
 */
using System.Runtime.Serialization;
using net.obteren.document.element;

using System;
using Logger = net.obteren.env.Logger;
using java.awt.color;
using java.awt.font;
using java.awt.geom;
using java.awt.image;
using java.awt;
using java.lang;

namespace net.obteren.format.htm.parse
{
	
	/// <summary>
	/// The class for the h5 element.
	/// </summary>
	[Serializable]
	internal class HtmlH5CloseTag : HtmlHeadingCloseTag
	{
		public HtmlH5CloseTag() : base("h5")
		{
		}
		
		/// <summary>
		/// Rebuilds an instance during serialization; with no fields declared here, all restoring
		/// is left to the base.
		/// </summary>
		protected HtmlH5CloseTag(SerializationInfo info, StreamingContext ctx) : base(info, ctx)
		{
		}
	}
}
