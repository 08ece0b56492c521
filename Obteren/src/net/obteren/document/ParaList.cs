/*
 * Describes a paragraph list for a document header: an id, a template id, a name, a list type, an
 * outline flag and optional numbering-style and style links, on top of the sublists that the
 * ParaSubCollection base holds. Lists can be built empty or copied from another list into a given
 * header. The copy keeps the identity fields but gets a fresh random template id and starts
 * unused. Equality compares the formatting fields, the id, the numbering state and the base
 * collection, while ordering uses the id and then the name.
 */
using System;
using System.Runtime.Serialization;
using IKVM.Attributes;
using java.io;
using java.lang;

namespace net.obteren.document
{
	[Serializable]
	[Implements(new string[]
	{
		"java.io.Serializable",
		"java.lang.Comparable"
	})]
	public class ParaList : ParaSubCollection, Serializable.__Interface, Comparable
	{
		// One random generator, shared by every instance, supplies the template ids for copied
		// lists.
		static ParaList()
		{
			ParaList.rand = new java.util.Random();
		}

		// Copies the source's id, name, type, outline flag and links, and the base copies its
		// sublists. The copy is attached to the given header instead of the source's, starts
		// unused, and draws a new random template id, so two copies of one list almost always
		// differ in templateId.
		public ParaList(DocHeader header, ParaList src) : base(src)
		{
			this.used = false;
			this.docHeader = header;
			this.id = src.id;
			this.templateId = ParaList.rand.nextInt();
			this.name = src.name;
			this.listType = src.listType;
			this.outline = src.outline;
			this.numStyleLink = src.numStyleLink;
			this.styleLink = src.styleLink;
		}

		public virtual void setId(int listId)
		{
			this.id = listId;
		}

		public virtual int getId()
		{
			return this.id;
		}

		public override bool equals(object obj)
		{
			// The checks run cheapest first, and the first mismatch ends with false, so
			// base.equals runs only when every field here matches. The name, templateId, used flag
			// and docHeader are not compared.
			bool notParaList = obj == null || !(obj is ParaList);
			bool equal;
			if (notParaList)
			{
				equal = false;
			}
			else
			{
				ParaList paraList = (ParaList)obj;
				bool outlineDiffers = paraList.outline != this.outline;
				if (outlineDiffers)
				{
					equal = false;
				}
				else
				{
					bool listTypeDiffers = paraList.listType != this.listType;
					if (listTypeDiffers)
					{
						equal = false;
					}
					else
					{
						// The two links are equal when both are null or both hold equal strings.
						// The null states are compared first, so String equality is only called on
						// a non-null pair.
						bool numStyleLinkNull = (this.numStyleLink == null) ? true : false;
						bool otherNumStyleLinkNull = (paraList.numStyleLink == null) ? true : false;
						bool numStyleLinkNullDiffers = numStyleLinkNull != otherNumStyleLinkNull;
						if (numStyleLinkNullDiffers)
						{
							equal = false;
						}
						else
						{
							if (this.numStyleLink != null)
							{
								if (!java.lang.String.instancehelper_equals(this.numStyleLink, paraList.numStyleLink))
								{
									return false;
								}
							}
							bool styleLinkNull = (this.styleLink == null) ? true : false;
							bool otherStyleLinkNull = (paraList.styleLink == null) ? true : false;
							bool styleLinkNullDiffers = styleLinkNull != otherStyleLinkNull;
							if (styleLinkNullDiffers)
							{
								equal = false;
							}
							else
							{
								if (this.styleLink != null)
								{
									if (!java.lang.String.instancehelper_equals(this.styleLink, paraList.styleLink))
									{
										return false;
									}
								}
								bool idDiffers = paraList.id != this.id;
								if (idDiffers)
								{
									equal = false;
								}
								else
								{
									bool numberedDiffers = this.isNumbered() != paraList.isNumbered();
									if (numberedDiffers)
									{
										equal = false;
									}
									else
									{
										equal = base.equals(obj);
									}
								}
							}
						}
					}
				}
			}
			return equal;
		}

		public virtual string getNumStyleLink()
		{
			return this.numStyleLink;
		}

		public virtual string getStyleLink()
		{
			return this.styleLink;
		}

