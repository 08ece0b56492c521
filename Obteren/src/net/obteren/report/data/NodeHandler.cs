/*
 * Abstract base for handlers that each take one document element and return the DocIterator to
 * continue from. Every handler shares the Context it was built with. The constructor builds a
 * BodyStateHandler and a ForEachBreakHandler from that same context and hands the former to the
 * latter, so both share one state handler. handleAny is the default copy step. The protected
 * properties expose the same three fields the getters return.
 */
using java.util;
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.format;
using net.obteren.report.data.exception;
using net.obteren.report.data.expansion;
using net.obteren.tags;
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace net.obteren.report.data
{
	public abstract class NodeHandler : Object
	{
		/// <summary>
		/// Default handling: adds a duplicate of the element to the context's destination body
		/// unless the context marks it to be skipped. The iterator comes back unchanged, so the
		/// caller's walk continues at the same position.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			13,
			110,
			162,
			118
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual DocIterator handleAny(Element elem, DocIterator si)
		{
			if (!this.contextValue.isSkip(elem))
			{
				this.contextValue.getDestBody().add(Element.dup(elem));
			}
			return si;
		}

		[Signature("()Ljava/util/Map<Ljava/lang/String;Ljava/lang/Object;>;")]
		[LineNumberTable(72)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual Map getParameters()
		{
			return this.contextValue.getReport().getParameters();
		}

		/// <summary>
		/// Null-safe: a null tag gives false rather than an exception.
		/// </summary>
		[LineNumberTable(79)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual bool isTagOfType(int type, BaseTag tag)
		{
			return tag != null && tag.getXmlType() == type;
		}

		/// <summary>
		/// Null-safe in the same way for elements, comparing getType() instead of getXmlType().
		/// </summary>
		[LineNumberTable(86)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual bool isElementOfType(int type, Element elem)
		{
			return elem != null && elem.getType() == type;
		}

		[LineNumberTable(new byte[]
		{
			159,
			177,
			104,
			103,
			108,
			119
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal NodeHandler(Context ctx)
		{
			this.contextValue = ctx;
			// Must be built before the ForEachBreakHandler, which receives it.
			this.bodyStateHandlerValue = new BodyStateHandler(ctx);
			this.forEachBreakHandlerValue = new ForEachBreakHandler(ctx, this.bodyStateHandlerValue);
		}

		/// <summary>
		/// Subclasses process one element and return where iteration resumes; any of the listed
		/// checked exceptions may pass through.
		/// </summary>
		[Throws(new string[]
		{
			"net.obteren.env.DataSourceException",
			"net.obteren.tags.TagException",
			"java.io.IOException",
			"net.obteren.format.TemplateParseException",
			"net.obteren.env.OutputLimitationException",
			"net.obteren.env.InvalidImportException",
			"net.obteren.report.data.exception.TableForEachExpansionHandlerException"
		})]
		internal abstract DocIterator handle(Element elem, DocIterator si);

		public virtual Context getContext()
		{
			return this.contextValue;
		}

		public virtual BodyStateHandler getBodyStateHandler()
		{
			return this.bodyStateHandlerValue;
		}

		public virtual ForEachBreakHandler getForEachBreakHandler()
		{
			return this.forEachBreakHandlerValue;
		}

		/// <summary>
		/// Setters are private, so subclasses can read but not replace these shared objects.
		/// </summary>
		[Modifiers(Modifiers.Protected | Modifiers.Final)]
		protected internal Context ctx
		{
			[HideFromJava]
			get
			{
				return this.contextValue;
			}
			[HideFromJava]
			private set
			{
				this.contextValue = value;
			}
		}

		[Modifiers(Modifiers.Protected | Modifiers.Final)]
		protected internal BodyStateHandler bodyStateHandler
		{
			[HideFromJava]
			get
			{
				return this.bodyStateHandlerValue;
			}
			[HideFromJava]
			private set
			{
				this.bodyStateHandlerValue = value;
			}
		}

		[Modifiers(Modifiers.Protected | Modifiers.Final)]
		protected internal ForEachBreakHandler forEachBreakHandler
		{
			[HideFromJava]
			get
			{
				return this.forEachBreakHandlerValue;
			}
			[HideFromJava]
			private set
			{
				this.forEachBreakHandlerValue = value;
			}
		}

		internal Context contextValue;

		internal BodyStateHandler bodyStateHandlerValue;

		internal ForEachBreakHandler forEachBreakHandlerValue;
	}
}
