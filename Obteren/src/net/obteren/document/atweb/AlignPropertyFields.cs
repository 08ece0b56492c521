/*
 * Abstract holder for a single boxed Java Character value; it has no methods, and the value can be
 * null.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;

namespace net.obteren.document.atweb
{
	public abstract class AlignPropertyFields : Object
	{
		public Character value;
	}
}
