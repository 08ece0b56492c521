/*
 * Models a text-input form field whose settings are read from an ffData XML string. The
 * constructor pulls the default text, format, maximum length and input type from w:textInput,
 * trimming and lowercasing format and type. setDefaultText updates the field and rewrites the
 * w:default value inside ffData. It then puts the text into the first ElementText of the body,
 * appending one when none exists. The getters return the parsed values, which are null or 0 where
 * ffData lacked them.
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
	[Implements(new string[] { "net.obteren.document.element.IElementFormText" })]
	[Serializable]
	public class ElementFieldFormText : ElementFieldForm, IElementFormText
	{
		// Kept exactly as read, so an empty w:val yields an empty string rather than null.
		internal string defaultText;
		// Trimmed and lowercased. Unlike format, an empty value is stored as an empty string
		// instead of being skipped.
		internal string fieldType;
		internal string format;
		// Stays 0 unless ffData gives a w:maxLength; a non-numeric value makes parseInt throw out
		// of the constructor.
		internal int maxLength;

		[LineNumberTable(new byte[]
		{
		159, 181, 109, 99, 129, 118, 150, 99, 108, 150,
		121, 118, 150, 121, 101, 145, 150, 107, 191, 9,
		2, 98, 144
		})]
		[ThrowsAttribute(new string[] { "net.obteren.format.TemplateParseException", "net.obteren.env.xml.TinyException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal ElementFieldFormText(string ffData, ElementChar charField, string instrText, ListBody body) : base(ffData, charField, instrText, body)
		{
			// With no ffData every setting stays null or 0.
			if (ffData == null)
			{
				return;
			}
			try
			{
				TinyDocument tinyDocument = TinyDocument.load(new ByteArrayInputStream(global::java.lang.String.instancehelper_getBytes(ffData, "UTF8")));
				TinyNode node = tinyDocument.selectSingleNode("w", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "/w:ffData/w:textInput/w:default/@w:val");
				if (node != null)
				{
					defaultText = node.getText();
				}
				node = tinyDocument.selectSingleNode("w", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "/w:ffData/w:textInput/w:format/@w:val");
				if (node != null && node.getText() != null && node.getText().Length > 0)
				{
					// Normalized here so callers can compare format names regardless of case or
					// surrounding spaces.
					format = node.getText().Trim().ToLower();
				}
				node = tinyDocument.selectSingleNode("w", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "/w:ffData/w:textInput/w:maxLength/@w:val");
				if (node != null && node.getText() != null && node.getText().Length > 0)
				{
					TRAP.trap();
					maxLength = global::java.lang.Integer.parseInt(node.getText());
				}
				node = tinyDocument.selectSingleNode("w", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "/w:ffData/w:textInput/w:type/@w:val");
				if (node != null && node.getText() != null)
				{
					fieldType = node.getText().Trim().ToLower();
				}
			}
			catch (UnsupportedEncodingException ex)
			{
				// Only the UTF-8 encoding failure becomes a TemplateParseException; XML and number
				// errors pass through unchanged.
				throw new TemplateParseException(ex, 2, ffData, 0);
			}
		}

		[LineNumberTable(22)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
		{
			// Forwards to the typed duplicate, so a call through the Element type still yields an
			// ElementFieldFormText.
			return duplicate(i1, i2);
		}

		[LineNumberTable(new byte[] { 32, 106, 108, 108, 108, 108 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ElementFieldFormText(ElementFieldFormText src, int copyMode)
			: base(src, copyMode)
		{
			defaultText = src.defaultText;
			format = src.format;
			maxLength = src.maxLength;
			fieldType = src.fieldType;
		}

		[LineNumberTable(98)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ElementFieldFormText duplicate(int copyProps, int copyBody)
		{
			// copyProps is not used; copyBody is passed on as the copy mode.
			return new ElementFieldFormText(this, copyBody);
		}

		public virtual string getDefaultText()
		{
			return defaultText;
		}

		[LineNumberTable(new byte[]
		{
		66, 231, 69, 123, 123, 123, 99, 101, 145, 123,
		99, 147, 114, 144, 146, 173, 99, 153, 110, 105,
		98, 109, 107, 119, 111, 112, 99, 130, 100, 101,
		255, 8, 69, 2, 97, 133
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setDefaultText(string text)
		{
			// The field changes first, so it keeps the new text even when the XML rewrite below
			// fails.
			defaultText = text;
			try
			{
				TinyDocument tinyDocument = TinyDocument.load(new ByteArrayInputStream(global::java.lang.String.instancehelper_getBytes(ffData, "UTF8")));
				TinyElement ffDataElement = (TinyElement)tinyDocument.selectSingleNode("w", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "/w:ffData");
				TinyElement textInputElement = (TinyElement)ffDataElement.selectSingleNode("w", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "w:textInput");
				if (textInputElement == null)
				{
					TRAP.trap();
					// Missing w:textInput and w:default elements are created so the value always
					// has an element to sit on.
					textInputElement = ffDataElement.addElement("http://schemas.openxmlformats.org/wordprocessingml/2006/main", "w:textInput");
				}
				TinyElement defaultElement = (TinyElement)textInputElement.selectSingleNode("w", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "w:default");
				if (defaultElement == null)
				{
					defaultElement = textInputElement.addElement("http://schemas.openxmlformats.org/wordprocessingml/2006/main", "w:default");
				}
				else if (defaultElement.containsAttribute("w:val", "http://schemas.openxmlformats.org/wordprocessingml/2006/main"))
				{
					// Any existing w:val is removed before the add, so the element ends with a
					// single value attribute.
					defaultElement.removeAttribute("w:val", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
				}
				defaultElement.addAttribute("w:val", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", text);
				// ffData is rebuilt before the body is touched, so the stored XML and the shown
				// text carry the same value.
				ffData = tinyDocument.buildString(false);
				// Only the first ElementText in the body receives the text; the scan stops there.
				bool found = false;
				global::java.util.ListIterator listIterator = body.listIterator();
				while (listIterator.hasNext())
				{
					Element element = (Element)listIterator.next();
					if (element is ElementText)
					{
						((ElementText)element).setText(text);
						int removeFrom = listIterator.nextIndex() + 1;
						TRAP.trap(body.size() >= removeFrom);
						while (body.size() >= removeFrom)
						{
							body.remove(removeFrom);
						}
						found = true;
						break;
					}
				}
				// When the body has no ElementText, the text is appended as a new element.
				if (!found)
				{
					TRAP.trap();
					body.add(new ElementText(text));
				}
			}
			catch (global::System.Exception ex)
			{
				// Exceptions that map to java.lang.Exception are absorbed; any other exception is
				// rethrown.
				if (ByteCodeHelper.MapException<global::java.lang.Exception>(ex, ByteCodeHelper.MapFlags.Unused) == null)
				{
					throw;
				}
				TRAP.trap();
			}
		}

		public virtual string getFormat()
		{
			return format;
		}

		public virtual int getMaxLength()
		{
			return maxLength;
		}

		public virtual string getFieldType()
		{
			return fieldType;
		}

		public virtual int getTextFormat()
		{
			// Always 0 for this field.
			return 0;
		}

		[HideFromJava]
		protected ElementFieldFormText(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
