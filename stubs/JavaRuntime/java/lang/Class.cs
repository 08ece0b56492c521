// Replacement for the Java runtime (IKVM + JDK): java.lang.Class, one per .NET type, handing on to System.Type and reflection.

using System.Collections.Concurrent;
using System.Reflection;
using ikvm.@internal;

namespace java.lang
{
	/// <summary>
	/// Java class objects, one per .NET type, that answer names and reflection through System.Type;
	/// the CallerID overloads ignore the caller, unlike Java, where forName uses the caller's class
	/// loader.
	/// </summary>
	[global::System.Serializable]
	public sealed class Class : Object
	{
		private static readonly ConcurrentDictionary<global::System.Type, Class> classes = new ConcurrentDictionary<global::System.Type, Class>();

		private const BindingFlags DeclaredMembers = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

		private readonly global::System.Type type;

		private Class(global::System.Type type)
		{
			this.type = type;
		}

		// The one Class of a .NET type, so that classes compare by reference as in Java.
		internal static Class of(global::System.Type type)
		{
			return type == null ? null : classes.GetOrAdd(type, t => new Class(t));
		}

		public static implicit operator Class(global::System.Type type)
		{
			return of(type);
		}

		public static implicit operator global::System.Type(Class clazz)
		{
			return clazz == null ? null : clazz.type;
		}

		// The Java name: the .NET full name with '$' before nested classes; .NET types that stand for JDK classes by their Java names.
		public string getName()
		{
			if (type == typeof(string))
			{
				return "java.lang.String";
			}
			if (type == typeof(object))
			{
				return "java.lang.Object";
			}
			if (type == typeof(global::System.Exception))
			{
				return "java.lang.Throwable";
			}
			if (type.IsArray)
			{
				return "[" + arrayDescriptor(type.GetElementType());
			}
			if (type.IsPrimitive)
			{
				return primitiveName(type);
			}
			return (type.FullName ?? type.Name).Replace('+', '$');
		}

		private static string primitiveName(global::System.Type type)
		{
			switch (global::System.Type.GetTypeCode(type))
			{
				case global::System.TypeCode.Boolean: return "boolean";
				case global::System.TypeCode.Char: return "char";
				case global::System.TypeCode.SByte:
				case global::System.TypeCode.Byte: return "byte";
				case global::System.TypeCode.Int16: return "short";
				case global::System.TypeCode.Int32: return "int";
				case global::System.TypeCode.Int64: return "long";
				case global::System.TypeCode.Single: return "float";
				case global::System.TypeCode.Double: return "double";
				default: return type.FullName;
			}
		}

		private static string arrayDescriptor(global::System.Type element)
		{
			if (element.IsArray)
			{
				return "[" + arrayDescriptor(element.GetElementType());
			}
			if (element.IsPrimitive)
			{
				switch (global::System.Type.GetTypeCode(element))
				{
					case global::System.TypeCode.Boolean: return "Z";
					case global::System.TypeCode.Char: return "C";
					case global::System.TypeCode.SByte:
					case global::System.TypeCode.Byte: return "B";
					case global::System.TypeCode.Int16: return "S";
					case global::System.TypeCode.Int32: return "I";
					case global::System.TypeCode.Int64: return "J";
					case global::System.TypeCode.Single: return "F";
					case global::System.TypeCode.Double: return "D";
				}
			}
			return "L" + of(element).getName() + ";";
		}

		public string getSimpleName()
		{
			if (type.IsArray)
			{
				return of(type.GetElementType()).getSimpleName() + "[]";
			}
			if (type.IsPrimitive)
			{
				return primitiveName(type);
			}
			string name = getName();
			int dot = name.LastIndexOfAny(new[] { '.', '$' });
			// For an anonymous class named like Outer$1, this gives "1", whereas Java's
			// getSimpleName gives an empty string.
			return dot < 0 ? name : name.Substring(dot + 1);
		}

		public string getTypeName()
		{
			if (type.IsArray)
			{
				return of(type.GetElementType()).getTypeName() + "[]";
			}
			return getName();
		}

		public bool isInstance(object obj)
		{
			return obj != null && type.IsInstanceOfType(obj);
		}

		public bool isAssignableFrom(Class cls)
		{
			return type.IsAssignableFrom(cls.type);
		}

		public bool isArray()
		{
			return type.IsArray;
		}

		public bool desiredAssertionStatus()
		{
			// Always false here; in Java the answer follows the assertion settings, which are off
			// by default.
			return false;
		}

