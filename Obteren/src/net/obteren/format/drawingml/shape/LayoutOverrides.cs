/*
 * Stores a manualLayout element's x, y, w and h values and scales them against a caller's width
 * and height to give a pixel position and size. The values are used as fractions:
 * getPositionForShapeSize multiplies x and y, and getDimensionsForShapeSize multiplies w and h.
 * isSet reports a layout only when x and y are both present and above zero. The xMode string is
 * turned into a LayoutMode, and a missing or empty string becomes NONE.
 */
namespace net.obteren.format.drawingml.shape
{
	[global::javax.xml.bind.annotation.XmlRootElementAttribute(
		name = "manualLayout")]
	public class LayoutOverrides : global::net.obteren.document.xml.BaseXmlProperty
	{
		[global::System.Runtime.CompilerServices.MethodImpl(
			global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual global::java.awt.Dimension getDimensionsForShapeSize(int width, int height)
		{
			// The cast to Int32 truncates toward zero. For example, w = 0.5 against a width of 201
			// gives 100.5, which becomes 100.
			double scaledWidth = getWidthPercent() * width;
			double scaledHeight = getHeightPercent() * height;
			return new global::java.awt.Dimension(
				(global::System.Int32) scaledWidth, 
				(global::System.Int32) scaledHeight);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(
			global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual double getLeftPercent()
		{
			// getPositionForShapeSize multiplies this by the full width, so 0.25 puts the left
			// edge a quarter of the way across.
			return x.getValue();
		}

		[global::System.Runtime.CompilerServices.MethodImpl(
			global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual double getWidthPercent()
		{
			return w.getValue();
		}

		[global::System.Runtime.CompilerServices.MethodImpl(
			global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual double getTopPercent()
		{
			return y.getValue();
		}

		[global::System.Runtime.CompilerServices.MethodImpl(
			global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual double getHeightPercent()
		{
			return h.getValue();
		}

		[global::System.Runtime.CompilerServices.MethodImpl(
			global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual global::java.awt.Point getPositionForShapeSize(int width, int height)
		{
			// With x = 0.1, y = 0.2 and a 400 by 300 size, this gives left 40 and top 60, each
			// truncated by the casts below.
			double scaledLeft = getLeftPercent() * width;
			double scaledTop = getTopPercent() * height;
			return new global::java.awt.Point(
				(global::System.Int32) scaledLeft, 
				(global::System.Int32) scaledTop);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(
			global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override global::System.Boolean isSet()
		{
			// A layout at exactly 0,0 counts as not set. w and h are not checked here, so set does
			// not mean a size is present.
			return x != null && y != null && x.getValue() > 0f && y.getValue() > 0f;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(
			global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public LayoutOverrides()
		{
			// Only xMode is created here, so getXMode can read it before any XML has been bound.
			xMode = new global::net.obteren.document.xml.XmlValueProperty();
		}

		[global::System.Runtime.CompilerServices.MethodImpl(
			global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual global::net.obteren.format.drawingml.shape.LayoutOverrides.LayoutMode getXMode()
		{
			// The stored string goes through fromValue, so "edge" gives EDGE and an empty value
			// gives NONE.
			return LayoutOverrides.LayoutMode.fromValue(xMode.getValue());
		}

		/// <summary>
		/// These four internal fields are bound from the x, y, w and h child elements. The getters
		/// above read them without null checks.
		/// </summary>
		[global::javax.xml.bind.annotation.XmlElementAttribute(
			name = "x")]
		internal global::net.obteren.document.xml.XmlValueProperty.XmlDoubleProperty x;
		[global::javax.xml.bind.annotation.XmlElementAttribute(
			name = "y")]
		internal global::net.obteren.document.xml.XmlValueProperty.XmlDoubleProperty y;
		[global::javax.xml.bind.annotation.XmlElementAttribute(
			name = "w")]
		internal global::net.obteren.document.xml.XmlValueProperty.XmlDoubleProperty w;
		[global::javax.xml.bind.annotation.XmlElementAttribute(
			name = "h")]
		internal global::net.obteren.document.xml.XmlValueProperty.XmlDoubleProperty h;
		[global::javax.xml.bind.annotation.XmlElementAttribute(
			name = "xMode")]
		private global::net.obteren.document.xml.XmlValueProperty xMode;
		[global::javax.xml.bind.annotation.XmlElementAttribute(
			name = "yMode")]
		private global::net.obteren.document.xml.XmlValueProperty yMode;

		/// <summary>
		/// An enum-style class with three instances, whose ordinals 0, 1 and 2 follow declaration
		/// order.
		/// </summary>
		[global::System.Serializable]
		public sealed class LayoutMode : global::java.lang.Enum
		{
			public static readonly LayoutMode EDGE = new LayoutMode("EDGE", 0);
			public static readonly LayoutMode FACTOR = new LayoutMode("FACTOR", 1);
			public static readonly LayoutMode NONE = new LayoutMode("NONE", 2);
			/// <summary>
			/// This array is kept in ordinal order. values() hands out a copy, so callers cannot
			/// reorder or replace the shared instances.
			/// </summary>
			private static readonly LayoutMode[] allModes = new LayoutMode[] { EDGE, FACTOR, NONE };

			[global::System.Runtime.CompilerServices.MethodImpl(
				global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			private LayoutMode(global::System.String modeName, int ordinal)
				: base(modeName, ordinal)
			{
			}

			[global::System.Runtime.CompilerServices.MethodImpl(
				global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public static LayoutMode valueOf(global::System.String modeName)
			{
				// java.lang.Enum.valueOf needs an exact name match, so any casing other than the
				// declared upper-case names must be normalised first.
				return (LayoutMode) global::java.lang.Enum.valueOf(global::ikvm.@internal.ClassLiteral<LayoutMode>.Value, modeName);
			}

			[global::System.Runtime.CompilerServices.MethodImpl(
				global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public static LayoutMode[] values()
			{
				return (LayoutMode[]) allModes.Clone();
			}

			[global::System.Runtime.CompilerServices.MethodImpl(
				global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public static LayoutMode fromValue(global::System.String value)
			{
				// Null and empty both map to NONE without a lookup. Any other text is upper-cased,
				// so "factor" resolves to FACTOR.
				if (global::System.String.IsNullOrEmpty(value))
				{
					return NONE;
				}
				return valueOf(value.ToUpper());
			}
		}
	}
}
