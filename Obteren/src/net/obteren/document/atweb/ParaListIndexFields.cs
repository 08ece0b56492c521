/*
 * Extends ParaSubCollectionFields, so it inherits sublist, and adds boxed id, count and listIndex,
 * a Boolean used flag and a startOverride List, all starting null.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;
using java.util;

namespace net.obteren.document.atweb
{
	public class ParaListIndexFields : ParaSubCollectionFields
	{
		public Integer id;

		public Integer count;

		public Integer listIndex;

		public Boolean used;

		public List startOverride;

		[LineNumberTable(3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ParaListIndexFields()
		{
		}
	}
}
