using System.Runtime.Serialization;
using IKVM.Attributes;
using java.io;
using java.lang;
using java.util;
using net.obteren.document.element.table;
using net.obteren.env.xml;
using net.obteren.util;

namespace net.obteren.document.element.excel
{
	/// <summary>
	/// A pivot cache of the workbook: its id, relationship id, the bytes of its definition part,
	/// its part name and its records parts. The bytes are shared, not copied.
	/// </summary>
	[System.Serializable]
	public class PivotCache : Object, java.io.Serializable.__Interface, ISerializable
	{
		private const string NS_MAIN = "http://schemas.openxmlformats.org/spreadsheetml/2006/main";

		private int cacheId;
		private string rId;
		private byte[] content;
		private string filename;
		private ArrayList records;

		public PivotCache(int cacheId, string rId)
		{
			this.cacheId = cacheId;
			this.rId = rId;
			records = new ArrayList();
		}

		public virtual int getCacheId()
		{
			return cacheId;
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

		public virtual void setContent(byte[] content)
		{
			this.content = content;
		}

		public virtual string getFilename()
		{
			return filename;
		}

		public virtual void setFilename(string filename)
		{
			this.filename = filename;
		}

		public virtual void addRecords(PivotCacheRecords part)
		{
			records.add(part);
		}

		public virtual object[] getRecords()
		{
			return records.toArray();
		}

		/// <summary>
		/// Points the cache's source range at the rows its worksheet has in the report: the range
		/// keeps its first cell and its last column, and ends on the table's last row.
		/// </summary>
		public virtual void updateCacheSource(Document doc)
		{
			if (content == null)
			{
				return;
			}
			TinyDocument xml = TinyDocument.load(new ByteArrayInputStream(content));
			TinyElement source = (TinyElement)xml.selectSingleNode("x", NS_MAIN, "//x:cacheSource/x:worksheetSource");
			if (source == null || !source.containsAttribute("ref") || !source.containsAttribute("sheet"))
			{
				return;
			}
			ElementTable table = findSheetTable(doc, source.getAttribute("sheet"));
			string[] corners = String.instancehelper_split(source.getAttribute("ref"), ":");
			if (table == null || corners.Length != 2)
			{
				return;
			}
			ExcelReference.Cell last = new ExcelReference.Cell(corners[1]);
			string newRef = corners[0] + ":" + ExcelReference.Cell.createRefCol(last.getX().getDimen()) + table.getNumRows();
			source.addAttribute("ref", newRef);
			content = StringUtils.getUTF8Bytes(xml.buildString(true));
		}

		// The table that follows the worksheet named sheet in the body, or null.
		private static ElementTable findSheetTable(Document doc, string sheet)
		{
			Iterator it = doc.getBody().iterator();
			while (it.hasNext())
			{
				object elem = it.next();
				if (elem is ElementWorksheet && String.instancehelper_equals(((ElementWorksheet)elem).getName(), sheet))
				{
					object next = ((ElementWorksheet)elem).getNext();
					return next as ElementTable;
				}
			}
			return null;
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			ikvm.@internal.Serialization.writeObject(this, info);
		}

		[HideFromJava]
		protected PivotCache(SerializationInfo info, StreamingContext context)
		{
			ikvm.@internal.Serialization.readObject(this, info);
		}
	}
}
