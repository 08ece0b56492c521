// Replacement for the Java runtime (IKVM + JDK): java.lang.reflect.AccessibleObject; .NET reflection reaches every member, so access is always granted.

namespace java.lang.reflect
{
	public class AccessibleObject : Object
	{
		private bool accessible;

		protected AccessibleObject()
		{
		}

		public virtual void setAccessible(bool flag)
		{
			accessible = flag;
		}

		// A .NET primitive value as Java reflection gives it: in its wrapper class.
		internal static object box(object value)
		{
			switch (value)
			{
				case int i: return Integer.valueOf(i);
				case long l: return Long.valueOf(l);
				case double d: return Double.valueOf(d);
				case float f: return Float.valueOf(f);
				case bool b: return Boolean.valueOf(b);
				case char c: return Character.valueOf(c);
				case short s: return Short.valueOf(s);
				case byte y: return Byte.valueOf(y);
				default: return value;
			}
		}

		// A Java wrapper given for a primitive parameter or field, unwrapped to the .NET value.
		internal static object unbox(object value, global::System.Type type)
		{
			if (!type.IsPrimitive)
			{
				return value;
			}
			if (value == null)
			{
				throw new IllegalArgumentException("null for a primitive " + Class.of(type).getName());
			}
			switch (value)
			{
				case Number n when type == typeof(int): return n.intValue();
				case Number n when type == typeof(long): return n.longValue();
				case Number n when type == typeof(double): return n.doubleValue();
				case Number n when type == typeof(float): return n.floatValue();
				case Number n when type == typeof(short): return n.shortValue();
				case Number n when type == typeof(byte): return n.byteValue();
				case Boolean b when type == typeof(bool): return b.booleanValue();
				case Character c when type == typeof(char): return c.charValue();
				default: return value;
			}
		}

		internal static object[] unbox(object[] args, global::System.Reflection.ParameterInfo[] parameters)
		{
			if (args == null || args.Length != parameters.Length)
			{
				throw new IllegalArgumentException("wrong number of arguments");
			}
			object[] values = new object[args.Length];
			for (int i = 0; i < args.Length; i++)
			{
				values[i] = unbox(args[i], parameters[i].ParameterType);
			}
			return values;
		}
	}
}
