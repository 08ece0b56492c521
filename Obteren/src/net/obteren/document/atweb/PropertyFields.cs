/*
 * An abstract base with no fields, extended by IntPropertyFields, StringPropertyFields and
 * XmlElementPropertyFields in this package.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;
using java.util;

namespace net.obteren.document.atweb
{
	public abstract class PropertyFields : Object
	{
		[LineNumberTable(3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public PropertyFields()
		{
		}
	}
}
