/*
 * Abstract field holder that adds a single format string to the base field data.
 */
namespace net.obteren.document.atweb
{
	public abstract class ElementFieldDateBaseFields : ElementFieldFields
	{
		public string format;
	}
}
