/*
 * Holds an IPropParent parent reference and a java.util.List tabList; the constructor creates
 * neither of them.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;
using java.util;

namespace net.obteren.document.atweb
{
	public class TabsPropertyFields : Object
	{
		public IPropParent parent;

		public List tabList;

		[LineNumberTable(3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TabsPropertyFields()
		{
		}
	}
}
