/*
 * Models a drop-down form field whose settings live in an ffData XML string. The constructor reads
 * the default index, the selected index and the entry list from the w:ddList part of that XML. If
 * the body holds no text yet, it then appends the field character and a space-padded copy of the
 * selected entry as the visible text. setListEntries writes a new entry list back into ffData.
 * getDefaultTextValue reports paragraph text that matches no entry. A copy shares the entry array
 * with its source.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using java.io;
using net.obteren.env;
using net.obteren.env.xml;
using net.obteren.format;
using net.obteren.util;
using IKVM.Attributes;
using IKVM.Runtime;

namespace net.obteren.document.element.field
{
	[Implements(new string[] { "net.obteren.document.element.IElementFormDropDown" })]
	[Serializable]
	public class ElementFieldFormDropDown : ElementFieldForm, IElementFormDropDown
	{
		// Comes from w:default; it stays 0 when the attribute is absent or empty. A non-numeric
		// value makes parseInt throw, which ends construction.
		internal int indexDefault;
		// Index of the selected entry, taken from w:result and 0 when absent; the constructor uses
		// it to pick the text it shows.
		internal int indexResult;
		// Entry values in document order. The constructor always leaves this non-null, using an
		// empty array when there is no ffData.
		internal string[] listEntries;

		[LineNumberTable(new byte[]
		{
		159, 175, 109, 99, 108, 193, 118, 150, 121, 113,
		150, 121, 113, 150, 99, 113, 99, 113, 110, 127,
		1, 98, 98, 101, 223, 1, 2, 98, 176, 111,
		161, 99, 114, 105, 105, 133, 105, 101, 129, 98,
		100, 142, 99, 110, 55, 136, 102, 121, 107, 108,
		116, 103
		})]
		[ThrowsAttribute(new string[] { "net.obteren.format.TemplateParseException", "net.obteren.env.xml.TinyException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal ElementFieldFormDropDown(string ffData, ElementChar charField, string instrText, ListBody body) : base(ffData, charField, instrText, body)
		{
			// Without ffData nothing is parsed and the body is left exactly as given.
			if (ffData == null)
			{
				listEntries = new string[0];
				return;
			}
			try
			{
				// ffData is encoded as UTF-8 bytes so the XML loader can read it as a stream; only
				// the encoding exception is caught below and turned into a TemplateParseException.
				TinyDocument tinyDocument = TinyDocument.load(new ByteArrayInputStream(global::java.lang.String.instancehelper_getBytes(ffData, "UTF8")));
				TinyNode node = tinyDocument.selectSingleNode("w", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "/w:ffData/w:ddList/w:default/@w:val");
				if (node != null && node.getText() != null && node.getText().Length > 0)
				{
					indexDefault = global::java.lang.Integer.parseInt(node.getText());
				}
				node = tinyDocument.selectSingleNode("w", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "/w:ffData/w:ddList/w:result/@w:val");
				if (node != null && node.getText() != null && node.getText().Length > 0)
				{
					indexResult = global::java.lang.Integer.parseInt(node.getText());
				}
				TinyList tinyList = tinyDocument.selectNodes("w", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "/w:ffData/w:ddList/w:listEntry");
				if (tinyList != null)
				{
					// The array is sized from the match count, so each listEntry element fills one
					// slot, in order.
					listEntries = new string[tinyList.size()];
					int index = 0;
					global::java.util.Iterator iterator = tinyList.iterator();
					while (iterator.hasNext())
					{
						TinyElement tinyElement = (TinyElement)iterator.next();
						listEntries[index++] = tinyElement.getAttribute("w:val", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
					}
				}
				else
				{
					TRAP.trap();
					listEntries = new string[0];
				}
			}
			catch (UnsupportedEncodingException ex)
			{
				throw new TemplateParseException(ex, 2, ffData, 0);
			}
			// A selected index past the end of the list, such as 0 with no entries, leaves the
			// body untouched because there is no entry to show.
			if (indexResult >= listEntries.Length)
			{
				return;
			}
			// Any ElementText already in the body ends the constructor early. Finding an
			// ElementChar only stops a second field character from being added.
			bool hasChar = false;
			global::java.util.Iterator bodyIterator = body.iterator();
			while (bodyIterator.hasNext())
			{
				object item = bodyIterator.next();
				if (item is ElementChar)
				{
					hasChar = true;
				}
				else if (item is ElementText)
				{
					TRAP.trap();
					return;
				}
			}
			if (!hasChar)
			{
				body.add(new ElementChar(charField));
			}
			// The display width is the longest entry plus 8. For example, entries "Red" and
			// "Green" give 5 + 8 = 13, so selecting "Red" shows it followed by 10 spaces.
			int width = 0;
			for (int i = 0; i < listEntries.Length; i++)
			{
				width = Math.Max(width, listEntries[i].Length);
			}
			width += 8;
			global::java.lang.StringBuffer buffer = new global::java.lang.StringBuffer(listEntries[indexResult]);
			while (buffer.length() < width)
			{
				buffer.append(' ');
			}
			body.add(new ElementText(buffer.toString()));
			// This is set only on the path that appended the padded text.
			pseudoText = true;
		}

		[Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[LineNumberTable(18)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
		{
			// Forwards to the typed duplicate, so a call through the Element type still yields an
			// ElementFieldFormDropDown.
			return duplicate(i1, i2);
		}

		[LineNumberTable(new byte[] { 59, 106, 108, 108, 108 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ElementFieldFormDropDown(ElementFieldFormDropDown src, int copyMode)
			: base(src, copyMode)
		{
			indexDefault = src.indexDefault;
			indexResult = src.indexResult;
			// The array reference is shared, not copied, so both objects see the same entries
			// until one of them gets a new array.
			listEntries = src.listEntries;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(124)]
		public virtual ElementFieldFormDropDown duplicate(int copyProps, int copyBody)
		{
			// copyProps is not used; copyBody is passed on as the copy mode.
			return new ElementFieldFormDropDown(this, copyBody);
		}

		public virtual int getIndexDefault()
		{
			return indexDefault;
		}

		public virtual int getIndexResult()
		{
			return indexResult;
		}

		public virtual string[] getListEntries()
		{
			return listEntries;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
		108, 231, 69, 123, 123, 123, 99, 101, 177, 103,
		113, 110, 115, 104, 130, 105, 114, 22, 232, 69,
		223, 3, 2, 97, 133
		})]
		public virtual void setListEntries(string[] entries)
		{
			// The field is replaced before the XML rewrite, so it keeps the new entries even when
			// the rewrite below fails and ffData stays unchanged.
			listEntries = entries;
			try
			{
				TinyDocument tinyDocument = TinyDocument.load(new ByteArrayInputStream(global::java.lang.String.instancehelper_getBytes(ffData, "UTF8")));
				TinyElement ffDataElement = (TinyElement)tinyDocument.selectSingleNode("w", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "/w:ffData");
				// A missing w:ddList is created so the new entries have a parent.
				TinyElement listElement = (TinyElement)ffDataElement.selectSingleNode("w", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "w:ddList");
				if (listElement == null)
				{
					TRAP.trap();
					listElement = ffDataElement.addElement("http://schemas.openxmlformats.org/wordprocessingml/2006/main", "w:ddList");
				}
				// Existing listEntry children are removed before the new ones are added, so the
				// XML ends up listing exactly the given entries in their order.
				TinyList tinyList = listElement.children();
				global::java.util.Iterator iterator = tinyList.iterator();
				while (iterator.hasNext())
				{
					TinyNode child = (TinyNode)iterator.next();
					if (child.getLocalName().Equals("listEntry"))
					{
						child.remove();
					}
				}
				for (int i = 0; i < entries.Length; i++)
				{
					TinyElement entryElement = listElement.addElement("http://schemas.openxmlformats.org/wordprocessingml/2006/main", "w:listEntry");
					entryElement.addAttribute("w:val", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", entries[i]);
				}
				// The edited XML replaces ffData, so a later parse of it sees the new list.
				ffData = tinyDocument.buildString(false);
			}
			catch (global::System.Exception ex)
			{
				// Exceptions that map to java.lang.Exception are absorbed here; any other
				// exception is rethrown.
				if (ByteCodeHelper.MapException<global::java.lang.Exception>(ex, ByteCodeHelper.MapFlags.Unused) == null)
				{
					throw;
				}
				TRAP.trap();
			}
		}

		public virtual bool isListOnly()
		{
			// Always true for this field.
			return true;
		}

		[LineNumberTable(new byte[] { 160, 87, 110, 114, 103, 127, 3, 173 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getDefaultTextValue()
		{
			// The body element the code casts to ElementPara is consulted. Its text is returned
			// only when non-empty and equal to no entry. With entries {"Yes","No"}, "Maybe" gives
			// "Maybe", while "Yes" or an empty text gives null.
			if (body.containsElementType(6))
			{
				ElementPara elementPara = (ElementPara)body.getElementOfType(6);
				string text = elementPara.getAllText();
				// The entries are collected into a list so that contains can compare the paragraph
				// text with each one by equality.
				if (!((global::java.util.List)global::java.util.Arrays.stream(listEntries).collect(global::java.util.stream.Collectors.toList())).contains(text))
				{
					if (text.Length != 0)
					{
						return text;
					}
					return null;
				}
			}
			return null;
		}

		[HideFromJava]
		protected ElementFieldFormDropDown(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
