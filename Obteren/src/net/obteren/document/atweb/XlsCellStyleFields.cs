/*
 * Holds a string name with boxed Integer id and builtInId; both numbers stay null until they are
 * assigned.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;
using java.util;

namespace net.obteren.document.atweb
{
	public class XlsCellStyleFields : Object
	{
		public string name;

		public Integer id;

		public Integer builtInId;

		[LineNumberTable(3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public XlsCellStyleFields()
		{
		}
	}
}
