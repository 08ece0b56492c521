/*
 * Holds the tab stops of a paragraph as a list of TabAttributes, together with the IPropParent
 * they belong to, and answers layout queries over that list. getNextTab finds the nearest stop to
 * the right of a position, and getNextTabOrDefault falls back to a default grid taken from the
 * parent's DocHeader when no stop is found. Entries whose stop character is 'x' are treated as
 * clears: getNextTab and hasSetTabs skip them, and isTabCleared looks for them first in this list
 * and then up the chain of paragraph styles that the parent resolves to. Apart from
 * deserialization, the list is filled by the constructors, and readers get copies or positional
 * access, except listIterator, which hands out an iterator over the list itself.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;
using ikvm.@internal;
using IKVM.Attributes;
using net.obteren.env;

namespace net.obteren.document
{
	[Implements(new string[]
	{
		"java.io.Serializable"
	})]
	[Serializable]
	public sealed class TabsProperty : java.lang.Object, java.io.Serializable.__Interface, ISerializable
	{
		// getNextTabOrDefault accepts a null parent, but isTabCleared dereferences it, so calling
		// isTabCleared requires a non-null parent.
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private IPropParent parent;

		// Only the ElementParaProps constructor sorts the entries. The other constructors keep the
		// order they are given, and getNextTab does not depend on that order.
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		[Signature("Ljava/util/List<Lnet/obteren/document/TabAttributes;>;")]
		private java.util.List tabList;

		public IPropParent getParent()
		{
			return this.parent;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			92,
			104,
			99,
			226,
			71,
			119,
			113,
			99,
			137,
			113,
			137
		})]
		public TabAttributes getNextTabOrDefault(int twips)
		{
			TabAttributes nextTab = this.getNextTab(twips);
			if (nextTab != null)
			{
				return nextTab;
			}
			// With no parent or no header, the default interval is 720.
			DocHeader docHeader = (this.parent == null) ? null : this.parent.getDocHeader();
			int interval = (docHeader == null) ? 720 : docHeader.getDefTab();
			// An interval of 0 puts the tab at twips itself, which also avoids taking twips % 0, a
			// division that would throw.
			if (interval == 0)
			{
				return new TabAttributes(twips);
			}
			// Moves to the next multiple of the interval strictly after twips. With interval 720 and
			// twips 1000: 1000 - 280 + 720 = 1440. With interval -1 the remainder is skipped and the
			// result is twips - 1.
			int tabPos = twips - ((interval == -1) ? 0 : twips % interval) + interval;
			TRAP.trap(tabPos < twips);
			return new TabAttributes(tabPos);
		}

		[LineNumberTable(new byte[]
		{
			159,
			177,
			104,
			103,
			107,
			107,
			114
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TabsProperty(IPropParent parent, TabsProperty src)
		{
			this.parent = parent;
			this.tabList = new java.util.ArrayList();
			// A null source or source list gives an empty list. Otherwise the source's entries are
			// added to a new list, so later changes to either list do not affect the other,
			// although both lists hold the same TabAttributes objects.
			if (src != null && src.tabList != null)
			{
				this.tabList.addAll(src.tabList);
			}
		}

		[LineNumberTable(new byte[]
		{
			160,
			110,
			102,
			147,
			135,
			149
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool equals(object o)
		{
			// Only the tab lists are compared, in order; the parent is ignored, which keeps this
			// consistent with hashCode.
			return this == o || (o != null && this.GetType() == o.GetType() && this.tabList.equals(((TabsProperty)o).tabList));
		}

		[LineNumberTable(new byte[]
		{
			126,
			104,
			104
		})]
		[Signature("()Ljava/util/List<Lnet/obteren/document/TabAttributes;>;")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public java.util.List getListTabs()
		{
			if (this.tabList == null)
			{
				// Returns a new list in both branches, so callers can change the result without
				// touching this property.
				return new java.util.ArrayList();
			}
			return new java.util.ArrayList(this.tabList);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			75,
			127,
			1,
			105,
			34,
			130
		})]
		public TabAttributes getTabAtPosition(int twips)
		{
			// Returns the first entry whose position is exactly twips, of any stop kind including
			// the 'x' clears, or null if there is none.
			java.util.Iterator iterator = this.tabList.iterator();
			while (iterator.hasNext())
			{
				TabAttributes tabAttributes = (TabAttributes)iterator.next();
				if (tabAttributes.getPosition() == twips)
				{
					return tabAttributes;
				}
			}
			return null;
		}

		[Signature("(Lnet/obteren/document/element/ElementParaProps;Ljava/util/List<Lnet/obteren/document/TabAttributes;>;)V")]
		[LineNumberTable(new byte[]
		{
			8,
			104,
			103,
			108,
			109
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TabsProperty(net.obteren.document.element.ElementParaProps props, java.util.List tabsList)
		{
			this.parent = props;
			// Copies and sorts the given list with the natural ordering that TabAttributes
			// defines.
			this.tabList = new java.util.ArrayList(tabsList);
			java.util.Collections.sort(this.tabList);
		}

		[LineNumberTable(new byte[]
		{
			159,
			189,
			104,
			103,
			107,
			109
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TabsProperty(IPropParent parent, TabAttributes tab)
		{
			this.parent = parent;
			this.tabList = new java.util.ArrayList();
			this.tabList.add(tab);
		}

		[LineNumberTable(new byte[]
		{
			28,
			109,
			98,
			127,
			1,
			106,
			34,
			130
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool hasSetTabs()
		{
			// Returns true only if at least one entry is a real stop; a list holding nothing but
			// 'x' clears counts as having no set tabs.
			if (this.tabList.size() == 0)
			{
				return false;
			}
			java.util.Iterator iterator = this.tabList.iterator();
			while (iterator.hasNext())
			{
				TabAttributes tabAttributes = (TabAttributes)iterator.next();
				if (tabAttributes.getTabStop() != 'x')
				{
					return true;
				}
			}
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(69)]
		public int getNumTabs()
		{
			return this.tabList.size();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(92)]
		public TabAttributes getTab(int ind)
		{
			// Follows List.get, so an index outside 0 to getNumTabs()-1 throws.
			return (TabAttributes)this.tabList.get(ind);
		}

		[LineNumberTable(new byte[]
		{
			160,
			81,
			110,
			98,
			112,
			124,
			99,
			121,
			98,
			104,
			98,
			185
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool isTabCleared(int listIndent)
		{
			if (TabsProperty._isTabCleared(listIndent, this.tabList))
			{
				return true;
			}
			// If the paragraph resolves to a style, the check walks that style and every style it
			// is basedOn. It stops at the first clear found, at a style with no basedOn, or when
			// the header cannot resolve a name, because getStyle then returns null.
			if (this.parent.getStyleOrDefault() != null)
			{
				ParaStyle paraStyle = this.parent.getDocHeader().getStyle(this.parent.getStyleOrDefault());
				while (paraStyle != null)
				{
					// Each style's tab list comes from getCalculatedTabList(null), and only
					// entries that clear exactly listIndent count.
					if (TabsProperty._isTabCleared(listIndent, paraStyle.getParaProps().getCalculatedTabList(null).tabList))
					{
						return true;
					}
					if (paraStyle.getBasedOn() == null)
					{
						break;
					}
					paraStyle = this.parent.getDocHeader().getStyle(paraStyle.getBasedOn());
				}
			}
			return false;
		}

		[LineNumberTable(new byte[]
		{
			56,
			98,
			102,
			127,
			1,
			124,
			98,
			135,
			130
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TabAttributes getNextTab(int twips)
		{
			// Finds the smallest position strictly greater than twips among the non-'x' entries.
			// Because the test is <=, a later entry with the same position replaces an earlier
			// one. Example: stops at 500, 1000 and 1000 with twips 600 return the second 1000;
			// with twips 1000 or more the result is null.
			TabAttributes result = null;
			int nearestPosition = int.MaxValue;
			java.util.Iterator iterator = this.tabList.iterator();
			while (iterator.hasNext())
			{
				TabAttributes tabAttributes = (TabAttributes)iterator.next();
				if (tabAttributes.getTabStop() != 'x')
				{
					if (tabAttributes.getPosition() > twips)
					{
						if (tabAttributes.getPosition() <= nearestPosition)
						{
							nearestPosition = (result = tabAttributes).getPosition();
						}
					}
				}
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(235)]
		public override int hashCode()
		{
			return this.tabList.hashCode();
		}

		[LineNumberTable(167)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public java.util.ListIterator listIterator()
		{
			// Iterates the internal list itself, so set, add or remove calls through this iterator
			// change this property and its equality and hash.
			return this.tabList.listIterator();
		}

		[LineNumberTable(new byte[]
		{
			160,
			98,
			123,
			115,
			34,
			130
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(ILjava/util/List<Lnet/obteren/document/TabAttributes;>;)Z")]
		private static bool _isTabCleared(int pos, java.util.List list)
		{
			java.util.Iterator iterator = list.iterator();
			while (iterator.hasNext())
			{
				TabAttributes tabAttributes = (TabAttributes)iterator.next();
				// A clear matches only when its position equals pos exactly; nearby positions do
				// not count.
				if (tabAttributes.getTabStop() == 'x' && tabAttributes.getPosition() == pos)
				{
					return true;
				}
			}
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(185)]
		public bool isVirtualTab()
		{
			// True only for a list of exactly one entry whose stop character is '#'.
			return this.tabList.size() == 1 && ((TabAttributes)this.tabList.get(0)).getTabStop() == '#';
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			160,
			130,
			109,
			134,
			107,
			108,
			104,
			108,
			119,
			98,
			111,
			108
		})]
		public override string toString()
		{
			if (this.tabList.size() == 0)
			{
				return "[no tabs]";
			}
			// Each entry is written followed by ';', and the last ';' is removed afterwards. For
			// example, two tabs give "[t1;t2]".
			java.lang.StringBuffer stringBuffer = new java.lang.StringBuffer("[");
			java.util.ListIterator listIterator = this.tabList.listIterator();
			while (listIterator.hasNext())
			{
				TabAttributes tabAttributes = (TabAttributes)listIterator.next();
				stringBuffer.append(tabAttributes.toString()).append(";");
			}
			stringBuffer.deleteCharAt(stringBuffer.length() - 1);
			stringBuffer.append("]");
			return stringBuffer.toString();
		}

		[SecurityCritical]
		[HideFromJava]
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Writes the fields through the ikvm Serialization helper; the protected constructor
			// below reads them back.
			Serialization.writeObject(this, info);
		}

		[HideFromJava]
		public static implicit operator java.io.Serializable(TabsProperty o)
		{
			return java.io.Serializable.Cast(o);
		}

		[HideFromJava]
		protected TabsProperty(SerializationInfo info, StreamingContext context)
		{
			Serialization.readObject(this, info);
		}
	}
}
