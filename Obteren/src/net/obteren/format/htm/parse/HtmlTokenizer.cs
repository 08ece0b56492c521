/*
 * Splits a character stream into text and tag chunks at '<' and '>', and turns each chunk into an
 * element that is stored in a list, all during construction. The constructor creates the list and
 * then runs tokenize, which reads to the end of the stream. Each non-empty chunk goes to
 * generateHtmlElement, which either wraps it as a text element or passes the tag text to
 * ParseModelHtmlTag.CreateTag and appends up to two results. getHtmlElements returns the list
 * field itself, and toString prints tag names and text.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace net.obteren.format.htm.parse
{
	internal class HtmlTokenizer : global::java.lang.Object
	{
		public const int ELEM_TEXT = 0;

		public const int ELEM_TAG = 1;

		[Modifiers(Modifiers.Final | Modifiers.Private)]
		private global::java.io.BufferedReader reader;

		[Modifiers(Modifiers.Final | Modifiers.Private)]
		[Signature("Ljava/util/List<Lnet/obteren/format/htm/parse/HtmlElement;>;")]
		private global::java.util.List htmlElements;

		[Signature("()Ljava/util/List<Lnet/obteren/format/htm/parse/HtmlElement;>;")]
		public virtual global::java.util.List getHtmlElements()
		{
			return htmlElements;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.io.IOException" })]
		[LineNumberTable(new byte[] { 
			41, 98, 102, 130, 108, 100, 108, 207, 99, 106, 
			105, 109, 134, 101, 132, 164, 136, 103
		})]
		private void tokenize()
		{
			// Starts as text (0); a '<' switches to tag (1) and a '>' switches back, so anything
			// before the first '<' counts as text.
			int elemType = 0;
			global::java.lang.StringBuffer stringBuffer = new global::java.lang.StringBuffer();
			int c;
			do
			{
				// read returns -1 at end of stream; an IOException propagates out of the
				// constructor.
				c = reader.read();
				if (c == -1)
				{
					// The leftover chunk keeps the current type, so "a<b" yields text "a" and tag
					// "b" even with no closing '>'.
					if (stringBuffer.length() > 0)
					{
						generateHtmlElement(stringBuffer.toString(), elemType);
					}
				}
				else
				{
					int ch = (ushort)c;
					// 60 is '<' and 62 is '>'; neither bracket is ever stored, so "x<b>y" gives
					// text "x", tag "b", text "y".
					if (ch == 60 || ch == 62)
					{
						// Empty chunks are skipped, so "<>" or "><" make no element.
						if (stringBuffer.length() > 0)
						{
							generateHtmlElement(stringBuffer.toString(), elemType);
							// Resets the buffer so the next chunk starts empty.
							stringBuffer = new global::java.lang.StringBuffer();
						}
						if (ch == 60)
						{
							elemType = 1;
						}
						else
						{
							elemType = 0;
						}
					}
					else
					{
						stringBuffer.append((char)ch);
					}
				}
			}
			while (c != -1);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 80, 131, 104, 103, 226, 69, 103, 105, 101, 212, 2, 193 })]
		private void generateHtmlElement(string text, int elemType)
		{
			if (elemType == 0)
			{
				HtmlTextElement htmlTextElement = createHtmlTextElement(text);
				addHtmlElementToChildren(htmlTextElement);
				return;
			}
			try
			{
				// A null first entry is dropped by addHtmlElementToChildren, and the second entry
				// is optional; on TemplateParseException the chunk is discarded and reading
				// continues.
				ParseModelHtmlTag[] array = ParseModelHtmlTag.CreateTag(text);
				addHtmlElementToChildren(array[0]);
				if (array[1] != null)
				{
					addHtmlElementToChildren(array[1]);
				}
			}
			catch (TemplateParseException)
			{
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable((ushort)152)]
		private HtmlTextElement createHtmlTextElement(string text)
		{
			return new HtmlTextElement(text);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 107, 99, 97, 109 })]
		private void addHtmlElementToChildren(HtmlElement htmlElement)
		{
			if (htmlElement == null)
			{
				return;
			}
			htmlElements.add(htmlElement);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.io.IOException" })]
		[LineNumberTable(new byte[] { 159, 187, 136, 139, 167, 104 })]
		public HtmlTokenizer(global::java.io.BufferedReader reader)
		{
			// The list must exist before tokenize runs, because tokenize fills it.
			this.htmlElements = new global::java.util.ArrayList();
			this.reader = reader;
			tokenize();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 17, 102, 108, 144, 146, 104, 142, 108, 104, 236, 55, 233, 75, 108, 136 })]
		public override string toString()
		{
			// Builds "{a, b, }", with a ", " after every entry; an empty list gives "{}". Elements
			// that are not ParseModelHtmlTag are read as HtmlTextElement.
			global::java.lang.StringBuffer stringBuffer = new global::java.lang.StringBuffer();
			stringBuffer.append("{");
			int index = 0;
			while (true)
			{
				if (index >= htmlElements.size())
				{
					break;
				}
				HtmlElement htmlElement = (HtmlElement)htmlElements.get(index);
				string text;
				if (htmlElement is ParseModelHtmlTag)
				{
					text = ((ParseModelHtmlTag)htmlElement).getTagName();
				}
				else
				{
					text = ((HtmlTextElement)htmlElement).getText();
				}
				stringBuffer.append(text);
				stringBuffer.append(", ");
				index++;
			}
			stringBuffer.append("}");
			string result = stringBuffer.toString();
			return result;
		}
	}
}
