/*
 * Wraps one reflected field so callers can read its name and its value on a given object; both
 * calls hand the stored FieldInfo to ReflectionHelper and return its result.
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
	public class CustomFunctionField : Object
	{
		[LineNumberTable(new byte[] { 159, 152, 104, 103 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal CustomFunctionField(global::System.Reflection.FieldInfo fi)
		{
			field = fi;
		}

		[LineNumberTable(16)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getName()
		{
			return Morph.net.obteren.morph.ReflectionHelper.GetNameFromField(field);
		}

		[LineNumberTable(21)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.lang.IllegalAccessException" })]
		public virtual object get(object obj)
		{
			return Morph.net.obteren.morph.ReflectionHelper.GetValueFromField(field, obj);
		}

		/// <summary>
		/// Set only by the constructor, and read by getName and get.
		/// </summary>
		internal FieldInfo field;
	}
}
