/*
 * Models a section header as an Element holding a ListBody of child elements. It also carries a
 * reserved height, a first flag, an id, a duplicated flag and a list of absolutely positioned
 * elements. The copy constructor shares the source's body list, and duplicate(parent, copyBody)
 * then gives the copy its own new ListBody. New content goes into the last paragraph in the body
 * when there is one.
 */
using System;
using System.Runtime.Serialization;
using net.obteren.document.element;
using IKVM.Attributes;
using java.lang;
using java.util;
using net.obteren.env;

namespace net.obteren.document
{
	[Implements(new string[]
	{
		"java.io.Serializable"
	})]
	[Serializable]
	public class PageHeader : Element, global::java.io.Serializable.__Interface
	{
		private ListBody body;

		private int reservedHeight;

		private bool first;

		private string id;

		private bool duplicated;

		[Signature("Ljava/util/ArrayList<Lnet/obteren/document/element/ElementAbsPosition;>;")]
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private ArrayList absPosObjects;

		public virtual ListBody getBody()
		{
			return body;
		}

		public virtual void setFirst(bool first)
		{
			this.first = first;
		}

		public virtual void addBody(Element elem)
		{
			// Walks backward from the end, so content lands in the last ElementPara's own body;
			// only when no paragraph exists is it appended directly to the header body.
			ListIterator listIterator = body.listIterator(body.size());
			while (listIterator.hasPrevious())
			{
				Element element = (Element)listIterator.previous();
				if (element is ElementPara)
				{
					((ElementPara)element).getElementBody().add(elem);
					return;
				}
			}
			TRAP.trap(body.size() != 0);
			body.add(elem);
		}

		public virtual bool exists()
		{
			if (body != null)
			{
				return body.size() > 0;
			}
			return false;
		}

		public virtual PageHeader duplicate(ElementSection parent, int copyBody)
		{
			// result starts out sharing this header's body list, and each accepted copyBody value
			// below assigns it a new ListBody.
			PageHeader result = new PageHeader(parent, this);
			if (copyBody == 1)
			{
				TRAP.trap();
				result.body = new ListBody(result.body, result);
				return result;
			}
			// 0 gives an empty body and 3 duplicates every element with duplicate(3, 3). Any other
			// value, 2 included, throws IllegalArgumentException.
			switch (copyBody)
			{
			default:
			{
				string message = "Illegal copyBody " + copyBody;
				throw new IllegalArgumentException(message);
			}
			case 0:
				result.body = new ListBody(result);
				return result;
			case 3:
			{
				TRAP.trap();
				ListBody oldBody = result.body;
				result.body = new ListBody(result);
				for (Iterator iterator = oldBody.iterator(); iterator.hasNext(); )
				{
					Element element = (Element)iterator.next();
					result.body.add(element.duplicate(3, 3));
				}
				return result;
			}
			}
		}

		public PageHeader(ElementSection parent)
		{
			reservedHeight = 0;
			first = false;
			id = "";
			absPosObjects = new ArrayList();
			setParent(parent);
			body = new ListBody(this);
		}

		public virtual void assign(PageHeader src)
		{
			id = src.id;
			reservedHeight = src.reservedHeight;
			first = src.first;
			// Copies id, height and first flag plus a duplicated body; the duplicated flag and
			// absPosObjects are left as they were.
			body = new ListBody(src.body.duplicate(this), this);
		}

		public virtual int getReservedHeight()
		{
			return reservedHeight;
		}

		public virtual void setDuplicate(bool duplicate)
		{
			this.duplicated = duplicate;
		}

		public PageHeader(ElementSection parent, PageHeader src)
			: base(src)
		{
			reservedHeight = 0;
			first = false;
			id = "";
			absPosObjects = new ArrayList();
			setParent(parent);
			// The body reference is shared with src, not copied; absPosObjects starts empty and
			// duplicated is not taken from src.
			body = src.body;
			reservedHeight = src.reservedHeight;
			first = src.first;
			id = src.id;
		}

		public virtual bool isFirst()
		{
			return first;
		}

		public override Element duplicate(int copyProps, int copyBody)
		{
			// Ignores both arguments and returns a header that shares this one's body list.
			return new PageHeader((ElementSection)getParent(), this);
		}

		public override int getType()
		{
			return TYPE_PAGE_HEADER;
		}

		public virtual void assignMeta(PageHeader src)
		{
			reservedHeight = src.reservedHeight;
			first = src.first;
		}

		public virtual bool empty()
		{
			// Marks and mark ends are skipped, and the header counts as empty only if at most one
			// paragraph remains and that paragraph is empty. Example: [mark, empty para, mark end]
			// gives true, while two empty paragraphs give false at the second one.
			if (!exists())
			{
				return true;
			}
			int paraCount = 0;
			Iterator iterator = body.iterator();
			while (iterator.hasNext())
			{
				Element element = (Element)iterator.next();
				if (element is ElementMark)
				{
					continue;
				}
				if (element is ElementMarkEnd)
				{
					continue;
				}
				if (!(element is ElementPara))
				{
					return false;
				}
				paraCount++;
				if (paraCount > 1)
				{
					return false;
				}
				if (((ElementPara)element).isEmpty())
				{
					continue;
				}
				return false;
			}
			return true;
		}

		public virtual bool isDuplicate()
		{
			return duplicated;
		}

		public virtual ListIterator bodyListIterator()
		{
			return body.listIterator();
		}

		public virtual void setReservedHeight(int ht)
		{
			reservedHeight = ht;
		}

		public virtual string getId()
		{
			return id;
		}

		public virtual void setId(string id)
		{
			this.id = id;
		}

		public override string toString()
		{
			if (!exists())
			{
				return "hdr:{none}";
			}
			// Example: a first header of height 0 with one element prints "hdr:0{", then the
			// element on a new line indented six spaces, then "}". A non-first header uses the
			// "hdr_copy:" prefix.
			StringBuffer stringBuffer = new StringBuffer((!isFirst()) ? ("hdr_copy:" + reservedHeight + "{") : ("hdr:" + reservedHeight + "{"));
			Iterator iterator = body.iterator();
			while (iterator.hasNext())
			{
				stringBuffer.append("\n      ").append(iterator.next());
			}
			stringBuffer.append('}');
			return stringBuffer.toString();
		}

		public override bool equals(object obj)
		{
			// id, duplicated, absPosObjects and parent are not compared, so headers that differ
			// only in those are equal; hashCode uses the same three fields.
			if (!(obj is PageHeader))
			{
				return false;
			}
			PageHeader pageHeader = (PageHeader)obj;
			if (!body.equals(pageHeader.body))
			{
				return false;
			}
			if (reservedHeight != pageHeader.reservedHeight)
			{
				return false;
			}
			if (first != pageHeader.first)
			{
				return false;
			}
			return true;
		}

		public override int hashCode()
		{
			// Example: with height 5 and first true the result is body.hashCode() ^ 5 ^ 1, which
			// is body.hashCode() ^ 4.
			return body.hashCode() ^ reservedHeight ^ (first ? 1 : 0);
		}

		[Signature("(Ljava/util/ArrayList<Lnet/obteren/document/element/ElementAbsPosition;>;)V")]
		public virtual void addAbsPosObjects(ArrayList absPosObjects)
		{
			this.absPosObjects.addAll(absPosObjects);
		}

		[Signature("()Ljava/util/ArrayList<Lnet/obteren/document/element/ElementAbsPosition;>;")]
		public virtual ArrayList getAbsPosObjects()
		{
			return absPosObjects;
		}

		[HideFromJava]
		protected PageHeader(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
