/*
 * Decides, tag by tag during a walk through a template, whether a tag belongs to a block whose
 * data source is absent from the provider map given at construction. dataSource is the entry
 * point; the private helpers classify a tag by its XML type and look up whether that type uses a
 * data source at all. A stack, shared across calls, holds the opening tags whose source was
 * missing. It is popped when an ending tag at the same level arrives, so calls must come in
 * document order.
 */
using java.util;
using net.obteren.datasource;
using net.obteren.tags;
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace net.obteren.report.data
{
	internal class MissingTracker : Object
	{
		/// <summary>
		/// True only when the tag's type uses a data source and its data source name is not a key
		/// in the provider map.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			65,
			112,
			48
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool missingDataSource(BaseTag baseTag)
		{
			return this.isUseDataSource(baseTag) && !this.dataProviders.containsKey(baseTag.getDataSourceName());
		}

		/// <summary>
		/// Opening tags of blocks; only these are pushed onto the stack.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			47,
			255,
			32,
			72,
			130
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool isStarting(BaseTag baseTag)
		{
			switch (baseTag.getXmlType())
			{
			case BaseTag.FOREACH:
			case BaseTag.IF:
			case BaseTag.LINK:
			case BaseTag.SWITCH:
			case BaseTag.REPEAT:
			case BaseTag.ROWEXPAND:
			case BaseTag.COLUMNEXPAND:
				return true;
			default:
				return false;
			}
		}

		/// <summary>
		/// Closing tags matching the opening types in isStarting; one at the stack top's level pops
		/// it.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			29,
			255,
			31,
			72,
			130
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool isEnding(BaseTag baseTag)
		{
			switch (baseTag.getXmlType())
			{
			case BaseTag.END_FOREACH:
			case BaseTag.END_IF:
			case BaseTag.END_LINK:
			case BaseTag.END_SWITCH:
			case BaseTag.END_REPEAT:
			case BaseTag.END_ROWEXPAND:
			case BaseTag.END_COLUMNEXPAND:
				return true;
			default:
				return false;
			}
		}

		/// <summary>
		/// ELSE and CASE split a block without closing it, so they report true for the tracked
		/// block but leave the stack as is.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			16,
			184,
			130
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool isAlternating(BaseTag baseTag)
		{
			int xmlType = baseTag.getXmlType();
			return xmlType == BaseTag.ELSE || xmlType == BaseTag.CASE;
		}

		[LineNumberTable(124)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool isUseDataSource(BaseTag baseTag)
		{
			return this.getTagAttrs(baseTag).isUseDatasource();
		}

		/// <summary>
		/// Per-type attributes come from a shared table in DataSourceTags, keyed by the tag's XML
		/// type.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			82,
			134,
			5
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private TagAttributes getTagAttrs(BaseTag baseTag)
		{
			return DataSourceTags.getTagAttr(DataSourceTags.tagAttributes, baseTag.getXmlType());
		}

		[Signature("(Ljava/util/Map<Ljava/lang/String;Lnet/obteren/datasource/DataSourceProvider;>;)V")]
		[LineNumberTable(new byte[]
		{
			159,
			164,
			104,
			103,
			107
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal MissingTracker(Map all)
		{
			this.dataProviders = all;
			this.stack = new ArrayDeque();
		}

		/// <summary>
		/// Returns true for a tag with a missing source, and for ELSE, CASE or ending tags at the
		/// same level as the innermost tracked opening tag. Example: a FOREACH at level 1 with an
		/// unknown source is pushed and returns true. An IF inside it whose source is known returns
		/// false. The END_FOREACH at level 1 pops the stack and returns true.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			175,
			105,
			105,
			140,
			103,
			151,
			124,
			130,
			162,
			109,
			162,
			115,
			124,
			105,
			140,
			162
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual bool dataSource(BaseTag baseTag, Scope scope)
		{
			if (this.missingDataSource(baseTag))
			{
				if (this.isStarting(baseTag))
				{
					this.stack.push(baseTag);
				}
				BaseTag startTag = scope.startTag;
				// A CASE directly inside a SWITCH takes the SWITCH's datasource attribute and
				// returns false, even though its own lookup found the source missing.
				if (baseTag.getXmlType() == BaseTag.CASE && startTag != null && startTag.getXmlType() == BaseTag.SWITCH)
				{
					baseTag.getAttributes().put("datasource", startTag.getAttribute("datasource"));
					return false;
				}
				return true;
			}
			else
			{
				// With nothing tracked, a tag with a known source is never part of a missing
				// block.
				if (this.stack.isEmpty())
				{
					return false;
				}
				// Level equality ties the tag to the innermost tracked block. Closing tags of
				// nested blocks at other levels return false and leave the stack alone.
				if ((this.isEnding(baseTag) || this.isAlternating(baseTag)) && baseTag.getLevel() == ((BaseTag)this.stack.peek()).getLevel())
				{
					if (this.isEnding(baseTag))
					{
						this.stack.pop();
					}
					return true;
				}
				return false;
			}
		}

		/// <summary>
		/// Opening tags with missing sources, innermost on top; filled by push and emptied by pop
		/// in dataSource.
		/// </summary>
		[Signature("Ljava/util/Deque<Lnet/obteren/tags/BaseTag;>;")]
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private Deque stack;

		/// <summary>
		/// Provider map keyed by data source name; only its keys are consulted here.
		/// </summary>
		[Signature("Ljava/util/Map<Ljava/lang/String;Lnet/obteren/datasource/DataSourceProvider;>;")]
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private Map dataProviders;
	}
}
