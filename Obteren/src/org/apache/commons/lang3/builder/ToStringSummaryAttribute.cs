/*
 * Exposes the ToStringSummary annotation as a .NET attribute for fields, bound to the
 * ToStringSummary class literal.
 */
using System;
using System.ComponentModel;
using IKVM.Attributes;
using ikvm.@internal;

namespace org.apache.commons.lang3.builder
{
	[AttributeUsage(AttributeTargets.Field)]
	[Modifiers(Modifiers.Final)]
	[Implements(new string[] { "org.apache.commons.lang3.builder.ToStringSummary" })]
	public sealed class ToStringSummaryAttribute : AnnotationAttributeBase, ToStringSummary
	{
		[EditorBrowsable(EditorBrowsableState.Never)]
		public ToStringSummaryAttribute(object[] definition)
			: this()
		{
			// Builds the attribute, then loads the annotation's stored values through
			// setDefinition.
			setDefinition(definition);
		}

		public ToStringSummaryAttribute()
			: base(ClassLiteral<ToStringSummary>.Value)
		{
		}
	}
}
