// Replacement for the Java runtime (IKVM + JDK): IKVM.Runtime.ByteCodeHelper, the Java bytecode semantics the converted code calls.

using java.lang;

namespace IKVM.Runtime
{
	public static class ByteCodeHelper
	{
		public enum MapFlags
		{
			None = 0,
			NoRemapping = 1,
			Unused = 2
		}

		// Gives the Java exception for a caught one: .NET exceptions that stand for Java ones are replaced
		// (unless NoRemapping), then the result is returned when it is a T, else null and the caller rethrows.
		public static T MapException<T>(System.Exception x, MapFlags mode) where T : System.Exception
		{
			System.Exception mapped = (mode & MapFlags.NoRemapping) != 0 ? x : Remap(x);
			return mapped as T;
		}

		private static System.Exception Remap(System.Exception x)
		{
			if (x is Throwable)
			{
				return x;
			}
			System.Exception mapped;
			if (x is System.NullReferenceException)
			{
				mapped = new NullPointerException();
			}
			else if (x is System.InvalidCastException)
			{
				mapped = new ClassCastException(x.Message);
			}
			else if (x is System.IndexOutOfRangeException)
			{
				mapped = new ArrayIndexOutOfBoundsException(x.Message);
			}
			else if (x is System.ArrayTypeMismatchException)
			{
				mapped = new ArrayStoreException(x.Message);
			}
			else if (x is System.DivideByZeroException)
			{
				mapped = new ArithmeticException("/ by zero");
			}
			else if (x is System.OverflowException)
			{
				mapped = new ArithmeticException(x.Message);
			}
			else if (x is System.FormatException)
			{
				mapped = new NumberFormatException(x.Message);
			}
			else if (x is System.OutOfMemoryException)
			{
				mapped = new OutOfMemoryError(x.Message);
			}
			else if (x is System.StackOverflowException)
			{
				mapped = new StackOverflowError(x.Message);
			}
			else if (x is System.Threading.ThreadInterruptedException)
			{
				mapped = new InterruptedException(x.Message);
			}
			else if (x is System.Security.SecurityException)
			{
				mapped = new SecurityException(x.Message, x);
			}
			else
			{
				return x;
			}
			mapped.Data["ikvm.original"] = x;
			return mapped;
		}

		public static java.lang.Class GetClassLiteral<T>()
		{
			return ikvm.@internal.ClassLiteral<T>.Value;
		}

		// Java narrowing of floating point values: NaN gives 0, values out of range give the nearest bound.
		public static int d2i(double d)
		{
			if (double.IsNaN(d))
			{
				return 0;
			}
			if (d >= int.MaxValue)
			{
				return int.MaxValue;
			}
			if (d <= int.MinValue)
			{
				return int.MinValue;
			}
			return (int)d;
		}

		public static int f2i(float f)
		{
			return d2i(f);
		}

		public static long d2l(double d)
		{
			if (double.IsNaN(d))
			{
				return 0;
			}
			if (d >= long.MaxValue)
			{
				return long.MaxValue;
			}
			if (d <= long.MinValue)
			{
				return long.MinValue;
			}
			return (long)d;
		}

		// System.arraycopy: overlapping copies within one array work, type mismatches throw ArrayStoreException.
		public static void arraycopy(object src, int srcPos, object dest, int destPos, int length)
		{
			if (src == null || dest == null)
			{
				throw new NullPointerException();
			}
			System.Array source = src as System.Array;
			System.Array destination = dest as System.Array;
			if (source == null || destination == null)
			{
				throw new ArrayStoreException();
			}
			if (srcPos < 0 || destPos < 0 || length < 0 || srcPos > source.Length - length || destPos > destination.Length - length)
			{
				throw new ArrayIndexOutOfBoundsException();
			}
			try
			{
				System.Array.Copy(source, srcPos, destination, destPos, length);
			}
			catch (System.ArrayTypeMismatchException)
			{
				throw new ArrayStoreException();
			}
			catch (System.InvalidCastException)
			{
				throw new ArrayStoreException();
			}
		}

		public static void arraycopy_primitive_4(System.Array src, int srcPos, System.Array dest, int destPos, int length)
		{
			arraycopy(src, srcPos, dest, destPos, length);
		}
	}
}
