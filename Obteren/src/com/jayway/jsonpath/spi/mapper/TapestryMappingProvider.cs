/*
 * Provides a minimal MappingProvider. It returns the source unchanged when it already fits the
 * target type, and copies a JSON array into an ArrayList when the target accepts one. Any other
 * case throws MappingException pointing to Tapestry's TypeCoercer. The configuration's
 * jsonProvider decides whether a value is an array and supplies its length and elements.
 * TypeRef-based mapping is not supported.
 */
using System;
using System.Runtime.CompilerServices;
using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;
using JavaAttribute;
using java.lang;
using java.util;

namespace com.jayway.jsonpath.spi.mapper
{
	[SourceFile("TapestryMappingProvider.java")]
	public class TapestryMappingProvider : global::java.lang.Object, MappingProvider
	{
		[LineNumberTable(22)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TapestryMappingProvider()
		{
		}

		/// <exception cref="global::com.jayway.jsonpath.spi.mapper.MappingException">Thrown</exception>
		[Signature("<T:Ljava/lang/Object;>(Ljava/lang/Object;Ljava/lang/Class<TT;>;Lcom/jayway/jso" +
			"npath/Configuration;)TT;")]
		[LineNumberTable(new byte[]
		{
			159,
			168,
			99,
			130,
			110,
			162,
			123,
			141,
			103,
			127,
			2,
			104,
			98,
			223,
			2,
			2,
			161
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual object map(object source, Class targetType, Configuration configuration)
		{
			// Null maps to null for any target type, without the target being inspected.
			if ((source == null))
			{
				return null;
			}

			// Checks against the runtime class, so a target of Object, or an interface the source
			// implements, returns the same instance and nothing is copied.
			if ((targetType.isAssignableFrom(global::java.lang.Object.instancehelper_getClass(source))))
			{
				return source;
			}

			try
			{
				// Requires ArrayList or one of its supertypes as target; for example, target List
				// with a three-element JSON array yields an ArrayList of those three elements in
				// iteration order, with each element left unconverted.
				if (targetType.isAssignableFrom(ClassLiteral<ArrayList>.Value) &&
				    configuration.jsonProvider().isArray(source)) 
				{
					// The length only pre-sizes the list's capacity; the elements come from the
					// iterator.
					var length = configuration.jsonProvider().length(source);
					ArrayList alist = new ArrayList(length);
					var array = configuration.jsonProvider().toIterable(source).iterator();
					while (array.hasNext())
					{
						alist.add(array.next());
					}
					return alist;
				}
			}
			catch (global::System.Exception t_)
			{
				// Java exceptions from the JSON provider are dropped and control falls through to
				// the MappingException below, which carries no cause; other exceptions are
				// rethrown.
				global::java.lang.Exception t = ByteCodeHelper.MapException<global::java.lang.Exception>(t_, ByteCodeHelper.MapFlags.Unused);
				if (t == null)
				{
					throw;
				}
			}
			// Also reached when the target cannot hold an ArrayList or the source is not an array.
			throw new MappingException("Cannot convert a " + global::java.lang.Object.instancehelper_getClass(source).getName() + " to a " + targetType + " use Tapestry's TypeCoercer instead.");
		}

		/// <exception cref="global::com.jayway.jsonpath.spi.mapper.MappingException">Thrown</exception>
		[LineNumberTable(51)]
		[Signature("<T:Ljava/lang/Object;>(Ljava/lang/Object;Lcom/jayway/jsonpath/TypeRef<TT;>;Lc" +
			"om/jayway/jsonpath/Configuration;)TT;")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual object map(object source, TypeRef targetType, Configuration configuration)
		{
			// Always throws, and with UnsupportedOperationException rather than MappingException,
			// so callers catching only MappingException will not see it.
			throw new UnsupportedOperationException("Tapestry JSON provider does not support TypeRef! Use a Jackson or Gson based provider");
		}
	}

}
