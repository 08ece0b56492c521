/*
 * Exposes the EqualsExclude annotation as a .NET attribute for fields, bound to the EqualsExclude
 * class literal.
 */
using System;
using System.ComponentModel;
using IKVM.Attributes;
using ikvm.@internal;

namespace org.apache.commons.lang3.builder
{
	[AttributeUsage(AttributeTargets.Field)]
	[Modifiers(Modifiers.Final)]
	[Implements(new string[] { "org.apache.commons.lang3.builder.EqualsExclude" })]
	public sealed class EqualsExcludeAttribute : AnnotationAttributeBase, EqualsExclude
	{
		[EditorBrowsable(EditorBrowsableState.Never)]
		public EqualsExcludeAttribute(object[] definition)
			: this()
		{
			// Builds the attribute, then loads the annotation's stored values through
			// setDefinition.
			setDefinition(definition);
		}

		public EqualsExcludeAttribute()
			: base(ClassLiteral<EqualsExclude>.Value)
		{
		}
	}
}
