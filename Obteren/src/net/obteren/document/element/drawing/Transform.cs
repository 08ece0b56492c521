/*
 * Holds where and how a drawing is placed: an optional offset point, an optional size, and
 * horizontal and vertical flip flags. Offset and extents stay null until set, and the has methods
 * report that. The flip flags start false and can only be turned on.
 */
#pragma warning disable 108,1958
using System;

using net.obteren.chart;

using java.lang;


using net.obteren.document.element.drawing;

namespace net.obteren.document.element.drawing
{
	
	public class Transform : java.lang.Object
	{
		/// <summary>
		/// Null means no offset has been given, so callers should check hasOffset before using
		/// getOffset.
		/// </summary>
		private Point offset;
		private Size extents;
		private bool flippedH;
		private bool flippedV;
		/// <summary>
		/// Null offset or extents in the source stay null here, and non-null ones are rebuilt as
		/// new Point and Size objects instead of sharing the source's.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] { 159, 157, 104, 104, 145, 104, 145, 108, 108 })]
		public Transform(net.obteren.document.element.drawing.Transform src) : base()
		{
			if (src.offset != null)
				offset = new Point(src.offset);
			if (src.extents != null)
				extents = new Size(src.extents);
			flippedH = src.flippedH;
			flippedV = src.flippedV;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] { 159, 153, 104 })]
		public Transform() : base()
		{
		}
		public virtual bool hasOffset()
		{
			return offset != null;
		}
		public virtual Point getOffset()
		{
			return offset;
		}
		/// <summary>
		/// Passing null clears the offset again, so hasOffset then returns false.
		/// </summary>
		public virtual void setOffset(Point p)
		{
			offset = p;
		}
		public virtual bool hasExtents()
		{
			return extents != null;
		}
		public virtual Size getExtents()
		{
			return extents;
		}
		/// <summary>
		/// Passing null clears the extents, so hasExtents then returns false.
		/// </summary>
		public virtual void setExtents(Size s)
		{
			extents = s;
		}
		/// <summary>
		/// Sets the flag rather than toggling it, so two calls still leave it flipped, and no
		/// method clears it.
		/// </summary>
		public virtual void flipH()
		{
			flippedH = true;
		}
		public virtual void flipV()
		{
			flippedV = true;
		}
		public virtual bool isFlipH()
		{
			return flippedH;
		}
		public virtual bool isFlipV()
		{
			return flippedV;
		}
	}
}
