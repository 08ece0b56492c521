/*
 * These nested controls each handle one WordprocessingML element by overriding the hooks
 * startElement, endElement and addText, and they keep all their state in the parser through static
 * WordMLParser accessors. The paragraph border controls read one side at open and, at close, push
 * all seven stored sides onto the first entry of the paragraph status border stack. The character
 * border control brackets its children in a fragment and stores the result on the current
 * character properties. The picture controls gather a name and base64 text, add the decoded bytes
 * to the document header as a picture and record its index. The remaining controls set bidi flags,
 * choose the child control map or resolve an embedded or linked picture.
 */
using net.obteren.env.xml;
using net.obteren.tags;

namespace net.obteren.format.wordml
{

public partial class WordMLParser
{
	/// <summary>
	/// The two hooks must pair up: the fragment started when the element opens is the one completed
	/// when it closes, and that result becomes the bdr value of the current character properties.
	/// </summary>
	internal class bdrControl : WordMLParser.WordMLControl
	{
		/// <summary>
		/// The access argument is unused; construction runs the private constructor, which passes
		/// null to the base control, and each control below repeats this pattern.
		/// </summary>
		internal bdrControl(WordMLParser.SyntheticAccess access) : this()
		{
		}

		private bdrControl() : base(null)
		{
		}

		internal override void startElement(WordMLParser parser, string elementName, OfficeMLParserBase.OfficeMLAttributes attributes)
		{
			try
			{
				WordMLParser.getFragment(parser).startFragment();
			}
			catch(java.io.IOException ex)
			{
				// The checked IOException from the fragment is rethrown wrapped in a
				// TinyException, so callers see it as the parser's own exception type.
				throw new TinyException(ex);
			}
		}

		internal override void endElement(WordMLParser parser, string elementName)
		{
			try
			{
				WordMLParser.ParaStatus.getCharOn(WordMLParser.getParaStatus(parser)).bdr = WordMLParser.getFragment(parser).completeFragment();
			}
			catch(java.io.IOException ex)
			{
				throw new TinyException(ex);
			}
		}
	}

	/// <summary>
	/// Each of the five side controls stores the border that readBorder builds from the attributes
	/// in one parser slot and pushes the full set at close.
	/// </summary>
	internal class bdr_betweenControl : WordMLParser.WordMLControl
	{
		internal bdr_betweenControl(WordMLParser.SyntheticAccess access) : this()
		{
		}

		private bdr_betweenControl() : base(null)
		{
		}

		internal override void startElement(WordMLParser parser, string elementName, OfficeMLParserBase.OfficeMLAttributes attributes)
		{
			WordMLParser.setBrdrBetween(parser, WordMLParser.readBorder(parser, attributes));
		}

		internal override void endElement(WordMLParser parser, string elementName)
		{
			// The base close runs first, and only then is the border set applied.
			base.endElement(parser, elementName);
			// The target is whatever sits first on the paragraph status border stack; the cast
			// throws InvalidCastException if that entry is not an IBorderProps.
			net.obteren.document.IBorderProps iborderProps = (net.obteren.document.IBorderProps)WordMLParser.ParaStatus.getBorderStack(WordMLParser.getParaStatus(parser)).getFirst();
			// All seven slots are passed on every close, not just the side this element set. For
			// example, after the left and top elements close, the second setBorder call already
			// carries both of them with the other sides, so the last call holds the full set.
			iborderProps.setBorder(WordMLParser.getBrdrLeft(parser), WordMLParser.getBrdrTop(parser), WordMLParser.getBrdrRight(parser), WordMLParser.getBrdrBottom(parser), WordMLParser.getBrdrHorizontal(parser), WordMLParser.getBrdrVertical(parser), WordMLParser.getBrdrBetween(parser));
		}
	}

	internal class bdr_bottomControl : WordMLParser.WordMLControl
	{
		internal bdr_bottomControl(WordMLParser.SyntheticAccess access) : this()
		{
		}

		private bdr_bottomControl() : base(null)
		{
		}

		internal override void startElement(WordMLParser parser, string elementName, OfficeMLParserBase.OfficeMLAttributes attributes)
		{
			// This stores only the bottom slot; the six other slots keep their current values
			// until they are pushed at close.
			WordMLParser.setBrdrBottom(parser, WordMLParser.readBorder(parser, attributes));
		}

