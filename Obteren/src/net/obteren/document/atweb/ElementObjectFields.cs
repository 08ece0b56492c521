/*
 * Extends ElementPictFields with an rIdObject string, a boxed embedIndex, an xmlObject string and
 * a boxed templateType, so every object record also carries all the picture slots.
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
	public class ElementObjectFields : ElementPictFields
	{
		public string rIdObject;
		public java.lang.Integer embedIndex;
		public string xmlObject;
		public java.lang.Integer templateType;
		[LineNumberTable((ushort)3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ElementObjectFields()
		{
		}
	}
}
