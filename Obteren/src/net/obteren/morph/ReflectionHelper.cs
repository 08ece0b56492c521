using System;
using System.Reflection;

namespace Morph.net.obteren.morph
{
	/// <summary>
	/// The reflection the custom functions (net.obteren.env.CustomFunctions) need on the .NET
	/// objects users hand in.
	/// </summary>
	public class ReflectionHelper
	{
		public static Type GetTypeFromJavaObject(global::java.lang.Object obj)
		{
			return obj.GetType();
		}

		/// <summary>The public fields of the type, static and instance, inherited ones included.</summary>
		public static FieldInfo[] GetFieldsFromType(Type type)
		{
			return type.GetFields(BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance);
		}

		/// <summary>The methods the type itself declares, of any access.</summary>
		public static MethodInfo[] GetMethodsFromType(Type type)
		{
			return type.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance);
		}

		public static string GetNameFromField(FieldInfo field)
		{
			return field.Name;
		}

		public static object GetValueFromField(FieldInfo field, object obj)
		{
			return field.GetValue(obj);
		}

		public static string GetNameFromMethod(MethodInfo method)
		{
			return method.Name;
		}

		public static global::java.lang.Class[] GetParameterTypesFromMethod(MethodInfo method)
		{
			ParameterInfo[] parameters = method.GetParameters();
			global::java.lang.Class[] classes = new global::java.lang.Class[parameters.Length];
			for (int i = 0; i < parameters.Length; i++)
				classes[i] = global::ikvm.runtime.Util.getFriendlyClassFromType(parameters[i].ParameterType);
			return classes;
		}

		/// <summary>Invokes the method; an exception it throws reaches the caller unwrapped.</summary>
		public static object InvokeMethod(MethodInfo method, object obj, object[] args)
		{
			try
			{
				return method.Invoke(method.IsStatic ? null : obj, args);
			}
			catch (TargetInvocationException e) when (e.InnerException != null)
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
		}
	}
}
