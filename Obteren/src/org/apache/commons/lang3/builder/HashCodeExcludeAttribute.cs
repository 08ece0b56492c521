/*
 * Exposes the HashCodeExclude annotation as a .NET attribute for fields, bound to the
 * HashCodeExclude class literal.
 */
using System;
using System.ComponentModel;
using IKVM.Attributes;
using ikvm.@internal;

namespace org.apache.commons.lang3.builder
{
	[AttributeUsage(AttributeTargets.Field)]
	[Modifiers(Modifiers.Final)]
	[Implements(new string[] { "org.apache.commons.lang3.builder.HashCodeExclude" })]
	public sealed class HashCodeExcludeAttribute : AnnotationAttributeBase, HashCodeExclude
	{
		[EditorBrowsable(EditorBrowsableState.Never)]
		public HashCodeExcludeAttribute(object[] definition)
			: this()
		{
			// Builds the attribute, then loads the annotation's stored values through
			// setDefinition.
			setDefinition(definition);
		}

		public HashCodeExcludeAttribute()
			: base(ClassLiteral<HashCodeExclude>.Value)
		{
		}
	}
}
