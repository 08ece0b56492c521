/*
 * Exposes the ToStringExclude annotation as a .NET attribute for fields, bound to the
 * ToStringExclude class literal.
 */
using System;
using System.ComponentModel;
using IKVM.Attributes;
using ikvm.@internal;

namespace org.apache.commons.lang3.builder
{
	[AttributeUsage(AttributeTargets.Field)]
	[Modifiers(Modifiers.Final)]
	[Implements(new string[] { "org.apache.commons.lang3.builder.ToStringExclude" })]
	public sealed class ToStringExcludeAttribute : AnnotationAttributeBase, ToStringExclude
	{
		[EditorBrowsable(EditorBrowsableState.Never)]
		public ToStringExcludeAttribute(object[] definition)
			: this()
		{
			// Builds the attribute, then loads the annotation's stored values through
			// setDefinition.
			setDefinition(definition);
		}

		public ToStringExcludeAttribute()
			: base(ClassLiteral<ToStringExclude>.Value)
		{
		}
	}
}
