using System.Runtime.Serialization;
using IKVM.Attributes;
using java.lang;

namespace net.obteren.document.element.excel
{
	/// <summary>
	/// A pivot table part of a worksheet, kept as read: its relationship id, its bytes, its
	/// part name and the target of its pivot cache. The bytes are shared, not copied.
	/// </summary>
	[System.Serializable]
	public class PivotTable : Object, java.io.Serializable.__Interface, ISerializable
	{
		private string rId;
		private byte[] content;
		private string filename;
		private string cacheTarget;

		public PivotTable(string rId, byte[] content)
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

		public virtual string getCacheTarget()
		{
			return cacheTarget;
		}

		public virtual void setCacheTarget(string cacheTarget)
		{
			this.cacheTarget = cacheTarget;
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			ikvm.@internal.Serialization.writeObject(this, info);
		}

		[HideFromJava]
		protected PivotTable(SerializationInfo info, StreamingContext context)
		{
			ikvm.@internal.Serialization.readObject(this, info);
		}
	}
}