		internal override void endElement(WordMLParser parser, string elementName)
		{
			base.endElement(parser, elementName);
			net.obteren.document.IBorderProps iborderProps = (net.obteren.document.IBorderProps)WordMLParser.ParaStatus.getBorderStack(WordMLParser.getParaStatus(parser)).getFirst();
			iborderProps.setBorder(WordMLParser.getBrdrLeft(parser), WordMLParser.getBrdrTop(parser), WordMLParser.getBrdrRight(parser), WordMLParser.getBrdrBottom(parser), WordMLParser.getBrdrHorizontal(parser), WordMLParser.getBrdrVertical(parser), WordMLParser.getBrdrBetween(parser));
		}
	}

	internal class bdr_leftControl : WordMLParser.WordMLControl
	{
		internal bdr_leftControl(WordMLParser.SyntheticAccess access) : this()
		{
		}

		private bdr_leftControl() : base(null)
		{
		}

		internal override void startElement(WordMLParser parser, string elementName, OfficeMLParserBase.OfficeMLAttributes attributes)
		{
			// This stores the left slot, which is used at close as the first setBorder argument.
			WordMLParser.setBrdrLeft(parser, WordMLParser.readBorder(parser, attributes));
		}

		internal override void endElement(WordMLParser parser, string elementName)
		{
			base.endElement(parser, elementName);
			net.obteren.document.IBorderProps iborderProps = (net.obteren.document.IBorderProps)WordMLParser.ParaStatus.getBorderStack(WordMLParser.getParaStatus(parser)).getFirst();
			iborderProps.setBorder(WordMLParser.getBrdrLeft(parser), WordMLParser.getBrdrTop(parser), WordMLParser.getBrdrRight(parser), WordMLParser.getBrdrBottom(parser), WordMLParser.getBrdrHorizontal(parser), WordMLParser.getBrdrVertical(parser), WordMLParser.getBrdrBetween(parser));
		}
	}

	internal class bdr_rightControl : WordMLParser.WordMLControl
	{
		internal bdr_rightControl(WordMLParser.SyntheticAccess access) : this()
		{
		}

		private bdr_rightControl() : base(null)
		{
		}

		internal override void startElement(WordMLParser parser, string elementName, OfficeMLParserBase.OfficeMLAttributes attributes)
		{
			// This stores the right slot; the full set is pushed again at close.
			WordMLParser.setBrdrRight(parser, WordMLParser.readBorder(parser, attributes));
		}

		internal override void endElement(WordMLParser parser, string elementName)
		{
			base.endElement(parser, elementName);
			net.obteren.document.IBorderProps iborderProps = (net.obteren.document.IBorderProps)WordMLParser.ParaStatus.getBorderStack(WordMLParser.getParaStatus(parser)).getFirst();
			iborderProps.setBorder(WordMLParser.getBrdrLeft(parser), WordMLParser.getBrdrTop(parser), WordMLParser.getBrdrRight(parser), WordMLParser.getBrdrBottom(parser), WordMLParser.getBrdrHorizontal(parser), WordMLParser.getBrdrVertical(parser), WordMLParser.getBrdrBetween(parser));
		}
	}

	internal class bdr_topControl : WordMLParser.WordMLControl
	{
		internal bdr_topControl(WordMLParser.SyntheticAccess access) : this()
		{
		}

		private bdr_topControl() : base(null)
		{
		}

		internal override void startElement(WordMLParser parser, string elementName, OfficeMLParserBase.OfficeMLAttributes attributes)
		{
			// This stores the top slot; the full set is pushed again at close.
			WordMLParser.setBrdrTop(parser, WordMLParser.readBorder(parser, attributes));
		}

		internal override void endElement(WordMLParser parser, string elementName)
		{
			base.endElement(parser, elementName);
			net.obteren.document.IBorderProps iborderProps = (net.obteren.document.IBorderProps)WordMLParser.ParaStatus.getBorderStack(WordMLParser.getParaStatus(parser)).getFirst();
			iborderProps.setBorder(WordMLParser.getBrdrLeft(parser), WordMLParser.getBrdrTop(parser), WordMLParser.getBrdrRight(parser), WordMLParser.getBrdrBottom(parser), WordMLParser.getBrdrHorizontal(parser), WordMLParser.getBrdrVertical(parser), WordMLParser.getBrdrBetween(parser));
		}
	}

