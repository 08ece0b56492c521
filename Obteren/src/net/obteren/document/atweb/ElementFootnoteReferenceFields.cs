/*
 * Extends ElementDisplayFields with a BoolProperty named customMarkFollow and a boxed id; its id
 * slot is declared separately from the one in ElementFootnoteRefFields, which shares only the
 * ElementDisplayFields base.
 */
using System.Runtime.CompilerServices;
using ikvm.@internal;
using ikvm.runtime;
using cli;
using j = global::java;
using System.Runtime.Versioning;
using IKVM.Attributes;

namespace net.obteren.document.atweb
{
	public class ElementFootnoteReferenceFields : ElementDisplayFields
	{
		public BoolProperty customMarkFollow;
		public java.lang.Integer id;
		[LineNumberTable((ushort)3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ElementFootnoteReferenceFields()
		{
		}
	}
}
