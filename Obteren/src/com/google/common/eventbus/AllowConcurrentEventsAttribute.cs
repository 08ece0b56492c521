/*
 * Exposes the AllowConcurrentEvents annotation as a sealed .NET attribute that only methods can
 * carry. Both constructors bind the attribute to that annotation's class, and the array
 * constructor then loads member values.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

using IKVM.Attributes;
using IKVM.Runtime;

using ikvm.@internal;
using ikvm.extensions;

namespace com.google.common.eventbus
{
	[Modifiers(Modifiers.Final)]
	[AttributeUsage(AttributeTargets.Method)]
	[Implements(new string[] {
			"com.google.common.eventbus.AllowConcurrentEvents"
		})]
	public sealed class AllowConcurrentEventsAttribute : AnnotationAttributeBase, AllowConcurrentEvents
	{
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		public AllowConcurrentEventsAttribute(object[] args)
			: this()
		{
			// Runs only after the parameterless constructor has bound the annotation type, so the
			// definition is applied to an already-typed attribute.
			setDefinition(args);
		}

		
		public AllowConcurrentEventsAttribute()
			: base(ClassLiteral<AllowConcurrentEvents>.Value)
		{
		}
	}
}
