/*
 * State fields for the DocIterator name: story mode, the DocHeader, a java.util.Stack with
 * popStack and justAdded flags, table depth, a prevElements array with a prevOn integer, and a
 * footnote section map.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;

namespace net.obteren.document.atweb
{
	public class DocIteratorFields : Object
	{
		public Integer storyMode;
		public DocHeader docHeader;
		public java.util.Stack stack;
		public Boolean popStack;
		public Boolean justAdded;
		public Integer tableDepth;
		public net.obteren.document.element.Element[] prevElements;
		public Integer prevOn;
		public java.util.Map mapFootnotesSection;
	}
}
