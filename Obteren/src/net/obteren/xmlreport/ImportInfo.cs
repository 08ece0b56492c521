/*
 * Describes an import: a type code from the TYPE_ constants, a tag, a file name and a list of
 * child imports. The constructor starts with an empty child list, addChildren appends whole lists
 * to it, and getChildren returns an array copy.
 */
using System.Runtime.CompilerServices;
using java.lang;
using java.util;
using net.obteren.tags;
using IKVM.Attributes;
using ikvm.@internal;
using ikvm.runtime;


namespace net.obteren.xmlreport
{
	public class ImportInfo
	{
		public const int TYPE_UNDEFINED = 0;
		public const int TYPE_TEMPLATE = 1;
		public const int TYPE_BITMAP = 2;
		public const int TYPE_PDF = 3;
		public const int TYPE_TXT = 4;
		private int type;
		private string tag;
		private string filename;
		private List children;
		
		[LineNumberTable(new byte[]{1, 104, 103, 103, 103, 107})]
		public ImportInfo(int type, string tag, string filename)
		{
			this.type = type;
			this.tag = tag;
			this.filename = filename;
			this.children = new ArrayList();
		}
		
		[LineNumberTable(new byte[]{13, 109})]
		public virtual void  addChildren(List children)
		{
			this.children.addAll(children);
		}
		
		public virtual int getType()
		{
			return this.type;
		}
		
		public virtual string getTag()
		{
			return this.tag;
		}
		
		public virtual string getFilename()
		{
			return this.filename;
		}
		
		[LineNumberTable(95)]
		public virtual ImportInfo[] getChildren()
		{
			// The array is filled from the list, so changing it does not change the children; an
			// element that is not an ImportInfo makes toArray throw.
			return (ImportInfo[]) this.children.toArray(new ImportInfo[this.children.size()]);
		}
	}
}
