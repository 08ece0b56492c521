/*
 * Declares HeightRelativePropertyFields as a subclass of DistanceRelativePropertyFields that adds
 * no slots and no constructor logic, so it carries exactly the fields of that base.
 */
using System.Runtime.CompilerServices;
using ikvm.@internal;
using ikvm.runtime;
using cli;
using j = global::java;
using System.Runtime.Versioning;
using net.obteren.document.element;
using net.obteren.document.element.drawing;
using IKVM.Attributes;

namespace net.obteren.document.atweb
{
	public class HeightRelativePropertyFields : DistanceRelativePropertyFields
	{
		[LineNumberTable((ushort)3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public HeightRelativePropertyFields()
		{
		}
	}
}
