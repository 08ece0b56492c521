// Replacement for the Java runtime (IKVM + JDK): java.lang.reflect.Field, handing on to System.Reflection.FieldInfo.

using System.Reflection;
using ikvm.@internal;

namespace java.lang.reflect
{
	public sealed class Field : AccessibleObject
	{
		private readonly FieldInfo field;

		internal Field(FieldInfo field)
		{
			this.field = field;
		}

		public string getName()
		{
			return field.Name;
		}

		public object get(object obj)
		{
			if (!field.IsStatic && obj == null)
			{
				throw new NullPointerException();
			}
			// An object of another class gives .NET's ArgumentException here, where Java throws
			// IllegalArgumentException.
			return box(field.GetValue(field.IsStatic ? null : obj));
		}

		public object get(object obj, CallerID callerID)
		{
			return get(obj);
		}

		public void set(object obj, object value)
		{
			if (!field.IsStatic && obj == null)
			{
				throw new NullPointerException();
			}
			try
			{
				field.SetValue(field.IsStatic ? null : obj, unbox(value, field.FieldType));
			}
			catch (global::System.ArgumentException e)
			{
				throw new IllegalArgumentException(e.Message);
			}
		}

		public void set(object obj, object value, CallerID callerID)
		{
			set(obj, value);
		}

		public override string toString()
		{
			return Class.of(field.FieldType).getTypeName() + " " + Class.of(field.DeclaringType).getName() + "." + field.Name;
		}
	}
}
