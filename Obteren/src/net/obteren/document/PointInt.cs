using IKVM.Attributes;
using IKVM.Runtime;

namespace net.obteren.document
{
	using global::java.lang;
	using global::java.io;

	using global::System.Runtime.Serialization;

	
	/// <summary>The PointInt class defines a point specified in integer coordinates.</summary>
	/// <remarks>
	/// The PointInt class defines a point specified in integer coordinates.
	/// </remarks>
	/// <version>1.00, 15 Jan 2002</version>
	[global::System.Serializable]
	public sealed class PointInt
		: java.lang.Object, java.io.Serializable.__Interface, ISerializable
	{
		/// <summary>the X coordinate.</summary>
		/// <remarks>the X coordinate.</remarks>
		private int x;
		
		/// <summary>the Y coordinate.</summary>
		/// <remarks>the Y coordinate.</remarks>
		private int y;

		/// <summary>Constructs a new Point with the given integer coordinates.</summary>
		/// <remarks>Constructs a new Point with the given integer coordinates.</remarks>
		/// <param name="x">the coordinate for the X axis.</param>
		/// <param name="y">the coordinate for the Y axis.</param>
		[LineNumberTable(new byte[] { 159, 186, 104, 103, 103 })]
		public PointInt(int x, int y)
		{
			// Coordinates are stored unchecked and may be negative.
			this.x = x;
			this.y = y;
		}
		
		/// <summary>Returns the y coordinate of this Point.</summary>
		/// <remarks>Returns the y coordinate of this Point.</remarks>
		/// <returns>the y coordinate of this Point.</returns>
		public int getY()
		{
			return y;
		}
		
		/// <summary>Returns the x coordinate of this Point.</summary>
		/// <remarks>Returns the x coordinate of this Point.</remarks>
		/// <returns>the x coordinate of this Point.</returns>
		public int getX()
		{
			return x;
		}

		/// <summary>Constructs a new Point, initialized to the location of src.</summary>
		/// <remarks>Constructs a new Point, initialized to the location of src.</remarks>
		[LineNumberTable(new byte[] { 159, 173, 104, 108, 108 })]
		public PointInt(net.obteren.document.PointInt src)
		{
			// Copies the values, so the new point is independent of src. Throws if src is null.
			x = src.x;
			y = src.y;
		}
		
		/// <summary>Constructs a new Point, initialized to location (0,0).</summary>
		/// <remarks>Constructs a new Point, initialized to location (0,0).</remarks>
		[LineNumberTable(new byte[] { 159, 162, 104, 114 })]
		public PointInt()
		{
			// Both coordinates start at 0, so isZero is true for a point built this way.
			x = y = 0;
		}
		
		/// <summary>
		/// Determines whether or not two points are equal.
		/// <p>
		/// Two instances of PointInt are equal if the values of their x
		/// and y coordinate are the same.
		/// </p>
		/// </summary>
		/// <remarks>
		/// Determines whether or not two points are equal.
		/// <p>
		/// Two instances of PointInt are equal if the values of their x
		/// and y coordinate are the same.
		/// </p>
		/// </remarks>
		/// <param name="o">an object to be compared with this Point.</param>
		/// <returns>
		/// <code>true</code> if the object to be compared is
		/// an instance of Point and has the same values;
		/// <code>false</code> otherwise.
		/// </returns>
		[LineNumberTable(new byte[] { 8, 102, 147, 135, 112, 144 })]
		public override bool equals(object o)
		{
			// Identity is checked first, so a point always equals itself.
			if (this == o)
			{
				return true;
			}
			// Requires the exact same runtime type. The class is sealed, so this amounts to
			// requiring another PointInt.
			if (o == null || GetType() != (object)o.GetType())
			{
				return false;
			}
			net.obteren.document.PointInt point = (net.obteren.document.PointInt)o;
			if (x != point.x)
			{
				return false;
			}
			if (y != point.y)
			{
				return false;
			}
			return true;
		}
		
		public override int hashCode()
		{
			// Consistent with equals: equal points give equal hashes. For example, (1,2) gives 33.
			// Large coordinates wrap around silently on int overflow.
			return 31 * x + y;
		}
		
		[LineNumberTable((ushort)76)]
		public override string toString()
		{
			// For example, (3,-4) prints as "Point(3,-4)".
			return new StringBuilder().append("Point(").append(x).append(',').append(y).append(')').toString();
		}
		
		public bool isZero()
		{
			// True only when both coordinates are 0.
			return x == 0 && y == 0;
		}

		[HideFromJava]
		[global::System.Security.SecurityCritical]
		void ISerializable.GetObjectData(SerializationInfo p0, StreamingContext p1)
		{
			ikvm.@internal.Serialization.writeObject(this, p0);
		}

		[HideFromJava]
		private PointInt(SerializationInfo info, StreamingContext context)
		{
			// Fields are filled in by the IKVM runtime, bypassing the public constructors.
			ikvm.@internal.Serialization.readObject(this, info);
		}
	}
}
