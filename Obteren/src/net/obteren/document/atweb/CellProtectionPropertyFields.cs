/*
 * Adds nullable hidden and locked Boolean flags to the PropertyFields base.
 */
using java.lang;

namespace net.obteren.document.atweb
{
	public class CellProtectionPropertyFields : PropertyFields
	{
		public Boolean hidden;
		public Boolean locked;
	}
}
