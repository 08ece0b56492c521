/*
 * Exposes the Subscribe annotation as a sealed .NET attribute that only methods can carry. Both
 * constructors tie it to the Subscribe class, and the array form then fills in member values.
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
			"com.google.common.eventbus.Subscribe"
		})]
	public sealed class SubscribeAttribute : AnnotationAttributeBase, Subscribe
	{
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		public SubscribeAttribute(object[] args)
			: this()
		{
			// Applied after this() has set the annotation type, which the definition is read
			// against.
			setDefinition(args);
		}

		
		public SubscribeAttribute()
			: base(ClassLiteral<Subscribe>.Value)
		{
		}
	}
}
