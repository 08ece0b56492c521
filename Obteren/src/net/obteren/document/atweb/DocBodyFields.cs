/*
 * Holds a raw list named stack, a footnote ListBody, a header depth counter, and a
 * skipNextPsuedoEnd flag, all as references.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;

namespace net.obteren.document.atweb
{
	public class DocBodyFields : Object
	{
		public java.util.List stack;
		public ListBody listFootnotes;
		public Integer headerDepth;
		public Boolean skipNextPsuedoEnd;
	}
}
