/*
 * Adds a ListBody body, a udtGuid string, an enabled flag and a name string.
 */
using java.lang;

namespace net.obteren.document.atweb
{
	public class ElementContentControlFields : ElementContentControlBaseFields
	{
		public ListBody body;
		public string udtGuid;
		public Boolean enabled;
		public string name;
	}
}
