/*
 * Override entry that also carries the bytes of the part it names, so one object gives a writer
 * the part name, the MIME type and the contents.
 */
namespace net.obteren.format
{
	public class ContentTypeAndFileContents : ContentTypeOverride
	{
		private byte[] fileContents;
		public virtual byte[] getFileContents()
		{
			return fileContents;
		}

		public ContentTypeAndFileContents(string partName, string contentType, byte[] fileContents) : base(partName, contentType)
		{
			this.fileContents = fileContents;
		}

		/// <summary>
		/// Copies the reference to the same byte array, so later changes to the array's contents
		/// show in both objects.
		/// </summary>
		public ContentTypeAndFileContents(ContentTypeAndFileContents src) : base(src)
		{
			fileContents = src.fileContents;
		}
	}
	
}
