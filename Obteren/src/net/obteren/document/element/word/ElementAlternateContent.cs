/*
 * Groups a choice and a fallback in one ListBody, reading the ElementChoice at index 0 and the
 * ElementFallback at index 1. addChoice and addFallback append to the end of the body, so the
 * positions line up only when a choice is added before a fallback. getChoice and getFallback
 * create missing entries on demand, which means reading either one can change the body.
 * getBlockElements gathers block elements from ElementChoice children only. Copies build their
 * body through copyBody with the caller's copy mode, and equality and hashing look only at the
 * body.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Runtime.Versioning;
using ikvm.@internal;
using ikvm.lang;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.util;
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.env;

namespace net.obteren.document.element.word
{
	[Implements(new string[] { "net.obteren.document.IElementBody" })]
	[Serializable]
	public partial class ElementAlternateContent : Element, IElementBody
	{
		// Ordered children: index 0 is read as the choice and index 1 as the fallback.
		internal global::net.obteren.document.ListBody body;

		[LineNumberTable(new byte[]
		{
			159, 184, 104, 108
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ElementAlternateContent()
		{
			ElementAlternateContent elementAlternateContent = this;
			// The body is owned by this element; it starts empty.
			body = new ListBody(this);
		}


		[LineNumberTable(new byte[]
		{
			2,
			105,
			115
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ElementAlternateContent(ElementAlternateContent src, int copyMode) : base(src)
		{
			ElementAlternateContent elementAlternateContent = this;
			// copyBody receives this copy as the owner, together with the source body and the copy
			// mode.
			body = Element.copyBody(this, src.body, copyMode);
		}

		[LineNumberTable(new byte[]
		{
			40,
			102,
			109
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ElementChoice addChoice()
		{
			// The choice is appended, so it is at index 0 only when the body was empty beforehand.
			ElementChoice elementChoice = new ElementChoice();
			((List)body).@add(elementChoice);
			return elementChoice;
		}

		[LineNumberTable(new byte[]
		{
			50,
			102,
			109
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ElementFallback addFallback()
		{
			// The fallback is appended; getFallback reads index 1, so a fallback added to an empty
			// body, or after two children, is not the one it returns.
			ElementFallback elementFallback = new ElementFallback();
			((List)body).@add(elementFallback);
			return elementFallback;
		}

		[LineNumberTable(65)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ElementAlternateContent duplicate(int copyProps, int copyBody)
		{
			// copyProps is not used; copyBody is passed on as the copy mode.
			return new ElementAlternateContent(this, copyBody);
		}

		[LineNumberTable(74)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Element createElementEnd()
		{
			return new ElementAlternateContentEnd(this);
		}

		public override int getType()
		{
			return TYPE_ALTERNATE_CONTENT;
		}

		[LineNumberTable(new byte[]
		{
			60,
			109,
			101,
			137
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ElementChoice getChoice()
		{
			// On an empty body, TRAP.trap() is called and a new choice is added and returned, so
			// this getter can grow the body.
			if (((List)body).size() == 0)
			{
				TRAP.trap();
				return addChoice();
			}
			// The cast fails if the first child is not an ElementChoice.
			return (ElementChoice)body.getFirst();
		}

		[LineNumberTable(new byte[]
		{
			72,
			109,
			101,
			135,
			110,
			101,
			137
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ElementFallback getFallback()
		{
			// Missing entries are filled in order. For example, an empty body first gets a choice,
			// then the size-1 check appends a fallback, leaving [choice, fallback], and that new
			// fallback is returned.
			if (((List)body).size() == 0)
			{
				TRAP.trap();
				addChoice();
			}
			if (((List)body).size() == 1)
			{
				TRAP.trap();
				return addFallback();
			}
			// With two or more children the second child is returned; the cast fails if it is not
			// an ElementFallback.
			return (ElementFallback)((List)body).@get(1);
		}

		[LineNumberTable(new byte[]
		{
			87,
			102,
			127,
			1,
			104,
			146,
			130
		})]
		[Signature("()Ljava/util/List<Lnet/obteren/document/element/ElementBlock;>;")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual List getBlockElements()
		{
			// The loop walks the body in order, and only ElementChoice children contribute, so
			// block elements under the fallback are left out.
			ArrayList arrayList = new ArrayList();
			global::java.util.Iterator iterator = ((List)body).iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				Element element = (Element)iterator.next();
				if (element is ElementChoice)
				{
					((List)arrayList).addAll(((ElementChoice)element).getBlockElements());
				}
			}
			return arrayList;
		}

		public virtual ListBody getElementBody()
		{
			return body;
		}

		public virtual bool isDynamic()
		{
			return false;
		}

		public override string queryableName()
		{
			return "altcontents";
		}

		[LineNumberTable(new byte[]
		{
			119,
			100,
			130,
			104,
			130,
			103
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool equals(object obj)
		{
			// Equality depends only on the body lists, as does hashCode.
			if (this == obj)
			{
				return true;
			}
			if (!(obj is ElementAlternateContent))
			{
				return false;
			}
			ElementAlternateContent elementAlternateContent = (ElementAlternateContent)obj;
			return body.equals(elementAlternateContent.body);
		}

		[LineNumberTable(new byte[]
		{
			160,
			67,
			103,
			113
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int hashCode()
		{
			int hash = 1;
			// The usual 31-multiplier combine; for example, a body hash of 5 gives 36.
			hash = 31 * hash + body.hashCode();
			return hash;
		}

		[LineNumberTable(35)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Synthetic)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
		{
			// Returns duplicate's result typed as Element.
			return duplicate(i1, i2);
		}

		[HideFromJava]
		protected ElementAlternateContent(SerializationInfo serialInfo, StreamingContext contex) : base(serialInfo, contex)
		{
		}

		[LineNumberTable(new byte[]
		{
		    101, 137, 108
		})]
		public ElementAlternateContent(net.obteren.document.atweb.ElementAlternateContentFields fields) : base(
		    fields)
		{
		    // fields reaches only the base constructor; the body always starts empty here.
		    body = new net.obteren.document.ListBody(this);
		}
	}
}
