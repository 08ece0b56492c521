/*
 * Text form field settings: default text, format, maximum length as a nullable Integer, and a
 * field type.
 */
using java.lang;

namespace net.obteren.document.atweb
{
	public class ElementFieldFormTextFields : ElementFieldFormFields
	{
		public string defaultText;
		public string format;
		public Integer maxLength;
		public string fieldType;
	}
}