	internal class bidiControl : WordMLParser.WordMLControl
	{
		internal bidiControl(WordMLParser.SyntheticAccess access) : this()
		{
		}

		private bidiControl() : base(null)
		{
		}

		internal override void startElement(WordMLParser parser, string elementName, OfficeMLParserBase.OfficeMLAttributes attributes)
		{
			// The w:val attribute drives two settings. When it is on, bidi is true and the
			// alignment is 'r'; otherwise bidi is false and the alignment is 'l'.
			bool rightToLeft = WordMLParser.isOnValue(attributes.getValue("w:val"));
			WordMLParser.ParaStatus.getParaOn(WordMLParser.getParaStatus(parser)).getProps().setBidi(java.lang.Boolean.valueOf(rightToLeft));
			net.obteren.document.element.ElementParaProps props = WordMLParser.ParaStatus.getParaOn(WordMLParser.getParaStatus(parser)).getProps();
			// The alignment is written every time this element opens, whichever way w:val reads.
			props.setAlignment(new net.obteren.document.HorzAlignProperty(!rightToLeft ? 'l' : 'r'));
		}
	}

	internal class bidiVisualControl : WordMLParser.WordMLControl
	{
		internal bidiVisualControl(WordMLParser.SyntheticAccess access) : this()
		{
		}

		private bidiVisualControl() : base(null)
		{
		}

		internal override void startElement(WordMLParser parser, string elementName, OfficeMLParserBase.OfficeMLAttributes attributes)
		{
			// The flag is inverted, so an on value stores ltr as false and any other value stores
			// it as true.
			WordMLParser.ParaStatus.getTablePropsOn(WordMLParser.getParaStatus(parser)).ltr = java.lang.Boolean.valueOf(WordMLParser.isOnValue(attributes.getValue("w:val")) != true);
		}
	}

	internal class binDataControl : WordMLParser.WordMLControl
	{
		internal binDataControl(WordMLParser.SyntheticAccess access) : this()
		{
		}

		private binDataControl() : base(null)
		{
		}

		internal override void startElement(WordMLParser parser, string elementName, OfficeMLParserBase.OfficeMLAttributes attributes)
		{
			// Opening the element resets the name and starts an empty byte buffer, which addText
			// then fills.
			WordMLParser.setPictName(parser, attributes.getValue("w:name"));
			WordMLParser.setPictData(parser, new java.io.ByteArrayOutputStream());
		}

		internal override void endElement(WordMLParser parser, string elementName)
		{
			try
			{
				// Decoding is done once at close, on all the text appended so far. The picture
				// type is guessed from the name without throwing, and the decoded bytes are added
				// to the header, giving the picture index.
				int image = parser.doc.getHeader().addPicture(WordMLParser.getPictName(parser), net.obteren.format.htm.HtmlImage.stringToTypeNoError(WordMLParser.getPictName(parser)), net.obteren.env.Base64Encoder.decode(WordMLParser.getPictData(parser).toByteArray()), false);
				WordMLParser.getBlockItem(parser).pictOn.setImageIndex(image);
				// The buffer is closed and cleared here, so text after this point has no buffer to
				// append to until the element opens again.
				WordMLParser.getPictData(parser).close();
				WordMLParser.setPictData(parser, null);
				// The name set at open maps to the new index, which records this picture under its
				// name for later lookups.
				WordMLParser.getPictCacheNames(parser).put(WordMLParser.getPictName(parser), java.lang.Integer.valueOf(image));
			}
			catch(java.io.IOException ex)
			{
				throw new TemplateParseException(ex, TemplateParseException.TYPE_PARSE_ERROR, parser.getStackPath(), WordMLParser.getLineNumber(parser));
			}
		}