		public virtual int compareTo(object obj2)
		{
			if (obj2 == null)
			{
				throw new NullPointerException();
			}
			if (!(obj2 is ParaList))
			{
				throw new ClassCastException();
			}
			ParaList paraList = (ParaList)obj2;
			// Orders by id first. For example, ids 3 and 7 give -4, which sorts the first list
			// before the second.
			int idDiff = this.id - paraList.id;
			bool idsDiffer = idDiff != 0;
			int result;
			if (idsDiffer)
			{
				result = idDiff;
			}
			else
			{
				// When the ids tie and either name is null, the lists count as equal (0) rather
				// than throwing.
				if (this.name == null || paraList.name == null)
				{
					result = 0;
				}
				else
				{
					result = java.lang.String.instancehelper_compareTo(this.name, paraList.name);
				}
			}
			return result;
		}

		public override string toString()
		{
			// For id 3, templateId 5 and name "A", this builds "list{id:3,tempId:5,name:A, " and
			// then appends the base text. The name part is omitted when the name is null.
			StringBuffer stringBuffer = new StringBuffer(new StringBuilder().append("list{id:").append(this.id).append(",tempId:").append(this.templateId).append((this.name == null) ? "" : new StringBuilder().append(",name:").append(this.name).toString()).append(", ").toString());
			stringBuffer.append(base.toString());
			return stringBuffer.toString();
		}

		// A fresh list has id and templateId of -1, an empty name, list type 1 (MULTI_LEVEL), no
		// outline and null links.
		public ParaList(DocHeader header)
		{
			this.used = false;
			this.docHeader = header;
			this.id = (this.templateId = -1);
			this.name = "";
			this.listType = 1;
			this.outline = false;
		}

		public virtual void setTemplateId(int listId)
		{
			this.templateId = listId;
		}

		public virtual int getTemplateId()
		{
			return this.templateId;
		}

		public virtual string getTemplateIdAsString()
		{
			// Integer.toHexString writes the value as unsigned hex, so a negative id already has 8
			// digits (-1 gives "ffffffff"). Shorter results get leading zeros, so 255 gives
			// "000000ff".
			string text = Integer.toHexString(this.templateId);
			while (text.Length < 8)
			{
				if (text.Length > 0 && text[0] == -1)
				{
					text = new StringBuilder().append("-0").append(text.Substring(1)).toString();
				}
				else
				{
					text = new StringBuilder().append("0").append(text).toString();
				}
			}
			return text;
		}

		public virtual void setName(string listName)
		{
			this.name = listName;
		}

		public virtual string getName()
		{
			return this.name;
		}

		public virtual void setListType(int listType)
		{
			this.listType = listType;
		}

		public virtual int getListType()
		{
			return this.listType;
		}

		public virtual bool getOutline()
		{
			return this.outline;
		}

		public virtual void setOutline(bool outline)
		{
			this.outline = outline;
		}

		public virtual void setNumStyleLink(string numStyleLink)
		{
			this.numStyleLink = numStyleLink;
		}

		public virtual void setStyleLink(string styleLink)
		{
			this.styleLink = styleLink;
		}

		public virtual void setUsed(bool inUse)
		{
			this.used = inUse;
		}

		public virtual bool isUsed()
		{
			return this.used;
		}

		public virtual DocHeader getDocHeader()
		{
			return this.docHeader;
		}

		private int id;

		private int templateId;

		private string name;

		private int listType;

		private bool used;

		private bool outline;

		private string numStyleLink;

		private string styleLink;

		// These are the values used for listType.
		public const int SINGLE_LEVEL = 0;

		public const int MULTI_LEVEL = 1;

		public const int HYBRID_MULTI_LEVEL = 2;

		private static java.util.Random rand;

		/// <summary>
		/// The header that contains this list.
		/// </summary>
		private DocHeader docHeader;

		// Lets .NET IComparable callers use the Java-style compareTo.
		int System.IComparable.CompareTo(object A_0)
		{
			return this.compareTo(A_0);
		}

		[HideFromJava]
		protected ParaList(SerializationInfo A_1, StreamingContext A_2) : base(A_1, A_2)
		{
		}
	}
}