		public override string toString()
		{
			return (type.IsInterface ? "interface " : (type.IsPrimitive ? "" : "class ")) + getName();
		}

		// Finds a class by its Java name among the loaded assemblies.
		public static Class forName(string className)
		{
			global::System.Type found = findType(className);
			if (found == null)
			{
				throw new ClassNotFoundException(className);
			}
			return of(found);
		}

		/// <summary>
		/// callerID is ignored, and the lookup searches all loaded assemblies instead of the
		/// caller's class loader.
		/// </summary>
		public static Class forName(string className, CallerID callerID)
		{
			return forName(className);
		}

		private static global::System.Type findType(string className)
		{
			if (className == null)
			{
				throw new NullPointerException();
			}
			switch (className)
			{
				case "java.lang.String": return typeof(string);
				case "java.lang.Object": return typeof(object);
				case "java.lang.Throwable": return typeof(global::System.Exception);
			}
			string netName = className.Replace('$', '+');
			global::System.Type found = global::System.Type.GetType(netName, false);
			if (found != null)
			{
				return found;
			}
			foreach (Assembly assembly in global::System.AppDomain.CurrentDomain.GetAssemblies())
			{
				found = assembly.GetType(netName, false);
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}

		// A new object through the nullary constructor; the converted code's callers sit in the class's own package,
		// so a constructor that is not public (package access in Java, internal here) is used too.
		public object newInstance()
		{
			ConstructorInfo constructor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, global::System.Type.EmptyTypes, null);
			if (constructor == null || type.IsAbstract || type.IsInterface)
			{
				throw new InstantiationException(getName());
			}
			try
			{
				return constructor.Invoke(new object[0]);
			}
			catch (TargetInvocationException e)
			{
				// Class.newInstance throws what the constructor threw, unwrapped.
				global::System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
		}

		public object newInstance(CallerID callerID)
		{
			return newInstance();
		}

		public reflect.Constructor getConstructor(Class[] parameterTypes)
		{
			ConstructorInfo constructor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public, null, toTypes(parameterTypes), null);
			if (constructor == null)
			{
				throw new NoSuchMethodException(getName() + ".<init>" + describe(parameterTypes));
			}
			return new reflect.Constructor(constructor);
		}

		public reflect.Constructor getConstructor(Class[] parameterTypes, CallerID callerID)
		{
			return getConstructor(parameterTypes);
		}

		public reflect.Field getDeclaredField(string name)
		{
			FieldInfo field = type.GetField(name, DeclaredMembers);
			if (field == null)
			{
				throw new NoSuchFieldException(name);
			}
			return new reflect.Field(field);
		}

		public reflect.Field getDeclaredField(string name, CallerID callerID)
		{
			return getDeclaredField(name);
		}

		public reflect.Field[] getDeclaredFields()
		{
			FieldInfo[] fields = type.GetFields(DeclaredMembers);
			var result = new global::System.Collections.Generic.List<reflect.Field>();
			foreach (FieldInfo field in fields)
			{
				if (!field.IsDefined(typeof(global::System.Runtime.CompilerServices.CompilerGeneratedAttribute), false))
				{
					result.Add(new reflect.Field(field));
				}
			}
			return result.ToArray();
		}

		public reflect.Field[] getDeclaredFields(CallerID callerID)
		{
			return getDeclaredFields();
		}

		public reflect.Method getDeclaredMethod(string name, Class[] parameterTypes)
		{
			MethodInfo method = type.GetMethod(name, DeclaredMembers, null, toTypes(parameterTypes), null);
			if (method == null)
			{
				throw new NoSuchMethodException(getName() + "." + name + describe(parameterTypes));
			}
			return new reflect.Method(method);
		}

		public reflect.Method getDeclaredMethod(string name, Class[] parameterTypes, CallerID callerID)
		{
			return getDeclaredMethod(name, parameterTypes);
		}

		private static global::System.Type[] toTypes(Class[] classes)
		{
			if (classes == null)
			{
				return global::System.Type.EmptyTypes;
			}
			global::System.Type[] types = new global::System.Type[classes.Length];
			for (int i = 0; i < classes.Length; i++)
			{
				types[i] = classes[i].type;
			}
			return types;
		}

		private static string describe(Class[] classes)
		{
			var text = new global::System.Text.StringBuilder("(");
			for (int i = 0; classes != null && i < classes.Length; i++)
			{
				text.Append(i == 0 ? "" : ", ").Append(classes[i] == null ? "null" : classes[i].getName());
			}
			return text.Append(')').ToString();
		}
	}
}
