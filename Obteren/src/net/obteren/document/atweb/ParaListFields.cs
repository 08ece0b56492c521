/*
 * Extends ParaSubCollectionFields, so it also carries the inherited sublist. It adds boxed id,
 * templateId and listType, a name, used and outline flags, two link strings and a DocHeader
 * reference, all null until set.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;
using java.util;

namespace net.obteren.document.atweb
{
	public class ParaListFields : ParaSubCollectionFields
	{
		public Integer id;

		public Integer templateId;

		public string name;

		public Integer listType;

		public Boolean used;

		public Boolean outline;

		public string numStyleLink;

		public string styleLink;

		public DocHeader docHeader;

		[LineNumberTable(3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ParaListFields()
		{
		}
	}
}