		internal override void addText(WordMLParser parser, string elementName, string text)
		{
			try
			{
				// Each text chunk is appended as bytes from String.getBytes, so the buffer holds
				// the raw base64 characters until close.
				WordMLParser.getPictData(parser).write(java.lang.String.instancehelper_getBytes(text));
			}
			catch(java.io.IOException ex)
			{
				throw new TemplateParseException(ex, TemplateParseException.TYPE_PARSE_ERROR, parser.getStackPath(), WordMLParser.getLineNumber(parser));
			}
		}
	}

	internal class bitMapAExtControl : WordMLParser.WordMLControl
	{
		internal bitMapAExtControl(WordMLParser.SyntheticAccess access) : this()
		{
		}

		private bitMapAExtControl() : base(null)
		{
		}

		internal override void startElement(WordMLParser parser, string elementName, OfficeMLParserBase.OfficeMLAttributes attributes)
		{
			// Child elements of this element are dispatched through the AExt control map.
			WordMLParser.setChildControls(parser, WordMLParser.getAExtMap());
		}
	}

	internal class bitMapAExtLstControl : WordMLParser.WordMLControl
	{
		internal bitMapAExtLstControl(WordMLParser.SyntheticAccess access) : this()
		{
		}

		private bitMapAExtLstControl() : base(null)
		{
		}

		internal override void startElement(WordMLParser parser, string elementName, OfficeMLParserBase.OfficeMLAttributes attributes)
		{
			// Child elements are dispatched through the AExtLst control map instead of the current
			// one.
			WordMLParser.setChildControls(parser, WordMLParser.getAExtLstMap());
		}
	}

	internal class bitmap_docPrControl : WordMLParser.WordMLControl
	{
		internal bitmap_docPrControl(WordMLParser.SyntheticAccess access) : this()
		{
		}

		private bitmap_docPrControl() : base(null)
		{
		}

		internal override void startElement(WordMLParser parser, string elementName, OfficeMLParserBase.OfficeMLAttributes attributes)
		{
			WordMLParser.setChildControls(parser, WordMLParser.getWpDocPrMap());
			string value = attributes.getValue("descr");
			// The description is copied even when descr is absent, in which case null is passed
			// on.
			WordMLParser.getBlockItem(parser).pictOn.setDescription(value);
			string text = attributes.getValue("name");
			if(text == null)
			{
				// A missing name defaults to "Image" plus one more than the current picture count;
				// with two pictures already in the header the name becomes "Image3".
				text = new java.lang.StringBuilder().append("Image").append(parser.getDocument().getHeader().getNumPictures() + 1).toString();
			}
			WordMLParser.setPictName(parser, text);
			WordMLParser.getBlockItem(parser).pictOn.setName(text);
			if(value != null)
			{
				// Only a description that begins like a wr: open or close tag is parsed as a tag;
				// any other description stays plain text.
				if(java.lang.String.instancehelper_startsWith(value, "<wr:") || java.lang.String.instancehelper_startsWith(value, "</wr:"))
				{
					try
					{
						BaseTag baseTag = BaseTag.factory(value, 0, true);
						// The tag is cut down to its object attributes before it is attached to
						// the picture, and a TagException is rethrown as a parse error carrying
						// the stack path and line number.
						baseTag.reduceToObjectAttributes();
						WordMLParser.getBlockItem(parser).pictOn.setTag(baseTag);
					}
					catch(TagException ex)
					{
						throw new TemplateParseException(ex, TemplateParseException.TYPE_PARSE_ERROR, parser.getStackPath(), WordMLParser.getLineNumber(parser));
					}
				}
			}
		}
	}

	internal partial class blipControl : WordMLParser.WordMLControl
	{
		internal blipControl(WordMLParser.SyntheticAccess access) : this()
		{
		}

		private blipControl() : base(null)
		{
		}

		/// <summary>
		/// r:embed takes precedence; r:link is read only when there is no embed value, and when
		/// neither attribute is present the element does nothing.
		/// </summary>
		internal override void startElement(WordMLParser parser, string elementName, OfficeMLParserBase.OfficeMLAttributes attributes)
		{
			string value = attributes.getValue("r:embed");
			if(value != null)
			{
				WordMLParser.readPicture(parser, value);
				return;
			}
			value = attributes.getValue("r:link");
			if(value != null)
			{
				WordMLParser.readLinkedPicture(parser, value);
			}
		}
	}
}
}
