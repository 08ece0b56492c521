/*
 * Mutable integer rectangle stored as x, y, width and height, with right and bottom derived as x +
 * width and y + height. Edge setters either move one side while keeping the opposite side fixed,
 * or resize from the current origin. union returns a new bounding rectangle, while applyUnion
 * grows this one in place. Both treat a negative width or height as empty, compute edges in long
 * arithmetic and clamp the resulting size to Int32.MaxValue. Equality, hashing and text form use
 * all four fields, and serialization is handed to the ikvm internal serializer.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace net.obteren.document
{
	[global::System.Serializable]
	[global::IKVM.Attributes.Implements(new string[] { "java.io.Serializable" })]
	public sealed class RectangleInt : global::java.lang.Object, global::java.io.Serializable.__Interface, global::System.Runtime.Serialization.ISerializable
	{
		// Public fields that callers may write directly, so no rule such as a non-negative size is
		// enforced.
		public int x;

		public int y;

		public int width;

		public int height;

		// Derived from y + height; setBottom is its inverse.
		public int getBottom()
		{
			return this.y + this.height;
		}

		public void set(int x, int y, int width, int height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			160,
			81,
			104,
			104,
			231,
			71,
			137,
			104,
			104,
			103,
			137,
			104,
			104,
			102,
			102,
			104,
			104,
			102,
			102,
			106,
			106,
			102,
			102,
			102,
			198,
			112,
			112
		})]
		public global::net.obteren.document.RectangleInt union(global::net.obteren.document.RectangleInt r)
		{
			global::net.obteren.document.RectangleInt result;
			// The OR of two ints is negative exactly when either is negative, so a negative width
			// or height marks this as empty and the result is a copy of r.
			if ((this.width | this.height) < 0L)
			{
				result = new global::net.obteren.document.RectangleInt(r);
				return result;
			}
			// Held as long so that adding x below cannot overflow int; these become r's right and
			// bottom edges.
			long width = r.width;
			long height = r.height;
			if ((width | height) < 0L)
			{
				result = new global::net.obteren.document.RectangleInt(this);
				return result;
			}
			int x = this.x;
			int y = this.y;
			long value = this.width + (long)x;
			long value2 = this.height + (long)y;
			int x2 = r.x;
			int y2 = r.y;
			width += x2;
			height += y2;
			// Takes the minimum of the left and top edges and the maximum of the right and bottom
			// edges. Example: (0,0,10,10) with (5,5,10,10) gives x=0, y=0, right 15, bottom 15, so
			// the result is (0,0,15,15).
			if (x > x2)
			{
				x = x2;
			}
			if (y > y2)
			{
				y = y2;
			}
			if (value < width)
			{
				value = width;
			}
			if (value2 < height)
			{
				value2 = height;
			}
			// Turns edges back into sizes. The long difference can exceed int range, e.g.
			// x=-2000000000 and right=2000000000, so it is clamped before the casts.
			value -= x;
			value2 -= y;
			if (value > global::System.Int32.MaxValue)
			{
				value = global::System.Int32.MaxValue;
			}

			if (value2 > global::System.Int32.MaxValue)
			{
				value2 = global::System.Int32.MaxValue;
			}

			result = new global::net.obteren.document.RectangleInt(x, y, (int)value, (int)value2);
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			1,
			104,
			103,
			103,
			103,
			104
		})]
		public RectangleInt(int x, int y, int width, int height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public int getWidth()
		{
			return this.width;
		}

		public int getHeight()
		{
			return this.height;
		}

		public int getX()
		{
			return this.x;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			58,
			103,
			103,
			105
		})]
		public void setLeft(int left)
		{
			// Keeps the right edge fixed: x=2, width=8 (right 10), then setLeft(4) gives width 6.
			int right = this.getRight();
			this.x = left;
			this.setRight(right);
		}

		public int getY()
		{
			return this.y;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			82,
			103,
			103,
			105
		})]
		public void setTop(int top)
		{
			// Works like setLeft on the vertical axis: the bottom edge stays where it was and
			// height absorbs the change.
			int bottom = this.getBottom();
			this.y = top;
			this.setBottom(bottom);
		}

		public int getRight()
		{
			return this.x + this.width;
		}

		// Moves only the right edge; x is unchanged, and width becomes negative if right < x.
		public void setRight(int right)
		{
			this.width = right - this.x;
		}

		public void setBottom(int bottom)
		{
			this.height = bottom - this.y;
		}

		// All fields stay zero, so isNull and isZeroed report true.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			164,
			104
		})]
		public RectangleInt()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			174,
			104,
			108,
			108,
			108,
			108
		})]
		public RectangleInt(global::net.obteren.document.RectangleInt src) : base()
		{
			this.x = src.x;
			this.y = src.y;
			this.width = src.width;
			this.height = src.height;
		}

		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			106,
			127,
			9
		})]
		public void zero()
		{
			this.x = this.y = this.width = this.height = 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			160,
			187,
			102,
			147,
			135,
			112,
			112,
			112,
			144
		})]
		public override bool equals(object o)
		{
			// A reference to the same object returns true at once; otherwise the runtime types
			// must match exactly before all four fields are compared.
			if (object.ReferenceEquals(this, o))
			{
				return true;
			}

			if (o == null || base.GetType() != o.GetType())
			{
				return false;
			}

			global::net.obteren.document.RectangleInt other = (global::net.obteren.document.RectangleInt)o;
			if (this.height != other.height)
			{
				return false;
			}

			if (this.width != other.width)
			{
				return false;
			}

			if (this.x != other.x)
			{
				return false;
			}

			if (this.y != other.y)
			{
				return false;
			}

			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(323)]
		public override string toString()
		{
			// Produces e.g. "Rectangle(1,2,3,4)" for x=1, y=2, width=3, height=4.
			return new global::java.lang.StringBuilder().append("Rectangle(").append(this.x).append(',').append(this.y).append(',').append(this.width).append(',').append(this.height).append(')').toString();
		}

		public override int hashCode()
		{
			// Combines the same four fields that equals compares, using the multiplier 31, so
			// equal rectangles hash alike; int overflow simply wraps.
			int hash = this.x;
			hash = 31 * hash + this.y;
			hash = 31 * hash + this.width;
			return 31 * hash + this.height;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			160,
			125,
			104,
			97,
			105
		})]
		public void applyUnionIgnoreNull(global::net.obteren.document.RectangleInt r)
		{
			// A rectangle with all four fields zero is treated as absent and skipped, so an empty
			// default rectangle never pulls the union toward the origin.
			if (!r.isNull())
			{
				this.applyUnion(r);
			}
		}

		public bool isNull()
		{
			return this.x == 0 && this.y == 0 && this.width == 0 && this.height == 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			160,
			136,
			104,
			104,
			231,
			71,
			105,
			129,
			104,
			104,
			103,
			103,
			129,
			104,
			104,
			102,
			102,
			104,
			104,
			102,
			102,
			106,
			106,
			102,
			102,
			102,
			198,
			112,
			112,
			104,
			104,
			104,
			104
		})]
		public void applyUnion(global::net.obteren.document.RectangleInt r)
		{
			// In-place counterpart of union: if this is empty (negative width or height), it
			// simply takes r's values.
			long value = this.width | this.height;
			if (value < 0L)
			{
				this.assign(r);
				return;
			}

			long otherRight = r.width;
			long otherBottom = r.height;
			// An r with a negative size calls TRAP.trap and returns, leaving this unchanged.
			if ((otherRight | otherBottom) < 0L)
			{
				global::net.obteren.env.TRAP.trap();
				return;
			}

			int x = this.x;
			int y = this.y;
			// Uses the fields this.width and this.height, widened to long, to form this
			// rectangle's right and bottom edges.
			long value2 = width + (long)x;
			long value3 = height + (long)y;
			int x2 = r.x;
			int y2 = r.y;
			otherRight += x2;
			otherBottom += y2;
			if (x > x2)
			{
				x = x2;
			}
			if (y > y2)
			{
				y = y2;
			}
			if (value2 < otherRight)
			{
				value2 = otherRight;
			}
			if (value3 < otherBottom)
			{
				value3 = otherBottom;
			}
			// Applies the same clamping as union before writing back; x and y hold the merged
			// minimums.
			value2 -= x;
			value3 -= y;
			if (value2 > global::System.Int32.MaxValue)
			{
				value2 = global::System.Int32.MaxValue;
			}

			if (value3 > global::System.Int32.MaxValue)
			{
				value3 = global::System.Int32.MaxValue;
			}

			// Every read of r happens before these writes, so passing this as r leaves the
			// rectangle unchanged.
			this.x = x;
			this.y = y;
			this.width = (int)value2;
			this.height = (int)value3;
		}

		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			160,
			231,
			108,
			108,
			108,
			108
		})]
		public void assign(global::net.obteren.document.RectangleInt src)
		{
			// Copies all four fields; later changes to src do not affect this, since ints are
			// copied by value.
			this.x = src.x;
			this.y = src.y;
			this.width = src.width;
			this.height = src.height;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			16,
			104,
			103,
			103
		})]
		public RectangleInt(int width, int height)
		{
			// x and y keep their default of 0, so the rectangle sits at the origin.
			this.width = width;
			this.height = height;
		}

		public bool isZeroed()
		{
			return this.x == 0 && this.y == 0 && this.width == 0 && this.height == 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			124,
			110,
			130,
			110,
			130,
			110,
			130,
			110,
			98
		})]
		public bool hasIntersection(global::net.obteren.document.RectangleInt rect)
		{
			// The comparisons are inclusive, so rectangles that only share an edge count as
			// intersecting: for (0,0,10,10) and (10,0,5,5), right 10 >= 10 and the check returns
			// true.
			return this.getBottom() >= rect.y && this.y <= rect.getBottom() && this.getRight() >= rect.x && this.x <= rect.getRight();
		}

		[global::IKVM.Attributes.HideFromJava]
		public static implicit operator global::java.io.Serializable(global::net.obteren.document.RectangleInt rect)
		{
			// Converts through java.io.Serializable.Cast for code that expects the Java interface
			// type.
			return global::java.io.Serializable.Cast(rect);
		}

		[global::IKVM.Attributes.HideFromJava]
		[global::System.Security.SecurityCriticalAttribute()]
		void global::System.Runtime.Serialization.ISerializable.GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
		{
			// .NET serialization is routed through ikvm's writeObject; the protected constructor
			// below reads the data back with readObject.
			global::ikvm.@internal.Serialization.writeObject(this, info);
		}

		[global::IKVM.Attributes.HideFromJava]
		protected RectangleInt(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
		{
			global::ikvm.@internal.Serialization.readObject(this, info);
		}
	}
}
