/*
 * Wraps one reflected method so callers can list its parameter types, read its name and invoke it
 * on an object; each call hands the stored MethodInfo to ReflectionHelper and returns its result.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;
using Class = java.lang.Class;
using Object = java.lang.Object;
namespace net.obteren.env.CustomFunctions
{
	public class CustomFunctionMethod : Object
	{
		[LineNumberTable(new byte[] { 159, 150, 104, 103 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal CustomFunctionMethod(global::System.Reflection.MethodInfo mi)
		{
			method = mi;
		}

		[LineNumberTable(12)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Class[] getParameterTypes()
		{
			return Morph.net.obteren.morph.ReflectionHelper.GetParameterTypesFromMethod(method);
		}

		[LineNumberTable(16)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getName()
		{
			return Morph.net.obteren.morph.ReflectionHelper.GetNameFromMethod(method);
		}

		/// <summary>
		/// params lets callers list the arguments one by one or pass a ready array; either way the
		/// array goes to ReflectionHelper together with the target object.
		/// </summary>
		[LineNumberTable(21)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual object invoke(object obj, params object[] objarr)
		{
			return Morph.net.obteren.morph.ReflectionHelper.InvokeMethod(method, obj, objarr);
		}

		internal MethodInfo method;
	}
}
