/*
 * Here checked is a nullable Integer, not a Boolean, next to defaultState, size and sizeAuto.
 */
using java.lang;

namespace net.obteren.document.atweb
{
	public class ElementFieldFormCheckBoxFields : ElementFieldFormFields
	{
		public Integer @checked;
		public Boolean defaultState;
		public Integer size;
		public Boolean sizeAuto;
	}
}
