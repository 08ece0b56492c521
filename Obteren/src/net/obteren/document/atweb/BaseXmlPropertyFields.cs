/*
 * Abstract holder of one nullable boxed Boolean flag named isSet, with no methods.
 */
using java.lang;

namespace net.obteren.document.atweb
{
	public abstract class BaseXmlPropertyFields : Object
	{
		public Boolean isSet;
	}
}
