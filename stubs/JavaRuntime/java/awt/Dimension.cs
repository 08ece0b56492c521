// Replacement for the Java runtime (JDK): java.awt.Dimension, an int width and height.

namespace java.awt
{
	[global::System.Serializable]
	public class Dimension : java.lang.Object, java.lang.Cloneable.__Interface
	{
		public int width;
		public int height;

		/// <summary>
		/// Java's Dimension also has no-argument and copy constructors; this stub lacks both.
		/// </summary>
		public Dimension(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		public virtual double getWidth()
		{
			return width;
		}

		public virtual double getHeight()
		{
			return height;
		}

		public override bool equals(object obj)
		{
			return obj is Dimension d && d.width == width && d.height == height;
		}

		public override int hashCode()
		{
			int sum = width + height;
			return sum * (sum + 1) / 2 + width;
		}

		public override string toString()
		{
			return getClass().getName() + "[width=" + width + ",height=" + height + "]";
		}
	}
}
