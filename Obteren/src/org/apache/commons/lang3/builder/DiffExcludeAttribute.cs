/*
 * Exposes the DiffExclude annotation as a .NET attribute for fields, bound to the DiffExclude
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
	[Implements(new string[] { "org.apache.commons.lang3.builder.DiffExclude" })]
	public sealed class DiffExcludeAttribute : AnnotationAttributeBase, DiffExclude
	{
		[EditorBrowsable(EditorBrowsableState.Never)]
		public DiffExcludeAttribute(object[] definition)
			: this()
		{
			// Builds the attribute, then loads the annotation's stored values through
			// setDefinition.
			setDefinition(definition);
		}

		public DiffExcludeAttribute()
			: base(ClassLiteral<DiffExclude>.Value)
		{
		}
	}
}
