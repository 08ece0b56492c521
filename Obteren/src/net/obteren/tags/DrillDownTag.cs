/*
 * Models an opening drill-down tag that must have a body. The constructor rejects the
 * self-contained form unless errors are ignored. For display text it prefers a non-empty title,
 * then a short name cut from the node path, and only then the generic "[drillDown" label. Text
 * output writes "<wr:drillDown" with the DRILL_DOWN code, and copies go through the copy
 * constructor.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.ComponentModel;
using IKVM.Attributes;
using ikvm.@internal;
using java.io;
using java.lang;
using java.util;
namespace net.obteren.tags
{
	[Serializable]
	public class DrillDownTag : BaseTag
	{
		[SpecialName, MethodImpl(MethodImplOptions.NoInlining)]
		public static new void ClassInit()
		{
		}

		/// <summary>
		/// Unlike ElseTag, the nesting level goes straight to BaseTag. A self-contained tag throws
		/// SELF_CONTAINED; when ignoreErrors is set, the tag is kept as built.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]
	   {
		159,
		130,
		133,
		108,
		102,
		110
	   }), Throws(new string[] {"net.obteren.tags.TagException"})]
		public DrillDownTag(Map map, bool selfContained, int nestLevel, bool ignoreErrors)
			: base(map, BaseTag.DRILL_DOWN, nestLevel)
		{
			if (selfContained)
			{
				if (!ignoreErrors)
				{
					throw new TagException(TagException.SELF_CONTAINED, this);
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]
	   {
		159,
		178,
		105
	   })]
		internal DrillDownTag(DrillDownTag a)
			: base(a)
		{
		}

		/// <summary>
		/// Both flags are ignored; every call returns a copy made by the copy constructor.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(64)]
		public virtual DrillDownTag duplicate(int copyProps, int copyBody)
		{
			return new DrillDownTag(this);
		}

		public override string tagNodeName()
		{
			return "drillDown";
		}

		[LineNumberTable(83), MethodImpl(MethodImplOptions.NoInlining), Throws(new string[] {"net.obteren.tags.TagException"})]
		protected internal override string toText(bool obfuscatePasswords)
		{
			return this.toTagText("<wr:drillDown", BaseTag.DRILL_DOWN, false, obfuscatePasswords);
		}

		/// <summary>
		/// Tries three sources in order. A title that is present and non-empty is returned after
		/// checkLength. Otherwise the node string is cut down to a bare name. For
		/// "C:\reports\q1.sales.xml" the steps give "C:\reports\q1.sales", which is unchanged by
		/// the '/' step, then "q1.sales". If nothing is left, it falls back to the label.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]
	   {
		45,
		127,
		16,
		190,
		103,
		114,
		105,
		100,
		105,
		113,
		113,
		103,
		105,
		130
	   })]
		public override string toDisplay(int type)
		{
			if (this.attributes.containsKey(PROP_TITLE))
			{
				if (java.lang.String.instancehelper_length((string)this.attributes.@get(PROP_TITLE)) > 0)
					return this.checkLength((string)this.attributes.@get(PROP_TITLE));
			}
			string str = this.getNode();
			if (str != null && java.lang.String.instancehelper_length(str) > 0)
			{
				// Only text from the last dot onward is removed, so any earlier dots stay in the
				// name.
				int dotIndex = java.lang.String.instancehelper_lastIndexOf(str, '.');
				if (dotIndex != -1)
					str = java.lang.String.instancehelper_substring(str, 0, dotIndex);
				// lastIndexOf returns -1 when there is no separator, and adding 1 makes the
				// substring start at 0, which keeps the whole string.
				str = java.lang.String.instancehelper_substring(str, java.lang.String.instancehelper_lastIndexOf(str, '/') + 1);
				str = java.lang.String.instancehelper_substring(str, java.lang.String.instancehelper_lastIndexOf(str, '\\') + 1);
				// Trimming can leave an empty string, and an empty result falls through to the
				// generic label.
				str = java.lang.String.instancehelper_trim(str);
				if (java.lang.String.instancehelper_length(str) > 0)
					return str;
			}
			return this.toDisplay(type, "[drillDown");
		}

		public override int getXmlType()
		{
			return BaseTag.DRILL_DOWN;
		}

		public override string toString()
		{
			return "<wr:drillDown ... >";
		}

		/// <summary>
		/// Returns the same copy as duplicate, typed as Element.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Modifiers(Modifiers.Public | Modifiers.Volatile | Modifiers.Synthetic), MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(31)]
		public virtual net.obteren.document.element.Element duplicateElement(int i1, int i2)
		{
			return this.duplicate(i1, i2);
		}

		[HideFromJava()]
		static DrillDownTag()
		{
			BaseTag.ClassInit();
		}

		[HideFromJava()]
		protected DrillDownTag(SerializationInfo a, StreamingContext b)
			: base(a, b)
		{
		}
	}
}
