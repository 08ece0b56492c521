/*
 * Entry that maps a file extension to a content type, emitted as a "Default" element with an
 * "Extension" key.
 */
namespace net.obteren.format
{
	public class ContentTypeDefault : ContentType
	{
		public ContentTypeDefault(string extension, string contentType) : base(extension, contentType)
		{
		}

		public virtual string getExtension()
		{
			return getEntryValue();
		}

		public override string getTypeName()
		{
			return "Default";
		}

		public override string getEntryName()
		{
			return "Extension";
		}
	}
	
}
