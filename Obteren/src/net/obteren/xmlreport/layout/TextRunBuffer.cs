/*
 * Collects the document elements of one text run and hands them, together with the run's character
 * formatting, to TextHandler.processText. It then empties itself so the next run starts fresh.
 * Callers add elements, optionally set the formatting, and flush; isEmpty lets them check for
 * pending content.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using net.obteren.document;
using net.obteren.document.element;

namespace net.obteren.xmlreport.layout
{
	internal partial class TextRunBuffer : java.lang.Object
	{
		[Signature("Ljava/util/LinkedList<Lnet/obteren/document/element/Element;>;")]
		[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final)]
		private java.util.LinkedList elements;

		/// <summary>The run formatting the buffered text is written with.</summary>
		private ElementChar charTextRun;

		[LineNumberTable(new byte[]
		{
			159,
			180,
			168
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal TextRunBuffer()
		{
			this.elements = new java.util.LinkedList();
		}

		[LineNumberTable(new byte[]
		{
			159,
			188,
			109
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void add(Element element)
		{
			this.elements.add(element);
		}

		[LineNumberTable(new byte[]
		{
			12,
			109,
			97,
			119,
			109
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.io.IOException",
			"net.obteren.env.DataSourceException",
			"net.obteren.tags.TagException",
			"net.obteren.env.OutputLimitationException"
		})]
		[Signature("(Lnet/obteren/xmlreport/layout/TextHandler;Lnet/obteren/document/DocIterator;Lnet/obteren/xmlreport/layout/StoryState;Ljava/util/ArrayList<Lnet/obteren/document/element/ElementAbsPosition;>;)V")]
		internal virtual void flush(TextHandler textHandler, DocIterator docIterator, StoryState storyState, java.util.ArrayList absPositions)
		{
			// Flushing an empty buffer does nothing. The list is cleared only after processText
			// returns, so if it throws, the elements stay buffered. The formatting is passed as
			// last set, and may be null if setRunFormatting never received a non-null value; flush
			// does not reset it.
			if (this.elements.isEmpty())
			{
				return;
			}
			textHandler.processText(docIterator, storyState, absPositions, this.elements, this.charTextRun, false);
			this.elements.clear();
		}

		[LineNumberTable(50)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual bool isEmpty()
		{
			return this.elements.isEmpty();
		}

		/// <summary>
		/// A null format is ignored, so the previous one stays in place.
		/// </summary>
		internal virtual void setRunFormatting(ElementChar charFormat)
		{
			if (charFormat != null)
			{
				this.charTextRun = charFormat;
			}
		}
	}
}
