/*
 * Entry that maps one specific part name to a content type. It is emitted as an "Override" element
 * keyed by "PartName".
 */
namespace net.obteren.format
{
	public class ContentTypeOverride : ContentType
	{

		public virtual string getPartName()
		{
			return getEntryValue();
		}

		public ContentTypeOverride(string partName, string contentType) : base(partName, contentType)
		{
		}

		public ContentTypeOverride(ContentTypeOverride src) : base(src)
		{
		}

		public override string getTypeName()
		{
			return "Override";
		}

		public override string getEntryName()
		{
			return "PartName";
		}
	}
	
}
