// Replacement for the Java runtime (IKVM + JDK): ikvm.internal.Serialization, .NET serialization of converted Java objects field by field.

using System.Reflection;
using System.Runtime.Serialization;

namespace ikvm.@internal
{
	public static class Serialization
	{
		private const BindingFlags InstanceFields = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		// Writes the instance fields of every class from the object's own up to java.lang.Object, skipping [NonSerialized] ones.
		public static void writeObject(object obj, SerializationInfo info)
		{
			for (System.Type type = obj.GetType(); type != null && type != typeof(java.lang.Object) && type != typeof(object); type = type.BaseType)
			{
				foreach (FieldInfo field in type.GetFields(InstanceFields))
				{
					if (!field.IsNotSerialized)
					{
						info.AddValue(key(field), field.GetValue(obj), field.FieldType);
					}
				}
			}
		}

		// Reads back what writeObject wrote into the fields of a new object.
		public static void readObject(object obj, SerializationInfo info)
		{
			for (System.Type type = obj.GetType(); type != null && type != typeof(java.lang.Object) && type != typeof(object); type = type.BaseType)
			{
				foreach (FieldInfo field in type.GetFields(InstanceFields))
				{
					if (!field.IsNotSerialized)
					{
						field.SetValue(obj, info.GetValue(key(field), field.FieldType));
					}
				}
			}
		}

		private static string key(FieldInfo field)
		{
			return field.DeclaringType.FullName + "::" + field.Name;
		}
	}
}
