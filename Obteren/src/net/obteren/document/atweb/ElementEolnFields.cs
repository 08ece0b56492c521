/*
 * Line element subclass with nullable Integer breakType and clear values.
 */
using java.lang;

namespace net.obteren.document.atweb
{
	public class ElementEolnFields : ElementLineFields
	{
		public Integer breakType;
		public Integer clear;
	}
}
