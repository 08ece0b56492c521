/*
 * Exposes the TP2Test annotation as a sealed .NET attribute that can sit on classes, structs,
 * enums, methods, interfaces and delegates. Both constructors bind it to the TP2Test class, and
 * the array form then applies member values.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

using IKVM.Attributes;
using IKVM.Runtime;

using ikvm.@internal;
using ikvm.extensions;

namespace net.obteren
{
	[Modifiers(Modifiers.Final)]
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Method | AttributeTargets.Interface | AttributeTargets.Delegate)]
	[Implements(new string[] {
			"net.obteren.TP2Test"
		})]
	public sealed class TP2TestAttribute : AnnotationAttributeBase, TP2Test
	{
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		public TP2TestAttribute(object[] args)
			: this()
		{
			// Called after this() has set the annotation type, so the packed arguments are applied
			// to an attribute that already knows its annotation.
			setDefinition(args);
		}

		
		public TP2TestAttribute()
			: base(ClassLiteral<TP2Test>.Value)
		{
		}
	}
}
