/*
 * Binds a fillToRect element's l, r, t and b integer attributes, each read as a fraction by
 * dividing by 100000. createFocus scales those fractions by a size and rounds them into a
 * FocusRect. Attributes that are missing stay at their constructor default of 0, and null values
 * also read as 0.
 */
namespace net.obteren.format.drawingml.shape
{
	[global::javax.xml.bind.annotation.XmlRootElementAttribute(
		name = "fillToRect")]
	public class RelativeRect : global::net.obteren.document.xml.BaseXmlProperty
	{
		[global::System.Runtime.CompilerServices.MethodImpl(
			global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual global::net.obteren.format.drawingml.shape.RelativeRect.FocusRect createFocus(int height, int width)
		{
			var focusRect = new global::net.obteren.format.drawingml.shape.RelativeRect.FocusRect();
			// Math.round rounds to the nearest whole number. With width 300 and r = 33333, 0.33333
			// × 300 = 99.999 becomes 100.
			focusRect.right = (int)global::java.lang.Math.round((width * getRight()));
			focusRect.left = (int)global::java.lang.Math.round((width * getLeft()));
			focusRect.top = (int)global::java.lang.Math.round((height * getTop()));
			focusRect.bottom = (int)global::java.lang.Math.round((height * getBottom()));
			return focusRect;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(
			global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static global::System.Double toPercent(global::java.lang.Integer x)
		{
			// A null offset, for example one cleared after binding, reads as 0 instead of
			// throwing.
			if (x == null)
			{
				return 0;
			}
			// 50000 becomes 0.5. Negative values keep their sign.
			return x.intValue() / (double) 100000;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(
			global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual global::System.Double getRight()
		{
			return toPercent(rightOffset);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(
			global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual global::System.Double getLeft()
		{
			return toPercent(leftOffset);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(
			global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual global::System.Double getTop()
		{
			return toPercent(topOffset);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(
			global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual global::System.Double getBottom()
		{
			return toPercent(bottomOffset);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(
			global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public RelativeRect()
		{
			// Boxed zeros make every side default to no offset when the XML omits it.
			leftOffset = global::java.lang.Integer.valueOf(0);
			rightOffset = global::java.lang.Integer.valueOf(0);
			topOffset = global::java.lang.Integer.valueOf(0);
			bottomOffset = global::java.lang.Integer.valueOf(0);
		}

		[global::javax.xml.bind.annotation.XmlAttributeAttribute(name = "l")]
		private global::java.lang.Integer leftOffset;
		[global::javax.xml.bind.annotation.XmlAttributeAttribute(name = "r")]
		private global::java.lang.Integer rightOffset;
		[global::javax.xml.bind.annotation.XmlAttributeAttribute(name = "t")]
		private global::java.lang.Integer topOffset;
		[global::javax.xml.bind.annotation.XmlAttributeAttribute(name = "b")]
		private global::java.lang.Integer bottomOffset;

		/// <summary>
		/// Holds the four rounded offsets from createFocus, in the same units as the size passed
		/// there.
		/// </summary>
		public class FocusRect
		{
			public virtual global::System.Int32 getCenterY()
			{
				// Returns top minus bottom. For example, top 100 and bottom 40 give 60.
				return top - bottom;
			}

			public virtual global::System.Int32 getCenterX()
			{
				// Returns left minus right, so equal left and right give 0.
				return left - right;
			}

			[global::System.Runtime.CompilerServices.MethodImpl(
				global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public FocusRect()
			{
			}

			public int left;
			public int right;
			public int top;
			public int bottom;
		}
	}
}
