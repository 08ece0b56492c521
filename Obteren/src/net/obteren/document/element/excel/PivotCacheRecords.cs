using System.Runtime.Serialization;
using IKVM.Attributes;
using java.lang;

namespace net.obteren.document.element.excel
{
	/// <summary>
	/// The records part of a pivot cache, kept as read: its relationship id, its bytes and its
	/// part name. The bytes are shared, not copied.
	/// </summary>
	[System.Serializable]
	public class PivotCacheRecords : Object, java.io.Serializable.__Interface, ISerializable
	{
		private string rId;
		private byte[] content;
		private string filename;

		public PivotCacheRecords(string rId, byte[] content)
		{
			this.rId = rId;
			this.content = content;
		}

		public virtual string getRId()
		{
			return rId;
		}

		public virtual void setRId(string rId)
		{
			this.rId = rId;
		}

		public virtual byte[] getContent()
		{
			return content;
		}

		public virtual string getFilename()
		{
			return filename;
		}

		public virtual void setFilename(string filename)
		{
			this.filename = filename;
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			ikvm.@internal.Serialization.writeObject(this, info);
		}

		[HideFromJava]
		protected PivotCacheRecords(SerializationInfo info, StreamingContext context)
		{
			ikvm.@internal.Serialization.readObject(this, info);
		}
	}
}
